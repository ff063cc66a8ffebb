/*
 * Wraps the PDFNet viewer control for the app's document screen and exposes it through
 * IDocumentViewer as page, zoom and presentation-mode properties plus plain events. Initialize
 * sets up rendering and caching, creates the ToolManager and wires PDFNet and tool events to
 * private handlers. Those handlers turn the events into this class's events and keep the
 * SearchResults overlay in step. SetModel must come before LoadDocument, LoadAnnotations or
 * SaveAnnotationsAsync, since each reads the model's file path, issue or factory. Annotations are
 * loaded from and saved to an XFDF file in issue storage, and merges into the document run under
 * the document lock.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using pdftron;
using pdftron.PDF;
using pdftron.PDF.Tools;
using pdftron.FDF;

using Java.Util;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;

using ValvoLin.Utilities.Shared;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Initialize must run after construction, because toolManager and searchResults stay null
    /// until then and the draw, layout and gesture handlers all use searchResults.
    /// </summary>
    public class MWPdfViewCtrl : PDFViewCtrl, IDocumentViewer
    {
        public event EventHandler OnPageTapped;
        public event EventHandler<Controls.PageChangeEventArgs> OnPageChanged;
        public event EventHandler OnTextSearchStarted;
        public event EventHandler OnTextSearchEnded;
        public event EventHandler OnDocLoaded;
        public event EventHandler<LinkActionEventArgs> OnLinkAction;
        public event EventHandler OnLayoutChanged;
        public event EventHandler OnScroll;
        public event EventHandler OnOuterScroll;
        public event EventHandler OnZoomFinished;
        public event EventHandler OnZoomStarted;
        public event EventHandler OnDoubleTap;

        /// <summary>
        /// Created in Initialize and also assigned to the base ToolManager property; all tap, move,
        /// up, scale and scroll events come from it.
        /// </summary>
        private ToolManager toolManager;

        /// <summary>
        /// Set by LoadDocument from the model before any open attempt, so IsShowingDocument can
        /// still be false here even when this is non-empty, if the open failed.
        /// </summary>
        private string currentDocumentPath;
        private string backgroundColorHex;

        private PdfViewModel model;

        private bool isPdfNetAlreadyInitialized = false;
        private bool eventHandlersAreLinked = false;
        private bool annotationsEnabled = true;

        /// <summary>
        /// Overlay that keeps the current text-search hits; it is created last in Initialize and is
        /// drawn in DispatchDraw and repositioned after layout and gestures.
        /// </summary>
        private SearchResults searchResults;

        public MWPdfViewCtrl (Android.Content.Context context)
            : base(context, null)
        {
        }

        public MWPdfViewCtrl (Android.Content.Context context, Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public MWPdfViewCtrl (Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }
            
        /// <summary>
        /// Guard read by SaveAnnotationsAsync; while it is true, another save call does nothing.
        /// </summary>
        public bool IsSavingAnnotations { get; set; }
        public float Zoom
        {
            get
            {
                return (float)base.Zoom;
            }

            // The base zoom is a double, so the comparison is done after casting it to float;
            // setting 1.5f when the base holds 1.5 skips the SetZoom call.
            set
            {
                //zooms document to specified zoom level
                if ((float)base.Zoom != value)
                    SetZoom(value, false);
            }
        }

        public int CurrentPageNumber
        {
            get
            {
                // Reports 0 instead of asking the base control whenever no document is loaded.
                if (!IsShowingDocument)
                    return 0;

                return base.CurrentPage;
            }

            set
            {
                base.CurrentPage = value;
            }
        }

        public string BackgroundColorHex
        {
            get { return backgroundColorHex; }
            set {
                var white = global::Android.Graphics.Color.White;
                SetBackgroundColor(white.R, white.G, white.B, false);
                backgroundColorHex = value;
            }
        }

        public string CurrentDocumentPath
        {
            get { return currentDocumentPath; }
        }

        #region Special modes

        /// <summary>
        /// Converts through the two Parse overloads in opposite directions; a mode neither switch
        /// covers throws NotSupportedException on get or set.
        /// </summary>
        public Domain.PagePresentationModes PagePresentation
        {
            get
            {
                return Parse(PagePresentationMode);
            }

            set
            {
                PagePresentationMode = Parse(value);
            }
        }

        #endregion

        public bool IsShowingDocument
        {
            get
            {
                // False while no model has been set or LoadDocument has not recorded a path.
                if (model == null || string.IsNullOrEmpty(currentDocumentPath))
                    return false;

                // A NullReferenceException thrown while reading Doc is reported as no document
                // rather than passed to the caller.
                try {
                    return Doc != null;
                } catch (NullReferenceException) {
                    return false;
                }
            }
        }
        
        public bool Hidden
        {
            // Both Invisible and Gone count as hidden.
            get { return Visibility != ViewStates.Visible; }
            set { Visibility = value.ToViewState(); }
        }

        public double GetCurrentZoom { get { return base.Zoom; } }
        /// <summary>
        /// Half the gap between the view canvas and the page canvas, i.e. the left margin when the
        /// page is centred; a 1200-wide view over a 900-wide canvas gives 150.
        /// </summary>
        public double GetLeftSpacing
        {
            get
            {
                var metrics = this.Resources.DisplayMetrics;
                return (ViewCanvasWidth - CanvasWidth) / 2.0;
            }
        }
        /// <summary>
        /// Same calculation on the vertical axis, giving the top margin of centred content.
        /// </summary>
        public double GetTopSpacing
        {
            get
            {
                var metrics = this.Resources.DisplayMetrics;
                return (ViewCanvasHeight - CanvasHeight) / 2.0;
            }
        }


        #region Setup

        /// <summary>
        /// Static so PDFNet can be initialised with the raw resource and key before any viewer
        /// instance exists.
        /// </summary>
        public static void SetLicence(Android.Content.Context context)
        {
            PDFNet.Initialize(context, Resource.Raw.pdftron, "YOUR_PDFNET_LICENSE_KEY");
        }

        /* API Handlers */

        public void Initialize ()
        {
            if (!isPdfNetAlreadyInitialized) {
                isPdfNetAlreadyInitialized = true;
            }

			// Cache setup runs first so the viewer cache size is in place before the rest of the
			// rendering options.
			InitCacheSize ();
			SetWillNotDraw (false);
			SetImageSmoothing (true);
			SetPageSpacing (0, 0, 0, 0);
			SetHighlightFields (true);
            // Progressive rendering is turned on only for devices that are not phones.
            SetProgressiveRendering(!Context.IsPhone());
            SetCaching(true);

            BringToFront();
            // Relative limits keep zoom between 1 and 10 times the base control's reference zoom.
            SetZoomLimits(PDFViewCtrl.ZoomLimitModes.Relative, 1, 10);
                                    
            // The ToolManager has to exist before LinkEventHandlers, which subscribes to its
            // events.
            toolManager = new ToolManager (this);
            LinkEventHandlers();

            this.ToolManager = toolManager;

            searchResults = new SearchResults(this);                                 
        }

        public void InitCacheSize()
        {
            PDFNet.SetDefaultDiskCachingEnabled(true);

            // TotalMemory is the runtime's current heap size, not its maximum; on an
            // extra-high-density screen a 200,000,000-byte heap gives a 120,000,000-byte cache.
            var maxMem = Java.Lang.Runtime.GetRuntime().TotalMemory();
            SetCaching(true);
            uint capacity;

            // Density is tested first, so an extra-high-density phone gets the 0.6 share rather
            // than the phone share of 0.4.
            if (Resources.DisplayMetrics.DensityDpi == global::Android.Util.DisplayMetricsDensity.Xhigh) {
                capacity = (uint)(maxMem * 0.6);
            } else if (Context.IsPhone()) {
                capacity = (uint)(maxMem * 0.4);
            } else {
                capacity = (uint)(maxMem * 0.5);
            }
            PDFNet.SetViewerCache(capacity, false);
        }

        public void SetModel(PdfViewModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Tries to open the model's file up to three times, purging memory and waiting 100 ms
        /// after each failure. After the third failure it logs the exception with the issue id,
        /// title and publication and returns without throwing, leaving Doc unchanged.
        /// </summary>
        public void LoadDocument()
        {
            this.currentDocumentPath = model.FilePath;

            DestroyDrawingCache();
            int count = 0;
            // count grows only on failure; a successful open leaves the loop through break.
            while (count < 3) {
                try {
                    Doc = new PDFDoc(model.FilePath);
                    break;
                } catch (System.Exception ex) {
                    PurgeMemory();
                    System.Threading.Thread.Sleep(100);
                    if (++count == 3) {
                        var settings = new SettingsDict("IssueId", model.Issue.Id, "Title", model.Issue.Title, "Publication", model.Issue.PublicationTitle);

                        model.Factory.Loger.LogException("VIEWER_SET_DOC", ex, true, settings);
                    }
                } 
            }
        }

        /// <summary>
        /// Opens the model's download item by URL, passing an empty string as the second argument
        /// and the item's temporary destination as the third.
        /// </summary>
        public void OpenURL()
        {
            var item = model.GetDocumentDownloadItem();
            OpenUrlAsync(item.Url, string.Empty, item.TempDestination);
        }

        /// <summary>
        /// Loads the issue's XFDF annotation file when annotations are enabled and the file exists.
        /// A parse failure is logged asynchronously and the document is shown without annotations.
        /// </summary>
        public void LoadAnnotations()
        {
            if (annotationsEnabled) {
                FDFDoc annotsDoc = null;

                var path = model.Factory.Storage.GetIssueItemPath(model.Issue, IssueFileItemTypes.FDFFile);

                if (System.IO.File.Exists(path)) {
                    try {
                        annotsDoc = FDFDoc.CreateFromXFDF(path);
                    } catch (Exception ex) {
                        model.Factory.Loger.LogExceptionAsync("ANNOTS_EX", ex, new SettingsDict("IssueId", model.Issue.Id));
                        annotsDoc = null;
                    }
                }

                if (annotsDoc != null) {
                    // The merge runs on a background task, so this method returns before the
                    // annotations are in the document; the lock keeps rendering from touching Doc
                    // mid-merge.
                    Task.Factory.StartNew(() =>
                    {
                        DocLock(true);
                        try {
                            Doc.FDFMerge(annotsDoc);
                        } finally {
                            DocUnlock();
                        }
                    });
                }
            }
        }
                        
        /// <summary>
        /// Awaits the save before disposing, because Dispose closes the document the annotations
        /// are extracted from.
        /// </summary>
        public async Task SaveAndDispose()
        {
            await SaveAnnotationsAsync();
            Dispose();
        }

        #region Annotations

        public void SaveAnnotations()
        {
        }

        /// <summary>
        /// Extracts only the annotations and writes them as XFDF over the issue's annotation file.
        /// The method contains no await, so the work completes on the calling thread. The flag is
        /// cleared in finally, so a failed write does not block later saves, though the exception
        /// still reaches the caller.
        /// </summary>
        public async Task SaveAnnotationsAsync()
        {
            var path = model.Factory.Storage.GetIssueItemPath(model.Issue, IssueFileItemTypes.FDFFile);

            if (!IsSavingAnnotations) {
                if (Doc != null) {
                    IsSavingAnnotations = true;
                    try {
                        var fdf = Doc.FDFExtract(PDFDoc.ExtractFlag.AnnotsOnly);
                        fdf.SaveAsXFDF(path);
                    } finally {
                        IsSavingAnnotations = false;
                    }
                }
            }
        }

        #endregion

        #region Search

        public void FindText (string text)
        {
            // Passes false for all four options of the base overload.
            FindText (text, false, false, false, false);
        }

        #endregion
        #region Touch Handlers

        void LinkEventHandlers()
        {
            // The flag keeps a second Initialize call from subscribing every handler twice.
            if (!eventHandlersAreLinked) {
                base.OnSetDoc += new EventHandler<PDFViewCtrl.OnSetDocEventArgs>(base_OnSetDoc);
                this.OnPageChanged += new EventHandler<Torritix.MineLia.Mobile.Controls.PageChangeEventArgs>(base_OnPageChange);
                base.PageNumberChanged += new EventHandler<PDFViewCtrl.PageNumberChangedEventArgs>(base_OnPageNumberChanged);
                base.TextSearchStarted += new EventHandler<PDFViewCtrl.TextSearchStartedEventArgs>(base_TextSearchStarted);
                base.TextSearchEnded += new EventHandler<PDFViewCtrl.TextSearchEndedEventArgs>(base_TextSearchEnded);
                toolManager.SingleTapConfirmed += new EventHandler<ToolManager.SingleTapConfirmedEventArgs>(OnSingleTap);
                toolManager.Move += new EventHandler<ToolManager.MoveEventArgs>(OnMove);
                toolManager.Up += new EventHandler<ToolManager.UpEventArgs>(OnUp);
                toolManager.ScaleBegin += new EventHandler<ToolManager.ScaleBeginEventArgs>(ScaleBegin);
                toolManager.ScrollChanged += new EventHandler<ToolManager.ScrollChangedEventArgs>(ScrollChanged);
                eventHandlersAreLinked = true;
            }
        }

        void UnlinkEventHandlers()
        {
            if (eventHandlersAreLinked) {
                // Removing with a new delegate instance works because delegates compare equal when
                // their target and method match.
                base.OnSetDoc -= new EventHandler<PDFViewCtrl.OnSetDocEventArgs>(base_OnSetDoc);
                base.PageNumberChanged -= new EventHandler<PDFViewCtrl.PageNumberChangedEventArgs>(base_OnPageNumberChanged);
                base.TextSearchStarted -= new EventHandler<PDFViewCtrl.TextSearchStartedEventArgs>(base_TextSearchStarted);
                base.TextSearchEnded -= new EventHandler<PDFViewCtrl.TextSearchEndedEventArgs>(base_TextSearchEnded);
                toolManager.SingleTapConfirmed -= new EventHandler<ToolManager.SingleTapConfirmedEventArgs>(OnSingleTap);
                toolManager.Move -= new EventHandler<ToolManager.MoveEventArgs>(OnMove);
                toolManager.Up -= new EventHandler<ToolManager.UpEventArgs>(OnUp);
                toolManager.ScaleBegin -= new EventHandler<ToolManager.ScaleBeginEventArgs>(ScaleBegin);
                toolManager.ScrollChanged -= new EventHandler<ToolManager.ScrollChangedEventArgs>(ScrollChanged);
                eventHandlersAreLinked = true;
            }
        }
        #endregion

        #region View Pager Events

        /// <summary>
        /// Forwards the tool manager's scroll change as OnScroll, passing the tool's event args.
        /// </summary>
        void ScrollChanged(object sender, ToolManager.ScrollChangedEventArgs e)
        {
            if (OnScroll != null)
                OnScroll(this, e);
        }
        #endregion
        #region Private Methods and Helpers

        void base_TextSearchStarted(object sender, PDFViewCtrl.TextSearchStartedEventArgs e)
        {
        }


        void base_OnPageChange(object sender, Controls.PageChangeEventArgs e)
        {
        }

        void base_OnPageNumberChanged(object sender, PDFViewCtrl.PageNumberChangedEventArgs e)
        {
            // Selection is cleared before listeners hear of the page change, so they never see a
            // selection left over from the old page.
            ClearSelection();
            if (OnPageChanged != null)
            {
                OnPageChanged.Invoke(this, new Controls.PageChangeEventArgs()

                {
                    From = e.OldPage,
                    To = e.CurPage
                });
            }
        }

        void base_TextSearchEnded(object sender, PDFViewCtrl.TextSearchEndedEventArgs e)
        {
            // Stores the finished search's result in the overlay that DispatchDraw paints.
            searchResults.SetSearchResult(e.Result);
        }

        void base_OnSetDoc(object sender, PDFViewCtrl.OnSetDocEventArgs e)
        {
            // Moves the view to the model's saved page, tells the model about that page, and only
            // then raises OnDocLoaded with the base control as sender.
            CurrentPageNumber = model.CurrentPage;
            model.ChangePage(this, model.CurrentPage);
            if (OnDocLoaded != null) {
                OnDocLoaded(sender, e);
            }
        }

        /// <summary>
        /// Returns the annotation under a tap, or null when there is none or the lookup throws.
        /// </summary>
        PdfAnnotation GetAnnotationOnTap(ToolManager.SingleTapConfirmedEventArgs tapEventArgs)
        {
            PdfAnnotation anc = null;

            // Adding 0.5 before truncating rounds non-negative coordinates to the nearest pixel:
            // 10.6 becomes 11 and 10.4 becomes 10.
            var dx = (int)(tapEventArgs.P0.GetX() + 0.5);
            var dy = (int)(tapEventArgs.P0.GetY() + 0.5);
            DocLock(true);
            try {
                var annot = GetAnnotationAt(dx, dy);
                if (annot != null && annot.IsValid()) {
                    anc = new PdfAnnotation(annot);
                }
            } catch (System.Exception) {
            } finally {
                DocUnlock();
            }

            return anc;
        }

        private void ScaleBegin(object sender, ToolManager.ScaleBeginEventArgs args)
        {
            // Handled stays false so the tool manager goes on with its own pinch handling; search
            // highlights are removed while the scale changes.
            args.Handled = false;
            searchResults.ClearDrawings();
        }

        void OnUp(object sender, ToolManager.UpEventArgs args)
        {
            // After any touch-up the search highlights are placed again for the new view position.
            args.Handled = false;
            searchResults.SelectSearchResults();

            // Raised on every touch-up, not only after a pinch.
            if (OnZoomFinished != null)
                OnZoomFinished(this, args);

            // OnScroll is raised here only when P1 equals 4.
            if (args.P1 == 4 && OnScroll != null)
                OnScroll(this, args);
        }

        void OnMove(object sender, ToolManager.MoveEventArgs args)
        {
            // Highlights are placed again on every move so they follow the page while it is
            // dragged.
            args.Handled = false;
            searchResults.SelectSearchResults();

            if (OnOuterScroll != null)
                OnOuterScroll(this, args);
        }

        /// <summary>
        /// Handles a confirmed tap in three cases. With no annotation it raises OnPageTapped; with
        /// an annotation of a type other than Other it raises OnLinkAction with its data and type.
        /// With an Other annotation it marks the tap unhandled for the tool manager. Any exception
        /// ends the handling silently.
        /// </summary>
        void OnSingleTap(object sender, ToolManager.SingleTapConfirmedEventArgs args)
        {
            try {
                var anc = GetAnnotationOnTap(args);

                if (anc == null) {
                    if (OnPageTapped != null)
                        OnPageTapped(sender, args);
                } else if (anc != null && anc.AnnotationType != PdfLinkTypes.Other) {
                    if (OnLinkAction != null)
                        OnLinkAction(sender, new LinkActionEventArgs()
							{
								LinkData = anc.AnnotationData,
								LinkType = anc.AnnotationType
							});
                } else {
                    args.Handled = false;
                }
            } catch (System.Exception) {
            }
        }

        /// <summary>
        /// These two Parse overloads must stay exact inverses of each other, because
        /// PagePresentation converts in one direction when it is set and in the other when it is
        /// read. The app's mode names don't match PDFNet's one to one. For example, the app's
        /// Facing maps to FacingCover and FacingCover maps to Facing.
        /// </summary>
        PDFViewCtrl.PagePresentationModes Parse(Domain.PagePresentationModes mode)
        {
            switch (mode) {
                case Domain.PagePresentationModes.FacingCover:
                    return PDFViewCtrl.PagePresentationModes.Facing;
                case Domain.PagePresentationModes.FacingContinuous:
                    return PDFViewCtrl.PagePresentationModes.FacingCont;
                case Domain.PagePresentationModes.FacingCoverContinuous:
                    return PDFViewCtrl.PagePresentationModes.FacingCoverCont;
                case Domain.PagePresentationModes.Facing:
                    return PDFViewCtrl.PagePresentationModes.FacingCover;
                case Domain.PagePresentationModes.SingleContinuous:
                    return PDFViewCtrl.PagePresentationModes.SingleCont;
                case Domain.PagePresentationModes.Single:
                    return PDFViewCtrl.PagePresentationModes.Single;
                default:
                    throw new NotSupportedException();
            }
        }

        Domain.PagePresentationModes Parse(PDFViewCtrl.PagePresentationModes mode)
        {
            switch (mode) {
                case PDFViewCtrl.PagePresentationModes.Facing:
                    return Domain.PagePresentationModes.FacingCover;
                case PDFViewCtrl.PagePresentationModes.FacingCont:
                    return Domain.PagePresentationModes.FacingContinuous;
                case PDFViewCtrl.PagePresentationModes.FacingCoverCont:
                    return Domain.PagePresentationModes.FacingCoverContinuous;
                case PDFViewCtrl.PagePresentationModes.FacingCover:
                    return Domain.PagePresentationModes.Facing;
                case PDFViewCtrl.PagePresentationModes.SingleCont:
                    return Domain.PagePresentationModes.SingleContinuous;
                case PDFViewCtrl.PagePresentationModes.Single:
                    return Domain.PagePresentationModes.Single;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The search overlay is drawn after the children so it appears above the rendered pages.
        /// </summary>
        protected override void DispatchDraw(Canvas canvas)
        {
            base.DispatchDraw(canvas);

            searchResults.Draw(canvas);
        }

        /// <summary>
        /// Highlights are recomputed after every layout pass, since the canvas geometry they depend
        /// on may have changed.
        /// </summary>
        protected override void OnLayout(bool p0, int p1, int p2, int p3, int p4)
        {
            base.OnLayout(p0, p1, p2, p3, p4);

            searchResults.SelectSearchResults();
        }
            
        #endregion
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Handlers are unlinked while toolManager is still set, because unlinking unsubscribes
            // from its events.
            UnlinkEventHandlers();

            model = null;
            toolManager = null;

            ClearDisappearingChildren();

            DestroyDrawingCache();
            RemoveAllViews();

            // The document is closed, memory purged and the native viewer destroyed before the
            // base Dispose runs; annotations are not saved here, which is why SaveAndDispose saves
            // first.
            CloseDoc();
            PurgeMemory();
            Destroy();

            base.Dispose(disposing);
        }

        public void ResetSearch()
        {
            // Drops all stored search hits and their drawings.
            searchResults.Reset();
        }

        public void ResetSearchOnPageChange()
        {
            // Clears the results only when there are some and they belong to a page other than the
            // one now shown.
            if (searchResults.HasResults  && searchResults.CurrentPage != CurrentPage) {
                searchResults.Reset();
            }
        }
    }

    /// <summary>
    /// WebView with a transparent background and JavaScript and image loading turned on; each of
    /// the four constructors runs the same Initialize.
    /// </summary>
    public class HtmlAnnotationView : WebView
    {
        public HtmlAnnotationView(Context context) : base(context)
        {
            Initialize();
        }

        public HtmlAnnotationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public HtmlAnnotationView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        public HtmlAnnotationView(Context context, IAttributeSet attrs, int defStyleAttr, bool privateBrowsing) : base(context, attrs, defStyleAttr, privateBrowsing)
        {
            Initialize();
        }
            
        void Initialize()
        {
            this.SetBackgroundColor(Color.Transparent);

            this.ComputeScroll();
            
            Settings.LoadWithOverviewMode = true;
            Settings.JavaScriptEnabled = true;
            Settings.LoadsImagesAutomatically = true;

            Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Reports that it is never in touch mode, and OnTouchEvent returns false, so this view
        /// consumes no touch events.
        /// </summary>
        public override bool IsInTouchMode { get { return false; } }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }
    }

    /// <summary>
    /// Holds an icon glyph string; FAPlay is a public static field rather than a constant, so any
    /// code can reassign it.
    /// </summary>
    public class FontAwesome
    {
        public FontAwesome()
        {
        }
        public static string FAPlay = "\uF144";
    }
}
