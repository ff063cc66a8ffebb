/*
 * Sends bookmark operations to the server over REST. Each method builds a request whose path is
 * relative to baseUrl. It attaches the user's authorisation token as the mwr.sid cookie, sets JSON
 * format and runs the request through MineLiaReponse.ExecuteRest. The token comes from the users
 * service on the factory and is read fresh for every request.
 */
using System;
using System.Collections.Generic;
using SQLite;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;
using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.Services
{
    public class BookmarksService : ServiceBase, IBookmarksService
    {
        private string baseUrl;
        private IServiceFactory factory;

        /// <summary>
        /// Throws NotAuthorizedServiceException when the users service has no token, so a request
        /// is never built without the cookie.
        /// </summary>
        public string AuthorisationToken
        {
            get
            {
                if (factory.Users.AuthorisationToken == null)
                {
                    throw new NotAuthorizedServiceException();
                }
                return factory.Users.AuthorisationToken;
            }
        }

        public BookmarksService(IServiceFactory factory,string baseUrl)
        {
            this.factory = factory;
            this.baseUrl = baseUrl;
        }

        public List<Bookmark> SearchBookmarks(SearchCriteria criteria)
        {
            // The search string goes into the path as given, e.g. "cats" gives
            // svc/bookmarks/search/cats.
            var req = new RestRequest(Method.GET)
			{
				Service = this,
				Resource = string.Format("svc/bookmarks/search/{0}", criteria.SearchString)
			};
			
			req.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			req.RequestFormat = DataFormat.Json;
			return MineLiaReponse<List<Bookmark>>.ExecuteRest(req, baseUrl, null, null, false);
        }

        public List<Bookmark> GetBookmarksByIssueAndPage(int IssueId, int PageNumber)
        {
			// The issue and page form the path, e.g. issue 12, page 3 gives svc/bookmarks/12/3.
			var req = new RestRequest(Method.GET)
			{
				Service = this,
				Resource = string.Format("svc/bookmarks/{0}/{1}", IssueId, PageNumber)
			};
			
			req.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			req.RequestFormat = DataFormat.Json;
			return MineLiaReponse<List<Bookmark>>.ExecuteRest(req, baseUrl, null, null, false);
        }

        public List<Bookmark> GetUsersBookmarks()
        {
			var req = new RestRequest(Method.GET)
			{
				Service = this,
				Resource = "svc/bookmarks"
			};
			
			req.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			req.RequestFormat = DataFormat.Json;
			return MineLiaReponse<List<Bookmark>>.ExecuteRest(req, baseUrl, null, null, false);
        }

        public Bookmark ById(object id)
        {
			var req = new RestRequest(Method.GET)
			{
				Service = this,
				Resource = string.Format("svc/bookmarks/{0}", id)
			};
			
			req.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			req.RequestFormat = DataFormat.Json;
			return MineLiaReponse<Bookmark>.ExecuteRest(req, baseUrl, null, null, false);
        }

        public Bookmark Save(Bookmark bookmark)
        {
			var req = new RestRequest(Method.POST)
			{
				Service = this,
				Resource = "svc/bookmarks"
			};
			
			req.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			req.RequestFormat = DataFormat.Json;
			// The body is added after RequestFormat is set to JSON, so the bookmark is sent as
			// JSON.
			req.AddBody(bookmark);
			return MineLiaReponse<Bookmark>.ExecuteRest(req, baseUrl, null, null, false);
        }

        public void DeleteById(object id)
        {
			// Deletion is a GET on svc/bookmarks/delete/{id}; the boolean the server returns is
			// discarded.
			var req = new RestRequest(Method.GET)
			{
				Service = this,
				Resource = string.Format("svc/bookmarks/delete/{0}",id)
			};
			
			req.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			req.RequestFormat = DataFormat.Json;
			MineLiaReponse<bool>.ExecuteRest(req, baseUrl, null, null, false);
        }

        public void Delete(Bookmark bookmark)
        {
            // Only the bookmark's Id is sent to the server.
            DeleteById(bookmark.Id);
        }

        public void DeleteMany(IEnumerable<string> selectedIds)
        {
            // The server has no bulk delete here; BookmarksServiceWithLocalCache deletes through
            // DeleteById one id at a time.
            throw new NotSupportedException();
        }
    }
}
