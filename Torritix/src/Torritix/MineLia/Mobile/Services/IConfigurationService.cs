/*
 * Configuration service holding the user application settings and getting and saving the Torritix
 * configuration; MineLiaReponse reads it on every request.
 */
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.Logers;
using Torritix.MineLia.Mobile.Domain;


namespace Torritix.MineLia.Mobile.Services
{
	public interface IConfigurationService : IService
	{
		IAppSettings ApplicationSettings {get;}

		Torritix.MineLia.Mobile.Domain.TorritixConfiguration GetConfig();

		void SaveConfig(Torritix.MineLia.Mobile.Domain.TorritixConfiguration config);

	}
}
