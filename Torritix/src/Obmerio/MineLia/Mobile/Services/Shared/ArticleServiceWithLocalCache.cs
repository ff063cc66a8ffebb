/*
 * Combines a local store with a remote service. Issue article lists are always read locally first,
 * and are refreshed from the remote when the sync log says the interval for that issue has passed.
 * A refresh writes the remote list into the local store, raises a repository-changed event with an
 * empty dictionary, and records the sync time under a per-issue token. Content downloads go
 * straight to the remote.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain.Shared;
using System.Threading.Tasks;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Services;

namespace Obmerio.MineLia.Mobile.Services.Shared
{
	public class ArticleServiceWithLocalCache : ServiceBaseWithSyncCheck, IArticleService 
	{
		private long updateInterval;

		public IArticleServiceEditEnabled Local { get; private set;}

		public IArticleService Remote { get; private set;}

		public ArticleServiceWithLocalCache(	IServiceFactory factory, string dbPath, IArticleServiceEditEnabled local, IArticleService remote, long updateInterval): base(dbPath)
		{
			this.Local = local; 
			this.Remote = remote;
			this.updateInterval = updateInterval;
		}

		#region IArticleService
		public Article ById(object id)
		{
			throw new NotImplementedException ();
		}

		public async Task <List <Article>> GetArticlesForIssue(int issue, bool includeContents = false)
		{
			// Issue 12 gives the token ArticleForIssue-12; RemoveAllArticles relies on this same
			// prefix.
			var syncToken = "ArticleForIssue-" + issue.ToString ();
			var result = await this.Local.GetArticlesForIssue (issue, includeContents);

			if (IsRefreshNeeded (syncToken, updateInterval)) {
				try {
					result = await this.Remote.GetArticlesForIssue (issue, includeContents);


					this.Local.InsertOrReplace (result);

					//Send an event to listening repositories
					var dictionary = new Dictionary<string, object> ();

					this.NotifyRepositoryDataChanged (this, new RepositoryChangedEventArgs (dictionary));
					//store the last syncrhonization contents
					SaveSyncLog (syncToken, DateTime.Now);
				} catch(Exception e) {
					ServiceErrorListener.Instance.NotifyServiceError (e, this);
					throw e;
				}
			}

			return result;
		}

		public string GetArticleContent(string stringContent)
		{
			//this avoids the local persistence
			return this.Remote.GetArticleContent(stringContent);
		}

		public void RemoveAllArticles ()
		{
			// Clearing the sync entries forces the next read of any issue to refresh from the
			// remote.
			this.DeleteSyncLogWithPrefix ("ArticleForIssue-");
			this.Local.DeleteAll ();
		}
		#endregion
	}
}
