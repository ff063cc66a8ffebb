/*
 * A fixed light reading theme. The constructor sets every colour string and the LightStyle code,
 * and it is also the fallback in GetStyleByCode.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles
{

	public class LightStyle : TextViewStyle
	{
		public LightStyle ()
		{
			this.BackgroundColor = "#FFFFFF";
			this.TextColor = "#000000";
			this.StyleCode = TextViewStyleCode.LightStyle;
			this.TopBarBackgroundColor = "#E6F2F2F2";
			this.SettingsMenuTextColor = "#4D4D4D";
			this.SettingsMenuBackgroundColor = "#EAEAEA";
		}
	}
}
