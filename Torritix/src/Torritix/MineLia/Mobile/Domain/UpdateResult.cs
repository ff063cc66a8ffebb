/*
 * Result of an app version check: force update, propose one, or current.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum UpdateResult
	{
		ForceUpdate = 0,
		ProposeUpdate = 1,
		HasLatest = 2
	}
}
