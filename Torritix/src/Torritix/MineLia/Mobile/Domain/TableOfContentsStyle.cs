namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Colour set for the table of contents list, built from numbered slots of the current theme
    /// palette (the IssueGridViewStyle pattern).
    /// </summary>
    public sealed class TableOfContentsStyle
    {
        static TableOfContentsStyle default_;

        /// <summary>
        /// Runs before the first use of the class. Clearing the cache on a theme change makes the
        /// next Default read rebuild from the new palette.
        /// </summary>
        static TableOfContentsStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        public static TableOfContentsStyle Default
        {
            get
            {
                // With the Light theme this gives background #FFFFFF, grid lines #CCCCCC, text
                // #999999, selected background #8CC63F and selected text #FFFFFF.
                return default_ ?? (default_ = new TableOfContentsStyle
                {
                    BackgroundColor = ApplicationThemeColors.Current.C7,
                    GridLineColor = ApplicationThemeColors.Current.C14,
                    TextColorColor = ApplicationThemeColors.Current.C21,
                    SelectedBackgroundColor = ApplicationThemeColors.Current.C1,
                    SelectedTextColorColor = ApplicationThemeColors.Current.C7
                });
            }
        }

        public string BackgroundColor { get; set; }
        public string GridLineColor { get; set; }
        public string TextColorColor { get; set; }
        public string SelectedBackgroundColor { get; set; }
        public string SelectedTextColorColor { get; set; }
    }
}
