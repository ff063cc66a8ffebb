// Stand-in for the Visual Studio Mobile Center SDK (Microsoft.Azure.Mobile: MobileCenter, Analytics, Crashes),
// app analytics and crash reports. It accepts the calls: Start records the app secret and the services
// started, TrackEvent keeps the event in memory while Analytics is started; nothing is sent anywhere.
using System;
using System.Collections.Generic;

namespace Microsoft.Azure.Mobile
{
    public static class MobileCenter
    {
        static readonly List<Type> started = new List<Type>();

        internal static string AppSecret { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            lock (started) {
                AppSecret = appSecret;
                foreach (var s in services)
                    if (s != null && !started.Contains(s)) started.Add(s);
            }
        }

        internal static bool IsStarted(Type service)
        {
            lock (started) return started.Contains(service);
        }
    }
}

namespace Microsoft.Azure.Mobile.Analytics
{
    public static class Analytics
    {
        static readonly List<KeyValuePair<string, IDictionary<string, string>>> events = new List<KeyValuePair<string, IDictionary<string, string>>>();

        /// <summary>Keeps the event when Analytics was started; otherwise drops it, as the service is off.</summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (!MobileCenter.IsStarted(typeof(Analytics))) return;
            lock (events) events.Add(new KeyValuePair<string, IDictionary<string, string>>(name, properties == null ? null : new Dictionary<string, string>(properties)));
        }
    }
}

namespace Microsoft.Azure.Mobile.Crashes
{
    /// <summary>The crash-report service, named in MobileCenter.Start.</summary>
    public static class Crashes
    {
    }
}
