/*
 * Loads the Torritix configuration object.
 */
namespace Torritix.MineLia.Mobile.Services
{
	public interface IConfigLoader
	{
		Domain.TorritixConfiguration LoadConfig();
	}
}
