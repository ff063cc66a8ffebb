/*
 * Gender codes m and f, with None as value 2, not zero.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum Genders
	{
		m = 0,
		f = 1,
		None = 2,
	}
}
