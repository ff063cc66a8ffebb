// Stand-in for the PDFTron PDFNet SDK's viewer, pdftron.PDF.PDFViewCtrl (a view that renders a PDFDoc).
// It draws nothing. It holds the open document and answers from the file: page count, the current page
// and page changes (PageNumberChanged; a horizontal swipe turns the page), the links under a point, GoTo actions, and text search in the
// pages' content-stream text (the page and a rough box of each hit). Zoom is kept as a factor of the
// fitted page (1 = the page fits the view); page points and screen points convert through that layout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Views;
using Vendors.Pdf;

namespace pdftron.PDF
{
    public class PDFViewCtrl : ViewGroup
    {
        public enum PagePresentationModes
        {
            Single,
            SingleCont,
            Facing,
            FacingCont,
            FacingCover,
            FacingCoverCont
        }

        public enum ZoomLimitModes
        {
            Relative
        }

        public enum TextSearchResults
        {
            NotFound,
            ResultFound
        }

        public class OnSetDocEventArgs : EventArgs
        {
        }

        public class PageNumberChangedEventArgs : EventArgs
        {
            public PageNumberChangedEventArgs(int oldPage, int curPage)
            {
                OldPage = oldPage;
                CurPage = curPage;
            }
            public int OldPage { get; private set; }
            public int CurPage { get; private set; }
        }

        public class TextSearchStartedEventArgs : EventArgs
        {
        }

        public class TextSearchEndedEventArgs : EventArgs
        {
            public TextSearchEndedEventArgs(TextSearchResults result) { Result = result; }
            public TextSearchResults Result { get; private set; }
        }

        /// <summary>The selected text on one page, as quads in page coordinates.</summary>
        public class Selection
        {
            readonly QuadPoint[] quads;
            internal Selection(QuadPoint[] quads) { this.quads = quads; }
            public QuadPoint[] GetQuads() { return quads; }
        }

        public event EventHandler<OnSetDocEventArgs> OnSetDoc;
        public event EventHandler<PageNumberChangedEventArgs> PageNumberChanged;
        public event EventHandler<TextSearchStartedEventArgs> TextSearchStarted;
        public event EventHandler<TextSearchEndedEventArgs> TextSearchEnded;

        readonly object docLock = new object();
        PDFDoc doc;
        int currentPage;
        double zoom = 1, zoomMin = 0, zoomMax = double.MaxValue;
        PagePresentationModes presentation = PagePresentationModes.SingleCont;
        int hScroll, vScroll;

        // The last search hit: its page and where it lies in the page text.
        int selPage;
        QuadPoint[] selQuads = new QuadPoint[0];
        string lastSearch;
        int lastHitPage, lastHitStart = -1, lastHitEnd = -1;

        // Touch tracking for the tool manager.
        MotionEvent downEvent;
        float downX, downY;
        bool moved;

        public PDFViewCtrl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PDFViewCtrl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public pdftronprivate.PDF.Tools.ToolManager ToolManager { get; set; }

        #region Document and pages

        /// <summary>Setting a document shows its first page and raises OnSetDoc.</summary>
        public PDFDoc Doc
        {
            get { return doc; }
            set
            {
                if (value == null) {
                    CloseDoc();
                    return;
                }
                lock (docLock) {
                    doc = value;
                    currentPage = doc.PageCount > 0 ? 1 : 0;
                    zoom = Clamp(1);
                    hScroll = vScroll = 0;
                    ClearSearch();
                }
                // The device host has no layout pass: a viewer not laid out yet fills the screen, as on a phone.
                var m = Resources?.DisplayMetrics;
                if ((Width == 0 || Height == 0) && m != null && m.WidthPixels > 0)
                    Layout(0, 0, m.WidthPixels, m.HeightPixels);
                var h = OnSetDoc;
                if (h != null) h(this, new OnSetDocEventArgs());
            }
        }

        public int GetPageCount()
        {
            var d = doc;
            return d == null ? 0 : d.PageCount;
        }

        /// <summary>The page shown, from 1 (0 with no document). Setting a page outside the document is ignored.</summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                int old = currentPage;
                if (doc == null || value < 1 || value > doc.PageCount || value == old) return;
                currentPage = value;
                hScroll = vScroll = 0;
                var h = PageNumberChanged;
                if (h != null) h(this, new PageNumberChangedEventArgs(old, value));
            }
        }

        public PagePresentationModes PagePresentationMode
        {
            get { return presentation; }
            set { presentation = value; }
        }

        public void CloseDoc()
        {
            lock (docLock) {
                doc = null;
                currentPage = 0;
                ClearSearch();
            }
        }

        public void Destroy()
        {
            CloseDoc();
        }

        /// <summary>Pause and Resume stop and restart rendering; nothing is rendered here.</summary>
        public void Pause() { }

        public void Resume() { }

        /// <summary>Frees what was read for drawing and searching; the page text is read again when needed.</summary>
        public void PurgeMemory()
        {
            var d = doc;
            if (d != null) d.File.PurgeTextCache();
        }

        public void DocLock(bool cancelThreads)
        {
            Monitor.Enter(docLock);
        }

        public void DocUnlock()
        {
            if (Monitor.IsEntered(docLock)) Monitor.Exit(docLock);
        }

        /// <summary>Downloads the PDF at url (to cacheFile, or a temporary file) and then shows it, on the calling thread's context.</summary>
        public void OpenUrlAsync(string url, string cacheFile, string password)
        {
            var context = SynchronizationContext.Current;
            var target = string.IsNullOrEmpty(cacheFile) ? Path.Combine(Path.GetTempPath(), "pdfviewctrl-" + Guid.NewGuid().ToString("N") + ".pdf") : cacheFile;
            Task.Run(async () => {
                using (var http = new HttpClient()) {
                    var bytes = await http.GetByteArrayAsync(url).ConfigureAwait(false);
                    var dir = Path.GetDirectoryName(target);
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    File.WriteAllBytes(target, bytes);
                }
                var opened = new PDFDoc(target);
                if (context != null) context.Post(_ => Doc = opened, null);
                else Doc = opened;
            });
        }

        #endregion

        #region Settings without an effect on a view that draws nothing

        public void SetCaching(bool enabled) { }
        public void SetProgressiveRendering(bool enabled) { }
        public void SetRenderedContentCacheSize(long allowedMaxMb) { }
        public void SetImageSmoothing(bool smoothImage) { }
        public void SetHighlightFields(bool highlightFields) { }
        public void SetPageSpacing(int horizCol, int vertCol, int horizPad, int vertPad) { }
        public void SetBackgroundColor(int r, int g, int b, bool transparent) { }

        #endregion

        #region Zoom and layout

        /// <summary>The zoom factor: 1 shows the page (or the two facing pages) fitted to the view.</summary>
        public double Zoom { get { return zoom; } }

        public void SetZoomLimits(ZoomLimitModes mode, double min, double max)
        {
            zoomMin = min;
            zoomMax = max;
            zoom = Clamp(zoom);
        }

        public bool SetZoom(double zoom, bool animate)
        {
            this.zoom = Clamp(zoom);
            if (this.zoom <= 1) hScroll = vScroll = 0;
            return true;
        }

        /// <summary>Zooms keeping the point (x, y) of the view in place.</summary>
        public bool SetZoom(int x, int y, double zoom)
        {
            double old = this.zoom;
            this.zoom = Clamp(zoom);
            double f = this.zoom / old;
            hScroll = Math.Max(0, (int)Math.Round((hScroll + x) * f - x));
            vScroll = Math.Max(0, (int)Math.Round((vScroll + y) * f - y));
            if (this.zoom <= 1) hScroll = vScroll = 0;
            return true;
        }

        double Clamp(double z)
        {
            return Math.Max(zoomMin, Math.Min(zoomMax, z));
        }

        public int HScrollPos { get { return hScroll; } }
        public int VScrollPos { get { return vScroll; } }

        /// <summary>The view's size.</summary>
        public int ViewCanvasWidth { get { return Width; } }
        public int ViewCanvasHeight { get { return Height; } }

        /// <summary>The size of the pages shown, at the current zoom.</summary>
        public double CanvasWidth { get { return ShownWidth() * Scale(); } }
        public double CanvasHeight { get { return ShownHeight() * Scale(); } }

        bool FacingMode
        {
            get { return presentation != PagePresentationModes.Single && presentation != PagePresentationModes.SingleCont; }
        }

        /// <summary>The pages shown side by side: the current one, and its facing page in the facing modes.</summary>
        int[] ShownPages()
        {
            int count = GetPageCount(), p = currentPage;
            if (p < 1) return new int[0];
            if (!FacingMode) return new[] { p };
            bool cover = presentation == PagePresentationModes.FacingCover || presentation == PagePresentationModes.FacingCoverCont;
            if (cover && p == 1) return new[] { 1 };
            int left = cover ? (p % 2 == 0 ? p : p - 1) : (p % 2 == 1 ? p : p - 1);
            return left + 1 <= count ? new[] { left, left + 1 } : new[] { left };
        }

        double[] Box(int page)
        {
            var d = doc;
            return d == null ? new double[] { 0, 0, 612, 792 } : d.File.MediaBox(page);
        }

        double ShownWidth()
        {
            double w = 0;
            foreach (var p in ShownPages()) { var b = Box(p); w += b[2] - b[0]; }
            return w;
        }

        double ShownHeight()
        {
            double h = 0;
            foreach (var p in ShownPages()) { var b = Box(p); h = Math.Max(h, b[3] - b[1]); }
            return h;
        }

        /// <summary>Pixels per page unit: the fitted scale times the zoom (the fitted scale is 1 while the view has no size).</summary>
        double Scale()
        {
            double w = ShownWidth(), h = ShownHeight();
            double fit = (Width > 0 && Height > 0 && w > 0 && h > 0) ? Math.Min(Width / w, Height / h) : 1;
            return fit * zoom;
        }

        /// <summary>Where the page's top-left corner lies in the canvas (the view without scrolling).</summary>
        bool PageOrigin(int page, out double left, out double top)
        {
            double s = Scale();
            left = (Width - CanvasWidth) / 2;
            top = (Height - CanvasHeight) / 2;
            foreach (var p in ShownPages()) {
                if (p == page) return true;
                var b = Box(p);
                left += (b[2] - b[0]) * s;
            }
            return false;
        }

        public Point ConvPagePtToScreenPt(Point pt, int page)
        {
            double left, top;
            PageOrigin(page, out left, out top);
            var b = Box(page);
            double s = Scale();
            return new Point(left + (pt.x - b[0]) * s - hScroll, top + (b[3] - pt.y) * s - vScroll);
        }

        /// <summary>A canvas point as a point of the current page.</summary>
        public Point ConvCanvasPtToPagePt(Point pt)
        {
            return CanvasToPage(pt.x, pt.y, currentPage);
        }

        Point CanvasToPage(double x, double y, int page)
        {
            double left, top;
            PageOrigin(page, out left, out top);
            var b = Box(page);
            double s = Scale();
            return new Point((x - left) / s + b[0], b[3] - (y - top) / s);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
        }

        #endregion

        #region Annotations and actions

        /// <summary>The annotation under the view point (x, y) on the pages shown, or null.</summary>
        public Annot GetAnnotationAt(int x, int y)
        {
            var d = doc;
            if (d == null) return null;
            foreach (var page in ShownPages()) {
                var pt = CanvasToPage(x + hScroll, y + vScroll, page);
                var annots = d.PageAnnots(page);
                for (int i = annots.Count - 1; i >= 0; i--) {
                    var a = new Annot(annots[i]);
                    var r = a.Rect();
                    if (r != null && pt.x >= r[0] && pt.x <= r[2] && pt.y >= r[1] && pt.y <= r[3])
                        return a;
                }
            }
            return null;
        }

        /// <summary>Carries out a GoTo action: the view turns to the destination page.</summary>
        public void ExecuteAction(ActionParameter action)
        {
            var a = action == null ? null : action.Action;
            if (a == null || a.GetType() != Action.Type.e_GoTo) return;
            var dest = a.GetDest();
            if (dest.IsValid()) CurrentPage = dest.GetPage().GetIndex();
        }

        #endregion

        #region Text search

        public int SelectionBeginPage { get { return selPage; } }
        public int SelectionEndPage { get { return selPage; } }

        public Selection GetSelection(int pagenum)
        {
            return new Selection(pagenum == selPage && selPage > 0 ? selQuads : new QuadPoint[0]);
        }

        public void ClearSelection()
        {
            selPage = 0;
            selQuads = new QuadPoint[0];
        }

        void ClearSearch()
        {
            ClearSelection();
            lastSearch = null;
            lastHitStart = lastHitEnd = -1;
        }

        /// <summary>
        /// Finds the next hit of the text after the last one (before it when searching up), starting on the current
        /// page and going round the document once. A hit is selected and its page is shown; TextSearchEnded tells
        /// whether one was found.
        /// </summary>
        public void FindText(string searchStr, bool matchCase, bool matchWholeWord, bool searchUp, bool regExp)
        {
            var started = TextSearchStarted;
            if (started != null) started(this, new TextSearchStartedEventArgs());

            var result = Search(searchStr, matchCase, matchWholeWord, searchUp, regExp);

            var ended = TextSearchEnded;
            if (ended != null) ended(this, new TextSearchEndedEventArgs(result));
        }

        TextSearchResults Search(string text, bool matchCase, bool wholeWord, bool up, bool regExp)
        {
            var d = doc;
            if (d == null || string.IsNullOrEmpty(text) || d.PageCount == 0) return TextSearchResults.NotFound;

            Regex regex;
            try {
                var pattern = regExp ? text : Regex.Escape(text);
                if (wholeWord) pattern = @"\b" + pattern + @"\b";
                regex = new Regex(pattern, (matchCase ? RegexOptions.None : RegexOptions.IgnoreCase) | RegexOptions.CultureInvariant);
            } catch (ArgumentException) {
                return TextSearchResults.NotFound;
            }

            string key = text + "\u0001" + matchCase + wholeWord + regExp;
            bool resume = key == lastSearch && lastHitStart >= 0 && lastHitPage >= 1 && lastHitPage <= d.PageCount;
            int count = d.PageCount;
            int startPage = resume ? lastHitPage : Math.Max(1, currentPage);

            // The start page is looked at twice: first from the start point on, last (after going round) before it.
            for (int step = 0; step <= count; step++) {
                int page = up ? Wrap(startPage - step, count) : Wrap(startPage + step, count);
                var pageText = d.File.PageText(page);
                var hits = regex.Matches(pageText.Text);
                Match pick = null;
                foreach (Match m in hits) {
                    if (m.Length == 0) continue;
                    if (resume && step == 0) {
                        if (!up && m.Index < lastHitEnd) continue;
                        if (up && m.Index >= lastHitStart) continue;
                    }
                    if (resume && step == count) {
                        if (!up && m.Index >= lastHitEnd) continue;
                        if (up && m.Index < lastHitStart) continue;
                    }
                    pick = m;
                    if (!up) break;
                }
                if (pick == null) continue;

                // The hit's page is shown first, then its text is selected (a page change clears the selection).
                CurrentPage = page;
                lastSearch = key;
                lastHitPage = page;
                lastHitStart = pick.Index;
                lastHitEnd = pick.Index + pick.Length;
                selPage = page;
                selQuads = Quads(pageText, pick.Index, pick.Length);
                return TextSearchResults.ResultFound;
            }

            lastSearch = key;
            lastHitStart = lastHitEnd = -1;
            ClearSelection();
            return TextSearchResults.NotFound;
        }

        static int Wrap(int page, int count)
        {
            return ((page - 1) % count + count) % count + 1;
        }

        /// <summary>One quad per shown string that the hit covers, from the string's baseline and font size.</summary>
        static QuadPoint[] Quads(PdfText.PageText text, int start, int length)
        {
            var quads = new List<QuadPoint>();
            int i = start, end = start + length;
            while (i < end) {
                int run = text.RunOf[i];
                if (run < 0) { i++; continue; }
                int first = text.OffsetOf[i], last = first;
                while (i + 1 < end && text.RunOf[i + 1] == run) { i++; last = text.OffsetOf[i]; }
                i++;
                var r = text.Runs[run];
                double x0 = r.X + first * r.CharWidth, x1 = r.X + (last + 1) * r.CharWidth;
                double y0 = r.Y - 0.2 * r.Size, y1 = r.Y + 0.8 * r.Size;
                quads.Add(new QuadPoint(new Point(x0, y0), new Point(x1, y0), new Point(x1, y1), new Point(x0, y1)));
            }
            return quads.ToArray();
        }

        #endregion

        #region Touch

        /// <summary>A click on the viewer (the device's tap) is a touch in the middle of the view.</summary>
        public override bool PerformClick()
        {
            if (ToolManager == null) return base.PerformClick();
            float x = Width / 2f, y = Height / 2f;
            OnTouchEvent(new MotionEvent(MotionEventActions.Down, x, y));
            OnTouchEvent(new MotionEvent(MotionEventActions.Up, x, y));
            base.PerformClick();
            return true;
        }

        /// <summary>Touches go to the tool manager: a tap without movement is a single tap, a drag raises Move, and every touch ends with Up.</summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            var tools = ToolManager;
            if (tools == null || e == null) return base.OnTouchEvent(e);
            switch (e.Action) {
                case MotionEventActions.Down:
                    downEvent = e;
                    downX = e.GetX();
                    downY = e.GetY();
                    moved = false;
                    return true;
                case MotionEventActions.Move:
                    if (Math.Abs(e.GetX() - downX) > 8 || Math.Abs(e.GetY() - downY) > 8) moved = true;
                    if (moved) {
                        tools.RaiseMove(downEvent ?? e, e);
                        tools.RaiseScrollChanged();
                    }
                    return true;
                case MotionEventActions.Up:
                    if (!moved) tools.RaiseSingleTapConfirmed(e);
                    tools.RaiseUp(e, moved ? pdftronprivate.PDF.Tools.ToolManager.PriorScroll : pdftronprivate.PDF.Tools.ToolManager.PriorTap);
                    downEvent = null;
                    if (moved) Swipe(e.GetX() - downX, e.GetY() - downY);
                    return true;
            }
            return true;
        }

        // In the page-by-page modes, a mostly horizontal swipe of the fitted page turns to the next page (leftwards) or the
        // previous one (rightwards); the facing modes turn two pages.
        void Swipe(float dx, float dy)
        {
            if (doc == null || zoom > 1 || Math.Abs(dx) <= Math.Abs(dy) || Math.Abs(dx) < Math.Max(8, Width / 4f)) return;
            if (presentation != PagePresentationModes.Single && presentation != PagePresentationModes.Facing && presentation != PagePresentationModes.FacingCover) return;
            int step = FacingMode ? 2 : 1;
            CurrentPage = Math.Max(1, Math.Min(doc.PageCount, currentPage + (dx < 0 ? step : -step)));
        }

        #endregion
    }
}
