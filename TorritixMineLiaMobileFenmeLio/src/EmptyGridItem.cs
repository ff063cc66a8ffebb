/*
 * Blank filler cell with no content, used to pad a grid row. Its layout helpers give it a weight,
 * so it takes a share of the row's width set by that weight.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Do not remove this class, uses it in the layout EmptyGridItem.xml file.
    /// </summary>
    [Register("torritix.minelia.mobile.presentation.EmptyGridItem")]
    public class EmptyGridItem : LinearLayout
    {

        public EmptyGridItem(Context context) : base(context)
        {
        }

        public EmptyGridItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EmptyGridItem(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public EmptyGridItem(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SetAsMultiRowItem()
        {
            // Zero width plus weight 1 lets a horizontal LinearLayout size it purely from its
            // weight, alongside other weighted cells.
            var param = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.MatchParent);
            param.Weight = 1;
            LayoutParameters = param;
        }

        public void SetWeight(float weight)
        {
            LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, weight);
        }

        /// <summary>
        /// Builds a cell in code that fills its parent with the given weight, which is 1 unless
        /// stated.
        /// </summary>
        public static EmptyGridItem Create (Context context, float weight = 1)
        {
            EmptyGridItem emptyGridItem = new EmptyGridItem(context);
            emptyGridItem.SetWeight(weight);
            return emptyGridItem;
        }
    }
}
