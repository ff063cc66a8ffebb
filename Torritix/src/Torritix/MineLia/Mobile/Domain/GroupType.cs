/*
 * Ways items can be grouped: flat list, by title or by date.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum GroupType
	{
		Flat = 0,
		Title = 1,
		Date = 2
	}
}
