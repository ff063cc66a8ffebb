/*
 * Holds the T5 palette. Its constructor sets each field from c0 through c22, and the styles read
 * them through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT5 : ApplicationThemeColors
    {
        /// <summary>
        /// c9, c12 and c16 hold the same literal, and so do c2, c7, c8, c10 and c11. These are
        /// independent assignments, so an edit to one leaves the rest unchanged.
        /// </summary>
        public ThemeColorsT5()
        {
            this.c0 = "#00000000";
            this.c1 = "#FF9200";
            this.c2 = "#FFFFFF";
            this.c3 = "#FF2F50";
            this.c4 = "#3FD664";
            this.c5 = "#727272";
            this.c6 = "#B2B2B2";
            this.c7 = "#FFFFFF";
            this.c8 = "#FFFFFF";
            this.c9 = "#0083FF";
            this.c10 = "#FFFFFF";
            this.c11 = "#FFFFFF";
            this.c12 = "#0083FF";
            this.c13 = "#00ACDD";
            this.c14 = "#CCCCCC";
            this.c15 = "#FFC800";
            this.c16 = "#0083FF";
            this.c17 = "#4C60D7";
            this.c18 = "#FF3A25";
            this.c19 = "#88C9D8";
            this.c20 = "#FFC800";
            this.c21 = "#B2B2B2";
            this.c22 = "#727272";
        }
    }
}
