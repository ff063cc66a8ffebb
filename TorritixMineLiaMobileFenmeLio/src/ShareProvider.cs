/*
 * A ShareActionProvider that keeps the standard share action view but replaces its image with the
 * app's "btnShare" action-bar icon at a fixed size. The share menu and intent handling come from
 * the base class.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.ShareProvider")]
    public class ShareProvider : ShareActionProvider
    {
        public Activity Activity => Context as Activity;

        public ShareProvider(Context context)
            : base(context)
        {
        }

        public ShareProvider(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override View OnCreateActionView()
        {
            var providerView = base.OnCreateActionView();

            var icon = new ActionBarIcon(Context, "btnShare");

            // The same value is used for both width and height, so the icon is square.
            int size = Context.ConvertToPixels(24);

            var imgView = providerView.FindViewById<ImageView>(Resource.Id.imgView);
            // Only the width and height of the image's FrameLayout parameters are changed. The
            // parameters are then assigned back so the view is laid out again.
            var viewLayout = imgView.LayoutParameters as FrameLayout.LayoutParams;
            viewLayout.Width = size;
            viewLayout.Height = size;
            imgView.LayoutParameters = viewLayout;

            imgView.SetImageDrawable(icon);

            return providerView;
        }
    }
}
