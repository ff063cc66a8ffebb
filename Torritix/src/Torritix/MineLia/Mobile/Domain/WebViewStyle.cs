namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Style of the web view; it holds no colours yet, only the shared instance that its screen reads
    /// (the IssueGridViewStyle pattern).
    /// </summary>
    public sealed class WebViewStyle
    {
        static WebViewStyle default_;

        static WebViewStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        public static WebViewStyle Default
        {
            get { return default_ ?? (default_ = new WebViewStyle()); }
        }
    }
}
