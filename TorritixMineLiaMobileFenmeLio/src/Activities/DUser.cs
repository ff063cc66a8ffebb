/*
 * SQLite row type for a user, with an auto-incremented integer key and first and last name
 * columns.
 */
using SQLite;

namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    public class DUser
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set;}
        public string FirstName { get;set;}
        public string LastName { get;set;}
    }
}
