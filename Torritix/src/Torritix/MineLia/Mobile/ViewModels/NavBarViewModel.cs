using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
    /// <summary>
    /// Navigation bar item.
    /// </summary>
    public class NavBarItem:MWNavItem,IViewModel
    {
        /// <summary>
        /// Same result as passing a null view model to the other constructor.
        /// </summary>
        public NavBarItem(Screens screen, string title):this(screen,title,null){
            this.Screen = screen;
            this.Title = title;
            this.IsEnabled = true;
            this.IsVisible = true;
            this.IsSelected = false;
            this.PresentationStyle=PresentationStyle.Push;
            ViewModel = null;
        }

        /// <summary>
        /// New items start enabled, visible, unselected and pushed.
        /// </summary>
        public NavBarItem(Screens screen, string title,IViewModel model = null):base(screen,model,false)
        {
            this.Screen = screen;
            this.Title = title;
            this.IsEnabled = true;
            this.IsVisible = true;
            this.IsSelected = false;
            this.PresentationStyle=PresentationStyle.Push;
            ViewModel = model;
        }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public String Title { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public Boolean IsEnabled { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public Boolean IsVisible { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        public Boolean IsSelected { get; set; }
    }

    /// <summary>
    /// Navigation bar view model.
    /// </summary>
    public class NavBarViewModel:IEnumerable<NavBarItem>,IViewModel
    {
        private BottomNavigationBarStyle style;

        /// <summary>
        /// Gets the router.
        /// </summary>
        /// <value>The router.</value>
        public IRouter Router { get; private set; }
        /// <summary>
        /// Links the router.
        /// </summary>
        /// <param name="router">Router.</param>
        public void LinkRouter(IRouter router){
            this.Router=router;
        }

        /// <summary>
        /// Unlinks the router.
        /// </summary>
        public void UnlinkRouter(){
            this.Router=null;
        }

        /// <summary>
        /// Firsts the or default.
        /// </summary>
        /// <returns>The or default.</returns>
        /// <param name="item">Item.</param>
        private NavBarItem FirstOrDefault(MWNavItem item){
            // Matches by Screen, not by reference; with duplicate screens the first item wins.
            return items.FirstOrDefault(p => p.Screen == item.Screen);
        }

        /// <summary>
        /// Gets the current screen.
        /// </summary>
        /// <value>The current screen.</value>
        public NavBarItem CurrentScreen{
            // Null when no router is linked or when no item matches the router's current screen.
            get{
                if (Router!=null) {
                    return FirstOrDefault(Router.Current);
                }
                return null;
            }
        }

        /// <summary>
        /// Gos to screen.
        /// </summary>
        /// <param name="screen">Screen.</param>
        /// <param name="context">Context.</param>
        public void GoToScreen(NavBarItem screen, object context = null)
        {
            // The guard compares references, but the lookup matches by screen. Nothing happens
            // when no item has that screen. A matching item needs a linked Router.
            if(screen!=CurrentScreen)
            {
                NavBarItem navItem = FirstOrDefault(screen);
                if (navItem != null)
                {
            		// Clear every selection first so that only the matched item ends up selected.
            		items.ForEach(p => p.IsSelected=false);
                    navItem.IsSelected = true;
                    // The router receives the passed item, not the matched list entry.
                    Router.GoTo(screen, true, context);
                }
            }
        }

        /// <summary>
        /// The items.
        /// </summary>
        private List<NavBarItem> items = new List<NavBarItem>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torritix.MineLia.Mobile.ViewModels.NavBarViewModel"/> class.
        /// </summary>
        /// <param name="currentScreen">Current screen.</param>
        public NavBarViewModel(NavBarItem currentScreen)
        {
            // The list is always empty here, so Contains is always false. No router is linked yet,
            // so CurrentScreen is null and the item starts unselected. A null argument throws
            // here.
            if (!items.Contains(currentScreen))
            {
                currentScreen.IsSelected = CurrentScreen == currentScreen;
                items.Add(currentScreen);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torritix.MineLia.Mobile.ViewModels.NavBarViewModel"/> class.
        /// </summary>
        public NavBarViewModel()
        {
			
        }

        public BottomNavigationBarStyle Style {
            get {
                // Falls back to Default on every read without storing it.
                if (style == null) {
                    return BottomNavigationBarStyle.Default;
                }
                return style;
            }set{ style=value;}
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void Add(NavBarItem item)
        {
            // Selection is set against the router at add time. Enumerating with the typed
            // enumerator recomputes it.
            item.IsSelected = item == CurrentScreen;
            items.Add(item);
        }

        /// <summary>
        /// Insert the specified index and item.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="item">Item.</param>
        public void Insert(int index, NavBarItem item)
        {
            item.IsSelected = item == CurrentScreen;
            items.Insert(index, item);
        }

        /// <summary>
        /// Insert the range.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="items">Items.</param>
        public void InsertRange(int index, IEnumerable<NavBarItem> items)
        {
            // The sequence is enumerated twice. A lazily built sequence would insert new objects
            // whose IsSelected was never set.
            foreach (NavBarItem item in items)
            {
                item.IsSelected = item == CurrentScreen;
            }
            this.items.InsertRange(index, items);
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">Items.</param>
        public void AddRange(IEnumerable<NavBarItem> items)
        {
            // The sequence is enumerated twice, as in InsertRange.
            foreach (NavBarItem item in items)
            {
                item.IsSelected = item == CurrentScreen;
            }
            this.items.AddRange(items);
        }

        /// <summary>
        /// Remove the specified index.
        /// </summary>
        /// <param name="index">Index.</param>
        public void Remove(int index)
        {
            items.RemoveAt(index);
        }

        /// <summary>
        /// Remove the specified item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void Remove(NavBarItem item)
        {
            items.Remove(item);
        }
        #region IEnumerable implementation
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<NavBarItem> GetEnumerator()
        {
            // Rewrites IsSelected from Router.Current on every item as it is yielded. A non-empty
            // list with no linked router throws here.
            foreach(NavBarItem item in items){
                if (item.Screen == Router.Current.Screen) {
                    item.IsSelected=true;
                } else {
                    item.IsSelected=false;
                }
                yield return item;
            }
        }
        #endregion

        #region IEnumerable implementation
        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Yields the raw list without updating selection, unlike the typed enumerator.
            return items.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Refreshs the navigation items.
        /// </summary>
        public void Refresh()
        {
            // Goes through the typed enumerator, so selection is resynced. Visible items whose
            // view model is refreshable are refreshed, except the current screen's. The calls are
            // not awaited.
            this.Where(p => p.IsVisible).ToList().ForEach(p => {
                if(p.ViewModel as IRefreshableViewModel != null)
                {
                    if (Router.Current.Screen!= p.Screen)
                    {
                        (p.ViewModel as IRefreshableViewModel).RefreshItemsAsync(-1);
                    }
                }
            });
        }
    }
}
