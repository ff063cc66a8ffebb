/*
 * Declares the billing service as an Android IInterface that is also IDisposable, with support
 * checks, SKU lookup, buy intents, purchase listing and consumption.
 */
using Android.Content;
using Android.OS;
using System;

namespace com.android.vending.billing
{
	public partial interface IInAppBillingService : IInterface, IDisposable
	{
		int IsBillingSupported(int apiVersion, String packageName, String type);

		Bundle GetSkuDetails(int apiVersion, String packageName, String type, Bundle skusBundle);

		Bundle GetBuyIntent(int apiVersion, String packageName, String sku, String type, String developerPayload);

		/// <summary>
		/// The continuationToken lets a caller request later pages of purchases.
		/// </summary>
		Bundle GetPurchases(int apiVersion, String packageName, String type, String continuationToken);

		int ConsumePurchase(int apiVersion, String packageName, String purchaseToken);
	}
}
