/*
 * Layout whose background is a filled shape: a rectangle whose bottom edge slants from the full
 * height on the right up to a lower height on the left. BackgroundColor and AngleSize come from
 * XML attributes. A view built in code keeps both at zero and draws a transparent rectangle.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Graphics;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.LoginLayout")]
    public class LoginLayout : LinearLayout
    {
        public Color BackgroundColor { get; set; }

        public int AngleSize { get; set; }

        public LoginLayout(Context context)
            : base(context)
        {
            Init();
        }

        public LoginLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(attrs);
        }

        public LoginLayout(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Init(attrs);
        }

        public LoginLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            Init();
        }

        private void Init(IAttributeSet attrs = null)
        {
            // ViewGroups skip OnDraw by default; clearing this flag is what makes the shape
            // appear.
            this.SetWillNotDraw(false);
            this.SetBackgroundColor(Color.Transparent);
            if (attrs != null)
            {
                var styledAttributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);
                this.BackgroundColor = styledAttributes.GetColor(Resource.Styleable.ColorStyleable_backgroundColor, 0);

                styledAttributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.LoginLayout, 0, 0);
                // A missing angle attribute means 50.
                this.AngleSize = styledAttributes.GetInt(Resource.Styleable.LoginLayout_loginLayoutAngleSize, 50);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var path = new Path();
            path.MoveTo(0, 0);
            path.LineTo(this.Width, 0);
            path.LineTo(this.Width, this.Height);

            // AngleSize is the percentage of the height cut from the left edge. With AngleSize 50
            // and Height 400, percent is 0.5, so the left edge ends at 200 while the right edge
            // reaches 400.
            var percent = (100 - this.AngleSize) / 100F;
            var leftEdgeHeight = this.Height * percent;
            path.LineTo(0, leftEdgeHeight);

            path.MoveTo(0, 0);

            var paint = new Paint();

            paint.Color = this.BackgroundColor;
            paint.AntiAlias = true;
            paint.SetStyle(Paint.Style.Fill);
            canvas.DrawPath(path, paint);
        }
    }
}
