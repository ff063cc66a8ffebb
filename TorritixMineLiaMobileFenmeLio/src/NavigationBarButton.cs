/*
 * Button subclass with no behavior of its own; its four constructors pass straight to Button, so
 * it can be created like a plain Button.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class NavigationBarButton : Button
    {
        public NavigationBarButton(Context context)
            : base(context)
        {

        }

        public NavigationBarButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {

        }

        public NavigationBarButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Called by the runtime when wrapping an existing Java instance.
        /// </summary>
        public NavigationBarButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {

        }
    }
}
