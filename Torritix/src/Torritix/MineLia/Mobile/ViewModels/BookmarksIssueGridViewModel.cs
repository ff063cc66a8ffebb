/*
 * Lists the user's bookmarks as a grid with one cell per bookmark, with editing enabled and no
 * last-issue display. RefreshItems resolves bookmarks to issues and publications with batched
 * lookups. DeleteSelected drops the selected bookmarks from the list at once and deletes them from
 * storage on a background task.
 */
using System.Linq;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Shared;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class BookmarksIssueGridViewModel : BaseIssueGridViewModel
	{
		public BookmarksIssueGridViewModel (IServiceFactory factory) : base(factory)
		{
			DisplaysLastIssue = false;
			EditingEnabled = true;
			SetMessages();
		}

		void SetMessages()
		{
			var s = Factory.Strings;
			EditMenuTitleText = s.BOOKMARKS;
			MessageNoItems.SetTitle(s.BOOKMARKS);
			MessageNoItems.SetMessages(new [] {
				s.NO_BOOKMARK_ITEMS_TO_DISPLAY
			});
			MessageDeleteConfirmationFooter.SetMessages (new [] {
				s.DELETE_BOOKMARKS_CONFIRMATION_FOOTER
			});
			MessageDeleteConfirmationTitle.SetMessages (new [] {
				s.DELETE_BOOKMARKS_CONFIRMATION_TITLE
			});
		}

		public override void RefreshItems (int limit = -1, int offset = 0)
		{
			var items = Factory.Bookmarks.GetUsersBookmarks();

			// Distinct issue ids, so an issue with several bookmarks is fetched once; each
			// bookmark's IssueId must be among the returned issues for the lookup below.
			var ids = items.GroupBy (p => p.IssueId).Select (grp => grp.First ().IssueId);

			var issues = Factory.Issues.WithIds (ids).ToDictionary (p => p.Id);

			var publicationsById = new Dictionary<int, Publication> ();

			foreach (var i in issues.Values) {
				if (!publicationsById.ContainsKey (i.PublicationId)) {
					publicationsById.Add (i.PublicationId, null);
				}
			}
			// Each publication is fetched once rather than once per issue.
			var keys = publicationsById.Keys.ToList ();
			foreach (var i in keys) {
				publicationsById [i] = Factory.Publications.ById (i);
			}

			issueVMS.Clear ();
			// One view model per bookmark, so two bookmarks in one issue give two cells.
			foreach (var i in items) {
				var iss = issues [i.IssueId];
				iss.Publication = publicationsById [iss.PublicationId];
							
				issueVMS.Add (new IssueBookmarkViewModel (issues [i.IssueId], Factory, i, IsEditing));
			}
		}

		public override void DeleteSelected ()
		{
			// Ids are copied before selectedVMS is cleared. The list updates without waiting for
			// storage, and a failed delete is only logged with the joined ids.
			var selectedIds = selectedVMS.Select (p => (p as IssueBookmarkViewModel).Bookmark.Id).ToList ();
			issueVMS.RemoveAll (p => selectedIds.Contains ((p as IssueBookmarkViewModel).Bookmark.Id));
			selectedVMS.Clear ();

			System.Threading.Tasks.Task.Factory.StartNew (() => {
				Factory.Bookmarks.DeleteMany (selectedIds);
			}).ContinueOnCurrentThread ((r) => {
				if (r.IsFaulted) {
					var extra = new SettingsDict (new object[] {
						"IssueIds", selectedIds.SafeJoin(", ")
					});

					Factory.Loger.LogExceptionAsync ("BOOKMARKED_ISSUES_DELETE_ERROR", r.Exception, extra);
				}
			});
			PropertyChange ("IssueVMS");
		}
	}
}
