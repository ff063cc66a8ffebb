namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Style of the default action bar menu; it holds no colours yet, only the shared instance that its screen reads
    /// (the IssueGridViewStyle pattern).
    /// </summary>
    public sealed class DefaultMenuBarStyle
    {
        static DefaultMenuBarStyle default_;

        static DefaultMenuBarStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        public static DefaultMenuBarStyle Default
        {
            get { return default_ ?? (default_ = new DefaultMenuBarStyle()); }
        }
    }
}
