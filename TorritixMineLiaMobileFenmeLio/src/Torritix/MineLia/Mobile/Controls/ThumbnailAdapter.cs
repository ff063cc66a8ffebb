using Android.Widget;

namespace Torritix.MineLia.Mobile.Controls
{
    /// <summary>
    /// Adapter of the page thumbnails shown by ThumbnailsSlider; every item has the same height.
    /// </summary>
    public abstract class ThumbnailAdapter : BaseAdapter
    {
        public abstract int ItemHeight { get; }
    }
}
