/*
 * Search scope choices: everything, titles only, or notes only.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum SearchBarScopeType
	{
		All = 0,
		Titles = 1,
		Notes = 2
	}
}
