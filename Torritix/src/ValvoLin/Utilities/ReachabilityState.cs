/*
 * Two-state reachability, online or offline, passed with network state notifications.
 */
namespace ValvoLin.Utilities
{
    public enum ReachabilityState
    {
        Online,
        Offline
    }
}
