/*
 * Supplies the application configuration, loaded lazily through the injected IConfigLoader, and
 * exposes the injected application settings. On its first call GetConfig loads the configuration,
 * caches it, and applies its Theme as the current theme. Later calls return the cached object
 * without reloading. The factory argument is not kept.
 */
using ValvoLin.Utilities.Services;
using Torritix.Config.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.DTO;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.Domain.Themes;

namespace Torritix.MineLia.Mobile.Services
{
    public class ConfigurationService : IConfigurationService
    {
        IConfigLoader loader;
        IAppSettings applicationSettings;
        Torritix.MineLia.Mobile.Domain.TorritixConfiguration config;
        public bool IsOnline
        {
            get
            {
                // Reports online unconditionally; no connectivity is checked here.
                return true;
            }
        }

        public IAppSettings ApplicationSettings
        {
            get { return applicationSettings; }
        }
        public ConfigurationService(IServiceFactory factory, IConfigLoader loader, IAppSettings applicationSettings) : base()
        {
            this.loader = loader;
            this.applicationSettings = applicationSettings;
        }

        public Torritix.MineLia.Mobile.Domain.TorritixConfiguration GetConfig()
        {
            // The cache makes loading and theme setup happen once per instance, so later loader
            // changes are not seen.
            if (config == null)
            {
                config = loader.LoadConfig();


                Theme.SetCurrentTheme(config.Theme);
                
            }


            return config;
        }

        public void SaveConfig(TorritixConfiguration config)
        {

        }
    }
}
