/*
 * A service reports reachability through NotifyNeworkStateChanged, and subscribers listen on
 * OnNetworkStateChanged.
 */
using System;
using ValvoLin.Utilities.Services;


namespace ValvoLin.Utilities
{
    public interface INetworkStateListener
    {
        event EventHandler<NetworkStateChangedEventArgs> OnNetworkStateChanged;

        void NotifyNeworkStateChanged(IService sender,ReachabilityState changed);
    }
}
