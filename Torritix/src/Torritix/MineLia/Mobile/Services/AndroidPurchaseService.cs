/*
 * Routes purchases and purchase restores from the shared service layer to the in-app purchase
 * manager singleton. Before forwarding a purchase, it registers itself with that manager.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Services
{
    public class AndroidPurchaseService : PurchaseServiceLocalWithStore
    {
        public AndroidPurchaseService(IServiceFactory parent):base(parent)
        {

        }

        private Context root;
        public override void Purchase(Product product)
        {
            // The manager is one shared instance, so this service re-registers itself on each
            // purchase before starting it.
            IInAppPurchaseManager inAppPurchaseManager = InAppPurchaseManager.Instance;
            inAppPurchaseManager.SetService(this);
            inAppPurchaseManager.Purchase(product);
        }

        public override List<UserProductPurchase> RestorePastPurchases()
        {
            // Base-class restore state is cleared before the manager is asked to restore. The
            // method returns null, so callers receive no purchase list from the return value.
            this.CleanRestoreProducts();
            InAppPurchaseManager.Instance.RestorePurchases();
            return null;
        }
    }
}
