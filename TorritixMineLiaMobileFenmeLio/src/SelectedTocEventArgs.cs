/*
 * Event data carrying the table of contents entry that was selected, passed to OnSelectedToc
 * handlers.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    using System;

    public class SelectedTocEventArgs : EventArgs
    {
        public TableOfContentsItem Item { get; set; }

        public SelectedTocEventArgs(TableOfContentsItem item)
        {
            Item = item;
        }
    }
}
