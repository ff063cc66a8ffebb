/*
 * Keeps a per-user local record of in-app purchases in a SQLite database and answers whether
 * issues, publications and payment models are owned. Writes go through RecordPurchase and
 * SaveConsumedItem, which clear every cache before touching the tables. Reads build
 * string-formatted SQL with single quotes doubled by EscapeSql, fill each purchase's ConsumedItems
 * with one batch query, and store results in caches whose keys include the current user id.
 * Ownership checks gather an issue's active payment models, then test each against stored
 * purchases according to its payment strategy. Store-specific purchasing and restoring are left
 * abstract, and the Raise methods turn store callbacks into this class's events.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using ValvoLin.Utilities.SQLite;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	public abstract class PurchaseServiceLocalWithStore : IPurchaseServiceLocal
	{
        /// <summary>
        /// Opened on the database file at factory.DatabasePath; every query and write in the class
        /// goes through it.
        /// </summary>
        private SQLiteFluent db;
        private const string baseQuery = "select upp.* from UserProductPurchase as upp ";

        /// <summary>
        /// Holds GetPublicationPurchases results, keyed by user id, the text "pub" and the
        /// publication id. For user "u1" and publication "42" the key is "u1pub42". ResetCache
        /// clears it.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, List<UserProductPurchase>> consumableCache
		= new System.Collections.Generic.Dictionary<string, List<UserProductPurchase>> ();

        protected IServiceFactory factory;
        protected TorritixConfiguration config;
		/// <summary>
		/// Needs parent.Configuration for the application identifier and platform used when
		/// filtering time-based subscriptions, and parent.Users for the current user id.
		/// </summary>
		public PurchaseServiceLocalWithStore(IServiceFactory parent)
		{
			factory = parent;
			config = parent.Configuration.GetConfig ();
            
            db = new SQLiteFluent(factory.DatabasePath);
            
            // Creates the three tables the class reads and writes. If creation throws, it waits 50
            // ms and tries once more; a second failure propagates out of the constructor.
            db.OpenConnection(conn =>
            {
                try
                {
                    conn.CreateTable<UserProductPurchase>();
                    conn.CreateTable<ConsumedItem>();
                    conn.CreateTable<RestoredProductPurchase>();
                }
                catch(Exception e)
                {
                    System.Threading.Thread.Sleep(50);
                    conn.CreateTable<UserProductPurchase>();
                    conn.CreateTable<ConsumedItem>();
                    conn.CreateTable<RestoredProductPurchase>();
                }
                
            });
		}
		public IPurchaseServiceLocal Local {
			get {
				return this;
			}
		}

        /// <summary>
        /// Null means not yet computed. HasPaidItems fills it once, and ResetCache sets it back to
        /// null.
        /// </summary>
        private bool? hasPaidItems = null;

		public bool HasPaidItems() {
            if (!hasPaidItems.HasValue)
            {
                // True when at least one ItemPaymentModel row has a strategy other than Free. The
                // query has no user condition because payment models are not stored per user.
                hasPaidItems = 
                    db.Count<ItemPaymentModel>("where PaymentStrategy != {0}", (int)Domain.PaymentStrategies.Free) > 0;
            }
            return hasPaidItems.Value;
		}

		public UserProductPurchase RecordPurchase (UserProductPurchase purchase) {
            // Cleared first so no cached lookup keeps returning the state from before this write.
            ResetCache();

            // clean purchase with same product and user, then
            // save purchase
            db.NoQuery("delete from UserProductPurchase where Id='{0}' and UserId='{1}'",
                EscapeSql(purchase.Id), EscapeSql(UserId));
            
            // The navigation objects are not what gets stored, so their ids are copied into the
            // PaymentModelId and ProductId columns before insert.
            if (purchase.PaymentModel != null)
            {
                purchase.PaymentModelId = purchase.PaymentModel.Id;
            }

            if (purchase.Product != null)
            {
                purchase.ProductId = purchase.Product.Value;
            }

            db.Insert(purchase);

            // The items come from purchase.ConsumedItems itself, so SaveConsumedItem's Contains
            // check finds each one and the list is not changed while ForEach walks it.
            purchase.ConsumedItems.ForEach(p =>
            {
                SaveConsumedItem(purchase, p);
            });
            return purchase;
		}

        public Task<UserProductPurchase> RecordPurchaseAsync(UserProductPurchase purchase) {
            // Runs the synchronous RecordPurchase on a task-pool thread; exceptions surface
            // through the returned task.
            return Task.Factory.StartNew(() =>
            {
                return this.RecordPurchase(purchase);
            });
        }

        public ConsumedItem SaveConsumedItem(UserProductPurchase purchase, ConsumedItem item) {
            ResetCache();
            // Links the item to its purchase before it is stored. Deleting and then inserting
            // replaces any existing row for the same item.
            item.PurchaseId = purchase.Id;
            db.Delete(item);
            db.Insert(item);
            // Adds the item only when it is not already in the purchase's list, so calling this
            // twice with one item does not duplicate it.
            if (!purchase.ConsumedItems.Contains(item))
            {
                purchase.ConsumedItems.Add(item);
            }
            return item;
        }
                
		public bool ExistConsumeItem(string consumeItemId) {
            return db.Count<ConsumedItem> ("where Id='{0}'", EscapeSql(consumeItemId)) > 0;
		}

		public void RaiseRestoreError(Exception error)
		{
			// The exception itself is not passed on. Listeners get one localized message and the
			// code "error".
			if (OnRestoreError != null)
			{
				OnRestoreError(new List<string> () { "Restore Error".Localized() }, "error");
			}
		}

		public void RaiseRestoreFinished()
		{
			if (OnRestoreComplete != null)
			{
				// Listeners get a null list and the code "ok".
				OnRestoreComplete(null, "ok");
			}
		}

		public event EventHandler<PurchaseCompletedEventArgs> OnPurchaseComplete;
		public event MineLiaEventHandler OnRestoreComplete;
		public event MineLiaEventHandler OnRestoreError;
        /// <summary>
        /// Clears all three caches and the paid-items flag. Both write paths call it, so reads
        /// after a write go back to the database.
        /// </summary>
        public void ResetCache()
        {
            consumableCache.Clear();
            purchasesCacheByTransactionId.Clear();
            purchasesCacheByPaymentModelId.Clear();
            hasPaidItems = null;
        }

        /// <summary>
        /// Read from factory.Users on every access, so each query and cache key uses whichever user
        /// is current at that moment.
        /// </summary>
        string UserId
        {
            get
            {
                return factory.Users.GetUser().Id;
            }
        }

        private static string EscapeSql(object value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal: O'Brien
            // becomes O''Brien. A null value stays null.
            return value == null ? null : value.ToString().Replace("'", "''");
        }
        
        public bool IsIssuePurchased(Issue issue) {
            return IsIssuePruchasedMW(issue);
        }
        

        private string GetCacheKeyForPaymentModel(ItemPaymentModel itemPaymentModel)
        {
            // The key combines model id and user id, so payment model "7" for user "u1" becomes
            // "7-u1". Cached results of one user are therefore never served to another.
            return "{0}-{1}".FormatWith(itemPaymentModel.Id, UserId);
        }

        public bool IsPaymentModelPurchased(ItemPaymentModel itemPaymentModel)
        {
            string key = GetCacheKeyForPaymentModel(itemPaymentModel);
            // A cached entry counts as purchased when its list is non-empty. An empty cached list
            // answers false without querying again.
            if (purchasesCacheByPaymentModelId.ContainsKey(key))
            {
                return this.purchasesCacheByPaymentModelId[key].Count > 0;
            }
            
            string productQuery = "select * from UserProductPurchase where PaymentModelId = '{0}' and UserId ='{1}'";
            var productsResult = db.Query<UserProductPurchase>(productQuery, EscapeSql(itemPaymentModel.Id), EscapeSql(UserId));
            // Caches the query result under the same key that LastPurchaseForPaymentModel and
            // PurchasesForPaymentModel read, without calling MapConsumedItemsToPurchases.
            purchasesCacheByPaymentModelId.TryAdd(key, productsResult);
            return productsResult.Count > 0;
        }

		/// <summary>
		/// Returns the last purchase for payment model by model.
		/// </summary>
        public UserProductPurchase LastPurchaseForPaymentModel(ItemPaymentModel paymentModel)
		{
            string keyCache = GetCacheKeyForPaymentModel(paymentModel);

            if (!purchasesCacheByPaymentModelId.ContainsKey(keyCache))
            {
                string productQuery = @"select upp.* from UserProductPurchase as upp where upp.PaymentModelId = '{0}' and upp.UserId ='{1}'";
                var productsResult = db.Query<UserProductPurchase>(productQuery, EscapeSql(paymentModel.Id), EscapeSql(UserId));
                
                //we need to save all for this payment model in cache
                MapConsumedItemsToPurchases(productsResult);

                purchasesCacheByPaymentModelId.TryAdd(keyCache, productsResult);
            }
            // Returns the last row in query order, or null when the user has no purchase for this
            // model.
            return purchasesCacheByPaymentModelId[keyCache].LastOrDefault();
		}

        /// <summary>
        /// Returns a list of all purchases pointing to a payment model.
        /// </summary>
        public List<UserProductPurchase> PurchasesForPaymentModel(ItemPaymentModel paymentModel)
        {
            string keyCache = GetCacheKeyForPaymentModel(paymentModel);
            if (purchasesCacheByPaymentModelId.ContainsKey(keyCache))
            {
                // Returns the cached list instance itself, so changes a caller makes to it also
                // change the cache.
                return purchasesCacheByPaymentModelId[keyCache];
            }
            
            string productQuery = "select upp.* from UserProductPurchase as upp where upp.PaymentModelId = '{0}' and upp.UserId='{1}'";
            var productsResult = db.Query<UserProductPurchase>(productQuery, EscapeSql(paymentModel.Id), EscapeSql(UserId));

            MapConsumedItemsToPurchases(productsResult);
            purchasesCacheByPaymentModelId.TryAdd(keyCache, productsResult);

            return purchasesCacheByPaymentModelId[keyCache];
        }

        public List<UserProductPurchase> PurchasesForPaymentModelList(List<ItemPaymentModel> paymentModelList)
        {
            // Looks up all models in one IN query. For ids "1" and "2" the list becomes '1','2'.
            // The result is not cached.
            string productQuery = "select upp.* from UserProductPurchase as upp where upp.PaymentModelId in ({0}) and upp.UserId='{1}'";
            string paymentModelIds = paymentModelList.ConvertAll(p => "'" + EscapeSql(p.Id) + "'").SafeJoin(",");
            var productsResult = db.Query<UserProductPurchase>(productQuery, paymentModelIds, EscapeSql(UserId));

            MapConsumedItemsToPurchases(productsResult);
            
            return productsResult;
        }

		public List<UserProductPurchase> ForItemIds (List<string> itemIds, List<string> itemTypes) {
			string query = "select upp.* from UserProductPurchase as upp where p.ItemId in ({0}) and p.ItemType in {1} and upp.UserId = '{2}'";
			// Each id and type is quoted and escaped, then the lists are joined with commas for
			// the IN clauses.
			string itemsString = itemIds.ConvertAll(p => "'" + EscapeSql(p) + "'").SafeJoin (",");
            string itemTypesString = itemTypes.ConvertAll(p => "'" + EscapeSql(p) + "'").SafeJoin(",");
            query = query.FormatWith(itemsString, itemTypesString, EscapeSql(UserId));
            var result = db.Query<UserProductPurchase>(query);
            MapConsumedItemsToPurchases(result);
            return result;
		}

        private void MapConsumedItemsToPurchases(List<UserProductPurchase> purchases)
        {
            // Skips the query for an empty list, since an IN clause over nothing has no ids to
            // match.
            if (purchases.Count > 0)
            {
                string consumedItemsQuery = "select ci.* from ConsumedItem ci where PurchaseId in ({0})";
                // Fetches consumed items for all purchases in one query, then distributes them in
                // memory. With purchases A and B and items that all point to A, A gets those items
                // and B gets an empty list.
                string string_list = string.Join(",", purchases.ConvertAll<string>(p => "'" + EscapeSql(p.Id) + "'"));
                var consumedItems3 = db.Query<ConsumedItem>(consumedItemsQuery, string_list);
                purchases.ForEach(p =>
                {
                    p.ConsumedItems = consumedItems3.FindAll(qq => qq.PurchaseId == p.Id);
                });
            }
        }

        /// <summary>
        /// Returns whether any payment model of the issue has been purchased
        /// </summary>
        private bool IsIssuePruchasedMW(Issue issue) {
            // Uses applicableOnly false, so all active publication-level models except PackOfItems
            // are considered alongside the issue's own active models. It returns true at the first
            // model that counts as purchased.
            var models = GetIssuePaymentModels(issue, applicableOnly: false);
            foreach (var item in models)
            {
                if (IsModelPurchased(item, issue)) { return true; }
            }
            return false;
        }

        /// <summary>
        /// Returns the purchase for all publication
        /// </summary>
        public List<UserProductPurchase> GetPublicationPurchases(Publication pub)
        {
            string keyCache = UserId + "pub" + pub.Id;
            if (consumableCache.ContainsKey(keyCache))
            {
                return consumableCache[keyCache];
            }

            // Joins purchases to payment models whose ItemId is the publication and whose ItemType
            // is 'Title', limited to the current user.
            string pubQuery = "select upp.* from UserProductPurchase as upp join ItemPaymentModel pm on upp.PaymentModelId = pm.Id ";
            pubQuery += string.Format("where pm.ItemId = '{0}' and upp.UserId = '{1}' and pm.ItemType='Title'", EscapeSql(pub.Id), EscapeSql(UserId));

            var pubPurchases = db.Query<UserProductPurchase>(pubQuery);
            if (pubPurchases.Count > 0)
            {
                MapConsumedItemsToPurchases(pubPurchases);
            }

            // Attaches the matching model object from the publication's own list. The PaymentModel
            // stays null when no model there has that id.
            pubPurchases.ForEach(p =>
            {
                p.PaymentModel = pub.PaymentModels.FirstOrDefault(par => par.Id == p.PaymentModelId);
            });


            // Results are cached even when empty, so a publication with no purchases is not
            // queried again until ResetCache.
            consumableCache.Add(keyCache, pubPurchases);
            return pubPurchases;
        }

        /// <summary>
        /// Is the model purchased?
        /// </summary>
        /// <returns><c>true</c>, if model was purchased, <c>false</c> otherwise.</returns>
        public bool IsModelPurchased(ItemPaymentModel item, IPurchasable purchasable)
        {
            try
            {
                bool purchased = false;

                List<UserProductPurchase> allPurchases = new List<UserProductPurchase>();

                // Purchases are collected only inside the product loop, so a model with no
                // products never counts as purchased.
                foreach(var variant in item.Products) {
                    foreach(var p in PurchasesForPaymentModel(item)) {
                        allPurchases.Add(p);
                    }
                }

                foreach(var p in allPurchases) {
                    // A time-based subscription counts only when one of the purchase's consumed
                    // items has the purchasable's ItemId. Free, PackOfItems, SingleItem and
                    // FreeSubscription count as soon as any purchase exists. Other strategies
                    // never count.
                    switch (item.PaymentStrategy)
                    {
                        case PaymentStrategies.TimeBasedSubscription:
                            if (p.ConsumedItems.FindAll(pm => pm.ItemId == purchasable.ItemId).Count > 0) { purchased = true; }
                            break;
                        case Domain.PaymentStrategies.Free:
                        case Domain.PaymentStrategies.PackOfItems:
                        case Domain.PaymentStrategies.SingleItem:
                            purchased = true;
                            break;
                        case Domain.PaymentStrategies.FreeSubscription:
                            purchased = true;
                            break;
                    }

                    if (purchased) { break; }
                }
                return purchased;
            }
            catch (Domain.ProductNotFoundException e)
            {
                // A ProductNotFoundException from the lookups is reported as not purchased rather
                // than rethrown.
                return false;
            }
        }

        /// <summary>
        /// Retrieves the rules issue.
        /// </summary>
        public List<ItemPaymentModel> GetIssuePaymentModels(Issue issue, bool applicableOnly = true)
        {
            // The issue's own active models are always included, whatever applicableOnly is.
            var filteredModels = new List<ItemPaymentModel>();
            foreach (var ipm in issue.PaymentModels)
            {
                if (ipm.IsActive)
                {
                    filteredModels.Add(ipm);
                }
            }

            if (issue.Publication != null)
            {
                foreach (var ipm in issue.Publication.PaymentModels)
                {
                    if (ipm.IsActive)
                    {
                        if (applicableOnly)
                        {
                            // With applicableOnly true, Free models always apply. FreeSubscription
                            // and TimeBasedSubscription apply only to the newest issue. Any other
                            // strategy is left out.
                            if (ipm.PaymentStrategy == Domain.PaymentStrategies.FreeSubscription
                                    && issue.IsNewest)
                            {
                                filteredModels.Add(ipm);
                            }
                            else if (ipm.PaymentStrategy == Domain.PaymentStrategies.Free)
                            {
                                filteredModels.Add(ipm);
                            }
                            else if (ipm.PaymentStrategy == Domain.PaymentStrategies.TimeBasedSubscription
                                     && issue.IsNewest)
                            {
                                try
                                {
                                    // The time-based model is kept only if it has a product for
                                    // this application and platform. ProductNotFoundException is
                                    // logged and the model is skipped.
                                    ipm.ProductForApp(config.ApplicationIdentifier, config.Platform);
                                    filteredModels.Add(ipm);
                                }
                                catch (Domain.ProductNotFoundException e)
                                {
                                    factory.Loger.LogException("PRODUCT_NOT_FOUND", e);
                                }

                            }
                        }
                        else
                        {
                            // Without the applicability filter, every active publication model
                            // except PackOfItems is returned.
                            if (ipm.PaymentStrategy != Domain.PaymentStrategies.PackOfItems)
                            {
                                filteredModels.Add(ipm);
                            }
                        }
                    }
                }
            }
            return filteredModels;
        }

        

        public Task<bool> IsIssuePurchasedAsync(Issue issue) {
            // Runs IsIssuePurchased on a task-pool thread, so the caches and database are used
            // from that thread.
            return Task.Factory.StartNew<bool>(() => {
                return IsIssuePurchased(issue);
            });
        }

        public void CleanRestoreProducts()
        {
            // Removes only the current user's restored rows.
            db.NoQuery("delete from RestoredProductPurchase where UserId = '{0}'", EscapeSql(UserId));
        }

        public List<RestoredProductPurchase> GetUnknownPurchases()
        {

            // Selects the current user's restored transactions that have no matching recorded
            // purchase for that user.
            string query = @"select * from RestoredProductPurchase 
                          where TransactionId not in (select distinct TransactionId from UserProductPurchase where UserId='{0}') 
                          and UserId ='{0}'"
                .FormatWith(EscapeSql(UserId));
            // Rows with a null TransactionId are dropped in memory after the query.
            return db.Query<RestoredProductPurchase>(query).Where((prop) =>
            {
                return prop.TransactionId != null;
            }).ToList();
        }

        /// <summary>
        /// Holds only hits from PurchaseExists. A lookup that finds nothing is not cached and is
        /// queried again on the next call.
        /// </summary>
        private Dictionary<string, Domain.UserProductPurchase> purchasesCacheByTransactionId = new Dictionary<string, UserProductPurchase>();
        private ConcurrentDictionary<string, List<UserProductPurchase>> purchasesCacheByPaymentModelId = new ConcurrentDictionary<string, List<UserProductPurchase>>();
        public bool PurchaseExists(string productId)
        {
            // The value passed as productId is matched against the TransactionId column and used
            // as the cache key.
            if (purchasesCacheByTransactionId.ContainsKey(productId))
            {
                return true;
            }
            string query = "select * from UserProductPurchase where TransactionId='{0}' and UserId='{1}'";
            var result = db.QueryFirstOrDefault<UserProductPurchase>(query, EscapeSql(productId), EscapeSql(UserId));
            if (result != null)
            {
                // Consumed items are loaded before caching, so the cached purchase carries its
                // ConsumedItems.
                MapConsumedItemsToPurchases( new List<UserProductPurchase>(){ result });
                purchasesCacheByTransactionId.Add(productId, result);
                return true;
            }
            return false;
        }

        public List<UserProductPurchase> FindPurchases(string productId)
        {
            // Matches on the stored ProductId for the current user. Results are not cached.
            String query = "select * from UserProductPurchase where ProductId = '{0}' and UserId='{1}'".FormatWith(EscapeSql(productId), EscapeSql(UserId));
            var result = db.Query<UserProductPurchase>(query);
            MapConsumedItemsToPurchases(result);
            return result;
        }

        public void RecordProductPurchaseLocal(string productId, string transactionId, DateTime transactionDate)
        {
            // Records the transaction only when neither a restored row nor a recorded purchase
            // already has it, so repeating a restore adds no duplicates. PurchaseExists may fill
            // its cache on the way.
            if (!RestoredProductPurchaseExists(transactionId) && !PurchaseExists(transactionId))
            {
                db.Insert(new RestoredProductPurchase()
                {
                    ProductId = productId,
                    TransactionId = transactionId,
                    UserId = factory.Users.GetUser().Id,
                    TransactionDate = transactionDate
                });
            }
        }

        protected bool RestoredProductPurchaseExists(string transactionId)
        {
            string query = "select count(*) from RestoredProductPurchase where TransactionId='{0}' and UserId='{1}'";
            return db.Scalar<int>(query, EscapeSql(transactionId), EscapeSql(UserId)) > 0;
        }

        /// <summary>
        /// Gets the product purchase by transaction ID
        /// </summary>
        public List<UserProductPurchase> GetByTransactionId(List<string> list)
        {
            string trans = String.Join(",", list.ConvertAll<string>(p => "'" + EscapeSql(p) + "'"));
            // The query has no UserId condition, so rows of any user with a listed transaction id
            // are returned.
            string query = "select * from UserProductPurchase where TransactionId in ({0})"
                .FormatWith(trans);

            var result = db.Query<UserProductPurchase>(query);
            MapConsumedItemsToPurchases(result);
            return result;
        }

        public void RaisePurchaseCompleted(string productId, string transactionId,
            string token, TransactionState state)
        {
            if (OnPurchaseComplete != null)
            {
                // When there are listeners but productId is null, no event is raised.
                if (productId == null)
                {
                    return;
                }
                OnPurchaseComplete(this, new PurchaseCompletedEventArgs()
                {
                    Purchase = new UserProductPurchase()
                    {
                        Locale = "en_US",
                        ProductId = productId,
                        TransactionId = transactionId,
                        Token = token,
                        UserId = factory.Users.GetUser().Id,
                        DateAdded = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                    },
                    Status = (state == TransactionState.Purchased) ? 
                        PurchaseCompletionStatus.Success : PurchaseCompletionStatus.Pending
                });
            }
        }

        public void RaisePurchaseFailed(string productId, string transactionId, string message)
        {
            if (OnPurchaseComplete != null)
            {
                // Failures carry only the message. productId and transactionId are not forwarded,
                // and Purchase is null.
                OnPurchaseComplete(this,
                         new PurchaseCompletedEventArgs()
                         {
                             Status = PurchaseCompletionStatus.Error,
                             Purchase = null,
                             Message = message
                         }
                         );
            }
        }

        /// <summary>
        /// Both the restore and purchase operations are supplied by subclasses.
        /// </summary>
        public abstract List<UserProductPurchase> RestorePastPurchases();

        public abstract void Purchase(Product product);

        public bool IsOnline
        {
            get
            {
                // Always reports online; this class itself never checks connectivity.
                return true;
            }
        }

        public void SetInAppPurchaseManager(IInAppPurchaseManager manager)
        {
            // Always throws NotSupportedException, like DiscardInAppPurchaseManager below.
            throw new NotSupportedException();
        }

        public void DiscardInAppPurchaseManager(IInAppPurchaseManager manager)
        {
            throw new NotSupportedException();
        }
    }
}
