/*
 * The constructor assigns a colour string to each field from c0 through c22, so an instance
 * carries a full palette as soon as it is built.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Palette for the AlraTec theme, read by the shared styles through
    /// ApplicationThemeColors.Current.
    /// </summary>
    public class ThemeColorsAlraTec : ApplicationThemeColors
    {
        /// <summary>
        /// Several fields share a literal: c3, c15 and c20, and also c5, c12 and c22. Each is a
        /// separate assignment, so changing one leaves the others as they are.
        /// </summary>
        public ThemeColorsAlraTec()
        {
            c0 = "#00000000";
            c5 = "#58595B";
            c21 = "#999999";
            c6 = "#999999";
            c13 = "#666666";
            c12 = "#58595B";
            c1 = "#29ABE2";
            c2 = "#003358";
            c3 = "#FFCE00";
            c16 = "#CCCCCC";
            c14 = "#CCCCCC";
            c15 = "#FFCE00";
            c20 = "#FFCE00";
            c17 = "#CCCCCC";
            c18 = "#CC3333";
            c19 = "#B7B7B7";
            c9 = "#999999";
            c22 = "#58595B";
            c4 = "#0674B7";
            c10 = "#FFFFFF";
            c11 = "#003358";
            c7 = "#FFFFFF";
            c8 = "#F2F2F2";
        }
    }
}
