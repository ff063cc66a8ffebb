// Stand-in for Android (Mono.Android): Android.OS (Build, Environment, Handler/Looper, Bundle, Parcel, Binder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1, Donut = 4, Eclair = 5, Froyo = 8, Gingerbread = 9, Honeycomb = 11, IceCreamSandwich = 14,
        JellyBean = 16, JellyBeanMr1 = 17, JellyBeanMr2 = 18, Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26
    }

    public static class Build
    {
        public static string Manufacturer { get; set; } = "StandIn";
        public static string Model { get; set; } = "StandIn Device";
        public static string Serial { get; set; } = "STANDIN0001";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.N;
            public static string Sdk => ((int)SdkInt).ToString();
            public static string Release { get; set; } = "7.0";
        }
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";
        /// <summary>
        /// This stub always reports external storage as mounted, unlike Android, where the value
        /// follows the real storage state.
        /// </summary>
        public static string ExternalStorageState => MediaMounted;
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var dir = Path.Combine(Host.DataDir, "external");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        public static Looper MainLooper => main;
        /// <summary>
        /// Prepare does nothing here, unlike Android, which gives the calling thread its own looper
        /// and throws if that thread already has one.
        /// </summary>
        public static void Prepare() { }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored: a Handler always posts through Host.PostOnUi, unlike Android,
        /// where it runs work on its looper's thread.
        /// </summary>
        public Handler(Looper looper) { }
        /// <summary>
        /// Post always returns true here; Android returns false when the looper's queue is exiting.
        /// </summary>
        public bool Post(Action action) { Host.PostOnUi(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Host.PostOnUi(action, delayMillis); return true; }
    }

    public interface IInterface
    {
        IBinder AsBinder();
    }

    public interface IBinder
    {
        IInterface QueryLocalInterface(string descriptor);
        bool Transact(int code, Parcel data, Parcel reply, [GeneratedEnum] TransactionFlags flags);
    }

    [Flags]
    public enum TransactionFlags { None = 0, Oneway = 1 }

    public static class BinderConsts
    {
        public const int FirstCallTransaction = 1;
        public const int LastCallTransaction = 16777215;
        public const int InterfaceTransaction = 1598968902;
    }

    public class Binder : Java.Lang.Object, IBinder
    {
        IInterface owner;
        string descriptor;

        public Binder() { }

        public void AttachInterface(IInterface owner, string descriptor) { this.owner = owner; this.descriptor = descriptor; }
        public IInterface QueryLocalInterface(string descriptor) => descriptor == this.descriptor ? owner : null;

        public bool Transact(int code, Parcel data, Parcel reply, TransactionFlags flags)
        {
            data?.SetDataPosition(0);
            bool r = OnTransact(code, data, reply, (int)flags);
            reply?.SetDataPosition(0);
            return r;
        }

        protected virtual bool OnTransact(int code, Parcel data, Parcel reply, int flags)
        {
            if (code == BinderConsts.InterfaceTransaction) { reply?.WriteString(descriptor); return true; }
            return false;
        }
    }

    public class RemoteException : Android.Util.AndroidException
    {
        public RemoteException() { }
        public RemoteException(string message) : base(message) { }
    }

    [Flags]
    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

    public interface IParcelable
    {
        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator
    {
        Java.Lang.Object CreateFromParcel(Parcel source);
    }

    // A parcel is an ordered list of values read back in the order written.
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> values = new List<object>();
        int position;

        /// <summary>
        /// Obtain always makes a new parcel and Recycle only empties it; Android reuses parcels
        /// from a pool.
        /// </summary>
        public static Parcel Obtain() => new Parcel();
        public void Recycle() { values.Clear(); position = 0; }
        public void SetDataPosition(int pos) { position = pos; }

        void Write(object v) { if (position < values.Count) values[position] = v; else values.Add(v); position++; }
        object Read()
        {
            if (position >= values.Count) throw new InvalidOperationException("Parcel read past its end");
            return values[position++];
        }

        public void WriteInt(int v) => Write(v);
        public int ReadInt() => Convert.ToInt32(Read());
        public void WriteString(string v) => Write(v);
        public string ReadString() => (string)Read();
        public void WriteInterfaceToken(string descriptor) => Write(descriptor);
        public void EnforceInterface(string descriptor)
        {
            var token = Read() as string;
            if (token != descriptor) throw new Java.Lang.SecurityException("Binder invocation to an incorrect interface");
        }
        public void WriteNoException() => Write(0);
        public void ReadException()
        {
            int code = ReadInt();
            if (code != 0) throw new RemoteException(ReadString());
        }
        internal void WriteValue(object v) => Write(v);
        internal object ReadValue() => Read();
    }

    public sealed class Bundle : Java.Lang.Object, IParcelable
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { if (other != null) foreach (var kv in other.map) map[kv.Key] = kv.Value; }

        public static IParcelableCreator Creator { get; } = new BundleCreator();

        sealed class BundleCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                var b = new Bundle();
                int n = source.ReadInt();
                for (int i = 0; i < n; i++)
                {
                    var key = source.ReadString();
                    b.map[key] = source.ReadValue();
                }
                return b;
            }
        }

        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags)
        {
            dest.WriteInt(map.Count);
            foreach (var kv in map) { dest.WriteString(kv.Key); dest.WriteValue(kv.Value); }
        }
        public void WriteToParcel(Parcel dest, int flags) => WriteToParcel(dest, (ParcelableWriteFlags)flags);

        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public ICollection<string> KeySet() => new List<string>(map.Keys);
        public void Remove(string key) => map.Remove(key);
        public void Clear() => map.Clear();
        public void PutAll(Bundle other) { foreach (var kv in other.map) map[kv.Key] = kv.Value; }

        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var v) ? Java.Lang.Object.FromValue(v) : null;
        internal object GetRaw(string key) => map.TryGetValue(key, out var v) ? v : null;
        internal void PutRaw(string key, object value) => map[key] = value;

        public void PutString(string key, string value) => map[key] = value;
        /// <summary>
        /// A value that is not a string comes back as its ToString text here, unlike Android, where
        /// getString gives null for a value of another type.
        /// </summary>
        public string GetString(string key) => map.TryGetValue(key, out var v) ? v as string ?? v?.ToString() : null;
        /// <summary>
        /// A value that is not a string gives its ToString text here, where Android would return
        /// the default.
        /// </summary>
        public string GetString(string key, string defaultValue) => map.TryGetValue(key, out var v) && v != null ? v.ToString() : defaultValue;
        public void PutInt(string key, int value) => map[key] = value;
        public int GetInt(string key) => GetInt(key, 0);
        public int GetInt(string key, int defaultValue) => map.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public void PutLong(string key, long value) => map[key] = value;
        public long GetLong(string key) => GetLong(key, 0);
        public long GetLong(string key, long defaultValue) => map.TryGetValue(key, out var v) && v is long l ? l : defaultValue;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public bool GetBoolean(string key) => GetBoolean(key, false);
        public bool GetBoolean(string key, bool defaultValue) => map.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;
        public void PutFloat(string key, float value) => map[key] = value;
        public float GetFloat(string key) => map.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public void PutDouble(string key, double value) => map[key] = value;
        public double GetDouble(string key) => map.TryGetValue(key, out var v) && v is double d ? d : 0d;
        public void PutStringArrayList(string key, IList<string> value) => map[key] = value == null ? null : new List<string>(value);
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public string[] GetStringArray(string key) => map.TryGetValue(key, out var v) ? v as string[] : null;
        public void PutBundle(string key, Bundle value) => map[key] = value;
        public Bundle GetBundle(string key) => map.TryGetValue(key, out var v) ? v as Bundle : null;
        public void PutStringArrayList(string key, List<string> value) => map[key] = value;
    }
}

namespace Java.Lang
{
    public class SecurityException : RuntimeException
    {
        public SecurityException() { }
        public SecurityException(string message) : base(message) { }
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException() { }
        public AndroidException(string message) : base(message) { }
    }
}
