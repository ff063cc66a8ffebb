using ValvoLin.Utilities.Concurrency;
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace ValvoLin.Utilities.Network
{
	/// <summary>
	/// Downloads to TempDestination. On success it moves the file to Destination, replacing any
	/// existing file, and marks it as not on cloud.
	/// </summary>
	public class FileWebDownloader : ItemDownloaderBase
	{
        private DownloadItem Item { get; set; }
        private WebClient Client { get; set; }
        private IFileSystemAttributesSetter fsSetter;
        private readonly object startLocker = new object();

        public FileWebDownloader(DownloadItem item, IFileSystemAttributesSetter fsSetter)
        {
            this.Item = item;
            this.Token = item.Token;
            this.fsSetter = fsSetter;
        }

        /// <summary>
        /// Before a client exists there is no callback to come, so completion is raised here as
        /// cancelled. Otherwise it arrives through the WebClient completed handler. Start's task
        /// takes the same lock, so a cancel either comes before it and stops it, or after the
        /// download has begun.
        /// </summary>
        public override void Cancel()
        {
            lock (startLocker)
            {
                IsCanceled = true;
                IsStarted = false;
                if (Client != null)
                    Client.CancelAsync();
                else
                {
                    IsCompleted = true;
                    this.RaiseOnDownloadCompleted(new AsyncCompletedEventArgs(null, true, Token));
                }
            }
        }

        /// <summary>
        /// Flags are set before returning. Directory creation and the download itself run later on
        /// a task; a task cancelled before it begins starts nothing, and one that fails (a bad
        /// directory or address) completes the item with its error.
        /// </summary>
        public override void Start()
        {
            IsCanceled = false;
            IsStarted = true;
            IsCompleted = false;
            Task.Factory.StartNew(() =>
            {
                lock (startLocker)
                {
                    if (IsCanceled) return;
                    var item = Item;
                    EnsureClientIsSet();

                    if (!Directory.Exists(Path.GetDirectoryName(item.TempDestination)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(item.TempDestination));
                    }
                    if (!Directory.Exists(Path.GetDirectoryName(item.Destination)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(item.Destination));
                    }
                    Client.DownloadFileAsync(new Uri(item.Url), item.TempDestination, item.Token);
                }
            }).ContinueWith(t =>
            {
                Error = t.Exception.InnerException;
                IsCompleted = true;
                RaiseOnDownloadCompleted(new AsyncCompletedEventArgs(Error, false, Token));
            }, TaskContinuationOptions.OnlyOnFaulted);
		}

        private void EnsureDirectoryStructureForDownloadItem()
        {
            if (!Directory.Exists(Path.GetDirectoryName(Item.TempDestination)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Item.TempDestination));
            }
            if (!Directory.Exists(Path.GetDirectoryName(Item.Destination)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Item.Destination));
            }
        }
		/// <summary>
		/// Directories are created before the task is returned, so a bad path throws here, not
		/// through the task. The task ends with the completion event, once the file has been
		/// moved to Destination, and fails with that event's error.
		/// </summary>
		public override Task DownloadAsync()
		{			
			IsCanceled = false;
			IsStarted = true;
			IsCompleted = false;
			EnsureClientIsSet();
            EnsureDirectoryStructureForDownloadItem();
            var done = new TaskCompletionSource<object>();
            AsyncCompletedEventHandler onDone = null;
            onDone = (sender, args) =>
            {
                OnDownloadCompleted -= onDone;
                if (args.Error != null) done.TrySetException(args.Error);
                else if (args.Cancelled) done.TrySetCanceled();
                else done.TrySetResult(null);
            };
            OnDownloadCompleted += onDone;
            Client.DownloadFileAsync(new Uri(Item.Url), Item.TempDestination);
            return done.Task;
		}

        /// <summary>
        /// A fresh WebClient is made for each start. Handlers come off the old one so its late
        /// events no longer reach this downloader.
        /// </summary>
        void EnsureClientIsSet()
        {
            if (Client != null)
            {
                Client.DownloadFileCompleted -= OnClientCompleted;
                Client.DownloadProgressChanged -= OnClientDownloadProgressChanged;
            }
            Client = new WebClient();
            Client.DownloadFileCompleted += OnClientCompleted;
            Client.DownloadProgressChanged += OnClientDownloadProgressChanged;
        }

		public override void Dispose()
		{
            if (Client != null) Client.Dispose();
            Client = null;
            Item = null;
		}

        /// <summary>
        /// IsCompleted is set before each completion event, so the scheduler and listeners see the
        /// item as done.
        /// </summary>
        protected virtual async void OnClientCompleted(object sender, AsyncCompletedEventArgs args)
        {
            IsCanceled = args.Cancelled;
            Error = args.Error;

            // On error or cancel, the partial temp file is deleted and no move happens.
            if (Error != null || IsCanceled)
            {
                CleanupIfNotDownlaoded();
                IsCompleted = true;
                RaiseOnDownloadCompleted(args);
            }
            else
            {
                try
                {
                    await Task.Factory.StartNew(() =>
                    {
                        // File.Move throws if the target exists, so the old file is deleted first.
                        if (File.Exists(Item.Destination))
                            File.Delete(Item.Destination);

                        File.Move(Item.TempDestination, Item.Destination);

                        fsSetter.SetAttributes(Item.Destination, new FileAttributes { IsOnCloud = false });
                    });
                    IsCompleted = true;
                    RaiseOnDownloadCompleted(args);
                }
                catch (Exception exc)
                {
                    IsCompleted = true;
                    RaiseOnDownloadCompleted(new AsyncCompletedEventArgs(exc, false, args.UserState));
                };
            }
        }



        protected virtual void OnClientDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs args)
        {
            RaiseOnDownloadProgressChanged(new ItemDownloadProgressChangedEventArgs(args.UserState, args.ProgressPercentage));
        }

        /// <summary>
        /// The client is disposed but left assigned.
        /// </summary>
        protected void CleanupIfNotDownlaoded()
        {
            if (Client != null) Client.Dispose();
            if (Item != null && File.Exists(Item.TempDestination))
            {
                File.Delete(Item.TempDestination);
            }
        }
    }
}
