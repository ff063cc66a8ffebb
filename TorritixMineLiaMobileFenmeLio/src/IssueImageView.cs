/*
 * An ImageView that crops its image to fill its bounds. When IsUpdated is set, it draws a filled
 * right triangle in its top-right corner, with white text rotated 45 degrees along the triangle's
 * slanted edge. The three context constructors convert the default triangle and text sizes from dp
 * to pixels. The JNI-handle constructor does not, so TriangleSize stays 0 and OnDraw skips the
 * overlay.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Gives the Java-side class name under which layouts can reference this view.
    /// </summary>
    [Android.Runtime.Register("torritix.minelia.mobile.presentation.IssueImageView")]
    public class IssueImageView : ImageView
    {
        // Consts.
        private int TRIANGLE_DEFAULT_SIZE_DP = 80;
        private int TEXT_DEFAULT_SIZE_DP = 16;

        // Fields.
        private Color triangleColor = Color.ParseColor("#FF0000");

        public Color TriangleColor
        {
            get { return triangleColor; }
            set { triangleColor = value; }
        }
        public int TriangleSize { get; set; }
        public string Text { get; set; }
        public int TextSize { get; set; }
        public bool IsUpdated { get; set; }
        public View ProgressBar { get; set; }

        public IssueImageView(Context context) : base(context)
        {
            InitData();
        }

        public IssueImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            InitData();
        }

        public IssueImageView(Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            InitData();
        }
        public IssueImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void InitData()
        {
            TriangleSize = Utils.UIHelpers.ConvertInPixels(TRIANGLE_DEFAULT_SIZE_DP, this.Context);
            TextSize = Utils.UIHelpers.ConvertInPixels(TEXT_DEFAULT_SIZE_DP, this.Context);
            SetScaleType(ScaleType.CenterCrop);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // The overlay is drawn over the image only after a caller sets IsUpdated.
            if (TriangleColor != null && TriangleSize > 0 && IsUpdated)
            {
                DrawTriangle(canvas);
                DrawText(canvas);
            }
        }

        /// <summary>
        /// With width W and size S, the path runs (W-S,0), (W,0), (W,S), and fill style closes it
        /// into a triangle with legs S along the top and right edges. For example, W=300 and S=80
        /// give corners (220,0), (300,0) and (300,80).
        /// </summary>
        private void DrawTriangle(Canvas canvas)
        {
            var path = new Path();
            path.MoveTo(this.Width - this.TriangleSize, 0);
            path.LineTo(this.Width, 0);
            path.LineTo(this.Width, this.TriangleSize);
            path.MoveTo(this.Width - this.TriangleSize, 0);

            Paint paint = new Paint() { Color = this.TriangleColor };
            paint.SetStyle(Paint.Style.Fill);

            canvas.DrawPath(path, paint);
        }

        private void DrawText(Canvas canvas)
        {
            if (!string.IsNullOrEmpty(this.Text))
            {
                double sqrt = Math.Sqrt(2d);
                // Shifts the text origin 6dp to the right of the triangle's top-left corner.
                int extraPadding = Utils.UIHelpers.ConvertInPixels(6, this.Context);
                Rect boundaries = new Rect();

                Paint paint = new Paint() { Color = Color.White, TextSize = TextSize };
                paint.GetTextBounds(Text, 0, Text.Length, boundaries);

                // Moves the origin to the top edge near the triangle's left corner. The clockwise
                // 45-degree rotation then makes the x axis run down-right, parallel to the slanted
                // edge from (W-S,0) to (W,S).
                canvas.Translate(this.Width + extraPadding - this.TriangleSize, 0);
                canvas.Rotate(45);

                // The slanted edge is sqrt(2)*S long, so this centres the text along it, and the
                // next line pulls it 15% back. For S=80 and text 40px wide: (113.1-40)/2 = 36.6,
                // then 31.1.
                float x = (float)((sqrt * TriangleSize) - boundaries.Width()) / 2.0f;
                x = x - ((x) * 0.15f);
                // A negative y puts the baseline 4dp above the slanted edge in the rotated frame,
                // which is inside the triangle.
                int y = -1 * Utils.UIHelpers.ConvertInPixels(4, this.Context);

                canvas.DrawText(Text, x, y, paint);
            }
        }
    }
}
