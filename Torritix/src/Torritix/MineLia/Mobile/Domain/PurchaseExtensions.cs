using System;

namespace Torritix.MineLia.Mobile.Domain
{
	public static class PurchaseExtensions
	{
		/// <summary>
		/// The record that the item was taken under the purchase, stamped now. The platform is the
		/// one of the purchased product, when known.
		/// </summary>
		public static ConsumedItem CreateConsumedItem(this IPurchasable item, UserProductPurchase purchase)
		{
			return new ConsumedItem
			{
				PurchaseId = purchase.Id,
				ItemId = item.ItemId,
				ItemType = item.ItemType,
				ItemDatePublished = item.DatePublished,
				ItemDateAdded = item.DateAdded,
				TimeConsumed = DateTime.Now,
				PlatformType = purchase.Product != null ? purchase.Product.PlatformType : default(PlatformType)
			};
		}

		/// <summary>
		/// Subscriptions (paid by time or free) cover the issues of a title rather than one item.
		/// </summary>
		public static bool IsSubscription(this PaymentStrategies strategy)
		{
			return strategy == PaymentStrategies.TimeBasedSubscription || strategy == PaymentStrategies.FreeSubscription;
		}
	}
}
