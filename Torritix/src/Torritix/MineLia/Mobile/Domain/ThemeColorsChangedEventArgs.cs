/*
 * Carries the theme in force before a change of ApplicationThemeColors.Current and the one that
 * replaced it. Both properties can also be set after construction.
 */
using System;
namespace Torritix.MineLia.Mobile.Domain
{
    public class ThemeColorsChangedEventArgs : EventArgs
    {
        private ApplicationThemeColors previous;
        private ApplicationThemeColors current;

        public ApplicationThemeColors Previous
        {
            get
            {
                return this.previous;
            }

            set
            {
                this.previous = value;
            }
        }
        public ApplicationThemeColors Current
        {
            get
            {
                return this.current;
            }

            set
            {
                this.current = value;
            }
        }

        /// <summary>
        /// The argument order is previous then current, while the fields are assigned in the
        /// reverse order; either order gives the same result. When raised from
        /// ApplicationThemeColors, previous is never null.
        /// </summary>
        public ThemeColorsChangedEventArgs(ApplicationThemeColors previous, ApplicationThemeColors current)
        {
            this.current = current;
            this.previous = previous;
        }
    }
}
