/*
 * A general style that adds nothing to StyleBase and keeps its constructor defaults.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes
{
	public class GeneralStyle : StyleBase
	{
		public GeneralStyle()
		{
		}
	}
}
