/*
 * Keeps download, open and rating statistics in a local SQLite database. The constructor opens the
 * database at dbPath and makes sure the IssueStats, ItemRating and UserItemRating tables exist,
 * and later methods rely on them. Issue counters are upserted by first checking for an IssueStats
 * row, then running an UPDATE or inserting a fresh row. Ratings keep one row per user and item
 * plus an aggregate row per item holding a count and a sum, which RateItem adjusts and
 * GetItemRating merges back into the user's row.
 */
using System;
using System.Threading.Tasks;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

using SQLite;

using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
	public class StatisticsServiceLocal : ValvoLin.Utilities.Services.ServiceBase, IStatisticsServiceLocal
	{
		/// <summary>
		/// Used only to find the current user for rating lookups.
		/// </summary>
		IServiceFactory factory;

		readonly SQLiteFluent db;

		public StatisticsServiceLocal (IServiceFactory factory, string dbPath)
		{ 
			this.factory = factory;

			db = new SQLiteFluent (dbPath);

			db.OpenConnection (conn => {
				conn.CreateTable<IssueStats> ();
				conn.CreateTable<ItemRating> ();
				conn.CreateTable<UserItemRating> ();
			});
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal: it's becomes
		/// it''s. Null passes through as null.
		/// </summary>
		static string EscapeSql (string value)
		{
			return value == null ? null : value.Replace ("'", "''");
		}

		/// <summary>
		/// True when an IssueStats row for this issue id exists; it decides between UPDATE and
		/// INSERT.
		/// </summary>
		bool IssueIdExists (Issue issue)
		{
			return db.QueryFirstOrDefault<IssueStats> ("select * from IssueStats where IssueId = {0}",issue.Id) != null;
		}

		public Issue NotifyIssueDownload (Issue issue)
		{
			if (IssueIdExists (issue)) {
				// The increment happens in SQL, so the count changes in the row itself rather than
				// being read and written back.
				db.Query<IssueStats> ("UPDATE IssueStats SET Downloads = Downloads + 1 WHERE IssueId = {0}", issue.Id);
			} else {
				// The first download creates the row with one download and no opens.
				db.Insert (new IssueStats (){ IssueId = issue.Id, Downloads = 1, Opens = 0, OpensToUpload = 0 });
			}

			return issue;
		}

		public Issue NotifyIssueOpened (Issue issue, bool networkState)
		{
			if (IssueIdExists (issue)) {
				string sql = string.Format("UPDATE IssueStats SET Opens = Opens + 1 WHERE IssueId = {0}",issue.Id);
				// Offline opens also raise OpensToUpload, so they are counted apart from opens
				// made with the network available.
				if(!networkState){
					sql = string.Format("UPDATE IssueStats SET Opens = Opens + 1, OpensToUpload = OpensToUpload + 1 WHERE IssueId = {0}",issue.Id);
				}

				db.NoQuery(sql);
			} else {
				// The first open creates the row counting one download and one open.
				db.Insert (new IssueStats (){ IssueId = issue.Id, Downloads = 1, Opens = 1, OpensToUpload = 0 });
			}

			return issue;
		}

		public bool NotifyPageSwipe (Issue issue, int pageTo)
		{
			throw new NotSupportedException ();
		}

		/// <summary>
		/// Runs RateItem on a thread-pool task.
		/// </summary>
		public Task<ItemRating> RateItemAsync (ProductItemType itemType, string itemId, int rating)
		{
			return Task.Factory.StartNew (
				() => {
					return RateItem (itemType, itemId, rating);
				});
		}

		public ItemRating RateItem (ProductItemType itemType, string itemId, int rating)
		{
			User currentUser = factory.Users.GetUser ();
			// Quoted values go through EscapeSql; the item type is compared by its integer value.
			UserItemRating currentUserItemRating = db.QueryFirstOrDefault<UserItemRating> ("select * from UserItemRating where ItemType={0} and ItemId ='{1}' and UserId='{2}'", (int)itemType, EscapeSql (itemId), EscapeSql (currentUser.Id));
			ItemRating currentItemRating = db.QueryFirstOrDefault<ItemRating> ("select * from ItemRating where ItemType={0} and ItemId ='{1}'", (int)itemType, EscapeSql (itemId));

			bool userItemRatingIsPresent = currentUserItemRating != null;
			UserItemRating res = null;
			float previousRating = 0;
			// An existing user rating is overwritten; its old value is kept so it can be taken
			// back out of the aggregate.
			if (userItemRatingIsPresent) {
				previousRating = currentUserItemRating.UserRating;
				currentUserItemRating.UserRating = rating;
				currentUserItemRating.DateModified = DateTime.UtcNow;
				db.Update (currentUserItemRating);
			} else {
				// A new user rating gets a fresh Guid id and the same added and modified
				// timestamps.
				res = new UserItemRating () { 
					DateAdded = DateTime.UtcNow,
					DateModified = DateTime.UtcNow,
					UserRating = rating,
					ItemId = itemId,
					UserId = currentUser.Id,
					ItemType = itemType,
					IsDeleted = false,
					Id = Guid.NewGuid().ToString()
				};
				db.Insert (res);
			}

			// The aggregate is a count and a sum. Example: count 4, sum 14, a user changes 3 to 5:
			// count 4-1+1 = 4, sum 14-3+5 = 16; a first rating of 5 would give count 5, sum 19. If
			// there is no aggregate row, none is created here.
			if (currentItemRating != null) {
				if (userItemRatingIsPresent) { //reversing the old rating
					currentItemRating.CountRatings -= 1;
					currentItemRating.SumRatings -= previousRating;
				}

				currentItemRating.CountRatings += 1;
				currentItemRating.SumRatings += rating;

				db.Update (currentItemRating);
			}

			// Returns the user's row, inserted or updated, as the ItemRating.
			if (!userItemRatingIsPresent) {
				return res;
			} else {
				return currentUserItemRating;
			}
		}

		public Task<ItemRating> GetItemRatingAsync (ProductItemType itemType, string itemId)
		{
			return Task.Factory.StartNew (
				() => {
					return GetItemRating (itemType, itemId);
				});
		}

		/// <summary>
		/// Prefers the user's row with the aggregate count and sum copied in; otherwise it returns
		/// whichever row exists, or null when neither does.
		/// </summary>
		public ItemRating GetItemRating (ProductItemType itemType, string itemId)
		{
			User currentUser = factory.Users.GetUser ();
			UserItemRating currentUserItemRating = db.QueryFirstOrDefault<UserItemRating> ("select * from UserItemRating where ItemType={0} and ItemId ='{1}' and UserId='{2}'", (int)itemType, EscapeSql (itemId), EscapeSql (currentUser.Id));
			ItemRating currentItemRating = db.QueryFirstOrDefault<ItemRating> ("select * from ItemRating where ItemType={0} and ItemId ='{1}'", (int)itemType, EscapeSql (itemId));

			bool userItemRatingIsPresent = currentUserItemRating != null;
			bool itemRatingIsPresent = currentItemRating != null;

			if (itemRatingIsPresent && userItemRatingIsPresent) {
				currentUserItemRating.CountRatings = currentItemRating.CountRatings;
				currentUserItemRating.SumRatings = currentItemRating.SumRatings;

				return currentUserItemRating;
			} 
			else {
				if (userItemRatingIsPresent) {
					return currentUserItemRating;
				} else {
					if (itemRatingIsPresent) {
						return currentItemRating;
					} else {
						return null;
					}
				}
			}
		}

		/// <summary>
		/// A missing id gets a new Guid, then InsertOrReplace writes the row, replacing any row
		/// with the same primary key.
		/// </summary>
		public ItemRating SaveItemRating (ItemRating r)
		{
			if (r.Id == null) {
				r.Id = Guid.NewGuid ().ToString ();
			}

			db.InsertOrReplace (r);

			return r;
		}
	}
}
