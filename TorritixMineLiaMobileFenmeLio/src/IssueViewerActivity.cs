/*
 * Shows a PDF issue with overlays for its annotations. OnCreate takes the PdfViewModel from the
 * router's current non-modal entry and finishes at once if there is none. It then builds the PDF
 * control with a transparent overlay layer, opens the model, and wires up the thumbnails, the
 * table-of-contents slider, the text-view button and the bookmark button. Page changes can come
 * from the PDF control, thumbnails, TOC, links, overlays or a returning text view. Most of them
 * reach model.ChangePage and ChangePageWithOverlays, and PropertyChange pushes the model's new
 * page back out to the other controls. Overlays are rebuilt per page, and a request counter drops
 * stale loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Controls;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Annotations;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.FenmeLio.Adapters;
using Torritix.MineLia.Mobile.ViewModels;
using Newtonsoft.Json;
using ValvoLin.Utilities.Services;
using Uri = Android.Net.Uri;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// The listed configuration changes include orientation and screen size, so rotating does not
	/// recreate the activity. OnConfigurationChanged handles it by switching the page presentation
	/// and rebuilding overlays.
	/// </summary>
	[Activity(Label = "IssueViewerActivity", Theme = "@style/TorriTix.Theme.Light.Pdf", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class IssueViewerActivity : BaseActionBarActivity, IMWNavigationPage
	{
		private MWPdfViewCtrl pdfViewControl;
		private PdfViewModel model;
		private PaintCodeButton buttonTextView;
		private ImageView bookmarkButton;
		private ThumbnailsSlider thumbsScroller;
		private TocSlider tocSlider;
		private BookmarkDrawable bookmarkIcon;
        /// <summary>
        /// Annotations behind the current overlays. In landscape, the facing page's annotations are
        /// appended to this same list.
        /// </summary>
        private List<Annotation> annots;
        private double widthInPixels;
        private double heightInPixels;
        private double initZoom = 0 ;
        /// <summary>
        /// Set to 2 or 3 by the page-change paths. oldstatusCounter is reset to 0 in OnPageChange
        /// and compared with 1 there.
        /// </summary>
        private int statusCounter = 0;
        private int oldstatusCounter = 0;
        private float _startEventY;
        protected override int ContentViewId { get { return (Resource.Layout.IssueViewerActivity); } }
        /// <summary>
        /// One overlay per annotation of the displayed page or spread. It is replaced only when
        /// AddOverlays builds overlays, so the event handlers guard against null.
        /// </summary>
        private List<OverlayFactoryDroid> overlays;
        /// <summary>
        /// Incremented by every AddOverlays call. A call whose captured value no longer matches
        /// after an await drops its results, so only the latest page request builds overlays.
        /// </summary>
        private int overlaysRequest;
        /// <summary>
        /// Transparent layer placed inside the PDF control that holds the overlay views.
        /// RemoveOverlays clears it.
        /// </summary>
        private RelativeLayout overlaysContainer;
        public Screens Screen
        {
            get { return Screens.Viewer; }
        }
        public IViewModel NavModel { get; private set; }

        /// <summary>
        /// Orientation recorded by the last AddOverlays. OnPageChange reads it to decide whether a
        /// move within the same spread needs new overlays.
        /// </summary>
        private bool isLandscape;
        private VideoPlayer videoPlayer;
        /// <summary>
        /// The action bar layout and menu are assigned at construction, before OnCreate runs.
        /// </summary>
        public IssueViewerActivity()
        {
            ActionBarLayout = Resource.Layout.ActionBarPdfView;
            ActionBarMenu = new PdfViewActionBarMenu(this);
        }

        /// <summary>
        /// Step order matters. InitializePdf creates pdfViewControl, which SetModel uses. SetModel
        /// assigns model, which every later step reads. SetThumsScoller and SetTocSideMenu must
        /// precede AdjustControls, which styles both. Since OnCreate is async void, the steps after
        /// the await run only once model.Open has completed.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Without a PdfViewModel on the current router entry the screen closes, and every
            // field stays null. This is why DetachEvents checks each one.
            if (!(AppRouter.CurrentNonModal.ViewModel is PdfViewModel))
            {
                Finish();
                return;
            }
            InitializePdf();
            await SetModel();
            SetThumsScoller();
            AttachEvents();
            SetTocSideMenu();
            SetTextView();
            AdjustControls();
            SetBookmarks();
            SetActivitySettings();

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
        }

        /// <summary>
        /// Created on first access and reused afterwards. OnBackPressed reads the field directly,
        /// so it sees null until a video has been requested.
        /// </summary>
        public VideoPlayer VideoPlayer
        {
            get {
                if (videoPlayer == null)
                {
                    videoPlayer = new VideoPlayer(this, this.Factory); 
                }
                return videoPlayer; 
            }
        }

        private void SetActivitySettings()
        {
            SupportActionBar.Hide();
            Window.SetSoftInputMode(SoftInput.AdjustPan);
        }

        private void SetShareContent()
        {
            // The share URL fills the configured format with the branded app code. The image is
            // the issue's cover image, item number 1.
            var url = string.Format(Factory.Configuration.GetConfig().ShareUrls.ShareAppUrlFormat, model.Factory.BrandedApps.App.Code);
            var imagePath = Factory.Storage.GetIssueItemPath(model.Issue, IssueFileItemTypes.CoverImage, 1);
            ActionBarMenu.SetShareContent(url, imagePath);
        }

        /// <summary>
        /// The icon mirrors model.HasBookmarkOnPage. bookmarkButton is assigned in
        /// OnCreateOptionsMenu, which sets this same drawable, so the null check covers the case
        /// where the menu does not exist yet.
        /// </summary>
        private void SetBookmarks()
        {
            bookmarkIcon = new BookmarkDrawable(this, 50);
            bookmarkIcon.BookmarkColor = Resources.GetColor(Resource.Color.mw_main_white);
            bookmarkIcon.BorderColor = Resources.GetColor(Resource.Color.mw_main_white);
            bookmarkIcon.IsSelected = model.HasBookmarkOnPage;
            if (bookmarkButton != null)
            {
                bookmarkButton.SetImageDrawable(bookmarkIcon);
            }
            // Not awaited. A bookmark change the model reports as "HasBookmarkOnPage" is applied
            // to the icon in PropertyChange.
            model.UpdateBookmarOnPageAsync(model.CurrentPage);
        }

        private void SetTextView()
        {
            buttonTextView = FindViewById<PaintCodeButton>(Resource.Id.buttonTextView);
            buttonTextView.Click += btnTextViewClick;
            setTextViewVisibility();
        }

        private void setTextViewVisibility()
        {
            // Re-evaluated on every page change by PropertyChange, so the button appears only on
            // pages that the model says have articles or text.
            buttonTextView.Visibility = model.HasArticlesOrTextView.ToViewState();
        }

        /// <summary>
        /// Online, this opens the article view when the model has one and the plain text view
        /// otherwise, passing the issue id and current page. Request code 2 lets OnActivityResult
        /// jump to the page the reader ends on. Offline, it only shows an alert.
        /// </summary>
        private void btnTextViewClick(object sender, EventArgs e)
        {
            if (model.Factory.Device.IsOnline)
            {
                var textViewInt = new Intent(this, typeof(TextViewActivity));
                if (model.HasArticleView){
                    textViewInt = new Intent(this, typeof(ArticleViewActivity));
                }
                textViewInt.PutExtra("IssueId", model.Issue.Id);
                textViewInt.PutExtra("CurrentPage", model.CurrentPage);
               StartActivityForResult(textViewInt, 2);
            }
            else
            {
                AlertMessage.Create(this, string.Empty, model.Factory.Strings.NO_INTERNET_CONNECTION).Start();
            }
        }
       
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // check if the request code is same as what is passed  here it is 2
            base.OnActivityResult(requestCode, resultCode, data);
            // Only results from the text or article view are handled. Without result data no page
            // change happens, and a missing "page" extra falls back to page 1. The model page is
            // changed too.
            if (requestCode == 2)
            {
                if (data != null){
                    ChangePageWithOverlays(data.GetIntExtra("page", 1), true);
                }
               
            }
        }
        /// <summary>
        /// The home button opens the TOC slider. It is hidden when the issue has no table of
        /// contents, and its tint reflects the slider state.
        /// </summary>
        private void SetTocSideMenu()
        {
            tocSlider = new TocSlider(this, model.Issue);
            tocSlider.OnTocSliderClosed += OnToggleClosed;
            tocSlider.OnSelectedToc += OnSlectedToc;
            ActionBarHomeButton.TintColor = TocButtonColor;
            ActionBarHomeButton.Visibility = model.Issue.HasTableOfContents.ToViewState();
        }

        /// <summary>
        /// Selecting the page already shown does nothing. The event args object is passed as the
        /// sender of model.ChangePage, and PropertyChange tests for SelectedTocEventArgs to treat
        /// TOC moves differently. Overlays are then rebuilt with modelPageChange false, so the
        /// model page is not changed twice.
        /// </summary>
        private void OnSlectedToc(object sender, SelectedTocEventArgs e)
        {
            if (e.Item != null && e.Item.PageNumber != model.CurrentPage)
            {
                model.ChangePage(e, e.Item.PageNumber);
                ChangePageWithOverlays(e.Item.PageNumber, false);
            }
        }

        /// <summary>
        /// Closing the slider restores the thumbnail strip to the state it had before the slider
        /// opened.
        /// </summary>
        private void OnToggleClosed(object sender, EventArgs e)
        {
            thumbsScroller.Show(thumbsScroller.LastState);
            tocSlider.Show(false);
            ToggleTocButtonColor();
        }

        private void ToggleTocButtonColor()
        {
            ActionBarHomeButton.TintColor = TocButtonColor;
            ActionBarHomeButton.Invalidate();
        }

        public Color TocButtonColor
        {
            get
            {
                // Lighter tint while the slider is open, plain white while it is closed.
                var colorId = tocSlider.IsVisible ? Resource.Color.mw_main_white_lightened : Resource.Color.mw_main_white;
                return Resources.GetColor(colorId);
            }
        }

        private void SetThumsScoller()
        {
            // The seek bar is used everywhere except on phones in landscape. On phones,
            // AdjustControls later resets this and swaps the ExtraLarge thumbnails for Medium or
            // Large ones.
            thumbsScroller = (ThumbnailsSlider)SupportFragmentManager.FindFragmentById(Resource.Id.thumbnailsSlider);
            var adapter = new DocumentThumbnailsAdapter(this, model, ThumbnailsImageSizeType.ExtraLarge);
            adapter.SetImageSize(ThumbnailsImageSizeType.ExtraLarge);
            thumbsScroller.Adapter = adapter;

            thumbsScroller.PageChange += ThumbsScrollerPageChange;
            thumbsScroller.UseSeekBar = !this.IsPhone() || !this.IsLandscape();
            thumbsScroller.Init();
            thumbsScroller.CurrentPage = model.CurrentPage;
        }

        /// <summary>
        /// A thumbnail pick changes both the model page and the overlays.
        /// </summary>
        private void ThumbsScrollerPageChange(object sender, PageChangeEventArgs e)
        {
            ChangePageWithOverlays(e.To, true);
            statusCounter = 2;
		}

		/// <summary>
		/// Creates the licensed PDF control, sets its colour and presentation mode, and nests the
		/// overlay layer inside it before adding it to the layout.
		/// </summary>
		private void InitializePdf()
        {
            // set license
            MWPdfViewCtrl.SetLicence(ApplicationContext);
            pdfViewControl = new MWPdfViewCtrl(this);
            pdfViewControl.Initialize();
            var bckColor = Resources.GetColor(Resource.Color.mw_main_black_lighten).ToArgb();
            // ToArgb gives AARRGGBB. For example, 0xFF123456 becomes "ff123456", upper-cased and
            // cut after two characters to "#123456", which drops the alpha byte.
            pdfViewControl.BackgroundColorHex = string.Format("#{0}", Java.Lang.Integer.ToHexString(bckColor).ToUpper().Substring(2));
            pdfViewControl.PagePresentation = GetPagePresentationMode();
            // Construct overlays
            var parent = FindViewById<LinearLayout>(Resource.Id.pdfViewContainer);
            overlaysContainer = new RelativeLayout(ApplicationContext);
            overlaysContainer.SetBackgroundColor(Color.Transparent);

            // Add UI
            pdfViewControl.AddView(overlaysContainer, new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent));
            parent.AddView(pdfViewControl);
			parent.SetBackgroundColor(Color.Aqua);
        }

        /// <summary>
        /// The control gets the model and loads the document before model.Open is awaited. After
        /// that the title is set and the first overlays are built. The model already holds that
        /// page, so modelPageChange is false.
        /// </summary>
        private async Task SetModel()
        {
            model = AppRouter.CurrentNonModal.ViewModel as PdfViewModel;
            pdfViewControl.SetModel(model);
            pdfViewControl.LoadDocument();
            pdfViewControl.CurrentPage = model.CurrentPage;
            await model.Open();
            ActionBarTitle.Text = model.Issue.Title;
            ChangePageWithOverlays(model.CurrentPage, false);

        }

        /// <summary>
        /// BringToFront keeps the PDF control above its siblings. The search callbacks send each
        /// query to the control and clear the results when the search menu closes.
        /// </summary>
        private void AttachEvents()
        {

            pdfViewControl.BringToFront();
            model.PropertyChanged += PropertyChange;
            pdfViewControl.OnPageChanged += OnPageChange;
            pdfViewControl.OnPageTapped += OnPageTapped;
            pdfViewControl.OnLinkAction += OnLinkAction;
            pdfViewControl.OnDocLoaded += OnDocumentSet;

            // Search handlers
            OnSearchTextChange = (s, e) =>
            {
                pdfViewControl.FindText(e.Query);
            };

            OnCloseSearchMenu = (s, e) =>
            {
                pdfViewControl.ResetSearch();

            };
        }     
        /// <summary>
        /// Every object is null-checked because OnCreate may have finished early. Annotations are
        /// saved before the control is disposed, since it cannot save after disposal.
        /// </summary>
        private void DetachEvents()
        {

            if (model != null)
            {
                model.PropertyChanged -= PropertyChange;
            }
            //Searchevents 

            OnSearchTextChange = null;
            OnCloseSearchMenu = null;

            if (pdfViewControl != null)
            {
                pdfViewControl.OnPageChanged -= OnPageChange;
                pdfViewControl.OnPageTapped -= OnPageTapped;
                pdfViewControl.OnLinkAction -= OnLinkAction;
                pdfViewControl.OnDocLoaded -= OnDocumentSet;
                pdfViewControl.SaveAnnotations();
                pdfViewControl.Dispose();
            }

            if (tocSlider != null)
            {
                tocSlider.OnTocSliderClosed -= OnToggleClosed;
                tocSlider.OnSelectedToc -= OnSlectedToc;
                tocSlider.Dispose();
            }

            if (bookmarkButton != null)
            {
                bookmarkButton.Click -= OnBookmarkClick;
            }
        }

        /// <summary>
        /// Annotations are loaded only once the control reports that the document is loaded.
        /// </summary>
        private void OnDocumentSet(object sender, EventArgs e)
        {
            pdfViewControl.LoadAnnotations();
            Console.WriteLine("Document is Set");
        }

        /// <summary>
        /// Old overlays go at once, even before the async load. Callers that already changed the
        /// model, or that only need overlays redrawn, pass false. Exceptions from AddOverlays are
        /// logged here, because they would otherwise escape an async void method.
        /// </summary>
        private async void ChangePageWithOverlays(int page, bool modelPageChange)
        {
            RemoveOverlays();
            if (modelPageChange)
            {
                model.ChangePage(this, page);
            }
            try
            {
                await AddOverlays(page);
            }
            catch (Exception ex)
            {
                Factory.Loger.LogException("ADD_OVERLAYS", ex);
            }
        }

        /// <summary>
        /// Web links open the in-app web viewer. Mail links open a chooser for a mailto send. For
        /// GoToPage, LinkData must hold a decimal page number, because Int32.Parse throws on
        /// anything else.
        /// </summary>
        private async void OnLinkAction(object sender, LinkActionEventArgs e)
        {
            if (e.LinkType == PdfLinkTypes.Link)
            {
                if (!string.IsNullOrEmpty(e.LinkData))
                {
                    var vm = new WebViewModel { Url = e.LinkData, ShowsBrowseOutsideButton = true };
                    var navItem = new MWNavItem(Screens.WebViewer, vm, true);
                    GoTo(navItem);
                }
            }
            else if (e.LinkType == PdfLinkTypes.Mail)
            {
                var email = new Intent(Intent.ActionSendto, Uri.FromParts("mailto", e.LinkData, null));
                StartActivity(Intent.CreateChooser(email, string.Empty));
            }
            else if (e.LinkType == PdfLinkTypes.GoToPage)
            {
                ChangePageWithOverlays(Int32.Parse(e.LinkData), true);
            }
        }

        /// <summary>
        /// Returns the first overlay in list order that claims the tap. It returns null when none
        /// does or when no overlays have been built.
        /// </summary>
        private OverlayFactoryDroid GetTappedOverlay(EventArgs e)
        {
            if (overlays != null)
            {
                foreach (OverlayFactoryDroid overlay in overlays)
                {
                    if (overlay.TappedInside(e))
                    {
                        return overlay;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The dispatch goes by the annotation's type string: a web link, inline video, a TOC jump,
        /// or an email compose with request code 1. A tap that hits no overlay toggles the action
        /// bar and thumbnails together.
        /// </summary>
        private void OnPageTapped(object sender, EventArgs e)
        {
			OverlayFactoryDroid overlay = GetTappedOverlay(e);
			if (overlay != null)
			{
				if (overlay._annotation.Type == OverlayType.link.ToString())
				{
					OpenLinkFromOverlay(overlay._annotation);
				}
				else if (overlay._annotation.Type == OverlayType.video.ToString())
				{
					// Video annotations keep their source URL in JSON inside DataString, and the
					// shared player is created on first use.
					var videoData = JsonConvert.DeserializeObject<VideoAnnotation>(overlay._annotation.DataString);
					videoPlayer = this.VideoPlayer;
					videoPlayer.ShowVideo(videoData.SourceUrl);
				}
				else if (overlay._annotation.Type == OverlayType.toc.ToString())
				{
					var tocData = overlay._annotation.ExtractData<TableOfContentData>();
					// PageTo is stored as text and must parse as an integer.
					var page = Int32.Parse(tocData.PageTo);
					ChangePageWithOverlays(page, true);
				}
				else if (overlay._annotation.Type == "email")
				{
					EmailData eData = overlay._annotation.ExtractData<EmailData>();
					Intent email = new Intent(Intent.ActionSend);
					email.PutExtra(Intent.ExtraEmail, new string[] { eData.Email });
					email.SetType("message/rfc822");
					StartActivityForResult(email, 1);
				}
			}
			else
			{
				ShowTopAndBottomMenu(!this.SupportActionBar.IsShowing);
			}
        }

        /// <summary>
        /// Unlike OnLinkAction, this pushes a wrapped web screen that requires a network
        /// connection, and it navigates through AppRouter with this activity as context.
        /// </summary>
        private void OpenLinkFromOverlay(Annotation annotation)
        {
            var linkData = JsonConvert.DeserializeObject<LinkAnnotation>(annotation.DataString);
            var vm = new WebViewModel { Url = linkData.Url, ShowsBrowseOutsideButton = true };
            var navItem = new MWNavItem(Screens.WebViewer, vm, false);
            navItem.PresentationStyle = Domain.PresentationStyle.Push;            
            navItem.IsNetworkConnectionNecessary = true;
            navItem.WrapInDefaultContainer = true;
            AppRouter.GoTo(navItem, true, this);
        }
        /// <summary>
        /// The sender shows where a page change came from. The PDF control is not re-positioned
        /// when it caused the change, which avoids a feedback loop. TOC changes close the slider
        /// and bars only on portrait phones. Other changes hide the bars unless the slider itself
        /// sent them. Thumbnails and the text button always follow.
        /// </summary>
        private void PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage")
            {
                pdfViewControl.ResetSearchOnPageChange();

                if (sender != pdfViewControl)
                {
                    pdfViewControl.CurrentPageNumber = model.CurrentPage;

                }


                if (sender != tocSlider)
                {
                    if (sender is SelectedTocEventArgs)
                    {
                        if (this.IsPhone() && !this.IsLandscape())
                        {
                            tocSlider.Show(false);
                            ShowTopAndBottomMenu(false);
                            ToggleTocButtonColor();
                        }
                    }
                    else
                    {
                        ShowTopAndBottomMenu(false);
                    }
                }
                thumbsScroller.CurrentPage = model.CurrentPage;
                setTextViewVisibility();


            }
            else if (e.PropertyName == "HasBookmarkOnPage")
            {
                // The icon is swapped and redrawn so the button shows the new bookmark state.
                bookmarkIcon.IsSelected = model.HasBookmarkOnPage;
                bookmarkButton.SetImageDrawable(bookmarkIcon);
                bookmarkButton.Invalidate();
            }
        }

        /// <summary>
        /// The thumbnail strip and action bar are always shown or hidden together.
        /// </summary>
        public void ShowTopAndBottomMenu(bool show)
        {
            thumbsScroller.Show(show);
            if (show)
            {
                SupportActionBar.Show();
            }
            else
            {
                SupportActionBar.Hide();
            }
        } 

        private PagePresentationModes GetPagePresentationMode()
        {
            // Only portrait gives single pages. Landscape and any other reported orientation give
            // facing pages.
            var mode = PagePresentationModes.Facing;
            if (Resources.Configuration.Orientation.Equals(Android.Content.Res.Orientation.Portrait))
            {
				mode = PagePresentationModes.Single;
            }
            return mode;
        }
        /**
         *  Method for the pdfviewcontrol if the page change is made by the pdfviewcontrol itself.
         */
        public void OnPageChange(object sender, PageChangeEventArgs args)
        {
            // Worked spread check: spreads pair an even page with the next odd one. With pOld 4
            // and To 5, or pOld 5 and To 4, the move stays inside one spread, whose overlays
            // AddOverlays already loaded, so nothing is rebuilt. With 5 to 6 the overlays are
            // rebuilt. The model is changed with the control as sender, so PropertyChange does not
            // move the control again.
            if(model.CurrentPage != args.To){

                var  pOld = model.CurrentPage;

                oldstatusCounter = 0;
                statusCounter = 3; 
				model.ChangePage(pdfViewControl, args.To);
				
                ShowTopAndBottomMenu(false);
			
				if(isLandscape){
					if(!((pOld % 2 == 0 && args.To == pOld + 1)  || (pOld % 2 == 1 && args.To == pOld -1))){
						ChangePageWithOverlays(args.To, false);
					}
                   
				}else{
					ChangePageWithOverlays(args.To, false);
				}
				
            }else if(oldstatusCounter == 1){
                statusCounter = 1;
			}
        }

      
        /// <summary>
        /// The overlay list itself is kept. Handlers are detached here because AddOverlays attaches
        /// them unconditionally, and without this step every page change would add a duplicate
        /// subscription.
        /// </summary>
        private void RemoveOverlays()
        {
            overlaysContainer.RemoveAllViews();
            pdfViewControl.LayoutChange -= OnLayoutChanged;
            pdfViewControl.OnScroll -= OnScroll;
            pdfViewControl.OnZoomStarted -= OnZoomStarted;
            pdfViewControl.OnZoomFinished -= OnZoomFinished;
            pdfViewControl.OnOuterScroll -= OnOuterScroll;
        }

        /// <summary>
        /// Worked example: with the model on page 6, annotations belonging to page 6 or 7 build
        /// overlays, while annotations for page 5 are ignored. After each await the request number
        /// is checked, so a slower earlier load cannot overwrite a newer one.
        /// </summary>
        private async Task AddOverlays(int pageNumber)
        {
            RemoveOverlays();
            int request = ++overlaysRequest;

            var loaded = await model.GetAnnotationsForCurrentPage(pageNumber);
            if (request != overlaysRequest)
            {
                return;
            }
            annots = loaded;
            // The annotations' own page number is used here, not the requested pageNumber, so the
            // check below compares against the page the data really belongs to. An empty list
            // falls back to the requested page.
            int pageNum = annots?.FirstOrDefault()?.Page ?? pageNumber;

            isLandscape = this.IsLandscape();
			if(isLandscape) {
				List<Annotation> facingPageAnnotations = new List<Annotation>();
				// In landscape the facing page is the one before an odd page and the one after an
				// even page. Both pages' annotations are merged into one list so overlays cover
				// the whole spread. The parity of the requested page picks the facing page.
				if(pageNumber % 2 == 1){
					facingPageAnnotations = await model.GetAnnotationsForCurrentPage(pageNumber -1);
				}else{
					facingPageAnnotations = await model.GetAnnotationsForCurrentPage(pageNumber +1);
				}
				if (request != overlaysRequest)
				{
					return;
				}
				annots.AddRange(facingPageAnnotations);			
			}
			
            // Overlays are built only when the loaded annotations belong to the current page or
            // the next one. An empty list uses the requested page, and the view event handlers are
            // attached below in every case.
            if (pageNum == model.CurrentPage || pageNum == (model.CurrentPage +1))
            {
                // Screen size in pixels is recorded whenever overlays are built.
                Android.Util.DisplayMetrics dm = Resources.DisplayMetrics;
                widthInPixels = dm.WidthPixels;
                heightInPixels = dm.HeightPixels;
                // Each overlay is created from the control's current spacing, zoom and canvas
                // size, rendered with the same values, and added to the overlay layer.
                overlays = annots.ConvertAll((comp) => new OverlayFactoryDroid(ApplicationContext, comp, pdfViewControl.GetLeftSpacing, pdfViewControl.GetTopSpacing, pdfViewControl.GetCurrentZoom, pdfViewControl.ViewCanvasHeight, pdfViewControl.ViewCanvasWidth));
                overlays.ForEach((OverlayFactoryDroid overlay) =>
                {
                    overlay.RenderOverlays(pdfViewControl.GetLeftSpacing, pdfViewControl.GetTopSpacing, pdfViewControl.GetCurrentZoom, pdfViewControl.ViewCanvasHeight, pdfViewControl.ViewCanvasWidth);
                    overlaysContainer.AddView(overlay.OverlayView);
                });
            }
            // These handlers are attached even when no overlays were built, so a later
            // RemoveOverlays always has matching handlers to remove.
            pdfViewControl.LayoutChange += OnLayoutChanged;
            pdfViewControl.OnScroll += OnScroll;
            pdfViewControl.OnZoomStarted += OnZoomStarted;
            pdfViewControl.OnZoomFinished += OnZoomFinished;
            pdfViewControl.OnOuterScroll += OnOuterScroll;
            initZoom = pdfViewControl.GetCurrentZoom;


        }


        /// <summary>
        /// Returns the text between the first strStart and the next strEnd after it. For example,
        /// ("a[b]c", "[", "]") gives "b". It returns an empty string when either marker is absent.
        /// </summary>
        public static string getBetween(string strSource, string strStart, string strEnd)
        {
            if (strSource.Contains(strStart) && strSource.Contains(strEnd))
            {
                int Start, End;
                Start = strSource.IndexOf(strStart, 0) + strStart.Length;
                End = strSource.IndexOf(strEnd, Start);
                return strSource.Substring(Start, End - Start);
            }
            return "";
        }

        /// <summary>
        /// Only descendants are changed, not viewGroup itself. Nested groups are walked
        /// recursively.
        /// </summary>
        public static void enableDisableViewGroup(ViewGroup viewGroup, bool enabled)
        {
            int childCount = viewGroup.ChildCount;
            for (int i = 0; i < childCount; i++)
            {
                View view = viewGroup.GetChildAt(i);
                view.Enabled = enabled;
                if (view is ViewGroup)
                {
                    enableDisableViewGroup((ViewGroup)view, enabled);
                }
            }
        }

        /// <summary>
        /// Re-renders every overlay with the control's current spacing, zoom and canvas size after
        /// a layout change.
        /// </summary>
        private void OnLayoutChanged(object sender, EventArgs e)
		{
			if (e != null && overlays != null)
            {
                overlays.ForEach((OverlayFactoryDroid overlay) =>
                {
                    overlay.RenderOverlays(pdfViewControl.GetLeftSpacing, pdfViewControl.GetTopSpacing, pdfViewControl.GetCurrentZoom, pdfViewControl.ViewCanvasHeight, pdfViewControl.ViewCanvasWidth);
                });

            }
		}

        /// <summary>
        /// Overlays are hidden while a zoom gesture runs and shown again when it finishes, because
        /// their positions only fit the zoom they were rendered at.
        /// </summary>
        private void OnZoomStarted(object sender, EventArgs e)
        {
            if (sender != null)
            {

                if (overlays != null)
				{
					overlays.ForEach((OverlayFactoryDroid overlay) =>
					{
                        overlay.OverlayView.Visibility = ViewStates.Invisible;
					});
                }
            }
		}
		

        private void OnZoomFinished(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (overlays != null)
                {
                    overlays.ForEach((OverlayFactoryDroid overlay) =>
                    {
                       overlay.OverlayView.Visibility = ViewStates.Visible; 
                    });
                }
            }
        }

        
        /// <summary>
        /// The scroll offsets come from the sender cast to the PDF control, while the canvas width
        /// is read from the field.
        /// </summary>
        private void OnScroll(object sender, EventArgs e)
        {
			if (sender != null)
			{
                if (overlays != null) {
                    overlays.ForEach((OverlayFactoryDroid overlay) =>
                    {
                    overlay.ScrollOverlays((sender as MWPdfViewCtrl).HScrollPos, (sender as MWPdfViewCtrl).VScrollPos, pdfViewControl.ViewCanvasWidth);
                    });
                }
				
			}
		}

        /// <summary>
        /// Scrolling outside the page area hides the overlays. Only the zoom-finished handler or
        /// CheckVisibility makes them visible again.
        /// </summary>
        private void OnOuterScroll(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if (overlays != null) {
                    overlays.ForEach((OverlayFactoryDroid overlay) =>
                    {
                                overlay.OverlayView.Visibility = ViewStates.Invisible;
                    });

                }
            }
        }

        private void CheckVisibility()
        {
            if (overlays != null)
            {
                overlays.ForEach((OverlayFactoryDroid overlay) =>
                {
                        overlay.OverlayView.Visibility = ViewStates.Visible;
                });
            }
        }

        

        /// <summary>
        /// On rotation the presentation mode is recomputed and zoom is reset to 1. Overlays are
        /// rebuilt for the control's current page without changing the model page.
        /// </summary>
        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            pdfViewControl.PagePresentation = GetPagePresentationMode();
            pdfViewControl.Zoom = 1f;
            AdjustControls();
            InvalidateOptionsMenu();
            ChangePageWithOverlays(pdfViewControl.CurrentPage,false);
            statusCounter = 2;

        }

        /// <summary>
        /// Only phones are adjusted. The nav bar and title are set to the action bar height, and
        /// the thumbnail size follows orientation: Medium in landscape, Large in portrait. The seek
        /// bar is used only in portrait.
        /// </summary>
        private void AdjustControls()
        {
            if (this.IsPhone())
            {
                var height = this.GetActionBarHeight();

                var layoutParms = (NavBarControl.LayoutParameters as LinearLayout.LayoutParams);
                layoutParms.Height = height;
                NavBarControl.LayoutParameters = layoutParms;
           
                tocSlider.ApplyStyle();

                thumbsScroller.UseSeekBar = !this.IsLandscape();
                var thumbnailsType = this.IsLandscape() ? ThumbnailsImageSizeType.Medium : ThumbnailsImageSizeType.Large;
                var adapter = thumbsScroller.Adapter as DocumentThumbnailsAdapter;
                adapter.SetImageSize(thumbnailsType);
                adapter.NotifyDataSetChanged();
                thumbsScroller.Adapter = adapter;
                thumbsScroller.Invalidate();

                layoutParms = ActionBarTitle.LayoutParameters as LinearLayout.LayoutParams;
                layoutParms.Height = height;
                ActionBarTitle.LayoutParameters = layoutParms;
            }

        }

        /// <summary>
        /// The thumbnail decision uses the slider state from before the toggle. Opening the slider
        /// hides the thumbnails, and closing it restores their last state.
        /// </summary>
        public override void OnHomeClick()
        {
            if (tocSlider.IsVisible)
            {
                thumbsScroller.Show(thumbsScroller.LastState);
            }
            else
            {
                thumbsScroller.Show(false, true);
            }
            tocSlider.Show(!tocSlider.IsVisible);
            ActionBarHomeButton.TintColor = TocButtonColor;
            ActionBarHomeButton.Invalidate();
        }

        public override void OnBackPressed()
        {
            // Back first closes a visible video and only leaves the screen when no video is
            // showing.
            if (videoPlayer != null && videoPlayer.IsShown)
            {
                videoPlayer.CloseVideo();
            }
            else {
                base.OnBackPressed();
            }
            
        }

        public override void OnBeforeInvokeMenuItem(object sender, OptionsMenuBeforeInvokeEventArgs e)
        {
            
            // The issue-detail item gets a fresh IssueViewModel for this issue, and base handling
            // is skipped for it. All other items go to the base handler.
            if (e.SelectedItem.NavigationItem.Screen == Screens.IssueDetail)
            {
                e.SelectedItem.NavigationItem.ViewModel = new IssueViewModel(model.Issue, Factory, false);
            }
            else
            {
                base.OnBeforeInvokeMenuItem(sender, e);
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            var result = base.OnCreateOptionsMenu(menu);
            // The bookmark button is the action view of the menu item, so it exists only after the
            // menu is created. The share content is also set once the menu exists.
            var item = menu.FindItem(Resource.Id.action_bookmark);
            bookmarkButton = item.ActionView as ImageView;
            bookmarkButton.Click += OnBookmarkClick;
            bookmarkButton.SetImageDrawable(bookmarkIcon);
            SetShareContent();


            return result;
        }

        private void OnBookmarkClick(object sender, EventArgs e)
        {
            // Toggles the bookmark on the current page and refreshes the view models in the back
            // stack. The icon follows through the "HasBookmarkOnPage" branch of PropertyChange.
            model.ToggleBookmarkOnCurrentPage();
            AppRouter.RefreshViewModelsInBackstackAsync();
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            // The control may be null if OnCreate finished early.
            if (pdfViewControl != null)
            {
                pdfViewControl.PurgeMemory();
            }
        }

        protected override void OnDestroy()
        {
            // Handlers are detached and annotations saved before base.OnDestroy. GC.Collect then
            // forces a collection.
            DetachEvents();
            GC.Collect();
            base.OnDestroy();
        }

        /// <summary>
        /// Runs on a background task. It returns the local video path if the file exists. Otherwise
        /// it returns the source URL of the issue video with the same file name, or the local path
        /// if no such video exists.
        /// </summary>
        private Task<string> GetVideFile(string videoFileName)
        {
            return Task.Factory.StartNew<string>(() =>
                    {
                        var videoFolderPath = model.Factory.Storage.GetVideoPath(model.Issue, videoFileName);
                        if (!File.Exists(videoFolderPath))
                        {
                            VideoAnnotation video = model.Factory.Issues.GetVideos(model.Issue).FirstOrDefault(videoAnnot => videoAnnot.FileName == videoFileName);
                            if (video != null)
                            {
                                videoFolderPath = video.SourceUrl;
                            }
                        }
                        return videoFolderPath;
                    });
        }
    }
}
