/*
 * Declares a class with only an empty parameterless constructor, so it holds no state and performs
 * no work.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class WebViewActionBarMenu
    {
        public WebViewActionBarMenu()
        {

        }
    }
}
