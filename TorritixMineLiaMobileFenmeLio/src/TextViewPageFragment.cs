/*
 * Shows one page of article text in a WebView and restyles it from shared view settings. The
 * fragment keeps its own clone of the page model and loads model.Url behind a loading overlay.
 * When TextViewClient reports the page finished, it injects a top-div script, the zoom script and
 * the colour theme. After a short delay it swaps the overlay for the web view. While resumed it
 * listens to the settings' PropertyChanged so later zoom or theme changes are reapplied. Link
 * clicks open externally through an ACTION_VIEW intent, load errors blank the page and go to the
 * OnError callback, and short taps go to the OnTapEvent callback.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.ViewModels;

using Net = Android.Net;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class TextViewPageFragment : Fragment, View.IOnTouchListener, View.IOnLongClickListener
	{
		Action<WepPageErrorArgs> webPageLoadErrorAction;
		Action<EventArgs>        onTapAction;
		TextViewClient           textViewClient;
		TextViewPageModel        model;
		View                     loadingView;
		ExtendedWebView          webView;

		float lastX;
		float lastY;

		/// <summary>
		/// Stores a clone, so later changes to the caller's object do not alter this fragment's
		/// model.
		/// </summary>
		public void SetModel(TextViewPageModel model)
		{
			this.model = model.Clone();
		}

		/// <summary>
		/// Reapplies only the setting named by the event; changes to other properties are ignored.
		/// </summary>
		void SettingsDataChange(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			if (args.PropertyName == "ZoomLevel")
				SetZoomLevel(false);

			if (args.PropertyName == "ColorTheme")
				SetColorTheme(false);
		}

		/// <summary>
		/// The initial load applies ZoomLevel, while later changes apply ZoomFactor. Nothing is
		/// loaded when the script builder returns an empty string.
		/// </summary>
		void SetZoomLevel(bool isInitialLoad = false)
		{
			if (webView != null)
			{
				string js = Constants.GetWebViewZoomInScript(isInitialLoad ? model.ViewSettings.ZoomLevel : model.ViewSettings.ZoomFactor);
				if (!string.IsNullOrEmpty(js))
					webView.LoadUrl(js);
			}
		}

		/// <summary>
		/// Injects the theme's style script as a javascript: URL. On the initial load it also waits
		/// 300 ms, fades the overlay over 1000 ms and then reveals the web view, which
		/// initWebViewSettings hid.
		/// </summary>
		void SetColorTheme(bool isInitialLoad = false)
		{
			if (webView != null && model.ViewSettings.ColorTheme != null)
			{
				string js = string.Format("javascript:{0}", model.ViewSettings.ColorTheme.GetStyleJS());
				webView.LoadUrl(js);
			}

			if (isInitialLoad)
				webView.PostDelayed(() =>
				{
					var animation = new Android.Views.Animations.AlphaAnimation(1.0f, 0.0f) { Duration = 1000 };
					loadingView.StartAnimation(animation);
					loadingView.Visibility = ViewStates.Gone;
					webView.Visibility = ViewStates.Visible;
				}, 300);
		}

		/// <summary>
		/// Retained across configuration changes. The client callbacks are wired once here and
		/// refer to the current webView field.
		/// </summary>
		public TextViewPageFragment()
		{
			RetainInstance = true;
			textViewClient = new TextViewClient()
				.OnError((WepPageErrorArgs p) =>
				{
					// Loads about:blank before reporting the error. TextViewClient skips
					// PageLoadFinished for about:blank, so the blank page does not trigger
					// styling.
					if (webPageLoadErrorAction != null)
					{
						webView.LoadUrl("about:blank");
						webPageLoadErrorAction(p);
					}
				});

			// Runs after each real page load: injects the top-div script with 40, then zoom and
			// theme with the initial flag set.
			textViewClient.PageLoadFinished = (PageLoadFinishedEventArgs p) =>
			{
				string js = Constants.GetTopDivJS(40);
				if (webView != null)
					webView.LoadUrl(js);

				SetZoomLevel(true);
				SetColorTheme(true);
			};

			textViewClient.UrlClick = (UrlClickEventArgs p) =>
			{
				Net.Uri url = Net.Uri.Parse(p.Url);
				Intent intent = new Intent(Intent.ActionView, url);
				StartActivity(intent);
			};
		}

		/// <summary>
		/// Pairs with OnResume so the settings object holds no handler while the fragment is
		/// paused.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			model.ViewSettings.PropertyChanged -= SettingsDataChange;
		}

		public override void OnResume()
		{
			base.OnResume();
			model.ViewSettings.PropertyChanged += SettingsDataChange;
		}

		/// <summary>
		/// Converts dp to pixels with rounding. Example: 7 at density 1.5 gives 10.5 + 0.5 = 11.
		/// </summary>
		public int ConvertInPixels(int value)
		{
			var density = Resources.DisplayMetrics.Density;
			return (int)(value * density + 0.5f);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.TextViewPageFragment, container, false);
			webView = (ExtendedWebView)view.FindViewById(Resource.Id.webView);
			loadingView = view.FindViewById<View>(Resource.Id.loading);

			// The overlay takes the theme background so the page appears to load on the final
			// colour.
			loadingView.Visibility = ViewStates.Visible;
			if (model.ViewSettings.ColorTheme != null)
				loadingView.SetBackgroundColor(Color.ParseColor(model.ViewSettings.ColorTheme.BackgroundColor));

			initWebViewSettings();
			webView.SetWebViewClient(textViewClient);
			webView.SetWebChromeClient(new TextViewChromeClient());
			webView.LoadUrl(model.Url);

			return view;
		}

		private void initWebViewSettings()
		{
			webView.Settings.SetSupportZoom(false);
			webView.Settings.BuiltInZoomControls = false;
			webView.Settings.DisplayZoomControls = false;
			webView.Settings.UseWideViewPort = false;
			webView.Settings.JavaScriptEnabled = true;

			webView.SetOnTouchListener(this);
			webView.SetOnLongClickListener(this);
			webView.LongClickable = false;

			webView.Visibility = ViewStates.Invisible;
		}

		public TextViewPageFragment OnError(Action<WepPageErrorArgs> errorAction)
		{
			webPageLoadErrorAction = errorAction;
			return this;
		}

		public TextViewPageFragment OnTapEvent(Action<EventArgs> tapAction)
		{
			onTapAction = tapAction;
			return this;
		}

		/// <summary>
		/// Treats a release within 10 px of the press on both axes as a tap. Returns false so the
		/// web view still receives the touch for scrolling.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{

			if (e.ActionMasked == MotionEventActions.Down)
			{
				lastX = e.GetX();
				lastY = e.GetY();
			}

			if (e.ActionMasked == MotionEventActions.Up)
			{
				Console.WriteLine(string.Format("{0}:{1}; {2}:{3}", lastX, lastY, e.GetX(), e.GetY()));

				float dx = Math.Abs(e.GetX() - lastX);
				float dy = Math.Abs(e.GetY() - lastY);

				if (dx >= 0 && dx < 10f && dy >= 0 && dy < 10f)
				{
					if (onTapAction != null)
						onTapAction.Invoke(new EventArgs());
				}
			}

			return false;
		}

		/// <summary>
		/// Returning true consumes the long click, so the web view's own long-press handling does
		/// not run.
		/// </summary>
		public bool OnLongClick(View v)
		{
			return true;
		}
	}
}
