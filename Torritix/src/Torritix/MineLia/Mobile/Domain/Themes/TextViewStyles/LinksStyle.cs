/*
 * Link colours for a web view, with a shared default and a method that turns them into a
 * JavaScript snippet. The snippet adds a stylesheet for links.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes.TextViewStyles
{
	public class LinksStyle
	{
		private static LinksStyle _instance;

		/// <summary>
		/// The instance is created on the first read and then reused. Because it can be changed,
		/// setting its colours alters them for every text view style that falls back to Default.
		/// </summary>
		public static LinksStyle Default
		{
			get 
			{
				if(_instance == null)
				{
					_instance = new LinksStyle
					{
						DefaultColor = "#8CC63F",
						HoveredColor = "#29ABE2",
						VisitedColor = "#F7931E"
					};
				}
				return _instance;
			}
		}

		public string DefaultColor { get; set; }
		public string VisitedColor { get; set; }
		public string HoveredColor { get; set; }


		public string GetStyleJS()
		{
			// Doubled braces are literal braces for string.Format. {0}, {1} and {2} take the
			// default, hovered and visited colours in that order. The script uses
			// styleSheet.cssText where it exists and a text node otherwise, then appends the style
			// to the first head element.
			return string.Format(@"var css = 'a {{ color: {0};}} a:hover {{ color:{1}; }} a:visited {{ color:{2}; }}'
							style=document.createElement('style');
							if (style.styleSheet)
								style.styleSheet.cssText=css;
							else 
								style.appendChild(document.createTextNode(css));
							document.getElementsByTagName('head')[0].appendChild(style);", DefaultColor, HoveredColor, VisitedColor);
		}
	}
}
