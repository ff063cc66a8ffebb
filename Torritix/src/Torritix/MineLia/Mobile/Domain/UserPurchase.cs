/*
 * SQLite row recording that a user purchased an issue, keyed by an auto-increment Id.
 */
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class UserPurchase
	{


        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }


        public string UserId { get; set; }

        public int IssueId { get; set; }

        public UserPurchase()
        {
        }

        public UserPurchase(string UserId, int IssueId)
        {
            // this. selects the properties because the parameters share their names.
            this.UserId = UserId;
            this.IssueId = IssueId;
        }
    }
}
