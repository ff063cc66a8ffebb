/*
 * Holds a theme as 23 string slots, c0 to c22, that subclass constructors fill in. A static
 * Current theme is created on first read and raises OnThemeChanged when it is replaced by a theme
 * that differs in value. GetAvailableThemeColors builds a fresh name-to-theme catalog on each
 * call, and the change event arguments carry the old and new theme.
 */
using System;
using System.Collections.Generic;

namespace Torritix.MineLia.Mobile.Domain
{
    public class ApplicationThemeColors
    {
        /// <summary>
        /// This is a public static delegate field, not an event, so any caller can replace all
        /// handlers with = or invoke it directly.
        /// </summary>
        public static EventHandler<ThemeColorsChangedEventArgs> OnThemeChanged;

        /// <summary>
        /// Backing store for Current. It stays null until Current is first read or set.
        /// </summary>
        private static ApplicationThemeColors current;

        #region Fields
        /// <summary>
        /// These are protected so that subclass constructors can assign them directly; the base
        /// class itself never sets them.
        /// </summary>
        protected string c0;
        protected string c1;
        protected string c2;
        protected string c3;
        protected string c4;
        protected string c5;
        protected string c6;
        protected string c7;
        protected string c8;
        protected string c9;
        protected string c10;
        protected string c11;
        protected string c12;
        protected string c13;
        protected string c14;
        protected string c15;
        protected string c16;
        protected string c17;
        protected string c18;
        protected string c19;
        protected string c20;
        protected string c21;
        protected string c22;

        #endregion
        #region Static Properties
        /// <summary>
        /// This is shared by the whole process. Replacing it notifies listeners only when a
        /// previous theme existed.
        /// </summary>
        public static ApplicationThemeColors Current
        {
            get
            {
                if (current == null)
                {
                    // The first read without an earlier assignment yields a ThemeColorsT8, and a
                    // later read returns that same instance.
                    current = new ThemeColorsT8();
                }
                return current;
            }
            set
            {
                var previousTheme = current;
                // This uses the overloaded != operator, which compares values. Assigning a
                // different instance with the same c1 to c22 is ignored, and the old instance
                // stays current.
                if (current != value)
                {
                    current = value;
                    // If nothing has read or set Current yet, the first assignment finds a null
                    // field and raises no event.
                    if (previousTheme != null)
                    {
                        NotifyThemeChanged(previousTheme, current);
                    }
                }
            }
        }
        #endregion
        #region Static Methods

        /// <summary>
        /// Each call creates new instances for all thirteen entries, so changing a returned theme
        /// affects neither later calls nor Current unless it is assigned there. Add throws on a
        /// duplicate key, so each name here must be unique.
        /// </summary>
        public static Dictionary<string, ApplicationThemeColors> GetAvailableThemeColors()
        {
            var themes = new Dictionary<string, ApplicationThemeColors>();

            themes.Add("Light", new ThemeColorsLight());
            themes.Add("Blue", new ThemeColorsBlue());
            themes.Add("Hunter", new ThemeColorsHunter());
            themes.Add("Theme 1", new ThemeColorsT1());
            themes.Add("Theme 2", new ThemeColorsT2());
            themes.Add("Theme 3", new ThemeColorsT3());
            themes.Add("Theme 4", new ThemeColorsT4());
            themes.Add("Theme 5", new ThemeColorsT5());
            themes.Add("Theme 6", new ThemeColorsT6());
            themes.Add("Theme 7", new ThemeColorsT7());
            themes.Add("Theme 8", new ThemeColorsT8());
            themes.Add("AlraTec", new ThemeColorsAlraTec());
            themes.Add("Eltatro", new ThemeColorsEltatro());

            return themes;
        }

        /// <summary>
        /// The caller has already stored the new theme, so current and newTheme are the same object
        /// here.
        /// </summary>
        private static void NotifyThemeChanged(ApplicationThemeColors previousTheme, ApplicationThemeColors newTheme)
        {
            if (OnThemeChanged != null)
            {
                // The sender is the new current theme, not the class or the previous theme.
                OnThemeChanged(current, new ThemeColorsChangedEventArgs(previousTheme, newTheme));
            }
        }

        #endregion
        #region Public Properties
        /// <summary>
        /// C0 is not virtual, and Equals does not compare it, so two themes that differ only in C0
        /// are equal.
        /// </summary>
        public string C0
        {
            get
            {
                return c0;
            }

            set
            {
                c0 = value;
            }
        }
        /// <summary>
        /// C1 to C7 are virtual, so a subclass can compute these values instead of storing them.
        /// Equals reads them from the other theme through these getters.
        /// </summary>
        public virtual string C1
        {
            get
            {
                return c1;
            }

            set
            {
                c1 = value;
            }
        }
        public virtual string C2
        {
            get
            {
                return c2;
            }

            set
            {
                c2 = value;
            }
        }
        public virtual string C3
        {
            get
            {
                return c3;
            }

            set
            {
                c3 = value;
            }
        }
        public virtual string C4
        {
            get
            {
                return c4;
            }

            set
            {
                c4 = value;
            }
        }
        public virtual string C5
        {
            get
            {
                return c5;
            }

            set
            {
                c5 = value;
            }
        }
        public virtual string C6
        {
            get
            {
                return c6;
            }

            set
            {
                c6 = value;
            }
        }
        public virtual string C7
        {
            get
            {
                return c7;
            }

            set
            {
                c7 = value;
            }
        }
        /// <summary>
        /// From C8 onward the properties are not virtual and simply return their fields.
        /// </summary>
        public string C8
        {
            get
            {
                return c8;
            }

            set
            {
                c8 = value;
            }
        }
        public string C9
        {
            get
            {
                return c9;
            }

            set
            {
                c9 = value;
            }
        }
        public string C10
        {
            get
            {
                return c10;
            }

            set
            {
                c10 = value;
            }
        }
        public string C11
        {
            get
            {
                return c11;
            }

            set
            {
                c11 = value;
            }
        }
        public string C12
        {
            get
            {
                return c12;
            }

            set
            {
                c12 = value;
            }
        }
        public string C13
        {
            get
            {
                return c13;
            }

            set
            {
                c13 = value;
            }
        }
        public string C14
        {
            get
            {
                return c14;
            }

            set
            {
                c14 = value;
            }
        }
        public string C15
        {
            get
            {
                return c15;
            }

            set
            {
                c15 = value;
            }
        }
        public string C16
        {
            get
            {
                return c16;
            }

            set
            {
                c16 = value;
            }
        }
        public string C17
        {
            get
            {
                return c17;
            }

            set
            {
                c17 = value;
            }
        }
        public string C18
        {
            get
            {
                return c18;
            }

            set
            {
                c18 = value;
            }
        }
        public string C19
        {
            get
            {
                return c19;
            }

            set
            {
                c19 = value;
            }
        }
        public string C20
        {
            get
            {
                return c20;
            }

            set
            {
                c20 = value;
            }
        }
        public string C21
        {
            get
            {
                return c21;
            }

            set
            {
                c21 = value;
            }
        }
        public string C22
        {
            get
            {
                return c22;
            }

            set
            {
                c22 = value;
            }
        }
        #endregion

        /// <summary>
        /// Compares the fields c1 to c22 of this theme with the properties of the other. An
        /// override of C1 to C7 therefore counts only on the other side. Objects of any subclass
        /// can be equal as long as the values match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ApplicationThemeColors)
            {
                var objTyped = (obj as ApplicationThemeColors);

                return
                    this.c1 == objTyped.C1 &&
                    this.c2 == objTyped.C2 &&
                    this.c3 == objTyped.C3 &&
                    this.c4 == objTyped.C4 &&
                    this.c5 == objTyped.C5 &&
                    this.c6 == objTyped.C6 &&
                    this.c7 == objTyped.C7 &&
                    this.c8 == objTyped.C8 &&
                    this.c9 == objTyped.C9 &&
                    this.c10 == objTyped.C10 &&
                    this.c11 == objTyped.C11 &&
                    this.c12 == objTyped.C12 &&
                    this.c13 == objTyped.C13 &&
                    this.c14 == objTyped.C14 &&
                    this.c15 == objTyped.C15 &&
                    this.c16 == objTyped.C16 &&
                    this.c17 == objTyped.C17 &&
                    this.c18 == objTyped.C18 &&
                    this.c19 == objTyped.C19 &&
                    this.c20 == objTyped.C20 &&
                    this.c21 == objTyped.C21 &&
                    this.c22 == objTyped.C22;
            }
            return false;
        }

        /// <summary>
        /// Null and reference checks come first, so Equals is only called on a non-null a with a
        /// non-null b.
        /// </summary>
        public static bool operator ==(ApplicationThemeColors a, ApplicationThemeColors b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(ApplicationThemeColors a, ApplicationThemeColors b)
        {
            // This is defined through == so that both operators always agree.
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

   	/// <summary>
   	/// Fills every slot from c0 to c22 with a fixed string. Several slots repeat the same value, so
   	/// themes built like this are compared by value, slot by slot.
   	/// </summary>
   	public class ThemeColorsLight : ApplicationThemeColors
    {
        public ThemeColorsLight()
        {
            this.c0 = "#00000000";
            this.c1 = "#8CC63F";
            this.c2 = "#F2F2F2";
            this.c3 = "#F15A24";
            this.c4 = "#29ABE2";
            this.c5 = "#58595B";
            this.c6 = "#999999";
            this.c7 = "#FFFFFF";
            this.c8 = "#F2F2F2";
            this.c9 = "#999999";
            this.c10 = "#FFFFFF";
            this.c11 = "#F2F2F2";
            this.c12 = "#58595B";
            this.c13 = "#666666";
            this.c14 = "#CCCCCC";
            this.c15 = "#8CC63F";
            this.c16 = "#CCCCCC";
            this.c17 = "#58595B";
            this.c18 = "#FF1D25";
            this.c19 = "#9B9B9B";
            this.c20 = "#8CC63F";
            this.c21 = "#999999";
            this.c22 = "#58595B";
        }
    }
}
