/*
 * Progress event data for one download item: a percentage and the caller's state object. Only
 * constructors and subclasses can set them.
 */
using System;

namespace ValvoLin.Utilities
{
    public class ItemDownloadProgressChangedEventArgs : EventArgs
    {
        public virtual int ProgressPercentage { get; protected set; }
        public virtual object UserState { get; protected set; }

        public ItemDownloadProgressChangedEventArgs() { }

        public ItemDownloadProgressChangedEventArgs(object userState, int progressPercentage)
        {
            this.ProgressPercentage = progressPercentage;
            this.UserState = userState;
        }
    }
}
