/*
 * Declares the screen-changed handler delegate; Preserve keeps it from being removed by the
 * linker.
 */
using Android.Runtime;

namespace Torritix.MineLia.Mobile.Controls
{
    [Preserve]
    public delegate void ScreenChangedEventHandler( object sender, ScreenChangedEventArgs e );
}
