/*
 * Draws an outlined text button whose selection flag switches it between a filled look and an
 * outlined look. Its colors come from the ColorStyleable XML attributes, and only the constructors
 * that receive an attribute set read them. Setting IsSelected recolors the text and invalidates
 * the view. OnDraw then paints the shape through DrawBtnWithBorder before TextView draws the text
 * on top. The shape is rebuilt on every draw from the current Width and Height, so it follows
 * whatever size the layout assigns.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Color = Android.Graphics.Color;

using System.Drawing;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// XML layouts inflate this view by the Java name registered here.
	/// </summary>
	[Register("torritix.minelia.mobile.presentation.AgeRangeButton")]
	public class AgeRangeButton : TextView
	{
		/// <summary>
		/// Backs IsSelected. OnDraw reads this flag, not the view's built-in selected state.
		/// </summary>
		private bool isSelected;

		public Color SelectedTextColor { get; set; }
		public Color BackgroundColor { get; set; }
		public Color SelectedBackgroundColor { get; set; }
		public Color BorderColor { get; set; }

		/// <summary>
		/// Selected text takes SelectedTextColor, and unselected text takes BorderColor so it
		/// matches the outline. Invalidate is needed because changing the flag alone would not
		/// repaint the fill and border.
		/// </summary>
		public new bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
				if (value)
				{
					SetTextColor(SelectedTextColor);
				}
				else
				{
					SetTextColor(BorderColor);
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Instances created from code skip InitAttributes, so their colors keep their default
		/// values and their text is not centered.
		/// </summary>
		public AgeRangeButton(Context context) : base(context)
		{
		}

		public AgeRangeButton(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
			InitAttributes(attrs);
		}

		public AgeRangeButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			InitAttributes(attrs);
		}

		public AgeRangeButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// An attribute missing from the XML comes back as 0, which as an ARGB color is fully
		/// transparent. An unset border_color therefore leaves both the outline and the unselected
		/// text invisible. The last step centers the text.
		/// </summary>
		private void InitAttributes(IAttributeSet attrs)
		{
			var attributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);
			SelectedTextColor = attributes.GetColor(Resource.Styleable.ColorStyleable_selected_text_color, 0);
			BackgroundColor = attributes.GetColor(Resource.Styleable.ColorStyleable_background_color, 0);
			SelectedBackgroundColor = attributes.GetColor(Resource.Styleable.ColorStyleable_selected_background_color, 0);
			BorderColor = attributes.GetColor(Resource.Styleable.ColorStyleable_border_color, 0);
			Gravity = Android.Views.GravityFlags.Center;
		}

		/// <summary>
		/// When selected, the shape is filled and stroked with SelectedBackgroundColor. When
		/// unselected, it has a transparent fill and a BorderColor stroke. The base call comes last
		/// so the text is drawn over the shape rather than hidden by the fill.
		/// </summary>
		protected override void OnDraw(Canvas canvas)
		{
			var fillColor = this.IsSelected ? SelectedBackgroundColor : Color.Transparent;
			var tintColor = this.IsSelected ? SelectedBackgroundColor : BorderColor;
			DrawBtnWithBorder(canvas, fillColor, tintColor);
			base.OnDraw(canvas);
		}

		public void DrawBtnWithBorder(Canvas canvas, Color backColor, Color tintColor)
		{
			// The stroke width follows the height: line width = 5 * Height / 200. For a 100 px
			// tall view, scaleFactor is 200/100 = 2 and the line is 2.5 px; at 400 px it is 10 px.
			// When Height is 0, the float division gives an infinite scaleFactor and a line width
			// of 0.
			var resizing = new System.Drawing.SizeF(200, 200);
			var scaleFactor = 1F * resizing.Height / Height;
			var buttonLayerLineWidth = 5 / scaleFactor;
			var buttonLayerX = 0;
			var buttonLayerY = 0;
			var buttonLayerWidth = Width;
			var buttonLayerHeight = Height;
			var buttonLayerRect = new RectangleF(buttonLayerX, buttonLayerY, buttonLayerWidth, buttonLayerHeight);
			// Every point below is a fraction of the rect's width or height, so the outline keeps
			// its proportions at any size. The path runs down the left side, along the bottom, up
			// the right side and back along the top, with curve segments at each corner, and ends
			// where it started. Its straight sides lie between about 3% and 97% of the width and
			// between 4% and 95% of the height.
			var buttonLayerPath = new UIBezierPath();
			buttonLayerPath.MoveTo(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03142f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.10931f * buttonLayerRect.Height));
			buttonLayerPath.AddLineTo(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03142f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.86103f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03964f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.9286f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03142f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.86103f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.02936f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.90748f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.07253f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.94549f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.04992f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.94971f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.07253f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.94549f * buttonLayerRect.Height));
			buttonLayerPath.AddLineTo(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.93172f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.94549f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96049f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.9286f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.93172f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.94549f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.95124f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.9476f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96872f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.86947f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96974f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.90959f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96872f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.86947f * buttonLayerRect.Height));
			buttonLayerPath.AddLineTo(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96872f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.11775f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96049f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.05863f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96872f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.11775f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.96974f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.07763f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.93172f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.04174f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.95124f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.03962f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.93172f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.04174f * buttonLayerRect.Height));
			buttonLayerPath.AddLineTo(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.06431f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.04174f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03964f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.05863f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.06431f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.04174f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.04786f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.04174f * buttonLayerRect.Height));
			buttonLayerPath.AddCurveToPoint(new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03142f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.10931f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03142f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.07552f * buttonLayerRect.Height), new System.Drawing.PointF(buttonLayerRect.GetMinX() + 0.03142f * buttonLayerRect.Width, buttonLayerRect.GetMinY() + 0.10931f * buttonLayerRect.Height));
			buttonLayerPath.ClosePath();

			// Fill runs before Stroke so the border is drawn over the edge of the fill. The width
			// is set just before stroking because it only affects the stroke.
			buttonLayerPath.Fill(canvas, backColor);

			buttonLayerPath.LineWidth = buttonLayerLineWidth;

			buttonLayerPath.Stroke(canvas, tintColor);
		}
	}
}
