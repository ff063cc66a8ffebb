/*
 * Filter for publications: paid only, free only, or all.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum PublicationFilterTypes
	{
		Paid = 0,
		Free = 1,
		All =2
	}
}
