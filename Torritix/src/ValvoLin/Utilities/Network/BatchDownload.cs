/*
 * Groups item downloaders under one batch token and turns their separate completions into batch
 * progress and a single batch completion. Items must be added with AddDownloader, so that the
 * completion handler is attached and the item is given the batch token. Each item completion adds
 * to FinishedCount, collects any error into one summary and raises progress. When the count
 * reaches the number of items, the completion event fires and carries the summary if any item
 * failed.
 */
using ValvoLin.Utilities.Concurrency;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValvoLin.Utilities.Network
{
	public class BatchDownload : List<IItemDownloader>
	{
		private ReaderWriterObjectLocker progressLocker = new ReaderWriterObjectLocker();
        private ReaderWriterObjectLocker StateSync = new ReaderWriterObjectLocker();
        /// <summary>
        /// Collects every item error. It becomes the batch completion's Error only when it holds at
        /// least one.
        /// </summary>
        private DownloadExceptionSummary exceptionSummary = new DownloadExceptionSummary("Download Error!");

		public object Token { get; private set; }
		public double PercentFinished { get; protected set; }
		public bool IsFinished { get; private set; }
        public bool IsStarted { get; private set; }
        public bool IsCanceled { get; private set; }
        public int FinishedCount { get; set; }
        public bool StopOnError { get; set; }
        public event AsyncCompletedEventHandler OnBatchDownloadCompleted;
		public event EventHandler<BatchDownloadProgressChangedEventArgs> OnBatchDownloadProgressChanged;

		public BatchDownload(object token)
		{
			Token = token;
		}


		public void AddDownloader(IItemDownloader item)
		{
			item.OnDownloadCompleted += OnItemDownloadCompleted;
			item.SetForBatch(Token);
			Add(item);
		}

		public void Cancel()
		{
			foreach (var item in this)
			{
				item.Cancel();
			}
		}

		private void OnItemDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
            using(StateSync.LockForRead())
            {
                bool finished;

                using(progressLocker.LockForWrite())
			    using (progressLocker.LockForRead())
			    {
                    if (args.Error != null)
                        exceptionSummary.AddException(args.Error);

				    FinishedCount++;
				    // The batch is finished once completions equal the list size. With 4 items,
				    // the third completion gives 75 percent and the fourth sets 100.
				    IsFinished = (FinishedCount == Count);
				    finished = IsFinished;

				    if (IsFinished) { PercentFinished = 100f; }
				    else { PercentFinished = (double)FinishedCount / (double)Count * 100; }
			    }

                if (OnBatchDownloadProgressChanged != null)
                    OnBatchDownloadProgressChanged(this, new BatchDownloadProgressChangedEventArgs(args.UserState, Token, (int)PercentFinished));

                if (finished && OnBatchDownloadCompleted != null)                    
                    OnBatchDownloadCompleted(this, new AsyncCompletedEventArgs(exceptionSummary.HasErrors ? exceptionSummary : null, args.Cancelled, Token));
            }
		}
	}
}
