/*
 * Builds and wires an activity's action bar menu. Initialize inflates the menu resource, then
 * finds the share, search and settings items and configures each one. The settings item gets a
 * submenu built from the options menu view model. The search field is restyled, and its submit and
 * close events are forwarded to callbacks set through SetSearchAction and SetCloseSearchAction.
 * The activity is held weakly, so Initialize must run while it is still alive.
 */
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using System;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class DefaultActionBarMenu : IActionBarMenu, IDisposable
    {
        IMenu menu;
        private ShareActionProvider shareActionProvider;
        private SearchView searchView;
        private IMenuItem searchMenuItem;
        private DefaultMenuBarStyle style;
        public OptionsMenuViewModel OptionMenuVM { get { return optionMenuVM; } }
        private OptionsMenuViewModel optionMenuVM;
        private Action<object, SearchView.CloseEventArgs> closeSearchAction;
        private Action<object, SearchView.QueryTextSubmitEventArgs> searchAction;
        private WeakReference<Activity> context;
        public Activity Context
        {
            // Returns null once the activity has been collected; the menu can then no longer be
            // inflated or styled.
            get { Activity contextActivity; context.TryGetTarget(out contextActivity); return contextActivity; }
        }
        public string HomeIconCode { get; set; } = "btnBack";

        private bool initialize;

        public DefaultActionBarMenu(Activity context)
        {
            this.style = DefaultMenuBarStyle.Default;
            this.context = new WeakReference<Activity>(context);
        }

        public virtual void Initialize(IMenu menu, IRouter router)
        {
            this.menu = menu;
            this.optionMenuVM = ViewModelFactory.CreateDefaultMenuViewModel(router);

            // Inflation comes first because the three Set methods look items up by id in the
            // inflated menu, and the view model must exist before the settings submenu reads it.
            Context.MenuInflater.Inflate(Resource.Menu.HunterMenu, menu);

            this.SetShareIcon(menu);
            this.SetSearchIcon(menu);
            this.SetDropDownMenuItems(menu);
        }

        private void SetDropDownMenuItems(IMenu menu)
        {
            // Any exception, such as one from a menu without the settings item, is swallowed and
            // leaves the submenu partly built or not built at all.
            try
            {
                // Each submenu entry's id is its position among the displayed items, so three
                // items get ids 0, 1 and 2; an item whose action type is Inactive is added but
                // disabled.
                int idx = 0;
                var dropDownMenu = menu.FindItem(Resource.Id.menuSettins);
                dropDownMenu.SetIcon(new ActionBarIcon(Context, "btnSettings"));

                foreach (OptionMenuItemViewModel item in optionMenuVM.DisplayedMenuItems)
                {
                    var newItem = dropDownMenu.SubMenu.Add(0, idx, 0, item.Title);
                    newItem.SetEnabled(item.ActionType != MenuItemActionType.Inactive);

                    idx++;
                }
            }
            catch (Exception)
            {
            }
        }

        private void SetSearchIcon(IMenu menu)
        {
            searchMenuItem = menu.FindItem(Resource.Id.menu_search);
            if (searchMenuItem != null)
            {
                var actionView = MenuItemCompat.GetActionView(searchMenuItem);
                var searchBackgroundColor = Context.Resources.GetColor(Resource.Color.colorSecondaryLight);
                var searchTextColor = Context.Resources.GetColor(Resource.Color.colorSecondary);
                searchView = actionView.JavaCast<TorritixSearchView>();
                // These flags keep the keyboard from switching to the full-screen extract editor,
                // as it otherwise does in landscape.
                searchView.ImeOptions = (int)(Android.Views.InputMethods.ImeFlags.NoExtractUi | Android.Views.InputMethods.ImeFlags.NoFullscreen);
                searchView.SetIconifiedByDefault(false);
                searchView.SetIconifiedByDefault(true);
                var searchTextView =
                    searchView.FindViewById<Android.Widget.EditText>(Resource.Id.search_src_text);

                searchTextView.SetTextColor(searchTextColor);
                searchTextView.SetBackgroundColor(searchBackgroundColor);
                var closeButton = searchView.FindViewById<Android.Widget.ImageView>(Resource.Id.search_close_btn);
                closeButton.SetBackgroundColor(searchBackgroundColor);
                closeButton.SetImageDrawable(new ActionBarIcon(Context, "btnClose"));
                var mag = searchView.FindViewById<Android.Widget.ImageView>(Resource.Id.search_button);
                var mag2 = searchView.FindViewById<Android.Widget.ImageView>(Resource.Id.search_mag_icon);

                mag.SetImageDrawable(new ActionBarIcon(Context, "btnSearch"));
                mag2.SetImageDrawable(new ActionBarIcon(Context, "btnSearch"));

                // Handlers are attached once here and read the callback fields when the event
                // fires, so callbacks set after Initialize still take effect; the sender passed on
                // is this menu, not the search view.
                searchView.QueryTextSubmit += (s, e) =>
                {
                    if (searchAction != null)
                    {
                        searchAction(this, e);
                    }
                };

                searchView.Close += (s, e) =>
                {
                    if (closeSearchAction != null)
                    {
                        closeSearchAction(this, e);
                    }
                    searchMenuItem.ActionView.ClearFocus();
                    // Leaving the event unhandled lets the search view carry out its own close
                    // behaviour after the callback.
                    e.Handled = false;
                    return;
                };
            }
        }

        private void SetShareIcon(IMenu menu)
        {
            var shareIcon = menu.FindItem(Resource.Id.menu_share);
            // If the menu has no share item, the provider stays null and SetShareContent does
            // nothing.
            if (shareIcon != null)
            {
                var provider = MenuItemCompat.GetActionProvider(shareIcon);
                shareActionProvider = provider.JavaCast<ShareActionProvider>();
            }
        }

        public void SetSearchAction(Action<object, SearchView.QueryTextSubmitEventArgs> action)
        {
            searchAction = action;
        }

        public void SetCloseSearchAction(Action<object, SearchView.CloseEventArgs> action)
        {
            closeSearchAction = action;
        }

        public void SetShareContent(string shareText, string shareImageFilePath = null)
        {
            // Null or empty text leaves any earlier share intent in place; only plain text is put
            // into the ACTION_SEND intent.
            if (!string.IsNullOrEmpty(shareText) && shareActionProvider != null)
            {
                var intent = new Android.Content.Intent(Android.Content.Intent.ActionSend);
                intent.SetType("text/plain");
                intent.PutExtra(Android.Content.Intent.ExtraText, shareText);
                shareActionProvider.SetShareIntent(intent);
            }
        }

        public void SetSearchText(string search)
        {
            // Needs Initialize to have found the search item; passing true to SetQuery submits the
            // query, so the submit callback runs with this text.
            this.searchView.Iconified = false;
            MenuItemCompat.ExpandActionView(searchMenuItem);
            searchView.SetQuery(search, true);
        }

        public void Dispose()
        {
        }
    }
}
