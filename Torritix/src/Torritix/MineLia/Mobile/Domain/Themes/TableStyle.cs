/*
 * A table style. The explicit base() call runs the StyleBase defaults, the same as an implicit
 * call would.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes
{
	public class TableStyle : StyleBase
	{
		public TableStyle() : base()
		{
		}
	}
}
