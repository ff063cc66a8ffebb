/*
 * A fixed dark reading theme. The constructor fills every colour string and tags the instance with
 * the DarkStyle code.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles
{
	public class DarkStyle : TextViewStyle
	{
		public DarkStyle ()
		{
			this.BackgroundColor = "#303030";
			this.TextColor = "#FFFFFF";
			this.StyleCode = TextViewStyleCode.DarkStyle;
			this.TopBarBackgroundColor = "#E61A1A1A";
			this.SettingsMenuTextColor = "#E6E6E6";
			this.SettingsMenuBackgroundColor = "#454545";
		}
	}
}
