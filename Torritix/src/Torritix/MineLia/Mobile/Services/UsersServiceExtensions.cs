using System;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Sign-in at start: first the last session is restored from the local store, and only when
	/// that fails is the device signed in on the server.
	/// </summary>
	public static class UsersServiceExtensions
	{
		/// <summary>
		/// True when a session exists or the last stored login (device auto-login or saved
		/// credentials) could be replayed locally. The restored session is handed to the remote
		/// users service as well, as a login in the same run leaves it there.
		/// </summary>
		public static bool TryAutoLogin(this IUsersService users)
		{
			if (users.AuthorisationToken != null)
				return true;

			var local = users.LocalService ?? users;
			var autoLoginEnabled = local as IUsersAutoLoginEnabled ?? users as IUsersAutoLoginEnabled;
			if (autoLoginEnabled == null)
				return false;

			try
			{
				var last = autoLoginEnabled.GetLastLoginUser();
				if (last == null)
					return false;
				var token = last.Provider == AuthProviders.autologin.ToString()
					? local.AutoLogin(FactoryFacade.Factory.Device.PhoneIdentification)
					: local.Login(last.ToUserCredential(), last.Provider);
				var remote = (users as UsersServiceComposite)?.MasterService as UsersService;
				if (token != null && remote != null)
					remote.AuthorisationToken = token;
				return token != null;
			}
			catch (Exception ex)
			{
				FactoryFacade.Factory.Loger.LogExceptionAsync("TRY_AUTO_LOGIN", ex);
				return false;
			}
		}

		/// <summary>
		/// Signs the device in through the users service (the server, when online) in the
		/// background; the task gives the session token, or null.
		/// </summary>
		public static Task<string> EnsureRemoteLoginAsync(this IUsersService users)
		{
			var phoneId = FactoryFacade.Factory.Device.PhoneIdentification;
			return Task.Factory.StartNew(() => users.AutoLogin(phoneId));
		}
	}
}
