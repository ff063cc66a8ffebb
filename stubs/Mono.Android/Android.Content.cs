// Stand-in for Android (Mono.Android): Android.Content (Context, Intent, shared preferences, receivers), Android.Content.Res and Android.Content.PM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768, MultiProcess = 4 }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string ActivityService = "activity";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";
        public const string AudioService = "audio";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => (Context)Host.Application ?? this;
        public virtual Resources Resources => Resources.System;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Resources.Theme Theme => Resources.NewTheme();
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Looper MainLooper => Looper.MainLooper;
        public virtual string PackageName => Host.PackageName;

        public virtual Java.IO.File FilesDir
        {
            get { var d = Path.Combine(Host.DataDir, "files"); Directory.CreateDirectory(d); return new Java.IO.File(d); }
        }
        public virtual Java.IO.File CacheDir
        {
            get { var d = Path.Combine(Host.DataDir, "cache"); Directory.CreateDirectory(d); return new Java.IO.File(d); }
        }

        /// <summary>
        /// Empty body: the requested theme is never applied, unlike Android, where SetTheme sets
        /// the base theme for this context.
        /// </summary>
        public virtual void SetTheme(int resid) { }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => SharedPreferences.Get(name);

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return Android.Net.ConnectivityManager.Instance;
                case TelephonyService: return Android.Telephony.TelephonyManager.Instance;
                case LayoutInflaterService: return new LayoutInflater(this);
                case NotificationService: return NotificationManager.Instance;
                case ActivityService: return ActivityManager.Instance;
                case WindowService: return WindowManagerImpl.Instance;
                // Every other name gives null in this stub, including InputMethodService and
                // AudioService, which are defined above. Android returns the matching system
                // service for those names.
                default: return null;
            }
        }

        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration)
        {
            // Writes the override into the one shared Resources.System configuration and returns
            // this same context. Android instead returns a new context and leaves the original
            // context's configuration unchanged.
            Resources.Configuration.UpdateFrom(overrideConfiguration);
            return this;
        }

        // Permissions asked for are granted, as a user tapping Allow.
        public virtual Permission CheckSelfPermission(string permission) => Permission.Granted;

        public virtual void StartActivity(Intent intent) => Host.Later(() => Host.StartActivity(this, intent));
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service)
        {
            Host.Later(() => Host.StartService(this, service));
            return ComponentOf(service);
        }
        static ComponentName ComponentOf(Intent i) => i?.ComponentType == null ? null : new ComponentName(Host.PackageName, i.ComponentType.FullName);
        /// <summary>
        /// Broadcasts go only to receivers registered through RegisterReceiver in this process. On
        /// Android, SendBroadcast is system-wide.
        /// </summary>
        public virtual void SendBroadcast(Intent intent) => Android.Support.V4.Content.LocalBroadcastManager.GetInstance(this).SendBroadcast(intent);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Android.Support.V4.Content.LocalBroadcastManager.GetInstance(this).RegisterReceiver(receiver, filter);
            return null;
        }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => Android.Support.V4.Content.LocalBroadcastManager.GetInstance(this).UnregisterReceiver(receiver);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(this, set, attrs);
        /// <summary>
        /// defStyleAttr and defStyleRes are ignored here. Android also applies the default style
        /// when it resolves the attributes.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(this, set, attrs);
        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(this, null, attrs);
    }

    public class ContextWrapper : Context
    {
        Context baseContext;
        /// <summary>
        /// Unlike Android's ContextWrapper, this class forwards no calls to the base context. Every
        /// member uses the Context defaults, and the base is only stored.
        /// </summary>
        public ContextWrapper(Context @base) { baseContext = @base; }
        protected ContextWrapper() { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public Context BaseContext => baseContext;
        protected void AttachBaseContext(Context @base) { baseContext = @base; }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context context, Type type) { PackageName = context?.PackageName ?? Host.PackageName; ClassName = type.FullName; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000, ClearTop = 0x04000000, SingleTop = 0x20000000, NoHistory = 0x40000000,
        ClearTask = 0x00008000, ReorderToFront = 0x00020000, NoAnimation = 0x00010000, ExcludeFromRecents = 0x00800000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) { Action = action; Data = uri; ComponentType = type; }
        public Intent(Intent o)
        {
            if (o == null) return;
            Action = o.Action; Data = o.Data; Type = o.Type; ComponentType = o.ComponentType; Flags = o.Flags;
            if (o.extras != null) extras = new Bundle(o.extras);
        }
        protected Intent(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public System.Type ComponentType { get; set; }
        public ICollection<string> Categories { get; } = new List<string>();

        public Bundle Extras => extras == null ? null : new Bundle(extras);

        Bundle E => extras ?? (extras = new Bundle());
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, float value) { E.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { E.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }

        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);

        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.E.PutRaw(ExtraIntent, target);
            chooser.E.PutString(ExtraTitle, title);
            return chooser;
        }

        public Intent ChooserTarget => extras?.GetRaw(ExtraIntent) as Intent;
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        public void AddAction(string action) => actions.Add(action);
        /// <summary>
        /// The category is dropped here. Android's IntentFilter stores categories and uses them
        /// when it matches intents.
        /// </summary>
        public void AddCategory(string category) { }
        public bool HasAction(string action) => actions.Contains(action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public static class DialogButtonType
    {
        public const int Positive = -1, Negative = -2, Neutral = -3;
    }

    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }

    // Shared preferences kept as one JSON file per name under <DataDir>/shared_prefs.
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        readonly string file;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static SharedPreferences Get(string name)
        {
            var file = Path.Combine(Host.DataDir, "shared_prefs", name + ".json");
            lock (open)
            {
                if (!open.TryGetValue(file, out var p)) open[file] = p = new SharedPreferences(file);
                return p;
            }
        }

        SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            foreach (var prop in doc.RootElement.EnumerateObject())
            {
                var e = prop.Value;
                object v;
                switch (e.ValueKind)
                {
                    case JsonValueKind.True: v = true; break;
                    case JsonValueKind.False: v = false; break;
                    case JsonValueKind.Number:
                        if (e.TryGetInt32(out var i)) v = i;
                        else if (e.TryGetInt64(out var l)) v = l;
                        else v = (float)e.GetDouble();
                        break;
                    case JsonValueKind.String: v = e.GetString(); break;
                    default: v = null; break;
                }
                values[prop.Name] = v;
            }
        }

        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public bool Contains(string key) { lock (values) return values.ContainsKey(key); }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        /// <summary>
        /// When the stored type differs, the value is converted with Convert.ChangeType, where
        /// Android throws ClassCastException. For example, GetInt on a stored 1.5f gives 2. A long
        /// of 5 reloads from JSON as an int, and GetLong converts it back.
        /// </summary>
        T Get<T>(string key, T defValue)
        {
            lock (values)
            {
                if (!values.TryGetValue(key, out var v) || v == null) return defValue;
                if (v is T t) return t;
                try { return (T)Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
                catch (Exception) { throw new InvalidCastException($"Preference {key} is not a {typeof(T).Name}"); }
            }
        }
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public string GetString(string key, string defValue)
        {
            lock (values) return values.TryGetValue(key, out var v) && v != null ? v as string ?? throw new InvalidCastException($"Preference {key} is not a String") : defValue;
        }

        void Apply(bool clear, Dictionary<string, object> changes)
        {
            lock (values)
            {
                if (clear) values.Clear();
                foreach (var kv in changes)
                    if (kv.Value == null) values.Remove(kv.Key); else values[kv.Key] = kv.Value;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // The whole map is rewritten synchronously on every commit, and on Apply as well.
                // Android's apply updates memory at once and writes to disk in the background.
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            bool clear;
            public Editor(SharedPreferences owner) { this.owner = owner; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            /// <summary>
            /// Unlike Android, which empties an editor's pending changes and its clear flag after
            /// each commit, this editor keeps them. A second Commit replays them, including any
            /// Clear.
            /// </summary>
            public bool Commit() { owner.Apply(clear, changes); return true; }
            public void Apply() => Commit();
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutFloat(string key, float value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutInt(string key, int value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutLong(string key, long value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { changes[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { changes[key] = null; return this; }
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64,
        Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048, LayoutDirection = 8192, FontScale = 1073741824
    }

    public enum ScreenOrientation
    {
        Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5,
        SensorLandscape = 6, SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10, Locked = 14
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2, Square = 3 }

    public sealed class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Android's default Configuration leaves orientation and the screen dp sizes undefined.
        /// This stub presets portrait at 360 by 640 dp.
        /// </summary>
        public Configuration() { Locale = Java.Util.Locale.Default; }
        public Configuration(Configuration o) { UpdateFrom(o); }
        public Java.Util.Locale Locale { get; set; }
        public Orientation Orientation { get; set; } = Orientation.Portrait;
        public int ScreenWidthDp { get; set; } = 360;
        public int ScreenHeightDp { get; set; } = 640;
        public int SmallestScreenWidthDp { get; set; } = 360;
        public float FontScale { get; set; } = 1f;
        public void SetLocale(Java.Util.Locale locale) { Locale = locale; }
        internal void UpdateFrom(Configuration o)
        {
            if (o == null) return;
            Locale = o.Locale; Orientation = o.Orientation; ScreenWidthDp = o.ScreenWidthDp; ScreenHeightDp = o.ScreenHeightDp;
            SmallestScreenWidthDp = o.SmallestScreenWidthDp; FontScale = o.FontScale;
        }
    }

    // Resource values come from Host.ResourceResolver (the device host reads the app's Resources folder).
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        public class NotFoundException : Android.Util.AndroidException
        {
            public NotFoundException() { }
            public NotFoundException(string message) : base(message) { }
        }

        public sealed class Theme : Java.Lang.Object
        {
            // Theme attributes resolve through the same resource lookup.
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                var v = Host.Resolve(resid);
                if (v == null) return false;
                outValue.Data = v is int i ? i : v is float f ? (int)f : v is Android.Graphics.Color c ? c.ToArgb() : 0;
                outValue.String = v as string;
                return true;
            }
            /// <summary>
            /// No attribute set is passed, so every index reads as absent and each getter returns
            /// its default. Android resolves the values from the theme.
            /// </summary>
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, null, attrs);
        }

        public Theme NewTheme() => new Theme();

        public Configuration Configuration { get; } = new Configuration();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>
        /// The metrics argument is ignored, and DisplayMetrics is never updated here, unlike
        /// Android.
        /// </summary>
        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            Configuration.UpdateFrom(config);
        }

        object Value(int id)
        {
            var v = Host.Resolve(id);
            if (v == null) throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
            return v;
        }

        public int GetIdentifier(string name, string defType, string defPackage) => Host.IdentifierResolver?.Invoke(name, defType) ?? 0;

        public string GetString(int id) => Convert.ToString(Value(id), global::System.Globalization.CultureInfo.InvariantCulture);
        public string GetText(int id) => GetString(id);
        public string[] GetStringArray(int id) => Value(id) as string[] ?? new string[0];
        public int[] GetIntArray(int id) => Value(id) as int[] ?? new int[0];
        public bool GetBoolean(int id) { var v = Value(id); return v is bool b ? b : bool.Parse(v.ToString()); }
        public int GetInteger(int id) => Convert.ToInt32(Value(id), global::System.Globalization.CultureInfo.InvariantCulture);
        public float GetDimension(int id) => Convert.ToSingle(Value(id), global::System.Globalization.CultureInfo.InvariantCulture);
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public Android.Graphics.Color GetColor(int id)
        {
            var v = Value(id);
            if (v is Android.Graphics.Color c) return c;
            if (v is int i) return new Android.Graphics.Color(i);
            return Android.Graphics.Color.ParseColor(v.ToString());
        }
        public Android.Graphics.Color GetColor(int id, Theme theme) => GetColor(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            var v = Host.Resolve(id);
            if (v is Android.Graphics.Drawables.Drawable d) return d;
            if (v is Android.Graphics.Color c) return new Android.Graphics.Drawables.ColorDrawable(c);
            // An id that resolves to nothing still yields a ResourceDrawable here. Android throws
            // NotFoundException for an unknown id.
            return new Android.Graphics.Drawables.ResourceDrawable(id);
        }
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly int[] attrs;
        readonly IAttributeSet set;
        readonly Context context;

        public TypedArray(Context context, IAttributeSet set, int[] attrs)
        {
            this.context = context; this.set = set; this.attrs = attrs ?? new int[0];
        }

        public int Length() => attrs.Length;
        // The raw attribute value given in the layout for styleable index 'index', or null.
        string Raw(int index)
        {
            if (set == null || index < 0 || index >= attrs.Length) return null;
            if (set is IStyledAttributeSet styled) return styled.GetStyledAttributeValue(attrs, index);
            return set.GetAttributeValueByResource(attrs[index]);
        }
        object Resolved(int index)
        {
            var raw = Raw(index);
            if (raw == null) return null;
            if (raw.StartsWith("@") && set is IResourceReferenceResolver r) return r.ResolveReference(raw);
            return raw;
        }

        public bool HasValue(int index) => Raw(index) != null;
        public string GetString(int index) => Resolved(index)?.ToString();
        public string GetText(int index) => GetString(index);
        public bool GetBoolean(int index, bool defValue) { var v = Resolved(index); return v == null ? defValue : v is bool b ? b : bool.TryParse(v.ToString(), out var p) ? p : defValue; }
        public int GetInt(int index, int defValue) { var v = Resolved(index); return v == null ? defValue : v is int i ? i : int.TryParse(v.ToString(), out var p) ? p : defValue; }
        public int GetInteger(int index, int defValue) => GetInt(index, defValue);
        public float GetFloat(int index, float defValue) { var v = Resolved(index); return v == null ? defValue : ParseDimension(v, defValue); }
        /// <summary>
        /// The unit suffix is stripped and the number is returned unscaled, so "16dp" gives 16 at
        /// any density. Android's TypedArray converts dimensions to pixels.
        /// </summary>
        public float GetDimension(int index, float defValue) { var v = Resolved(index); return v == null ? defValue : ParseDimension(v, defValue); }
        public int GetDimensionPixelSize(int index, int defValue) => (int)Math.Round(GetDimension(index, defValue));
        public Android.Graphics.Color GetColor(int index, int defValue)
        {
            var v = Resolved(index);
            if (v == null) return new Android.Graphics.Color(defValue);
            if (v is Android.Graphics.Color c) return c;
            if (v is int i) return new Android.Graphics.Color(i);
            try { return Android.Graphics.Color.ParseColor(v.ToString()); } catch (ArgumentException) { return new Android.Graphics.Color(defValue); }
        }
        public void Recycle() { }

        static float ParseDimension(object v, float defValue)
        {
            if (v is float f) return f;
            if (v is int i) return i;
            var s = v.ToString().Trim();
            int end = s.Length;
            while (end > 0 && char.IsLetter(s[end - 1])) end--;
            return float.TryParse(s.Substring(0, end), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture, out var r) ? r : defValue;
        }
    }

    // Optional: an attribute set that reads styleable entry 'index' of the array passed to ObtainStyledAttributes itself
    // (e.g. by the Resource.Styleable field names when the array's attribute ids are stale). TypedArray prefers it.
    public interface IStyledAttributeSet
    {
        string GetStyledAttributeValue(int[] styleable, int index);
    }

    // An attribute set that can resolve "@color/x" style references (the device host's inflater provides one).
    public interface IResourceReferenceResolver
    {
        object ResolveReference(string reference);
        int? ResolveId(string reference);
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Host.AssetsDir, fileName));
        public Stream Open(string fileName, Access accessMode) => Open(fileName);
        public string[] List(string path)
        {
            var dir = Path.Combine(Host.AssetsDir, path ?? "");
            return Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).ToArray() : new string[0];
        }
    }

    public enum Access { Unknown = 0, Random = 1, Streaming = 2, Buffer = 3 }
}
