/*
 * Provides a web view client that hands load errors, finished pages and link taps to callbacks set
 * by its owner, plus an event-args type that carries a URL. Link taps never load inside the web
 * view, because ShouldOverrideUrlLoading always claims them. OnError returns the client so setup
 * calls can be chained.
 */
using System;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Torritix.MineLia.Mobile.ViewModels;
using Java.Util;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Domain.Themes;

using Torritix.MineLia.Mobile.ViewModels.Shared;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ArticlePageFinishedEvtArgs : EventArgs
    {
        public string Url { get; set; }
        public ArticlePageFinishedEvtArgs(string url)
        {
            Url = url;
        }
    }

    public class ArticleViewClient : WebViewClient {

        Action<WepPageErrorArgs> webPageLoadErrorAction;
        public Action<PageLoadFinishedEventArgs> PageLoadFinished;

        public Action<UrlClickEventArgs> UrlClick;

        /// <summary>
        /// A finished load of this blank page is not reported, so showing a blank page after an
        /// error does not trigger the finished handling.
        /// </summary>
        private const string blanUrl = "about:blank";

        /// <summary>
        /// Forwards only the error code, turned into text, to the registered callback; without one
        /// the error is dropped.
        /// </summary>
        public override void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {     
            webPageLoadErrorAction?.Invoke(new WepPageErrorArgs(errorCode.ToString()));
        }

        public ArticleViewClient OnError(Action<WepPageErrorArgs> errorAction)
        {
            webPageLoadErrorAction = errorAction;
            return this;
        }

        /// <summary>
        /// When the callback is called, base OnPageFinished is skipped; it runs only when there is
        /// no callback or the page is about:blank.
        /// </summary>
        public override void OnPageFinished(WebView view, string url)
        {
            if (PageLoadFinished != null && url != blanUrl)
                PageLoadFinished(new PageLoadFinishedEventArgs(url));
            else
            {
                base.OnPageFinished(view,url);
            }
        }

        /// <summary>
        /// Returns true even when no UrlClick is set, so link taps then do nothing.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {

            if (UrlClick != null)
            {
                UrlClick(new UrlClickEventArgs(url));
            }

            return true;
        }

    }

}
