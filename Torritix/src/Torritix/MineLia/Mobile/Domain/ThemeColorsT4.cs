/*
 * Supplies the T4 palette. The constructor assigns every field from c0 through c22, and the styles
 * read the result through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT4 : ApplicationThemeColors
    {
        /// <summary>
        /// c7 and c8 share one literal, and seven fields share another: c5, c9, c10, c12, c15, c20
        /// and c22. Each is assigned on its own, so changing the shared value means editing every
        /// one.
        /// </summary>
        public ThemeColorsT4()
        {
            this.c0 = "#00000000";
            this.c1 = "#934E03";
            this.c2 = "#F78B1E";
            this.c3 = "#D86C09";
            this.c4 = "#FF9433";
            this.c5 = "#FFFFFF";
            this.c6 = "#B2B2B2";
            this.c7 = "#202940";
            this.c8 = "#202940";
            this.c9 = "#FFFFFF";
            this.c10 = "#FFFFFF";
            this.c11 = "#F78B1E";
            this.c12 = "#FFFFFF";
            this.c13 = "#DDDDDD";
            this.c14 = "#235468";
            this.c15 = "#FFFFFF";
            this.c16 = "#383838";
            this.c17 = "#58595B";
            this.c18 = "#F4973B";
            this.c19 = "#828282";
            this.c20 = "#FFFFFF";
            this.c21 = "#B2B2B2";
            this.c22 = "#FFFFFF";
        }
    }
}
