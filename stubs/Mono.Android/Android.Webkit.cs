// Stand-in for Android (Mono.Android): Android.Webkit. The WebView keeps the URL or HTML it was given and its history; no page is rendered.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public enum ClientError { Unknown = -1, HostLookup = -2, UnsupportedAuthScheme = -3, Authentication = -4, ProxyAuthentication = -5, Connect = -6, Io = -7, Timeout = -8, RedirectLoop = -9, UnsupportedScheme = -10, FailedSslHandshake = -11, BadUrl = -12, File = -13, FileNotFound = -14, TooManyRequests = -15 }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebSettings : Java.Lang.Object
    {
        public sealed class PluginState : Java.Lang.Object
        {
            PluginState() { }
            public static PluginState On { get; } = new PluginState();
            public static PluginState Off { get; } = new PluginState();
        }
        public bool JavaScriptEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; } = true;
        public bool LoadWithOverviewMode { get; set; }
        public bool LoadsImagesAutomatically { get; set; } = true;
        public bool UseWideViewPort { get; set; }
        public PluginState CurrentPluginState { get; private set; } = PluginState.Off;
        public bool SupportZoom { get; private set; } = true;
        public void SetPluginState(PluginState state) { CurrentPluginState = state; }
        public void SetSupportZoom(bool support) { SupportZoom = support; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl) { }
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
    }

    public static class URLUtil
    {
        public static bool IsValidUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            var u = url.ToLowerInvariant();
            return u.StartsWith("http://") || u.StartsWith("https://") || u.StartsWith("file://") || u.StartsWith("about:") || u.StartsWith("data:") || u.StartsWith("content:") || u.StartsWith("javascript:") || u.StartsWith("assets://");
        }
    }

    public class WebView : ViewGroup
    {
        readonly List<string> history = new List<string>();
        int index = -1;
        WebViewClient client;
        WebChromeClient chrome;
        readonly Dictionary<string, Java.Lang.Object> jsInterfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs, defStyleAttr) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => index >= 0 ? history[index] : null;
        // HTML given by LoadData/LoadDataWithBaseURL (null after LoadUrl).
        public string Data { get; private set; }
        public string MimeType { get; private set; }
        public string Title { get; private set; }
        public int Progress { get; private set; }
        public bool IsDestroyed { get; private set; }
        public IList<string> EvaluatedScripts { get; } = new List<string>();
        public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => jsInterfaces;
        public WebViewClient WebViewClient => client;

        public void SetWebViewClient(WebViewClient client) { this.client = client; }
        public void SetWebChromeClient(WebChromeClient client) { chrome = client; }
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) { jsInterfaces[interfaceName] = obj; }
        public void RemoveJavascriptInterface(string interfaceName) { jsInterfaces.Remove(interfaceName); }

        void Navigate(string url, string data, string mimeType, IDictionary<string, string> headers = null)
        {
            RequestHeaders = headers == null ? null : new Dictionary<string, string>(headers);
            if (IsDestroyed) return;
            // A javascript: URL runs in the page shown, as on a device: no navigation and no page events.
            if (url != null && url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) { EvaluatedScripts.Add(url.Substring(11)); return; }
            if (index < history.Count - 1) history.RemoveRange(index + 1, history.Count - index - 1);
            history.Add(url);
            index = history.Count - 1;
            Data = data;
            MimeType = mimeType;
            Load(url);
        }

        // Page events arrive on the UI thread after the call, as on a device.
        void Load(string url)
        {
            Progress = 0;
            Host.PostOnUi(() =>
            {
                if (IsDestroyed) return;
                client?.OnPageStarted(this, url, null);
                Progress = 100;
                // Progress jumps straight to 100 in one report, while a device usually reports
                // several steps while the page loads.
                chrome?.OnProgressChanged(this, 100);
                client?.OnPageFinished(this, url);
                Host.NotifyChanged();
            });
        }

        public virtual void LoadUrl(string url) => Navigate(url, null, null);
        public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => Navigate(url, null, null, additionalHttpHeaders);
        // Extra HTTP headers of the last LoadUrl that had them (null after any other load or a history move).
        public IDictionary<string, string> RequestHeaders { get; private set; }
        /// <summary>
        /// The encoding argument is ignored, so a "base64" payload stays encoded, unlike a device,
        /// which decodes it.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding) => Navigate("data:" + (mimeType ?? "text/html") + "," , data, mimeType);
        /// <summary>
        /// historyUrl and encoding are ignored here; a device uses historyUrl as the history entry.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Navigate(baseUrl ?? "about:blank", data, mimeType);

        // A link tapped in the page: the client may take it over; otherwise the view follows it.
        public void FollowLink(string url)
        {
            if (client != null && client.ShouldOverrideUrlLoading(this, url)) return;
            Navigate(url, null, null);
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            EvaluatedScripts.Add(script);
            // EvaluateJavascript never runs the script here: the callback always gets the string
            // "null", while a device passes the script's result encoded as JSON.
            if (resultCallback != null) Host.PostOnUi(() => resultCallback.OnReceiveValue(new Java.Lang.String("null")));
        }

        public bool CanGoBack() => index > 0;
        public bool CanGoForward() => index < history.Count - 1;
        public void GoBack() { if (CanGoBack()) { index--; RequestHeaders = null; Load(Url); } }
        public void GoForward() { if (CanGoForward()) { index++; RequestHeaders = null; Load(Url); } }
        public void Reload() { if (Url != null) Load(Url); }
        /// <summary>
        /// Does nothing, while a device stops the load that is under way.
        /// </summary>
        public void StopLoading() { }
        public void ClearCache(bool includeDiskFiles) { }
        /// <summary>
        /// OnPause and OnResume do nothing here, while a device pauses and resumes the view's work,
        /// such as animations.
        /// </summary>
        public void OnPause() { }
        public void OnResume() { }
        /// <summary>
        /// Only sets a flag, so later loads are skipped; a device frees the view, and using it
        /// afterwards is an error.
        /// </summary>
        public void Destroy() { IsDestroyed = true; }
    }
}
