/*
 * Sets the inherited slots c0 to c22 to fixed hex color strings when a ThemeColorsBlue is
 * constructed, which gives one preset palette.
 */
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsBlue : ApplicationThemeColors
    {
        public ThemeColorsBlue()
        {
            // Each slot gets its own assignment, so several slots share a value, such as c1, c15,
            // c18 and c20. Editing one of these lines leaves the others unchanged.
            c0  = "#00000000";
            c1  = "#003755";
            c2  = "#718794";
            c3  = "#028DD3";
            c4  = "#06B1FC";
            c5  = "#58595B";
            c6  = "#878787";
            c7  = "#E5E5E5";
            c8  = "#D9DBDB";
            c9  = "#DAE9F9";
            c10 = "#FFFFFF";
            c11 = "#718794";
            c12 = "#035072";
            c13 = "#236887";
            c14 = "#BBBBBC";
            c15 = "#003755";
            c16 = "#DAE9F9";
            c17 = "#DAE9F9";
            c18 = "#003755";
            c19 = "#51AECE";
            c20 = "#003755";
            c21 = "#878787";
            c22 = "#58595B";
        }
    }
}
