/*
 * Defines the T3 palette. Its constructor gives each field from c0 through c22 a colour string,
 * which the styles read through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT3 : ApplicationThemeColors
    {
        /// <summary>
        /// c1, c15 and c20 share one literal, as do c7 and c8, and c4 and c12. Each assignment is
        /// independent, so an edit to one must be repeated to keep them equal.
        /// </summary>
        public ThemeColorsT3()
        {
            this.c0 = "#00000000";
            this.c1 = "#C1C121";
            this.c2 = "#5F705C";
            this.c3 = "#917E12";
            this.c4 = "#BFAC21";
            this.c5 = "#DCE0D2";
            this.c6 = "#C3C9B3";
            this.c7 = "#29382A";
            this.c8 = "#29382A";
            this.c9 = "#F7F4C6";
            this.c10 = "#FFFFFF";
            this.c11 = "#5F705C";
            this.c12 = "#BFAC21";
            this.c13 = "#A89318";
            this.c14 = "#CAE2AC";
            this.c15 = "#C1C121";
            this.c16 = "#CCCBA6";
            this.c17 = "#CCCA75";
            this.c18 = "#BC5006";
            this.c19 = "#C6BA7F";
            this.c20 = "#C1C121";
            this.c21 = "#C3C9B3";
            this.c22 = "#DCE0D2";
        }
    }
}
