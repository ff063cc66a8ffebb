/*
 * Highlights text-search hits on a PDFTron PDFViewCtrl. SetSearchResult reads the control's
 * selection after a search, keeps the quads of the first page in the selection range that has any,
 * and records that page. SelectSearchResults turns those quads into a closed path in scrolled view
 * coordinates and invalidates the control. Draw fills that path on the given canvas with a
 * translucent violet paint. HasResults is kept in step with Quads by the property setter, and it
 * gates both building and drawing the path.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using pdftron.PDF;
using String = System.String;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    //Class to handle search results
    public class SearchResults
    {
        /// <summary>
        /// The path is rebuilt from scratch by each SelectSearchResults call and emptied by
        /// ClearDrawings. It holds one closed subpath per quad.
        /// </summary>
        private Path selectionPath;
        private Paint paint;
        private PDFViewCtrl pdfControl;
        private QuadPoint[] quads;

        public QuadPoint[] Quads
        {
            get { return quads; }
            set {
              quads = value;
              // A null or zero-length array counts as no results, so Draw paints nothing.
              HasResults = value != null && value.Length>0;
            }
        }

        public bool HasResults { get; private set; }

        public int CurrentPage { get; set; }

        public void Reset ()
        {
            // Setting the property rather than the field also sets HasResults to false.
            Quads = null;
            ClearDrawings ();
        }

        public void ClearDrawings ()
        {
            selectionPath.Reset ();
            // force redraw
            pdfControl.Invalidate ();
        }

        public SearchResults (PDFViewCtrl pdfControl)
        {
            this.pdfControl = pdfControl;

            selectionPath = new Path ();
            paint = new Paint ();
            paint.SetStyle (Paint.Style.Fill);
            paint.Color = Color.Rgb (100, 0, 255);
            // An alpha of 100 out of 255 makes the fill about 39% opaque, so the text underneath
            // stays readable.
            paint.Alpha = 100;
            paint.AntiAlias = true;
        }

        public void SetSearchResult (PDFViewCtrl.TextSearchResults result)
        {
            // Any other search outcome leaves the earlier quads, page and path untouched.
            if ( result == PDFViewCtrl.TextSearchResults.ResultFound )
            {
                int firstPage = pdfControl.SelectionBeginPage;
                int lastPage = pdfControl.SelectionEndPage;
                // Checks pages from SelectionBeginPage to SelectionEndPage and stops at the first
                // page whose selection has quads. For example, in a range of 3 to 5 where page 3
                // is empty and page 4 has two quads, CurrentPage becomes 4 and Quads holds those
                // two quads. If no page has any, Quads ends as the last page's empty array and
                // HasResults is false.
                for ( int page = firstPage; page <= lastPage; ++page )
                {
                    PDFViewCtrl.Selection selection = pdfControl.GetSelection (page);

                    Quads = selection.GetQuads ();
                    if ( Quads.Length >0 )
                    {
                        CurrentPage = page;
                        break;
                    }
                }

                // This is called even when nothing was found. In that case HasResults makes it
                // return without touching the path, and Draw skips the path for the same reason.
                SelectSearchResults ();
            }
        }

        public void SelectSearchResults ()
        {
            //quads can have multiple rectangle
            if ( HasResults )
            {
                selectionPath.Reset ();

                // Screen points are relative to the visible area, so the scroll offsets are added
                // to place the path in the control's scrolled content. For example, a hit at
                // screen point (40, 10) with ScrollY 800 is drawn at (40, 810).
                var con_x = pdfControl.ScrollX;
                var con_y = pdfControl.ScrollY;

                // Quads are converted against CurrentPage, the page the hits were found on.
                var page = CurrentPage;
                foreach ( var quad in Quads )
                {
                    // The four corners p1 to p4 are joined in order and then closed, so the fill
                    // covers the quad even when it is rotated.
                    var pt = pdfControl.ConvPagePtToScreenPt (quad.p1, page);
                    var tempX = (float)pt.x + con_x;
                    var tempY = (float)pt.y + con_y;
                    selectionPath.MoveTo (tempX, tempY);

                    pt = pdfControl.ConvPagePtToScreenPt (quad.p2, page);
                    tempX = (float)pt.x + con_x;
                    tempY = (float)pt.y + con_y;
                    selectionPath.LineTo (tempX, tempY);

                    pt = pdfControl.ConvPagePtToScreenPt (quad.p3, page);
                    tempX = (float)pt.x + con_x;
                    tempY = (float)pt.y + con_y;
                    selectionPath.LineTo (tempX, tempY);

                    pt = pdfControl.ConvPagePtToScreenPt (quad.p4, page);
                    tempX = (float)pt.x + con_x;
                    tempY = (float)pt.y + con_y;
                    selectionPath.LineTo (tempX, tempY);

                    selectionPath.Close ();
                }

                // Requests a redraw so the new path appears.
                pdfControl.Invalidate ();
            }
        }

        /// <summary>
        /// Displays the search result in the specified canvas.
        /// </summary>
        /// <param name="canvas">Canvas.</param>
        public void Draw (Canvas canvas)
        {
            if ( HasResults )
            {
                canvas.DrawPath (selectionPath, paint);
            }
        }
    }
}
