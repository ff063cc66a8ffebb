/*
 * Connects the app's purchase flow to Google Play billing through Xamarin.InAppBilling and reports
 * every outcome to the local purchase service, so SetService must be called first. Purchase
 * remembers the product, then either reports an immediate success when DebugBilling is on or buys
 * the product through BillingConnection. BillingConnection lazily creates one connection, wires
 * the billing handler's events on its first connect and runs the requested action once connected.
 * The hosting activity must forward its activity results to HandleActivityResult for Play's
 * purchase screen to complete.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Xamarin.InAppBilling;
using Xamarin.InAppBilling.Utilities;
using Product = Torritix.MineLia.Mobile.Domain.Product;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Android.Util;
using System.Linq;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class PlayStoreInAppPurchaseManager : IInAppPurchaseManager
    {
        Torritix.MineLia.Mobile.Services.IPurchaseServiceLocal localService;
        /// <summary>
        /// Holds the product from the last Purchase call. Every failure and consumption report is
        /// filed against its Value, so those reports need Purchase to have run first.
        /// </summary>
        Torritix.MineLia.Mobile.Domain.Product currentProduct;
        Activity context;
        InAppBillingServiceConnection serviceConnection;
        IServiceFactory factory;
        TorritixConfiguration config;
        string testProductId = "android.test.purchased";//you can use android.test.purchased predefined product for ease billing testing!!!

        /// <summary>
        /// Set only by BuyOrConsumeProduct just before it consumes, and read by the
        /// OnPurchaseConsumed handler.
        /// </summary>
        Purchase lastPurchase;
		
        public PlayStoreInAppPurchaseManager(Activity context, IServiceFactory factory )
        {
            this.factory = factory;
            this.context = context;
            config = factory.Configuration.GetConfig();
        }

        public void SetService(IPurchaseServiceLocal service)
        {
            localService = service;
        }

        public void Purchase(Product product)
        {
            currentProduct = product;
            if (config.DebugBilling)
            {
                // Debug mode skips Google Play. For example, Value "Gold Pack" is reported as
                // purchased under product id "gold pack", with a fresh GUID in the order id
                // position and the Value in the token position.
                localService.RaisePurchaseCompleted(product.Value.ToLower(), Guid.NewGuid().ToString(),product.Value, Domain.TransactionState.Purchased);
            }
            else
            {
                BillingConnection((serviceConnection) =>
                {
                    Xamarin.InAppBilling.Product googleProduct = product.ToInAppBillingProduct();
                    // Spaces are removed after the lowercasing done by ToInAppBillingProduct, so
                    // "Gold Pack" is bought as "goldpack".
                    googleProduct.ProductId = googleProduct.ProductId.Replace(" ", "");
                    serviceConnection.BillingHandler.BuyProduct(googleProduct);
                });
            }
        }

        /// <summary>
        /// An already owned product is consumed instead of bought, so the OnPurchaseConsumed
        /// handler reports it; otherwise a normal purchase starts.
        /// </summary>
        void BuyOrConsumeProduct(Xamarin.InAppBilling.Product product)
        {
            var purchases = serviceConnection.BillingHandler.GetPurchases(ItemType.Product);
            var purchase = purchases.FirstOrDefault(p => p.ProductId == product.ProductId);
            if (purchase != null)
            {
                lastPurchase = purchase;
                serviceConnection.BillingHandler.ConsumePurchase(purchase.PurchaseToken);
            }
            else
            {
                serviceConnection.BillingHandler.BuyProduct(product);
            }
        }

        void BillingConnection(Action<InAppBillingServiceConnection> billingAction)
        {
            // There are three cases. A connected connection runs the action now, a connection
            // still connecting runs it from an extra OnConnected handler, and when there is no
            // connection yet one is created with the full event wiring.
            if (serviceConnection != null)
            {

                if (serviceConnection.Connected)
                {
                    billingAction(serviceConnection);
                }
                else
                {
                    serviceConnection.OnConnected += delegate
                    {
                        billingAction(serviceConnection);
                    };
                }

            }
            else
            {
                // The configured billing key is regrouped into four parts by UnifyBillingKey
                // before the connection receives it.
                var b64 = UnifyBillingKey(this.config.BillingKey);
                serviceConnection = new InAppBillingServiceConnection(context, b64);

                serviceConnection.OnConnected += delegate
                {
                    //wire up the rest of the events here. We don't do it in the 
                    //constructor because then they will be fired when something like 
                    //the device rotates and a new connection is created.

                    serviceConnection.BillingHandler.OnGetProductsError += delegate(int responseCode, Bundle ownedItems)
                    {
                        RaisePurchaseFailed(S(Resource.String.ERROR_GETTING_INFORMATION_FROM_PURCHASED_PRODUCTS));
                    };

                    serviceConnection.BillingHandler.OnInvalidOwnedItemsBundleReturned += delegate(Bundle ownedItems)
                    {
                        RaisePurchaseFailed(S(Resource.String.ERROR_INVALID_PURCHASED_ITEM_INFORMATION));
                    };

                    serviceConnection.BillingHandler.OnProductPurchasedError += delegate(int responseCode, string sku)
                    {
                        // Only AlreadyOwnsItem gets its own message; every other response code
                        // shares the invalid purchase information message.
                        if (responseCode == ((int)BillingResult.AlreadyOwnsItem))
                        {
                            RaisePurchaseFailed(S(Resource.String.ERROR_ALREADY_OWN_PRODUCT));
                        }
                        else
                        {
                            RaisePurchaseFailed(S(Resource.String.ERROR_INVALID_PURCHASED_ITEM_INFORMATION));
                        }
                    };

                    serviceConnection.BillingHandler.OnPurchaseConsumedError += delegate(int responseCode, string token)
                    {
                        RaisePurchaseFailed(S(Resource.String.ERROR_CONSUME_ITEM));
                    };

                    serviceConnection.BillingHandler.InAppBillingProcesingError += delegate(string message)
                    {
                        string.Format("Error appear while processing {0}", message);
                    };

                    serviceConnection.BillingHandler.OnPurchaseConsumed += delegate(string token)
                    {
                        localService.RaisePurchaseCompleted(this.currentProduct.Value, token, lastPurchase.PurchaseToken, Domain.TransactionState.Purchased);//workaround for android bug when string products is purchased item name with each purchase
                    };

                    serviceConnection.BillingHandler.OnProductPurchased += delegate(int response, Purchase purchase, string purchaseData, string purchaseSignature)
                    {
                        // A purchase without an order id is reported as failed against the
                        // remembered product, not the purchase's own product id.
                        if (purchase.OrderId != null)
                        {
                            Log.Error("Purchase Info", string.Format("Info. PID:{0}, OID:{1}", purchase.ProductId, purchase.OrderId));
                            localService.RaisePurchaseCompleted(purchase.ProductId, purchase.OrderId, purchase.PurchaseToken, Domain.TransactionState.Purchased);
                        }
                        else
                        {
                            localService.RaisePurchaseFailed(this.currentProduct.Value, null, S(Resource.String.ERROR_INVALID_PURCHASED_ITEM_INFORMATION));
                        }
                    };

                    // The first action runs only after all handlers are attached, so its results
                    // are observed.
                    billingAction(serviceConnection);
                };


                // Connection-level errors pass the library's message through unchanged instead of
                // a resource string.
                serviceConnection.OnInAppBillingError += delegate(InAppBillingErrorType error, string message)
                {
                    localService.RaisePurchaseFailed(currentProduct.Value, null, message);
                };

                //this starts the billing connection and will trigger the OnConnected event on success
                serviceConnection.Connect();
            }
        }


        /// <summary>
        /// Results that arrive before any connection or billing handler exists are dropped.
        /// </summary>
        public void HandleActivityResult (int requestCode, Result resultCode, Intent data)
        {
            if (serviceConnection != null && serviceConnection.BillingHandler != null)
            {
                serviceConnection.BillingHandler.HandleActivityResult (requestCode, resultCode, data);
            }
        }


        void RaisePurchaseFailed(string error)
        {
            localService.RaisePurchaseFailed(currentProduct.Value, null, error);
        }

        string S(int resId)
        {
            return context.Resources.GetString(resId);
        }

        string UnifyBillingKey(string billingKey)
        {
            //the string needs to be split into an array of strings for the unify method
            string[] parts = new string[4];
            // Splits the key into four consecutive pieces: the first three are stride characters
            // long and the last takes the rest. For example, a 10-character key gives stride 2 and
            // pieces of 2, 2, 2 and 4 characters. A key shorter than 4 gives stride 0, so every
            // piece is empty and parts stays all null.
            int stride = billingKey.Length / 4;
            int counter = 0;
            for (int i = 0; i < 4; i++)
            {
                string current = billingKey.Substring(i * stride, stride);
                // counter reaches 3 only when the first three pieces were non-empty, and only then
                // does the last piece run to the end of the key.
                if (counter == 3)
                {
                    current = billingKey.Substring(i * stride, billingKey.Length - (i * stride));
                }
                if (current.Length > 0)
                {
                    counter++;
                    parts[i] = current;
                }
            }
            return Xamarin.InAppBilling.Utilities.Security.Unify(parts, new int[] { 0, 1, 2, 3 });
        }


        #region IInAppPurchaseManager implementation


        public void RestorePurchases()
        {
            BillingConnection((serviceConnection) =>
                {
                    var purchases = serviceConnection.BillingHandler.GetPurchases(ItemType.Product).ToList();
                    // Logs the count of product purchases only, taken before subscriptions are
                    // appended, through the logger's exception channel.
                    this.factory.Loger.LogException("purchasing", new Exception("ProductsCount: " + purchases.Count));
                    var subscribtions = serviceConnection.BillingHandler.GetPurchases(ItemType.Subscription).ToList();
                    purchases.AddRange(subscribtions);
                    foreach (var p in purchases)
                    {
                        // PurchaseTime counts milliseconds since the Unix epoch; e.g. 86400000
                        // becomes one day after the epoch in UTC.
                        var purchaseTime = DateTimeOffset.FromUnixTimeMilliseconds(p.PurchaseTime).UtcDateTime;
                        localService.RecordProductPurchaseLocal(p.ProductId, p.OrderId, purchaseTime);
                    }
                    // Raised once after every purchase is recorded, including when there are none.
                    localService.RaiseRestoreFinished();
                });
        }


        #endregion
    }
}
