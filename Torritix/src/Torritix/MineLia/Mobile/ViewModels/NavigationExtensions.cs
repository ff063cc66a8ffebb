using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public static class NavigationExtensions
    {
        /// <summary>
        /// Gets the nav item.
        /// </summary>
        /// <returns>The nav item.</returns>
        /// <param name="page">Page.</param>
        public static MWNavItem GetNavItem(this IMWNavigationPage page)
        {
            // Builds a fresh MWNavItem on each call, with false as NavBarItem passes.
            return new MWNavItem(page.Screen, page.NavModel, false);
        }
    }
}
