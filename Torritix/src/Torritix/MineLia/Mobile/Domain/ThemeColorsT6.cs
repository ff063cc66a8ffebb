/*
 * Defines the T6 palette by assigning each field from c0 through c22 in the constructor. The
 * styles read the values through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT6 : ApplicationThemeColors
    {
        /// <summary>
        /// Shared literals include c1, c15 and c20, then c6, c13 and c21, and also c2 and c11. Each
        /// is written separately, so keeping them equal after an edit means changing each one.
        /// </summary>
        public ThemeColorsT6()
        {
            this.c0 = "#00000000";
            this.c1 = "#FCB608";
            this.c2 = "#560404";
            this.c3 = "#C4200A";
            this.c4 = "#F77D2D";
            this.c5 = "#6D6D6D";
            this.c6 = "#AFAFAF";
            this.c7 = "#FFFFFF";
            this.c8 = "#FFFFFF";
            this.c9 = "#FFFFFF";
            this.c10 = "#FFFFFF";
            this.c11 = "#560404";
            this.c12 = "#6D6D6D";
            this.c13 = "#AFAFAF";
            this.c14 = "#CCCCCC";
            this.c15 = "#FCB608";
            this.c16 = "#FFFFFF";
            this.c17 = "#FFFFFF";
            this.c18 = "#FF1D25";
            this.c19 = "#B7B7B7";
            this.c20 = "#FCB608";
            this.c21 = "#AFAFAF";
            this.c22 = "#6D6D6D";
        }
    }
}
