using System;

namespace Torritix.MineLia.Mobile.Controls
{
    /// <summary>
    /// A page change from one page number to another.
    /// </summary>
    public class PageChangeEventArgs : EventArgs
    {
        public int From { get; set; }

        public int To { get; set; }
    }
}
