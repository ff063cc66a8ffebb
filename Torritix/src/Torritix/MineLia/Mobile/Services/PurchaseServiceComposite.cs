/*
 * Combines a remote purchase service with a local one. Most reads are answered from the local
 * store, while RecordPurchase writes to the remote service first and then saves the returned
 * record locally. Purchase, restore-complete and restore-error events from the local service are
 * relayed through this object. FindPurchases returns local data at once and, when IsRefreshNeeded
 * allows for that product id, refreshes it from the remote in the background. When a local restore
 * completes, purchases the local store does not recognise are matched against remote records by
 * transaction id.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	public class PurchaseServiceComposite : ServiceBaseWithSyncCheck, IPurchaseService
	{
		public event EventHandler<PurchaseCompletedEventArgs> OnPurchaseComplete;
		public event MineLiaEventHandler OnRestoreComplete;
		public event MineLiaEventHandler OnRestoreError;

		private readonly IPurchaseService remote;
		public IPurchaseServiceLocal Local { get; private set; }

		private static IServiceFactory factory
		{
			get
			{
				return FactoryFacade.Factory;
			}
		}
        
		public PurchaseServiceComposite(IPurchaseService remote, IPurchaseServiceLocal local)
		{
			this.IsOnline = true;
			this.remote = remote;
			this.Local = local;
			this.SetSyncDb(PurchaseServiceComposite.factory.DatabasePath);

			local.OnPurchaseComplete += LocalPurchaseCompleted;
			local.OnRestoreComplete += LocalRestoreCompleted;
			// Restore errors are passed on unchanged; the null check keeps this from throwing when
			// nobody has subscribed.
			local.OnRestoreError += (List<String> messages, String status) =>
            {
                if (OnRestoreError != null) OnRestoreError(messages, status);
            };
        }

		/// <summary>
		/// A successful purchase is stored remotely and locally before subscribers are told, so
		/// handlers can rely on it being recorded; other statuses are forwarded without recording.
		/// Subscribers receive this composite as the sender.
		/// </summary>
		void LocalPurchaseCompleted(object sender, PurchaseCompletedEventArgs args)
		{
			if (args.Status == PurchaseCompletionStatus.Success)
				RecordPurchase(args.Purchase);
			if (OnPurchaseComplete != null)
				OnPurchaseComplete(this, args);
		}

		public List<UserProductPurchase> GetPublicationPurchases(Publication pub)
		{
			return Local.GetPublicationPurchases(pub);
		}

		public void SetInAppPurchaseManager(IInAppPurchaseManager manager)
		{
			// The manager is bound to the local service, not to this composite.
			manager.SetService(Local);
			InAppPurchaseManager.SetInstance(manager);
		}

		public void DiscardInAppPurchaseManager(IInAppPurchaseManager manager)
		{
			InAppPurchaseManager.DiscardInstance();
		}

		/// <summary>
		/// The remote call runs first and its result drives the rest. A subscription title with no
		/// consumed items gets the publication's latest issue added as consumed, and that item is
		/// saved remotely. ItemId must parse as an int here, or int.Parse throws.
		/// </summary>
		public UserProductPurchase RecordPurchase(UserProductPurchase purchase)
		{
			string originalProductId = purchase.ProductId;
            var newPurchase = remote.RecordPurchase(purchase);
			// The single & evaluates both sides, so PaymentModel is read even when the item is not
			// a title.
			if (newPurchase.ConsumedItems.Count == 0 && (newPurchase.ItemType == ProductItemType.Title & newPurchase.PaymentModel.PaymentStrategy.IsSubscription()))
			{
				var item = PurchaseServiceComposite.factory.Issues.GetLastIssueForPublication(int.Parse(newPurchase.ItemId)).CreateConsumedItem(newPurchase);
				newPurchase.ConsumedItems.Add(item);
				remote.SaveConsumedItem(newPurchase, item);
			}
			// The locally stored record keeps the product id the caller passed, whatever the
			// remote returned.
			newPurchase.ProductId = originalProductId;
			Local.RecordPurchase(newPurchase);
			return newPurchase;
		}

        public bool IsIssuePurchased(Issue issue)
		{
			return Local.IsIssuePurchased(issue);
		}

		public List<ItemPaymentModel> GetIssuePaymentModels(Issue issue, bool applicableOnly = false)
		{
			return Local.GetIssuePaymentModels(issue, applicableOnly);
		}

        public List<UserProductPurchase> RestorePastPurchases()
        {
            // Each remote purchase is written to local storage before the local restore starts;
            // the caller gets the remote list.
            var purchases = remote.RestorePastPurchases();
            foreach (var purchase in purchases)
            {
                Local.RecordPurchase(purchase);
            }
            Local.RestorePastPurchases();
            return purchases;
        }

		public void Purchase(Product product)
		{
			Local.Purchase(product);
		}

        public bool PurchaseExists(string productId)
		{
			return Local.PurchaseExists(productId);
		}

		public List<UserProductPurchase> FindPurchases(string productId)
		{
			// Refresh throttling is tracked per product, e.g. "FindPurchases-abc" with a 5.0
			// interval.
			string type = "FindPurchases-" + productId;
			var localResult = Local.FindPurchases(productId);
			if (IsRefreshNeeded(type, 5.0))
			{
				Task.Factory.StartNew(() =>
                {
                    var purchases = remote.FindPurchases(productId);
                    
					foreach (var purchase in purchases)
                    {
                        // Stored records are forced to the queried id so later local lookups by
                        // that id find them.
                        purchase.ProductId = productId;
						Local.RecordPurchase(purchase);
                    }

                }).ContinueWith(r => this.NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs()));
			}
			return localResult;
		}

		public Task<UserProductPurchase> RecordPurchaseAsync(UserProductPurchase purchase)
		{
			return Task.Factory.StartNew(() =>
            {
                return RecordPurchase(purchase);
            });
		}

        public Task<bool> IsIssuePurchasedAsync(Issue issue)
		{
			return Task.Factory.StartNew(() =>
            {
                return IsIssuePurchased(issue);
            });
		}

        public ConsumedItem SaveConsumedItem(UserProductPurchase purchase, ConsumedItem item)
		{
			// Both copies share the same purchase id and timestamp. The remote save is not
			// awaited, so its outcome never affects the local result returned.
			item.PurchaseId = purchase.Id;
            item.TimeConsumed = DateTime.Now;
			Task.Factory.StartNew(() =>
            {
                return remote.SaveConsumedItem(purchase, item);
            });
			return Local.SaveConsumedItem(purchase, item);
		}

		public bool HasPaidItems()
		{
			return Local.HasPaidItems();
		}

		public void ResetCache()
		{
			Local.ResetCache();
		}

        /// <summary>
        /// Unknown purchases found remotely are stored locally. Any others whose product is known
        /// are recorded as new transferred purchases through RecordPurchase, which writes remote
        /// then local. Those with no product are logged. The cache reset and the "OK" event happen
        /// even when there were no unknown purchases.
        /// </summary>
        public void LocalRestoreCompleted(List<string> messages, string status) 
        {
            var unknownPurchases = Local.GetUnknownPurchases();

			if (unknownPurchases.Count > 0)
			{
                var remotePaturchases = remote.GetByTransactionId(unknownPurchases.ConvertAll(p => p.TransactionId));

                remotePaturchases.ForEach(p =>
                {
                    Local.RecordPurchase(p);
                });

				foreach (var up in unknownPurchases)
				{
                    // Already restored from the remote list above, so it is not recorded twice.
                    if (remotePaturchases.Any(p => up.TransactionId == p.TransactionId))
                        continue;

                    // A null ProductId reaches the log message as the text "null".
                    var product = factory.Products.ByValue(up.ProductId);
                    if (product != null)
                    {
                        RecordPurchase(new UserProductPurchase
                        {
                            ConsumedItems = new List<ConsumedItem>(),
                            DateAdded = up.TransactionDate,
                            Locale = "en_US",
                            PaymentModelId = product.PaymentModelId,
                            ProductId = product.Value,
                            TransactionId = up.TransactionId,
                            UserId = factory.Users.GetUser().Id,
                            IsTransfered = true
                        });
                    }
                    else
                    {
                        factory.Loger.LogException("PRODUCT_NOT_FOUND", new ProductNotFoundException($"Product {(up.ProductId != null ? up.ProductId : "null")} cannot be found while restoring purchases"), true);
                    }                   
				}
            }
   
            Local.ResetCache();
            if (OnRestoreComplete != null) 
                OnRestoreComplete(new List<string>(), "OK");
        }

        public List<UserProductPurchase> GetByTransactionId(List<string> list)
        {
            // Goes straight to the remote service; results are not stored locally here.
            return remote.GetByTransactionId(list) ;
        }
	}
}
