using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Remote branded app service: the app and its publisher come from
	/// svc/apps/{applicationIdentifier} and svc/apps/{applicationIdentifier}/publisher. App and
	/// Publisher keep the last loaded values.
	/// </summary>
	public class BrandedAppService : ServiceBase, IBrandedAppService
	{
		private readonly string baseUrl;
		private readonly string applicationIdentifier;

		public BrandedAppService(string serviceUrl, string applicationIdentifier)
		{
			this.baseUrl = serviceUrl;
			this.applicationIdentifier = applicationIdentifier;
			this.IsOnline = true;
		}

		public IBrandedAppService Remote
		{
			get { return this; }
		}

		public Publisher Publisher { get; private set; }

		public BrandedApp App { get; private set; }

		/// <summary>
		/// Makes sure a user session exists, so requests carry the session cookie: the last
		/// session is restored, or else the device signs in.
		/// </summary>
		public void EnsureLogin()
		{
			var factory = FactoryFacade.Factory;
			var users = factory.Users;
			if (users.AuthorisationToken == null && !users.TryAutoLogin())
			{
				users.AutoLogin(factory.Device.PhoneIdentification);
			}
		}

		/// <summary>
		/// Always asks the server; forceRemote is not used here.
		/// </summary>
		public BrandedApp LoadApp(bool forceRemote = false)
		{
			App = MineLiaReponse<BrandedApp>.ExecuteRest(NewRequest(string.Format("svc/apps/{0}", applicationIdentifier)), baseUrl);
			return App;
		}

		public Publisher LoadPublisher(bool forceRemote = false)
		{
			Publisher = MineLiaReponse<Publisher>.ExecuteRest(NewRequest(string.Format("svc/apps/{0}/publisher", applicationIdentifier)), baseUrl);
			return Publisher;
		}

		public Task<BrandedApp> LoadAppAsync(bool forceRemote = false)
		{
			return Task.Factory.StartNew(() => LoadApp(forceRemote));
		}

		public Task<Publisher> LoadPublisherAsync(bool forceRemote = false)
		{
			return Task.Factory.StartNew(() => LoadPublisher(forceRemote));
		}

		private RestRequest NewRequest(string resource)
		{
			var request = new RestRequest(Method.GET)
			{
				Service = this,
				Resource = resource,
				RequestFormat = DataFormat.Json
			};
			var token = FactoryFacade.Factory.Users.AuthorisationToken;
			if (token != null)
				request.AddParameter("mwr.sid", token, ParameterType.Cookie);
			return request;
		}
	}
}
