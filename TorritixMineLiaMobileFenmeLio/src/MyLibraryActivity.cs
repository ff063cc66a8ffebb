/*
 * Portrait-only activity for the My Library screen. It gives the inherited editable-collection
 * behaviour this screen's layout and identifies itself to navigation as Screens.MyLibrary.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Services.Utils;
using Android.Graphics;

using System.Linq.Expressions;
using Torritix.MineLia.Mobile.Domain;
using Android.Graphics.Drawables;
using Android.Support.V4.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Activity(Label = "MyLibraryActivity", Theme = "@style/TorriTix.Theme.Light", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MyLibraryActivity : EditableCollectionActivity, IMWNavigationPage
    {
        #region IMWNavigationPage implementation
        public Screens Screen
        {
            get { return Screens.MyLibrary; }
        }

        public IViewModel NavModel{get; private set;}
        #endregion

        protected override int ContentViewId
        {
            get
            {
                return Resource.Layout.MyLibraryActivity;
            }
        }

        /// <summary>
        /// A selected item opens in the preview flow; an item that is not an IssueViewModel reaches
        /// PreviewIssue as null.
        /// </summary>
        protected override void ItemSelected(IViewModel model)
        {
            PreviewIssue (model as IssueViewModel);
        }
    }
}
