/*
 * Tracks network reachability and raises an event only on a real change. Services report each
 * observed state. When a report differs from the current state, the old value becomes the previous
 * state and listeners receive both.
 */
using System;
using ValvoLin.Utilities.Services;

namespace ValvoLin.Utilities
{
    public class NetworkStateChangedEventArgs:EventArgs
    {
        public ReachabilityState PreviosState { get; private set; }
        public ReachabilityState CurrentState { get; private set; }

        public NetworkStateChangedEventArgs(ReachabilityState previos, ReachabilityState current)
        {
            PreviosState = previos;
            CurrentState = current;
        }
    }

    public class NetworkStateListener : INetworkStateListener
    {
        private object stateLocker = new object();

        public event EventHandler<NetworkStateChangedEventArgs> OnNetworkStateChanged;
       
        ReachabilityState currentState;
        ReachabilityState previosState;

        public NetworkStateListener(ReachabilityState initialState)
        {
            lock (this.stateLocker)
            {
                this.currentState = initialState;
            }
        }

        public void NotifyNeworkStateChanged(IService sender, ReachabilityState changed)
        {
            lock (this.stateLocker)
            {
                // A repeated report of the same state is ignored; Equals does the comparison.
                if(!changed.Equals(this.currentState))
                {
                    previosState = this.currentState;
                    currentState = changed;

                    if (OnNetworkStateChanged != null)
                    {
                        // Handlers run while the lock is held, so a slow handler delays other
                        // reporting threads.
                        OnNetworkStateChanged(this, new NetworkStateChangedEventArgs(previosState,currentState));
                    }
                }
            }
        }
    }
}
