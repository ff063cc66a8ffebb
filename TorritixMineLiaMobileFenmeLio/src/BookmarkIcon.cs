/*
 * Draws a bookmark ribbon shape that scales with the view's size, filled when checked and outlined
 * when not. Colors and the initial checked state come from XML attributes when the view is
 * inflated. The Checked setter triggers a redraw, so later changes appear at once.
 */
using System;
using System.Runtime;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Graphics;
using Android.Graphics.Drawables.Shapes;
using Android.Graphics.Drawables;

namespace Torritix.MineLia.Mobile.FenmeLio
{

    /// <summary>
    /// Registers the class under this Java name so layout XML can refer to the view by it.
    /// </summary>
    [Register("torritix.minelia.mobile.presentation.BookmarkIcon")]
    public class BookmarkIcon : View
    {
        public Color BookmarkColor { get; set; }
        public Color BorderColor { get; set; }
        bool @checked;

        public BookmarkIcon(Context context)
            : base(context)
        {
            Init();
        }

        public BookmarkIcon(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(attrs);

        }

        public BookmarkIcon(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Init(attrs);
        }

        /// <summary>
        /// Used by the runtime when wrapping an existing Java instance; no attributes are
        /// available, so both colors stay at their default values.
        /// </summary>
        public BookmarkIcon(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }
        public bool Checked
        {
            get
            {
                return this.@checked;
            }
            set
            {
                this.@checked = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Colors missing from the XML fall back to 0, which is fully transparent. The checked flag
        /// is written to the field directly, since nothing has been drawn yet.
        /// </summary>
        void Init(IAttributeSet attrs = null)
        {
            this.SetBackgroundColor(Color.Transparent);
            
            if (attrs != null)
            {
                var a = this.Context.ObtainStyledAttributes(attrs, Resource.Styleable.BookmarkIcon, 0, 0);
                this.BookmarkColor = a.GetColor(Resource.Styleable.BookmarkIcon_bookmarkColor, 0);
                this.BorderColor = a.GetColor(Resource.Styleable.BookmarkIcon_borderColor, 0);
                this.@checked = a.GetBoolean(Resource.Styleable.BookmarkIcon_checked, false);
            }
        }


        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Points are fractions of the view size. The two sides run from the top to about 93%
            // of the height and meet a notch at the horizontal middle, about 73% down. The path is
            // left open, so the stroked outline has no top edge, while filling closes it.
            var path = new Path();
            path.MoveTo(0.08182f * Width, 0);
            path.LineTo(0.08182f * Width, 0.92626f * Height);
            path.LineTo(0.50909f * Width, 0.73337f * Height);
            path.LineTo(0.93636f * Width, 0.92626f * Height);
            path.LineTo(0.93636f * Width, 0);

            Paint paint = new Paint();
            paint.AntiAlias = true;
            if (Checked)
            {
                paint.Color = BookmarkColor;
                paint.SetStyle(Paint.Style.Fill);
            }
            else
            {
                paint.Color = BorderColor;
                paint.SetStyle(Paint.Style.Stroke);
                paint.StrokeWidth = UIExtensions.ConvertToPixels(this.Context, 2);
            }
            canvas.DrawPath(path, paint);
        }
    }
}
