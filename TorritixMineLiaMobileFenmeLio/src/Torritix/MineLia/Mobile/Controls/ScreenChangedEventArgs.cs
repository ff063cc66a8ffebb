using System;

namespace Torritix.MineLia.Mobile.Controls
{
    /// <summary>
    /// Argument of ScreenChangedEventHandler.
    /// </summary>
    public class ScreenChangedEventArgs : EventArgs
    {
    }
}
