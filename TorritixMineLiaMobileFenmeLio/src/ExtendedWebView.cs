/*
 * WebView subclass exposed to Java under a fixed class name so layout XML can reference it. The
 * handle constructor lets the runtime wrap an existing Java instance, and the attribute
 * constructor serves layout inflation.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.OS;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.ExtendedWebView")]
    public class ExtendedWebView : WebView
    {
        public ExtendedWebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public ExtendedWebView(Context context, IAttributeSet attrs) : base(context, attrs, 0)
        {
        }
    }
}
