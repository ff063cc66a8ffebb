/*
 * WebView hooks and event-argument types used by TextViewPageFragment. TextViewClient turns load
 * errors, finished loads and link clicks into delegate callbacks. Errors go to the action set by
 * OnError, finished pages other than about:blank go to PageLoadFinished, and every link navigation
 * is handed to UrlClick and stopped.
 */
using System;

using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Widget;

using Console = System.Console;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class WepPageErrorArgs : EventArgs
	{
		public string ErrorCode { get; set; }

		public WepPageErrorArgs(string errorCode)
		{
			ErrorCode = errorCode;
		}
	}

	public class TextViewClient : WebViewClient
	{
		Action<WepPageErrorArgs> webPageLoadErrorAction;

		const string blanUrl = "about:blank";

		public Action<PageLoadFinishedEventArgs> PageLoadFinished;

		public Action<UrlClickEventArgs> UrlClick;

		/// <summary>
		/// Calls the OnError action without a null check, so OnError must be set before any page
		/// loads.
		/// </summary>
		public override void OnReceivedError(WebView view, ClientError errorCode,
			string description, string failingUrl)
		{
			webPageLoadErrorAction(new WepPageErrorArgs(errorCode.ToString()));
		}

		public TextViewClient OnError(Action<WepPageErrorArgs> errorAction)
		{
			webPageLoadErrorAction = errorAction;
			return this;
		}

		/// <summary>
		/// Filtering about:blank keeps the error-recovery blank page from being styled as real
		/// content.
		/// </summary>
		public override void OnPageFinished(WebView view, string url)
		{
			if (PageLoadFinished != null && url != blanUrl)
				PageLoadFinished(new PageLoadFinishedEventArgs(url));
			else
				base.OnPageFinished(view, url);
		}

		/// <summary>
		/// Always returns true, so the web view never follows links itself; navigation is left to
		/// UrlClick.
		/// </summary>
		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			if (UrlClick != null)
				UrlClick(new UrlClickEventArgs(url));

			return true;
		}
	}

	public class TextViewChromeClient : WebChromeClient
	{
		public TextViewChromeClient ()
		{
		}
	}


	public class PageLoadFinishedEventArgs : EventArgs
	{
		public string Url { get; set; }

		public PageLoadFinishedEventArgs(string url)
		{
			Url = url;
		}
	}

	public class UrlClickEventArgs : EventArgs
	{
		public string Url { get; set; }

		public UrlClickEventArgs(string url)
		{
			Url = url;
		}
	}
}
