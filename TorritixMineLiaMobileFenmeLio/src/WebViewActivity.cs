/*
 * Shows the page at the view model's URL in an embedded web view and keeps navigation inside it:
 * Back and Home step through the web history before leaving the activity. CustomWebViewClient
 * catches links that are e-mail addresses and raises ExternalLinkHandler. The activity answers
 * either by opening a mail app, when the model asks for that, or by letting the web view load the
 * link. An optional globe action opens the current page in an outside app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	[Activity(Label = "WebViewActivity", Theme = "@style/TorriTix.Theme.Light")]			
	public class WebViewActivity : BaseActionBarActivity
	{		
		protected override int ContentViewId
		{
			get
			{
				return Resource.Layout.webview_activity_layout;
			}
		}
				
		private WebViewModel Model => CurrentViewModel as WebViewModel;

		private ExtendedWebView webView;

		private ImageView globeActionView;

		public WebViewActivity() : base()
		{
			ActionBarMenu = null;
		}
		
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			webView = FindViewById<ExtendedWebView>(Resource.Id.contentWebApagePreview);
			webView.SetWebChromeClient(new WebChromeClient());
			var client = new CustomWebViewClient();
			client.ExternalLinkHandler += OnExternalLinkClicked;
			webView.SetWebViewClient(client);
			webView.Settings.SetPluginState(WebSettings.PluginState.On);
			webView.Settings.JavaScriptEnabled = true;
			Console.WriteLine(Model.Url);
			// The request carries the app id and the current locale as extra HTTP headers.
			webView.LoadUrl(Model.Url, new Dictionary<string, string> { { "AppId", Factory.BrandedApps.App.Id }, { "Locale", Factory.ApplicationLocale.CurrentLocale } });
		}

		/// <summary>
		/// If Handled stays at its default of true, the client cancels the web view's own load.
		/// Setting it to false hands the link back to the base WebViewClient.
		/// </summary>
		void OnExternalLinkClicked (object sender, ExternalLink e)
		{
			if (Model.OpenEmailWithNativeClient) {

				Intent emailIntent = new Intent (Intent.ActionSendto, Android.Net.Uri.FromParts ("mailto", e.Url, null));
				StartActivity (Intent.CreateChooser (emailIntent, string.Empty));
			}

			else 
				e.Handled = false;
		}
		
		/// <summary>
		/// Stops and clears the page before Destroy. It also detaches the globe click handler so
		/// the image view no longer holds a reference to this activity.
		/// </summary>
		protected override void OnDestroy()
		{
			webView.StopLoading();
			webView.LoadUrl("");
			webView.Reload();
			webView.Destroy();
			if (globeActionView != null)
				globeActionView.Click -= HandleClick;
			globeActionView = null;
			base.OnDestroy();
		}

		public override void OnHomeClick()
		{
			if (webView.CanGoBack())
			{
				webView.GoBack();
			}
			else
			{
				base.OnHomeClick();
			}
		}

		public override void OnBackPressed()
		{
			if (webView.CanGoBack())
			{
				webView.GoBack();
			}
			else
			{
				base.OnBackPressed();
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.webview_menu, menu);
			var globItem = menu.FindItem(Resource.Id.itemOutside);
			globItem.SetVisible(Model.ShowsBrowseOutsideButton);
			var globeIcon = new ActionBarIcon(this, "btnGlobe");
			globeIcon.DecreaseFactor = 0.7f;
			globeActionView = new ImageView(this);
			globeActionView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			globeActionView.SetPadding(0, 0, this.ConvertToPixels(15), 0);
			globeActionView.SetImageDrawable(globeIcon);
			globItem.SetActionView(globeActionView);
			globeActionView.Click += HandleClick;
			
			return base.OnCreateOptionsMenu(menu);
		}

		/// <summary>
		/// Opens the page shown at this moment, which may differ from Model.Url after in-page
		/// navigation. If StartActivity throws, for example when no app can handle the URI, the
		/// error is logged with the URL rather than crashing.
		/// </summary>
		void HandleClick (object sender, EventArgs e)
		{
			if (webView != null)
			{
				try
				{
					var webViewURL = Android.Net.Uri.Parse(webView.Url);
					var openWebViewURL = new Intent(Intent.ActionView, webViewURL); 
					this.StartActivity(openWebViewURL);
				}
				catch (Exception ex)
				{
					var payload = new Dictionary<string, string>();
					payload.Add("URL", webView.Url);
					Factory.Loger.LogException("WebViewActivity_Link_Click", ex, true, payload);
				}
			}
		}
	}

	public class CustomWebViewClient : WebViewClient
	{		
		public CustomWebViewClient() : base()
		{
		}

		public override bool ShouldOverrideUrlLoading(WebView view, string url)
		{
			var urlToCheck = url.Contains("mailto:") ? url.Substring(url.IndexOf("mailto:") + 7) : url;
			if (urlToCheck.IsEmail() && ExternalLinkHandler != null)
			{
				var externalLink = new ExternalLink(urlToCheck, ExternalLinkType.Email);
				ExternalLinkHandler(this, externalLink);
				if (externalLink.Handled)
				{
					return true;
				}
			}

			return base.ShouldOverrideUrlLoading(view, url);
		}

		public event EventHandler<ExternalLink> ExternalLinkHandler;
	}

	public class ExternalLink : EventArgs
	{
		public ExternalLink(string url, ExternalLinkType linkType)
		{
			Url = url;
			LinkType = linkType;
		}

		public string Url { get; set; }

		public ExternalLinkType LinkType { get; set; }

		/// <summary>
		/// Defaults to true, so a handler must set it to false before the web view will load the
		/// link.
		/// </summary>
		private bool handled = true;

		public bool Handled
		{
			get
			{
				return handled;
			}
			set
			{
				handled = value;
			}
		}
	}
}
