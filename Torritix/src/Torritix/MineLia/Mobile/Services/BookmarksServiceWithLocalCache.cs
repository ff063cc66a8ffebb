/*
 * Combines a remote and a local IBookmarksService. Reads answer at once from the local store. When
 * IsRefreshNeeded reports that a query's token is due, a background task fetches the remote list,
 * saves each item locally and then raises NotifyRepositoryDataChanged so listeners can reload.
 * Writes go to the local store first and to the server in a background task whose failure is only
 * logged. ById turns to the server only when the local lookup misses.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;
using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.Services
{
    using System.Threading.Tasks;

    public class BookmarksServiceWithLocalCache : ServiceBaseWithSyncCheck, IBookmarksService
    {
        private IServiceFactory factory;
        public string AuthorisationToken
        {
            get
            {
				// An empty token is rejected here as well as a null one.
				if (string.IsNullOrEmpty(factory.Users.AuthorisationToken))
                    throw new NotAuthorizedServiceException("Bookmarks Service cannot be accesses when not authorized");
                return factory.Users.AuthorisationToken;
            }
        }

        public IBookmarksService Remote { get; set; }
        public IBookmarksService Local { get; set; }

        public BookmarksServiceWithLocalCache(IServiceFactory factory, string dbPath, IBookmarksService remote,
			IBookmarksService local) : base(dbPath)
        {
            this.factory = factory;
            Local = local;
            Remote = remote;
        }

        public List<Bookmark> SearchBookmarks(SearchCriteria criteria)
        {
            // Each search string has its own sync token, e.g. "cats" gives SearchBookmarkscats.
            var token = "SearchBookmarks" + criteria.SearchString;

			long maxUpdateTicks = -1;
            // The local result is taken before any refresh starts, so the caller gets it even when
            // the server is slow or failing.
            var localBookmarks = Local.SearchBookmarks(criteria);
            if (!IsRefreshNeeded(token, maxUpdateTicks))
                return localBookmarks;

            Task.Factory.StartNew(() =>
            {
                var res = Remote.SearchBookmarks(criteria);
                foreach (var bookmark in res)
                {
                    Local.Save(bookmark);
                }
                return res;
            })
                .ContinueWith(resp =>
                {
                    if (resp.IsFaulted)
                    {
                        // A failed search refresh is logged under BOOKMARKS; this refresh writes
                        // no sync log entry.
                        factory.Loger.LogException("BOOKMARKS", resp.Exception);
                        return;
                    }
                    NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs());
                });

            // The returned list never includes results from this refresh; those arrive only
            // through the change notification.
            return localBookmarks;
        }

        public List<Bookmark> GetBookmarksByIssueAndPage(int IssueId, int PageNumber)
        {
            // The issue and page are concatenated as they are, e.g. issue 5, page 2 gives
            // GetBookmarksByIssueAndPage52.
            var token = "GetBookmarksByIssueAndPage" + IssueId + PageNumber;
            long maxUpdateTicks = -1;

            if (IsRefreshNeeded(token, maxUpdateTicks))
            {

                Task.Factory.StartNew(() =>
                {
                    var res = Remote.GetBookmarksByIssueAndPage(IssueId, PageNumber);
                    foreach (var bookmark in res)
                    {
                        Local.Save(bookmark);
                    }
                    // The sync time is saved only after every remote bookmark has been stored, so
                    // a throw during the fetch or a save leaves no entry for this token.
                    SaveSyncLog(token, DateTime.Now);
                    return res;
                })
                    .ContinueWith(resp =>
                    {
                        // Failures of this refresh are dropped without logging and without raising
                        // the change event.
                        if (resp.IsFaulted)
                            return;
                        NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs());
                    });
            }

            // The local read runs while the refresh may still be going, so it may or may not
            // include the remote results.
            return Local.GetBookmarksByIssueAndPage(IssueId, PageNumber);
        }

        public Bookmark ById(object id)
        {
            try
            {
				// Only IdentifierDoesNotExistsException sends the lookup to the server; any other
				// local error propagates.
				return Local.ById(id);
            }
            catch (IdentifierDoesNotExistsException)
            {
                var remote = Remote.ById(id);
                // A remote hit is stored locally, so the next lookup for that id is answered from
                // the local store.
                Local.Save(remote);
                return remote;
            }
        }

        public Bookmark Save(Bookmark bookmark)
        {
            // UserId is set before the local save so that the server receives the same owner.
            bookmark.UserId = factory.Users.GetUser().Id;
            var res = Local.Save(bookmark);

            // The server gets the locally saved object, including any Id the local store
            // generated.
            LogServerFailure(Task.Factory.StartNew(() => Remote.Save(res)));

            return res;
        }

        public void DeleteById(object id)
        {
            // The local delete throws when the id is missing, and in that case no server delete is
            // started.
            Local.DeleteById(id);
            // A failed server delete is only logged, as in Save.
            LogServerFailure(Task.Factory.StartNew(() => Remote.DeleteById(id)));
        }

        public void Delete(Bookmark bookmark)
        {
            Local.Delete(bookmark);
            LogServerFailure(Task.Factory.StartNew(() => Remote.Delete(bookmark)));
        }

        public List<Bookmark> GetUsersBookmarks()
        {
            string token = "GetUsersBookmarks";
            long maxUpdateTicks = -1;
            var localBookmarks = Local.GetUsersBookmarks();
            if (IsRefreshNeeded(token, maxUpdateTicks))
            {

                // The remote list is written to the local store before the sync time and the
                // change event follow.
                Task.Factory.StartNew(() =>
                {
                    var res = Remote.GetUsersBookmarks();
                    foreach (var bookmark in res)
                    {
                        Local.Save(bookmark);
                    }
                    SaveSyncLog(token, DateTime.Now);
                    return res;
                })
                    .ContinueWith(resp =>
                    {
                        if (resp.IsFaulted)
                            return;
                        NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs());
                    });
            }
            return localBookmarks;
        }


        /// <summary>
        /// A server call that fails is only logged, so local and server can differ.
        /// </summary>
        private void LogServerFailure(Task serverCall)
        {
            // The continuation is attached and not awaited, so the caller returns before the
            // server answers.
            serverCall.ContinueWith(resp =>
            {
                if (resp.IsFaulted)
                {
                    factory.Loger.LogException("BOOKMARKS_SERVICE", resp.Exception);
                }
            });
        }

        public void DeleteMany(IEnumerable<string> selectedIds)
        {
            // The remote service has no bulk delete, so each one is deleted there by id.
            Local.DeleteMany(selectedIds);
            // selectedIds is enumerated again on the background task, so a lazily computed
            // sequence must yield the same ids both times.
            LogServerFailure(Task.Factory.StartNew(() => { foreach (var id in selectedIds) Remote.DeleteById(id); }));
        }
    }
}
