/*
 * User service that can also return the last logged-in user as a LoginLogItem.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IUsersAutoLoginEnabled : IUsersService
    {
        LoginLogItem GetLastLoginUser();
    }
}
