/*
 * Enums shared by the mobile services: network reachability, HTTP method, request outcome, and
 * request parameter placement.
 */
namespace Torritix.MineLia.Mobile.Services
{
    public enum NetworkStatus
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaWiFiNetwork
    }

    public enum Method
    {
        GET,
        POST,
        PUT,
        DELETE,
        HEAD,
        OPTIONS,
        PATCH
    }

    public enum ResponseStatus
    {
        /// <summary>
        /// None is explicitly zero, so a default ResponseStatus value reads as None.
        /// </summary>
        None=0,
        Completed,
        Error,
        TimedOut,
        Aborted
    }

    public enum ParameterType
    {
        Cookie,
        GetOrPost,
        UrlSegment,
        HttpHeader,
        RequestBody

    }
}
