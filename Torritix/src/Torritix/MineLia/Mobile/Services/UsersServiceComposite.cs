/*
 * Coordinates one master users service with slave services so that login, auto-login,
 * registration, logout and saving the user happen on all of them. Login, auto-login and
 * registration run on the master first. When the master yields a token, SyncAuthenticationIfSet
 * copies the authentication to every slave, either by handing master-dependent slaves the master's
 * result or by replaying the same call. Reads of the token, the current user and the last login go
 * to the first slave, so they depend on SlaveServices[0]. The master's error and invalid-input
 * events are re-raised as this composite's own events.
 */
using System;
using System.Collections.Generic;
using ValvoLin.Utilities.Services;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Logers;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.Services
{
    public class UsersServiceComposite : CompositeServiceBase<IUsersService>, IUsersAutoLoginEnabled
    {
        private IServiceFactory factory;

        public event MineLiaEventHandler OnInvalidLogin;

        public event MineLiaEventHandler OnInvalidRegister;

        public event MineLiaEventHandler OnInvalidAutoLogin;

        public event MineLiaEventHandler OnLoginError;

        public event MineLiaEventHandler OnRegisterError;

        public event MineLiaEventHandler OnAutoLoginError;

        public UsersServiceComposite(IServiceFactory factory, IUsersService master):base(master)
        {
            this.factory = factory;
            // Only the master's events are forwarded; events raised by slaves do not reach this
            // composite's subscribers.
            this.InitializeHandlers(master);
        }

        public UsersServiceComposite(IServiceFactory factory, IUsersService master, params IUsersService[] slaves)
            : base(master, slaves)
        {
            this.factory = factory;
			this.InitializeHandlers(master);
        }

        private void InitializeHandlers(IUsersService master)
        {
            master.OnInvalidLogin += master_OnInvalidLogin;
            master.OnLoginError += master_OnLoginError;

            master.OnInvalidRegister += master_OnInvalidRegister;
            master.OnRegisterError += master_OnRegisterError;

            master.OnInvalidAutoLogin += master_OnInvalidAutoLogin;
            master.OnAutoLoginError += master_OnAutoLoginError;
		}



        public string AuthorisationToken
        {
            get
            {
                // The token comes from the first slave, not the master, so it changes only after
                // that slave has been updated.
                return SlaveServices[0].AuthorisationToken;
            }
        }

        public IUsersService LocalService
        {
            get
            {
                return SlaveServices[0];
            }
        }

		/// <summary>
		/// Each forwarder checks for subscribers before raising, so a master event with no listener
		/// here is dropped.
		/// </summary>
		private void master_OnAutoLoginError(List<string> messages, string status)
		{
			if (OnAutoLoginError != null)
				OnAutoLoginError(messages, status);
		}

		private void master_OnRegisterError(List<string> messages, string status)
		{
			if (OnRegisterError != null)
				OnRegisterError(messages, status);
		}

		private void master_OnInvalidRegister(List<string> messages, string status)
		{
			if (OnInvalidRegister != null)
				OnInvalidRegister(messages, status);
		}

		private void master_OnInvalidAutoLogin(List<string> messages, string status)
		{
			if (OnInvalidAutoLogin != null)
				OnInvalidAutoLogin(messages, status);
		}

		private void master_OnLoginError(List<string> messages, string status)
		{
			if (OnLoginError != null)
				OnLoginError(messages, status);
		}

        private void master_OnInvalidLogin(List<string> messages, string status)
        {
            if (OnInvalidLogin != null)
                OnInvalidLogin(messages, status);
        }

        public User GetUser()
        {
            // If the first slave holds no token, null is returned without asking any service.
            if(AuthorisationToken==null)
            {
                return null;
            }
            return SlaveServices[0].GetUser();
        }



        public Task<User> GetUserAsync()
        {
            return Task.Factory.StartNew<User>(() => this.GetUser());
        }

        public string Login(UserCredential credential, string provider)
        {
            // The master decides. On success the login is replayed to the slaves; on failure every
            // slave holding a session is logged out, and the device falls back to auto-login.
            var token = MasterService.Login(credential,provider);
            if(token!=null)
            {
                this.SyncAuthenticationIfSet(token, credential, provider,
                    (svc)=>svc.Login(credential, provider));
            }
            else
            {
                foreach(var sd in SlaveServices)
                {
                    if(sd.AuthorisationToken!=null)
                    {
                        var user = sd.GetUser();
                        sd.LogoutUser(user);
                    }
                }
                // A slave's own fallback cannot sign the device's account in again once its token
                // record is deleted, so the auto-login goes through the master as after a logout.
                this.AutoLogin(new PhoneIdentification(){
                    Id=factory.Device.DeviceId,
                    PlatformType=factory.Device.PlatformType
                });
            }
            return token;
        }

        public string AutoLogin(PhoneIdentification phoneId)
        {
            if(this.AuthorisationToken!=null)
            {
                //ensure remote login
                MasterService.GetUser();
            }
            // The device id is passed as AccessToken in the credential that master-dependent
            // slaves receive.
            var c = new UserCredential()
            {
                AccessToken = phoneId.Id
            };
            var token = MasterService.AutoLogin(phoneId);
			if (token != null)
			{
				this.SyncAuthenticationIfSet(token, c, AuthProviders.autologin.ToString(),
					(svc) => svc.AutoLogin(phoneId));
			}
            else
            {
                // When the master yields no token, the first slave is asked to auto-login on its
                // own, and its token is returned.
                token = SlaveServices[0].AutoLogin(phoneId);
            }
            return token;
        }


		public string Register(User user, UserCredential credential, string provider)
		{
            if(this.AuthorisationToken!=null)
            {
                // This fetches the current user from the first slave before registering; the
                // result itself is discarded.
                this.GetUser();
            }
			var token = MasterService.Register(user, credential, provider);
			if (token != null)
			{
				this.SyncAuthenticationIfSet(token, credential, provider,
					(svc) => svc.Register(user, credential, provider));
			}
            return token;
		}



        public void LogoutUser(User u,bool fallbackToAutoLogin=true)
        {
            // A null user makes the whole logout a no-op, including the auto-login fallback.
            if (u != null)
            {
                u.IsLogedIn = false;

                foreach (var s in SlaveServices)
                {                    
                    // Every service is told not to fall back on its own, so only the single
                    // AutoLogin below runs, after the slaves and then the master have logged out.
                    s.LogoutUser(u,false);
                }
                MasterService.LogoutUser(u, false);
                if (fallbackToAutoLogin)
                {
                    this.AutoLogin(new PhoneIdentification(){
                        Id=factory.Device.DeviceId, 
                        PlatformType=factory.Device.PlatformType
                    });
                }
            }
        }

        public void SaveUser(User user)
        {
            // The master saves first. A slave failure stops the loop and is wrapped in a
            // ServiceSyncException carrying the master-slave context, so slaves after it are not
            // updated.
            MasterService.SaveUser(user);
            foreach (var slave in SlaveServices)
            {
                using (var sc = new ServiceSyncContext(MasterService, slave))
                {
                    try
                    {
                        slave.SaveUser(user);
                    }
                    catch (Exception ex)
                    {
                        throw new ServiceSyncException(sc, "Sync Error", ex);
                    }
                }
            }
        }

        private void SyncAuthenticationIfSet(string token, UserCredential credential, string provider,
            Action<IUsersService> independentSync)
        {
            // Authentication is copied only when the master can return a user for the new session
            // and SyncMasterWithSlaves is on; otherwise the slaves are left as they were.
            var user = MasterService.GetUser();
			if (user != null && SyncMasterWithSlaves)
			{
				foreach (var slave in SlaveServices)
				{
					using (var sc = new ServiceSyncContext(MasterService, slave))
					{
						try
						{
                            // Master-dependent slaves receive the master's token, user, credential
                            // and provider, while the other slaves get the original call replayed
                            // through independentSync.
                            if(slave is IUserServiceMasterDependend){
                                (slave as IUserServiceMasterDependend)
                                .SaveLoginActionFromMaster(token, user, credential, provider);
                            }
                            else
                            {   
                                independentSync(slave);
                            }
						}
						catch (Exception ex)
						{
							// The first failing slave stops the sync, so the slaves after it are
							// not updated.
							throw new ServiceSyncException(sc, "Sync Error", ex);
						}
					}
				}
            }
        }

        private void SyncUserIfSet(User user)
        {
            // A null user throws InvalidOperationException. Otherwise each slave saves the user
            // when syncing is on, with failures wrapped as in SaveUser.
            if (user != null)
            {
                if (SyncMasterWithSlaves)
                {
                    foreach (var slave in SlaveServices)
                    {
                        using (var sc = new ServiceSyncContext(MasterService, slave))
                        {
                            try
                            {
                                slave.SaveUser(user);
                            }
                            catch (Exception ex)
                            {
                                throw new ServiceSyncException(sc, "Sync Error for User", ex);
                            }
                        }
                    }
                }
            }
            else
            {
                throw new InvalidOperationException("User cannot be null");
            }
        }

        public LoginLogItem GetLastLoginUser()
        {
            try
            {
                // If the first slave does not implement IUsersAutoLoginEnabled, the cast yields
                // null. The resulting exception, like any other, is logged and null is returned.
                return (SlaveServices[0] as IUsersAutoLoginEnabled).GetLastLoginUser();
            }
            catch(Exception ex)
            {
                FactoryFacade.Factory.Loger.LogException("USERS_SERVICE_LOCAL", ex);
            }
            return null;

        }
    }
}
