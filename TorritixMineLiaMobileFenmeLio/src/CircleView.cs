/*
 * A view that fills one anti-aliased circle centered in its bounds. The color comes from a layout
 * attribute when the view is inflated, and otherwise from the field default. The radius is
 * CircleRadius, or half the width when that value is not positive.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Content.Res;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.CircleView")]
    public class CircleView : View
    {
        #region Constructors and Initializers

        public CircleView
        (Context context) : base(context)
        {
        }

        public CircleView
        (Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // This reads index 0 of ColorStyleable with a fallback of 0, so a layout that omits
            // the attribute replaces the field default below with 0, a fully transparent color.
            // The field default therefore only survives with the Context-only and JNI
            // constructors.
            InitAttributes(attrs);
        }

        public CircleView
        (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            InitAttributes(attrs);
        }

        public CircleView
        (IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void InitAttributes(IAttributeSet attrs)
        {
            TypedArray a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.ColorStyleable, 0, 0);
            CircleColor = a.GetColor(0, 0);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// The field initializer runs before any constructor body, which is why InitAttributes can
        /// overwrite this value.
        /// </summary>
        Color circleColor = Color.ParseColor("#003755");

        public Android.Graphics.Color CircleColor
        {
            get { return circleColor; }
            set { circleColor = value; }
        }

        public int CircleRadius { get; set; }

        #endregion


        #region Event Handlers and Overrides

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);


            int circleRadius = CircleRadius;
            // Zero or negative means half the width, whatever the height. A 121-pixel-wide view
            // gets radius 60 after integer division, centered at (60, Height/2).
            if (circleRadius <= 0)
            {
                circleRadius = Width / 2;
            }

            Paint paint = new Paint { Color = CircleColor };
            paint.SetStyle(Paint.Style.Fill);
            paint.AntiAlias = true;

            canvas.DrawCircle(Width / 2, Height / 2, circleRadius, paint);


        }
        #endregion
    }
}
