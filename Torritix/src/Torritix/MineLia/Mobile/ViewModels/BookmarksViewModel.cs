/*
 * Supplies grouped bookmark sections for a list view. It loads the user's bookmarks through the
 * factory, converts them into local bookmarks, filters them by text and search scope, and groups
 * them by grouping type and current issue. The converted list is kept in a field, so ApplyFilter
 * can refilter and regroup without reloading. DisplayedBookmarks loads lazily on its first read.
 */
using System.Collections.Generic;
using Android.Content;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class BookmarksViewModel:IViewModel
    {
        private string comment;
        private IServiceFactory factory;
        private List<BookmarkLocal> bookmarks;
        private LocalBookmarksConverter bookmarksConverter;
        private List<BookmarkSection> displayedBookmarks;

        public Issue CurrentIssue { get; set; }
        public GroupType GroupingType { get; set; }
        public string FilterText { get; set; }
        public SearchBarScopeType SearchScope { get; set; }

        public List<BookmarkSection> DisplayedBookmarks
        {
            get
            {
                // The first read triggers a full load, which assigns the field through the setter,
                // so later reads return the cached sections until they are reassigned.
                if (displayedBookmarks == null)
                {
                    GetNewDataForTableView();
                }
                return displayedBookmarks;
            }
            set
            {
                displayedBookmarks = value;
            }
        }

        // Controls wehter the Controller is in edit mode (delete mode) or not
        public bool IsInEditMode { get; set; }

        // Publicly Exposed METHODS
        public List<BookmarkLocal> GetNewDataForTableView()
        {
            List<Bookmark> bookmarkedJsons = factory.Bookmarks.GetUsersBookmarks();

            bookmarks = bookmarksConverter.ConvertBookmarks(bookmarkedJsons);
            List<BookmarkLocal> filteredBookmarks = bookmarks.ApplyFilter(FilterText,SearchScope);

            DisplayedBookmarks = filteredBookmarks.GetGroupQuery(GroupingType, CurrentIssue);

            return filteredBookmarks;
        }
        /// <summary>
        /// Reuses the bookmarks cached by the last GetNewDataForTableView call, so that method must
        /// have run first; set FilterText, SearchScope or GroupingType before calling.
        /// </summary>
        public void ApplyFilter()
        {
            List<BookmarkLocal> filteredBookmarks = bookmarks.ApplyFilter(FilterText, SearchScope);
            DisplayedBookmarks = filteredBookmarks.GetGroupQuery(GroupingType, CurrentIssue);
        }

        public BookmarksViewModel(IServiceFactory factory)
        {
            this.factory = factory;
            this.bookmarksConverter = new LocalBookmarksConverter(factory);
        }
    }
}
