// Stand-in for Android (Mono.Android): framework constants (Android.Resource, Android.Manifest), preferences, Play services (GCM, instance id, availability) and small namespaces the app imports.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int ActionBarSize = 16843499;
        }
        public sealed class Id
        {
            public const int Home = 16908332;
        }
        public sealed class Style
        {
            public const int Theme = 16973829;
        }
    }

    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Preferences
{
    public class PreferenceActivity : Android.App.Activity
    {
        public PreferenceActivity() { }
        protected PreferenceActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0, ServiceMissing = 1, ServiceVersionUpdateRequired = 2, ServiceDisabled = 3, SignInRequired = 4, NetworkError = 7, InternalError = 8, ServiceInvalid = 9;
    }

    // Play services are present on the stand-in device.
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing || errorCode == ConnectionResult.ServiceVersionUpdateRequired || errorCode == ConnectionResult.ServiceDisabled || errorCode == ConnectionResult.ServiceInvalid;
        public string GetErrorString(int errorCode)
        {
            switch (errorCode)
            {
                case ConnectionResult.Success: return "SUCCESS";
                case ConnectionResult.ServiceMissing: return "SERVICE_MISSING";
                case ConnectionResult.ServiceVersionUpdateRequired: return "SERVICE_VERSION_UPDATE_REQUIRED";
                case ConnectionResult.ServiceDisabled: return "SERVICE_DISABLED";
                case ConnectionResult.NetworkError: return "NETWORK_ERROR";
                case ConnectionResult.InternalError: return "INTERNAL_ERROR";
                case ConnectionResult.ServiceInvalid: return "SERVICE_INVALID";
                default: return "UNKNOWN_ERROR_CODE(" + errorCode + ")";
            }
        }
    }
}

namespace Android.Gms.Iid
{
    // Instance-id tokens are made on the device and kept in its data folder (one per sender and scope).
    public class InstanceID : Java.Lang.Object
    {
        static readonly object gate = new object();
        InstanceID() { }
        public static InstanceID GetInstance(Context context) => new InstanceID();

        string Dir { get { var d = Path.Combine(Host.DataDir, "iid"); Directory.CreateDirectory(d); return d; } }
        static string Safe(string s) => string.Concat((s ?? "").Split(Path.GetInvalidFileNameChars()));

        public string Id
        {
            get
            {
                lock (gate)
                {
                    var f = Path.Combine(Dir, "id");
                    if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N").Substring(0, 11));
                    return File.ReadAllText(f);
                }
            }
        }

        public string GetToken(string authorizedEntity, string scope, Bundle extras)
        {
            if (string.IsNullOrEmpty(authorizedEntity)) throw new Java.IO.IOException("INVALID_PARAMETERS");
            if (!Host.Online) throw new Java.IO.IOException("SERVICE_NOT_AVAILABLE");
            lock (gate)
            {
                var f = Path.Combine(Dir, Safe(authorizedEntity) + "." + Safe(scope) + ".token");
                if (!File.Exists(f)) File.WriteAllText(f, Id + ":" + Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_'));
                return File.ReadAllText(f);
            }
        }
        public string GetToken(string authorizedEntity, string scope) => GetToken(authorizedEntity, scope, null);

        public void DeleteToken(string authorizedEntity, string scope)
        {
            lock (gate) File.Delete(Path.Combine(Dir, Safe(authorizedEntity) + "." + Safe(scope) + ".token"));
        }
    }

    public class InstanceIDListenerService : Service
    {
        public InstanceIDListenerService() { }
        protected InstanceIDListenerService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override IBinder OnBind(Intent intent) => null;
        public virtual void OnTokenRefresh() { }
    }
}

namespace Android.Gms.Gcm
{
    public abstract class GcmListenerService : Service
    {
        protected GcmListenerService() { }
        protected GcmListenerService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public override IBinder OnBind(Intent intent) => null;
        public virtual void OnMessageReceived(string from, Bundle data) { }

        // Hands a push message to a listener service of the given type, as Play services would.
        public static void Deliver(Type serviceType, string from, Bundle data)
        {
            var service = (GcmListenerService)Activator.CreateInstance(serviceType);
            service.OnCreate();
            try { service.OnMessageReceived(from, data); }
            finally { service.OnDestroy(); }
        }
    }

    // Topic subscriptions, kept for the device host to inspect.
    public class GcmPubSub : Java.Lang.Object
    {
        static readonly GcmPubSub instance = new GcmPubSub();
        readonly HashSet<string> topics = new HashSet<string>();
        public static GcmPubSub GetInstance(Context context) => instance;
        public IReadOnlyCollection<string> Topics { get { lock (topics) return new List<string>(topics); } }
        public void Subscribe(string registrationToken, string topic, Bundle extras)
        {
            if (string.IsNullOrEmpty(registrationToken) || topic == null || !topic.StartsWith("/topics/")) throw new Java.Lang.IllegalArgumentException("Invalid topic name: " + topic);
            if (!Host.Online) throw new Java.IO.IOException("SERVICE_NOT_AVAILABLE");
            lock (topics) topics.Add(topic);
        }
        public void Unsubscribe(string registrationToken, string topic) { lock (topics) topics.Remove(topic); }
    }
}

namespace Java.Util.Concurrent
{
    /// <summary>
    /// Java's TimeUnit is an enum of time units with conversion methods; this stub has no units or
    /// methods.
    /// </summary>
    public class TimeUnit : Java.Lang.Object { }
}

namespace Android.Annotation
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class TargetApiAttribute : Attribute { public int Value { get; set; } }
}

namespace Android.Text.Util
{
    [Flags] public enum MatchOptions { WebUrls = 1, EmailAddresses = 2, PhoneNumbers = 4, MapAddresses = 8, All = 15 }
    /// <summary>
    /// Here Linkify leaves the text unchanged.
    /// </summary>
    public static class Linkify
    {
        /// <summary>
        /// This returns true without adding links, unlike Android, where AddLinks turns matching
        /// text into links and returns true only when it found any.
        /// </summary>
        public static bool AddLinks(Android.Widget.TextView text, [GeneratedEnum] MatchOptions mask) => true;
    }
}

namespace Android.Views.Accessibility
{
    public class AccessibilityEvent : Java.Lang.Object { }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object { }
}

namespace Android.Hardware
{
    /// <summary>
    /// Android's SensorManager gives access to the device's sensors; this stub has no members.
    /// </summary>
    public class SensorManager : Java.Lang.Object { }
}

namespace Android.Renderscripts
{
    public class RenderScript : Java.Lang.Object { }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object { }
}
