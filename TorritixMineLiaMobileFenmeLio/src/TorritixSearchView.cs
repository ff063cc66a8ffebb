/*
 * A support SearchView that keeps the soft keyboard from taking over the screen and shows the
 * app's "btnSearch" icon as the magnifier.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Runtime;
using Android.Util;
using Android.Views.InputMethods;
using Android.Graphics;
using Android.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.TorritixSearchView")]
    public class TorritixSearchView : SearchView
    {
        public TorritixSearchView(Android.Content.Context context) : base(context)
        {
        }

        public TorritixSearchView(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TorritixSearchView(IntPtr javarReference, JniHandleOwnership transfer) : base(javarReference, transfer)
        {
        }

        public override IInputConnection OnCreateInputConnection(EditorInfo outAttrs)
        {
            // NoExtractUi and NoFullscreen stop the keyboard's full-screen extract editor, for
            // example in landscape, so the search field stays in view. The assignment happens
            // before the base call and replaces any earlier flags on outAttrs.
            outAttrs.ImeOptions = ImeFlags.NoExtractUi | ImeFlags.NoFullscreen;
            return base.OnCreateInputConnection(outAttrs);
        }

        public override void SetIconifiedByDefault(bool iconified)
        {
            base.SetIconifiedByDefault(iconified);
            // The magnifier image is replaced on every call, after the base class has applied the
            // iconified setting.
            FindViewById<ImageView>(Resource.Id.search_mag_icon).SetImageDrawable(new ActionBarIcon(this.Context, "btnSearch"));
        }
    }
}
