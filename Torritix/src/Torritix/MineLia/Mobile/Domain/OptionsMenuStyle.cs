namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Colour set for the options menu, built from the current theme palette (the
    /// IssueGridViewStyle pattern).
    /// </summary>
    public sealed class OptionsMenuStyle
    {
        static OptionsMenuStyle default_;

        static OptionsMenuStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        public static OptionsMenuStyle Default
        {
            get
            {
                return default_ ?? (default_ = new OptionsMenuStyle
                {
                    SelectedBackgroundColor = ApplicationThemeColors.Current.C1
                });
            }
        }

        public string SelectedBackgroundColor { get; set; }
    }
}
