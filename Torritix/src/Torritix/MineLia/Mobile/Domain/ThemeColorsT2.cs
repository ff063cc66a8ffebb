/*
 * Holds the T2 palette, set field by field in the constructor for every slot from c0 to c22. The
 * styles pick these values up through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT2 : ApplicationThemeColors
    {
        /// <summary>
        /// The values are stored as given and not checked here, so a malformed string passes this
        /// constructor unnoticed. Pairs that share a literal include c2 and c11, c6 and c21, and
        /// c15 and c20.
        /// </summary>
        public ThemeColorsT2()
        {
            this.c0 = "#00000000";
            this.c1 = "#3D2525";
            this.c2 = "#BCA794";
            this.c3 = "#7A5132";
            this.c4 = "#6B4439";
            this.c5 = "#42231C";
            this.c6 = "#8C6B68";
            this.c7 = "#EBE5D9";
            this.c8 = "#A38872";
            this.c9 = "#6B5246";
            this.c10 = "#FFFFFF";
            this.c11 = "#BCA794";
            this.c12 = "#42231C";
            this.c13 = "#51322B";
            this.c14 = "#CCB4AC";
            this.c15 = "#5B4739";
            this.c16 = "#9B8879";
            this.c17 = "#724544";
            this.c18 = "#A05624";
            this.c19 = "#C4C4C4";
            this.c20 = "#5B4739";
            this.c21 = "#8C6B68";
            this.c22 = "#42231C";
        }
    }
}
