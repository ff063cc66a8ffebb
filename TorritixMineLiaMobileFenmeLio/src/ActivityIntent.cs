/*
 * Navigation intent that is itself an Intent for a given activity type; starting it clears the nav
 * bar cache, opens the target and finishes the calling activity so it leaves the back stack.
 */
using Android.App;
using Android.Content;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ActivityIntent : Intent, INavIntent
    {
        private Activity contex;

        public ActivityIntent(Activity contex, Type activityType) : base(contex, activityType)
        {
            this.contex = contex;
        }

        public void Start()
        {
            ViewModelFactory.ClearNavBarCache();
            contex.StartActivity(this);
            contex.Finish();
        }

        public void Stop()
        {
            contex.Finish();
        }
    }
}
