/*
 * Shows one publication's PDF in a PDFTron viewer, with tap-toggled toolbars, a thumbnail gallery
 * linked to a page seek bar, a slide-in table of contents, inline video playback and a per-page
 * bookmark toggle. OnCreate must first set the router handle, then read the PdfViewModel, then
 * call InitializePdf, because that method sets the content view every later FindViewById depends
 * on. Taps on the viewer reach OnSingleTap, which runs link actions, plays video annotations or
 * toggles the toolbars. Viewer page changes reach OnPageChange, which hides the bars unless the
 * navigationItemClicked flag marks the change as coming from the gallery or the contents list.
 * Rotation is handled in place by OnConfigurationChanged, which swaps the page mode, the seek bar
 * and the contents fragment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Support.V4.App;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;
using pdftron.PDF;
using pdftron.PDF.Annots;
using US.Feras.Ecogallery;
using Torritix.MineLia.Mobile.FenmeLio.Adapters;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using System.Threading;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using System.IO;
using System.ComponentModel;
using Torritix.MineLia.Mobile.Services.Utils;
using pdftron.SDF;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Text.Method;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace Torritix.MineLia.Mobile.FenmeLio.Activities
{
    /// <summary>
    /// The listed ConfigurationChanges keep Android from recreating the activity on rotation,
    /// keyboard or screen-size changes, so OnConfigurationChanged must rebuild the
    /// orientation-dependent UI itself.
    /// </summary>
    [Activity(Label = "Torritix Pubpit", Icon = "@drawable/icon", Theme = "@style/TorriTix.Theme.Light", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class PublicationDetail : FragmentActivity
    {
        #region Fields
        /// <summary>
        /// Service access used here for configuration, the table of contents view model, video file
        /// paths and bookmarks.
        /// </summary>
        public IServiceFactory Factory;
        /// <summary>
        /// Created in InitializePdf, which destroys any earlier instance first, and set to null in
        /// OnRelease; the lifecycle handlers check for null for that reason.
        /// </summary>
        public PDFViewCtrl _viewer;
        /// <summary>
        /// Single in portrait and Facing in landscape; SetPdfOrientation sets it even before the
        /// viewer exists, and InitializePdf copies it onto the new viewer.
        /// </summary>
        PDFViewCtrl.PagePresentationModes pageMode = PDFViewCtrl.PagePresentationModes.Single;
        EcoGallery galeryThumbnails;
        DocumentThumbnailsAdapter adapter;
        BookmarkDrawable buttonBookmark;
        /// <summary>
        /// Points at the portrait "slider" or the phone-landscape "Landscapeslider" view. Its
        /// progress is a zero-based page index, so Max is the page count minus one.
        /// </summary>
        SeekBar seekBar;
        TextView textViewPageNumber;
        TextView textViewIssueDetails;

        public LinearLayout llToolbarBottom;
        public LinearLayout llOverlay;
        RelativeLayout rlToolbarTop;
        RelativeLayout rlBottomBarButtons;
        VideoView videoView;
        public string url;
        /// <summary>
        /// Suffix appended to the page label, e.g. "/24" for a 24-page document.
        /// </summary>
        public string pages;
        /// <summary>
        /// Runtime total memory in MiB (bytes divided by 1048576, i.e. 2^20), the base for the
        /// rendered-content cache size.
        /// </summary>
        private long allowed_max;
        /// <summary>
        /// Counts page changes; while it is still zero, the first change does not hide the
        /// toolbars.
        /// </summary>
        public int hideBars = 0;

        /// <summary>
        /// Static, so it is shared by every instance; while false, InitializePdf initialises PDFNet
        /// and sizes the rendered-content cache.
        /// </summary>
        public static bool setRenderedCache = false;

        /// <summary>
        /// True while the toolbars are showing. It decides what a tap on empty page area does, and
        /// whether the bottom toolbar comes back when the contents panel closes.
        /// </summary>
        bool showed = false;
        /// <summary>
        /// Set before a page jump started from the gallery or from the contents list in landscape,
        /// so the next OnPageChange keeps the toolbars; each page change clears it.
        /// </summary>
        bool navigationItemClicked = false;

        string docPath;
        View buttonTextView;

        // Table Of Contents
        LinearLayout llTocContainer;
        /// <summary>
        /// Its Visible property holds the open or closed state of the contents panel, and a change
        /// to SelectedToc triggers a page jump.
        /// </summary>
        TableOfContentsViewModel tableOfContentVM;
        TocFragment tocFragment;
        ToggleButton tbToc;
        RelativeLayout topMenu;

        private PdfViewModel model;
        /// <summary>
        /// Written by OnTouch with the raw coordinates of the latest touch.
        /// </summary>
        private PointF lastTouch;
        NavBarViewModel navBarmodel;
        #endregion

        /// <summary>
        /// Exposes the application-wide router from TorritixApp.
        /// </summary>
        public IRouter AppRouter { get { return TorritixApp.AppRouter; } }
        
        #region Override Methods
        /// <summary>
        /// Declared async so it can await model.Open() at the very end, after the whole UI has been
        /// built and wired.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Hidden because this screen draws its own top and bottom toolbars.
            ActionBar.Hide();

            // Set before the view model is read, so any navigation started from this screen also
            // finishes it.
            InitRouter();
            // Requires the router's current view model to be a PdfViewModel; with the `as` cast,
            // any other type gives null here.
            model = AppRouter.Current.ViewModel as PdfViewModel;
                        
            UIHelpers.EnsureUserLogin(this, "Not Able to Login. Cannot view Bookmarks!");

            // InitializePdf calls SetContentView, so every view lookup in this method must run
            // after it.
            InitializePdf();

            InitBottomBarNavigation();
            #region Init UI elements
            /// <summary>
            /// Init UI elements
            /// </summary>
            docPath = Intent.GetStringExtra("documentPath");
            // A documentPath extra on the intent wins; otherwise the view model's file path is
            // used.
            if (string.IsNullOrEmpty(docPath))
            {
                docPath = model.FilePath;
            }

            // Loads the document and jumps to the page the view model remembers.
            DisplayPublication(docPath, model.CurrentPage);

            /// <summary>
            /// Bottom toolbar elements
            /// </summary>
            galeryThumbnails = FindViewById<EcoGallery>(Resource.Id.galery);
            seekBar = FindViewById<SeekBar>(Resource.Id.slider);

            // On phones in landscape the portrait slider is hidden and the landscape slider is
            // used instead. It is laid out full width, aligned left and centred vertically, the
            // same as in OnConfigurationChanged.
            if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape) && State.isPhone)
            {
                seekBar.Visibility = ViewStates.Gone;
                seekBar = FindViewById<SeekBar>(Resource.Id.Landscapeslider);
                RelativeLayout.LayoutParams paramms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                paramms.AddRule(LayoutRules.AlignParentLeft);
                paramms.AddRule(LayoutRules.CenterVertical);

                seekBar.LayoutParameters = paramms;
                seekBar.Visibility = ViewStates.Visible;
            }

            #region Gallery adapter
            // Starts at ExtraLarge; SetThumbnailsAdapter then picks the size for the device and
            // orientation and attaches the adapter.
            adapter = new DocumentThumbnailsAdapter(this, this.model, ThumbnailsImageSizeType.ExtraLarge);
            SetThumbnailsAdapter();

            galeryThumbnails.SetSpacing(20);
            // Click jumps the viewer to a page; selection updates the page label and the seek bar.
            galeryThumbnails.ItemClick += galeryThumbnails_ItemClick;
            galeryThumbnails.ItemSelected += galeryThumbnails_ItemSelected;
            #endregion

            #region Labels

            textViewIssueDetails = FindViewById<TextView>(Resource.Id.textViewTitle);
            var textViewTitleTypeface = Typeface.CreateFromAsset(this.Assets, "Fonts/Roboto-Regular.ttf");
            textViewIssueDetails.Typeface = textViewTitleTypeface;
            textViewIssueDetails.Text = this.model.Issue.Title;

            textViewPageNumber = FindViewById<TextView>(Resource.Id.textViewPageNumber);
            textViewPageNumber.Typeface = textViewTitleTypeface;
            // Read after DisplayPublication so it reflects the loaded document.
            pages = "/" + _viewer.GetPageCount();
            // Disposed only after both labels have been given the typeface.
            textViewTitleTypeface.Dispose();
            #endregion
            #region Listeners
            var toolbar = galeryThumbnails.Parent as LinearLayout;

            var toolbarTitle = textViewIssueDetails.Parent as RelativeLayout;

            // The handler is empty, but subscribing still marks each touch as handled (Xamarin's
            // TouchEventArgs.Handled defaults to true), so touches on the toolbars do not fall
            // through to the views beneath.
            toolbar.Touch += toolbar_Touch;
            toolbarTitle.Touch += toolbar_Touch;


            // Gallery positions are zero-based and viewer pages one-based: page 5 selects position
            // 4.
            galeryThumbnails.SetSelection(_viewer.CurrentPage - 1);

            seekBar.ProgressChanged += seekBar_ProgressChanged;
            #endregion

            // For 24 pages this gives progress values 0 to 23, matching the gallery positions.
            seekBar.Max = _viewer.GetPageCount() - 1;

            llOverlay = FindViewById<LinearLayout>(Resource.Id.ll_overlay);

            #endregion
            llToolbarBottom = FindViewById<LinearLayout>(Resource.Id.bottom_toolbar);
            rlToolbarTop = FindViewById<RelativeLayout>(Resource.Id.top_toolbar);


            Factory.Configuration.GetConfig();

            // On recreation, the saved page (default 1) is restored, and the toolbars are shown
            // again if they were visible when state was saved.
            if (bundle != null)
            {
                _viewer.CurrentPage = bundle.GetInt("pageNumber", 1);

                if (bundle.GetBoolean("toolbarShowed"))
                {
                    ShowToolBars();
                }
            }

            buttonTextView = FindViewById<View>(Resource.Id.bottombarTextView);
            // Opens TextViewActivity for the current page.
            buttonTextView.Click += buttonTextView_Click;

            // Visible only if current page has attached text
            buttonTextView.Visibility = model.HasTextViewOnPage(_viewer.CurrentPage).ToViewState();

            /// <summary>
            /// Init Table of contents
            /// </summary>
            topMenu = FindViewById<RelativeLayout>(Resource.Id.top_toolbar);
            // Keeps the top toolbar drawn above the contents container that slides in beneath it.
            topMenu.BringToFront();
            tbToc = FindViewById<ToggleButton>(Resource.Id.tbtoc);

            llTocContainer = FindViewById<LinearLayout>(Resource.Id.toc_container);

            // Its SelectedToc changes arrive in TableOfContentModelPropertyCange and move the
            // viewer.
            tableOfContentVM = TableOfContentsViewModel.Create(Factory, model.Issue, false);
            tableOfContentVM.PropertyChanged += TableOfContentModelPropertyCange;

            // The fragment is added hidden at start-up, so opening the panel later only needs a
            // Show transaction.
            FragmentTransaction ftToc = SupportFragmentManager.BeginTransaction();
            tocFragment = TocFragment.Create(tableOfContentVM);
            ftToc.Add(Resource.Id.toc_container, tocFragment, "TocFragment");
            ftToc.Hide(tocFragment);
            ftToc.Commit();

            llTocContainer.Visibility = ViewStates.Gone;
            // The toggle is shown only when the issue actually has a table of contents.
            tbToc.Visibility = model.Issue.HasTableOfContents ? ViewStates.Visible : ViewStates.Gone;
            // Each click flips the panel state and slides the panel in or out over 500 ms.
            tbToc.Click += delegate
            {
                tableOfContentVM.Visible = !tableOfContentVM.Visible;
                ShowTocMenuWithAnimation(tableOfContentVM.Visible, true);
            };

            await model.Open();
        }


        /// <summary>
        /// The handle starts the screen for the target item when there is one, then finishes this
        /// activity in every case, including a null item.
        /// </summary>
        private void InitRouter()
        {
            AppRouter.SetHandle(
                delegate(NavigationType nt, MWNavItem ni)
                {
                    if (ni != null)
                        ScreenFactory.Create(ni, this).Start();
                    this.Finish();
                });
        }

        /// <summary>
        /// The navigation bar's view model is linked to the same router, so its items navigate
        /// through the handle set in InitRouter.
        /// </summary>
        protected void InitBottomBarNavigation()
        {
            navBarmodel = ViewModelFactory.CreateDefaultNavBarViewModel(true, null);
            navBarmodel.LinkRouter(AppRouter);
            FindViewById<NavigationBar>(Resource.Id.navigationBar).SetModel(navBarmodel);
        }


        /// <summary>
        /// Reacts only to SelectedToc. It looks the entry up by Id and does nothing when that entry
        /// is missing or already matches the current page.
        /// </summary>
        public void TableOfContentModelPropertyCange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedToc")
            {
                var selectedToc = tableOfContentVM.TocList.Find(p => p.Id == tableOfContentVM.SelectedToc);
                if (selectedToc != null && selectedToc.PageNumber != _viewer.CurrentPage)
                {
                    // In landscape the panel stays open and the flag keeps OnPageChange from
                    // closing the bars. In portrait the panel closes without animation and the
                    // bars hide first.
                    if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape))
                    {
                        navigationItemClicked = true;
                    }
                    else
                    {
                        ShowTocMenuWithAnimation(false);
                        HideToolBars();
                    }
                    _viewer.CurrentPage = selectedToc.PageNumber;
                    galeryThumbnails.SetSelection(selectedToc.PageNumber);
                }
            }
        }

        #endregion
        /// <summary>
        /// Empty on purpose: subscribing it alone is enough to consume touches on the toolbars.
        /// </summary>
        void toolbar_Touch(object sender, View.TouchEventArgs e)
        {
        }

        /// <summary>
        /// The panel slides in from the left, starting at minus its width. If the container has not
        /// been measured yet (Width 0, e.g. while Gone), the fragment's reported size is used. With
        /// a 300 px panel the slide runs from -300 to 0 over 500 ms when animated, or 0 ms
        /// otherwise.
        /// </summary>
        public void ShowTocMenuWithAnimation(bool showToc, bool useAnnimation = false)
        {
            int fragmentSize = (llTocContainer.Width > 0 ? llTocContainer.Width : tocFragment.GetFragmentSize()) * -1;
            int duration = useAnnimation ? 500 : 0;
            if (showToc)
            {
                // Acts only when the panel is Gone, so repeated open calls do nothing.
                if (llTocContainer.Visibility == ViewStates.Gone)
                {
                    llTocContainer.Visibility = ViewStates.Visible;
                    // The bottom toolbar stays hidden while the panel is open.
                    llToolbarBottom.Visibility = ViewStates.Gone;

                    #region Fragment Transaction
                    FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                    ft.Show(tocFragment);
                    ft.Commit();
                    #endregion

                    // The slide is posted to a later turn of the message loop; fragment commits
                    // are asynchronous, so this runs after the Show transaction above has been
                    // processed.
                    new Handler().PostDelayed(
                        delegate
                        {
                            StartTocMenuAnimation(fragmentSize, 0.0f, duration);
                        }, 1);
                }
            }
            else
            {
                if (llTocContainer.Visibility == ViewStates.Visible)
                {
                    // The close steps uncheck the toggle, bring back the bottom toolbar only if
                    // the toolbars were showing, hide the fragment and set the container to Gone.
                    System.Action actionOnTocMenuHided = delegate
                    {
                        tbToc.Checked = false;
                        if (showed)
                        {
                            llToolbarBottom.Visibility = ViewStates.Visible;
                        }

                        #region Fragment Transaction
                        FragmentTransaction ft = SupportFragmentManager.BeginTransaction();
                        ft.Hide(tocFragment);
                        ft.Commit();
                        #endregion
                        llTocContainer.Visibility = ViewStates.Gone;
                    };

                    // With animation the close steps run when the slide-out ends; without it they
                    // run at once and the top menu is raised again.
                    if (duration > 0)
                    {
                        StartTocMenuAnimation(0.0f, fragmentSize, duration, actionOnTocMenuHided);
                    }
                    else
                    {
                        actionOnTocMenuHided.Invoke();
                        topMenu.BringToFront();
                    }

                }
            }
        }


        /// <summary>
        /// Moves the contents container horizontally only. FillAfter keeps the end position after
        /// the animation, so a slid-out panel stays off screen until its end action sets it Gone.
        /// </summary>
        void StartTocMenuAnimation(float startX, float endX, int duration, System.Action endAction = null)
        {
            var anim = new Android.Views.Animations.TranslateAnimation(startX, endX, 0.0f, 0.0f);

            anim.Duration = duration;
            anim.FillAfter = true;

            if (endAction != null)
            {
                anim.AnimationEnd += (sender, e) => { endAction.Invoke(); };
            }

            llTocContainer.StartAnimation(anim);
        }

        /// <summary>
        /// Thumbnail size: tablets get ExtraLarge; phones at xhigh density in portrait get
        /// ExtraLarge; phones in landscape get Large at xhigh and Small otherwise; other phones in
        /// portrait get ExtraLarge. Each branch reassigns the adapter so the gallery reloads at the
        /// new size.
        /// </summary>
        void SetThumbnailsAdapter()
        {
            if (!State.isPhone || (Resources.DisplayMetrics.DensityDpi == DisplayMetricsDensity.Xhigh && !Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape)))
            {
                adapter.SetImageSize(ThumbnailsImageSizeType.ExtraLarge);
                galeryThumbnails.Adapter = adapter;
            }
            else
            {
                if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape))
                {
                    new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, UIExtensions.ConvertToPixels(this, 49))
                        .AddRule(LayoutRules.AlignParentRight);

                    if (Resources.DisplayMetrics.DensityDpi == DisplayMetricsDensity.Xhigh)
                    {
                        adapter.SetImageSize(ThumbnailsImageSizeType.Large);
                        galeryThumbnails.Adapter = adapter;
                    }
                    else
                    {
                        adapter.SetImageSize(ThumbnailsImageSizeType.Small);
                        galeryThumbnails.Adapter = adapter;
                    }
                }
                else
                {
                    adapter.SetImageSize(ThumbnailsImageSizeType.ExtraLarge);
                    galeryThumbnails.Adapter = adapter;
                }
            }
        }

        /// <summary>
        /// The viewer's page (p) and a canvas point turned into page coordinates are captured
        /// before the layout changes; that point is later used as the zoom anchor.
        /// </summary>
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            int p = _viewer.CurrentPage;
            pdftron.PDF.Point doc = _viewer.ConvCanvasPtToPagePt(new pdftron.PDF.Point(_viewer.Height / 2, _viewer.Width / 2));

            // Below 1.5x zoom the page is stepped forward and back to settle the viewer on p; when
            // p is the last page, one more forward step follows.
            if (_viewer.Zoom < 1.5)
            {
                _viewer.CurrentPage = _viewer.CurrentPage + 1;
                _viewer.CurrentPage = _viewer.CurrentPage - 1;
                if (p == _viewer.GetPageCount())
                {
                    _viewer.CurrentPage = _viewer.CurrentPage + 1;
                }
            }

            // Switches between Facing (landscape) and Single (portrait) before the zoom is
            // restored below.
            SetPdfOrientation();

            if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape))
            {
                // In landscape, when zoomed in on an odd page, the zoom level z is carried over.
                // Page 1 stays put and is zoomed at the anchor shifted by (-50, +120); any other
                // odd page moves one page on, so p = 3 at 2x becomes page 4 at 2x.
                if (_viewer.Zoom > 1 && p % 2 != 0)
                {
                    double z = _viewer.Zoom;
                    if (p == 1)
                    {
                        _viewer.CurrentPage = _viewer.CurrentPage + 1;
                        _viewer.CurrentPage = _viewer.CurrentPage - 1;
                        _viewer.SetZoom((int)doc.x - 50, (int)doc.y + 120, z);
                    }
                    else
                    {
                        _viewer.CurrentPage = (_viewer.CurrentPage + 1);
                        _viewer.SetZoom((int)doc.x, (int)doc.y, z);
                    }
                }
                // Only phones swap seek bars and thumbnail sizes.
                if (State.isPhone)
                {
                    #region If Landscape

                    // Clearing the adapter before reassigning it forces the gallery to rebuild
                    // with the new thumbnail size.
                    galeryThumbnails.Adapter = null;

                    SetThumbnailsAdapter();
                    
                    rlBottomBarButtons = FindViewById<RelativeLayout>(Resource.Id.rl_bottom_bar_buttons);
                    // In landscape the buttons sit right-aligned with 20 px right padding; the
                    // portrait branch centres them with no padding.
                    rlBottomBarButtons.SetPadding(0, 0, 20, 0);
                    rlBottomBarButtons.SetHorizontalGravity(GravityFlags.Right);
                    // Disposing releases only the managed wrapper from FindViewById; the Android
                    // view stays in the layout.
                    rlBottomBarButtons.Dispose();

                    // The old bar's position is kept so the gallery can be set back to the same
                    // page after the swap.
                    var tempProgress = seekBar.Progress;
                    seekBar.Visibility = ViewStates.Gone;

                    // Unsubscribed before disposal so the hidden bar no longer feeds the gallery.
                    seekBar.ProgressChanged -= seekBar_ProgressChanged;
                    seekBar.Dispose(); // Dispose old SeekBar
                    
                    seekBar = FindViewById<SeekBar>(Resource.Id.Landscapeslider);
                    RelativeLayout.LayoutParams paramms = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

                    paramms.AddRule(LayoutRules.AlignParentLeft);
                    paramms.AddRule(LayoutRules.CenterVertical);
                    seekBar.LayoutParameters = paramms;
                    seekBar.Visibility = ViewStates.Visible;

                    seekBar.ProgressChanged += seekBar_ProgressChanged;

                    seekBar.Max = _viewer.GetPageCount() - 1;

                    // galeryThumbnails_ItemSelected writes the position into whichever seekBar is
                    // current, which is now the new one.
                    galeryThumbnails.SetSelection(tempProgress);
                    #endregion

                }
            }
            else if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Portrait) && State.isPhone)
            {
                    // Portrait phone counterpart of the landscape block: it swaps back to the
                    // "slider" view and centres the buttons.
                    galeryThumbnails.Adapter = null;

                    SetThumbnailsAdapter();
                    rlBottomBarButtons = FindViewById<RelativeLayout>(Resource.Id.rl_bottom_bar_buttons);
                    rlBottomBarButtons.SetPadding(0, 0, 0, 0);
                    rlBottomBarButtons.SetHorizontalGravity(GravityFlags.Center);
                    rlBottomBarButtons.Dispose();

                    var tempProgress = seekBar.Progress;
                    seekBar.Visibility = ViewStates.Gone;


                    seekBar.ProgressChanged -= seekBar_ProgressChanged;
                    seekBar.Dispose(); // Dispose old SeekBar

                    seekBar = FindViewById<SeekBar>(Resource.Id.slider);
                    seekBar.Visibility = ViewStates.Visible;
                    seekBar.ProgressChanged += seekBar_ProgressChanged;
                    seekBar.Max = _viewer.GetPageCount() - 1;

                    galeryThumbnails.SetSelection(tempProgress);

            }

            // The contents fragment is recreated for the new size and replaces the old one.
            // CommitAllowingStateLoss does not throw if the state has already been saved.
            FragmentTransaction ftToc = SupportFragmentManager.BeginTransaction();
            tocFragment = TocFragment.Create(tableOfContentVM);
            tocFragment.AdjuseMenuSize();
            ftToc.Replace(Resource.Id.toc_container, tocFragment, "TocFragment");
            ftToc.CommitAllowingStateLoss();
        }

        /// <summary>
        /// Sets the page mode first, so the new viewer is set up for the current orientation. It
        /// inflates the layout, replaces any earlier viewer, and adds a new PDFViewCtrl to
        /// viewer_container. Taps are routed to OnSingleTap and page changes to OnPageChange.
        /// </summary>
        void InitializePdf()
        {
            SetPdfOrientation();

            if (!setRenderedCache)
            {
                // PDFNet is initialised only while the static flag is false.
                PDFNet.Initialize(TorritixApp.Context, Resource.Raw.pdfnet,
                    "YOUR_PDFNET_LICENSE_KEY");
            }

            SetContentView(Resource.Layout.activity_publication_detail);

            if (_viewer != null)
            {
                _viewer.Destroy();
            }

            LinearLayout viewerContainer = FindViewById<LinearLayout>(Resource.Id.viewer_container);

            // Instantiate PDFViewCtrl in code
            _viewer = new PDFViewCtrl(this, null);
            Android.Graphics.Color color = Resources.GetColor(Resource.Color.pdf_background);
            _viewer.SetBackgroundColor(color.R, color.G, color.B, false);
            pdftron.PDF.Tools.ToolManager toolManager = new pdftron.PDF.Tools.ToolManager(_viewer);
            _viewer.ToolManager = toolManager;
            toolManager.SingleTapConfirmed += OnSingleTap;
            _viewer.PageNumberChanged += OnPageChange;

            viewerContainer.AddView(_viewer);

            // Example with 64 MiB total: xhigh screens get 38 (0.6 × 64 = 38.4, truncated), other
            // phones 25, tablets 32.
            allowed_max = Java.Lang.Runtime.GetRuntime().TotalMemory() / 1048576;

            if (!setRenderedCache)
            {
                // Allocate % of max allowed memory
                if (Resources.DisplayMetrics.DensityDpi == DisplayMetricsDensity.Xhigh)
                {

                    _viewer.SetRenderedContentCacheSize((long)(allowed_max * 0.6));
                }
                else if (State.isPhone)
                {
                    _viewer.SetRenderedContentCacheSize((long)(allowed_max * 0.4));
                }
                else
                {
                    _viewer.SetRenderedContentCacheSize((long)(allowed_max * 0.5));
                }
            }

            _viewer.SetCaching(true);
            _viewer.PagePresentationMode = pageMode;
            // Zoom is held between 1x and 10x of the fitted size, and zero page spacing makes
            // facing pages sit edge to edge.
            _viewer.SetZoomLimits(PDFViewCtrl.ZoomLimitModes.Relative, 1, 10);
            _viewer.SetPageSpacing(0, 0, 0, 0);
            // Progressive rendering is switched on for tablets only.
            if (!State.isPhone)
                _viewer.SetProgressiveRendering(true);
        }


        /// <summary>
        /// The document lock is held while annotations are read and is released in finally, so
        /// every exit path, including an exception, unlocks.
        /// </summary>
        private void OnSingleTap(object sender, pdftronprivate.PDF.Tools.ToolManager.SingleTapConfirmedEventArgs args)
        {
            PDFViewCtrl pdfViewCtrl = _viewer;
            try
            {
                pdfViewCtrl.DocLock(true);

                // Check if the tap happened on an annotation
                int x = (int)(args.P0.GetX() + 0.5);
                // Adding 0.5 before truncating rounds non-negative coordinates to the nearest
                // pixel: 10.6 becomes 11.
                int y = (int)(args.P0.GetY() + 0.5);
                Annot annot = pdfViewCtrl.GetAnnotationAt(x, y);

                if (annot != null && annot.IsValid())
                {
                    pdftron.PDF.Action action = new Link(annot).GetAction();
                    if (action.GetType() == pdftron.PDF.Action.Type.e_URI)
                    {
                        Obj obj_annot = annot.GetSDFObj();
                        Obj obj_action = action.GetSDFObj();



                        // A URI annotation whose "Video" entry is true plays the local video named
                        // by its "FileName" entry.
                        if (obj_annot.FindObj("Video") != null && obj_annot.FindObj("Video").GetBool())
                        {
                            string path2 = obj_annot.FindObj("FileName").GetAsPDFText();
                            VideoClicked(path2);
                        }
                        else
                        {
                            Obj uri = obj_action.FindObj("URI");
                            if (uri != null)
                            {
                                uri.GetAsPDFText();
                            }
                        }
                    }
                    else if (action.GetType() == pdftron.PDF.Action.Type.e_GoTo) // The action is a PDF internal link action
                    {
                        // Internal links are run by the viewer itself, and the resulting page
                        // change reaches OnPageChange.
                        pdfViewCtrl.ExecuteAction(new pdftron.PDF.ActionParameter(action));
                    }
                    else if (action.GetType() == pdftron.PDF.Action.Type.e_Movie) // The action is a movie action
                    {

                    }
                }
                else // No action
                {
                    // Taps that hit no annotation toggle the toolbars.
                    OnViewerSingleTap();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _viewer.DocUnlock();
            }
        }

        /// <summary>
        /// Asks storage for the path of this video id within the issue, and plays it only when that
        /// file exists. During playback the viewer is hidden and the toolbars are closed; when the
        /// video completes, CloseVideo shows the viewer again.
        /// </summary>
        void VideoClicked(string videoId)
        {
            string path = Factory.Storage.GetVideoPath(model.Issue, videoId);

            if (File.Exists(path.ToString()))
            {
                videoView = FindViewById<VideoView>(Resource.Id.video_view);
                videoView.Visibility = ViewStates.Visible;

                videoView.SetMediaController(new MediaController(this));
                videoView.SetVideoPath(path);
                videoView.RequestFocus(FocusSearchDirection.Down);
                _viewer.Visibility = ViewStates.Gone;

                if (showed)
                {
                    HideToolBars();

                }

                videoView.Completion += (senderb, ev) =>
                {
                    CloseVideo();
                };

                videoView.Start();
            }
        }

        /// <summary>
        /// Also used by the Back key while a video is visible.
        /// </summary>
        void CloseVideo()
        {
            videoView.Visibility = ViewStates.Gone;
            _viewer.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Orientations other than landscape or portrait keep the previous mode. It is safe to call
        /// before the viewer exists, because only pageMode is set then.
        /// </summary>
        void SetPdfOrientation()
        {
            if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Landscape))
            {
                pageMode = PDFViewCtrl.PagePresentationModes.Facing;
            }
            else if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Portrait))
            {
                pageMode = PDFViewCtrl.PagePresentationModes.Single;
            }

            if (_viewer != null)
            {
                _viewer.PagePresentationMode = pageMode;
            }
        }

        /// <summary>
        /// Writes the two keys OnCreate reads back: pageNumber and toolbarShowed.
        /// </summary>
        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt("pageNumber", _viewer.CurrentPage);
            outState.PutBoolean("toolbarShowed", llToolbarBottom.IsShown);

            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// Returns false so the touch is not consumed.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            lastTouch = new PointF(e.GetX(), e.GetY());
            return false;
        }

        /// <summary>
        /// Shows the toolbars when hidden. Otherwise it hides them and also closes the contents
        /// panel without animation.
        /// </summary>
        void OnViewerSingleTap()
        {
            if (!showed)
            {
                ShowToolBars();
            }
            else
            {
                HideToolBars();

                tableOfContentVM.Visible = false;
                ShowTocMenuWithAnimation(tableOfContentVM.Visible);
            }
        }

        /// <summary>
        /// Syncs the gallery to the current page each time the toolbars appear.
        /// </summary>
        public void ShowToolBars()
        {
            llToolbarBottom.Visibility = ViewStates.Visible;
            rlToolbarTop.Visibility = ViewStates.Visible;
            galeryThumbnails.SetSelection(_viewer.CurrentPage - 1);
            showed = true;
        }

        /// <summary>
        /// Also hides the overlay, which ShowToolBars does not show again.
        /// </summary>
        void HideToolBars()
        {
            llToolbarBottom.Visibility = ViewStates.Gone;
            llOverlay.Visibility = ViewStates.Gone;
            rlToolbarTop.Visibility = ViewStates.Gone;

            showed = false;
        }

        /// <summary>
        /// Only user drags move the gallery. Progress set from galeryThumbnails_ItemSelected does
        /// not feed back, which avoids a loop between the two.
        /// </summary>
        void seekBar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            if (e.FromUser)
            {
                galeryThumbnails.SetSelection(e.Progress);
            }
        }

        /// <summary>
        /// P2 is the zero-based position: position 4 in a 24-page document shows the page string
        /// followed by "5/24".
        /// </summary>
        void galeryThumbnails_ItemSelected(object sender, EcoGallery.ItemSelectedEventArgs e)
        {
            textViewPageNumber.Text = Resources.GetString(Resource.String.page) + ((e.P2) + 1).ToString() + pages;
            seekBar.Progress = e.P2;
        }

        /// <summary>
        /// The flag is set so the page change this click causes keeps the toolbars open.
        /// </summary>
        void galeryThumbnails_ItemClick(object sender, EcoGallery.ItemClickEventArgs e)
        {
            _viewer.CurrentPage = e.P2 + 1;
            navigationItemClicked = true;
        }

        /// <summary>
        /// Leaves the screen the same way as Back.
        /// </summary>
        void buttonHome_Click(object sender, EventArgs e)
        {
            FinishPdf();
        }

        public override void OnBackPressed()
        {
            AppRouter.Pop(this, true);

        }

        /// <summary>
        /// Back first closes a playing video; otherwise it leaves the screen. The key is consumed
        /// in both cases.
        /// </summary>
        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode.Equals(Keycode.Back))
            {
                if (videoView != null && videoView.Visibility == ViewStates.Visible)
                {
                    CloseVideo();
                    return true;
                }
                else
                {
                    FinishPdf();
                    return true;
                }
            }
            return base.OnKeyUp(keyCode, e);
        }

        void FinishPdf()
        {
            AppRouter.Pop(this, true);
        }

        /// <summary>
        /// Acts only on real page changes. The first one (hideBars still 0) and navigation-started
        /// ones keep the bars; any other change, such as a swipe, hides the bars and closes the
        /// contents panel. It then clears the flag and updates the text-button visibility for the
        /// new page.
        /// </summary>
        void OnPageChange(object sender, PDFViewCtrl.PageNumberChangedEventArgs args)
        {
            if (args.CurPage != args.OldPage)
            {
                if (hideBars != 0 && !navigationItemClicked)
                {
                    HideToolBars();
                    tableOfContentVM.Visible = false;
                    ShowTocMenuWithAnimation(tableOfContentVM.Visible);
                }
                hideBars++;
                navigationItemClicked = false;

                buttonTextView.Visibility = model.HasTextViewOnPage(_viewer.CurrentPage).ToViewState();

                List<Bookmark> pageBookmarks = new List<Bookmark>();
                Task.Factory.StartNew(() =>
                {
                    pageBookmarks = Factory.Bookmarks.GetBookmarksByIssueAndPage(model.Issue.Id, _viewer.CurrentPage);
                    return pageBookmarks;
                })
                .ContinueWith(delegate(Task<List<Bookmark>> res)
                {
                });
            }
        }

        /// <summary>
        /// Request code 3 is handled in OnActivityResult, which moves to the page the text screen
        /// returns.
        /// </summary>
        void buttonTextView_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(TextViewActivity));
            intent.PutExtra("IssueId", model.Issue.Id);
            intent.PutExtra("CurrentPage", _viewer.CurrentPage);
            StartActivityForResult(intent, 3);
        }

        /// <summary>
        /// In landscape, any page above 1 is reduced by one (page 6 gives 5), while page 1 stays 1;
        /// in portrait the current page is returned unchanged.
        /// </summary>
        int GetAppropriatePageForTextView()
        {
            int page = _viewer.CurrentPage;
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                if (page > 1 || (page == model.Issue.PageCount && page % 2 == 0))
                {
                    page--;
                }
            }

            return page;
        }

        /// <summary>
        /// Acts as a toggle: a page with no bookmarks gets a new one named after the issue title
        /// and stamped with the current time; a page with bookmarks has all of them deleted. The
        /// navigation bar is refreshed afterwards.
        /// </summary>
        void buttonBookmark_Click(object sender, EventArgs e)
        {
            #region Bookmark Selction
            //Check Current Page for Bookmarks
            List<Bookmark> pageBookmarks = Factory.Bookmarks.GetBookmarksByIssueAndPage(model.Issue.Id, _viewer.CurrentPage);

            if (pageBookmarks.Count == 0) //if no bookmarks on page
            {
                if (Factory.Bookmarks.Save(new Domain.Bookmark()
                {
                    Date = DateTime.Now,
                    PageNumber = _viewer.CurrentPage,
                    IssueId = model.Issue.Id,
                    BookmarkName = model.Issue.Title,
                }) != null)
                {
                }
            }
            else //if bookmarks exist on page
            {
                foreach (Bookmark bm in pageBookmarks) //Remove Bookmarks On Page
                {
                    Factory.Bookmarks.Delete(bm);
                }

            }

            navBarmodel.Refresh();
            #endregion
        }

        #region DisplayPublication

        /// <summary>
        /// Needs external storage to be mounted; without it the screen shows a toast and finishes.
        /// The drawing cache is dropped before the new PDFDoc replaces the old one.
        /// </summary>
        void DisplayPublication(string path, int pageNumber)
        {
            string status = Android.OS.Environment.ExternalStorageState;
            if (status.Equals(Android.OS.Environment.MediaMounted))
            {
                _viewer.DestroyDrawingCache();
                _viewer.Doc = new PDFDoc(path);
                _viewer.CurrentPage = pageNumber;
            }
            else
            {
                Toast.MakeText(this, "Please insert your sdcard", ToastLength.Long).Show();
                Finish();
            }
        }
        #endregion

        /// <summary>
        /// Results other than Ok are ignored.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode.Equals(Result.Ok))
            {
                // Code 2 reopens a document from the returned path (or the model's path). The
                // title, seek-bar range, page suffix and label are then rebuilt from the issue's
                // page count, and the toolbars are hidden.
                if (requestCode == 2)
                {
                    //remove and redisplay
                    _viewer.CloseDoc();
                    adapter.NotifyDataSetChanged();
                    string filePath = data.GetStringExtra("documentPath");
                    if (string.IsNullOrEmpty(filePath))
                    {
                        filePath = model.FilePath;
                    }
                    DisplayPublication(filePath, data.GetIntExtra("pageNumber", 1));
                    textViewIssueDetails.Text = model.Issue.Title;
                    seekBar.Max = model.Issue.PageCount - 1;
                    pages = "/" + model.Issue.PageCount;
                    textViewPageNumber.Text = Resources.GetString(Resource.String.page) + data.GetIntExtra("pageNumber", 1) + pages;
                    HideToolBars();
                }
                else if (requestCode == 3)
                {
                    //textview changed page
                    int page = data.GetIntExtra("page", 1);
                    // Code 3 jumps to the page the text screen returns, but only when it differs
                    // from the current page.
                    if (_viewer.CurrentPage != page)
                    {
                        _viewer.CurrentPage = page;
                    }
                }
            }
        }

        public void SetHelpScreen()
        {
            // The wait runs on a task-pool thread, so the UI thread is not blocked.
            Task.Factory.StartNew(() =>
                            {
                                // Delay added for position adjustment for gallery after start of activity.
                                Thread.Sleep(550);
                            })
                            .ContinueWith(delegate(Task res)
                            {

                            });
        }

        /// <summary>
        /// Pause and resume are passed on to the viewer while it still exists.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            if (_viewer != null)
            {
                _viewer.Pause();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_viewer != null)
            {
                _viewer.Resume();
            }
        }

        /// <summary>
        /// Releases the viewer while it is still valid, then calls base, asks the Java runtime to
        /// finalise and collect, forces a full .NET collection, and finally disposes the managed
        /// peer.
        /// </summary>
        protected override void OnDestroy()
        {
            OnRelease();
            base.OnDestroy();
            Java.Lang.Runtime.GetRuntime().RunFinalization();
            Java.Lang.Runtime.GetRuntime().Gc();
            System.GC.GetTotalMemory(true);
            this.Dispose();
        }

        /// <summary>
        /// The page handler is detached before the document closes, so closing cannot call back
        /// into released UI. The viewer's memory is purged and it is destroyed and set to null. The
        /// gallery, seek-bar and contents handlers are then detached and their objects disposed.
        /// </summary>
        void OnRelease()
        {
            if (_viewer != null)
            {
                _viewer.PageNumberChanged -= OnPageChange;
                _viewer.ClearDisappearingChildren();
                _viewer.DestroyDrawingCache();
                _viewer.RemoveAllViews();

                if (videoView != null)
                {
                    videoView.Dispose();
                    videoView = null;
                }

                _viewer.CloseDoc();
                _viewer.PurgeMemory();
                _viewer.Destroy();
                _viewer = null;

                GC.Collect();
            }
            if (galeryThumbnails != null)
            {
                galeryThumbnails.ItemClick -= galeryThumbnails_ItemClick;
                galeryThumbnails.ItemSelected -= galeryThumbnails_ItemSelected;
                seekBar.ProgressChanged -= seekBar_ProgressChanged;
                adapter.Dispose();
                galeryThumbnails.Dispose();
            }

            if (tableOfContentVM != null)
            {
                tableOfContentVM.PropertyChanged -= TableOfContentModelPropertyCange;
                tableOfContentVM.Dispose();
                tableOfContentVM = null;
            }
        }

        /// <summary>
        /// Frees the viewer's cached rendering when the system reports low memory.
        /// </summary>
        public override void OnLowMemory()
        {
            base.OnLowMemory();
            if (_viewer != null)
            {
                _viewer.PurgeMemory();
            }
        }

        /// <summary>
        /// Requires a live viewer: there is no null check, so it must not be called after
        /// OnRelease.
        /// </summary>
        public void FreeMemory()
        {
            _viewer.PurgeMemory();
        }


        public void NavigationCallback(MWNavItem item)
        {
        }
    }
}
