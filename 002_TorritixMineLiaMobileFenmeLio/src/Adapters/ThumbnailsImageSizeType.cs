namespace Torritix.MineLia.Mobile.FenmeLio.Adapters
{
    /// <summary>
    /// The numeric values skip 2 and are kept as they stand.
    /// </summary>
    public enum ThumbnailsImageSizeType {
        Small = 1,
        Large = 3,
        ExtraLarge = 4,
    }
}
