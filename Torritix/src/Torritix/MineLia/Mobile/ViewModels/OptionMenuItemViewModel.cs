using System;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class OptionMenuItemViewModel:IViewModel
	{
		public MenuItemActionType ActionType { get; set; }
		public String Title { get; set; }
		/// <summary>
		/// Gets or sets the images path.
		/// </summary>
		/// <value>The images path.</value>
		public String  ImagePath{ get; set; }
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="T:Torritix.MineLia.Mobile.ViewModels.OptionMenuItemViewModel"/> displays image.
		/// </summary>
		/// <value><c>true</c> if displays image; otherwise, <c>false</c>.</value>
		public Boolean DisplaysImage{get;set;}
		/// <summary>
		/// Gets or sets the callback.
		/// </summary>
		/// <value>The callback.</value>
		public Action Callback { get; set; }
		/// <summary>
		/// Gets or sets the navigation item.
		/// </summary>
		/// <value>The navigation item.</value>
		public MWNavItem NavigationItem{ get; set;}
		/// <summary>
		/// Only ActionType and Title are set here. Screen items need NavigationItem and Callback
		/// items need Callback before InvokeItem runs them.
		/// </summary>
		public OptionMenuItemViewModel (MenuItemActionType actionType, string title)
		{
			ActionType = actionType;
			Title = title;
		}

	}
}
