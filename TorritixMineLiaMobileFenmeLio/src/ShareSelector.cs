/*
 * Answers every share-target selection with true and does nothing else. The source and intent
 * arguments are not read.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ShareSelector : Java.Lang.Object, ShareActionProvider.IOnShareTargetSelectedListener
    {
        public bool OnShareTargetSelected(ShareActionProvider source, Intent intent)
        {
            return true;
        }
    }
}
