using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
    /// <summary>
    /// Turns stored bookmarks into display bookmarks with their issue (and its title) and the path
    /// of the bookmarked page's thumbnail. Bookmarks whose issue is not known locally are left out.
    /// </summary>
    public class LocalBookmarksConverter
    {
        private readonly IServiceFactory factory;

        public LocalBookmarksConverter(IServiceFactory factory)
        {
            this.factory = factory;
        }

        public List<BookmarkLocal> ConvertBookmarks(List<Bookmark> bookmarks)
        {
            var result = new List<BookmarkLocal>();
            if (bookmarks == null || bookmarks.Count == 0)
                return result;

            var issues = factory.Issues.WithIds(bookmarks.Select(b => b.IssueId).Distinct().ToList());
            foreach (var issue in issues.Where(i => i.Publication == null))
            {
                issue.Publication = factory.Publications.ById(issue.PublicationId);
            }

            foreach (var bookmark in bookmarks)
            {
                var issue = issues.FirstOrDefault(i => i.Id == bookmark.IssueId);
                if (issue == null)
                    continue;
                result.Add(new BookmarkLocal(bookmark)
                {
                    Issue = issue,
                    PageImagePath = factory.Storage.GetIssueItemPath(issue, IssueFileItemTypes.PageThumb, bookmark.PageNumber)
                });
            }
            return result;
        }
    }
}
