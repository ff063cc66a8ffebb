/*
 * Holds the app-wide current theme in a static field, which stays null until SetCurrentTheme is
 * called. Every call replaces the theme and raises ThemeChanged, with the new theme as the sender.
 * A theme groups arrays of button, general and table styles with one text view style.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain.Themes
{
	public class Theme
	{
		private static Theme current = null;

		public static event EventHandler<EventArgs> ThemeChanged;

		public static Theme Current
		{
			get
			{
				return current;
			}
		}

		public static void SetCurrentTheme(Theme theme)
		{
			current = theme;
			if (ThemeChanged != null)
				ThemeChanged(Current, new EventArgs());
		}

		public ButtonStyle[] ButtonStyles { get; set; }

		public GeneralStyle[] GeneralStyles { get; set; }

		public TableStyle[] TableStyles { get; set; }

		public TextViewStyles.TextViewStyle TextViewStyle {get; set;}
	}
}
