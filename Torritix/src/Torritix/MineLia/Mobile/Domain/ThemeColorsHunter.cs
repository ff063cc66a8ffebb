/*
 * Sets the Hunter palette by assigning each field from c0 through c22 in the constructor.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsHunter : ApplicationThemeColors
    {
        /// <summary>
        /// The grey values in c5, c6, c9, c12, c13, c14, c16, c21 and c22 match the AlraTec
        /// palette. Each is its own literal, so editing one theme does not change the other.
        /// </summary>
        public ThemeColorsHunter()
        {
            c0 = "#00000000";
            c5 = "#58595B";
            c21 = "#999999";
            c6 = "#999999";
            c13 = "#666666";
            c12 = "#58595B";
            c1 = "#8CC63F";
            c2 = "#006488";
            c3 = "#F15A24";
            c16 = "#CCCCCC";
            c14 = "#CCCCCC";
            c15 = "#0EC3F7";
            c20 = "#0EC3F7";
            c17 = "#FFFFFF";
            c18 = "#FF1D25";
            c19 = "#9B9B9B";
            c9 = "#999999";
            c22 = "#58595B";
            c4 = "#29ABE2";
            c10 = "#FFFFFF";
            c11 = "#F2F2F2";
            c8 = "#F2F2F2";
            c7 = "#FFFFFF";
        }
    }
}
