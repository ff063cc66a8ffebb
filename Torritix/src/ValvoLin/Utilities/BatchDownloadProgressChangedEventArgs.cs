/*
 * Progress event data for a download that belongs to a batch. It adds a batch token to the item's
 * user state and percentage.
 */
namespace ValvoLin.Utilities
{
    public class BatchDownloadProgressChangedEventArgs : ItemDownloadProgressChangedEventArgs
    {
        public virtual object BatchToken { get; protected set; }

        public BatchDownloadProgressChangedEventArgs() : base() { }

        public BatchDownloadProgressChangedEventArgs(object userState, object batchToken, int percentCompleted)
            : base(userState, percentCompleted)
        {
            this.BatchToken = batchToken;
        }
    }
}
