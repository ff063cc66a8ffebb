/*
 * A rating bar drawn entirely by its own OnDraw, which does not call the base drawing. It paints a
 * background rectangle, then a tinted rectangle whose width grows with the rounded rating, then
 * five stroked star outlines, and finally a shape in the background color made of the whole frame
 * plus the five star outlines. Colors come from layout attributes read in InitAttributes.
 * DrawStarBar places every point as a fraction of the view's current width and height, so the
 * picture stretches with the view. Rating is read from the base class each time the view draws.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content.Res;
using Java.Lang;
using static System.Math;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// The Register attribute gives the Java class name that layout XML uses to inflate this view.
    /// </summary>
    [Register("torritix.minelia.mobile.presentation.CustomRatingBar")]
    public class CustomRatingBar : RatingBar
    {
        public Color OffStarColor { get; set; }
        /// <summary>
        /// OnDraw passes this color as the tint for the rating rectangle and the star outlines.
        /// </summary>
        public Color OnStarColor { get; set; }
        /// <summary>
        /// This color paints both the first full rectangle and the final path fill. Whatever that
        /// last fill covers ends up in this color, on top of the tint and the strokes.
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// When the view is built from code, no attributes are read, so all three colors keep the
        /// default Color value until code assigns them.
        /// </summary>
        public CustomRatingBar(Context context) : base(context)
        {
        }

        public CustomRatingBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitAttributes(attrs);
        }

        public CustomRatingBar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            InitAttributes(attrs);
        }

        /// <summary>
        /// Two attribute sets are read from the same XML attributes: the star colors come from the
        /// RatingBar styleable and the background from ColorStyleable. Each lookup falls back to 0,
        /// a fully transparent color, when the layout does not set it.
        /// </summary>
        private void InitAttributes(IAttributeSet attrs)
        {
            TypedArray customAttributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.RatingBar, 0, 0);
            TypedArray colorAttrs = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);
            OffStarColor = customAttributes.GetColor(Resource.Styleable.RatingBar_offStarColor, 0);
            OnStarColor = customAttributes.GetColor(Resource.Styleable.RatingBar_onStarColor, 0);
            BackgroundColor = colorAttrs.GetColor(Resource.Styleable.ColorStyleable_backgroundColor, 0);
        }

        /// <summary>
        /// This adds nothing to the base behavior; it runs once the view has been inflated from
        /// XML.
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

        }



        /// <summary>
        /// The base RatingBar drawing is skipped, so this method alone decides what appears, and it
        /// redraws everything on every pass.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {

            // Math.Round on a double rounds halves to even by default, so 2.5 becomes 2 and 3.5
            // becomes 4. The tint therefore always covers a whole number of fifths of the width,
            // never a partial star.
            int rating = (int)Round((double)Rating);
            // The view's current Width and Height become actualSize, and every coordinate in
            // DrawStarBar scales with them.
            DrawStarBar(canvas, BackgroundColor, OnStarColor, new SizeF(Width, Height), rating);
        }

        /// <summary>
        /// The rating parameter receives a whole number from OnDraw. Each layer paints over the
        /// ones before it, so the order must stay: background rectangle, tint rectangle, star
        /// strokes, then the final background-colored fill.
        /// </summary>
        private void DrawStarBar(Canvas canvas, Color backColor, Color tintColor, SizeF actualSize, float ratingBarRating)
        {
            SizeF targetSize = new SizeF(200f, 200f);

            // The scale maps the view height onto a fixed 200-unit reference height; a view 80
            // pixels tall gives 200 / 80 = 2.5. A height of 0 yields infinity from the float
            // division rather than an exception.
            var scale = 1f * targetSize.Height / actualSize.Height;

            // Height of the tinted rectangle: the full view height, so the tint covers the whole
            // star area at any size.
            var tintHeight = actualSize.Height;

            // The line width is 2.5 reference units converted back to pixels, which works out to
            // 2.5 * Height / 200. An 80-pixel view strokes 1-pixel outlines and a 160-pixel view
            // 2-pixel ones; a zero height gives width 0.
            var starLineWidth = 2.5f / scale;

            // Each rating step adds one fifth of the width, matching the five stars below, whose
            // top tips sit near the middle of each fifth. With width 500 and rating 3 the tint
            // spans x 0 to 300, and rating 0 gives an empty rectangle.
            var shownCurrentWidth = ratingBarRating * actualSize.Width / 5f;

            // The frame starts at (0,0) and has the view's full size. Every star point below is
            // its minimum corner plus a fraction of its width and height, so a wider view
            // stretches the stars sideways.
            var barFrame = new System.Drawing.RectangleF(0, 0, actualSize.Width, actualSize.Height);
            var paint = new Android.Graphics.Paint { Color = backColor, AntiAlias = true };
            paint.SetStyle(Android.Graphics.Paint.Style.Fill);
            // The whole view is painted in the background color first, because the base drawing
            // was skipped and nothing else fills the view's area.
            canvas.DrawRect(new Android.Graphics.Rect(0,0,Width,Height), paint);

            paint = new Android.Graphics.Paint { Color = tintColor, AntiAlias = true };
            paint.SetStyle(Android.Graphics.Paint.Style.Fill);
            // The int casts truncate, so a computed width of 299.6 becomes 299; the tint can end
            // up to one pixel short of the exact fraction.
            canvas.DrawRect(new Android.Graphics.Rect(0, 0, (int)shownCurrentWidth, (int)tintHeight), paint);

            // This first path outlines the leftmost star with ten points that alternate between
            // outer tips and inner corners. It starts at the top tip, at x 0.10531 and y 0.07705
            // of the frame, reaches down to y 0.8685 for the lower tips, and closes back to the
            // start.
            var path = new UIBezierPath();
            path.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.10531f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.13103f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.18853f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.14692f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.15674f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.10531f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.05388f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.0637f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.0221f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.0796f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path.ClosePath();
            // The line width is set before Stroke, so the outline uses the height-based width
            // computed above.
            path.LineWidth = starLineWidth;
            path.Stroke(canvas, tintColor);
            // The second star repeats the first star's ten-point shape with its top tip at x
            // 0.30138; its offsets from the tip match the first star's to within rounding.
            var path2 = new UIBezierPath();
            path2.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.30138f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.32709f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.38459f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.34299f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.35281f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.30138f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.24995f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.25977f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.21816f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path2.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.27566f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path2.ClosePath();
            path2.LineWidth = starLineWidth;
            path2.Stroke(canvas, tintColor);
            // The third star has the same shape with its top tip at the horizontal center, 0.5 of
            // the width.
            var path3 = new UIBezierPath();
            path3.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.50000f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.52572f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.58322f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.54161f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.55143f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.50000f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.44857f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.45839f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.41678f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path3.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.47428f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path3.ClosePath();
            path3.LineWidth = starLineWidth;
            path3.Stroke(canvas, tintColor);
            // The fourth star has the same shape with its top tip at x 0.69896 of the width.
            var path4 = new UIBezierPath();
            path4.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.69896f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.72467f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.78217f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.74056f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.75039f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.69896f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.64752f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.65735f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.61574f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path4.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.67324f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path4.ClosePath();
            path4.LineWidth = starLineWidth;
            path4.Stroke(canvas, tintColor);
            // The fifth star has the same shape with its top tip at x 0.89736; its right inner
            // corner reaches 0.98058 of the width, close to the right edge.
            var path5 = new UIBezierPath();
            path5.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.89736f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.92308f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.98058f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.93897f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.94879f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.89736f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.84593f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.85575f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.81415f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path5.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.87165f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path5.ClosePath();
            path5.LineWidth = starLineWidth;
            path5.Stroke(canvas, tintColor);
            // This path holds six subpaths in one object. The first five trace the same star
            // outlines as the stroked paths, but starting from the rightmost star and visiting
            // each star's points in reverse order. The sixth is a rectangle around the whole
            // frame, and the path is filled once, last.
            var path6 = new UIBezierPath();
            path6.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.89736f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.87165f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.81415f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.85575f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.84593f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.89736f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.94879f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.93897f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.98058f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.92308f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            // Unlike the stroked paths, each star here adds an explicit segment back to its top
            // tip before ClosePath.
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.89736f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.ClosePath();
            // MoveTo starts a new subpath for the fourth star, so no line joins it to the fifth.
            path6.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.69896f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.67324f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.61574f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.65735f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.64752f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.69896f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.75039f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.74056f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.78217f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.72467f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.69896f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.ClosePath();
            // This subpath traces the third, center star, again with its points in reverse order.
            path6.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.50000f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.47428f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.41678f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.45839f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.44857f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.50000f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.55143f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.54161f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.58322f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.52572f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.50000f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.ClosePath();
            // This subpath traces the second star in reverse order.
            path6.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.30138f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.27566f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.21816f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.25977f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.24995f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.30138f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.35281f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.34299f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.38459f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.32709f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.30138f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.ClosePath();
            // This subpath traces the first star in reverse order; the coordinates are the same as
            // in the first stroked path, written with trailing zeros.
            path6.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.10531f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.07960f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.02210f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.06370f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.05388f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.10531f * barFrame.Width, barFrame.GetMinY() + 0.7333f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.15674f * barFrame.Width, barFrame.GetMinY() + 0.8685f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.14692f * barFrame.Width, barFrame.GetMinY() + 0.58215f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.18853f * barFrame.Width, barFrame.GetMinY() + 0.37936f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.13103f * barFrame.Width, barFrame.GetMinY() + 0.33758f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.10531f * barFrame.Width, barFrame.GetMinY() + 0.07705f * barFrame.Height));
            path6.ClosePath();
            // The last subpath is the frame's rectangle. It begins near the top-right corner, runs
            // down, left and up, and returns to its start, so it encloses every star subpath
            // above.
            path6.MoveTo(new System.Drawing.PointF(barFrame.GetMinX() + 1.00000f * barFrame.Width, barFrame.GetMinY() + 0.00002f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 1.00000f * barFrame.Width, barFrame.GetMinY() + 1.00000f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.00000f * barFrame.Width, barFrame.GetMinY() + 1.00000f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 0.00000f * barFrame.Width, barFrame.GetMinY() + 0.00000f * barFrame.Height));
            path6.AddLineTo(new System.Drawing.PointF(barFrame.GetMinX() + 1.00000f * barFrame.Width, barFrame.GetMinY() + 0.00002f * barFrame.Height));
            path6.ClosePath();
            // Because this fill is drawn last, it decides the final look: wherever it paints, the
            // tint rectangle and the star strokes underneath are replaced by backColor.
            path6.Fill(canvas, backColor);
        }
    }
}
