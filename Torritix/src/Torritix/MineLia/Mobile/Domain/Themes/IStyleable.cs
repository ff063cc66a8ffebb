/*
 * Contract for views that apply their theme style through SetStyle.
 */
namespace Torritix.MineLia.Mobile.Domain.Themes
{
	public interface IStyleable
	{
		void SetStyle();
	}
}
