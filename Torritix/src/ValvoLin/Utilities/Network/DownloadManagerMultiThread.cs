/*
 * Queues item downloaders and runs them from a background scheduler thread that keeps at most a
 * set number started at once. StartDownload and StartBatchDownload add downloaders to the shared
 * active list and restart the scheduler if it has stopped. Every 100 ms the scheduler drops
 * completed items and starts the first unstarted one while fewer than the limit are running. Item
 * events become manager events only for items outside a batch; batch items report through their
 * BatchDownload, whose completion removes its items and itself. SetInstance must run before
 * Instance is read.
 */
using ValvoLin.Utilities.Concurrency;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace ValvoLin.Utilities.Network
{
	public class DownloadManagerMultiThread : IDownloadManager
	{
        #region Manager's Instance
        private static DownloadManagerMultiThread instance;
        private bool debugMode = false;
        private Thread mainThread;
        /// <summary>
        /// Counts scheduler passes in which nothing was pending and the list was empty;
        /// ContinueActivity ends the thread once this passes 10.
        /// </summary>
        private int inactiveCycles = 0;

        /// <summary>
        /// Replaces any earlier instance, which keeps its own lists and thread.
        /// </summary>
        public static void SetInstance(int maxThreads, bool debugMode = false)
        {
            instance = new DownloadManagerMultiThread(maxThreads, debugMode);
        }

        /// <summary>
        /// Throws NotSupportedException until SetInstance has run.
        /// </summary>
        public static IDownloadManager Instance
        {
            get
            {
                if (instance != null)
                    return instance;

                throw new NotSupportedException("Instance is not Set, please use the static Set Instance Method");
            }
        }

        #endregion

        #region Object's Public attributes
        public bool IsActive { get; private set; }
        public ReadOnlyCollection<IItemDownloader> Downloads
        {
            get
            {
                // A live view, not a snapshot, so it changes as the scheduler adds and removes
                // items.
                return activeDownloadList.AsReadOnly();
            }
        }
        #endregion

        #region Internal Downloads' List
        /// <summary>
        /// Holds single and batch downloaders alike. An item stays here from queueing until the
        /// scheduler sees it completed or its batch completes.
        /// </summary>
        private List<IItemDownloader> activeDownloadList = new List<IItemDownloader>();
        /// <summary>
        /// Batches in progress, looked up by token for cancellation and removed when their
        /// completion event fires.
        /// </summary>
        private List<BatchDownload> batchDownloads = new List<BatchDownload>();
        private ReaderWriterObjectLocker activeDownloadListSync = new ReaderWriterObjectLocker();
        private ReaderWriterObjectLocker batchDownloadsListSync = new ReaderWriterObjectLocker();

        private IDisposable LockActiveDownloadList(bool lockForWrite = false) { 
            return lockForWrite
                ? this.activeDownloadListSync.LockForWrite()
                : this.activeDownloadListSync.LockForRead();
        }

        private IDisposable LockBatchDownloadList(bool lockForWrite = false) { return lockForWrite ? batchDownloadsListSync.LockForWrite() : batchDownloadsListSync.LockForRead(); }
        
        #endregion

        #region object's internal attributes
        /// <summary>
        /// Limit on started items; the constructor replaces this value.
        /// </summary>
        int maxConcurentDownloads = 10;
        private ReaderWriterObjectLocker mainThreadSync = new ReaderWriterObjectLocker();
        #endregion

        #region Object's Constructor
        public DownloadManagerMultiThread(int maxConcurentDownloads, bool debugMode = true)
        {                        
            this.maxConcurentDownloads = maxConcurentDownloads;
        }
        #endregion

        #region Object's Public Methods
        public override void CancelDownload(object token)
        {
            using (LockActiveDownloadList())
            {
                // Only the active list is searched, so a token already cleaned out is ignored;
                // Token.Equals decides the match.
                var itemIndex = activeDownloadList.FindIndex(p => p.Token.Equals(token));
                if (itemIndex >= 0)
                {
                    activeDownloadList[itemIndex].Cancel();
                }
            }
        }
        public override void CancelBatchDownload(object batchToken)
        {
            using (LockBatchDownloadList())
            {
                // Static object.Equals also matches a null batch token without throwing, and
                // cancelling the batch cancels every item in it.
                var batchDownload = batchDownloads.Find(p => Equals(p.Token, batchToken));
                if (batchDownload != null)
                    batchDownload.Cancel();
            }
        }

        public override void StartDownload(IItemDownloader downloader)
        {
            using (mainThreadSync.LockForWrite())
            {
                // The scheduler is running before the item is added, so it picks the item up on a
                // later pass.
                EnsureSchedulerIsStarted();
                using (LockActiveDownloadList(true))
                using (LockActiveDownloadList())
                {
                    // A downloader whose token is already queued is dropped without an error, and
                    // its handlers are not attached.
                    if (IsInDownlaodQueue(downloader)) return;
                    AssignDownloaderHandlers(downloader);
                    activeDownloadList.Add(downloader);
                }
            }
        }

        public override bool IsInDownlaodQueue(object token)
        {
            return GetDownloaderForToken(token) != null;
        }

        public bool IsInDownlaodQueue(IItemDownloader downloader)
        {
            return IsInDownlaodQueue(downloader.Token);
        }

        public override IItemDownloader GetDownloaderForToken(object token)
        {
            using (LockActiveDownloadList())
                return activeDownloadList.FirstOrDefault(p => p.Token.Equals(token));
        }

        public override void StartBatchDownload(object token, IEnumerable<IItemDownloader> items)
        {
            using (mainThreadSync.LockForWrite())
            using (mainThreadSync.LockForRead())
            {
                EnsureSchedulerIsStarted();
                using (LockBatchDownloadList(true))
                {
                    // Each item gets the manager's handlers and the batch's own completion
                    // handler. The manager passes on only non-batch items itself.
                    var batch = new BatchDownload(token);
                    foreach (var item in items)
                    {
                        AssignDownloaderHandlers(item);
                        batch.AddDownloader(item);
                    }
                    batch.OnBatchDownloadCompleted += OnBatchItemDownloadCompleted;
                    batch.OnBatchDownloadProgressChanged += OnBatchItemDownloadProgressChanged;
                    batchDownloads.Add(batch);
                    // The batch's items join the end of the active list, behind whatever is
                    // already queued, and are scheduled like single items.
                    EnqueueBatch(batch);
                }
            }
        }
        #endregion

        #region internal runtime methods
        /// <summary>
        /// A new scheduler thread is started when there is none or when the last one is no longer
        /// alive.
        /// </summary>
        private void EnsureSchedulerIsStarted()
        {
            if (mainThread == null || !mainThread.IsAlive)
            {
                mainThread = new Thread(DownloadsScheduler);
                mainThread.Start();
            }
        }
        private bool ContinueActivity()
        {
            using (LockActiveDownloadList(true))
            {
                // The scheduler stays active while any item is queued, or for up to 11 idle
                // passes. With the 100 ms sleep, it lingers about a second after the queue
                // empties, then the counter resets for the next thread.
                IsActive = activeDownloadList.Count != 0 || (inactiveCycles <= 10);
                if (!IsActive) inactiveCycles = 0;
                return IsActive;
            }
        }
        private void EnqueueBatch(BatchDownload batch)
        {
            using (LockActiveDownloadList(true))
            foreach (var item in batch)
            {
                activeDownloadList.Add(item);
            }

        }
        private void DownloadsScheduler()
        {     
            while (ContinueActivity())
            {
                using (LockActiveDownloadList(true))
                using (LockActiveDownloadList())
                {
                    // Completed items are removed first, so an item that is completed but not
                    // started is not picked as pending below.
                    CleanCompletedDownloads();
                    // With a limit of 10 and 10 started items, nothing new starts this pass. At
                    // most one item starts per pass, so filling 10 slots takes at least 10 passes.
                    if (NewDownloaderCanBeStarted())
                    {
                        var item = GetNextPendingDownloadItemIfAny();
                        if (item != null)
                        {
                            // Starting work resets the idle count, so the thread keeps running.
                            inactiveCycles = 0;
                            item.Start();
                        }
                        else
                        {
                            SetCyclesActivity();
                        }
                    }
                }
                // The sleep is outside the locks, so other threads can queue, cancel or remove
                // items between passes.
                Thread.Sleep(100);
            }
            if (debugMode)
                Console.WriteLine("Main Thread whent to sleep until activated");
        }

        /// <summary>
        /// True when no queued item is still running; All is also true for an empty list.
        /// </summary>
        public override bool WillSleep()
        {
            using (LockActiveDownloadList())
                return (activeDownloadList.All(p => p.IsCompleted) || activeDownloadList.Count == 0);
        }

        #region helpers
        private void CleanCompletedDownloads()
        {
            for (int i = 0; i < activeDownloadList.Count; i++)
            {
                if (activeDownloadList[i].IsCompleted)
                {
                    RemoveDownload(activeDownloadList[i]);
                }
            }
        }

        private void SetCyclesActivity()
        {
            // Only an empty list counts as idle; queued or running items hold the count at zero.
            if (activeDownloadList.Count == 0)
                inactiveCycles++;
            else inactiveCycles = 0;
        }
        private bool NewDownloaderCanBeStarted()
        {
            int startedDownloads = 0;
            foreach (var downloader in activeDownloadList)
            {
                // Counts items flagged IsStarted. Completed ones were already removed earlier in
                // the same pass.
                if (downloader.IsStarted)
                    startedDownloads++;
            }
            return startedDownloads < maxConcurentDownloads;
        }

        private IItemDownloader GetNextPendingDownloadItemIfAny()
        {
            IItemDownloader item = null;
            for (int i = 0; i < activeDownloadList.Count; i++)
            {
                // Takes the first unstarted item in list order, so items start in the order they
                // were queued.
                if (!activeDownloadList[i].IsStarted)
                {
                    item = activeDownloadList[i];
                    break;
                }
            }
            return item;
        }

        private void AssignDownloaderHandlers(IItemDownloader downloader)
        {
            downloader.OnDownloadCompleted += OnClientCompleted;
            downloader.OnDownloadProgressChanged += OnClientProgressChanged;
        }
        #endregion
        #endregion

        #region Events' handlers
        void OnClientProgressChanged(object sender, ItemDownloadProgressChangedEventArgs args)
        {
            // Items flagged as batch parts report progress only through their batch, not as
            // manager progress.
            if (!(sender as IItemDownloader).IsBatchPart)
            {
                RaiseOnDownloadProgressChanged(args);
            }
        }

        void OnClientCompleted(object sender, AsyncCompletedEventArgs args)
        {
            var item = sender as IItemDownloader;
            if(debugMode)
                Console.WriteLine("Finished Download");
            // Batch items signal completion through their BatchDownload instead.
            if (!item.IsBatchPart)
            {
                if (debugMode)
                    Console.WriteLine("Raising Completed Event");
                RaiseOnDownloadCompleted(args);
            }
        }

        void OnBatchItemDownloadProgressChanged(object sender, BatchDownloadProgressChangedEventArgs args)
        {            
            RaiseOnBatchDownloadProgressChanged(args);
        }

        void OnBatchItemDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
            BatchDownload rItem = sender as BatchDownload;
            // The batch's items and the batch are removed before the event is raised, so a handler
            // finds the token gone and can queue it again.
            RemoveBatch(rItem);

            RaiseOnBatchDownloadCompleted(args);
        }
        #endregion 

        #region internal Removal Operatios
        private void RemoveDownload(IItemDownloader d)
        {
            using(LockActiveDownloadList(true))
                activeDownloadList.Remove(d);
        }

        private void RemoveBatch(BatchDownload batch)
        {
            foreach (var d in batch)
                RemoveDownload(d);
            using (LockBatchDownloadList(true))
                batchDownloads.Remove(batch);
        } 
        #endregion

        #region IDispose
        public override void Dispose()
        {
            // Only empties the list. Started items are not cancelled, and the scheduler thread
            // ends once its idle passes run out.
            using (LockActiveDownloadList())
                activeDownloadList.Clear();
        }
        #endregion
    }
}
