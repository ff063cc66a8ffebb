/*
 * Direction of a navigation step: home, back or forward.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum NavigationType
	{
		Home = 0,
		Back = 1,
		Forward =2
	}
}
