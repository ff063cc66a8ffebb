/*
 * A platform purchase manager receives a local purchase service through SetService, then purchases
 * products or restores past purchases.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IInAppPurchaseManager 
    {
        void SetService(IPurchaseServiceLocal service);

        void Purchase(Product product);

        void RestorePurchases();
    }
}
