/*
 * Supplies one fragment per article to the ViewPager; each fragment renders the article in a web
 * view and then injects scripts for top spacing, zoom, color theme, image sizing and, for slider
 * markup, a jQuery slick carousel. InstantiateItem sets the shared model's Article to the article
 * at that position and gives the fragment a clone taken at that moment. It also re-attaches the
 * error and tap forwarders, including for fragments the pager restored. A fragment loads the
 * article URL when its view is created and covers itself with a loading view until the
 * finished-page scripts have run. Settings changes made while the fragment is resumed run the zoom
 * or theme scripts again.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Webkit;
using Android.Widget;
using Java.Lang;
using Java.Net;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Domain.Themes;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.ViewModels.Shared;
using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// The ArticleViewPageFragment instances hold the error and tap callbacks that this adapter
    /// raises as events.
    /// </summary>
    public class ArticleViewPageAdapter : FragmentStatePagerAdapter {

        public ArticleViewPageModel model;

        public event EventHandler<WepPageErrorArgs> WebPageError;
        public event EventHandler<EventArgs> OnTapEvent;

        public ArticleViewPageAdapter(BaseFragmentActivity context, ArticleViewPageModel model) : base(context.SupportFragmentManager)
        {
            this.model = model;
        }

        /// <summary>
        /// FragmentStatePagerAdapter calls this only when it has no fragment for the position.
        /// </summary>
        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return (ArticleViewPageFragment)CreateItem(position);
        }

        /// <summary>
        /// Calls the base method, which returns an existing fragment or creates one through
        /// GetItem, then gives the fragment its model and callbacks. This runs before the
        /// fragment's view is created, and OnCreateView reads the model.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            Java.Lang.Object item = base.InstantiateItem(container, position);

            if (item is ArticleViewPageFragment)
            {
                ArticleViewPageFragment fragment = (ArticleViewPageFragment)item;

                // Must precede SetModel: the clone taken there captures this article.
                model.Article = model.ArticlesForIssue[position];
                fragment.SetModel(model);
            
                fragment.OnError(p => { WebPageError(this, p); });

                fragment.OnTapEvent(p => { OnTapEvent(this, p); });   

            }

            return item;
        }

        public override int Count
        {
            get
            {
                return model.ArticlesForIssue.Count;
            }
        }

        /// <summary>
        /// Chains the same error and tap forwarders that InstantiateItem sets again later.
        /// </summary>
        private Java.Lang.Object CreateItem(int position)
        {
            return new ArticleViewPageFragment()
            .OnError(p => WebPageError(this, p))
                .OnTapEvent(p => OnTapEvent(this, p));
        } 

	}

    class JavaScriptResult : Java.Lang.Object, IValueCallback
    {
        public void OnReceiveValue(Java.Lang.Object result)
        {
            Java.Lang.String s = (Java.Lang.String)result;
        }
    }

    public class ArticleViewPageFragment : Android.Support.V4.App.Fragment, View.IOnTouchListener, View.IOnLongClickListener
    {

        Action<WepPageErrorArgs> webPageLoadErrorAction;

        Action<EventArgs> onTapAction;
        

        /// <summary>
        /// Built in the constructor, so its handlers exist before the web view is created.
        /// </summary>
        TextViewClient textViewClient;

        private ArticleViewPageModel model;

        /// <summary>
        /// Fetched in OnCreateView and only searched for "slick" to decide whether to inject the
        /// carousel scripts.
        /// </summary>
        public string ArticleContent = "";

        private View loadingView;
        ExtendedWebView webView;

        /// <summary>
        /// Finger position at touch-down, compared at touch-up to tell a tap from a scroll.
        /// </summary>
        float lastX;
        float lastY;
        public string getEncodedURL(string urlStr)
        {
            URL url = new URL(urlStr);
            urlStr = new URI(url.Protocol, url.UserInfo, url.Host, url.Port, url.Path, url.Query, url.Ref).ToASCIIString();
            return urlStr;
        }


        /// <summary>
        /// Keeps a clone instead of the shared instance, whose Article is reassigned for each
        /// position the pager instantiates.
        /// </summary>
        public void SetModel(ArticleViewPageModel model)
        {
            this.model = model.Clone() as ArticleViewPageModel;
        }

        /// <summary>
        /// Zoom changes run the zoom script with ZoomFactor; theme changes inject the theme script
        /// and body colors again.
        /// </summary>
        private void SettingsDataChange(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "ZoomLevel")
            {
                SetZoomLevel();

            }
            if (args.PropertyName == "ColorTheme")
            {
                SetColorTheme();

            }
        }


        /// <summary>
        /// On the first load the script uses the absolute ZoomLevel; later changes use ZoomFactor.
        /// An empty or null script is skipped.
        /// </summary>
        private void SetZoomLevel(bool isInitialLoad = false)
        {
            if (webView != null)
            {
                string js = Domain.Constants.GetWebViewZoomInScript(isInitialLoad ? model.ViewSettings.ZoomLevel : model.ViewSettings.ZoomFactor);
                if (!string.IsNullOrEmpty(js))
                {
                    webView.LoadUrl(js);
                }
            }
        }

        /// <summary>
        /// Runs the theme's style script as a javascript: URL, then injects a body rule with the
        /// theme's background color and menu text color. On the first load, after 300 ms the
        /// loading cover fades out over 1000 ms and the web view is shown.
        /// </summary>
        private void SetColorTheme(bool isInitialLoad = false)
        {
            if (webView != null && model.ViewSettings.ColorTheme != null)
            {
                string fileName = string.Format("javascript:{0}", model.ViewSettings.ColorTheme.GetStyleJS());

                webView.LoadUrl(fileName);

                webView.EvaluateJavascript(WebViewUtils.GetCssAsJs("body { max-width: 100%; width: auto; background-color:" + model.ViewSettings.ColorTheme.BackgroundColor + "; color:" + model.ViewSettings.ColorTheme.SettingsMenuTextColor + ";}"), null);

            }
            if (isInitialLoad)
            {
                webView.PostDelayed(action: () =>
                {

                    AlphaAnimation fadeOut = new AlphaAnimation(1.0f, 0);
                    fadeOut.Duration = 1000;
                    loadingView.StartAnimation(fadeOut);
                    loadingView.Visibility = ViewStates.Gone;
                    webView.Visibility = ViewStates.Visible;
                }, delayMillis: 300);
            }
        }

        


        /// <summary>
        /// RetainInstance keeps this instance across configuration changes. The error handler
        /// blanks the page and forwards the error only when a callback is set. When the page
        /// finishes, the top spacing script (40) and the image and carousel scripts run, then zoom
        /// and theme with the first-load flag, which reveals the page. Tapped links open in an
        /// external viewer through ACTION_VIEW.
        /// </summary>
        public ArticleViewPageFragment()
        {
            RetainInstance = true;

            textViewClient = new TextViewClient().OnError(p =>
            {
                if (webPageLoadErrorAction != null)
                {
                    webView.LoadUrl("about:blank");
                    webPageLoadErrorAction.Invoke(p);
                }
            });
            textViewClient.PageLoadFinished = (p => {
                string topDivJs = Domain.Constants.GetTopDivJS(40);
                if (webView != null)
                {
                    webView.LoadUrl(topDivJs);
                    LoadJavaScript();
                }
                SetZoomLevel(true);

                SetColorTheme(true);
            });

            textViewClient.UrlClick = p => {
                Android.Net.Uri uri = Android.Net.Uri.Parse(p.Url);
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
        }


        public override void OnPause()
        {
            base.OnPause();
            // OnPause and OnResume keep the settings subscription active only while the fragment
            // is resumed.
            model.ViewSettings.PropertyChanged -= SettingsDataChange;
        }

        public override void OnResume()
        {
     
            base.OnResume();
            model.ViewSettings.PropertyChanged += SettingsDataChange;
        }

        /// <summary>
        /// Converts dp to pixels, adding 0.5 before truncating so positive values round to nearest:
        /// 10 dp at density 2.625 gives 26.25 + 0.5 = 26.75, so 26.
        /// </summary>
        public int ConvertInPixels(int value)
        {
            float density = Resources.DisplayMetrics.Density;
            int result = (int)((value * density) + 0.5f);
            return result;
        }

        /// <summary>
        /// The page starts behind the loading cover, painted in the theme background, while
        /// initWebViewSettings makes the web view invisible. The content is fetched for the slick
        /// check, and the web view loads ArticleUrl itself.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_textview, container, false);


            webView = (ExtendedWebView)view.FindViewById(Resource.Id.reader_web_view);
            loadingView = view.FindViewById<View>(Resource.Id.loading_view);

            loadingView.Visibility = ViewStates.Visible;

            if (model.ViewSettings.ColorTheme != null)
            {
                loadingView.SetBackgroundColor(Color.ParseColor(model.ViewSettings.ColorTheme.BackgroundColor));
            }
            ArticleContent = model.GetArticleContent(model.ArticleUrl);

            initWebViewSettings();

            webView.SetWebViewClient(textViewClient);
            webView.SetWebChromeClient(new TextViewChromeClient());
            webView.LoadUrl(model.ArticleUrl);
            
            return view;
        }

        /// <summary>
        /// Caps image size with injected CSS. If the content contains "slick" anywhere, the jQuery
        /// and slick assets are injected, the carousel is initialised and override CSS is added.
        /// jQuery must run first because the slick script registers itself as a jQuery plugin.
        /// </summary>
        void LoadJavaScript ()
        {
            string css = "img { max-width: 100% !important; max-height:100% !important }";

            string jsImg = WebViewUtils.GetCssAsJs(css);
            webView.EvaluateJavascript(jsImg, null);



            if ( ArticleContent.Contains("slick") )
            {
                string jqueryJs = GetJs("jquery.js");
                string slickJs = GetJs("slick.min.js");
                string slickCSS = GetJs("slick.css");
                string slickTheme = GetJs("slick-theme.css");

                string introslideCss = ".slick img { max-width: 100% !important; width: auto !important; } " +
                    ".slick-track { display: flex !impotant; } " +
                    ".slick.slick-initialized.slick-slider,.slick-slide { height: auto !important; } " +
                    ".slick-slider { padding: 15px !important; width: 90% !important; } " +
                    ".slick-prev:before { margin-left: 20px !important; } " +
                    ".slick-next:before { margin-right: 20px !important; } " +
                    ".slick-prev:before, .slick-next:before { color: #666666 !important; } " +
                    ".slick-prev, .slick-next { width: 35px !important }";


                webView.EvaluateJavascript(jqueryJs, null);             // jquery
                webView.EvaluateJavascript(slickJs, null);              // slick js
                webView.EvaluateJavascript(WebViewUtils.GetCssAsJs(slickCSS), null);     // slick css
                webView.EvaluateJavascript(WebViewUtils.GetCssAsJs(slickTheme), null);   // slick theme
                


                // Initialises every .slick element as a looping carousel with a fade transition.
                string jS = "$('.slick').slick ({infinite: true, fade: true, cssEase: 'ease'})";
                webView.EvaluateJavascript(jS, null);                   // initialise
                webView.EvaluateJavascript(WebViewUtils.GetCssAsJs(introslideCss), null);     // slick css
            }
        }

        /// <summary>
        /// Reads an asset file as text through the application context; used for both the script
        /// and the CSS assets.
        /// </summary>
        private string GetJs(string scriptName)
        {

            return WebViewUtils.ReaderFileText(Android.App.Application.Context.Assets.Open(scriptName));
        }

        /// <summary>
        /// Zoom is disabled because text size is driven by the injected zoom script, and JavaScript
        /// is enabled because all styling is injected as script. The view starts invisible until
        /// the first-load theme step reveals it.
        /// </summary>
        private void initWebViewSettings()
        {
            webView.Settings.SetSupportZoom(false);
            webView.Settings.BuiltInZoomControls = false;
            webView.Settings.DisplayZoomControls = false;
            webView.Settings.UseWideViewPort = false;
            webView.Settings.JavaScriptEnabled = true;

            webView.SetOnTouchListener(this);

            // Long presses are consumed by OnLongClick and long clicking is turned off.
            webView.SetOnLongClickListener(this);
            webView.LongClickable = false;

            webView.Visibility = ViewStates.Invisible;

            
        }

        /// <summary>
        /// OnError and OnTapEvent replace any earlier callback and return this fragment for
        /// chaining.
        /// </summary>
        public ArticleViewPageFragment OnError(Action<WepPageErrorArgs> errorAction)
        {
            webPageLoadErrorAction = errorAction;
            return this;
        }

        public ArticleViewPageFragment OnTapEvent(Action<EventArgs> tapAction)
        {
            onTapAction = tapAction;
            return this;
        }

        /// <summary>
        /// A tap is a down followed by an up that moves less than 10 px on both axes. Example: down
        /// (100,200) and up (105,207) give dx 5 and dy 7, a tap; an up at (112,200) gives dx 12,
        /// not a tap. Returning false lets the web view still scroll and follow links.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Down)
            {
                lastX = e.GetX();
                lastY = e.GetY();
                
            } else if (e.ActionMasked == MotionEventActions.Up)
            {
                Console.WriteLine(string.Format("{0}:{1}; {2}:{3}", lastX, lastY, e.GetX(), e.GetY()));
                float dx = System.Math.Abs(e.GetX() - lastX);
                float dy = System.Math.Abs(e.GetY() - lastY);

                if (dx >= 0 && dx < 10 && dy >= 0 && dy < 10 && onTapAction != null ) {
                    onTapAction(new System.EventArgs());
                }
            }
            return false;
        }

        /// <summary>
        /// Returning true consumes the long press.
        /// </summary>
        public bool OnLongClick(View v)
        {
            return true;
        }
    }
}
