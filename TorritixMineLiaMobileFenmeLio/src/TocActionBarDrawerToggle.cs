/*
 * Drawer toggle that hides the drawer indicator and keeps a single behavior: when the drawer
 * closes, the base handling runs and then ToggleClosed is invoked if it is set. Opening, sliding,
 * state changes, configuration changes and sync do nothing.
 */
using System;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Support.V4.App;
using Android.App;
using Android.Content.Res;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class TocActionBarDrawerToggle : ActionBarDrawerToggle
	{
        public Action ToggleClosed { get; set; }

		public TocActionBarDrawerToggle (Activity context, DrawerLayout layout) : base (context, layout, 17301508, 0, 0)
		{
			DrawerIndicatorEnabled = false;
		}

		public override void OnDrawerClosed (View drawerView)
		{
			base.OnDrawerClosed (drawerView);

            if (ToggleClosed != null)
            {
                ToggleClosed();
            }
		}

		public override void OnDrawerOpened (View drawerView)
		{
		}

		public override void OnDrawerSlide (View drawerView, float slideOffset)
		{
		}

		public override void OnDrawerStateChanged (int newState)
		{
		}

		public override void OnConfigurationChanged (Configuration newConfig)
		{
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			// Reports every options item as handled without acting on it.
			return true;
		}

		public override void SyncState ()
		{
		}
	}
}
