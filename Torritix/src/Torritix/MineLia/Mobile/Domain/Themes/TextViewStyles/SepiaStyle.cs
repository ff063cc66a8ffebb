/*
 * A fixed sepia reading theme. The constructor sets the colour strings and the SepiaStyle code.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles
{
	public class SepiaStyle : TextViewStyle
	{
		public SepiaStyle ()
		{
			this.BackgroundColor = "#F4E9DC";
			this.TextColor = "#4C3E33";
			this.StyleCode = TextViewStyleCode.SepiaStyle;
			this.TopBarBackgroundColor = "#E6EADAC7";
			this.SettingsMenuTextColor = "#4C3E33";
			this.SettingsMenuBackgroundColor = "#EADAC7";
		}
	}
}
