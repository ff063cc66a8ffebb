/*
 * Manages the current user: fetching and saving the user, logging in with credentials and a
 * provider, auto-login by phone identification, registering and logging out. Failures surface
 * through MineLiaEventHandler events for login, registration and auto-login, each split into
 * invalid and error cases. LocalService exposes another instance typed as this same interface.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IUsersService : IService
    {
        IUsersService LocalService { get; }

        event MineLiaEventHandler OnInvalidLogin;

        event MineLiaEventHandler OnInvalidRegister;

        event MineLiaEventHandler OnInvalidAutoLogin;

        event MineLiaEventHandler OnLoginError;

        event MineLiaEventHandler OnRegisterError;

        event MineLiaEventHandler OnAutoLoginError;

        string AuthorisationToken { get; }

        User GetUser();

        void SaveUser(User user);

        Task<User> GetUserAsync();

        string Login(UserCredential credential,string provider);

        string AutoLogin(PhoneIdentification phoneId);

        string Register(User user,UserCredential credential, string provider);

        /// <summary>
        /// fallbackToAutoLogin defaults to true.
        /// </summary>
        void LogoutUser(User u,bool fallbackToAutoLogin = true);
    }
}
