/*
 * Sends issue statistics and ratings to the server over REST, passing the signed-in user's token
 * as the mwr.sid cookie where one is attached. Each call builds a RestRequest for a resource under
 * svc/ and hands it, with baseUrl, to MineLiaReponse<T>.ExecuteRest, whose typed result becomes
 * the method's answer.
 */
using System;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Services.Utils;
using System.Net;

namespace Torritix.MineLia.Mobile.Services
{
	public class StatisticsServiceRemote : ValvoLin.Utilities.Services.ServiceBase, IStatisticsService
	{
		IServiceFactory factory;

		string baseUrl;

		/// <summary>
		/// Throws NotAuthorizedServiceException only when the token is null; an empty token is
		/// passed on.
		/// </summary>
		public string AuthorisationToken {
			get {
				if (factory.Users.AuthorisationToken == null) {
					throw new ValvoLin.Utilities.Services.NotAuthorizedServiceException ();
				}

				return factory.Users.AuthorisationToken;
			}
		}

		public StatisticsServiceRemote (IServiceFactory factory, string baseUrl)
		{
			this.factory = factory;
			this.baseUrl = baseUrl;
		}

		#region IStatisticsService implementation
		/// <summary>
		/// Posts the issue id as a JSON body with a PlatformVersion header; a false server result
		/// gives null, otherwise the same issue is returned.
		/// </summary>
		public Issue NotifyIssueDownload (Issue issue)
		{
			RestRequest request = new RestRequest (Method.POST);
			request.Service = this;
			request.Resource = "svc/stats/downloads";
			request.AddParameter ("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			request.RequestFormat = DataFormat.Json;
			request.AddBody (new { issueId = issue.Id });
			request.AddHeader ("PlatformVersion", factory.Device.PlatformVersionNumber);


			var resp = MineLiaReponse<bool>.ExecuteRest ( request, baseUrl);

			if (!resp) {
				return null;
			}

			return issue;
		}

		/// <summary>
		/// Same request shape and result rule as NotifyIssueDownload, sent to svc/stats/opens.
		/// </summary>
		public Issue NotifyIssueOpened (Issue issue, bool networkState)
		{
			RestRequest request = new RestRequest (Method.POST);
			request.Resource = "svc/stats/opens";
			request.AddParameter ("mwr.sid", AuthorisationToken, ParameterType.Cookie);
			request.RequestFormat = DataFormat.Json;
			request.AddHeader ("PlatformVersion", factory.Device.PlatformVersionNumber);
			request.AddBody (new { issueId = issue.Id });

			var resp = MineLiaReponse<bool>.ExecuteRest (request, baseUrl);

			if (!resp) {
				return null;
			}

			return issue;
		}

		public bool NotifyPageSwipe (Issue issue, int pageTo)
		{
			return Execute<bool> (new RestRequest("svc/stats/swipe/{0}".Frmt(pageTo),Method.POST));
		}

		/// <summary>
		/// The item type goes into the URL path by its enum name, followed by the id and the
		/// rating; the request runs on a background task.
		/// </summary>
		public Task<ItemRating> RateItemAsync(ProductItemType itemType, string ItemId, int rating)
		{
			return Task.Factory.StartNew(
				() => {
					return Execute<ItemRating>(new RestRequest("svc/2/stats/rate/{0}/{1}/{2}".Frmt(itemType.ToString(),ItemId,rating),Method.POST));
				}).ContinueOnCurrentThread(r => r.Result);
		}

		public Task<ItemRating> GetItemRatingAsync (ProductItemType itemType, string itemId)
		{
			throw new NotSupportedException ();
		}

		/// <summary>
		/// Shared helper that runs a request against baseUrl and returns the typed result.
		/// </summary>
		T Execute<T>(RestRequest request)
		{
			return MineLiaReponse<T>.ExecuteRest(request, baseUrl);
		}
		#endregion


	}
}
