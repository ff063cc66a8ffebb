/*
 * A button that, while it is enabled and a finger is down on it, paints a filled right triangle in
 * its top-right corner in TriangleColor over the normal button drawing. OnTouchEvent keeps a
 * private pressed flag and asks for a redraw whenever the flag changes, and OnDraw reads that flag
 * after the base button has drawn.
 */
using System;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using Android.Content.Res;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// The Register attribute gives the Java class name by which layout XML refers to this view.
    /// </summary>
    [Register("torritix.minelia.mobile.presentation.ButtonTriangleMark")]
    public class ButtonTriangleMark : Button
    {
        /// <summary>
        /// Nothing in this class sets this property, so the triangle uses the default Color value
        /// until code assigns one.
        /// </summary>
        public Android.Graphics.Color TriangleColor { get; set; }
        private bool isPressed;


        public ButtonTriangleMark
        (Context context) : base(context)
        {
        }

        public ButtonTriangleMark
        (Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ButtonTriangleMark
        (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public ButtonTriangleMark
        (IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }


        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only Down, Up and Cancel change the flag. Move is ignored, so the triangle stays
            // visible while the finger slides off, until the gesture ends. Every event still goes
            // to the base button, so click handling keeps working.
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    {
                        isPressed = true;
                        Invalidate();
                        break;
                    }
                case MotionEventActions.Up:
                    {
                        isPressed = false;
                        Invalidate();
                        break;
                    }
                case MotionEventActions.Cancel:
                    {
                        isPressed = false;
                        Invalidate();
                        break;
                    }
            }
            return base.OnTouchEvent(e);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (isPressed && Enabled)
            {
                Path path = new Path();
                // The vertices are (Width-Height, 0), (Width, 0) and (Width, Height). For a 300x80
                // button that gives (220,0), (300,0) and (300,80), a triangle whose two sides
                // along the edges are each Height long.
                path.MoveTo(Width - Height, 0);
                path.LineTo(Width, 0);
                path.LineTo(Width, Height);
                path.MoveTo(Width - Height, 0);

                Paint paint = new Paint { Color = TriangleColor };
                paint.AntiAlias = true;
                paint.SetStyle(Android.Graphics.Paint.Style.Fill);

                canvas.DrawPath(path, paint);

            }
        }
    }
}
