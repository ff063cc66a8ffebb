/*
 * Supplies the T7 palette. The constructor gives every field from c0 through c22 a colour string,
 * which the styles read through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT7 : ApplicationThemeColors
    {
        /// <summary>
        /// c5, c12 and c22 share one literal, c6, c13 and c21 another, and c15 and c20 a third.
        /// Each is its own assignment, so they drift apart if only one is edited.
        /// </summary>
        public ThemeColorsT7()
        {
            this.c0 = "#00000000";
            this.c1 = "#EAA83D";
            this.c2 = "#C7B299";
            this.c3 = "#C69F75";
            this.c4 = "#318C8C";
            this.c5 = "#7F7F7F";
            this.c6 = "#AFAFAF";
            this.c7 = "#FFFFFF";
            this.c8 = "#FFFFFF";
            this.c9 = "#D3C2B4";
            this.c10 = "#FFFFFF";
            this.c11 = "#396D6E";
            this.c12 = "#7F7F7F";
            this.c13 = "#AFAFAF";
            this.c14 = "#CCCCCC";
            this.c15 = "#348484";
            this.c16 = "#FFFFFF";
            this.c17 = "#FFFFFF";
            this.c18 = "#CE8B32";
            this.c19 = "#C1C1C1";
            this.c20 = "#348484";
            this.c21 = "#AFAFAF";
            this.c22 = "#7F7F7F";
        }
    }
}
