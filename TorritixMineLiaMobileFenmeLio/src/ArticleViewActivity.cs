/*
 * Shows an issue's articles one per swipe page, with a top bar that toggles, a settings popup for
 * text size and color theme, and a media player for articles that have a media URL. OnCreate reads
 * the issue id and print page from the intent, awaits the article list from the view model, builds
 * the page adapter and selects the article holding the requested page. Each page selection updates
 * the title label, records that article's first print page and resets the player to the new
 * article's media. The activity acts as the controller's player control and forwards those calls
 * to the MediaPlayer. The back key and the PDF button both close the reader, returning the current
 * page in the "page" extra.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.ViewModels.Shared;
using Android.Views.Accessibility;
using Android.Util;
using Java.Net;
using Android.Webkit;
using Org.Json;
using Android.Provider;
using System;
using Android.Text;
using Android.Media;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Activity(Label = "TextViewActivity", Theme = "@style/TorriTix.Theme.Light.Player")]
    public class ArticleViewActivity : BaseFragmentActivity, ISurfaceHolderCallback, MediaController.IMediaPlayerControl
    {
        /// <summary>
        /// Holds the dialog opened by ShowDialog until its OK button clears it.
        /// </summary>
        Dialog currentOpenDialog = null;
        private RelativeLayout toolbar;
        
        ViewPager viewPager;
        ArticleViewPageAdapter adapter;
        private LinearLayout llTopMenu;
        private TextView tvPageNumber;
        /// <summary>
        /// The adapter receives this same instance, so both work on one article list.
        /// </summary>
        private ArticleViewPageModel model;
        private PaintCodeButton btnPdfView;
        protected MediaPlayer player;
        private SurfaceView mPreview;
        private ISurfaceHolder mHolder;
        MusicMediaController mController;
        /// <summary>
        /// Reads the system accessibility flag; if the settings lookup throws, the value stays 0
        /// and counts as disabled.
        /// </summary>
        private bool IsAccessibilityEnabled
        {
            get
            {
                int a11yEnabled = 0;
                try {
                    a11yEnabled = global::Android.Provider.Settings.Secure.GetInt(this.ContentResolver, Android.Provider.Settings.Secure.AccessibilityEnabled);
                } catch {
                }
                return a11yEnabled != 0;
            }
        }
        /// <summary>
        /// The article list is awaited before the adapter is built, because the adapter's Count and
        /// the position search both read ArticlesForIssue.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LayoutArticleView);

            toolbar = FindViewById<RelativeLayout>(Resource.Id.topBar);
            tvPageNumber = FindViewById<TextView>(Resource.Id.lblPageNumber);
            mPreview = FindViewById<SurfaceView>(Resource.Id.player_view);

            viewPager = FindViewById<ViewPager>(Resource.Id.vpReaderPages);

            btnPdfView = (PaintCodeButton)FindViewById(Resource.Id.btnPdfView);

            // Bundle.GetInt yields 0 for a missing key, so a missing page number becomes page 0.
            int issueId = Intent.Extras.GetInt("IssueId");
            int currentPage = Intent.Extras.GetInt("CurrentPage");
            Issue currentIssue = Factory.Issues.ById(issueId);
            model = new ArticleViewPageModel(Factory, currentIssue, currentPage);

                // Subscribed before loading, so theme changes from the settings popup restyle the
                // top bar and menu through OnThemeChanged.
                model.ViewSettings.PropertyChanged += OnThemeChanged;

            await model.GetArticlesForIssue(currentIssue);
            model.FirePageChangeEvent();


            // Must run before ToolbarToggle and ApplyStyle: they use SettingsButton and llTopMenu,
            // which are set here.
            InitSetingMenu();
            // Flips the top bar from its layout state; hiding it also closes the popup and
            // deselects the settings button.
            ToolbarToggle();

            adapter = new ArticleViewPageAdapter(this, model);
            // A load error on any page opens a dialog whose OK button closes the reader.
            adapter.WebPageError += OnPageLoadedError;
            // A short tap on a page shows or hides the top bar.
            adapter.OnTapEvent += ((sender, e) =>
            {
                ToolbarToggle();
            });

            btnPdfView.Click += (sender, e) => { ExitTextView(); };

            viewPager.Adapter = adapter;

            // Index of the article whose page list holds the requested print page; the first
            // article if none matches.
            int pos = model.ArticlesForIssue.FindIndex(p => p.ArticlePages.Contains(currentPage));
            // Example: with page lists [1,2] and [3,4] and requested page 3, pos is 1; requested
            // page 9 gives -1, so the first article is used.
            if (pos < 0) pos = 0;

            viewPager.SetCurrentItem(pos, true);

            // Every swipe hides the top bar (forceHide), whatever its state was.
            viewPager.PageSelected += ((sender, e) =>
            {
                SetPageNumber(e.Position);
                ToolbarToggle(true);

            });

            //    Video Media Player

            mHolder = mPreview.Holder;
            // Registers this activity for surface callbacks; the callback methods below do
            // nothing.
            mHolder.AddCallback(this);
            player = new MediaPlayer();
            mController = new MusicMediaController(this);
            // The back key inside the controller leaves the reader the same way as the activity's
            // own back key.
            mController.BackPressed += OnBackPressed;
            // Tapping the video surface shows the controller again after a touch has hidden it.
            mPreview.Click += ((sender, e) =>
            {
                mController.Show();
            });

            // The PageSelected handler is attached after SetCurrentItem, so the first selection is
            // not passed to it; the label and player for the first page are set here.
            SetPageNumber(pos);
            ApplyStyle();
        }

        private void OnBackPressed(object sender, int e)
        {
            ExitTextView();
        }

        public override void OnBackPressed()
        {
            ExitTextView();
        }

        /// <summary>
        /// Resets the player to stop playback, then returns model.CurrentPage (set by
        /// SetPageNumber) as the "page" extra with Result.Ok.
        /// </summary>
        private void ExitTextView()
        {
            if (player != null)
            {
                player.Reset();
            }
            Intent a = new Intent();
            int page = model.CurrentPage;
            a.PutExtra("page", page);
            SetResult(Result.Ok, a);
            Finish();
        }

        /// <summary>
        /// Every load error shows the no-connection message, whatever the error code was.
        /// </summary>
        public void OnPageLoadedError(object sender, WepPageErrorArgs error)
        {
            ShowDialog(GetString(Resource.String.no_internet_connection), GetString(Resource.String.no_network_message));
        }

        /// <summary>
        /// Each call creates a new dialog and overwrites currentOpenDialog; OK dismisses it and
        /// finishes the activity.
        /// </summary>
        public void ShowDialog(string messageTitle, string messageText)
        {
            currentOpenDialog = new Dialog(this, Resource.Style.CustomDialog);
            currentOpenDialog.SetContentView(Resource.Layout.DialogView);
            // A transparent window background means only the inflated layout is drawn.
            currentOpenDialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));

            TextView connectionErrorMessageTitleTxt = (TextView)currentOpenDialog.FindViewById(Resource.Id.lblTitle);
            TextView connectionErrorMessageTxt = (TextView)currentOpenDialog.FindViewById(Resource.Id.lblDetails);
            Button connectionErrorMessageOKBtn = (Button)currentOpenDialog.FindViewById(Resource.Id.btnOk);
            connectionErrorMessageOKBtn.Click += (sender, e) =>
            {
                currentOpenDialog.Dismiss();
                currentOpenDialog = null;
                Finish();
            };

            connectionErrorMessageTitleTxt.Text = messageTitle;
            connectionErrorMessageTxt.Text = messageText;
            currentOpenDialog.Show();
        }

        /// <summary>
        /// Looks up the settings button reference again; its click handler was attached once, in
        /// InitSetingMenu from OnCreate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            SettingsButton = FindViewById<Button>(Resource.Id.options_background);
        }

        /// <summary>
        /// Wires the settings button and builds the popup. A click flips the button's selected
        /// state, recolors it and opens or closes the popup. The popup buttons only change
        /// ViewSettings values; the views update through PropertyChanged listeners.
        /// </summary>
        public void InitSetingMenu()
        {
            SettingsButton = FindViewById<Button>(Resource.Id.options_background);
            SettingsButton.Click += ((sender, e) =>
            {
                SettingsButton.Selected = !SettingsButton.Selected;
                SetButtonsStyleAndVisibility();
                TogglePopupMenu();
            });

        LinearLayout settingsView = (LinearLayout) ((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(Resource.Layout.TextViewSettings, null);

            Button btnLargerText = settingsView.FindViewById<Button>(Resource.Id.btnLargerText);
            btnLargerText.Click += (sender, e) =>
            {
                // No bound on the zoom level is checked here.
                model.ViewSettings.ZoomLevel++;
            };

            Button btnSmallerText = settingsView.FindViewById<Button>(Resource.Id.btnSmallerText);
            btnSmallerText.Click += (sender, e) =>
            {
                model.ViewSettings.ZoomLevel--;
            };

            Button btnBlackTheme = settingsView.FindViewById<Button>(Resource.Id.btnBlackTheme);
            btnBlackTheme.Click += (sender, e) =>
            {
                model.ViewSettings.ColorThemeCode = Domain.Themes.TextViewStyles.TextViewStyleCode.LightStyle;
            };

            Button btnWhiteTheme = settingsView.FindViewById<Button>(Resource.Id.btnWhiteTheme);
            btnWhiteTheme.Click += (sender, e) =>
            {
                model.ViewSettings.ColorThemeCode = Domain.Themes.TextViewStyles.TextViewStyleCode.DarkStyle;
            };

            Button btnSepiaTheme = settingsView.FindViewById<Button>(Resource.Id.btnSepiaTheme);
            btnSepiaTheme.Click += (sender, e) =>
            {
                model.ViewSettings.ColorThemeCode = Domain.Themes.TextViewStyles.TextViewStyleCode.SepiaStyle;
            };

            // These rows are the views ApplyStyle recolors for the current theme.
            llTopMenu = settingsView.FindViewById<LinearLayout>(Resource.Id.llSettings);

            // Passing false makes the popup non-focusable, so it does not take focus from the
            // activity.
            PopUpMenuInstance = new PopupWindow(settingsView, ConvertInPixels(250), ViewGroup.LayoutParams.WrapContent, false);
        }

        /// <summary>
        /// Walks the view tree and sets every Button or TextView text to the theme's menu text
        /// color. Each recursive call has its own try block, so a failure such as an unparsable
        /// color string skips only that subtree and its siblings are still styled.
        /// </summary>
        private void SetLayoutLabelsStyle(View item, Domain.Themes.TextViewStyles.TextViewStyle style)
        {
            try
            {
                if (item is ViewGroup)
                {
                    ViewGroup il = item as ViewGroup;

                    for (int i = 0; i < il.ChildCount; i++)
                    {
                        SetLayoutLabelsStyle(il.GetChildAt(i), style);
                    }
                }
                else if (item is Button)
                    (item as Button).SetTextColor(Color.ParseColor(style.SettingsMenuTextColor));
                else if (item is TextView)
                    (item as TextView).SetTextColor(Color.ParseColor(style.SettingsMenuTextColor));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Colors the top bar background and labels, then fills each LinearLayout row of the
        /// settings menu. A plain GradientDrawable background is filled directly; a LayerDrawable
        /// gets only its settings_item_text_background layer filled. The menu labels are recolored
        /// last.
        /// </summary>
        private void ApplyStyle()
        {
            toolbar.SetBackgroundColor(Color.ParseColor(model.ViewSettings.ColorTheme.TopBarBackgroundColor));
            SetLayoutLabelsStyle(toolbar, model.ViewSettings.ColorTheme);

            for (int i = 0; i < llTopMenu.ChildCount; i++)
            {
                View child = llTopMenu.GetChildAt(i);
                if (child is LinearLayout)
                    if (child.Background is GradientDrawable)
                        (child.Background as GradientDrawable).SetColor(Color.ParseColor(model.ViewSettings.ColorTheme.SettingsMenuBackgroundColor));
                    else if (child.Background is LayerDrawable)
                    {
                        GradientDrawable gd = (child.Background as LayerDrawable).FindDrawableByLayerId(Resource.Id.settings_item_text_background) as GradientDrawable;


                        gd.SetColor(Color.ParseColor(model.ViewSettings.ColorTheme.SettingsMenuBackgroundColor));
                    }
            }
            SetLayoutLabelsStyle(llTopMenu, model.ViewSettings.ColorTheme);
        }

        /// <summary>
        /// Hides the bar when it is visible or when forceHide is set; hiding also closes the popup
        /// and deselects the settings button. With forceHide and the bar already gone, those
        /// cleanup steps still run. The PDF button always takes the bar's visibility.
        /// </summary>
        public void ToolbarToggle(bool forceHide = false)
        {
            if (toolbar.Visibility == ViewStates.Visible || forceHide)
            {
                HidePopUpMenu();
                toolbar.Visibility = ViewStates.Gone;
                SettingsButton.Selected = false;
            }
            else toolbar.Visibility = ViewStates.Visible;

            btnPdfView.Visibility = toolbar.Visibility;

            SetButtonsStyleAndVisibility();
        }

        /// <summary>
        /// A selected settings button uses the app's fixed highlight color; otherwise it uses the
        /// theme's menu text color.
        /// </summary>
        public void SetButtonsStyleAndVisibility()
        {
            Button b = SettingsButton as Button;

            if (SettingsButton.Selected)
            {
                b.SetTextColor(Resources.GetColor(Resource.Color.rimf_first_text_colour));
            }
            else
            {
                b.SetTextColor(Color.ParseColor(model.ViewSettings.ColorTheme.SettingsMenuTextColor));
            }
        }

        /// <summary>
        /// Resets the player and hides the controller, then loads the article's media URL with
        /// PrepareAsync; the Prepared handler from SetPageNumber shows the controller later. With
        /// no URL the surface becomes Invisible, which keeps its layout space. Errors from
        /// SetDataSource or PrepareAsync are only written to the console, and the surface stays
        /// visible.
        /// </summary>
        private void SetPlayer(int adapterNum)
        {
            string url = model.GetMusicUrlForArticle(adapterNum);

            if (player.IsPlaying || player != null)
            {
                player.Reset();
                
                mController.ForceHide();
                if (url != null)
                {
                    mPreview.Visibility = ViewStates.Visible;
                    Android.Net.Uri u = Android.Net.Uri.Parse(url);
                    try {
                        player.SetDataSource(this, u);
                        player.PrepareAsync();
                    } catch (Exception e) {
                        Console.WriteLine(e);
                    }
                }
                else mPreview.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Label example: position 1 with article "News" shows "2. News". The current page becomes
        /// the article's first print page; articles with no page list leave it unchanged.
        /// </summary>
        private void SetPageNumber(int adapterNumber)
        {
            Article article = model.ArticlesForIssue[adapterNumber];
            String articleName = article.Name;

            if (article.ArticlePages != null)
            {
                model.CurrentPage = article.ArticlePages[0];
            }
            SetPlayer(adapterNumber);

            tvPageNumber.Text = (adapterNumber + 1) + ". " + articleName;

            // Once media is prepared, the controller is bound to this activity and anchored to the
            // surface. Playback starts on its own only when accessibility is on; otherwise the
            // user starts it from the controller.
            player.Prepared += (sender, e) =>
            {
                mController.SetMediaPlayer((MediaController.IMediaPlayerControl)this);
                mController.SetAnchorView(mPreview);
                mController.Show();
                if (IsAccessibilityEnabled)
                {
                    player.Start();
                }
            };

            player.Error += (sender, e) => {
                var s = e.What;
            };
        }
        

        /// <summary>
        /// Only ColorTheme changes restyle the activity; zoom changes are ignored here.
        /// </summary>
        private void OnThemeChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ColorTheme")
            {
                ApplyStyle();
            }
        }


        protected override void OnDestroy()
        {
            
            // Detaches the controller's back-key handler from this activity.
            if (mController != null)
                mController.BackPressed -= OnBackPressed;
            base.OnDestroy();
        }

        public int AudioSessionId
        {
            get
            {
                return player.AudioSessionId;
            }
        }

        /// <summary>
        /// A constant 0, so the controller shows no buffering progress.
        /// </summary>
        public int BufferPercentage
        {
            get
            {
                return 0;
            }
        }

        public int CurrentPosition
        {
            get
            {
                return player.CurrentPosition;
            }
        }

        public int Duration
        {
            get
            {
                return player.Duration;
            }
        }

        public bool IsPlaying
        {
            get
            {
                return player.IsPlaying;
            }
        }

        /// <summary>
        /// The three surface callbacks are empty; the surface is used only as the controller's
        /// anchor and tap target.
        /// </summary>
        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] global::Android.Graphics.Format format, int width, int height)
        {

        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {

        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            
        }

        /// <summary>
        /// CanPause and both seek checks return true, so the controller enables pause and seek
        /// without asking the player.
        /// </summary>
        public bool CanPause()
        {
            return true;
        }

        public bool CanSeekBackward()
        {
            return true;
        }

        public bool CanSeekForward()
        {
            return true;
        }

        /// <summary>
        /// Pause, SeekTo and Start forward directly to the MediaPlayer on the controller's behalf.
        /// </summary>
        public void Pause()
        {
            

            player.Pause();
        }

        public void SeekTo(int pos)
        {
            player.SeekTo(pos);
        }

        public void Start()
        {
            player.Start();
        }
    }
}
