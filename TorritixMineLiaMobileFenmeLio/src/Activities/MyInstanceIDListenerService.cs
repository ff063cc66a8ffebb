/*
 * When Google Play services reports a refreshed instance ID token, starts
 * RegistrationIntentService with the tokenRefresh extra set, so the previous token is unregistered
 * before the new one is registered.
 */
using Android.App;
using Android.Content;
using Android.Gms.Iid;

namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    [Service(Exported = false)]
    [IntentFilter(new string[] { "com.google.android.gms.iid.InstanceID" })]
    internal class MyInstanceIDListenerService : InstanceIDListenerService
    {
        public override void OnTokenRefresh()
        {
            var intent = new Intent(this, typeof(RegistrationIntentService));
            intent.PutExtra("tokenRefresh", true);
            StartService(intent);
        }
    }
}
