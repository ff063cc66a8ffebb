/*
 * Talks to the MineLia REST endpoints for login, auto-login, registration, logout and fetching the
 * current user. A login-type call stores the returned session cookie value in AuthorisationToken,
 * and later requests send it back as the mwr.sid cookie. It then reloads the user through
 * GetUserRemote, so the cached user matches the new session. Failures in Login, AutoLogin and
 * Register are reported through the error and invalid-input events handed to ExecuteRest.
 */
using System;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Logers;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    public class UsersService : ServiceBase, IUsersService
    {
        private string baseUrl;
        private IServiceFactory factory;
        private string authorisationToken;
        /// <summary>
        /// Cached current user. GetUser fills it once per session, and login-type calls and
        /// LogoutUser reset it.
        /// </summary>
        private User user;

        public IUsersService LocalService
        {
            get
            {
                // Returns itself, since this service keeps no separate local store.
                return this;
            }
        }

        public string AuthorisationToken
        {
            get
            {
                return authorisationToken;
            }
            internal set
            {
                authorisationToken = value;
            }
        }

        public event MineLiaEventHandler OnInvalidLogin;

        public event MineLiaEventHandler OnInvalidRegister;

        public event MineLiaEventHandler OnInvalidAutoLogin;

        public event MineLiaEventHandler OnLoginError;

        public event MineLiaEventHandler OnRegisterError;

        public event MineLiaEventHandler OnAutoLoginError;

        public UsersService(IServiceFactory factory, string baseUrl)
        {
            this.factory = factory;
            this.baseUrl = baseUrl;
        }

        private void GetUserRemote()
        {
            // Clearing the cache first forces GetUser to ask the server again for the new token.
            // Exceptions that reach here are logged and rethrown.
            user = null;
            try
            {
                GetUser();
            }
            catch (Exception e)
            {

                factory.Loger.LogExceptionAsync("CANNOT_GET_USER_FROM_REMOTE", e);
                throw e;
            }
        }

        public User GetUser()
        {
            // Without a token there is no session to query, so null is returned without sending a
            // request.
            if (AuthorisationToken == null)
            {
                return null;
            }
            else if (user == null)
            {
                var request = new RestRequest(Method.POST);
                request.Service = this;
                request.Resource = "svc/user";
                request.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
                request.RequestFormat = DataFormat.Json;
                try
                {
                    // If the request fails, null is returned and the cache stays empty, so the
                    // next call tries again.
                    user = MineLiaReponse<User>.ExecuteRest(request, baseUrl, null, null);
                }
                catch (Exception e)
                {
                    return null;
                }	                           
            }
            return user;
        }

		public string Login(UserCredential credential, string provider)
        {
			var request = new RestRequest(Method.POST)
			{
				Service = this,
                Resource = "svc/login/" + provider,
				RequestFormat = DataFormat.Json
			};

			request.AddBody(new
			{
				Username = credential.Email,
				credential.Password
			});
            // With OnlyGetCookieValue set, the string that ExecuteRest returns is taken as the
            // session token.
            request.OnlyGetCookieValue = true;
			var token = MineLiaReponse<string>
                .ExecuteRest(request, baseUrl, this.OnLoginError, this.OnInvalidLogin, false);
            if (token != null)
            {
                // Any spaces in the returned value are turned back into '+' characters before the
                // token is stored.
                token = token.Replace(" ", "+");
            }
            // A null token is stored as well, which makes the following GetUser return null.
            AuthorisationToken = token;
            GetUserRemote();
            return token;
        }

        public string AutoLogin(PhoneIdentification phoneId)
        {
            var request = new RestRequest(Method.POST);
            request.Service = this;
			request.Resource = "svc/login/auto";
            request.RequestFormat = DataFormat.Json;
            request.AddBody(phoneId);
            // The existing session cookie is sent along only when one is held.
            if (AuthorisationToken != null)
            {
                request.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
            }
			request.OnlyGetCookieValue = true;
            var token = MineLiaReponse<string>
                .ExecuteRest(request, baseUrl, this.OnAutoLoginError, this.OnInvalidAutoLogin, false);
            AuthorisationToken = token;
            GetUserRemote();
            return token;
        }

        public void SaveUser(User user)
        {
            throw new NotSupportedException();
        }


		public string Register(User user, UserCredential credential, string provider)
		{
			var request = new RestRequest(Method.POST)
			{
				Service = this,
                Resource = "svc/register/" + provider,
				RequestFormat = DataFormat.Json
			};

			// Gender is sent as its enum name, and Email comes from the user, not from the
			// credential.
			request.AddBody(new
			{
				user.FirstName,
				user.LastName,
				Email = user.Email,
				credential.Password,
				Gender = user.Gender.ToString(),
				user.PreferedCategories
			});
            request.OnlyGetCookieValue = true;
			var token = MineLiaReponse<string>
                .ExecuteRest(request, baseUrl, this.OnRegisterError, this.OnInvalidRegister, false);
			AuthorisationToken = token;
            GetUserRemote();
            return token;
		}

		public void LogoutUser(User u, bool fallbackToAutoLogin = true)
        {         
            this.user = null;
            if (fallbackToAutoLogin)
            {
                // AutoLogin already stores its token, so this assignment sets the same value
                // again.
                AuthorisationToken = AutoLogin(new PhoneIdentification()
                {
                    Id=factory.Device.DeviceId,
                    PlatformType=factory.Device.PlatformType
                });
            }
            else
            {
                var request = new RestRequest(Method.POST);
                request.Service = this;
                request.Resource = "svc/logout";
                request.AddParameter("mwr.sid", AuthorisationToken, ParameterType.Cookie);
                // A failed logout is only logged, together with the user's Id, and the held token
                // is left as it was.
                try
                {
                    var r = MineLiaReponse<bool>.ExecuteRest(request, baseUrl, null, null);
                }
                catch (Exception e)
                {                  
                    FactoryFacade.Factory.Loger.LogExceptionAsync("LOGOUT_ERROR", e, new Dictionary<string, string>()
                    {
                        {"CurrentUsedId", u.Id }
                    });     

                }
            }         
        }

        public Task<User> GetUserAsync()
        {
			// Runs the blocking GetUser on a thread-pool task.
			return Task.Factory.StartNew(() => this.GetUser());
        }

		
    }
}
