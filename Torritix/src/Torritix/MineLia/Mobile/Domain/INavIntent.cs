/*
 * Minimal start and stop contract for a navigation intent object.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public interface INavIntent
	{
		void Start ();
		void Stop ();
	}
}
