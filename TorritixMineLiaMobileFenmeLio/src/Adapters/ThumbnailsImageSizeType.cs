namespace Torritix.MineLia.Mobile.FenmeLio.Adapters
{
    /// <summary>
    /// The numeric values are explicit and are kept as they stand.
    /// </summary>
    public enum ThumbnailsImageSizeType {
        Small = 1,
        Medium = 2,
        Large = 3,
        ExtraLarge = 4,
    }
}
