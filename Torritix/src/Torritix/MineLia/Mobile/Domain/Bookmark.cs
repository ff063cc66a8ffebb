/*
 * Bookmark holds a stored page bookmark keyed by Id, which the "_id" JSON field fills and SQLite
 * uses as primary key. BookmarkLocal takes a Bookmark's seven fields in its constructor and adds
 * Issue and PageImagePath. DownCast copies the same seven fields back into a plain Bookmark and
 * drops the two extras. BookmarkSection groups BookmarkLocal items under a Title.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class Bookmark
    {
        public Bookmark ()
        {
        }

        [JsonProperty("_id")]
        [PrimaryKey]
        public string Id { get; set; }
        public string UserId { get; set; }
        public DateTime Date { get; set; }
        public int IssueId { get; set; }
        public string BookmarkName { get; set; }
        public int PageNumber { get; set; }
        public string BookmarkNote { get; set; }
    }

    public class BookmarkLocal: Bookmark
    {
        /// <summary>
        /// Copies field by field, so a field added to Bookmark must also be added here and in
        /// DownCast, or it is lost in the round trip.
        /// </summary>
        public BookmarkLocal (Bookmark bookmark)
        {
            this.BookmarkName = bookmark.BookmarkName;
            this.BookmarkNote = bookmark.BookmarkNote;
            this.Date = bookmark.Date;
            this.Id = bookmark.Id;
            this.IssueId = bookmark.IssueId;
            this.UserId = bookmark.UserId;
            this.PageNumber = bookmark.PageNumber;
        }

        public Issue Issue { get; set; }
        public string PageImagePath { get; set; }

        public Bookmark DownCast()
        {
            return new Bookmark()
            {
                BookmarkName = this.BookmarkName,
                BookmarkNote = this.BookmarkNote,
                Date = this.Date,
                Id = this.Id,
                IssueId = this.IssueId,
                UserId = this.UserId,
                PageNumber = this.PageNumber,
            };
        }
    }

    public class BookmarkSection
    {
        public string Title { get; set; }
        public IList<BookmarkLocal> Bookmarks { get; set; }

        public BookmarkSection ()
        {
        }
    }
}
