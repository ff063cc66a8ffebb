/*
 * Bookmark on one page of an issue, with a comment and the time it was added.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class UserIssueBookmark
    {
        public Int32 IssueId { get; set; }
        public Int32 Page { get; set; }
        public string Comment { get; set; }
        public DateTime DateAdded { get; set; }
    }
}
