/*
 * Extension that builds an MWNavItem from a Screens value and an optional IViewModel, which
 * defaults to null.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public static class EnumExtensions
    {
        public static MWNavItem ToNavItem(this Screens screen, IViewModel model = null)
        {
            return new MWNavItem(screen, model);
        }
    }
}
