/*
 * Records and queries in-app product purchases. A platform purchase manager is attached and
 * detached through SetInAppPurchaseManager and DiscardInAppPurchaseManager, and purchase and
 * restore outcomes come back through events. Purchases are stored, found by product id or by
 * transaction ids, restored, and checked against issues and publications. Local exposes the local
 * purchase service, which itself extends this interface.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IPurchaseService : IService
    {
        IPurchaseServiceLocal Local { get; }


        event EventHandler<PurchaseCompletedEventArgs> OnPurchaseComplete;

		/// <summary>
		/// The restore events use MineLiaEventHandler, which passes a list of messages and a status
		/// string.
		/// </summary>
		event MineLiaEventHandler OnRestoreError;

		event MineLiaEventHandler OnRestoreComplete;

		void SetInAppPurchaseManager(IInAppPurchaseManager manager);

		void DiscardInAppPurchaseManager(IInAppPurchaseManager manager);

        /// <summary>
        /// Saves a product purchase and returns a database record with Id fillled in for the purchase
        /// </summary>
        UserProductPurchase RecordPurchase(UserProductPurchase purchase);
		
		List<UserProductPurchase> FindPurchases(string productId);
		
		bool IsIssuePurchased(Issue issue);
        
        List<ItemPaymentModel> GetIssuePaymentModels(Issue issue, bool applicableOnly = false);
       
        List<UserProductPurchase> RestorePastPurchases();
        
        void Purchase(Product product);

		Task<UserProductPurchase> RecordPurchaseAsync(UserProductPurchase purchase);

		Task<bool> IsIssuePurchasedAsync(Issue issue);
		
		bool PurchaseExists(string productId);

		ConsumedItem SaveConsumedItem(UserProductPurchase purchase, ConsumedItem item);


		List<UserProductPurchase> GetByTransactionId(List<string> list);

        List<UserProductPurchase> GetPublicationPurchases(Publication pub);

        bool HasPaidItems();

        void ResetCache();
	}
}
