/*
 * Table-of-contents entry that maps a title to a page number within an issue, stored in SQLite and
 * read from JSON.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Domain
{
    public class TableOfContentsItem
    {
        [PrimaryKey]
        [JsonProperty("_id")]
        public string Id { get; set; }

        public int PageNumber { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// Indexed so that entries can be looked up by issue.
        /// </summary>
        [Indexed]
        public int IssueId { get; set; }

        /// <summary>
        /// Issue and Style are in memory only and are null after a database read unless something
        /// sets them.
        /// </summary>
        [Ignore]
        public Issue Issue { get; set; }
        [Ignore]
        public TableOfContentsStyle Style { get; set; }

        /// <summary>
        /// Leaves every field at its default; the SQLite library needs a parameterless constructor
        /// to create rows.
        /// </summary>
        public TableOfContentsItem()
        {
        }

        public TableOfContentsItem(String id, int pageNumber, String title, int issueId)
        {
            this.Id = id;
            this.PageNumber = pageNumber;
            this.Title = title;
            this.IssueId = issueId;
        }
        public Boolean IsDeleted { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime DateModified { get; set; }

    }
}
