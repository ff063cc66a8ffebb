/*
 * Abstract base for a single downloader. Subclasses implement Start, Cancel, DownloadAsync and
 * Dispose, and report through the two protected raise methods. The started, canceled and completed
 * flags share one lock, so other threads can read them while a download runs. PercentCompleted is
 * updated from each progress event before listeners are told. SetForBatch with a non-null token
 * makes the downloader part of a batch.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using ValvoLin.Utilities.Network;

namespace ValvoLin.Utilities
{
    public abstract class ItemDownloaderBase : IItemDownloader
    {
        /// <summary>
        /// Each flag get or set takes this lock separately, so reading two flags is not one atomic
        /// step.
        /// </summary>
        object stateLocker = new object();
        bool isStarted;
        bool isCanceled;
        bool isCompleted;

        public abstract void Cancel();

        public abstract void Start();

        public abstract Task DownloadAsync();

        public abstract void Dispose();

        #region events and delegates

        public event AsyncCompletedEventHandler OnDownloadCompleted;

        /// <summary>
        /// Runs the handlers on the caller's thread, and does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void RaiseOnDownloadCompleted(AsyncCompletedEventArgs args)
        {
            if (null != OnDownloadCompleted)
            {
                OnDownloadCompleted(this, args);
            }
        }

        public event EventHandler<ItemDownloadProgressChangedEventArgs> OnDownloadProgressChanged;

        protected void RaiseOnDownloadProgressChanged(ItemDownloadProgressChangedEventArgs args)
        {
            // Stored before notifying, so a handler that reads PercentCompleted sees the new
            // value.
            PercentCompleted = args.ProgressPercentage;

            if (null != OnDownloadProgressChanged)
            {
                OnDownloadProgressChanged(this, args);
            }
        }
        #endregion


        public bool IsStarted
        {
            get
            {
                lock (stateLocker)
                {
                    return isStarted;
                }
            }
            protected set
            {
                lock (stateLocker)
                {
                    isStarted = value;
                }
            }
        }

        public bool IsCanceled
        {
            get
            {
                lock (stateLocker)
                {
                    return isCanceled;
                }
            }
            protected set
            {
                lock (stateLocker)
                {
                    isCanceled = value;
                }
            }
        }

        public bool IsCompleted
        {
            get
            {
                lock (stateLocker)
                {
                    return isCompleted;
                }
            }
            protected set
            {
                lock (stateLocker)
                {
                    isCompleted = value;
                }
            }
        }

        public int PercentCompleted
        {
            get;
            protected set;
        }

        public Exception Error { get; protected set; }
        public object Token { get; protected set; }

        /// <summary>
        /// Computed each time: it is true exactly when BatchToken is non-null, so setting the token
        /// to null takes the item out of its batch.
        /// </summary>
        public bool IsBatchPart { get { return BatchToken != null; } }
        public object BatchToken
        {
            get;
            set;
        }

        public void SetForBatch(object batchToken)
        {
            BatchToken = batchToken;
        }
    }

}
