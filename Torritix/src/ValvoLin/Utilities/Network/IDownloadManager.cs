/*
 * Abstract base for download managers. It declares the queueing, cancelling and lookup operations
 * and owns the four manager events. Subclasses report results through the public Raise methods.
 * Each of these invokes its event with the manager as sender and does nothing when no handler is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValvoLin.Utilities.Network
{
	public abstract class IDownloadManager : IDisposable
	{
		public abstract bool WillSleep();
        public abstract void StartDownload(IItemDownloader item);
		public abstract void StartBatchDownload(object token, IEnumerable<IItemDownloader> items);
		public abstract void CancelDownload(object itemToken);
		public abstract void CancelBatchDownload(object batchToken);
        public abstract bool IsInDownlaodQueue(object token);
        public abstract IItemDownloader GetDownloaderForToken(object token);
		public abstract void Dispose();

		public event AsyncCompletedEventHandler OnDownloadCompleted;
		public event EventHandler<ItemDownloadProgressChangedEventArgs> OnDownloadProgressChanged;
		public event EventHandler<BatchDownloadProgressChangedEventArgs> OnBatchDownloadProgressChanged;
		public event AsyncCompletedEventHandler OnBatchDownloadCompleted;


		public void RaiseOnDownloadCompleted(AsyncCompletedEventArgs args)
		{
			if (OnDownloadCompleted != null)
				OnDownloadCompleted(this, args);
		}

		public void RaiseOnDownloadProgressChanged(ItemDownloadProgressChangedEventArgs args)
		{
			if (OnDownloadProgressChanged != null)
				OnDownloadProgressChanged(this, args);
		}

		public void RaiseOnBatchDownloadProgressChanged(BatchDownloadProgressChangedEventArgs args)
		{
			if (OnBatchDownloadProgressChanged != null)
				OnBatchDownloadProgressChanged(this, args);
		}

		public void RaiseOnBatchDownloadCompleted(AsyncCompletedEventArgs args)
		{
			if (OnBatchDownloadCompleted != null)
				OnBatchDownloadCompleted(this, args);
		}
	}
}
