/*
 * Drives the table of contents drawer for an issue screen. The constructor always attaches a
 * TocDrawerListener and locks the drawer closed. Only when the issue has a table of contents does
 * it create the view model, subscribe to its changes, size the container and add the fragment. A
 * selection change raises OnSelectedToc, and a drawer close raises OnTocSliderClosed unless
 * StopCloseTriggering suppresses that one close. Show opens or closes the left drawer, and Dispose
 * unhooks the view model and the close callback.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    using System;
    using Android.Support.V4.App;
    using Android.Support.V4.Widget;
    using Android.Support.V4.View;
    using Android.Views;
    using Android.Widget;
    using Torritix.MineLia.Mobile.ViewModels;
    using Torritix.MineLia.Mobile.Domain;
    using System.ComponentModel;

    public class TocSlider : IDisposable
    {
        #region Private Members 

        private Android.App.Activity context;
        private DrawerLayout drawerLayout;
        private TocDrawerListener drawerListener;
        private TableOfContentsViewModel tableOfContentVM;
        private TocFragment tocFragment;
        /// <summary>
        /// Holds the last value passed to Show; a drawer closing by any other route does not update
        /// it.
        /// </summary>
        private bool isVisible;
        private LinearLayout ll_tocContainer;

        #endregion

        #region Public Properties

        public bool IsVisible => isVisible;

        #endregion

        public event EventHandler OnTocSliderClosed;
        public event EventHandler<SelectedTocEventArgs> OnSelectedToc;

        /// <summary>
        /// When set, the next drawer close clears it instead of raising OnTocSliderClosed.
        /// </summary>
        public Boolean StopCloseTriggering;

        public TocSlider(BaseActionBarActivity context, Issue issue)
        {
            this.context = context;
            drawerLayout = context.FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            drawerListener = new TocDrawerListener(context, drawerLayout);
            drawerLayout.SetDrawerListener(drawerListener);
            drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);

            if (issue.HasTableOfContents)
            {
                drawerListener.ToggleClosed = () =>
                {
					//this is the default and reset (else) of the StopCloseTriggering flag, that should be set, when the element has to be automaticaly closed
					//e.g. setting to landscape or orientation change on small devices (smartphone) and the current view is set to portrait, then the menu should
					//be closed in the display and not to be shown in the context area . This happens as part of TableOfContentsModelPropertyCange
                    if (OnTocSliderClosed != null && !StopCloseTriggering)
                    {
						
                        OnTocSliderClosed(this, new EventArgs());
                    }
                    else
                    {
                        // Reached when the flag is set or when no handler is attached; either way
                        // the flag is cleared.
                        StopCloseTriggering = false;
                    }
                };

                tableOfContentVM = TableOfContentsViewModel.Create(context.Factory, issue, false);
                tableOfContentVM.PropertyChanged += TableOfContentModelPropertyCange;

                tocFragment = TocFragment.Create(tableOfContentVM);
                ll_tocContainer = context.FindViewById<LinearLayout>(Resource.Id.ll_tocContainer);
                // An alpha of 229 out of 255 leaves the container background about 90% opaque.
                ll_tocContainer.Background.SetAlpha(229);


                DrawerLayout.LayoutParams layoutParams = (DrawerLayout.LayoutParams)ll_tocContainer.LayoutParameters;
                // The container width comes from the fragment before the fragment is added, so the
                // drawer has its size before first layout.
                layoutParams.Width = tocFragment.GetFragmentSize(context);
                ll_tocContainer.LayoutParameters = layoutParams;

                FragmentTransaction ft = context.SupportFragmentManager.BeginTransaction();
                tocFragment.AdjuseMenuSize();
               
                // Adds the fragment inside the container under the tag "TocFragment"; Commit
                // schedules the transaction rather than running it at once.
                ft.Add(Resource.Id.ll_tocContainer, tocFragment, "TocFragment");
                ft.Commit();
            }
        }

        public void TableOfContentModelPropertyCange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedToc")
            {
                // Find returns null when no entry has the selected Id, and that null is passed on
                // in the event args.
                TableOfContentsItem item = tableOfContentVM.TocList.Find(p => p.Id == tableOfContentVM.SelectedToc);
                // Only in portrait on a phone is the next close kept silent; in landscape or on a
                // larger device the close is reported as usual.
                this.StopCloseTriggering = !context.IsLandscape() && context.IsPhone();	
			

                if (OnSelectedToc != null)
                {
                    OnSelectedToc(this, new SelectedTocEventArgs(item));
                }
            }
            else if (e.PropertyName == "TocList")
            {
                // This event only arrives when the issue has a table of contents, because the
                // subscription is made only then.
                tocFragment.RefreshData();
            }
        }

        public void Show(bool show)
        {
            // A request that matches the current state is ignored, so repeated calls do not reopen
            // or reclose the drawer.
            if (isVisible != show)
            {
                if (show)
                {
                    drawerLayout.OpenDrawer((int)GravityFlags.Left);
                }
                else
                {
                    drawerLayout.CloseDrawer((int)GravityFlags.Left);
                }

                isVisible = show;
            }
        }

        public bool ItemSelected(IMenuItem item)
        {
            return drawerListener.OnOptionsItemSelected(item);
        }

        public void ApplyStyle()
        {
            // The container is looked up only for issues with a table of contents, so otherwise
            // this does nothing.
            if (ll_tocContainer != null)
            {
                var layoutParams = (DrawerLayout.LayoutParams)ll_tocContainer.LayoutParameters;
                layoutParams.TopMargin = context.GetActionBarHeight();
                ll_tocContainer.LayoutParameters = layoutParams;
            }
        }

        public void Dispose()
        {
            // Set only when the issue has a table of contents, so this check guards the other
            // case.
            if (tableOfContentVM != null)
            {
                tableOfContentVM.PropertyChanged -= TableOfContentModelPropertyCange;
                tableOfContentVM = null;
            }

            // drawerListener is always created, so it can be cleared even without a table of
            // contents.
            drawerListener.ToggleClosed = null;
        }
    }
}
