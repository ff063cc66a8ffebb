/*
 * Reports the current network status and whether the service is reachable.
 */
using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IReachabilityService : IService
    {
        NetworkStatus GetNetworkStatus();

        bool IsServiceReachable { get;}


    }
}
