/*
 * Loads the publisher and the branded app in synchronous or Task form, each taking a forceRemote
 * flag that defaults to false. Remote exposes another instance of the same contract. The
 * edit-enabled variant hides both read-only properties with settable ones.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IBrandedAppService : IService
	{
		IBrandedAppService Remote{get;}
		Publisher Publisher{get;}
		BrandedApp App {get;}

		Publisher LoadPublisher(bool forceRemote = false);

		BrandedApp LoadApp(bool forceRemote = false);
		Task<BrandedApp> LoadAppAsync(bool forceRemote = false);
		Task<Publisher> LoadPublisherAsync(bool forceRemote = false);
	}

	public interface IBrandedAppServiceEditEnabled : IBrandedAppService,IService
	{
		new Publisher Publisher {get;set;}

		new BrandedApp App { get;set; }
	}
}
