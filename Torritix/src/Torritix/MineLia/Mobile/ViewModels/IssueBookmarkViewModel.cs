/*
 * Wraps an issue for one bookmark. The cover shows the bookmarked page, and the note is appended
 * to SearchText so the grid filter matches it. Two instances are equal when their issue id and
 * page number match, whatever their bookmark or note.
 */
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public sealed class IssueBookmarkViewModel : IssueViewModel
	{	
		public override bool Equals (object obj)
		{
			var o = obj as IssueBookmarkViewModel;

			return o != null && Issue.Id == o.Issue.Id && PageNumber == o.PageNumber;
		}

		public override int GetHashCode ()
		{
			return unchecked(Issue.Id.GetHashCode () * 397 ^ PageNumber);
		}

		public Bookmark Bookmark { get; set; }

		public int PageNumber { get; set; }

		public string BookmarkNote { get; set; }

		public IssueBookmarkViewModel (Issue issue, IServiceFactory factory, Bookmark bookmark, bool isSelectable = false) : base(issue, factory, isSelectable)
		{
			Bookmark = bookmark;
			PageNumber = Bookmark.PageNumber;
			BookmarkNote = Bookmark.BookmarkNote;
			SearchText = SearchText + " " + BookmarkNote;

			CoverPageNumber = PageNumber;
		}
	}
}
