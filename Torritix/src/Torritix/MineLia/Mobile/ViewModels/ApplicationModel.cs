/*
 * Holds the service factory plus the configuration and application settings taken from it once in
 * the constructor; all three setters are private, so they stay fixed after construction.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
    
namespace Torritix.MineLia.Mobile.ViewModels
{
    public class ApplicationModel
    {

        public IServiceFactory Factory { get; private set; }
        public TorritixConfiguration Config {get; private set;}
        public IAppSettings ApplicationSettings { get; private set; }

        public ApplicationModel(IServiceFactory factory)
        {
            Factory = factory;
            Config = factory.Configuration.GetConfig();
            ApplicationSettings = factory.Configuration.ApplicationSettings;

        }
    }
}
