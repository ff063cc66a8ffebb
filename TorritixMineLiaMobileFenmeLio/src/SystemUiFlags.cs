/*
 * Exposes five Android system-UI visibility flags as int constants with the values of
 * Android.Views.SystemUiFlags. Code can combine them with bitwise OR wherever a plain int flag
 * value is expected.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class SystemUiFlags
    {
        public const int UiFlagFullscreen = (int)Android.Views.SystemUiFlags.Fullscreen;
        public const int UiFlagHideNavigation = (int)Android.Views.SystemUiFlags.HideNavigation;
        public const int UiFlagLayoutFullscreen = (int)Android.Views.SystemUiFlags.LayoutFullscreen;
        public const int UiFlagLayoutHideNavigation = (int)Android.Views.SystemUiFlags.LayoutHideNavigation;
        public const int UiFlagLayoutStable = (int)Android.Views.SystemUiFlags.LayoutStable;
    }
}
