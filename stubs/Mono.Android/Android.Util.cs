// Stand-in for Android (Mono.Android): Android.Util (Log, IAttributeSet, DisplayMetrics, TypedValue, SizeF), Android.Net, Android.Telephony, Android.Provider.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Util
{
    public enum LogPriority { Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7 }

    // Log lines go to the console (stderr), and to Host-visible Lines for tests.
    public static class Log
    {
        public static LogPriority MinPriority = LogPriority.Info;
        public static Action<LogPriority, string, string> Writer = (p, tag, msg) => Console.Error.WriteLine($"{p.ToString()[0]}/{tag}: {msg}");
        /// <summary>
        /// Every call returns 0, whereas Android's Log methods return the number of bytes written.
        /// Lines below MinPriority (Info unless changed) are dropped, so Verbose and Debug calls
        /// write nothing by default.
        /// </summary>
        static int Write(LogPriority p, string tag, string msg) { if (p >= MinPriority) Writer?.Invoke(p, tag, msg); return 0; }
        public static int Verbose(string tag, string msg) => Write(LogPriority.Verbose, tag, msg);
        public static int Debug(string tag, string msg) => Write(LogPriority.Debug, tag, msg);
        public static int Info(string tag, string msg) => Write(LogPriority.Info, tag, msg);
        public static int Warn(string tag, string msg) => Write(LogPriority.Warn, tag, msg);
        public static int Error(string tag, string msg) => Write(LogPriority.Error, tag, msg);
        public static int Error(string tag, string format, params object[] args) => Write(LogPriority.Error, tag, string.Format(format, args));
        public static int Info(string tag, string format, params object[] args) => Write(LogPriority.Info, tag, string.Format(format, args));
        public static int Debug(string tag, string format, params object[] args) => Write(LogPriority.Debug, tag, string.Format(format, args));
    }

    // Attributes a view was declared with in a layout (the device host's inflater supplies the real one).
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceUri, string name);
        // The value of the attribute whose resource id is 'attrId' (ids from Resource.Attribute), or null.
        string GetAttributeValueByResource(int attrId);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
    }

    public enum DisplayMetricsDensity { Low = 120, Medium = 160, Tv = 213, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640, Default = 160 }

    /// <summary>
    /// The metrics are fixed defaults (1080 by 1920 pixels, density 3, 480 dpi) rather than values
    /// read from a screen.
    /// </summary>
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Xxhigh;
        public float ScaledDensity { get; set; } = 3f;
        public float Xdpi { get; set; } = 480f;
        public float Ydpi { get; set; } = 480f;
        internal void CopyFrom(DisplayMetrics o)
        {
            WidthPixels = o.WidthPixels; HeightPixels = o.HeightPixels; Density = o.Density; DensityDpi = o.DensityDpi;
            ScaledDensity = o.ScaledDensity; Xdpi = o.Xdpi; Ydpi = o.Ydpi;
        }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public class TypedValue : Java.Lang.Object
    {
        public int Data { get; set; }
        public string String { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// The data is returned unchanged, unlike Android, which decodes the packed unit and scales
        /// it by the metrics.
        /// </summary>
        public static int ComplexToDimensionPixelSize(int data, DisplayMetrics metrics) => data;
        public static float ApplyDimension([GeneratedEnum] ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }

    public sealed class SizeF : Java.Lang.Object
    {
        public SizeF(float width, float height) { Width = width; Height = height; }
        public float Width { get; }
        public float Height { get; }
    }
}

namespace Android.Net
{
    public enum ConnectivityType { Mobile = 0, Wifi = 1, Wimax = 6, Ethernet = 9, Bluetooth = 7 }

    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + (ssp ?? "") + (fragment != null ? "#" + fragment : ""));
        public string Scheme { get { int i = text.IndexOf(':'); return i > 0 ? text.Substring(0, i) : null; } }
        public string Host => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.Host : null;
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.AbsolutePath : text;
        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }

    // Connectivity follows Host.Online / Host.Wifi (the device console switches them).
    public class ConnectivityManager : Java.Lang.Object
    {
        internal static readonly ConnectivityManager Instance = new ConnectivityManager();
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        public NetworkInfo ActiveNetworkInfo => Host.Online ? new NetworkInfo(Host.Wifi ? ConnectivityType.Wifi : ConnectivityType.Mobile, true) : null;
        public NetworkInfo GetNetworkInfo(ConnectivityType networkType)
        {
            bool connected = Host.Online && (networkType == ConnectivityType.Wifi ? Host.Wifi : !Host.Wifi);
            return new NetworkInfo(networkType, connected);
        }
        public NetworkInfo[] GetAllNetworkInfo() => new[] { GetNetworkInfo(ConnectivityType.Mobile), GetNetworkInfo(ConnectivityType.Wifi) };
    }

    public enum NetworkInfoState { Connecting, Connected, Suspended, Disconnecting, Disconnected, Unknown }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, bool connected) { Type = type; IsConnected = connected; }
        public ConnectivityType Type { get; }
        public bool IsConnected { get; }
        public bool IsAvailable => IsConnected;
        /// <summary>
        /// Any type other than Wifi is named "MOBILE" here, so Ethernet also gives "MOBILE", while
        /// Android names each type.
        /// </summary>
        public string TypeName => Type == ConnectivityType.Wifi ? "WIFI" : "MOBILE";
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        internal static readonly TelephonyManager Instance = new TelephonyManager();
        // A stable per-device id kept in the device folder.
        public string DeviceId
        {
            get
            {
                var file = System.IO.Path.Combine(Host.DataDir, "device-id");
                lock (Instance)
                {
                    // The id is the first 15 hex digits of a new GUID. It is made once, then read
                    // back from the file, and no phone-state permission is checked, unlike
                    // Android's DeviceId.
                    if (!System.IO.File.Exists(file)) System.IO.File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 15));
                    return System.IO.File.ReadAllText(file).Trim();
                }
            }
        }
        public string SimSerialNumber => null;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AccessibilityEnabled = "accessibility_enabled";
            public const string AndroidId = "android_id";
            /// <summary>
            /// This overload gives 0 for every name, where Android throws
            /// Settings.SettingNotFoundException for a missing setting.
            /// </summary>
            public static int GetInt(ContentResolver cr, string name) => 0;
            public static int GetInt(ContentResolver cr, string name, int def) => def;
            /// <summary>
            /// Only android_id has a value, the same one DeviceId gives. Every other name gives
            /// null.
            /// </summary>
            public static string GetString(ContentResolver cr, string name) => name == AndroidId ? Android.Telephony.TelephonyManager.Instance.DeviceId : null;
        }
    }
}

namespace Org.Json
{
    public class JSONException : Java.Lang.Exception
    {
        public JSONException(string message) : base(message) { }
    }

    public class JSONObject : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public JSONObject() { }
        public JSONObject(string json)
        {
            using var doc = System.Text.Json.JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != System.Text.Json.JsonValueKind.Object) throw new JSONException("Not a JSON object");
            foreach (var p in doc.RootElement.EnumerateObject()) map[p.Name] = FromElement(p.Value);
        }
        static object FromElement(System.Text.Json.JsonElement e)
        {
            switch (e.ValueKind)
            {
                case System.Text.Json.JsonValueKind.Object: return new JSONObject(e.GetRawText());
                case System.Text.Json.JsonValueKind.String: return e.GetString();
                case System.Text.Json.JsonValueKind.True: return true;
                case System.Text.Json.JsonValueKind.False: return false;
                case System.Text.Json.JsonValueKind.Number: return e.TryGetInt64(out var l) ? (object)l : e.GetDouble();
                // JSON null is stored as a C# null, so Has still finds the key but GetString
                // throws. Android's org.json keeps JSONObject.NULL there, and its GetString gives
                // "null".
                case System.Text.Json.JsonValueKind.Null: return null;
                // Arrays come back as their raw JSON text string, not as a JSONArray as in
                // Android's org.json.
                default: return e.GetRawText();
            }
        }
        public JSONObject Put(string name, bool value) { map[name] = value; return this; }
        public JSONObject Put(string name, int value) { map[name] = value; return this; }
        public JSONObject Put(string name, long value) { map[name] = value; return this; }
        public JSONObject Put(string name, double value) { map[name] = value; return this; }
        public JSONObject Put(string name, string value) { if (value == null) map.Remove(name); else map[name] = value; return this; }
        public JSONObject Put(string name, Java.Lang.Object value) { if (value == null) map.Remove(name); else map[name] = value; return this; }
        public bool Has(string name) => map.ContainsKey(name);
        public int Length() => map.Count;
        public IEnumerable<string> Keys() => map.Keys;
        public object Opt(string name) => map.TryGetValue(name, out var v) ? v : null;
        public string GetString(string name) => Opt(name)?.ToString() ?? throw new JSONException("No value for " + name);
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder("{");
            bool first = true;
            foreach (var kv in map)
            {
                if (!first) sb.Append(',');
                first = false;
                sb.Append(System.Text.Json.JsonSerializer.Serialize(kv.Key)).Append(':');
                var v = kv.Value;
                if (v is JSONObject o) sb.Append(o.ToString());
                else if (v is Java.Lang.Object jo) sb.Append(System.Text.Json.JsonSerializer.Serialize(jo.Value ?? jo.ToString()));
                else sb.Append(System.Text.Json.JsonSerializer.Serialize(v));
            }
            return sb.Append('}').ToString();
        }
    }
}
