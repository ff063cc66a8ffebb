/*
 * Answers network questions from Android's ConnectivityManager. The manager is fetched once and
 * cached. Each check needs the network info to be present, available and connected.
 * IsServiceReachable accepts either Wi-Fi or mobile, and GetNetworkStatus ranks Wi-Fi first.
 * IsOnline returns a constant and does not query the manager.
 */
using ValvoLin.Utilities.Services;

using Java.Net;

using Android.Net;
using Android.App;

using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.Services
{
	public class ReachabilityService : IReachabilityService, IService
	{
		private IServiceFactory factory;

		public ReachabilityService(IServiceFactory factory)
		{
			this.factory = factory;
		}

		private ConnectivityManager connectivityManager;

		public ConnectivityManager ConnectivityManager
		{
			get
			{
				if (connectivityManager == null)
					connectivityManager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.ConnectivityService);
				return connectivityManager;
			}
		}

		public bool IsServiceReachable
		{
			get
			{
				
				// A Java UnknownHostException or RuntimeException thrown during the checks is
				// reported as unreachable rather than passed on.
				try
				{
					return IsConnectedToNetwork();
				}
				catch (UnknownHostException)
				{
					return false;
				}
				catch (Java.Lang.RuntimeException)
				{
					return false;
				}
			}
		}

		public NetworkStatus GetNetworkStatus()
		{
			// When both networks are connected, this reports Wi-Fi.
			if (IsConnectedOnWifi())
				return NetworkStatus.ReachableViaWiFiNetwork;
			else if (IsConnectedOnCarrier())
				return NetworkStatus.ReachableViaCarrierDataNetwork;
			return NetworkStatus.NotReachable;
		}

		private bool IsConnectedOnCarrier()
		{
			
			NetworkInfo activeNetworkInfo = ConnectivityManager.GetNetworkInfo (ConnectivityType.Mobile);
			return (activeNetworkInfo != null) && activeNetworkInfo.IsAvailable && activeNetworkInfo.IsConnected;
		}

		private bool IsConnectedOnWifi()
		{
			
			NetworkInfo activeNetworkInfo = ConnectivityManager.GetNetworkInfo (ConnectivityType.Wifi);
			return (activeNetworkInfo != null) && activeNetworkInfo.IsAvailable && activeNetworkInfo.IsConnected;
		}

		private bool IsConnectedToNetwork()
		{
			// Mobile is checked first, and Wi-Fi is queried only when mobile is not connected.
			return IsConnectedOnCarrier () || IsConnectedOnWifi ();
		}

		public bool IsOnline
		{
			get
			{
				return true;
			}
		}
	}
}
