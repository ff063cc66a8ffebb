/*
 * Fetches issues from a remote REST service. Each implemented query builds a GET RestRequest that
 * points back at this service and sets a resource path. It then hands the request, together with
 * the base URL, to MineLiaReponse<T>.ExecuteRest, which returns the typed result. All requests
 * except the count request also attach the users service's authorisation token as the mwr.sid
 * cookie. The users service and the base URL are taken from the factory at construction and shared
 * by every request. The Async variants run their synchronous counterparts on a task started with
 * Task.Factory.StartNew.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Annotations;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Extensions;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class IssuesService : ServiceBase, IIssuesService, IAuthorisationEnabled
    {
        private string baseUrl;
        private IUsersService users;

        public IIssuesServiceEditEnabled Local
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Reads through to the users service on every access, so a token change made there shows
        /// up in the next request.
        /// </summary>
        public string AuthorisationToken
        {
            get { return users.AuthorisationToken; }
        }

        public IssuesService(IServiceFactory factory)
        {
            users = factory.Users;
            baseUrl = factory.ServiceUrl;
        }

        public List<Issue> GetIssuesForPublication(int publicationId, bool forceUpdate = false, int limit = -1,
            int offset = 0)
        {
            var request = new RestRequest(Method.GET)
            {
                Service = this
            };


            request.AddParameter("mwr.sid",users.AuthorisationToken,ParameterType.Cookie);
            // For example, publicationId 12 gives the resource /svc/publications/12/issues, which
            // ExecuteRest receives along with baseUrl.
            request.Resource = string.Format("/svc/publications/{0}/issues", publicationId);

            return MineLiaReponse<List<Issue>>.ExecuteRest(request, baseUrl);
        }

        public List<Issue> GetMyLibraryIssues(bool includeDeleted = false)
        {
            throw new NotImplementedException();
        }

        public void AddToMyLibrary(int id)
        {
            throw new NotImplementedException();
        }

        public void RemoveFromMyLibrary(int id)
        {
            throw new NotImplementedException();
        }

        public Issue GetLastIssueForPublication(int id)
        {
            throw new NotImplementedException();
        }

        public int MyLibraryIssuesCount(bool includeDeleted = false)
        {
            throw new NotImplementedException();
        }

        public Issue ById(object issueId)
        {
            var request = new RestRequest(Method.GET)
            {
                Service = this
            };
            
            request.AddParameter("mwr.sid", users.AuthorisationToken,ParameterType.Cookie);
            // The path uses issueId's string form, so either 7 or "7" gives /svc/issue/7.
            request.Resource = string.Format("/svc/issue/{0}", issueId);
            return MineLiaReponse<Issue>.ExecuteRest(request, baseUrl);
        }

        public int GetIssueCountForPublication(int publicationId)
        {
            // Unlike the other requests in this class, no mwr.sid cookie is added here.
            var request = new RestRequest(Method.GET)
            {
                Service = this,
                Resource = string.Format("/svc/publications/{0}/issues/count", publicationId)
            };

            return MineLiaReponse<int>.ExecuteRest(request, baseUrl);
        }

        public void RecordIssuePurchase(Issue issue, User user)
        {
            throw new NotImplementedException();
        }

        public Task<List<Issue>> GetIssuesForPublicationAsync(int publicationId, bool forceUpdate = false)
        {
            // forceUpdate is passed through, while limit and offset take their defaults of -1 and
            // 0.
            return Task.Factory.StartNew<List<Issue>>(() => GetIssuesForPublication(publicationId, forceUpdate));
        }

        public void Delete(Issue issue)
        {
            throw new NotImplementedException();
        }

        public Task<int> GetIssueCountForPublicationAsync(int publicationId)
        {
            return Task.Factory.StartNew<int>(() => GetIssueCountForPublication(publicationId));
        }

        public bool PurchaseExists(int issueId, string userId)
        {
            throw new NotImplementedException();
        }

        public List<VideoAnnotation> GetVideos(Issue issue)
        {
            throw new NotImplementedException();
        }

        public List<LinkAnnotation> GetLinks(Issue issue)
        {
            throw new NotImplementedException();
        }

        public List<Issue> WithIds(IEnumerable<int> issueIds)
        {
            throw new NotImplementedException();
        }

        public List<Issue> GetIssues(int limit, int offset, DateTime? lastCheckDate = null)
        {
            // The semicolon ends the statement, so the braces that follow form a plain block that
            // always runs.
            var request = new RestRequest(Method.GET);
            {
                request.Service = this;
                request.AddParameter("mwr.sid",users.AuthorisationToken,ParameterType.Cookie);
                if (lastCheckDate != null)
                {
                    // The date is converted to UTC and then formatted with ToLongDateString, which
                    // follows the current culture and leaves out the time of day.
                    request.AddHeader("Last-Modified", lastCheckDate.Value.ToUniversalTime().ToLongDateString());
                }
            }
            // string.Format with no placeholders returns the path unchanged.
            request.Resource = string.Format("/svc/2/app/issues");

            return MineLiaReponse<List<Issue>>.ExecuteRest(request, baseUrl);
        }
    }

    public static class IssueExtensions
    {
        /// <summary>
        /// Calling this on a null issue throws NullReferenceException when Settings is read.
        /// </summary>
        public static IssueSettings GetSettings(this Issue i)
        {
            return i.Settings;
        }
    }
}
