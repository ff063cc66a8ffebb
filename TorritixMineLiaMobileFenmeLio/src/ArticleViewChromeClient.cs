/*
 * Declares a WebChromeClient subclass with no overrides, so it behaves like the base client.
 */
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Webkit;
using Java.Lang;
using Java.Util;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ArticleViewChromeClient : WebChromeClient {

        
    }
}
