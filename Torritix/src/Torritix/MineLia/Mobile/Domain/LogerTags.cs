/*
 * Logger tags for the two mobile runtimes, MonoDroid and MonoTouch.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum LogerTags
	{
		MonoDroid = 0,
		MonoTouch = 1
	}
}
