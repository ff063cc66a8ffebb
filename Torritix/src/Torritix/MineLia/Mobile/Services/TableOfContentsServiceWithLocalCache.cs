/*
 * Serves table-of-contents reads from the local store while refreshing that store from a remote
 * service in the background. Each call builds a refresh token from the issue ids. When the sync
 * check says a refresh is due, it activates the token, fetches from the remote on another thread,
 * writes the results into the local store and raises a repository-changed notification. The caller
 * always gets what the local store holds at call time, so fresh data reaches it only through that
 * notification.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public class TableOfContentsServiceWithLocalCache : ServiceBaseWithSyncCheck, ITableOfContentsService, IServiceWithLoger
    {
        private ITableOfContentsService remote;
		private ITableOfContentsServiceEditEnabled local;
        public ValvoLin.Utilities.Logers.ILoger Loger { get; set; }

        public ITableOfContentsServiceEditEnabled Local
        {
            get
            {
                return local;
            }
        }

        public TableOfContentsServiceWithLocalCache(IServiceFactory factory, ITableOfContentsService remote, ITableOfContentsServiceEditEnabled local, ValvoLin.Utilities.Logers.ILoger loger)
            : base(factory.DatabasePath)
        {
            this.Loger = loger;
            this.remote = remote;
            this.local = local;
        }

        public List<TableOfContentsItem> GetTocForIssue(int issueId, long timeStamp = -1)
        {
            var refreshTokken = "TOC-" + issueId;
			if (IsRefreshNeeded(refreshTokken, 10))
            {
				Activate(refreshTokken);
				Task.Factory.StartNew<List<TableOfContentsItem>>(() =>
				{
					// A caller-supplied timestamp of zero or more is used as given; otherwise this
					// token's last refresh time, as a JavaScript timestamp, is sent to the remote.
					long ts = timeStamp >= 0 ? timeStamp : LastRefreshTime(refreshTokken).ToJSTimeStamp();
					return remote.GetTocForIssue(issueId, ts);
				}).ContinueOnCurrentThread(r =>
				{
					// Results are saved in the continuation, back on the calling thread. Only the
					// success and empty-result paths call SaveDeactivate, and change listeners are
					// told only when something was saved.
					if (r.IsFaulted)
					{
						Loger.LogException("GET_TOC_FOR_ISSUE", r.Exception);
					}
					else if (r.Result.Count > 0)
					{
						SaveDeactivate(refreshTokken);
						foreach (var s in r.Result)
						{
							local.Save(s);			
						}
						NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs() { });
                    }
                    else
                    {
						SaveDeactivate(refreshTokken);
                    }
				});
			}
			// Returns at once from the local store, before the background fetch finishes.
			return local.GetTocForIssue(issueId);
		}

		public List<TableOfContentsItem> GetTocForIssue(int[] issueIds, long timeStamp = -1)
		{
            // The token is built from the sorted ids; for example, {7,3} gives "TOC-[3,7]".
            var refreshTokken = "TOC-[" + string.Join(",", issueIds.OrderBy(i => i)) + "]";
			if (IsRefreshNeeded(refreshTokken, 1))
			{
				Activate(refreshTokken);
				// Unlike the single-issue overload, saving to the local store and writing the sync
				// log happen on the background thread, and the continuation calls Deactivate
				// whether or not the fetch failed.
				Task.Factory.StartNew<List<TableOfContentsItem>>(() =>
				{
					long ts = timeStamp >= 0 ? timeStamp : LastRefreshTime(refreshTokken).ToJSTimeStamp();

					var issues = remote.GetTocForIssue(issueIds, ts);

					foreach (var issue in issues)
					{
						local.Save(issue);
					}
					SaveSyncLog(refreshTokken, DateTime.Now);
					return issues;
                }).ContinueOnCurrentThread(r =>
                {
					System.Console.WriteLine("Should deactivate now");
					Deactivate(refreshTokken);
					if (r.IsFaulted)
					{
						Loger.LogException("GET_TOC_FOR_ISSUE", r.Exception);

					}
					else if (r.Result.Count > 0)
					{
						NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs() { });
					}
				});
			}
            return local.GetTocForIssue(issueIds);
		}        
    }
}
