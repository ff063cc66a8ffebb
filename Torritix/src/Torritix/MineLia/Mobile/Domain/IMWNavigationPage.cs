/*
 * Contract for a navigable page that exposes its screen and view model.
 */
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Torritix.MineLia.Mobile.Domain
{
	public interface IMWNavigationPage
	{
		Screens Screen {get;}

		IViewModel NavModel {get;}
	}
}
