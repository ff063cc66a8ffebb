namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Style of the PDF viewer; it holds no colours yet, only the shared instance that its screen reads
    /// (the IssueGridViewStyle pattern).
    /// </summary>
    public sealed class PdfViewStyle
    {
        static PdfViewStyle default_;

        static PdfViewStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        public static PdfViewStyle Default
        {
            get { return default_ ?? (default_ = new PdfViewStyle()); }
        }
    }
}
