/*
 * Builds and caches one set of popover and dialog colours for the active theme, in the same way as
 * the grid style. The cached set is rebuilt lazily after ApplicationThemeColors.OnThemeChanged
 * clears it.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain
{
    public class PopoverStyle
    {
        static PopoverStyle default_;

        /// <summary>
        /// Runs before the first use of Default, so the cache is cleared on every theme change from
        /// the start.
        /// </summary>
        static PopoverStyle()
        {
            ApplicationThemeColors.OnThemeChanged += (s, a) => default_ = null;
        }

        /// <summary>
        /// Reads ApplicationThemeColors.Current afresh on each access, so this property holds no
        /// palette of its own. The cached Default is the only place old values remain.
        /// </summary>
        static ApplicationThemeColors Theme
        {
            get { return ApplicationThemeColors.Current; }
        }

        /// <summary>
        /// BackgroundColor, BackgroundAlpha and MenuShowBackgroudColor take fixed literals rather
        /// than theme values, so they stay the same whichever palette is current.
        /// </summary>
        public static PopoverStyle Default
        {
            get
            {
                return default_ ?? (default_ = new PopoverStyle
                    {
                        BackgroundColor = "#00000000",
                        BackgroundAlpha = 0f,
                        ConfirmMessageBackgroundColor = Theme.C7,
						AlertMessageBackgroundColor = Theme.C7,
                        MenuShowBackgroudColor = "#00FFFFFF",
                        AlertWindowBackgroundColor = Theme.C7,
						ConfirmButtonOkTextColor = Theme.C3,
                        ConfirmButtonCancelTextColor = Theme.C4,
                        MessageTextColor = Theme.C21,
                        MessageTitleTextColor = Theme.C22,
                        ConfirmDialogFooterTextColor = Theme.C21,
                        ConfirmDialoTitlerTextColor = Theme.C21,
                        SeparatorColor = Theme.C5
                    });
            }
        }

        public string BackgroundColor { get; set; }

        public float BackgroundAlpha { get; set; }

        public string ConfirmMessageBackgroundColor { get; set; }

		public string AlertMessageBackgroundColor { get; set; }

        public string MenuShowBackgroudColor { get; set; }

        public string AlertWindowBackgroundColor { get; set; }

		public string ConfirmButtonOkTextColor { get; set; }

        public string ConfirmButtonCancelTextColor { get; set; }

        public string SeparatorColor { get; set; }

        public string MessageTextColor { get; set; }

        public string MessageTitleTextColor { get; set; }

        public string ConfirmDialogFooterTextColor { get; set; }

        public string ConfirmDialoTitlerTextColor { get; set; }
    }
}
