/*
 * Measures and places the children in one row: OnMeasure forces each child to exactly ItemWidth by
 * the list's height, and OnLayout sets them side by side from the left edge. Changing ItemWidth
 * asks for a new measure and layout pass, so both steps run again with the new width.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Torritix.FrameHunter.Mobile
{
    /// <summary>
    /// A one-row list: the adapter's item views stand side by side, each ItemWidth wide and as
    /// high as the list. Tapping an item raises ItemClick with its position.
    /// </summary>
    public class HorizontalListView : AdapterView<IListAdapter>
    {
        /// <summary>
        /// Zero until ItemWidth is set, which gives every child zero width.
        /// </summary>
        private int itemWidth;

        public HorizontalListView(Context context) : base(context)
        {
        }

        public HorizontalListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalListView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected HorizontalListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ItemWidth
        {
            get { return itemWidth; }
            set
            {
                itemWidth = value;
                // Without this the new width would not apply until something else asked for
                // layout.
                RequestLayout();
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // The spec's size is used whatever its mode.
            var height = MeasureSpec.GetSize(heightMeasureSpec);
            for (int i = 0; i < ChildCount; i++)
            {
                // Exactly makes each child take this size rather than its own preferred one.
                GetChildAt(i).Measure(MeasureSpec.MakeMeasureSpec(itemWidth, MeasureSpecMode.Exactly),
                    MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            var x = 0;
            for (int i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                // Coordinates are relative to this view; with ItemWidth 100, three children span
                // 0–100, 100–200 and 200–300, each as high as bottom minus top.
                child.Layout(x, 0, x + itemWidth, bottom - top);
                x += itemWidth;
            }
        }
    }
}
