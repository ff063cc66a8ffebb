using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ValvoLin.Utilities.Network
{
    /// <summary>
    /// Disposable, so dispose of each downloader when done with it.
    /// </summary>
    public interface IItemDownloader : IDisposable
    {
        #region  | events |

        event AsyncCompletedEventHandler OnDownloadCompleted;

        event EventHandler<ItemDownloadProgressChangedEventArgs> OnDownloadProgressChanged;

        #endregion
        #region  | Status methods |

        /// <summary>
        /// Checks if asynchronous download process has been started
        /// </summary>
        bool IsStarted { get; }

        /// <summary>
        /// Checks if asynchronous download process has been canceled
        /// </summary>
        bool IsCanceled { get; }

        /// <summary>
        /// Checks if asynchronous download process has been completed
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// Returns a % of completion downloading status
        /// </summary>
        int PercentCompleted { get; }

        /// <summary>
        /// Error is typed Exception, read alongside the completed and canceled flags.
        /// </summary>
        Exception Error { get; }

        /// <summary>
        /// Token is typed object, so callers cast it back to their own type.
        /// </summary>
        object Token { get; }


        /// <summary>
        /// IsBatchPart and BatchToken reflect a SetForBatch call.
        /// </summary>
        bool IsBatchPart { get; }

        object BatchToken { get; }
        #endregion
        #region  | methods |

        /// <summary>
        /// Cancels asynchronous download process
        /// </summary>
        void Cancel();

        /// <summary>
        /// Starts asynchronous download synchronously. Call DownloadAsync method for asynchronous start
        /// </summary>
        void Start();

        /// <summary>
        /// Task-returning start; Start runs the same download synchronously.
        /// </summary>
        Task DownloadAsync();

        /// <summary>
        /// Joins this download to the batch named by batchToken.
        /// </summary>
        void SetForBatch(object batchToken);

        #endregion
    }
}
