/*
 * How a screen is shown: pushed, modal, menu, replacing, or screenless.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum PresentationStyle
	{
		Push = 0,
		Modal = 1,
		Menu = 2,
		Replace = 3,
		Screenless = 4
	}
}
