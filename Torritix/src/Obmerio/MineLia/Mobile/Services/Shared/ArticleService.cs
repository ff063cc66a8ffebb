/*
 * Fetches articles from the remote web service. Each REST call attaches the users service's
 * current authorisation token as the mwr.sid cookie and runs through MineLiaReponse against the
 * base URL taken from the factory. Issue article lists are filtered to entries that carry content.
 * Raw article content is downloaded with a plain HTTP GET.
 */
using Torritix.MineLia.Mobile.Services;
using ValvoLin.Utilities.Services;

using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services.Utils;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using ValvoLin.Utilities;
using System.Collections.Generic;

namespace Obmerio.MineLia.Mobile.Services.Shared
{
	public class ArticleService : ServiceBase, IArticleService, IAuthorisationEnabled 
	{
		private IUsersService users;
		private string baseUrl;

		/// <summary>
		/// The token is read from the users service on every access, so a later login is picked up
		/// without rebuilding this service.
		/// </summary>
		public string AuthorisationToken {
			get {return users.AuthorisationToken;}
		}

		public ArticleService (IServiceFactory factory) 
		{
			this.users = factory.Users;
			this.baseUrl = factory.ServiceUrl;
		}


		public IArticleServiceEditEnabled Local {
			get {throw new System.NotImplementedException ();}
		}


		public Article ById(object id)
		{
			var request = new RestRequest (Method.GET) {
				Service = this
			};
			// The token travels as a cookie, not as a query parameter.
			request.AddParameter ("mwr.sid", users.AuthorisationToken, parameterType: ParameterType.Cookie); 
			return MineLiaReponse <Article>.ExecuteRest (request, baseUrl);
		}

		public async Task <List<Article>> GetArticlesForIssue(int issueId, bool includeContents = false)
		{
			var request = new RestRequest (Method.GET) {Service = this};
			request.AddParameter ("mwr.sid", users.AuthorisationToken, parameterType: ParameterType.Cookie);
			// For issueId 42 the resource becomes /svc/2/issues/42/articles, relative to baseUrl.
			request.Resource = string.Format ("/svc/2/issues/{0}/articles", issueId);
			var result = await MineLiaReponse<List<Article>>.ExecuteRestAsync (request, baseUrl);
			// FindAll builds a new list that keeps only articles whose ArticleContent is not null.
			return result.FindAll (p => p.ArticleContent != null);
		}

		public string GetArticleContent(string stringContent)
		{
			// stringContent is used as the full request URL, not as the body.
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(stringContent);

			// KeepAlive false closes the connection after this single response.
			req.KeepAlive = false;

			// Define the method
			req.Method = "GET";

			string strResponse;

			// Get the response
			var httpResponse = req.GetResponse () as HttpWebResponse;
			Stream responseStream = httpResponse.GetResponseStream();

			//we must check by sequence
			strResponse = StreamHelper.ReadUTFFromStream (responseStream);

			//Close connection
			httpResponse.Close();

			//close the stram
			responseStream.Close();

			return strResponse;
		}

		public void RemoveAllArticles()
		{
			throw new System.NotImplementedException ();
		}
	}
}
