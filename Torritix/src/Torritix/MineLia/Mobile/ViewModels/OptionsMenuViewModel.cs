using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class OptionsMenuViewModel:IViewModel,INotifyPropertyChanged
    {
        private OptionsMenuStyle style;
        private OptionMenuItemViewModel selectedItem;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<OptionsMenuBeforeInvokeEventArgs> OnMenuItemBeforeInvoke;
        /// <summary>
        /// Sends the property changed.
        /// </summary>
        /// <param name="propName">Property name.</param>
        private void SendPropertyChanged(string propName)
        {
            if (PropertyChanged!=null) {
                PropertyChanged(this,new PropertyChangedEventArgs(propName));
            }
        }

        /// <summary>
        /// Sends the before item ivoked with accept.
        /// </summary>
        /// <param name="item">Item.</param>
        private bool SendBeforeItemIvokedWithAccept(OptionMenuItemViewModel item)
        {
            // True only when a handler sets Accept. With no handlers, or when a handler throws,
            // the result is false and the default action still runs.
            if (OnMenuItemBeforeInvoke!=null) {
                try{
                    var args=new OptionsMenuBeforeInvokeEventArgs(item);
                    OnMenuItemBeforeInvoke(this,args);
                    return args.Accept;
                }catch(Exception ex)
                {
                    // The exception is logged without waiting, and the menu carries on.
                    FactoryFacade.Factory.Loger.LogExceptionAsync("ON_OPTIOONS_MENU_SLECTED",ex);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets or sets the router.
        /// </summary>
        /// <value>The router.</value>
        public IRouter Router {get;set;}
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        /// <value>The style.</value>
        public OptionsMenuStyle Style
		{
            get{ 
                // Default is stored on first read without raising PropertyChanged.
                if (style == null) {
                    style = OptionsMenuStyle.Default;
                }
                return style;
            }
            set{ 
                // Notifies only when the new style differs from the stored one.
                if (value != style) {
                    style = value;
                    SendPropertyChanged("Style");
                }
            }
        }
        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public OptionMenuItemViewModel SelectedItem{ 
            get{ return selectedItem;}
            set{
                if (value != selectedItem) {
                    selectedItem = value;
                }
                // Any non-null value notifies, even the same item again. Setting null clears the
                // selection silently.
                if(value!=null){
                    SendPropertyChanged("SelectedItem");

                }
            }
        }

        /// <summary>
        /// Gets or sets the sections.
        /// </summary>
        /// <value>The sections.</value>
        public List<OptionsMenuSection> Sections{ 
            get{ return sections; }
            // A null list makes AddToSection, DisplayedMenuItems and DisplayedSections throw.
            set{ sections = value;}
        }

        /// <summary>
        /// The sections.
        /// </summary>
        private List<OptionsMenuSection> sections = new List<OptionsMenuSection>();
        /// <summary>
        /// Gets the displayed menu items.
        /// </summary>
        /// <value>The displayed menu items.</value>
        public List<OptionMenuItemViewModel> DisplayedMenuItems{ 
            get{ 
                var result=new List<OptionMenuItemViewModel>();
                // A new list on every read, including items of hidden sections.
                Sections.ForEach(p=>result.AddRange(p));
                return result;
            }
        }

        /// <summary>
        /// Gets the displayed sections.
        /// </summary>
        /// <value>The displayed sections.</value>
        public List<OptionsMenuSection> DisplayedSections
		{
			get{
                // A new list on every read. InvokeItemAtIndex counts section indexes in this list,
                // so hidden sections are skipped.
                return Sections.Where(p=>!p.IsHidden).ToList();
			}
		}

        /// <summary>
        /// Adds to section.
        /// </summary>
        /// <param name="sectionTitle">Section title.</param>
        /// <param name="menuItem">Menu item.</param>
        public void AddToSection(string sectionTitle,OptionMenuItemViewModel menuItem)
        {
            // Exact title match, first section wins. New sections are appended in the order first
            // used. A null title with no match throws ArgumentNullException.
            var section=sections.FirstOrDefault(p=>p.Title==sectionTitle);
            if (section==null) {
                section=new OptionsMenuSection(sectionTitle);
                sections.Add(section);
            }
            section.Add(menuItem);
        }

        /// <summary>
        /// Adds to section.
        /// </summary>
        /// <param name="sectionTitle">Section title.</param>
        /// <param name="navigationItem">Navigation item.</param>
        /// <param name="title">Title.</param>
        public void AddToSection(string sectionTitle,MWNavItem navigationItem,string title)
        {
            var item=new OptionMenuItemViewModel(MenuItemActionType.Screen,title);
            item.NavigationItem = navigationItem;
            AddToSection(sectionTitle,item);
        }

        /// <summary>
        /// Adds to section.
        /// </summary>
        /// <param name="sectionTitle">Section title.</param>
        /// <param name="action">Action.</param>
        /// <param name="title">Title.</param>
        public void AddToSection(string sectionTitle,Action action,string title)
        {
            var item=new OptionMenuItemViewModel(MenuItemActionType.Callback,title);
            item.Callback = action;
            AddToSection(sectionTitle,item);
        }

        /// <summary>
        /// Adds to section.
        /// </summary>
        /// <param name="sectionTitle">Section title.</param>
        /// <param name="inactiveLabel">Inactive label.</param>
        public void AddToSection(string sectionTitle,string inactiveLabel)
        {
            // Inactive items do nothing when invoked.
            var item=new OptionMenuItemViewModel(MenuItemActionType.Inactive,inactiveLabel);
            AddToSection(sectionTitle,item);
        }


        /// <summary>
        /// Invokes the item at index.
        /// </summary>
        /// <param name="section">Section.</param>
        /// <param name="row">Row.</param>
        public void InvokeItemAtIndex(int section,int row){
            // Section 1, row 0 is the first item of the second visible section. Out-of-range
            // indexes throw.
            var item=DisplayedSections[section][row];
            InvokeItem(item);
        }

        /// <summary>
        /// Invokes the item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void InvokeItem(OptionMenuItemViewModel item , object context = null){
            // An accepting handler takes over the item and suppresses the default action.
            if(!SendBeforeItemIvokedWithAccept(item))
            {
                if (item.ActionType == MenuItemActionType.Screen) {
                    // Router must be set. NavigationItem is passed on as is, even when null.
                    Router.GoTo(item.NavigationItem, true, context);
                } else if(item.ActionType == MenuItemActionType.Callback) {
                    // A null Callback throws here.
                    item.Callback();
                }
            }
        }
    }

    /// <summary>
    /// Options menu section.
    /// </summary>
    public class OptionsMenuSection: List<OptionMenuItemViewModel>
    {
        private string title;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title
        {
            get{
                return title;
            }set{ 
                title=value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public Boolean IsHidden{get;set;}

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        /// <value>The parent.</value>
        private OptionsMenuViewModel Parent{get;set;}

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torritix.MineLia.Mobile.ViewModels.OptionsMenuSection"/> class.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="items">Items.</param>
        public OptionsMenuSection(string title, IEnumerable<OptionMenuItemViewModel> items):base(items)
        {
            // List's base constructor copies the items before this check runs, and it throws on
            // null items.
            if (title == null) {
                throw new ArgumentNullException ("title");
            }
            this.title=title;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Torritix.MineLia.Mobile.ViewModels.OptionsMenuSection"/> class.
        /// </summary>
        /// <param name="title">Title.</param>
        public OptionsMenuSection(string title):this(title,new List<OptionMenuItemViewModel>()){
        }
    }
}
