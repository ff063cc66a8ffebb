using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Palette for the Eltatro theme. c1, c3 and c4 hold the same value, so the grid shows free,
    /// active and downloaded states in one colour.
    /// </summary>
    public class ThemeColorsEltatro : ApplicationThemeColors
    {
        public ThemeColorsEltatro()
        {
            c0 = "#00000000";
            c5 = "#CCCCCC";
            c6 = "#999999";
            c13 = "#666666";
            c12 = "#58595b";
            // c2 is the grid top bar background and holds the same eight-digit value as c0.
            c2 = "#00000000";
            c16 = "#CCCCCC";
            c14 = "#CCCCCC";
            c3 = "#E9193A";     //free
            c15 = "#E9193A";
            c20 = "#FFFFFF";
            c17 = "#FFFFFF";
            c18 = "#FF1D25";
            c19 = "#9B9B9B";
            c9 = "#999999";
            c22 = "#000000";
            c4 = "#E9193A";		//active
            c10 = "#FFFFFF";
            c11 = "#E6000000";
            c1 = "#E9193A";     //downloaded
            c8 = "#F2F2F2";
            c7 = "#FFFFFF";    
            c21 = "#000000";
        }
    }
}
