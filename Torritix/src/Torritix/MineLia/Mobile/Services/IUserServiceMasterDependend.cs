/*
 * User service that also saves register and login actions received from a master source, along
 * with the token, user, credentials and provider.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IUserServiceMasterDependend: IUsersService
    {
        void SaveRegiserActionFromMaster(string token, User user,UserCredential credentials, string provider);

        void SaveLoginActionFromMaster(string token, User user, UserCredential credentials, string provider);

    }
}
