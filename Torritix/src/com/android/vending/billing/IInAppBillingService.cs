using System;
using Android.Runtime;
using Android.OS;

namespace com.android.vending.billing
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.android.vending.billing']/interface[@name='IInAppBillingService']"
	[Register ("com/android/vending/billing/IInAppBillingService", "", "Com.Android.Vending.Billing.IInAppBillingServiceInvoker")]
	public partial interface IInAppBillingService : IJavaObject, IDisposable, Android.OS.IInterface
	{

	}
}
