namespace Torritix.MineLia.Mobile
{
	/// <summary>
	/// Marker for the view model of a screen; MWNavItem and the router carry view models under this type.
	/// </summary>
	public interface IViewModel
	{
	}
}
