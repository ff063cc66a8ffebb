/*
 * Combines the local and remote statistics services. Issue events are recorded locally first and
 * then sent to the server in the background, while ratings are read and written only locally.
 * Callers get the local result without waiting for the server, and a remote call that throws is
 * logged under STATISTICS_SERVICE and otherwise ignored.
 */
using System;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	public class StatisticsWithLocalCache : ValvoLin.Utilities.Services.ServiceBaseWithSyncCheck, IStatisticsService
	{
		IServiceFactory factory;

		/// <summary>
		/// Throws when the token is null or empty.
		/// </summary>
		public string AuthorisationToken {
			get {
				if (string.IsNullOrEmpty(factory.Users.AuthorisationToken)) {
					throw new ValvoLin.Utilities.Services.NotAuthorizedServiceException ("Bookmarks Service cannot be accesses when not authorized");
				}

				return factory.Users.AuthorisationToken;
			}
		}

		public IStatisticsService Remote { get; set; }

		public IStatisticsServiceLocal Local { get; set; }

		public StatisticsWithLocalCache (IServiceFactory factory, string dbPath, IStatisticsService remote, IStatisticsServiceLocal local, long updateInterval, bool networkState) : base (dbPath)
		{ 
			this.factory = factory;

			Local = local;
			Remote = remote;
		}
		#region IStatisticsService implementation
		public Issue NotifyIssueDownload (Issue issue)
		{
			Issue res = Local.NotifyIssueDownload (issue);

			// Fire-and-forget: a false server answer comes back as a null result, which is not a
			// fault and so is not logged.
			Task.Factory.StartNew (
				() => {
					return Remote.NotifyIssueDownload (res);
				}
			).ContinueWith (
				resp => {
					if (resp.IsFaulted) {
						factory.Loger.LogException ("STATISTICS_SERVICE", resp.Exception);
					}
				}
			);

			return res;
		}

		public Issue NotifyIssueOpened (Issue issue, bool networkState)
		{
			Issue res = null;

			// With no network the open is recorded only locally and nothing is sent.
			if (networkState) {
				res = Local.NotifyIssueOpened (issue, networkState);
				Task.Factory.StartNew (
					() => {
						return Remote.NotifyIssueOpened (res, networkState);
					}
				).ContinueWith (
					resp => {
						if (resp.IsFaulted) {
							factory.Loger.LogException ("STATISTICS_SERVICE", resp.Exception);
						}
					}
				);
			} else {
				res = Local.NotifyIssueOpened (issue, networkState);
			}

			return res;
		}

		public bool NotifyPageSwipe (Issue issue, int pageTo)
		{
			throw new NotSupportedException ();
		}

		/// <summary>
		/// Ratings never reach Remote here; both rating calls just await the local service.
		/// </summary>
		public async Task<ItemRating> RateItemAsync(ProductItemType itemType, string itemId, int rating)
		{
			return await Local.RateItemAsync(itemType,itemId,rating);
		}

		public async Task<ItemRating> GetItemRatingAsync (ProductItemType itemType, string itemId)
		{
			return await Local.GetItemRatingAsync(itemType,itemId);
		}
		#endregion
	}
}
