/*
 * Base settings activity that shows the Up arrow and sends both Back and Up through the shared
 * router.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.FenmeLio.Activities;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class PreferenceActivityBase : PreferenceActivity
    {
        public MWRouterMonoDroid AppRouter
        {
            get
            {
                // The as-cast yields null when the app router is a different IRouter
                // implementation.
                return TorritixApp.AppRouter as MWRouterMonoDroid;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowBackButton(true);
        }

        public void ShowBackButton(bool showBack)
        {
            ActionBar.SetDisplayShowHomeEnabled(showBack);
            ActionBar.SetDisplayHomeAsUpEnabled(showBack);

        }
        /// <summary>
        /// base.OnBackPressed is not called, so the router decides whether this screen closes.
        /// </summary>
        public override void OnBackPressed()
        {
            AppRouter.Pop(this);
        }
       
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the Up arrow. The router pops first, then the base handler still runs and
            // its result is returned.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                AppRouter.Pop(this);
            }
            return base.OnOptionsItemSelected(item);
        }

    }
}
