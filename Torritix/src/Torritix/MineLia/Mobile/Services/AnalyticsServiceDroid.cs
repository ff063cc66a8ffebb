/*
 * Sends analytics events to Mixpanel, merging each event's own properties into a base set of app,
 * device and user properties built by GetBaseProperties. Initialize must run first, because it
 * creates the Mixpanel instance from the configured token. Events are sent only while IsOnline is
 * true, and that property reads the MixpanelEnabled configuration flag, not network state. Errors
 * raised while sending are logged through the factory's logger and are not rethrown.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Com.Mixpanel.Android.Mpmetrics;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	public class AnalyticsServiceDroid : IAnalyticsService, IService
	{
		private MixpanelAPI mixpanel;
        IServiceFactory parent { get; set; }
        public AnalyticsServiceDroid(IServiceFactory parent)
		{
                this.parent = parent;
		}

		/// <summary>
		/// Caller properties are added after the base ones with Dictionary.Add, so a duplicate key
		/// such as "appId" throws ArgumentException before the try block, and that exception
		/// reaches the caller.
		/// </summary>
		public async Task TrackItem(string eventName, Dictionary<string, object> properties)
		{
			var trackObject = await GetBaseProperties();

			if (properties != null)
			{
				foreach (var item in properties)
				{
					trackObject.Add(item.Key, item.Value);
				}
			}
			try
			{
				if (IsOnline)
					mixpanel.Track(eventName, trackObject.ToJsonDict());
			}
            catch (System.Exception ex)
            {
                await parent.Loger.LogMessageAsync("TAG", ex.Message);
            }
		}

		/// <summary>
		/// Same flow as TrackItem, but four issue fields are added first, so issue must be non-null
		/// and callers cannot reuse those four keys.
		/// </summary>
		public async Task TrackIssue(string eventName, Issue issue, Dictionary<string, object> properties)
		{
			var trackObject = await GetBaseProperties();

			trackObject.Add("Issue Id", issue.Id);
			trackObject.Add("Issue Title", issue.Title);
			trackObject.Add("Publication Id", issue.PublicationId);
			trackObject.Add("Publication Title", issue.PublicationTitle);

			if (properties != null)
			{
				foreach (var item in properties)
				{
					trackObject.Add(item.Key, item.Value);
				}
			}
			try
			{
                if (IsOnline)
					mixpanel.Track(eventName, trackObject.ToJsonDict());
			}
            catch (System.Exception ex)
            {
                await parent.Loger.LogMessageAsync("TAG", ex.Message);
            }
		}

		/// <summary>
		/// The user is fetched only when an authorisation token exists; with no user,
		/// "authenticated" is false and "userId" stays "No User".
		/// </summary>
		async Task<Dictionary<string,object>> GetBaseProperties()
		{
			Dictionary<string, object> result = new Dictionary<string, object>();

			var appId = parent.BrandedApps.App.Id;
			var appCode = parent.BrandedApps.App.Code;
			var appVersion = parent.Configuration.GetConfig().ClientVersion;
			var phoneId = parent.Device.PhoneIdentification.Id; 
			// This is the device's own IsOnline flag, unlike the class's IsOnline property, which
			// gates sending.
			var isOnline = parent.Device.IsOnline;
			var deviceId = parent.Device.DeviceId;
			var platform = parent.Device.PlatformType;
			var platformVersionNumber = parent.Device.PlatformVersionNumber;
			var language = parent.ApplicationLocale.CurrentLocale; 
			var userId = "No User";

			User user = null;
			var authenticated = true;
			if(parent.Users.AuthorisationToken != null)
				user = await parent.Users.GetUserAsync();
			if (user != null)
			{
				
				result.Add("authenticationType", user.Provider);
				userId = user.Id;
				// The email is left out for autologin users.
				if (user.Provider != AuthProviders.autologin.ToString())
				{
					result.Add("userEmail", user.Email);
				}

			}
			else
			{
				authenticated = false;
			}

			result.Add("appId", appId);
			result.Add("appCode", appCode);
			result.Add("appVersion", appVersion);
			result.Add("phoneId", phoneId);
			result.Add("isOnline", isOnline);
			result.Add("deviceId", deviceId);
			result.Add("platform", platform);
			result.Add("platformVersionNumber", platformVersionNumber);
			result.Add("authenticated", authenticated);
			result.Add("userId", userId);

			return result;
		}

       /// <summary>
       /// The context must be an Android Context, or the cast throws InvalidCastException.
       /// </summary>
       public void Initialize(object context)
        {
            TorritixConfiguration config = parent.Configuration.GetConfig();
            mixpanel =  MixpanelAPI.GetInstance((Android.Content.Context)context, config.MixpanelToken);
        }

        public bool IsOnline
        {
            get
            {
                return parent.Configuration.GetConfig().MixpanelEnabled;
            }
        }
    }
}
