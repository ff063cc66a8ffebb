/*
 * Age brackets for a user, with None as the unset zero value.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum AgeRanges
	{
		None = 0,
		Under_18 = 1,
		From19To25 = 2,
		From26To35 = 3,
		From36To45 = 4,
		From46To55 = 5,
		From56To65 =6,
		From66To75 =7,
		Over75 = 8
	}
}
