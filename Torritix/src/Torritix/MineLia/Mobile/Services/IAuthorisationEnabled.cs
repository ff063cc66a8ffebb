/*
 * Marks a service that exposes an authorisation token string.
 */
namespace Torritix.MineLia.Mobile.Services
{
	public interface IAuthorisationEnabled
	{
		string AuthorisationToken { get; }
	}
}
