/*
 * Drawable that paints a bookmark ribbon sized from the action bar height, stroked with
 * BorderColor and filled with BookmarkColor only when IsSelected is true. The size is fixed at
 * construction through a weak context reference, so a later change in action bar height is not
 * picked up unless Width and Height are set again. Draw builds a five-point path inside a frame
 * proportional to that size.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Color = Android.Graphics.Color;
using PointF = System.Drawing.PointF;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class BookmarkDrawable : Drawable
    {
        private WeakReference<Context> context;

        #region Public Properties

        public Color BookmarkColor { get; set; }
        public Color BorderColor { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int LineWidth { get; set; }
        public bool IsSelected { get; set; }

        #endregion

        public BookmarkDrawable(Context context, int width = 50)
        {
            this.context = new WeakReference<Context>(context);

            // Width is 90% and Height is 100% of the action bar height, for example 50 and 56 for
            // a 56 px bar; both are 0 if the context is already gone.
            Width = (int)(GetActionBarHeight() * 0.9f);
            Height = GetActionBarHeight();
            LineWidth = context.ConvertToPixels(1);
        }

        public int GetActionBarHeight()
        {
            Context context;
            int height = 0;
            if (this.context.TryGetTarget(out context))
            {
                height = context.GetActionBarHeight();
            }

            return height;
        }



        public override void Draw(Canvas canvas)
        {
            //paint code coordinate and sizes, used for resizing
            SizeF resizing = new SizeF(200, 200);
 
            // The coordinates come from a 200-unit design space; a 56 px height gives a scale of
            // about 3.57, so the 5-unit stroke becomes about 1.4 px, and a height of 0 makes the
            // scale infinite and the stroke 0.
            var scale = 1f * resizing.Height / this.Height;

            var bookMarkLineWidth = 5.0f / scale;
            // The frame uses 90% of the height, which leaves the bottom tenth empty.
            var frame = new RectangleF(0, 0, Width, Height * 0.9f);

            //// Bezier Drawing                
            var bezierPath = new UIBezierPath();
            // The path runs down the right side at 73.75% of the width, in to a notch at the
            // center, out to 26.25% and back up; for a Width of 50 the ribbon spans x 13.1 to
            // 36.9.
            bezierPath.MoveTo(new PointF(frame.GetMinX() + 0.7375f * frame.Width, frame.GetMinY() + 0.0000f * frame.Height));
            bezierPath.AddLineTo(new PointF(frame.GetMinX() + 0.7375f * frame.Width, frame.GetMinY() + 0.8475f * frame.Height));
            bezierPath.AddLineTo(new PointF(frame.GetMinX() + 0.5000f * frame.Width, frame.GetMinY() + 0.66908f * frame.Height));
            bezierPath.AddLineTo(new PointF(frame.GetMinX() + 0.2625f * frame.Width, frame.GetMinY() + 0.8475f * frame.Height));
            bezierPath.AddLineTo(new PointF(frame.GetMinX() + 0.2625f * frame.Width, frame.GetMinY() + 0.0000f * frame.Height));

            // The fill is drawn before the stroke so the border stays visible on top.
            if (IsSelected == true)
                bezierPath.Fill(canvas, BookmarkColor);

            bezierPath.LineWidth = bookMarkLineWidth;
            bezierPath.Stroke(canvas, BorderColor);


        }

        public override void SetAlpha(int alpha)
        {
        }

        public override void SetColorFilter(ColorFilter cf)
        {
        }

        public override int Opacity => 0;
        public override int IntrinsicWidth => Width;
        public override int IntrinsicHeight => Height;
        public override int MinimumHeight => Height;
        public override int MinimumWidth => Width;
    }
}
