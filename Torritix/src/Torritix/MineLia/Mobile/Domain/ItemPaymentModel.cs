/*
 * A payment model for an item. Its products and settings are held only in memory ([Ignore]), while
 * the scalar fields map to SQLite and JSON. ProductForApp picks a product by app and platform.
 * IsConsumableInPurchase tests a purchasable against a purchase using date gaps, and only for
 * time-based subscriptions.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Torritix.MineLia.Mobile.Domain;

using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class ItemPaymentModel
    {
        public ItemPaymentModel()
        {
            this.Products = new List<Product>();
            // Settings stays null until assigned, and IsConsumableInPurchase needs it on a
            // time-based model.
            this.Settings = null;
        }

        [JsonProperty("_id")]
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public PaymentStrategies PaymentStrategy { get; set; }
        public decimal? Price { get; set; }
        [Ignore]
        public List<Product> Products { get; set; }

        public Product ProductForApp(string appId, PlatformType platform, bool skipInactive = true)
        {
            // Returns the first match in list order. With skipInactive, an unpublished match is
            // passed over and the search continues, so a later published product for the same app
            // and platform can still be returned. No match throws ProductNotFoundException
            // carrying the app id.
            foreach (var item in this.Products)
            {
                if (item.AppId == appId && item.PlatformType == platform)
                {
                    if (skipInactive)
                    {
                        if (item.IsPublished)
                        {
                            return item;
                        }
                        continue;
                    }
                    else
                    {
                        return item;
                    }
                }
            }
            throw new ProductNotFoundException(string.Format("Product not found for App {0}", appId), appId);
        }

        public string CurrencyCode { get; set; }


        [Ignore]
        public PaymentModelSettings Settings { get; set; }

        public bool IsConsumableInPurchase(UserProductPurchase purchase, IPurchasable purchasable)
        {
            // Every other strategy returns false.
            if (this.PaymentStrategy == PaymentStrategies.TimeBasedSubscription)
            {
                var isOneConsumed = purchase.ConsumedItems.Count > 0;
                var daysInPaymentModel = this.Settings.Length;
                // With nothing consumed yet, the limit is one higher, so a Length of 12 becomes
                // 13.
                if (!isOneConsumed)
                {
                    daysInPaymentModel++;
                }
                // The value stays -1 when none of the branches below applies, which makes the
                // method return false.
                var difference = -1.0;
                if (purchase.ConsumedItems.Count > 0)
                {
                    var consumedItem = purchase.ConsumedItems.Any(p => p.ItemId == purchasable.ItemId && p.ItemType == purchasable.ItemType);
                    // An item already consumed under this purchase returns true before any date
                    // check.
                    if (consumedItem)
                    {
                        return true;
                    }

                    difference = (purchasable.DatePublished - purchase.DateAdded).TotalDays;
                }
                else if (purchase.IsTransfered)
                {
                    // Transferred purchases, and purchasables whose runtime type is exactly Issue,
                    // get 31 added to the day gap between the publish date and the purchase date.
                    difference = (purchasable.DatePublished - purchase.DateAdded).TotalDays + 31.0;
                }
                else if (purchasable.GetType() == typeof(Issue))
                {
                    difference = (purchasable.DatePublished - purchase.DateAdded).TotalDays + 31.0;
                }

                // Example: with Length 12 and another item consumed, an item published 100 days
                // after purchase gives 100 / 30.5 ≈ 3.28, which is within 12, so true. One
                // published 10 days before purchase gives -10, so false. With nothing consumed, an
                // Issue published 20 days before purchase gives -20 + 31 = 11, and 11 / 30.5 ≈
                // 0.36 is within 13, so true.
                if (difference < 0 || (difference / 30.5) > daysInPaymentModel)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public string Code { get; set; }
        public bool IsActive { get; set; }
        public int ItemId { get; set; }
        public string ItemType { get; set; }
    }
}
