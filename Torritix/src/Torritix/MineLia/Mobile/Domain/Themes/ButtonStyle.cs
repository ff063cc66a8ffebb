/*
 * A button style: all the shared StyleBase settings plus a colour array for the title.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes
{
	public class ButtonStyle : StyleBase
	{
		public ButtonStyle ()
		{
		}

		public float[] TitleColor { get; set; }
	}
}
