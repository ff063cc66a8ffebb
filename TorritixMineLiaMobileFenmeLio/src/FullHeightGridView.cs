/*
 * A grid view that, while IsExpanded is true, measures itself tall enough for all of its rows
 * rather than the height its parent offers. It then writes that height back into its layout
 * parameters. With IsExpanded false it measures like a plain GridView.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.FullHeightGridView")]
    public class FullHeightGridView : GridView
    {
        public FullHeightGridView(Context context) : base(context)
        {
        }

        public FullHeightGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FullHeightGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public FullHeightGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// This defaults to true, so the full-height measuring applies unless code turns it off.
        /// </summary>
        private bool isExpanded = true;

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (IsExpanded)
            {
                // Calculate entire height by providing a very large height hint.
                // View.MEASURED_SIZE_MASK represents the largest height possible.
                int expandSpec = MeasureSpec.MakeMeasureSpec(16777215, MeasureSpecMode.AtMost);

                base.OnMeasure(widthMeasureSpec, expandSpec);

                // Copying the measured height into the layout parameters gives the view a fixed
                // pixel height, so later measure passes from the parent ask for exactly this
                // height.
                LayoutParameters.Height = MeasuredHeight;
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }
    }
}
