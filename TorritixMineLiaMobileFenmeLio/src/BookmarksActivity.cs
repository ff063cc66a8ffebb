/*
 * Screen listing the user's bookmarks, built on EditableCollectionActivity. It identifies itself
 * as the Bookmarks screen for navigation and supplies the BookmarksScreen layout as its content
 * view.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.ViewModels;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Content.Res;
using Android.Content.Res;
using Google.Common.Cache;
using Android.Support.V4.Widget;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Locked to portrait orientation with the light theme.
    /// </summary>
    [Activity (Label = "BookmarksActivity", Theme = "@style/TorriTix.Theme.Light", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class BookmarksActivity: EditableCollectionActivity, IMWNavigationPage
    {
        public Screens Screen { get { return Screens.Bookmarks; } }

        public IViewModel NavModel { get; private set; }

        protected override int ContentViewId { get { return Resource.Layout.BookmarksScreen; } }

		
    }
}
