/*
 * Text view colour styles: light, sepia or dark, with None as zero.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles
{
	public enum TextViewStyleCode
	{
		None = 0,
		LightStyle = 1,
		SepiaStyle = 2,
		DarkStyle = 3
	}
}
