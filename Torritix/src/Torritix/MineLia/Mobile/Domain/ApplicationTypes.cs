/*
 * Two kinds of application: a multi-title app or a full one.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum ApplicationTypes
	{
		MultiTitle = 0,
		Full = 1
	}
}
