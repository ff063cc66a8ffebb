/*
 * Broadcast receiver that turns a connectivity change into an Online or Offline notice on the
 * shared network-state listener. It treats the device as online only when an active network exists
 * and is connected; a missing active network counts as offline.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using ValvoLin.Utilities;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ConnectionChangeReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            ConnectivityManager cm = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            NetworkInfo activeNetwork = cm.ActiveNetworkInfo;
            NetworkInfo mobileNetwork = cm.GetNetworkInfo(ConnectivityType.Mobile);

            bool isConnected = activeNetwork != null && activeNetwork.IsConnected;
            bool isSimAvailable = mobileNetwork != null && mobileNetwork.IsAvailable;

            // Reports Online only while the active network is connected; the SIM flag is not passed
            // on.
            Torritix.MineLia.Mobile.Services.ServiceFactory.Instance.NetworkStateListener.NotifyNeworkStateChanged(null, isConnected ? ReachabilityState.Online : ReachabilityState.Offline);
        }
    }
}
