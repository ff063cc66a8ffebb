/*
 * The base for reading themes that colour a web-based text view. Subclasses set colour strings in
 * their constructors. GetStyleJS turns the colours into one JavaScript string that styles the body
 * and then the links. GetStyleByCode maps a stored code back to a new style instance.
 */
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles
{
	public abstract class TextViewStyle
	{
		public string BackgroundColor {get; set;}

		public string TextColor{get; set;}

		public string TopBarBackgroundColor {get;set;}

	    public string SettingsMenuBackgroundColor { get; set; }

	    public string SettingsMenuTextColor { get; set; }

		private LinksStyle linksStyle;
		public LinksStyle LinksStyle
		{
			get
			{
				// If no value was set, or null was assigned, the shared LinksStyle.Default is used
				// and cached here.
				if(linksStyle == null)
				{
					linksStyle = Themes.TextViewStyles.LinksStyle.Default;
				}
				return linksStyle;
			}
			set
			{
				linksStyle = value;
			}
		}

		public TextViewStyleCode StyleCode {get; set;}

		public string GetStyleJS()
		{
			// The body script ends with a semicolon, so the link script can be appended directly.
			// Break-word wrapping is always added whatever the colours.
			return string.Format("document.body.style.background='{0}';document.body.style['word-wrap'] = 'break-word';document.body.style.color='{1}';", this.BackgroundColor, this.TextColor)
				+ this.LinksStyle.GetStyleJS();  
		}

		public static TextViewStyle GetStyleByCode(TextViewStyleCode code)
		{
			TextViewStyle style;
			// Each call returns a new instance. Any code other than the three listed falls back to
			// LightStyle.
			if (code == TextViewStyleCode.LightStyle)
				style = new Themes.TextViewStyles.LightStyle();
			else if (code == TextViewStyleCode.SepiaStyle)
				style =  new Themes.TextViewStyles.SepiaStyle();
			else if (code == TextViewStyleCode.DarkStyle)
				style = new DarkStyle();
			else
				style = new LightStyle();
			return style;
		}
	}
}
