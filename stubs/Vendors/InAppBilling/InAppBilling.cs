// Stand-in for Xamarin.InAppBilling (Google Play in-app billing for Xamarin.Android).
// There is no store here, so it answers unpaid: a purchase does not complete (it ends as cancelled by the
// user), a consume finds nothing owned, and a restore finds no purchases. Only a test's own call to
// InAppBillingServiceConnection.RegisterCompletedPurchase makes it report a purchase: the product then
// counts as bought by this account (BuyProduct reports it purchased, GetPurchases lists it).
// The public key given to the connection is kept and not checked.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Xamarin.InAppBilling
{
    /// <summary>The kinds of products, as Google Play names them.</summary>
    public static class ItemType
    {
        public const string Product = "inapp";
        public const string Subscription = "subs";
    }

    /// <summary>Google Play billing response codes.</summary>
    public static class BillingResult
    {
        public const int OK = 0;
        public const int UserCancelled = 1;
        public const int AlreadyOwnsItem = 7;
        public const int ItemNotOwned = 8;
    }

    /// <summary>Errors of the billing connection itself.</summary>
    public enum InAppBillingErrorType
    {
        BillingNotSupported
    }

    public class Product
    {
        public string ProductId { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
    }

    public class Purchase
    {
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        /// <summary>Milliseconds since 1970-01-01 UTC, as Google Play gives it.</summary>
        public long PurchaseTime { get; set; }
        public string PurchaseToken { get; set; }
        internal string ItemType;
    }

    public delegate void OnConnectedDelegate();
    public delegate void OnInAppBillingErrorDelegate(InAppBillingErrorType error, string message);
    public delegate void OnProductPurchasedDelegate(int response, Purchase purchase, string purchaseData, string purchaseSignature);
    public delegate void OnProductPurchaseErrorDelegate(int responseCode, string sku);
    public delegate void OnPurchaseConsumedDelegate(string token);
    public delegate void OnPurchaseConsumedErrorDelegate(int responseCode, string token);
    public delegate void OnGetProductsErrorDelegate(int responseCode, Bundle ownedItems);
    public delegate void OnInvalidOwnedItemsBundleReturnedDelegate(Bundle ownedItems);
    public delegate void InAppBillingProcessingErrorDelegate(string message);

    public class InAppBillingServiceConnection
    {
        // The purchases this device's account holds: only RegisterCompletedPurchase adds to it.
        static readonly List<Purchase> owned = new List<Purchase>();

        readonly Activity activity;
        readonly string publicKey;

        public event OnConnectedDelegate OnConnected;
        public event OnInAppBillingErrorDelegate OnInAppBillingError;

        public InAppBillingServiceConnection(Activity activity, string publicKey)
        {
            this.activity = activity;
            this.publicKey = publicKey;
        }

        public bool Connected { get; private set; }

        public InAppBillingHandler BillingHandler { get; private set; }

        /// <summary>Binds the billing service: the connection is made at once and OnConnected is raised.</summary>
        public void Connect()
        {
            if (Connected) return;
            BillingHandler = new InAppBillingHandler();
            Connected = true;
            var handler = OnConnected;
            if (handler != null) handler();
        }

        /// <summary>
        /// For tests only: records that this account has bought the product, so that the stand-in reports it
        /// as purchased (BuyProduct) and owned (GetPurchases). Returns the purchase made.
        /// </summary>
        public static Purchase RegisterCompletedPurchase(string productId, string itemType = ItemType.Product)
        {
            var p = new Purchase {
                ProductId = productId,
                ItemType = itemType,
                OrderId = "GPA." + Guid.NewGuid().ToString("N").Substring(0, 20),
                PurchaseToken = Guid.NewGuid().ToString("N"),
                PurchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            };
            lock (owned) owned.Add(p);
            return p;
        }

        /// <summary>For tests only: forgets every registered purchase.</summary>
        public static void ClearRegisteredPurchases()
        {
            lock (owned) owned.Clear();
        }

        internal static List<Purchase> Owned(string itemType)
        {
            lock (owned) return owned.Where(p => p.ItemType == itemType).ToList();
        }

        internal static Purchase OwnedProduct(string productId)
        {
            lock (owned) return owned.FirstOrDefault(p => p.ProductId == productId);
        }

        internal static bool Consume(string token)
        {
            lock (owned) return owned.RemoveAll(p => p.PurchaseToken == token) > 0;
        }
    }

    public class InAppBillingHandler
    {
        public event OnProductPurchasedDelegate OnProductPurchased;
        public event OnProductPurchaseErrorDelegate OnProductPurchasedError;
        public event OnPurchaseConsumedDelegate OnPurchaseConsumed;
        public event OnPurchaseConsumedErrorDelegate OnPurchaseConsumedError;
        public event OnGetProductsErrorDelegate OnGetProductsError;
        public event OnInvalidOwnedItemsBundleReturnedDelegate OnInvalidOwnedItemsBundleReturned;
        public event InAppBillingProcessingErrorDelegate InAppBillingProcesingError;

        internal InAppBillingHandler()
        {
        }

        /// <summary>
        /// Asks to buy the product. No store can take the payment here, so the purchase ends as cancelled by the
        /// user, unless a test registered the product as bought: then it is reported purchased.
        /// </summary>
        public void BuyProduct(Product product)
        {
            var bought = InAppBillingServiceConnection.OwnedProduct(product.ProductId);
            if (bought != null) {
                var handler = OnProductPurchased;
                if (handler != null) handler(BillingResult.OK, bought, PurchaseData(bought), string.Empty);
            } else {
                var handler = OnProductPurchasedError;
                if (handler != null) handler(BillingResult.UserCancelled, product.ProductId);
            }
        }

        /// <summary>The purchases of the given kind this account holds (none unless a test registered some).</summary>
        public IList<Purchase> GetPurchases(string itemType)
        {
            return InAppBillingServiceConnection.Owned(itemType);
        }

        public void ConsumePurchase(string token)
        {
            if (InAppBillingServiceConnection.Consume(token)) {
                var handler = OnPurchaseConsumed;
                if (handler != null) handler(token);
            } else {
                var handler = OnPurchaseConsumedError;
                if (handler != null) handler(BillingResult.ItemNotOwned, token);
            }
        }

        /// <summary>The purchase screen is never started (BuyProduct answers at once), so no result waits here.</summary>
        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        static string PurchaseData(Purchase p)
        {
            return "{\"orderId\":\"" + p.OrderId + "\",\"productId\":\"" + p.ProductId + "\",\"purchaseTime\":" +
                   p.PurchaseTime + ",\"purchaseToken\":\"" + p.PurchaseToken + "\"}";
        }
    }
}

namespace Xamarin.InAppBilling.Utilities
{
    public static class Security
    {
        /// <summary>Joins the pieces of a string in the order given (order[i] is the index of the i-th piece).</summary>
        public static string Unify(string[] element, int[] order)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var i in order)
                if (i >= 0 && i < element.Length && element[i] != null)
                    sb.Append(element[i]);
            return sb.ToString();
        }
    }
}
