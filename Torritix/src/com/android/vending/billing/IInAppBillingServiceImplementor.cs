/*
 * Implements the Binder plumbing for the in-app billing service interface. Stub is the service
 * side: it unmarshals each incoming transaction code into a call to one of five abstract methods
 * and writes the result back. The nested Proxy is the client side: it marshals the same calls into
 * parcels and sends them to a remote binder. AsInterface chooses between them, returning a local
 * implementation registered under DESCRIPTOR directly and wrapping any other binder in a Proxy.
 * Both sides must agree on the descriptor, the transaction codes and the exact order of values in
 * each parcel.
 */
using System;
using Android.Runtime;
using Android.OS;

namespace com.android.vending.billing
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.android.vending.billing']/interface[@name='IInAppBillingService']"
	public abstract class Stub : global::Android.OS.Binder, global::com.android.vending.billing.IInAppBillingService
	{

		const string DESCRIPTOR = "com.android.vending.billing.IInAppBillingService";

		/// <summary>
		/// Shared by OnTransact and Proxy; each code selects one method, so both sides must use the
		/// same numbering.
		/// </summary>
		const int TRANSACTION_isBillingSupported = 1;
		const int TRANSACTION_getSkuDetails = 2;
		const int TRANSACTION_getBuyIntent = 3;
		const int TRANSACTION_getPurchases = 4;
		const int TRANSACTION_consumePurchase = 5;

		/// <summary>
		/// Implemented by the service; OnTransact calls these with the arguments Proxy sent, after
		/// unmarshalling them.
		/// </summary>
		public abstract int IsBillingSupported(int apiVersion, string packageName, string type);

		public abstract global::Android.OS.Bundle GetSkuDetails(int apiVersion, string packageName, string type, global::Android.OS.Bundle skusBundle);

		public abstract global::Android.OS.Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload);

		public abstract global::Android.OS.Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken);

		public abstract int ConsumePurchase(int apiVersion, string packageName, string purchaseToken);

		public Stub() : base()
		{
			// Registering this object under DESCRIPTOR lets QueryLocalInterface in AsInterface
			// find it when caller and service are in the same process, so no parceling is needed.
			AttachInterface(this, DESCRIPTOR);
		}

		public static global::com.android.vending.billing.IInAppBillingService AsInterface(global::Android.OS.IBinder obj)
		{
			if ((global::Android.OS.IBinder)obj == null)
				return null;
			// A binder whose local interface implements the service is used directly; any other
			// binder, such as one from another process, is wrapped in a Proxy. A null binder gives
			// null.
			global::Android.OS.IInterface iin = obj.QueryLocalInterface(DESCRIPTOR);
			if (((global::Android.OS.IInterface)iin!=null) && (iin is global::com.android.vending.billing.IInAppBillingService))
				return (global::com.android.vending.billing.IInAppBillingService)iin;

			return new global::com.android.vending.billing.Stub.Proxy(obj);
		}

		public global::Android.OS.IBinder AsBinder()
		{
			return this;
		}

		protected override bool OnTransact(int code, global::Android.OS.Parcel data, global::Android.OS.Parcel reply, int flags)
		{
			try
			{
				switch(code) {
					case TRANSACTION_isBillingSupported:
						{
							// Each case first checks the interface token that Proxy wrote,
							// rejecting parcels whose token is not DESCRIPTOR, then reads the
							// arguments in exactly the order Proxy wrote them.
							data.EnforceInterface(DESCRIPTOR);
							int _arg0_apiVersion;
							_arg0_apiVersion = data.ReadInt();
							string _arg1_packageName;
							_arg1_packageName = data.ReadString();
							string _arg2_type;
							_arg2_type = data.ReadString();
							int __result = IsBillingSupported(_arg0_apiVersion, _arg1_packageName, _arg2_type);
							// WriteNoException must come before the result, because Proxy calls
							// ReadException before reading the value.
							reply.WriteNoException();
							reply.WriteInt(__result);
							return true;
						}
					case TRANSACTION_getSkuDetails:
						{
							data.EnforceInterface(DESCRIPTOR);
							int _arg0_apiVersion;
							_arg0_apiVersion = data.ReadInt();
							string _arg1_packageName;
							_arg1_packageName = data.ReadString();
							string _arg2_type;
							_arg2_type = data.ReadString();
							global::Android.OS.Bundle _arg3_skusBundle;
							// A nullable bundle travels as a flag int followed by the bundle: 1
							// and then the contents, or 0 alone for null.
							if((data.ReadInt()) != 0) {
								_arg3_skusBundle = (global::Android.OS.Bundle)global::Android.OS.Bundle.Creator.CreateFromParcel(data);
							}
							else {
								_arg3_skusBundle = null;
							}
							global::Android.OS.Bundle __result = GetSkuDetails(_arg0_apiVersion, _arg1_packageName, _arg2_type, _arg3_skusBundle);
							reply.WriteNoException();
							// The reply uses the same flag convention: 1 and then the bundle, or 0
							// for a null result, which Proxy turns back into null.
							if ((__result!=null)) {
								reply.WriteInt(1);
								__result.WriteToParcel(reply, global::Android.OS.ParcelableWriteFlags.ReturnValue);
							}
							else {
								reply.WriteInt(0);
							}
							return true;
						}
					case TRANSACTION_getBuyIntent:
						{
							data.EnforceInterface(DESCRIPTOR);
							int _arg0_apiVersion;
							_arg0_apiVersion = data.ReadInt();
							string _arg1_packageName;
							_arg1_packageName = data.ReadString();
							string _arg2_sku;
							_arg2_sku = data.ReadString();
							string _arg3_type;
							_arg3_type = data.ReadString();
							string _arg4_developerPayload;
							_arg4_developerPayload = data.ReadString();
							global::Android.OS.Bundle __result = GetBuyIntent(_arg0_apiVersion, _arg1_packageName, _arg2_sku, _arg3_type, _arg4_developerPayload);
							reply.WriteNoException();
							if ((__result!=null)) {
								reply.WriteInt(1);
								__result.WriteToParcel(reply, global::Android.OS.ParcelableWriteFlags.ReturnValue);
							}
							else {
								reply.WriteInt(0);
							}
							return true;
						}
					case TRANSACTION_getPurchases:
						{
							data.EnforceInterface(DESCRIPTOR);
							int _arg0_apiVersion;
							_arg0_apiVersion = data.ReadInt();
							string _arg1_packageName;
							_arg1_packageName = data.ReadString();
							string _arg2_type;
							_arg2_type = data.ReadString();
							string _arg3_continuationToken;
							_arg3_continuationToken = data.ReadString();
							global::Android.OS.Bundle __result = GetPurchases(_arg0_apiVersion, _arg1_packageName, _arg2_type, _arg3_continuationToken);
							reply.WriteNoException();
							if ((__result!=null)) {
								reply.WriteInt(1);
								__result.WriteToParcel(reply, global::Android.OS.ParcelableWriteFlags.ReturnValue);
							}
							else {
								reply.WriteInt(0);
							}
							return true;
						}
					case TRANSACTION_consumePurchase:
						{
							data.EnforceInterface(DESCRIPTOR);
							int _arg0_apiVersion;
							_arg0_apiVersion = data.ReadInt();
							string _arg1_packageName;
							_arg1_packageName = data.ReadString();
							string _arg2_purchaseToken;
							_arg2_purchaseToken = data.ReadString();
							int __result = ConsumePurchase(_arg0_apiVersion, _arg1_packageName, _arg2_purchaseToken);
							reply.WriteNoException();
							reply.WriteInt(__result);
							return true;
						}
					default:
						// Besides the five codes, the standard interface transaction is answered
						// with the descriptor; any other code goes to the base Binder handling.
						if (code == global::Android.OS.BinderConsts.InterfaceTransaction)
						{
							reply.WriteString(DESCRIPTOR);
							return true;
						}
						break;
				}
				return base.OnTransact(code, data, reply, flags);
			}
			catch (Exception)
			{
				// Any exception raised while reading arguments or running the method reaches the
				// binder layer as a new RemoteException.
				throw new global::Android.OS.RemoteException();
			}
		}

		private class Proxy : Java.Lang.Object
		, global::com.android.vending.billing.IInAppBillingService

		{

			/// <summary>
			/// Binder of the remote service; every call is sent through it.
			/// </summary>
			private global::Android.OS.IBinder mRemote;

			public Proxy(global::Android.OS.IBinder remote) : base()
			{
				this.mRemote = remote;
			}

			public global::Android.OS.IBinder AsBinder()
			{
				return mRemote;
			}

			public string GetInterfaceDescriptor()
			{
				// Same descriptor as the service side, so the tokens written by this proxy pass
				// EnforceInterface.
				return DESCRIPTOR;
			}

			public int IsBillingSupported(int apiVersion, string packageName, string type)
			{
				try
				{
					// Parcels are taken from the pool and returned with Recycle in the finally
					// block, so they are released even when Transact or reading the reply throws.
					global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
					int __result;
					try
					{
						// Writes the token and arguments in the order OnTransact reads them; flags
						// 0 makes this a two-way call that waits for the reply.
						_data.WriteInterfaceToken(DESCRIPTOR);
						_data.WriteInt(apiVersion);
						_data.WriteString(packageName);
						_data.WriteString(type);
						mRemote.Transact(TRANSACTION_isBillingSupported, _data, _reply, 0);
						// ReadException rethrows an exception reported by the service side before
						// the result is read.
						_reply.ReadException();
						__result = _reply.ReadInt();
					}
					finally
					{
						_reply.Recycle();
						_data.Recycle();
					}
					return __result;
				}
				catch (Exception)
				{
					// Any failure, including one rethrown from the reply, reaches the caller as a
					// RemoteException.
					throw new global::Android.OS.RemoteException();
				}
			}

			public global::Android.OS.Bundle GetSkuDetails(int apiVersion, string packageName, string type, global::Android.OS.Bundle skusBundle)
			{
				try
				{
					global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Bundle __result;
					try
					{
						_data.WriteInterfaceToken(DESCRIPTOR);
						_data.WriteInt(apiVersion);
						_data.WriteString(packageName);
						_data.WriteString(type);
						// A null skusBundle is sent as the single flag 0, matching the null check
						// on the service side.
						if ((skusBundle!=null)) {
							_data.WriteInt(1);
							skusBundle.WriteToParcel(_data, 0);
						}
						else {
							_data.WriteInt(0);
						}
						mRemote.Transact(TRANSACTION_getSkuDetails, _data, _reply, 0);
						_reply.ReadException();
						// A 0 flag in the reply means the service returned null.
						if ((0!=_reply.ReadInt())) {
							__result = (global::Android.OS.Bundle)global::Android.OS.Bundle.Creator.CreateFromParcel(_reply);
						}
						else {
							__result = null;
						}
					}
					finally
					{
						_reply.Recycle();
						_data.Recycle();
					}
					return __result;
				}
				catch (Exception)
				{
					throw new global::Android.OS.RemoteException();
				}
			}

			public global::Android.OS.Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload)
			{
				try
				{
					global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Bundle __result;
					try
					{
						// Five values in this order: version, package, sku, type and payload;
						// OnTransact reads them the same way for this code.
						_data.WriteInterfaceToken(DESCRIPTOR);
						_data.WriteInt(apiVersion);
						_data.WriteString(packageName);
						_data.WriteString(sku);
						_data.WriteString(type);
						_data.WriteString(developerPayload);
						mRemote.Transact(TRANSACTION_getBuyIntent, _data, _reply, 0);
						_reply.ReadException();
						if ((0!=_reply.ReadInt())) {
							__result = (global::Android.OS.Bundle)global::Android.OS.Bundle.Creator.CreateFromParcel(_reply);
						}
						else {
							__result = null;
						}
					}
					finally
					{
						_reply.Recycle();
						_data.Recycle();
					}
					return __result;
				}
				catch (Exception)
				{
					throw new global::Android.OS.RemoteException();
				}
			}

			public global::Android.OS.Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken)
			{
				try
				{
					global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Bundle __result;
					try
					{
						_data.WriteInterfaceToken(DESCRIPTOR);
						_data.WriteInt(apiVersion);
						_data.WriteString(packageName);
						_data.WriteString(type);
						// The continuation token is written like any other string argument and
						// passed unchanged to GetPurchases on the service side.
						_data.WriteString(continuationToken);
						mRemote.Transact(TRANSACTION_getPurchases, _data, _reply, 0);
						_reply.ReadException();
						if ((0!=_reply.ReadInt())) {
							__result = (global::Android.OS.Bundle)global::Android.OS.Bundle.Creator.CreateFromParcel(_reply);
						}
						else {
							__result = null;
						}
					}
					finally
					{
						_reply.Recycle();
						_data.Recycle();
					}
					return __result;
				}
				catch (Exception)
				{
					throw new global::Android.OS.RemoteException();
				}
			}

			public int ConsumePurchase(int apiVersion, string packageName, string purchaseToken)
			{
				try
				{
					global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
					global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
					int __result;
					try
					{
						_data.WriteInterfaceToken(DESCRIPTOR);
						_data.WriteInt(apiVersion);
						_data.WriteString(packageName);
						_data.WriteString(purchaseToken);
						// Same pattern as IsBillingSupported: three arguments, then an int result
						// read after the exception check.
						mRemote.Transact(TRANSACTION_consumePurchase, _data, _reply, 0);
						_reply.ReadException();
						__result = _reply.ReadInt();
					}
					finally
					{
						_reply.Recycle();
						_data.Recycle();
					}
					return __result;
				}
				catch (Exception)
				{
					throw new global::Android.OS.RemoteException();
				}
			}
		}
	}
}
