/*
 * Keeps users and their login records in a local SQLite database and answers login, auto-login and
 * current-user requests from that database alone. Login and AutoLogin look up a stored
 * LoginLogItem by credentials that depend on the provider. On a match they adopt its token as
 * AuthorisationToken and stamp its login time. The FromMaster methods write a user and a single
 * fresh token record supplied from outside, which later logins then match. GetUser resolves the
 * token to its login record and then to the User, caching the result until logout; login outcomes
 * and logout also reset the purchases cache.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Logers;
using System;
using System.Collections.Generic;
using System.Linq;
using ValvoLin.Utilities.SQLite;
using ValvoLin.Utilities.Services;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    public class UsersServiceLocal : ServiceBase, IUserServiceMasterDependend, IUsersService, IUsersAutoLoginEnabled
    {
        private IServiceFactory factory;
        private string dbPath;
        /// <summary>
        /// Connection helper for dbPath, created in the constructor; dbPath is also kept for the
        /// separate helper in UpdateLastLoginTime.
        /// </summary>
        private readonly SQLiteFluent db;
        /// <summary>
        /// Cached result of GetUser; LogoutUser clears it and SaveRegiserActionFromMaster replaces
        /// it.
        /// </summary>
        private User currentUser;

        //implement interface
        //set to this instance
        public IUsersService LocalService
        {
            get { return this; }
        }

        //implement interface
        //copy from master instance
        public string AuthorisationToken { get; protected set; }

        

        /// <summary>
        /// Each event receives a list of messages and a code; the error events take the place of a
        /// rethrow when they have subscribers.
        /// </summary>
        public event MineLiaEventHandler OnInvalidLogin;
        public event MineLiaEventHandler OnInvalidRegister;
        public event MineLiaEventHandler OnRegisterError;
        public event MineLiaEventHandler OnInvalidAutoLogin;
        public event MineLiaEventHandler OnLoginError;
        public event MineLiaEventHandler OnAutoLoginError;

        public UsersServiceLocal(IServiceFactory factory, string dbPath)
        {
            this.factory = factory;
            this.dbPath = dbPath;
            // Creates the User and LoginLogItem tables on construction so later queries can run
            // against a fresh database.
            db = new SQLiteFluent(dbPath);
            db.OpenConnection(conn =>
            {
                conn.CreateTable<User>();
                conn.CreateTable<LoginLogItem>();
            });
        }

        public User GetUser()
        {
            // Without a token there is no user; a lookup failure is logged with the token and then
            // rethrown.
            if (AuthorisationToken == null) return null;
            try
            {
                if (currentUser == null)
                {
                    // Two-step lookup: the token is the key of a LoginLogItem, and that record's
                    // UserId is the key of the User.
                    var logItem = db.Get<LoginLogItem>(AuthorisationToken);
                    currentUser = db.Get<User>(logItem.UserId);
                }
                return currentUser;
            }
            catch (Exception ex)
            {
                factory.Loger.LogException("GET_USER", ex, true, new Dictionary<string,string>
                        {
                            {"token", AuthorisationToken}
                        });
                throw ex;
            }
        }

        /// <summary>
        /// Counts User rows with this Id; SaveUser uses the result to choose between update and
        /// insert.
        /// </summary>
        private bool Exists(string userId)
        {
            return db.OpenConnection(conn =>
                {
                    var sql = "select * from User where Id = ?";
                    return conn.Query<User>(sql, userId).Count > 0;
                });
        }

        public void SaveUser(User user)
        {
            if (Exists(user.Id))
            {
                db.OpenConnection(conn => conn.Update(user));
            }
            else
            {
                db.OpenConnection(conn => conn.Insert(user));
            }
        }

        public void DeleteUser(User user)
        {
            db.OpenConnection(conn => conn.Delete(user));
        }

        /// <summary>
        /// Returns the stored token on a match, otherwise null. No match raises OnInvalidLogin; an
        /// exception clears the token and goes to OnLoginError, or is rethrown when nothing is
        /// subscribed. The finally block resets the purchases cache on every outcome, a rethrow
        /// included.
        /// </summary>
        public string Login(UserCredential credential, string provider)
        {
            try
            {
                var loginLogItem = GetTokenFromDatabase(credential, provider);
                AuthorisationToken = loginLogItem.Token;
                // GetTokenFromDatabase returns a new LoginLogItem rather than null when nothing
                // matched, so the token is what gets tested here.
                if (AuthorisationToken != null)
                {
                    UpdateLastLoginTime(loginLogItem);
                }
                else
                {
                    if (OnInvalidLogin != null)
                    {
                        OnInvalidLogin(new List<string> { "Invalid Username or Password" }, "not-valid");
                    }
                }

                return AuthorisationToken;
            }
            catch (Exception ex)
            {
                AuthorisationToken = null;
                if (OnLoginError != null)
                {
                    OnLoginError(new List<string> { ex.Message }, "error");
                }
                else
                    throw ex;
            }
            finally
            {
                UpdateServicesCache();
            }
            return null;
        }

        public string AutoLogin(PhoneIdentification phoneId)
        {
            try
            {
                // The device identifier is used as the access token under the autologin provider
                // and is matched against LoginLogItem.AccessToken.
                var credential = new UserCredential { AccessToken = phoneId.Id };
                var type = AuthProviders.autologin.ToString();
                var loginLogItem = GetTokenFromDatabase(credential,type);
                AuthorisationToken = loginLogItem.Token;
                if (AuthorisationToken != null)
                {
                    UpdateLastLoginTime(loginLogItem);
                    // A successful auto-login returns here, so the cache reset at the end runs
                    // only on the no-match path and the handled-error path.
                    return AuthorisationToken;
                }
                else
                {
                    if (OnInvalidAutoLogin != null)
                    {
                        OnInvalidAutoLogin(new List<string> { "Autologin cannot be done offline for the first time" }, "not-valid");
                    }
                }
            }
            catch (Exception ex)
            {
                if (OnAutoLoginError != null)
                {
                    OnAutoLoginError(new List<string> { ex.Message }, "error");
                }
                else
                    throw ex;
            }
            UpdateServicesCache();
            return null;
        }

        /// <summary>
        /// Core Cache for the preschecks
        /// </summary>
        private void UpdateServicesCache()
        {
            factory.Purchases.ResetCache();
        }

        public string Register(User user, UserCredential credential, string provider)
        {
            throw new NotSupportedException("Registration is not supported on Local Storage");
        }

        public Task<User> GetUserAsync()
        {
            return Task.Factory.StartNew<User>(()=>GetUser());
        }

        /// <summary>
        /// Stores the user with its provider, replaces that user's token records with this one, and
        /// makes the token current, so a later Login with the same credentials and provider finds
        /// it.
        /// </summary>
        public void SaveRegiserActionFromMaster(string token,User user,UserCredential credentials,string provider)
        {
            currentUser = user;
            user.Provider = provider;
            SaveUser(user);
            var tokenRecord = new LoginLogItem
            {
                AccessToken = credentials.AccessToken,
                Email = credentials.Email,
                IsRememberCredential = false,
                LastLoginTime = DateTime.Now,
                Password = credentials.Password,
                Provider = provider,
                Token = token,
                UserId = user.Id
            };
            SaveUserAuthorisationTokenRecord(tokenRecord);
            AuthorisationToken = token;
        }

        public void SaveLoginActionFromMaster(string token, User user, UserCredential credentials, string provider)
        {
            // Login and registration results from the master are stored the same way.
            SaveRegiserActionFromMaster(token, user, credentials, provider);
        }

        private void UpdateLastLoginTime(LoginLogItem tokenRecord)
        {
            tokenRecord.LastLoginTime = DateTime.Now;
            // Writes through a separate SQLiteFluent opened on the same dbPath rather than through
            // the shared db.
            new SQLiteFluent(dbPath).OpenConnection(conn =>
            {
                conn.Update(tokenRecord);
            });
        }

        private void SaveUserAuthorisationTokenRecord(LoginLogItem tokenRecord)
        {
            // Earlier records for the user are deleted first, which keeps one LoginLogItem per
            // user.
            DeleteTokenRecordsForUser(tokenRecord.UserId);
            db.Insert(tokenRecord);
        }

        private void DeleteTokenRecordsForUser(string UserId)
        {
            db.OpenConnection(conn => conn.Execute("delete from LoginLogItem where UserId = ?", UserId));
        }

        private LoginLogItem GetTokenFromDatabase(UserCredential credential, string providerString)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException for a name that isn't an
            // AuthProviders member. Facebook and autologin match on access token, torritix matches
            // on email and password, and any other member throws NotSupportedException.
            var provider = (AuthProviders) Enum.Parse(typeof (AuthProviders), providerString);
            string query = null;
            object[] args = null;
            switch (provider)
            {
                case AuthProviders.facebook:
                    query = "select * from LoginLogItem where Provider = ? and AccessToken = ?";
                    args = new object[] { provider.ToString(), credential.AccessToken };
                    break;
                case AuthProviders.torritix:
                    query = "select * from LoginLogItem where Provider = ? and Email = ? and Password = ?";
                    args = new object[] { provider.ToString(), credential.Email, credential.Password };
                    break;
                case AuthProviders.autologin:
                    query = "select * from LoginLogItem where Provider = ? and AccessToken = ?";
                    args = new object[] { provider.ToString(), credential.AccessToken };
                    break;
                default:
                    throw new NotSupportedException("This authorisation type is not yet supported");
            }
            // The first matching row is used; no match yields an empty LoginLogItem instead of
            // null.
            var record = db.OpenConnection(conn => conn.Query<LoginLogItem>(query, args)).FirstOrDefault();
            if (record == null) return new LoginLogItem();
            return record;
        }

        /// <summary>
        /// Clears the user's token records, saves the user as logged out and drops the cached user,
        /// then tries an auto-login with this device's identifier, so AuthorisationToken may be set
        /// again when this returns.
        /// </summary>
        public void LogoutUser(User u, bool fallbackToAutoLogin = true)
        {
            DeleteTokenRecordsForUser(u.Id);
            AuthorisationToken = null;
            u.IsLogedIn = false;
            SaveUser(u);
            currentUser = null;
            UpdateServicesCache();
            AutoLogin(new PhoneIdentification
            {
                Id = factory.Device.DeviceId,
                PlatformType = factory.Device.PlatformType
            });
        }

        public LoginLogItem GetLastLoginUser()
        {
            // The most recent login record by LastLoginTime, or null when the table is empty.
            return db.Query<LoginLogItem>("select * from LoginLogItem order by LastLoginTime desc limit 1").FirstOrDefault();
        }
    }
}
