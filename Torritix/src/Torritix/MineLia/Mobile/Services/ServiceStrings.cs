/*
 * Constant English messages for an unreachable network and for a download refused over a carrier
 * connection.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public static class ServiceStrings
    {
        public const string NETWORK_NOT_REACHABLE = "Network is not reachable!";

        public const string DOWNLOAD_USING_CARRIER_NOT_PERMITTED = "Cannot download using carrier!";
    }
}
