using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// The Android router. It keeps MWRouter's stack and opens each navigation change through
    /// ScreenFactory, with the activity taken from the context the caller passed. Dialogs opened
    /// by the router are closed again when their item leaves the stack.
    /// </summary>
    public class MWRouterMonoDroid : MWRouter
    {
        // Items on the stack that are shown as dialogs. The app shows one dialog at a time: a new one
        // replaces the one showing (UIExtensions.ShowDialog), so only the top one is open.
        private readonly List<MWNavItem> dialogItems = new List<MWNavItem>();
        private INavIntent openDialog;
        private MWNavItem openDialogItem;
        private readonly List<MWNavItem> notInHistory = new List<MWNavItem>();
        private WeakReference<Activity> lastActivity;
        private object navigationContext;
        private MWNavItem topBeforeChange;

        protected MWRouterMonoDroid()
        {
        }

        /// <summary>
        /// A new router with an empty stack whose handle opens the screens.
        /// </summary>
        public static MWRouterMonoDroid Create()
        {
            var router = new MWRouterMonoDroid();
            router.SetHandle(router.OnNavigationChanged);
            return router;
        }

        /// <summary>
        /// Empties the history; the dialogs it opened are forgotten, not dismissed.
        /// </summary>
        public void Clear()
        {
            screenStack.Clear();
            dialogItems.Clear();
            openDialog = null;
            openDialogItem = null;
            notInHistory.Clear();
            topBeforeChange = null;
        }

        public void ShowNetworkConnectionIsNeeded(Android.Support.V4.App.FragmentActivity activity)
        {
            Toast.MakeText(activity, Resource.String.NetworkConnectionRequiredToast, ToastLength.Long).Show();
        }

        public override MWNavItem[] GoTo(MWNavItem navItem, bool animated = true, object context = null)
        {
            return GoTo(navItem, animated, context, true, false, null);
        }

        /// <summary>
        /// An item that needs the network is not opened while offline. An item opened with
        /// addToHistory false is shown on top, but leaves the history as soon as the user moves on
        /// to another screen, so going back skips it; a cluster start begins a new history. source
        /// is the caller's context when no context is given.
        /// </summary>
        public MWNavItem[] GoTo(MWNavItem navItem, bool animated = true, object context = null, bool addToHistory = true, bool isClusterStart = false, object source = null)
        {
            context = context ?? source;

            if (navItem.IsNetworkConnectionNecessary && !ServiceFactory.Instance.Reachability.IsServiceReachable)
            {
                var activity = ActivityOf(context) as Android.Support.V4.App.FragmentActivity;
                if (activity != null)
                {
                    ShowNetworkConnectionIsNeeded(activity);
                }
                return new MWNavItem[0];
            }

            topBeforeChange = Current;
            notInHistory.RemoveAll(i => !InStack(i));
            var removed = new List<MWNavItem>();
            if (isClusterStart)
            {
                removed.AddRange(screenStack);
                screenStack.Clear();
            }
            else if (Current != null && notInHistory.Any(i => ReferenceEquals(i, Current)) && !Contains(navItem)
                && navItem.PresentationStyle != PresentationStyle.Screenless && navItem.PresentationStyle != PresentationStyle.Modal)
            {
                removed.Add(screenStack.Pop());
            }

            removed.AddRange(base.GoTo(navItem, animated, context));
            if (!addToHistory && InStack(navItem))
            {
                notInHistory.Add(navItem);
            }
            return removed.ToArray();
        }

        private bool InStack(MWNavItem item)
        {
            return screenStack.Any(i => ReferenceEquals(i, item));
        }

        public override MWNavItem Pop(object context = null, bool animated = true)
        {
            topBeforeChange = Current;
            return base.Pop(context, animated);
        }

        /// <summary>
        /// Pops the modal items on top of the stack and closes their dialogs; the screen below them
        /// is already showing, so nothing else opens.
        /// </summary>
        public override List<MWNavItem> PopAllModals(object context = null, bool animated = true)
        {
            var popped = new List<MWNavItem>();
            while (CanGoBack && (Current.PresentationStyle == PresentationStyle.Modal || IsDialogItem(Current)))
            {
                popped.Add(screenStack.Pop());
            }
            CloseDialogsNotInStack();
            return popped;
        }

        public override void SendHandle(NavigationType navType, MWNavItem item, object context = null)
        {
            navigationContext = context;
            base.SendHandle(navType, item, context);
        }

        private void OnNavigationChanged(NavigationType navigationType, MWNavItem item)
        {
            var activity = ActivityOf(navigationContext);
            var leaving = topBeforeChange;
            if (activity == null)
            {
                return;
            }
            // Navigation may be asked for from background work; screens change on the UI thread.
            activity.RunOnUiThread(() => ShowChange(navigationType, item, leaving, activity));
        }

        private void ShowChange(NavigationType navigationType, MWNavItem item, MWNavItem leaving, Activity activity)
        {
            if (navigationType == NavigationType.Back)
            {
                // Leaving a dialog uncovers the screen below it, which is still showing; a dialog
                // below it that the left one replaced is shown again.
                var leftDialog = leaving != null && IsDialogItem(leaving);
                CloseDialogsNotInStack();
                if (leftDialog)
                {
                    if (item != null && IsDialogItem(item) && !ReferenceEquals(item, openDialogItem))
                    {
                        Open(item, activity);
                    }
                    return;
                }

                if (item == null)
                {
                    // Back at the root leaves the app.
                    activity.Finish();
                    return;
                }
            }
            else if (navigationType == NavigationType.Home)
            {
                CloseDialogsNotInStack();
            }

            if (item != null)
            {
                Open(item, activity);
            }
        }

        private void Open(MWNavItem item, Activity activity)
        {
            var intent = ScreenFactory.Create(item, activity);
            if (intent == null)
            {
                return;
            }

            if (intent is Android.Support.V4.App.DialogFragment)
            {
                dialogItems.Remove(item);
                dialogItems.Add(item);
                openDialog = intent;
                openDialogItem = item;
            }
            else if (intent is ActivityIntent)
            {
                // The activity being left takes its dialogs with it, so their items leave the
                // history too.
                DropDialogItems();
            }
            intent.Start();
        }

        private void DropDialogItems()
        {
            var kept = screenStack.Reverse().Where(i => !IsDialogItem(i)).ToList();
            screenStack.Clear();
            foreach (var item in kept)
            {
                screenStack.Push(item);
            }
            CloseDialogsNotInStack();
        }

        private bool IsDialogItem(MWNavItem item)
        {
            return dialogItems.Any(i => ReferenceEquals(i, item));
        }

        private void CloseDialogsNotInStack()
        {
            dialogItems.RemoveAll(i => !InStack(i));
            if (openDialog != null && !InStack(openDialogItem))
            {
                var dialog = openDialog;
                openDialog = null;
                openDialogItem = null;
                dialog.Stop();
            }
        }

        /// <summary>
        /// The activity behind a navigation context: an activity, a fragment, a view or a router
        /// activity. Without one, the last activity seen is used.
        /// </summary>
        private Activity ActivityOf(object context)
        {
            Activity activity = null;
            if (context is Activity)
            {
                activity = (Activity)context;
            }
            else if (context is Android.Support.V4.App.Fragment)
            {
                activity = ((Android.Support.V4.App.Fragment)context).Activity;
            }
            else if (context is IRouterActivity)
            {
                activity = ((IRouterActivity)context).GetContext();
            }
            else if (context is Android.Views.View)
            {
                activity = ((Android.Views.View)context).Context as Activity;
            }
            else if (context is Context)
            {
                activity = context as Activity;
            }

            if (activity != null)
            {
                lastActivity = new WeakReference<Activity>(activity);
            }
            else if (lastActivity != null)
            {
                lastActivity.TryGetTarget(out activity);
            }
            return activity;
        }
    }
}
