/*
 * Local purchase service that adds Raise methods for the restore and purchase events and a local
 * record step for a product purchase. It also looks up purchases by one payment model or by a list
 * of them. The purchase manager receives this type through SetService.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IPurchaseServiceLocal : IPurchaseService
    {
        void RaiseRestoreError(Exception error);

        void RecordProductPurchaseLocal(string productId, string transactionId, DateTime transactionDate);

        void RaiseRestoreFinished();

        void RaisePurchaseFailed(string productId, string transactionId, string message);

        void RaisePurchaseCompleted(string productId, string transactionId, string token,TransactionState state);

        bool IsPaymentModelPurchased(ItemPaymentModel itemPaymentModel);


        UserProductPurchase LastPurchaseForPaymentModel(ItemPaymentModel paymentModel);

        List<UserProductPurchase> PurchasesForPaymentModel(ItemPaymentModel paymentModel);

        List<UserProductPurchase> PurchasesForPaymentModelList(List<ItemPaymentModel> paymentModelList);

        /// <summary>
        /// Returns RestoredProductPurchase items, a type distinct from UserProductPurchase.
        /// </summary>
        List<RestoredProductPurchase> GetUnknownPurchases();
    }
}
