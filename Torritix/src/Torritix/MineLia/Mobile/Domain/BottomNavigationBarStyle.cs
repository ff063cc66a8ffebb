namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Colour set for the bottom navigation bar, built from the current theme palette (the
    /// IssueGridViewStyle pattern).
    /// </summary>
    public sealed class BottomNavigationBarStyle
    {
        static BottomNavigationBarStyle default_;

        static BottomNavigationBarStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        public static BottomNavigationBarStyle Default
        {
            get
            {
                return default_ ?? (default_ = new BottomNavigationBarStyle
                {
                    ItemColor = ApplicationThemeColors.Current.C6,
                    SelectedItemColor = ApplicationThemeColors.Current.C1,
                    SeparatorColor = ApplicationThemeColors.Current.C14
                });
            }
        }

        public string ItemColor { get; set; }
        public string SelectedItemColor { get; set; }
        public string SeparatorColor { get; set; }
    }
}
