/*
 * Drawer listener that only reacts to the drawer closing, by invoking ToggleClosed when it is set;
 * the other callbacks are empty. It stores the activity and layout it was created with, and it
 * reports every options item as not handled.
 */
using System;
using Android.Support.V4.Widget;
using Android.Views;
using Android.App;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class TocDrawerListener : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
		Activity context;
		DrawerLayout layout;

        public Action ToggleClosed { get; set; }

        public TocDrawerListener (Activity context, DrawerLayout layout)
		{
			this.layout = layout;
			this.context = context;
		}

		public void OnDrawerClosed (View drawerView)
		{
            if (ToggleClosed != null)
            {
                ToggleClosed();
            }
        }

		public void OnDrawerOpened (View drawerView)
		{
		}

		public void OnDrawerSlide (View drawerView, float slideOffset)
		{
		}

		public void OnDrawerStateChanged (int newState)
		{
		}

		public bool OnOptionsItemSelected (IMenuItem item)
		{
			return false;
		}
    }
}
