/*
 * What a menu item does: open a screen, run a callback, or stay inactive.
 */
namespace Torritix.MineLia.Mobile.ViewModels
{
    public enum MenuItemActionType
    {
        Screen,
        Callback,
        Inactive
    }
}
