// Stand-in for the Mixpanel Android SDK binding (Com.Mixpanel.Android.Mpmetrics.MixpanelAPI), an analytics
// client. It accepts the calls: one instance per project token, and tracked events are kept in memory
// (name and properties); nothing is sent anywhere.
using System.Collections.Generic;
using Android.Content;
using Org.Json;

namespace Com.Mixpanel.Android.Mpmetrics
{
    public class MixpanelAPI
    {
        static readonly Dictionary<string, MixpanelAPI> instances = new Dictionary<string, MixpanelAPI>();

        readonly string token;
        readonly List<KeyValuePair<string, JSONObject>> events = new List<KeyValuePair<string, JSONObject>>();

        MixpanelAPI(string token)
        {
            this.token = token;
        }

        /// <summary>The one instance for this project token.</summary>
        public static MixpanelAPI GetInstance(Context context, string token)
        {
            lock (instances) {
                MixpanelAPI api;
                if (!instances.TryGetValue(token ?? string.Empty, out api)) {
                    api = new MixpanelAPI(token);
                    instances[token ?? string.Empty] = api;
                }
                return api;
            }
        }

        public void Track(string eventName, JSONObject properties)
        {
            lock (events) events.Add(new KeyValuePair<string, JSONObject>(eventName, properties));
        }
    }
}
