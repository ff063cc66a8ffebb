/*
 * Builds an Android RelativeLayout that overlays one annotation on a rendered document page,
 * scaling the annotation's document-space position and size to canvas pixels. The constructor
 * works out scale ratios from the canvas size minus its margins, places the view and fills it by
 * annotation type: HTML gets a web view, link and email get a transparent coloured background, and
 * video gets a centred play glyph. RenderOverlays recomputes bounds for a new canvas size or zoom,
 * ScrollOverlays moves the view with scrolled content, ZoomFinished and ScrollOverlays toggle
 * isZoomed, and OuterScrollOverlays shows or hides the view while paging. All of these share X, Y,
 * Zoom, the content offsets and isZoomed, and TappedInside hit-tests against whatever bounds were
 * computed last.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Newtonsoft.Json;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Domain.Annotations;
using Torritix.MineLia.Mobile.Domain.Shared;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Java.IO;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class OverlayFactoryDroid
	{
		/// <summary>
		/// Current overlay bounds in canvas pixels; TappedInside compares taps against these, so
		/// each positioning method must refresh them.
		/// </summary>
		double X;
		double Y;
		double Width;
		double Height;
		/// <summary>
		/// Scroll offsets of the zoomed content, recorded by ScrollOverlays and applied by
		/// RenderOverlays while isZoomed is set.
		/// </summary>
		double contentOffsetX;
		double contentOffsetY;
		public bool isZoomed;
		public bool ScrollStatus = true;
		double currentDocumentHeight;
		double currentDocumentWidth;
		public double initZoom;
		private double _canvHeight, _canvWidth;
		private double ratioHeight;
		private double ratioWidth;
		/// <summary>
		/// Scale from document units to canvas pixels used by ScrollOverlays; RenderOverlays sets
		/// it to the height ratio in portrait and the halved-width ratio in landscape.
		/// </summary>
		private double Zoom;
		public OverlayType Type;
		public Annotation _annotation;
		private Context Context;
		private double zoomm;
		public RelativeLayout OverlayView { get; set; }

		double currentLeft;

		/// <summary>
		/// l and t are the horizontal and vertical margins around the page and are removed once per
		/// side. Example: canvas height 1000 with t = 50 gives a 900-pixel page; for a
		/// DocumentHeight of 1800 the ratio is 0.5, so Y 400 is placed at 200 + 50 = 250.
		/// </summary>
		public OverlayFactoryDroid (Context context, Annotation a, double l = 0, double t = 0, double zoom = 1, double canvHeight = 0, double canvWidth = 0)
		{
			Context = context;
			_annotation = a;	
			_canvHeight = canvHeight;
			_canvWidth = canvWidth;
			currentDocumentHeight = canvHeight - (2 * t);
			currentDocumentWidth = canvWidth - (2 * l);
			ratioHeight = currentDocumentHeight / _annotation.DocumentHeight;
			ratioWidth = currentDocumentWidth / _annotation.DocumentWidth;
			Zoom = zoom;
			Height = _annotation.Height * ratioHeight;
			Width = _annotation.Width * ratioWidth;
			X = _annotation.X * ratioWidth;
			Y = _annotation.Y * ratioHeight;
			var portrait = context.IsLandscape () != true;
			OverlayView = new RelativeLayout (Context);
			OverlayView.LayoutParameters = new RelativeLayout.LayoutParams((int)Width, (int)Height);
			OverlayView.SetPaddingRelative (0, 0, 0, 0);
			OverlayView.SetY((float)(Y + t));
			OverlayView.SetX((float)(X + l));
			// Starts hidden; only the HTML and video branches make it visible here, and other
			// types wait for OuterScrollOverlays.
			OverlayView.Visibility = ViewStates.Invisible;

			InitViewWithData ();
		}

		private void InitViewWithData()
		{
			// Type is compared against enum names as strings; a type that matches no branch leaves
			// an empty, invisible view.
			if (_annotation.Type == OverlayType.html.ToString ()) {
				var a = JsonConvert.DeserializeObject<HtmlAnnotation> (_annotation.DataString);
				var html = ConstructHtml (a);

				HtmlAnnotationView webView = new HtmlAnnotationView (OverlayView.Context);
				webView.LoadData(html, "text/html", null);
				// The web view fills the overlay, so it follows the overlay whenever its layout
				// size changes.
				var layoutParams = new RelativeLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
				webView.LayoutParameters = layoutParams;
				OverlayView.AddView (webView);
				OverlayView.Visibility = ViewStates.Visible;
				OverlayView.BringToFront ();
				OverlayView.AddChildrenForAccessibility (null);
				OverlayView.SetAddStatesFromChildren (false);
			} 
			else if (_annotation.Type == OverlayType.link.ToString () || _annotation.Type == OverlayType.email.ToString () || _annotation.Type == OverlayType.email.ToString ()) 
			{
				var a = JsonConvert.DeserializeObject<LinkAnnotation> (_annotation.DataString);
				CustomizeLink (a);
			}
			else if (_annotation.Type == OverlayType.video.ToString ()) {
				OverlayView.Visibility = ViewStates.Visible;
				CustomizeVideo ();
			}
		}

		public string ConstructHtml(HtmlAnnotation d)
		{
			// Css and Javascript are inserted into the head as-is, with no wrapping tags added.
			return "<html><head>" + d.Css + d.Javascript + "</head><body>" + d.Html + "</body></html>";
		}

		private double CalcLandscapeOffset()
		{
			int portraitCanvasWitdh = UIHelpers.ScreenWidth (Context);
			if (_annotation.Page % 2 == 0) {
				portraitCanvasWitdh = portraitCanvasWitdh * (-1);
			}
			return portraitCanvasWitdh;
		}

		//calculates the X and Y so the view is adjusted properly
		public void RenderOverlays(double left = 0, double top = 0, double zoom = 1, double canvHeight = 0, double canvWidth = 0)
		{
			// In landscape the offset is half the canvas width, negative on even pages. Example:
			// canvas width 2000 on page 3 gives 1000.
			var offsetX = Context.IsLandscape () ? CalcLandscapeOffset ((float)canvWidth) : 0;

			currentLeft = left;
			currentDocumentHeight = canvHeight - (2 * top);
			currentDocumentWidth = canvWidth - (2 * left);
			ratioHeight = currentDocumentHeight / _annotation.DocumentHeight;
			ratioWidth = currentDocumentWidth / _annotation.DocumentWidth;

			Zoom = ratioHeight;
			Y = _annotation.Y * ratioHeight + top;
          
		
			// Landscape here is judged from the canvas size given to the constructor, not from
			// this call's arguments.
			if (isLandscape()) {
				// Landscape shows two pages side by side, so each page gets half the width and
				// Zoom follows the width ratio. Example: canvas 2000 wide, left 0, DocumentWidth
				// 800 gives a 1000-pixel page and Zoom 1.25.
				currentDocumentWidth /= 2;
				ratioWidth = currentDocumentWidth / _annotation.DocumentWidth;
				Zoom = ratioWidth;
				Y = isZoomed ? _annotation.Y * Zoom - contentOffsetY : Y;
				if (_annotation.Page % 2 == 0) {
					//left hand page
					X = isZoomed ? _annotation.X * Zoom - contentOffsetX : _annotation.X * ratioWidth  + left;
				} else {
					// Unzoomed right-hand pages shift by offsetX (half the canvas); when zoomed,
					// contentOffsetX already holds offsetX minus the scroll from ScrollOverlays,
					// so it is added.
					X = isZoomed ? _annotation.X * Zoom + contentOffsetX : _annotation.X * ratioWidth + offsetX;
				}

			}
			else {
				X = _annotation.X * ratioWidth + left + offsetX;
				if (isZoomed) {
					X = _annotation.X * ratioWidth - contentOffsetX;
					Y = _annotation.Y * ratioHeight - contentOffsetY;
				}
			}
			Height = _annotation.Height * ratioHeight;
			Width = _annotation.Width * ratioHeight;
			OverlayView.LayoutParameters.Height = (int)Height;
			OverlayView.LayoutParameters.Width = (int)Width;
			OverlayView.SetX ((float)X);
			OverlayView.SetY ((float)Y);
		}

		bool isLandscape()
		{
			// True when the constructor's canvas is wider than it is tall.
			return _canvWidth > _canvHeight;
		}

		private double CalcLandscapeOffset (float width)
		{
			// Half the canvas width, negated for even pages.
			float canvasWidth = width / 2;
			if (_annotation.Page % 2 == 0) {
				canvasWidth = canvasWidth * (-1);
			}
			return canvasWidth;
		}

		public void ZoomFinished(object sender)
		{
			// sender is expected to be a ScrollView; any other type leaves scrollView null here.
			var scrollView = sender as ScrollView;

			// Counts as zoomed when the scroll view is wider than the canvas given to the
			// constructor.
			if (scrollView.Width > _canvWidth)
			{
				isZoomed = true;
			}
			else
			{
				isZoomed = false;
			}
		}

		public void ScrollOverlays (float xPosition, float yPosition,int canvasWidth)
		{
			var offsetX = isLandscape () ? CalcLandscapeOffset (canvasWidth) : 0;
			if (isLandscape ()) {
				if (_annotation.Page % 2 == 0) {
					X = _annotation.X * Zoom - xPosition;
					contentOffsetX = xPosition;
				} else {
					// Right-hand page: document X plus half the canvas, minus the scroll; the net
					// offset is stored so RenderOverlays can reuse it. Example: canvas 2000,
					// xPosition 300 gives offsetX 1000 and contentOffsetX 700.
					X = _annotation.X * Zoom + offsetX - xPosition;
					contentOffsetX = offsetX - xPosition;
				}
			} else {
				contentOffsetX = xPosition;
				X = _annotation.X * Zoom - xPosition;
			}
			Y = _annotation.Y * Zoom - yPosition;
			contentOffsetY = yPosition;
			// New layout params carry the unchanged Width and Height; scrolling moves the view
			// without resizing it.
			OverlayView.LayoutParameters = new RelativeLayout.LayoutParams((int)Width, (int)Height);
			OverlayView.SetX ((float)X);
			OverlayView.SetY ((float)Y);
			// Zoom is assumed only when both offsets are positive, so content scrolled to either
			// edge (0) counts as not zoomed.
			if (xPosition > 0 && yPosition > 0) {
				isZoomed = true;
			} else
				isZoomed = false;
		}

		public void OuterScrollOverlays(object sender, double screenWidth, int page, float positionX)
		{
			if (sender != null) {
				// Pages are 1-based, so page 1 displays at scroll position 0; in landscape the
				// position is halved for the two-page spread. The overlay is shown exactly at
				// that position and hidden elsewhere, and the comparison is exact floating-point
				// equality.
				double positionToDisplay = screenWidth * (page - 1);
				if (isLandscape ()) {
					// Example: screenWidth 1000 and page 3 give 2000 in portrait and (2000 + 1000)
					// / 2 = 1500 in landscape.
					positionToDisplay = ((screenWidth * (page - 1)) + screenWidth) / 2;
				}
				if (positionX == positionToDisplay) {
					OverlayView.Visibility = ViewStates.Visible;
				} else {
					OverlayView.Visibility = ViewStates.Invisible;
				}
			}
		}

		public bool TappedInside(EventArgs e)
		{
			if (e != null)
			{
				float xPosition, yPosition;

				// Tap coordinates come either from the PDF tool manager's single-tap args or from
				// a plain view touch; both use raw screen positions.
				var a = e as pdftronprivate.PDF.Tools.ToolManager.SingleTapConfirmedEventArgs;
				if (a == null) {
					// Any other EventArgs type leaves h null here.
					var h = e as View.TouchEventArgs;
					xPosition = h.Event.RawX;
					yPosition = h.Event.RawY;
				} else {
					xPosition = a.P0.RawX;
					yPosition = a.P0.RawY;
				}

				// Bounds are inclusive on every edge.
				return xPosition >= X && xPosition <= X + Width &&
				       yPosition >= Y && yPosition <= Y + Height;
			}
			return false;
		}

		void CustomizeLink(LinkAnnotation link)
		{
			OverlayView.SetBackgroundColor (UIHelpers.toAndroidColor (link.LinkColor));
			// Alpha 0 makes the link colour fully transparent, so the area stays invisible while
			// TappedInside can still hit-test it.
			OverlayView.Background.Alpha = 0;
		}

		void CustomizeVideo()
		{
			var typeface = Typeface.CreateFromAsset(Context.ApplicationContext.Assets, "Fonts/FontAwesome.ttf");

			TextView textView = new TextView (Context);
			textView.Typeface = typeface;
			textView.Text = FontAwesome.FAPlay;
			// minValue is the overlay's shorter side: its layout height when the annotation is
			// wider than tall, otherwise its width. Example: 300 by 120 gives 120 and a text size
			// of 20 + 6 = 26.
			var minValue = (int)_annotation.Width > (int)_annotation.Height ? OverlayView.LayoutParameters.Height : OverlayView.LayoutParameters.Width;
			textView.TextSize = (float)(20 + (minValue / 20));
			textView.SetMaxWidth (minValue);
			textView.SetMaxHeight (minValue);
			textView.SetWidth (minValue);
			textView.SetHeight (minValue);
			textView.SetTextColor (Android.Graphics.Color.Gray);
			var layOutParams = new RelativeLayout.LayoutParams (OverlayView.LayoutParameters.Width, OverlayView.LayoutParameters.Height);
			// -1 is RelativeLayout's true value, centring the glyph in the overlay.
			layOutParams.AddRule (LayoutRules.CenterInParent,-1);
			textView.LayoutParameters = layOutParams;
			OverlayView.AddView (textView);

			OverlayView.TextAlignment = TextAlignment.Center;
		}

		void CustomizeToc ()
		{
			OverlayView.SetBackgroundColor (Android.Graphics.Color.Orange);
		}

		Android.Graphics.Bitmap GetImageBitmapFromUrl (string url)
		{
			Android.Graphics.Bitmap imageBitmap = null;

			// DownloadData blocks the calling thread until the whole image has arrived; bytes that
			// do not decode as an image leave the result null.
			using (var webClient = new System.Net.WebClient())
			{
				var imageBytes = webClient.DownloadData(url);
				if (imageBytes != null && imageBytes.Length > 0)
				{
					imageBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
				}
			}
			return imageBitmap;
		}
	}


}
