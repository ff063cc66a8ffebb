/*
 * Bookmark service that combines the repository, editing and authorisation contracts. It adds
 * search by criteria, lookup by issue and page, the user's own bookmarks, and bulk deletion by id
 * strings.
 */
using Torritix.MineLia.Mobile.Domain;
using System.Collections.Generic;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IBookmarksService
		: IRepositoryService<Bookmark>,IAuthorisationEnabled,IEditEnabled<Bookmark>
	{
		List<Bookmark> SearchBookmarks(SearchCriteria criteria);

		List<Bookmark> GetBookmarksByIssueAndPage(int IssueId,int PageNumber);

		List<Bookmark> GetUsersBookmarks();

		void DeleteMany(IEnumerable<string> selectedIds);
	}
}
