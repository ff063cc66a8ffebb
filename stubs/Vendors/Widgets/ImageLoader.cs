// Stand-in for MonoDroid.Dialog's ImageLoader (Android.Dialog.ImageLoader), an image cache that loads pictures
// by URI. A cached picture, or a local file, is answered at once; a web picture is downloaded in the background
// (answer null), and then the caller's IImageUpdated.UpdatedImage(Uri) is called. The app carries its own copy of
// IImageUpdated (Android.Dialog in the app), which this assembly cannot name, so the callback is any object and
// its UpdatedImage(System.Uri) is found by that interface's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Android.Graphics.Drawables;

namespace Android.Dialog
{
    public static class ImageLoader
    {
        static readonly object gate = new object();
        static readonly Dictionary<Uri, Drawable> cache = new Dictionary<Uri, Drawable>();
        static readonly Dictionary<Uri, List<object>> pending = new Dictionary<Uri, List<object>>();
        static readonly HttpClient http = new HttpClient();

        /// <summary>
        /// The picture at uri when it is cached or a local file; otherwise null, and notify (an IImageUpdated,
        /// or null) is told once a web picture has arrived.
        /// </summary>
        public static Drawable DefaultRequestImage(Uri uri, object notify)
        {
            if (uri == null) return null;
            lock (gate) {
                Drawable d;
                if (cache.TryGetValue(uri, out d)) return d;
            }
            if (uri.IsFile) {
                var path = uri.LocalPath;
                if (!File.Exists(path)) return null;
                var drawable = Drawable.CreateFromPath(path);
                if (drawable != null)
                    lock (gate) cache[uri] = drawable;
                return drawable;
            }
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return null;

            lock (gate) {
                List<object> waiting;
                if (pending.TryGetValue(uri, out waiting)) {
                    if (notify != null) waiting.Add(notify);
                    return null;
                }
                pending[uri] = notify == null ? new List<object>() : new List<object> { notify };
            }
            Task.Run(() => Download(uri));
            return null;
        }

        static async Task Download(Uri uri)
        {
            Drawable drawable = null;
            try {
                var bytes = await http.GetByteArrayAsync(uri).ConfigureAwait(false);
                // Downloaded pictures are kept in the app's cache folder.
                var downloadDir = Path.Combine(Android.App.Application.Context.CacheDir.AbsolutePath, "images");
                Directory.CreateDirectory(downloadDir);
                var file = Path.Combine(downloadDir, ((uint)uri.AbsoluteUri.GetHashCode()).ToString("x8") + Path.GetExtension(uri.AbsolutePath));
                File.WriteAllBytes(file, bytes);
                drawable = Drawable.CreateFromPath(file);
            } catch (Exception) {
                drawable = null;
            }
            List<object> waiting;
            lock (gate) {
                pending.TryGetValue(uri, out waiting);
                pending.Remove(uri);
                if (drawable != null) cache[uri] = drawable;
            }
            if (drawable == null || waiting == null) return;
            foreach (var w in waiting) Notify(w, uri);
        }

        static void Notify(object target, Uri uri)
        {
            var iface = target.GetType().GetInterfaces().FirstOrDefault(i => i.Name == "IImageUpdated");
            var method = iface == null ? null : iface.GetMethod("UpdatedImage", new[] { typeof(Uri) });
            if (method == null) return;
            try {
                method.Invoke(target, new object[] { uri });
            } catch (TargetInvocationException) {
            }
        }

        /// <summary>Drops every cached picture.</summary>
        public static void Purge()
        {
            lock (gate) cache.Clear();
        }
    }
}
