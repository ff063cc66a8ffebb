/*
 * Serves issues from a local store while refreshing that store from a remote service, so reads
 * return cached data at once and a change event follows when newer remote data has been saved.
 * Per-publication reads check a sync token against an interval, then either block on a forced
 * remote fetch or start a background fetch whose results replace the publication's local issues.
 * The localSaving lock stops reads from seeing a partly rewritten list, and issuesAreRefreshing
 * blocks a second refresh for a publication while one is running. Library membership, counts,
 * videos and links go straight to the local store; ById falls back to the remote on a local miss.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;
using System.Threading.Tasks;
using ValvoLin.Utilities.Shared;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
    public class IssuesServiceWithLocalCache : ServiceBaseWithSyncCheck, IIssuesService
    {
        #region Properties
        /// <summary>
        /// The local store that every read ends up served from; refreshes write remote results into
        /// it.
        /// </summary>
        public IIssuesServiceEditEnabled Local { get; private set; }
        public IIssuesService Remote { get; private set; }
        #endregion

        /// <summary>
        /// Publication ids with a refresh in progress; an id is added before the remote call and
        /// removed when it finishes or throws.
        /// </summary>
        private List<int> issuesAreRefreshing = new List<int>();
        // A refresh deletes a publication's local issues and saves them again one by one; a read
        // waits for that, so it never sees the list half saved.
        readonly object localSaving = new object();
        /// <summary>
        /// Passed to IsRefreshNeeded together with the per-publication sync token.
        /// </summary>
        long updateInterval;
        public IssuesServiceWithLocalCache(IServiceFactory factory, string dbPath, IIssuesServiceEditEnabled local, IIssuesService remote, long updateInterval): base(dbPath)
        {
            Local = local;
            Remote = remote;
            this.updateInterval = updateInterval;
        }

        #region IssuesService implementation
        public List<Issue> GetIssuesForPublication(int publicationId, bool forceUpdate = false, int limit = -1, int offset = 0)
        {
			#region Logic

            // Publication 42 gives the token "IssuesForPublication-42", so each publication keeps
            // its own refresh timing.
            string syncToken = "IssuesForPublication-" + publicationId;
            List<Issue> localIssues;
            // This snapshot is read without limit or offset; the background path returns it
            // unchanged and later compares it with the remote list.
            lock (localSaving) localIssues = Local.GetIssuesForPublication(publicationId);
            if (!issuesAreRefreshing.Contains(publicationId))
            {
                if (forceUpdate || IsRefreshNeeded(syncToken, updateInterval))
                {
                    issuesAreRefreshing.Add(publicationId);
                    try
                    {
                        // A forced refresh blocks on the remote, replaces the local issues and
                        // returns the local list with limit and offset applied.
                        if (forceUpdate)
                        {
                            var remoteIssues = Remote.GetIssuesForPublication(publicationId);

                            SaveIssuesToLocal(remoteIssues, forceUpdate);
                            issuesAreRefreshing.Remove(publicationId);
                            return Local.GetIssuesForPublication(publicationId, limit: limit, offset: offset);
                        }

                        // Without forceUpdate the fetch runs in the background and the caller gets
                        // localIssues at once.
                        Remote.GetIssuesForPublicationAsync(publicationId)
                              .ContinueWith(res =>
                              {
                                  if (res.IsFaulted)
                                  {
                                      var settings = new SettingsDict("TitleId", publicationId);
                                      FactoryFacade.Factory.Loger.LogException("ISSUES_FOR_PUB_REMOTE_ERROR", res.Exception, false, settings);
                                      ServiceErrorListener.Instance.NotifyServiceError(res.Exception, this);
                                      // False here means no change notification is raised in the
                                      // next step.
                                      return false;
                                  }

                                  var remoteIssues = res.Result;

                                  // An empty remote list leaves the local issues in place, but the
                                  // sync time is still saved so the next check waits a full
                                  // interval.
                                  if (remoteIssues.Count > 0)
                                  {
                                      SaveIssuesToLocal(remoteIssues, true);
                                  }
                                  SaveSyncLog(syncToken, DateTime.Now);
                                  // True when the remote list differs from the snapshot taken at
                                  // the start, which is what triggers the change notification.
                                  return remoteIssues.IsModified<Issue, int>(localIssues);
                              })
                              .ContinueOnCurrentThread(r =>
                              {
                                  // Cleared in every outcome so that later reads can start a new
                                  // refresh for this publication.
                                  issuesAreRefreshing.Remove(publicationId);
                                  if (r.IsFaulted)
                                  {
                                      var settings = new SettingsDict("TitleId", publicationId);
                                      FactoryFacade.Factory.Loger.LogException("ISSUES_FOR_PUB_REMOTE_SYNC_TO_LOCAL_ERROR", r.Exception, false, settings);
                                      ServiceErrorListener.Instance.NotifyServiceError(r.Exception, this);
                                  }
                                  if (r.Result)
                                  {
                                      var dict = new Dictionary<string, object>();
                                      // The changed publication id is passed as the key of the
                                      // event's dictionary, with no value.
                                      dict.Add(publicationId.ToString(), null);
                                      NotifyRepositoryDataChanged(this, new ValvoLin.Utilities.Services.RepositoryChangedEventArgs(dict));
                                  }
                              });


                    }
                    catch (Exception e)
                    {
                        // Clears the marker when the remote call or local save throws, so the
                        // publication is not left marked as refreshing forever.
                        if (issuesAreRefreshing.Contains(publicationId))
                        {
                            issuesAreRefreshing.Remove(publicationId);
                        }
                        throw e;
                    }
                }
            }
            else
            {
                System.Console.WriteLine("Refresh requested but i'm still refreshing from the previous request. so skipping it");
            }

            return localIssues;
			#endregion
        }

		public Issue GetLastIssueForPublication(int id)
        {
            return GetIssuesForPublication(id, limit: 1).FirstOrDefault();
        }

        public List<Issue> WithIds(IEnumerable<int> issueIds)
        {
            return Local.WithIds(issueIds);
        }

        /// <summary>
        /// The token includes the page, e.g. limit 20 and offset 0 give "GetIssues-20-0", so each
        /// page is refreshed on its own schedule.
        /// </summary>
        public List<Issue> GetIssues(int limit = -1, int offset = 0, DateTime? lastCheckDate = default(DateTime?))
        {
            string syncToken = "GetIssues-" + limit + "-" + offset;
            if (IsRefreshNeeded(syncToken, 15))
            {
                SyncTask(syncToken, () =>
                {
                    var result = Remote.GetIssues(limit: limit, offset: offset);
                    result.ForEach(p =>
                    {
                        // Issues the remote marks as deleted are removed locally; all others are
                        // saved over the local copies.
                        if (p.IsDeleted)
                            Local.DeleteById(p.Id);
                        else
                            Local.Save(p);

                    });
                    return result;
                })
                .ContinueOnCurrentThread( r=>
                {
                    // Any returned item, even a deletion, counts as a change worth notifying.
                    if (r.Result.Count > 0)
                        NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs());
                });
            }
            // Returns the local page at once; the background sync's results reach callers only
            // through the change notification.
            return Local.GetIssues(limit: limit, offset: offset);
        }

        public List<Issue> GetMyLibraryIssues(bool includeDeleted = false)
        {
            return Local.GetMyLibraryIssues(includeDeleted);
        }

        public void RemoveFromMyLibrary(int id)
        {
            Local.RemoveFromMyLibrary(id);
        }

        public void AddToMyLibrary(int id)
        {
            Local.AddToMyLibrary(id);
        }

        public int MyLibraryIssuesCount(bool includeDeleted = false)
        {
            return Local.MyLibraryIssuesCount(includeDeleted);
        }

        /// <summary>
        /// With forceDelete, every publication named in the list has its local issues removed
        /// first, so the saved set matches the list exactly.
        /// </summary>
        public void SaveIssuesToLocal(List<Issue> issues, bool forceDelete = false)
        {
            lock (localSaving)
            {
            if (forceDelete)
            {
                issues.ConvertAll(p=>p.PublicationId).Distinct().ToList().ForEach(p =>
                {
                    Local.DeleteIssuesForPublication(p);
                });
            }
            // An empty list leaves this null, but then the loop does not run; when dates tie, the
            // issue that comes first in the list is treated as the newest.
            var theNewest = issues.OrderByDescending(p => p.DatePublished).FirstOrDefault();
            for (int i = 0; i < issues.Count; i++)
            {
                var issue = issues[i];
                // Exactly one issue per call is flagged IsNewest, unless several share its Id.
                issue.IsNewest = (issue.Id == theNewest.Id);
                Local.Save(issue);
            }
            }
        }

        public int GetIssueCountForPublication(int publicationId)
        {
            return Local.GetIssueCountForPublication(publicationId);
        }

        public Issue ById(object issueId)
        {
            Issue result;
            try
            {
                result = Local.ById(issueId);
            }
            catch (IdentifierDoesNotExistsException)
            {
                // On a local miss the issue is fetched remotely, saved, and read back from the
                // local store so the caller gets the stored form.
                result = Remote.ById(issueId);
                Local.Save(result);


                result = Local.ById(issueId);

                var dict = new Dictionary<string, object>();
                // Subscribers learn which publication gained an issue.
                dict.Add(result.PublicationId.ToString(), null);
                NotifyRepositoryDataChanged(this, new ValvoLin.Utilities.Services.RepositoryChangedEventArgs(dict));
            }

            return result;
        }
        #endregion

        public void Delete(Issue issue)
        {
            // Only raises a change notification keyed by the issue's publication id; no store is
            // touched here.
            var dict = new Dictionary<string, object>();
            dict.Add(issue.PublicationId.ToString(), null);
            NotifyRepositoryDataChanged(this, new ValvoLin.Utilities.Services.RepositoryChangedEventArgs(dict));
        }

        public Task<List<Issue>> GetIssuesForPublicationAsync(int publicationId, bool forceUpdate = false)
        {
            // Runs the synchronous read on a task, with limit and offset at their defaults.
            return Task.Factory.StartNew(() => GetIssuesForPublication(publicationId, forceUpdate));
        }

        public Task<int> GetIssueCountForPublicationAsync(int publication)
        {
            return Local.GetIssueCountForPublicationAsync(publication);
        }

        public System.Collections.Generic.List<Torritix.MineLia.Mobile.Domain.Annotations.VideoAnnotation> GetVideos(Torritix.MineLia.Mobile.Domain.Issue issue)
        {
            return Local.GetVideos(issue);
        }

        public System.Collections.Generic.List<Torritix.MineLia.Mobile.Domain.Annotations.LinkAnnotation> GetLinks(Torritix.MineLia.Mobile.Domain.Issue issue)
        {
            return Local.GetLinks(issue);
        }
    }
}
