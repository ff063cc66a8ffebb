/*
 * Providers a user can authenticate with; torritix is value zero.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum AuthProviders
	{
		torritix = 0,
		autologin = 1,
		facebook = 2,
		twitter = 3
	}
}
