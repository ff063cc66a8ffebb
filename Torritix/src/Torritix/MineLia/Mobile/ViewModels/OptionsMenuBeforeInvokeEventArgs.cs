/*
 * Event data raised before an options menu item runs. It carries the chosen item and an Accept
 * flag that handlers set. Accept starts false.
 */
using System;
using Torritix.MineLia.Mobile.Domain;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.UI.TabletLayouts;
using Torritix.MineLia.Mobile.Services.UI;
using Torritix.MineLia.Mobile.Services.Web;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class OptionsMenuBeforeInvokeEventArgs : EventArgs
	{
		bool accept;

		public OptionMenuItemViewModel SelectedItem
		{
			get;
			private set;
		}

		public bool Accept
		{
			get
			{
				return accept; }
			set
			{
				accept = value; }
		}

		public OptionsMenuBeforeInvokeEventArgs(OptionMenuItemViewModel item)
		{
			this.SelectedItem = item;
		}
	}
}
