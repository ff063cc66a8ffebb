/*
 * Builds and caches one set of grid colour strings for the active theme. Default fills the
 * properties named in its initializer from ApplicationThemeColors.Current on its first read and
 * returns that same instance after that. The static constructor hooks OnThemeChanged to drop the
 * cache, so the first read after a theme switch rebuilds the set from the new palette. Every
 * caller shares the one instance, so a value set on Default is seen by all readers until the next
 * theme change replaces it.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    public sealed class IssueGridViewStyle
    {
        /// <summary>
        /// Cache behind Default. It is null before the first read and again after each theme
        /// change, which makes the next read rebuild it.
        /// </summary>
        static IssueGridViewStyle default_;

        /// <summary>
        /// A static constructor runs once, before Default is first used, so the handler is attached
        /// before any cached set exists. The handler only clears the field and builds nothing
        /// itself.
        /// </summary>
        static IssueGridViewStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        /// <summary>
        /// The assignment inside ?? stores the new instance and returns it in one expression.
        /// Properties that share a source change together across themes. The triangle and
        /// text-button states both map Active to C4, ActiveTwo to C3, ActiveThree to C1 and
        /// Inactive to C6, and all four bookmark colours read C1.
        /// </summary>
        public static IssueGridViewStyle Default
        {
            get
            {
                return default_ ?? (default_ = new IssueGridViewStyle
                {

                    BackgroundColor = ApplicationThemeColors.Current.C7,
                    TextColor = ApplicationThemeColors.Current.C21,
                    TopBarBackgroundColor = ApplicationThemeColors.Current.C2,
                    TopBarTextColor = ApplicationThemeColors.Current.C7,
                    TitleTextColor = ApplicationThemeColors.Current.C22,
                    SeparatorLinesColor = ApplicationThemeColors.Current.C14,
                    TriangleColorUpdate = ApplicationThemeColors.Current.C4, 
                    TriangleColorFree = ApplicationThemeColors.Current.C3,
                    TriangleColorActive = ApplicationThemeColors.Current.C4,
                    TriangleColorActiveTwo = ApplicationThemeColors.Current.C3,
                    TriangleColorActiveThree = ApplicationThemeColors.Current.C1,
                    TriangleColorInactive = ApplicationThemeColors.Current.C6,
                    TriangleTextColor = ApplicationThemeColors.Current.C10,
                    TextColorModified = ApplicationThemeColors.Current.C10,
                    CircleColorDownloaded = ApplicationThemeColors.Current.C1,
                    BookmarkBackgroundColorActive = ApplicationThemeColors.Current.C1,
                    BookmarkBorderColorActive = ApplicationThemeColors.Current.C1,
                    BookmarkBackgroundColorInactive = ApplicationThemeColors.Current.C1,
                    BookmarkBorderColorInactive = ApplicationThemeColors.Current.C1,
                    TextButtonColorActive = ApplicationThemeColors.Current.C4,
                    TextButtonColorActiveTwo = ApplicationThemeColors.Current.C3,
                    TextButtonColorInactive = ApplicationThemeColors.Current.C6,
                    TextButtonColorActiveThree = ApplicationThemeColors.Current.C1,
                    StarsColor = ApplicationThemeColors.Current.C3, 
                    CheckBoxCircleColor = ApplicationThemeColors.Current.C4,
                    CancelDownloadBackgroundColor = ApplicationThemeColors.Current.C18, 
                    CancelDownloadTintColor = ApplicationThemeColors.Current.C7
                });
            }
        }

        /// <summary>
        /// Plain strings, passed on as read from the theme. Nothing here parses or checks their
        /// format.
        /// </summary>
        public string TextButtonColorActive { get; set; }
        public string TextButtonColorActiveTwo { get; set; }
        public string TextButtonColorActiveThree { get; set; }
        public string TextButtonColorInactive { get; set; }
        public string TextButtonColorOpen { get; set; }
        public string BackgroundColor { get; set; }
        public string TextColor { get; set; }
        public string TopBarBackgroundColor { get; set; }
        public string TopBarTextColor { get; set; }
        public string TitleTextColor { get; set; }
        public string SeparatorLinesColor { get; set; }
        public string TriangleColorUpdate { get; set; }
        public string TriangleColorFree { get; set; }
        public string TriangleColorActive { get; set; }
        public string TriangleColorActiveTwo { get; set; }
        public string TriangleColorActiveThree { get; set; }
        public string TriangleColorInactive { get; set; }
        public string TriangleTextColor { get; set; }
        public string TextColorModified { get; set; }
        public string CircleColorDownloaded { get; set; }
        public string StarsColor { get; set; }
        public string CheckBoxCircleColor { get; set; }
        public string BookmarkBackgroundColorActive { get; set; }
        public string BookmarkBorderColorActive { get; set; }
        public string BookmarkBackgroundColorInactive { get; set; }
        public string BookmarkBorderColorInactive { get; set; }
        public string CancelDownloadBackgroundColor { get; set; }
        public string CancelDownloadTintColor { get; set; }

    }
}
