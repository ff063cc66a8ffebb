/*
 * Reports device facts to the app: connectivity, a device identifier, platform, SDK version and a
 * readable model name. The idle-timer methods only store and return an in-memory flag after an
 * empty background task. The identifier is built once and cached for the life of the instance.
 */
using System;
using System.Threading.Tasks;
using System.Linq;

using Android.OS;
using Android.Net;
using Android.Telephony;

using ValvoLin.Utilities;

using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	public class AndroidDeviceService : IDeviceService, ValvoLin.Utilities.Services.IService
	{
		private bool isIdleStopped;

		private Android.Telephony.TelephonyManager telManager;

		public Task<bool> IsIdleTimerDisabledAsync ()
		{
			// The background task does nothing. The continuation returns isIdleStopped as it
			// stands when the continuation runs.
			return Task.Factory.StartNew(() =>
				{
					return;
				}).ContinueOnCurrentThread(r => isIdleStopped);
		}

		public Task SetIdleTimerDisabledState (bool isDisabled)
		{
			return Task.Factory.StartNew(() =>
				{
					// This only records the flag. Nothing here changes the device's idle
					// behaviour.
					return;
				}).ContinueOnCurrentThread(r => { isIdleStopped = isDisabled; });
		}

		public PhoneIdentification PhoneIdentification
		{
			// A new object is built on every read, using the cached DeviceId and the Android
			// platform type.
			get{ return new PhoneIdentification(){ Id = this.DeviceId, PlatformType = this.PlatformType};}
		}

		public bool IsOnline
		{
			get
			{
				return CheckConnected();
			}
		}
		private bool CheckConnected()
		{
			bool wifiConnected = false;
			bool mobileConnected = false;
			// Every NetworkInfo is scanned, and only type names WIFI or MOBILE (in any case)
			// count. A connected network of any other type leaves the result false.
			foreach (var item in ((ConnectivityManager)TorritixApp.Context.GetSystemService(Android.Content.Context.ConnectivityService)).GetAllNetworkInfo())
			{
				if (item.TypeName.ToUpper().Equals("WIFI") && item.IsConnected)
					wifiConnected = true;
				if (item.TypeName.ToUpper().Equals("MOBILE") && item.IsConnected)
					mobileConnected = true;
			}
			return wifiConnected || mobileConnected;
		}

		private string deviceId;

		public string DeviceId 
		{ 
			get
			{
				// The device id, SIM serial and build serial are joined in that order, and any
				// null part is skipped.
				if (deviceId == null)
				{
					var generatedid = "";

					generatedid += TorritixApp.TelManager.DeviceId == null ? "" : TorritixApp.TelManager.DeviceId;
					generatedid += TorritixApp.TelManager.SimSerialNumber == null ? "" : TorritixApp.TelManager.SimSerialNumber;
					generatedid += Android.OS.Build.Serial == null ? "" : Android.OS.Build.Serial;

					if (string.IsNullOrEmpty(generatedid))
					{
						// With nothing to hash, a random value is used, so the id differs each
						// time the app runs.
						deviceId = Guid.NewGuid().GetHashCode().ToString();
					}
					else
					{
						// The result is a hash of the combined identifiers, not the identifiers
						// themselves; it is the same on every start (string.GetHashCode is not).
						deviceId = BitConverter.ToInt32(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(generatedid)), 0).ToString();

					}

				}
				// The hash branch takes the first four bytes of the digest as an Int32, so the id
				// can be negative, for example "-123".
				return deviceId;
			}
		}

		public PlatformType PlatformType
		{
			get
			{
				return PlatformType.Android;
			}
		}

		public string PlatformVersionNumber
		{
			get
			{
				return Android.OS.Build.VERSION.Sdk;
			}
		}

		public string DeviceModel
		{
			get
			{
				string manufacturer = Android.OS.Build.Manufacturer;
				string model = Android.OS.Build.Model;
				// With manufacturer "abc" and model "abc 1", the result is "Abc 1". With model
				// "Z1", the result is "Abc Z1". StartsWith compares case-sensitively.
				if (model.StartsWith(manufacturer))
				{
					var capitalize = model.First();
					return (capitalize.ToString().ToUpper() + model.Substring(1));
				}
				var capitalizedManufacturer = manufacturer.First();
				return (capitalizedManufacturer.ToString().ToUpper() + manufacturer.Substring(1) + " " + model);
			}
		}
	}
}
