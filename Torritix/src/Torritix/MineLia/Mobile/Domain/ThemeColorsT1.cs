/*
 * Supplies the T1 palette. The constructor assigns a colour string to each field from c0 through
 * c22, and the shared styles read it through ApplicationThemeColors.Current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsT1 : ApplicationThemeColors
    {
        /// <summary>
        /// Equal values are separate literals: c1, c15 and c20 match, as do c2 and c11, c7 and c8,
        /// and c9 and c14. Keeping them equal after an edit means changing each one.
        /// </summary>
        public ThemeColorsT1()
        {
            this.c0 = "#00000000";
            this.c1 = "#8CC63F";
            this.c2 = "#1A1A1A";
            this.c3 = "#F15A24";
            this.c4 = "#29ABE2";
            this.c5 = "#FFFFFF";
            this.c6 = "#D3D3D3";
            this.c7 = "#333333";
            this.c8 = "#333333";
            this.c9 = "#F7F7F7";
            this.c10 = "#FFFFFF";
            this.c11 = "#1A1A1A";
            this.c12 = "#FFFFFF";
            this.c13 = "#E5E5E5";
            this.c14 = "#F7F7F7";
            this.c15 = "#8CC63F";
            this.c16 = "#FFFFFF";
            this.c17 = "#E5E5E5";
            this.c18 = "#E25C3D";
            this.c19 = "#AAAAAA";
            this.c20 = "#8CC63F";
            this.c21 = "#D3D3D3";
            this.c22 = "#FFFFFF";
        }
    }
}
