// Stand-in for Android (Mono.Android): Java.Lang, Java.Util, Java.IO, Java.Net, Java.Security basics.
using System;
using System.Threading;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        static long nextHandle;
        readonly IntPtr handle;
        object boxed;

        public Object() { handle = new IntPtr(Interlocked.Increment(ref nextHandle)); }
        public Object(IntPtr handle, JniHandleOwnership transfer) { this.handle = handle != IntPtr.Zero ? handle : new IntPtr(Interlocked.Increment(ref nextHandle)); }

        public IntPtr Handle => handle;
        public bool IsDisposed { get; private set; }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { IsDisposed = true; }

        public T JavaCast<T>() where T : class => this as T ?? (boxed as T);

        public override string ToString() => boxed != null ? Convert.ToString(boxed, System.Globalization.CultureInfo.InvariantCulture) : base.ToString();
        public override bool Equals(object obj) => obj is Object o && boxed != null ? Equals(boxed, o.boxed) : ReferenceEquals(this, obj);
        public override int GetHashCode() => boxed != null ? boxed.GetHashCode() : base.GetHashCode();

        static Object Box(object v) => new Object { boxed = v };
        public static implicit operator Object(int v) => Box(v);
        public static implicit operator Object(long v) => Box(v);
        public static implicit operator Object(bool v) => Box(v);
        public static implicit operator Object(float v) => Box(v);
        public static implicit operator Object(double v) => Box(v);
        public static implicit operator Object(string v) => v == null ? null : Box(v);
        public static explicit operator int(Object o) => Convert.ToInt32(o.boxed);
        public static explicit operator long(Object o) => Convert.ToInt64(o.boxed);
        public static explicit operator bool(Object o) => Convert.ToBoolean(o.boxed);
        public static explicit operator float(Object o) => Convert.ToSingle(o.boxed);
        public static explicit operator double(Object o) => Convert.ToDouble(o.boxed);
        public static explicit operator string(Object o) => o?.ToString();

        // Wraps a plain .NET value (used by the stand-in for Bundle.Get and adapters).
        public static Object FromValue(object v) => v == null ? null : v as Object ?? Box(v);
        public object Value => boxed;
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { }
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class Error : Throwable
    {
        public Error() { }
        public Error(string message) : base(message) { }
    }

    public class OutOfMemoryError : Error
    {
        public OutOfMemoryError() { }
        public OutOfMemoryError(string message) : base(message) { }
    }

    public class Thread : Object
    {
        public interface IUncaughtExceptionHandler
        {
            void UncaughtException(Thread thread, Throwable ex);
        }

        public static IUncaughtExceptionHandler DefaultUncaughtExceptionHandler { get; set; }
        public static Thread CurrentThread() => new Thread();
        public string Name { get; set; } = System.Threading.Thread.CurrentThread.Name;
    }

    public sealed class Integer : Object
    {
        public static string ToHexString(int i) => ((uint)i).ToString("x");
    }

    public sealed partial class String : Object
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    public class Runtime : Object
    {
        static readonly Runtime runtime = new Runtime();
        public static Runtime GetRuntime() => runtime;
        public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        public long TotalMemory() => GC.GetTotalMemory(false);
        public long FreeMemory() => Math.Max(0, MaxMemory() - TotalMemory());
        public void Gc() => GC.Collect();
        public void RunFinalization() => GC.WaitForPendingFinalizers();
    }

    public interface IRunnable
    {
        void Run();
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        static Locale defaultLocale;
        readonly string language;
        readonly string country;

        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country)
        {
            this.language = (language ?? "").ToLowerInvariant();
            this.country = (country ?? "").ToUpperInvariant();
        }

        public static Locale Default
        {
            get
            {
                if (defaultLocale == null)
                {
                    var c = System.Globalization.CultureInfo.CurrentCulture;
                    var parts = c.Name.Split('-');
                    defaultLocale = new Locale(parts.Length > 0 && parts[0] != "" ? parts[0] : "en", parts.Length > 1 ? parts[1] : "");
                }
                return defaultLocale;
            }
            set { defaultLocale = value; }
        }

        public string Language => language;
        public string Country => country;

        public string DisplayLanguage
        {
            get
            {
                // Named in the default locale's language as far as .NET knows it: the native name for the default's own language, else English.
                try
                {
                    var c = System.Globalization.CultureInfo.GetCultureInfo(language);
                    var name = defaultLocale != null && defaultLocale.language == language ? c.NativeName : c.EnglishName;
                    int paren = name.IndexOf(" (");
                    return paren > 0 ? name.Substring(0, paren) : name;
                }
                catch (System.Globalization.CultureNotFoundException) { return language; }
            }
        }

        public override string ToString() => country == "" ? language : language + "_" + country;
        public override bool Equals(object obj) => obj is Locale l && l.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public abstract class TimerTask : Java.Lang.Object, Java.Lang.IRunnable
    {
        internal volatile bool cancelled;
        public abstract void Run();
        public virtual bool Cancel() { bool was = !cancelled; cancelled = true; return was; }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File dir, string name) { Path = System.IO.Path.Combine(dir.AbsolutePath, name); }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() => System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        public override string ToString() => Path;
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }
}

namespace Java.Net
{
    public class UnknownHostException : Java.IO.IOException
    {
        public UnknownHostException() { }
        public UnknownHostException(string message) : base(message) { }
    }

    public class URL : Java.Lang.Object
    {
        readonly Uri uri;
        public URL(string spec)
        {
            if (!Uri.TryCreate(spec, UriKind.Absolute, out uri)) throw new MalformedURLException(spec);
        }
        public string Protocol => uri.Scheme;
        public string Host => uri.Host;
        public int Port => uri.IsDefaultPort ? -1 : uri.Port;
        public string Path => uri.AbsolutePath;
        public string Query => uri.Query.Length > 0 ? uri.Query.Substring(1) : null;
        public string Ref => uri.Fragment.Length > 0 ? uri.Fragment.Substring(1) : null;
        public string UserInfo => uri.UserInfo.Length > 0 ? uri.UserInfo : null;
        public override string ToString() => uri.OriginalString;
    }

    public class MalformedURLException : Java.IO.IOException
    {
        public MalformedURLException(string message) : base(message) { }
    }

    public class URI : Java.Lang.Object
    {
        readonly string text;
        public URI(string scheme, string userInfo, string host, int port, string path, string query, string fragment)
        {
            var sb = new System.Text.StringBuilder();
            if (scheme != null) sb.Append(scheme).Append(':');
            if (host != null)
            {
                sb.Append("//");
                if (userInfo != null) sb.Append(userInfo).Append('@');
                sb.Append(host);
                if (port != -1) sb.Append(':').Append(port);
            }
            if (path != null) sb.Append(path);
            if (query != null) sb.Append('?').Append(query);
            if (fragment != null) sb.Append('#').Append(fragment);
            text = sb.ToString();
        }
        public URI(string str) { text = str; }
        // Quotes every non-ASCII and illegal character, as java.net.URI does.
        public string ToASCIIString()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var b in System.Text.Encoding.UTF8.GetBytes(text))
            {
                char c = (char)b;
                if (b < 0x80 && (char.IsLetterOrDigit(c) || "-._~:/?#[]@!$&'()*+,;=%".IndexOf(c) >= 0)) sb.Append(c);
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
        public override string ToString() => text;
    }
}

namespace Java.Security
{
    public class MessageDigest : Java.Lang.Object { }
}
