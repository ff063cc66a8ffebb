/*
 * Holds the T8 palette. Its constructor sets each field from c0 through c22, and the styles read
 * the values through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT8 : ApplicationThemeColors
    {
        /// <summary>
        /// c0 gets the same literal here as in every other palette shown. Within this theme c1, c15
        /// and c20 match, c5, c12 and c22 match, and c9 and c16 match, each as a separate
        /// assignment.
        /// </summary>
        public ThemeColorsT8()
        {
            this.c0 = "#00000000";
            this.c1 = "#FC7070";
            this.c2 = "#101D3A";
            this.c3 = "#489AED";
            this.c4 = "#2E5789";
            this.c5 = "#202940";
            this.c6 = "#AFAFAF";
            this.c7 = "#FFFFFF";
            this.c8 = "#FFFFFF";
            this.c9 = "#D3D3D3";
            this.c10 = "#FFFFFF";
            this.c11 = "#101D3A";
            this.c12 = "#202940";
            this.c13 = "#AFAFAF";
            this.c14 = "#CCCCCC";
            this.c15 = "#FC7070";
            this.c16 = "#D3D3D3";
            this.c17 = "#FFFFFF";
            this.c18 = "#BF0404";
            this.c19 = "#C6C6C6";
            this.c20 = "#FC7070";
            this.c21 = "#AFAFAF";
            this.c22 = "#202940";
        }
    }
}
