/*
 * Fetches the table of contents for one issue, or for several at once, from the server over REST,
 * sending the user's token as the mwr.sid cookie. An optional timestamp is added as a final path
 * segment, and the result is the list returned by MineLiaReponse.ExecuteRest.
 */
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using System.Net;
using ValvoLin.Utilities;

namespace Torritix.MineLia.Mobile.Services
{
	public class TableOfContentsService : ValvoLin.Utilities.Services.ServiceBase, ITableOfContentsService, IAuthorisationEnabled
	{
		string baseUrl;

		IUsersService users;

		#region IAuthorisationEnabled implementation

		/// <summary>
		/// Throws NotAuthorizedServiceException when the token is null.
		/// </summary>
		public string AuthorisationToken {
			get {
				if (users.AuthorisationToken == null) {
					throw new ValvoLin.Utilities.Services.NotAuthorizedServiceException ();
				}
				return users.AuthorisationToken;
			}
		}

		#endregion


		public TableOfContentsService(string baseUrl, IUsersService users)
		{
			this.users = users;
			this.baseUrl = baseUrl;
		}


		public List<TableOfContentsItem> GetTocForIssue (int issueId, long timeStamp = -1)
		{
            RestRequest restRequest = new RestRequest (Method.GET);

            restRequest.Service = this;
            restRequest.AddParameter("mwr.sid", users.AuthorisationToken, ParameterType.Cookie);
            restRequest.Resource = string.Format ("/svc/2/issues/{0}/toc", issueId);

			// Any non-negative timestamp, 0 included, is appended; the default -1 leaves it out.
			// Example: issue 5 with timestamp 123 gives /svc/2/issues/5/toc/123.
			if(timeStamp>=0)
			{
				restRequest.Resource+= ("/" + timeStamp.ToString());
			}

            return MineLiaReponse<List<TableOfContentsItem>>.ExecuteRest (restRequest, baseUrl);
		}

		public List<TableOfContentsItem> GetTocForIssue (int[] issueIds, long timeStamp = -1)
		{
			RestRequest restRequest = new RestRequest (Method.GET);

			restRequest.Service = this;
			restRequest.AddParameter("mwr.sid", users.AuthorisationToken, ParameterType.Cookie);
			// Ids are joined with commas, so {5,7} gives /svc/2/issues/5,7/toc; an empty array
			// leaves the id segment empty.
			restRequest.Resource = string.Format ("/svc/2/issues/{0}/toc", string.Join (",", issueIds));

			// Unlike the single-issue overload, 0 is left out here too; only positive timestamps
			// are appended.
			if(timeStamp > 0)
			{
				restRequest.Resource+= ("/" + timeStamp.ToString());
			}

			return MineLiaReponse<List<TableOfContentsItem>>.ExecuteRest (restRequest, baseUrl);
		}
	}
}
