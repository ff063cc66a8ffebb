/*
 * Builds CDN download requests for an issue's document, cover, page thumbnails, preview images and
 * videos, starts them on download managers, and turns the managers' completion and progress
 * callbacks back into typed events. Each request is a DownloadItem whose IssueCDNToken records the
 * issue, item type, index and destination, and the handlers switch on that token's ItemType to
 * pick the event to raise. Document, thumbnail and full-issue work goes through the injected
 * manager, while covers and previews go through a separate downloader created in the constructor.
 * Registered IIssueCDNListener objects also receive cover and full-issue notifications. The
 * full-issue path turns the device idle timer off when it starts and back on when the manager
 * reports it will sleep.
 */
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Network;
using ValvoLin.Utilities.Services;
using System.IO;
using System;
using System.ComponentModel;
using ValvoLin.Utilities;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Services.Utils;
using System.Linq;
using Torritix.MineLia.Mobile.Domain.Annotations;
using Torritix.MineLia.Mobile.Localization;
using System.Net;


namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// While isCached is true, an item whose file is already stored is not downloaded; the matching
	/// finished event is raised at once on the caller's thread with a null error, not cancelled,
	/// and the item's token as user state.
	/// </summary>
	public class ContentDeliveryService : ServiceBase, IContentDeliveryService
    {
		/// <summary>
		/// Default CDN base, used when the issue's settings give a null CdnUrl.
		/// </summary>
		private string cdnUrl;
		/// <summary>
		/// Default base for text-view HTML pages, read from configuration and used when the issue's
		/// settings give a null TextViewCdnUrl.
		/// </summary>
		private string textViewCdnUrl;
        private IServiceFactory factory;
		private IStorageService storage;
		/// <summary>
		/// Set true in the constructor and not changed anywhere in this class, so every cache check
		/// shown here is active.
		/// </summary>
		private bool isCached;
		/// <summary>
		/// Listeners are notified in registration order. SetIssueCDNListener keeps one entry per
		/// listener.
		/// </summary>
		private List<IIssueCDNListener> issueCDNlisteners = new List<IIssueCDNListener>();

		/// <summary>
		/// Static and reassigned by every constructor, so all instances share the manager passed in
		/// last, and each constructor adds its own handlers to it.
		/// </summary>
		private static IDownloadManager manager;
		/// <summary>
		/// Static and recreated by every constructor. Cover and preview downloads are started here,
		/// and its only subscribed callback is completion, so no progress is reported for them.
		/// </summary>
		private static IDownloadManager coverDownloader;
		private IReachabilityService reachabilityManager;

		/// <summary>
		/// Suffixes appended directly after ContentFolderName in URLs. The thumb and html formats
		/// are passed to string.Format with the page number as argument {0}.
		/// </summary>
		private string coverFormat;
		private string pdfFormat;
		private string thumbFormat;
		private string htmlFormat;


		/// <summary>
		/// Reads resource formats and the text-view base from the global configuration through
		/// FactoryFacade, not from the injected factory, and subscribes the handlers that route
		/// every manager callback back through this instance.
		/// </summary>
		public ContentDeliveryService (
            IServiceFactory factory,
			string cdnUrl, IStorageService storage, 
			IAppSettings applicationSettings, 
			IReachabilityService reachabilityManager, IDownloadManager man)
		{
            this.factory = factory;
			this.cdnUrl = cdnUrl;
			this.storage = storage;
			isCached = true;
			this.reachabilityManager = reachabilityManager;
          

            TorritixConfiguration configuration =  FactoryFacade.Factory.Configuration.GetConfig();

            coverFormat = configuration.ResourceFormats.CoverFormat;
            pdfFormat = configuration.ResourceFormats.PDFFormat;
            thumbFormat = configuration.ResourceFormats.ThumbFormat;
            htmlFormat = configuration.ResourceFormats.HtmlFormat;
            textViewCdnUrl = configuration.TextViewCDNUrl;

			manager =  man;
            coverDownloader = new DownloadManagerMultiThread(1, false);
            coverDownloader.OnDownloadCompleted += OnCoverDownloadCompleted;
			// Single and batch completions both go to OnDownloadCompleted, which tells them apart
			// by token type, because a batch token carries PageThumbsForIssue.
			manager.OnDownloadCompleted += OnDownloadCompleted;
			manager.OnDownloadProgressChanged += OnDownloadProgressChanged;
			manager.OnBatchDownloadCompleted += OnDownloadCompleted;
			manager.OnBatchDownloadProgressChanged += OnBatchDownloadProgressChanged;
			
		}

        #region Events

        /// <summary>
        /// Backing delegates for the two events below, whose accessors keep each handler subscribed
        /// at most once.
        /// </summary>
        event AsyncCompletedEventHandler downloadIssueCoverFinished;
        event AsyncCompletedEventHandler downloadPreviewItemFinished;


        public event AsyncCompletedEventHandler DownloadIssueCoverFinished
        {
            add
            {
                // Removing first means a handler added twice is still invoked once. Removing a
                // handler that is not present does nothing.
                downloadIssueCoverFinished -= value;
                downloadIssueCoverFinished += value;
            }
            remove
            {
                downloadIssueCoverFinished -= value;
            }
        }

        public event AsyncCompletedEventHandler DownloadPreviewItemFinished
        {
            add
            {
                downloadPreviewItemFinished -= value;
                downloadPreviewItemFinished += value;
            }
            remove { downloadPreviewItemFinished -= value; }
        }

        /// <summary>
        /// Adds the listener only when it is not already in the list, so repeated registration does
        /// not double notifications. Any exception is logged, not rethrown.
        /// </summary>
        public void SetIssueCDNListener(IIssueCDNListener listener)
        {
            try
            {
                if (!issueCDNlisteners.Contains(listener) || issueCDNlisteners.Count == 0)
                {
                    issueCDNlisteners.Add(listener);
                }
            }
            catch (Exception ex)
            {
                FactoryFacade.Factory.Loger.LogException("SET_ISSUE_LISTENER", ex);
            }
        }

        /// <summary>
        /// Removes the listener if present. Errors are logged under the same tag that
        /// SetIssueCDNListener uses.
        /// </summary>
        public void RemoveIssueCDNListener(IIssueCDNListener listener)
        {
            try
            {
                if (issueCDNlisteners.Contains(listener))
                {
                    issueCDNlisteners.Remove(listener);
                }
            }
            catch (Exception ex)
            {
                FactoryFacade.Factory.Loger.LogException("SET_ISSUE_LISTENER", ex);
            }
        }

        //Usually in Viewmodels that Dispose is called - we won't like to leave any instance of listeners
        public void CleanListeners()
        {
            // Drops every registered listener at once, including those registered by other callers
            // of this instance.
            issueCDNlisteners.Clear();
        }

        /// <summary>
        /// Lets callers check how many listeners are still registered, for example after
        /// CleanListeners.
        /// </summary>
        public int GetIssueCDNListenersCount()
        {
            return issueCDNlisteners.Count;
        }
        

		public event AsyncCompletedEventHandler DownloadIssueThumbnailFinished;

		public event AsyncCompletedEventHandler DownloadIssueDocumentFinished;

		public event AsyncCompletedEventHandler DownloadAllIssueThumbnailsFinished;

		public event AsyncCompletedEventHandler DownloadFullIssueFinished;

		public event EventHandler<ItemDownloadProgressChangedEventArgs> DownloadIssueDocumentProgressChanged;

		public event EventHandler<ItemDownloadProgressChangedEventArgs> DownloadIssueThumbnailsProgressChanged;

		public event EventHandler<ItemDownloadProgressChangedEventArgs> DownloadFullIssueProgressChanged;

        #endregion

        #region Downloading Methods
		/// <summary>
		/// Returns as soon as the downloader is queued on manager. Completion arrives later as
		/// DownloadIssueDocumentFinished through OnDownloadCompleted, and progress through
		/// OnDownloadProgressChanged. The item is built before the cache check because its Token is
		/// what the cached-path event carries.
		/// </summary>
		public void DownloadIssueDocumentAsync(Issue issue)
		{

			//Check the destination directory
			storage.EnsureIssueStorageIsSet(issue);
		
			DownloadItem downloadItem = CreateIssueDocumentDownloadItem(issue);

			if (isCached && storage.IsIssueDocumentDownloaded(issue))
			{
				if (DownloadIssueDocumentFinished != null)
					DownloadIssueDocumentFinished(this, new AsyncCompletedEventArgs(null, false, downloadItem.Token));
				return;
			}

			// When the network reports NotReachable, the exception is thrown inside a separately
			// started task rather than on this call, so this method still goes on to start the
			// download.
			EnsureDownloadForDocummentsCanOccure();

			IItemDownloader downloader = CreateDownloader(downloadItem);
            manager.StartDownload(downloader);
		}

		/// <summary>
		/// Uncached covers are queued on coverDownloader, so their completion comes through
		/// OnCoverDownloadCompleted. No network check is made on this path.
		/// </summary>
		public void DownloadIssueCoverAsync(Issue issue)
		{
			//Check the destination directory
			storage.EnsureIssueStorageIsSet(issue);

			DownloadItem downloadItem = CreateIssueCoverDownloadItem(issue);

			if (isCached && storage.IsIssueCoverDownloaded(issue))
			{
                if (downloadIssueCoverFinished != null)
					downloadIssueCoverFinished(this, new AsyncCompletedEventArgs(null, false, downloadItem.Token));

                // On the cached path, listeners get the same notification as event subscribers,
                // each with its own args instance.
                foreach (var listener in issueCDNlisteners)
                {
                    listener.OnIssueCoverDownloadFinished(this, new AsyncCompletedEventArgs(null, false, downloadItem.Token));
                }

				return;
			}

            IItemDownloader downloader = CreateDownloader(downloadItem);


            coverDownloader.StartDownload(downloader);
		}

        /// <summary>
        /// The download is awaited directly instead of being queued on coverDownloader, so
        /// OnCoverDownloadCompleted never runs for it. Events and listeners fire only on the cached
        /// path.
        /// </summary>
        public async Task DownloadIssueCoverTaskAsync(Issue issue)
        {
            //Check the destination directory
            storage.EnsureIssueStorageIsSet(issue);

            DownloadItem downloadItem = CreateIssueCoverDownloadItem(issue);

            if (isCached && storage.IsIssueCoverDownloaded(issue))
            {
                if (downloadIssueCoverFinished != null)
                    downloadIssueCoverFinished(this, new AsyncCompletedEventArgs(null, false, downloadItem.Token));

                foreach (var listener in issueCDNlisteners)
                {
                    listener.OnIssueCoverDownloadFinished(this, new AsyncCompletedEventArgs(null, false, downloadItem.Token));
                }

                return;
            }

            IItemDownloader downloader = CreateDownloader(downloadItem);


            await downloader.DownloadAsync();
        }
           

        /// <summary>
        /// No cache check and no storage setup here. The PreviewImage token routes completion to
        /// DownloadPreviewItemFinished through OnCoverDownloadCompleted.
        /// </summary>
        public void DownloadPreviewImage(Issue issue, int pageNumber)
        {
            DownloadItem downloadItem = CreatePreviewDownloadItem(issue, pageNumber);
            IItemDownloader downloader = CreateDownloader(downloadItem);
            coverDownloader.StartDownload(downloader);
        }

        
        /// <summary>
        /// Awaited directly, so no completion event or listener call is raised.
        /// </summary>
        public async Task DownloadPreviewImageTaskAsync(Issue issue, int page)
        {
            DownloadItem item = CreatePreviewDownloadItem(issue, page);
            IItemDownloader downloader = CreateDownloader(item);
            await downloader.DownloadAsync();
        }

        /// <summary>
        /// Returns the downloader unstarted; the caller decides when and where to run it.
        /// </summary>
        public IItemDownloader GetIssuePreviewImageDownloader(Issue issue, int page)
        {
            DownloadItem downloadItem = CreatePreviewDownloadItem(issue, page);
            return CreateDownloader(downloadItem);
        }


        /// <summary>
        /// Creates the issue cover downloader, but do not start download
        /// </summary>
        /// <returns>The issue cover downloader.</returns>
        /// <param name="issue">Issue.</param>
        public IItemDownloader GetIssueCoverDownloader(Issue issue)
        {
            // Unlike DownloadIssueCoverAsync, this does not call EnsureIssueStorageIsSet first.
            DownloadItem downloadItem = CreateIssueCoverDownloadItem(issue);
            return CreateDownloader(downloadItem);
        }

        /// <summary>
        /// Creates the issue thumbnail downloader, but do not start download
        /// </summary>
        /// <returns>The issue thumbnail downloader.</returns>
        /// <param name="issue">Issue.</param>
        /// <param name="page">Page.</param>
        public IItemDownloader GetIssueThumbnailDownloader(Issue issue, int page)
        {
            DownloadItem downloadItem = CreateIssueThumbnailDownloadItem(issue, page);
            return CreateDownloader(downloadItem);
        }

        


		/// <summary>
		/// The cache check runs before storage setup, so a stored thumbnail returns without
		/// touching the issue directory. The token is built separately so the cached event carries
		/// the same fields a real download's token would.
		/// </summary>
		public void DownloadIssueThumbnailAsync(Issue issue, int page)
		{
			//Check the destination directory
			string downloadLocation = storage.GetIssueItemPath(issue, IssueFileItemTypes.PageThumb, page);
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.PageThumb, page, downloadLocation);
			if (isCached && storage.IsIssueThumbnailDownloaded(issue, page))
			{
				if (DownloadIssueThumbnailFinished != null)
					DownloadIssueThumbnailFinished(this, new AsyncCompletedEventArgs(null, false, token));
				return;
			}

		
			//Check the destination directory
			storage.EnsureIssueStorageIsSet(issue);

			// The URL comes from GetThumbnailImageUrl, which uses the issue's ThumbsFormat when it
			// is set and the configured format otherwise.
			DownloadItem downloadItem = CreateIssueThumbnailDownloadItem(issue, page);

			IItemDownloader downloader = CreateDownloader(downloadItem);
            manager.StartDownload(downloader);
		}

		/// <summary>
		/// Queues every page as one batch, with no per-page cache check.
		/// </summary>
		public void DownloadAllIssueThumbnailsAsync(Issue issue)
		{
			storage.EnsureIssueStorageIsSet(issue);

			List<DownloadItem> thumbnailDownloadItems = CreateIssueThumnailDownloadList(issue);

			List<IItemDownloader> downloaders = new List<IItemDownloader>();

			foreach (DownloadItem downloadItem in thumbnailDownloadItems)
			{
				downloaders.Add(CreateDownloader(downloadItem));
			}

			// Index -1 and type PageThumbsForIssue identify the whole batch. That type routes
			// batch progress to DownloadIssueThumbnailsProgressChanged and completion to
			// DownloadAllIssueThumbnailsFinished.
			var token = new IssueCDNToken()
			{
				Index = -1,
				Issue = issue,
				ItemType = IssueFileItemTypes.PageThumbsForIssue,
				ResultPath = null
			};

            manager.StartBatchDownload(token, downloaders);


		}

		private List<DownloadItem> CreateIssueThumnailDownloadList(Issue issue)
		{
			List<DownloadItem> thumbnailDownloadItems = new List<DownloadItem>();
			// Pages are 1-based and include PageCount. For example, PageCount 3 yields items for
			// pages 1, 2 and 3, and PageCount 0 yields an empty list.
			for (int i = 1; i <= issue.PageCount; i++)
			{
				DownloadItem thumbnailDownloadItem = CreatePageThumbnailDownloadItem(issue, i);
				thumbnailDownloadItems.Add(thumbnailDownloadItem);
			}
			return thumbnailDownloadItems;
		}

        /// <summary>
        /// The idle timer is disabled before any work starts. Items are then built on a background
        /// task and queued as one FullIssueDownloader, so progress and completion arrive under a
        /// single FullIssueDirectory token.
        /// </summary>
        public void DownloadFullIssueAsync
        (Issue issue, bool includeMediaFiles = true)
		{
            DisableAppIdleState();
                
            // Storage is prepared through FactoryFacade's storage, while the items below use the
            // injected storage.
            FactoryFacade.Factory.Storage.EnsureIssueStorageIsSet(issue);

            Task.Factory.StartNew(() =>
            {
                List<DownloadItem> thumbnailDownloadItems = CreateIssueThumnailDownloadList(issue);

                DownloadItem downloadItem = CreateIssueDocumentDownloadItem(issue);

                var mediaDownloadItems = new List<DownloadItem>();

                // CancelFullIssueDownload, IsFullIssueDownloading and GetDownloaderForFullIssue
                // each build a token with this type for the same issue to find this download in
                // manager.
                IssueCDNToken token = new IssueCDNToken()
                {
                    Index = -1,
                    Issue = issue,
                    ItemType = IssueFileItemTypes.FullIssueDirectory,
                    ResultPath = storage.GetIssueDirectory(issue)
                };

                // When includeMediaFiles is false, the composite gets an empty video list.
                if (includeMediaFiles)
                {
                    mediaDownloadItems = CreateIssueVideoDownloadList(issue);
                }


                //Composit Issue Document Downloader
                FullIssueDownloader compositeDocument
                = new FullIssueDownloader(token, downloadItem, thumbnailDownloadItems,
                        mediaDownloadItems, factory.Storage.FSAttributeSetter);

                //Start the download (issue file)

                manager.StartDownload(compositeDocument);

            }).ContinueWith((Task r) =>
            {
                // If building or queuing throws, the idle state is restored here. On success it is
                // restored in OnDownloadCompleted once the full issue finishes.
                if (r.IsFaulted)
                {
                    EnsureDeviceIdleState();
                }
            });
		}


		/// <summary>
		/// Builds a DownloadItem with the same destination, token and temp-file scheme as the
		/// document item, but with the configured pdfFormat rather than any per-issue PDFDocFormat,
		/// and asks manager to cancel it.
		/// </summary>
		public void CancelIssueDocumentDownload(Issue issue)
		{
			string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.Document, -1);
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.Document, -1, destination);

			DownloadItem downloadItem = new DownloadItem()
			{
				Url = GetIssueCdnUrl(issue) + "/" + issue.ContentFolderName + pdfFormat,
                Destination = destination,
                Token = token,
                TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".jpg")
			};

			manager.CancelDownload(downloadItem);
		}


		/// <summary>
		/// Cancels by a FullIssueDirectory token for the issue, then restores the idle timer if
		/// manager reports it will sleep.
		/// </summary>
		public void CancelFullIssueDownload(Issue issue)
		{
			IssueCDNToken token = new IssueCDNToken()
			{
				Index = -1,
				Issue = issue,
				ItemType = IssueFileItemTypes.FullIssueDirectory,
				ResultPath = storage.GetIssueDirectory(issue)
			};

			manager.CancelDownload(token);

			EnsureDeviceIdleState();
		}

		/// <summary>
		/// Reads the current idle-timer state first and turns the timer off only when it is not
		/// already disabled. Both steps complete asynchronously, after this method returns.
		/// </summary>
		public void DisableAppIdleState()
		{
			factory.Device.IsIdleTimerDisabledAsync().ContinueOnCurrentThread((isDisabled) => {
							
				if (!isDisabled.Result)
				{
					factory.Device.SetIdleTimerDisabledState(true).ContinueWith((r) => {
                        
						Console.WriteLine("App Idle: OFF");
					});
				}
			});
		}


		/// <summary>
		/// Turns the idle timer back on only when manager.WillSleep() is true, so it stays disabled
		/// while manager reports otherwise.
		/// </summary>
		public void EnsureDeviceIdleState()
		{
			if (manager.WillSleep())
			{
				factory.Device.IsIdleTimerDisabledAsync().ContinueOnCurrentThread((isDisabled) =>
				{

					if (isDisabled.Result)
					{
						//Enable App Idle State
						factory.Device.SetIdleTimerDisabledState(false).ContinueWith((r) =>
						{
							Console.WriteLine("App Idle:ON");
						});
					}
				});
			}
		}

		private void EnsureDownloadForDocummentsCanOccure()
		{
            NetworkStatus networkStatus = this.reachabilityManager.GetNetworkStatus();			
            EnsureNetworkIsReachable(networkStatus);
		}

        /// <summary>
        /// A null argument makes the method query reachability itself.
        /// EnsureDownloadForDocummentsCanOccure always passes a status.
        /// </summary>
        private void EnsureNetworkIsReachable(NetworkStatus? networkStatus = null)
		{
			if(networkStatus == null)
				networkStatus = reachabilityManager.GetNetworkStatus();

            if (networkStatus == NetworkStatus.NotReachable)
			{
				Task.Factory.StartNew(() =>
					{
						throw new ContentDeliveryServiceException("Network is not reachable!");
					});
			}
		}

		/// <summary>
		/// Only Document and FullIssueDirectory progress is forwarded; other item types are
		/// ignored. Full-issue progress goes both to the event and to listeners.
		/// </summary>
		private void OnDownloadProgressChanged(object sender, ItemDownloadProgressChangedEventArgs args)
		{
			IssueCDNToken token = args.UserState as IssueCDNToken;
			switch (token.ItemType)
			{
				case IssueFileItemTypes.Document:
					if (DownloadIssueDocumentProgressChanged != null)
						DownloadIssueDocumentProgressChanged(this, args);
					return;
				case IssueFileItemTypes.FullIssueDirectory:
					{
						if (DownloadFullIssueProgressChanged != null)
							DownloadFullIssueProgressChanged(this, args);

                        // Listener exceptions are logged, but the first one ends the loop, so
                        // later listeners miss that update.
                        try
                        {
                            foreach (var listener in issueCDNlisteners)
                            {
                                listener.OnFullIssueDownloadProgressChanged(this, args);
                            }
                        }
                        catch (Exception ex)
                        {
                            FactoryFacade.Factory.Loger.LogException("CDN_ON_DOWNLOAD_PROGRESS_CHANGED", ex);
                        }
                        return;
					}
			}
		}


        /// <summary>
        /// Handles coverDownloader completions. PreviewImage tokens raise the preview event; every
        /// other type is treated as a cover and also notifies listeners.
        /// </summary>
        private void OnCoverDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
            IssueCDNToken token = args.UserState as IssueCDNToken;
            if(token.ItemType == IssueFileItemTypes.PreviewImage)
            {
                if (downloadPreviewItemFinished != null)
                    downloadPreviewItemFinished(this, args);
            }
            else
            {
                if (downloadIssueCoverFinished != null)
                    downloadIssueCoverFinished(this, args);

                try
                {
                    foreach (var listener in issueCDNlisteners)
                    {
                        listener.OnIssueCoverDownloadFinished(this, args);
                    }
                }
                catch (Exception ex)
                {
                    FactoryFacade.Factory.Loger.LogException("CDN_ON_DOWNLOAD_COMPLETED_LISTENERS", ex);
                }
            }
        }

        /// <summary>
        /// Routes manager completions by token type. PageThumbsForIssue arrives from batch
        /// completion and FullIssueDirectory from the composite downloader; other types are
        /// ignored.
        /// </summary>
        private void OnDownloadCompleted(object sender, AsyncCompletedEventArgs args)
        {
			IssueCDNToken token = args.UserState as IssueCDNToken;
			switch (token.ItemType)
			{
				case IssueFileItemTypes.Document:
					if (DownloadIssueDocumentFinished != null)
						DownloadIssueDocumentFinished(this, args);
					return;
				case IssueFileItemTypes.PageThumb:
					if (DownloadIssueThumbnailFinished != null)
						DownloadIssueThumbnailFinished(this, args);
					return;
				case IssueFileItemTypes.FullIssueDirectory:
					{
						// The idle timer is restored before subscribers and listeners run, so a
						// throwing handler cannot leave it disabled.
						EnsureDeviceIdleState();
						if (DownloadFullIssueFinished != null)
							DownloadFullIssueFinished(this, args);

                        try
                        {
                            foreach (var listener in issueCDNlisteners)
                            {
                                listener.OnFullIssueDownloadFinished(this, args);
                            }
                        }
                        catch (Exception ex)
                        {
                            FactoryFacade.Factory.Loger.LogException("CDN_ON_DOWNLOAD_COMPLETED_LISTENERS", ex);
                        }
                        return;
					}
				case IssueFileItemTypes.PageThumbsForIssue:
					if (DownloadAllIssueThumbnailsFinished != null)
						DownloadAllIssueThumbnailsFinished(this, args);
					return;

			}

		}

        #region CoverRefresh
        /// <summary>
        /// Returns true when the cover file was written and false when the server replies 304 or
        /// another status besides 200. The existing-file path uses the synchronous GetResponse, so
        /// it blocks until the reply arrives; only the new-cover path awaits.
        /// </summary>
        public async Task<bool> RefreshTitleCoverIfNeeded(Publication pub)
        {
            string coverPath = storage.GetTitleCoverImagePath(pub);
            if (File.Exists(coverPath))
            {
                //Get file creation time
                DateTime coverCreationTime = System.IO.File.GetCreationTimeUtc(coverPath);
                // The request carries a header named "LastModified" whose value is the local
                // file's UTC creation time in .NET ticks (100-nanosecond units), written as a
                // decimal string.
                WebRequest request = WebRequest.Create(pub.CoverImageUrl);
                request.Headers.Add("LastModified", coverCreationTime.Ticks.ToString());
                request.Method = Method.GET.ToString();

                // GetResponse throws WebException for status codes that are not success ones; a
                // 304 reply is taken from that exception and returns false below.
                HttpWebResponse webResponse;
                try
                {
                    webResponse = request.GetResponse() as HttpWebResponse;
                }
                catch (WebException ex)
                {
                    webResponse = ex.Response as HttpWebResponse;
                    if (webResponse == null || webResponse.StatusCode != HttpStatusCode.NotModified)
                        throw;
                }
                using (HttpWebResponse response = webResponse)
                {
                    if (response.StatusCode == HttpStatusCode.NotModified)
                    {
                        return false;
                    }
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        //Yeap cover is modified, we need to save new cover, we are rewriting previous 
                        var fs = new FileStream(coverPath, FileMode.Create);
                        // The stream was opened with FileMode.Create, so the old cover is
                        // truncated and fully replaced by the response body.
                        response.GetResponseStream().CopyTo(fs);
                        fs.Close();
                        return true;
                    }
                    // A success code other than 200, such as 206, returns false without writing
                    // the file.
                    return false;
                }
                
            }
            else
            {
                //New cover
                System.Net.WebClient client = new WebClient();
                // With no local file, WebClient writes straight to coverPath, and the method
                // returns true once that finishes.
                Uri coverUri = new Uri(pub.CoverImageUrl);
                await client.DownloadFileTaskAsync(coverUri, coverPath);
                return true;
            }
        }
        #endregion

		#endregion



		/// <summary>
		/// Batch progress is rewrapped as item-level args carrying the batch token. Full-issue
		/// progress can arrive both here and through OnDownloadProgressChanged, but only the latter
		/// notifies listeners.
		/// </summary>
		private void OnBatchDownloadProgressChanged(object sender, BatchDownloadProgressChangedEventArgs args)
		{
			IssueCDNToken token = args.BatchToken as IssueCDNToken;
			if (token.ItemType == IssueFileItemTypes.PageThumbsForIssue)
			{
				if (DownloadIssueThumbnailsProgressChanged != null)
					DownloadIssueThumbnailsProgressChanged(this, new ItemDownloadProgressChangedEventArgs(token, args.ProgressPercentage));
			}
			else if(token.ItemType == IssueFileItemTypes.FullIssueDirectory)
			{
				if (DownloadFullIssueProgressChanged != null)
					DownloadFullIssueProgressChanged(this, new ItemDownloadProgressChangedEventArgs(token, args.ProgressPercentage));
			}
		}

		#region DownloadMethods



        /// <summary>
        /// Virtual, so a subclass can supply another downloader type. Every item built here goes
        /// through this one method.
        /// </summary>
        public virtual IItemDownloader CreateDownloader(DownloadItem di)
        {
            return new FileWebDownloader(di, factory.Storage.FSAttributeSetter);
        }


        /// <summary>
        /// Looks up the queue with a fresh FullIssueDirectory token for the issue, matching the
        /// token DownloadFullIssueAsync queues.
        /// </summary>
        public bool IsFullIssueDownloading(Issue issue)
        {
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.FullIssueDirectory);
			return manager.IsInDownlaodQueue(token);
        }

        public IItemDownloader GetDownloaderForFullIssue(Issue issue)
        {
            IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.FullIssueDirectory);
            return manager.GetDownloaderForToken(token);
        }

		/// <summary>
		/// A non-empty per-issue PDFDocFormat overrides the configured one. The URL is base + "/" +
		/// ContentFolderName + format, so with base B, folder F and format X it becomes B/FX; the
		/// format must carry any separator it needs.
		/// </summary>
		public DownloadItem CreateIssueDocumentDownloadItem(Issue issue)
		{
			string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.Document, -1);
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.Document, -1, destination);

            string pdfFormat = this.pdfFormat;

            //Check for specific pdfFormat
            IssueSettings issueSettings = issue.GetSettings();
            if (issueSettings != null && !String.IsNullOrEmpty(issueSettings.PDFDocFormat))
            {
                pdfFormat = issueSettings.PDFDocFormat;
            }

			return new DownloadItem()
			{
				Url = GetIssueCdnUrl(issue) + "/" + issue.ContentFolderName + pdfFormat,
                Destination = destination,
				Token = token,
                TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".pdf")
			};
		}

		/// <summary>
		/// Uses the preview format from the issue's settings, through GetPreviewImageUrl, and gives
		/// each call a new temp file name.
		/// </summary>
		private DownloadItem CreatePreviewDownloadItem(Issue issue, int pageNumber)
		{
			
			var downloadItem = new DownloadItem();

			string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.PreviewImage, pageNumber);
			
			downloadItem.Url = GetPreviewImageUrl(issue, pageNumber);
            downloadItem.TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".jpg");
			downloadItem.Destination = destination;

			downloadItem.Token = new IssueCDNToken(issue, IssueFileItemTypes.PreviewImage, pageNumber, destination);

			return downloadItem;
		}


        /// <summary>
        /// Covers use index -1. The URL comes from GetCoverImageUrl, which always uses the
        /// configured coverFormat.
        /// </summary>
        private DownloadItem CreateIssueCoverDownloadItem(Issue issue)
        {
			string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.CoverImage, -1);
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.CoverImage, -1, destination);

			return new DownloadItem()
	        {
				Url = GetCoverImageUrl(issue),
				Destination = destination,
	            Token = token,
                TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".jpg")
	        };
        }

        /// <summary>
        /// Builds the same destination and token as CreateIssueThumbnailDownloadItem. For example,
        /// with a format containing {0} and page 5, string.Format puts 5 in place of {0}.
        /// </summary>
        private DownloadItem CreatePageThumbnailDownloadItem(Issue issue, int page)
		{
            string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.PageThumb, page);
            IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.PageThumb, page, destination);

            string thumbsFormat = string.Format(thumbFormat, page);

            //Check for specific thumbsFormat
            IssueSettings issueSettings = issue.GetSettings();
            if (issueSettings != null && !String.IsNullOrEmpty(issueSettings.ThumbsFormat))
            {
                thumbsFormat = string.Format(issue.Settings.ThumbsFormat, page);
            }
            return new DownloadItem()
			{
                Url = GetIssueCdnUrl(issue) + "/" + issue.ContentFolderName + thumbsFormat,
                Destination = destination,
                Token = token,
                TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".jpg")
			};
		}

		private List<DownloadItem> CreateIssueVideoDownloadList(Issue issue)
		{
			// Distinct uses the annotation's equality, and each index is taken in
			// issue.VideoAnnotations, which CreateVideoDownloadItem reads by that index.
			List<Torritix.MineLia.Mobile.Domain.Annotations.VideoAnnotation> distictVideos = issue.VideoAnnotations.Distinct().ToList();

			// IndexOf returns the first position equal to p. For annotations [A, B, A2] where A2
			// equals A, Distinct gives [A, B] and the items use indices 0 and 1.
			return distictVideos.ConvertAll(
				new Converter<Torritix.MineLia.Mobile.Domain.Annotations.VideoAnnotation, DownloadItem>((p) =>
													  {
														  int p_index = issue.VideoAnnotations.IndexOf(p);
														  return this.CreateVideoDownloadItem(issue, p_index);
													  }));

		}


		/// <summary>
		/// The URL is the CDN base + "/video-" + FileName unless the annotation has a non-empty
		/// SourceUrl, which is then used unchanged.
		/// </summary>
		private DownloadItem CreateVideoDownloadItem(Issue issue, int videoNum)
		{
			string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.Video, videoNum);
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.Video, videoNum, destination);
			string fileName = issue.VideoAnnotations[videoNum].FileName;

			string downloadUrl = GetIssueCdnUrl(issue) + "/video-" + fileName;

			if (!String.IsNullOrEmpty(issue.VideoAnnotations[videoNum].SourceUrl))
			{
				downloadUrl = issue.VideoAnnotations[videoNum].SourceUrl;
			}

			return new DownloadItem()
			{
				Url = downloadUrl,
				Destination = destination,
				Token = token,
                TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".jpg")
			};


		}

		/// <summary>
		/// Unlike CreatePageThumbnailDownloadItem, the URL comes from GetThumbnailImageUrl, which
		/// also treats an empty ThumbsFormat as unset.
		/// </summary>
		private DownloadItem CreateIssueThumbnailDownloadItem(Issue issue, int page)
		{
			string thumbnailImageUrl = GetThumbnailImageUrl(issue, page);

            string destination = storage.GetIssueItemPath(issue, IssueFileItemTypes.PageThumb, page);
			IssueCDNToken token = new IssueCDNToken(issue, IssueFileItemTypes.PageThumb, page, destination);


			return new DownloadItem()
			{
				Url = thumbnailImageUrl,
				Destination = destination,
				Token = token,
                TempDestination = Path.Combine(storage.TempDir, Guid.NewGuid().ToString() + ".jpg")
			};
		}

		#endregion


		#region URL Formatting


		/// <summary>
		/// Only null falls back to the default base. An empty CdnUrl in the settings is returned as
		/// is.
		/// </summary>
		public string GetIssueCdnUrl(Issue issue)
		{
            if (issue.GetSettings().CdnUrl == null)
				return cdnUrl;

			return issue.GetSettings().CdnUrl;
		}


		/// <summary>
		/// Same rule as GetIssueCdnUrl: only a null TextViewCdnUrl falls back to the configured
		/// text-view base.
		/// </summary>
		public string GetTextViewCdnUrl(Issue issue)
		{

			if (issue.GetSettings().TextViewCdnUrl == null)
				return textViewCdnUrl;

			return issue.GetSettings().TextViewCdnUrl;
		}

		/// <summary>
		/// The format comes only from the issue's settings, with no configured fallback.
		/// </summary>
		public string GetPreviewImageUrl(Issue issue, int pageNumber)
		{
			var previewImageFormatted = string.Format(issue.GetSettings().PreviewImageFormat, pageNumber);
			return GetIssueCdnUrl(issue) + "/" + issue.ContentFolderName + previewImageFormatted;
		}

		/// <summary>
		/// HTML pages use the text-view base, not the content CDN base.
		/// </summary>
		public string GetPageHtmlUrl(Issue issue, int pageNumber)
		{
			var htmlPageFormatted = string.Format(htmlFormat, pageNumber);
			return GetTextViewCdnUrl(issue) + "/" + issue.ContentFolderName + htmlPageFormatted;
		}

		public string GetCoverImageUrl(Issue issue)
		{
			return GetIssueCdnUrl(issue) + "/" + issue.ContentFolderName + coverFormat;
		}

        /// <summary>
        /// Unlike the base URL, an empty ThumbsFormat also falls back to the configured format.
        /// </summary>
        public string GetThumbnailImageUrl(Issue issue, int pageNumber)
        {
            string thumbsFormat = String.IsNullOrEmpty(issue.GetSettings().ThumbsFormat) ? thumbFormat : issue.GetSettings().ThumbsFormat;
            var thumbsImageFormatted = string.Format(thumbsFormat, pageNumber);
            return GetIssueCdnUrl(issue) + "/" + issue.ContentFolderName + thumbsImageFormatted;
        }

        /// <summary>
        /// A publication's cover URL is built from its LastIssue, using that issue's CDN base and
        /// folder.
        /// </summary>
        public string GetCoverImageUrl(Publication publication)
        {
            return GetIssueCdnUrl(publication.LastIssue) + "/" + publication.LastIssue.ContentFolderName + coverFormat;
        }



		#endregion
	}

}
