/*
 * Open and close states of a view model's view; values are not in lifecycle order.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum ViewModelViewState
	{
		Opened = 0,
		Closed = 1,
		Closing = 2,
		Opening = 3
	}
}
