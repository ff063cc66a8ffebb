/*
 * SQLite row linking a user to an issue in their library, with a soft-delete flag and added and
 * modified timestamps.
 */
using System;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class MyLibraryItem
    {
        [PrimaryKey,AutoIncrement]
        public int Id { get; set; }
        public int IssueId { get; set; }
        [Indexed]
        public string UserId { get; set; }
        public Boolean IsDeleted { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime DateModified { get; set; }
        /// <summary>
        /// Id stays 0 until SQLite assigns it on insert; the two UtcNow values are read separately,
        /// and IsDeleted starts false.
        /// </summary>
        public static MyLibraryItem Create(Issue issue, User user)
        {
            return new MyLibraryItem()
            {
                IssueId = issue.Id,
                UserId = user.Id,
                DateAdded = DateTime.UtcNow,
                DateModified = DateTime.UtcNow
            };
        }
    }
}
