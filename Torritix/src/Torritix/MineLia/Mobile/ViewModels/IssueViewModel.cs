/*
 * Wraps a single Issue for display and interaction: text, cover and thumbnail paths, download and
 * ownership state, and the actions to download, cancel or delete its contents. Most values are
 * read live through the IServiceFactory services (Storage, CDN, Purchases, Reachability and
 * others) rather than stored. A few fields are cached lazily (style, search text, payment models
 * and the payment models view model), and RefreshPaymentModels partly resets them. Only some
 * setters raise PropertyChanged, and the pseudo property name "AccessibilityModeEvent" is raised
 * purely as a signal for listeners. Two view models are equal when their issues share an Id, which
 * list lookups in the grid view models rely on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.ComponentModel;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using ValvoLin.Utilities.Network;
using System.Text.RegularExpressions;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class IssueViewModel : IViewModel, INotifyPropertyChanged
	{
		#region Private Properties
		/// <summary>
		/// Starts at the first page; the cover and thumbnail paths and their downloaded checks all
		/// read it.
		/// </summary>
		protected int coverPageNumber = 1;

		IServiceFactory factory;
		IssueGridViewStyle style;
        Issue issue;
        bool isSelectable;
        bool isSelected;
        string searchText;
        private bool isFirstTimeDownload;
        private PaymentModelsViewModel paymentModelsViewModel;
        private ItemPaymentViewModel selectedPaymentModel;
        private bool isIssueDownloading;
        private List<ItemPaymentModel> paymentModels;
        private string cannotDownloadReasonMessage;

		public event PropertyChangedEventHandler PropertyChanged;
		private void SendPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		/// <summary>
		/// Also attaches the given publication to the issue, changing the Issue object itself for
		/// every holder of it.
		/// </summary>
		public IssueViewModel(Issue issue, Publication title, IServiceFactory factory, bool isSelectable = false)
        {
            this.factory = factory;
            Issue = issue;
            Issue.Publication = title;
            IsSelectable = isSelectable;
        }

        public IssueViewModel(Issue issue, IServiceFactory factory, bool isSelectable = false)
        {
            this.factory = factory;
            Issue = issue;
            IsSelectable = isSelectable;
        }


        public IServiceFactory Factory
        {
            get
            {
                return this.factory;
            }
        }

        public IssueGridViewStyle Style
        {
            get
            {
                // Falls back to the default style and keeps it, so later reads return the same
                // instance.
                if (style == null)
                {
                    style = IssueGridViewStyle.Default;
                }

                return style;
            }

            set
            {
                if (style != value)
                {
                    style = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Style"));
                }
            }
        }

        public Issue Issue {
            get {
                return this.issue;
            }

            set {
                this.issue = value;
            }
        }

        public bool IsIssueDownloaded
        {
            get
            {
                return this.Factory.Storage.IsIssueDocumentDownloaded(this.issue);
            }
        }

        public bool IsSelectable { 
            get {
                return this.isSelectable; 
            }

            set {
                if (this.isSelectable != value)
                {
                    this.isSelectable = value;
                    // Turning selection off also clears IsSelected, which raises "IsSelected"
                    // before "IsSelectable".
                    if (!this.isSelectable)
                        this.IsSelected = false;
                    this.SendPropertyChanged("IsSelectable");
                }
            } 
        }

        public bool IsSelected 
        { 
            get {
                return this.isSelected; 
            }

            set {
                if (this.isSelected != value)
                {
                    this.isSelected = value;
                    this.SendPropertyChanged("IsSelected");
                }
            }
        }
       
        

        public string IssueLongDisplayText
        {
            get
            {
                // Reads the issue title directly, whereas TitleName returns an empty string for a
                // null issue.
                return string.Format("{0} - {1}", this.Factory.Strings.ISSUE_NAME, this.issue.Title);
            }
        }

        public string TitleName
        {
            get
            {
                if (this.issue != null)
                {
                    return (this.issue.PublicationTitle);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string DescriptionTrimmed
        {
            get
            {
                // Removes anything shaped like a tag using a non-greedy match, so "<p>Hi</p>"
                // becomes "Hi". Entities such as &amp; are left as they are.
                return Regex.Replace(this.issue.Description, "<.*?>", string.Empty);
            }
        }

        public virtual int CoverPageNumber
        {
            get
            {
                return this.coverPageNumber;
            }

            set
            {
                coverPageNumber = value;
            }
        }

        public string CoverImagePath
        {
            get
            {
                // Paths and downloaded checks use CoverPageNumber, while RequestCoverDownload and
                // RequestCoverThumbnailDownload always ask for page 1.
                return this.Factory.Storage.GetIssueItemPath(this.issue, IssueFileItemTypes.PreviewImage, CoverPageNumber);
            }
        }

        public string CoverThumbnailPath
        {
            get
            {
                return this.Factory.Storage.GetIssueItemPath(this.issue, IssueFileItemTypes.PageThumb, CoverPageNumber);
            }
        }

        public bool IsCoverDownloaded
        {
            get
            {
                return this.Factory.Storage.IsIssueItemDownloaded(this.issue, IssueFileItemTypes.PreviewImage, CoverPageNumber);
            }
        }

        public bool IsThumbnailCoverDownloaded
        {
            get
            {
                return this.Factory.Storage.IsIssueItemDownloaded(this.issue, IssueFileItemTypes.PageThumb, CoverPageNumber);
            }
        }

        public virtual string SearchText
        {
            get
            {
                // Built once from the issue and publication titles, lowercased and joined by a
                // space, e.g. "May Issue" and "Garden Life" give "may issue garden life". Later
                // title changes don't show until searchText is set back to null.
                if (searchText == null)
                {
                    searchText = Issue.Title.ToLower() + " " + Issue.PublicationTitle.ToLower();
                }
                return searchText;
            }
            set
            {
                searchText = value;
            }
        }

        public bool IsUpdateNeeded
        {
            get
            {
                return this.issue.IsUpdateNeeded;
            }
        }

        public bool IsFirstTimeDownload
        {
            get
            {
                return this.isFirstTimeDownload;
            }

            set
            {
                this.isFirstTimeDownload = value;
            }
        }

        public DateTime LastDateDownloaded
        {
            get
            {
                return this.issue.LastDateDownloaded;
            }
        }

        public bool IsDownloaded
        {
            get
            {
                // The document must be on disk, and the issue must either be in the user's library
                // or be in its first download. Files on disk for an issue outside the library
                // don't count.
                return factory.Storage.IsIssueDocumentDownloaded(issue) && (this.issue.IsInMyLibrary || isFirstTimeDownload);
            }
        }

        /// <summary>
        /// Sets the selected payment model (raising "SelectedPaymentModel") and then raises
        /// "AccessibilityModeEvent", so a listener sees the new selection when it handles the
        /// signal.
        /// </summary>
        public void FireAccessibilityModeEvent(ItemPaymentViewModel item)
        {
            this.SelectedPaymentModel = item;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("AccessibilityModeEvent"));
        }

        public PaymentModelsViewModel PaymentModelsViewModel
        {
            get
            {
                // Created lazily from the current Issue and kept; replacing Issue later doesn't
                // rebuild it.
                if (paymentModelsViewModel == null)
                {
                    paymentModelsViewModel = new PaymentModelsViewModel(Issue);
                }
                return paymentModelsViewModel;
            }

            set
            {
                this.paymentModelsViewModel = value;
            }
        }

        public ItemPaymentViewModel SelectedPaymentModel
        {
            get
            {
                return selectedPaymentModel;
            }

            set
            {
                selectedPaymentModel = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("SelectedPaymentModel"));
            }
        }

        public int InitialProgress
        {
            get
            {
                // Reports the progress of a download the CDN already has for this issue, or 0 when
                // there is none.
                var downloader = Factory.CDN.GetDownloaderForFullIssue(this.issue);
                if (downloader != null)
                {
                    return (downloader.PercentCompleted);
                }
                else
                {
                    return 0;
                }
            }
        }

        public bool IsIssueDownloading
        {
            get
            {
                return this.isIssueDownloading;
            }

            set
            {
                if (this.isIssueDownloading != value)
                {
                    this.isIssueDownloading = value;

                    if (this.PropertyChanged != null)
                    {
                        this.PropertyChanged(this, new PropertyChangedEventArgs("IsIssueDownloading"));
                    }
                }
            }
        }
    

        public bool IsPreviewEnabled { get
            {
                return Issue.PreviewPages != null && Issue.PreviewPages.Count > 0;
            }
        }

        public bool IsTocEnabled {
            get {
                return Issue.HasTableOfContents;
            }
        }

        public string IssueFilePath
        {
            get
            {
                return this.Factory.Storage.GetIssueItemPath(this.issue, IssueFileItemTypes.Document);
            }
        }

        public string ContentSizeText
        {
            get
            {
                // Converts bytes to mebibytes rounded to one decimal, e.g. 5,767,168 / 1,048,576 =
                // 5.5 gives "5.5 MB".
                return Math.Round(this.Issue.Settings.CumulativeSize / Math.Pow(2, 20), 1) + " MB";
            }
        }

        public Task<string> GetContentSizeAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Only asks the server when the document size is unknown (zero or negative); the
                // request runs on the task started by StartNew, off the caller's thread.
                if (this.Issue.Settings.DocumentSize <= 0)
                {
                    int max_retries = 3;
                    // Up to three attempts; the loop leaves at the first response that doesn't
                    // throw.
                    for (int current_try = 0; current_try < max_retries; current_try++)
                    {
                        try
                        {
                            System.Net.HttpWebRequest msg = (System.Net.HttpWebRequest)System.Net.HttpWebRequest.Create(this.Factory.CDN.CreateIssueDocumentDownloadItem(this.Issue).Url);
                            System.Net.WebResponse response = msg.GetResponse();
                            string contentLengthHeader = "Content-Length";
                            if (response.Headers[contentLengthHeader] != null)
                            {
                                // Stores the size from the Content-Length header when the response
                                // has one; without it DocumentSize stays as it was.
                                Issue.Settings.DocumentSize = Convert.ToInt64(response.Headers[contentLengthHeader]);
                            }
                            response.Close();
                            break;
                        }
                        catch(Exception ex)
                        {
                            if (current_try == max_retries)
                            {
                                throw ex;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
                // The text is built from CumulativeSize, as in ContentSizeText, not from the
                // DocumentSize just fetched.
                return Math.Round(this.Issue.Settings.CumulativeSize / Math.Pow(2, 20), 1) + " MB";
            });
        }

        public string PublisherTitle
        {
            get
            {
                // Any exception while reading the publisher chain, such as a null along it, is
                // written to the console and gives an empty name.
                try
                {
                    return Factory.BrandedApps.Publisher.Name;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return string.Empty;
                }
            }
        }

        public string PublishedDate
        {
            get
            {
                return Issue.DatePublished.ToMwrString();
            }
        }

        public bool HasPublisherUrl
        {
            get
            {
                try
                {
                    return !string.IsNullOrEmpty(Factory.BrandedApps.Publisher.PublisherUrl);
                }
                catch
                {
                    return false;
                }
            }
        }

        public string PublisherUrl
        {
            get
            {
                try
                {
                    return Factory.BrandedApps.Publisher.PublisherUrl;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public List<ItemPaymentModel> PaymentModels
        {
            get
            {
                if (this.paymentModels == null)
                {
                    // Fetched once and cached until RefreshPaymentModels clears it.
                    this.paymentModels = this.Factory.Purchases.GetIssuePaymentModels(this.issue);
                }
                return this.paymentModels;
            }
        }

        public bool IsFree
        {
            get
            {
                // Free when any payment model is Free or FreeSubscription; an empty list means not
                // free.
                return this.PaymentModels.Any(p => p.PaymentStrategy == PaymentStrategies.Free || p.PaymentStrategy == PaymentStrategies.FreeSubscription);
            }
        }

        public async Task<bool> IsPurchasedAsync()
        {
            return await this.Factory.Purchases.IsIssuePurchasedAsync(this.issue);
        }

        [Obsolete]
        public bool IsPurchased
        {
            get
            {
                return this.Factory.Purchases.IsIssuePurchased(this.issue);
            }
        }

        public Task<bool> IsOwnedByUserAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Checks consumer payment models first, so the purchase lookup runs only when
                // there are none; IsOwnedByUser checks in the opposite order.
                return this.PaymentModelsViewModel.GetConsumerPaymentModels().Count > 0 || this.IsPurchased;
            });
        }
            
        [Obsolete]
        public bool IsOwnedByUser()
        {
            return this.IsPurchased || this.PaymentModelsViewModel.GetConsumerPaymentModels().Count > 0;
        }

        public Task<bool> ShouldShowGreenIndicationCircleAsync()
        {
            return Task.Factory.StartNew(() =>
            {
                // Free issues show the circle once downloaded; paid issues show it when owned. The
                // result is cached in ShowGreenIndicationCircle.
                this.ShowGreenIndicationCircle = IsFree ? IsDownloaded : IsOwnedByUser();
                return this.ShowGreenIndicationCircle.Value;
            });
        }

        /// <summary>
        /// Null until ShouldShowGreenIndicationCircleAsync has run; setting it raises no change
        /// notification.
        /// </summary>
        public bool? ShowGreenIndicationCircle
        {
            get;
            set;
        }

        public bool HasMedia
        {
            get
            {
                return Issue.VideoAnnotations.Count > 0;
            }
        }

        public string HasMediaTitle
        {
            get
            {
                return HasMedia ? Factory.Strings.YES : Factory.Strings.NO;
            }
        }

        public void SetDownloadStatus()
        {
            this.IsIssueDownloading = this.Factory.CDN.IsFullIssueDownloading(this.issue);
        }

        public void DeleteIssueContents()
        {
            // Raises "IsDownloaded" afterwards so bound views re-read it from storage.
            this.Factory.Storage.DeleteIssueDirectory(this.Issue, true, true);

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("IsDownloaded"));
            }
        }

        public void RequestCoverDownload()
        {
            Factory.CDN.DownloadPreviewImage(this.issue, 1);
        }

        public void RequestCoverThumbnailDownload()
        {
            Factory.CDN.DownloadIssueThumbnailAsync(this.issue, 1);
        }

        public bool CanDownloadIssue
        {
            get
            {
                // Besides the answer, this getter sets the reason text read through
                // CannotDownloadMessage, so it must be evaluated before that text is used.
                // Reachability is checked before the Wi-Fi setting, so with no connection the
                // reason is the no-internet message.
                var settings = this.Factory.Configuration.ApplicationSettings;

                var serviceReachable = this.Factory.Reachability.IsServiceReachable;
                if (!serviceReachable)
                {
                    this.cannotDownloadReasonMessage = this.factory.Strings.NO_INTERNET_CONNECTION;
                    return false;
                }

                var requiresWifi = settings.DownloadIssueOnWifi;
                // When downloads are limited to Wi-Fi, any other network status, cellular
                // included, blocks the download.
                if (requiresWifi && this.Factory.Reachability.GetNetworkStatus() != NetworkStatus.ReachableViaWiFiNetwork)
                {
                    this.cannotDownloadReasonMessage = "You have set that you can download issues only over Wifi Connection";
                    return false;
                }

                return true;
            }
        }

        public string CannotDownloadMessage
        {
            get
            {
                return this.cannotDownloadReasonMessage;
            }

            set
            {
                this.cannotDownloadReasonMessage = value;
            }
        }

        /// <summary>
        /// selectedModel must not be null when a download starts, since its IsAlreadyConsumable is
        /// read.
        /// </summary>
        public void DownloadFullIssue(ItemPaymentViewModel selectedModel, bool includeMediaFiles = true)
		{
            // Evaluating CanDownloadIssue fills cannotDownloadReasonMessage, which the error then
            // shows.
            if (!this.CanDownloadIssue)
            {
                this.factory.Messages.ShowError(cannotDownloadReasonMessage);
                return;
            }

			if (!this.IsIssueDownloading)
			{
				// Set before the download begins, so another call while the flag is true does
				// nothing.
				this.IsIssueDownloading = true;

				if (selectedModel.IsAlreadyConsumable)
				{
					var origPM = selectedModel.ConsumerPaymentModel;

					// Records one use against the first purchase in which the payment model's
					// reference is still consumable, before the issue is added to the library.
					var consumerPurchase = origPM.Purchases.FirstOrDefault(p => origPM.IsConsumableInPurchase(p, origPM.Reference));
					this.factory.Purchases.SaveConsumedItem(consumerPurchase, origPM.Reference.CreateConsumedItem(consumerPurchase));
				}

				this.factory.Issues.AddToMyLibrary(this.issue.Id);
				// Starts the download without waiting for it; IsIssueDownloading stays true until
				// CancelFullIssueDownload or SetDownloadStatus changes it.
				this.factory.CDN.DownloadFullIssueAsync(this.issue, includeMediaFiles);
				this.factory.Statistics.NotifyIssueDownload(this.issue);
				factory.Analytics.TrackIssue(AnalyticEvents.IssueDownloaded.ToString(), issue);
			}
		}

		public void CancelFullIssueDownload()
		{
			// The flag is cleared before the CDN is told to cancel, so bound views update first.
			this.IsIssueDownloading = false;
			this.factory.CDN.CancelFullIssueDownload(this.issue);
            factory.Analytics.TrackIssue(AnalyticEvents.IssueDownloadCanceled.ToString(), issue);
		}

        public void RefreshPaymentModels()
        {
            // Clears the cached list so the next PaymentModels read fetches again; the selection
            // field is set directly, so only "PaymentModels" is announced.
            this.selectedPaymentModel = null;
            this.paymentModels = null;
            SendPropertyChanged("PaymentModels");
        }


        public override bool Equals(object obj)
        {
            // Equality is by issue Id alone; MyLibraryGridViewModel's Remove and
            // TitlesIssueGridViewModel's Contains and IndexOf use it.
            return obj is IssueViewModel && (this.Issue.Id == (obj as IssueViewModel).Issue.Id);
        }

        public override int GetHashCode()
        {
            return this.Issue.Id.GetHashCode();
        }

        public static bool operator ==(IssueViewModel a, IssueViewModel b)
        {
            // ReferenceEquals covers two nulls; the object casts below avoid calling this operator
            // again.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(IssueViewModel a, IssueViewModel b)
        {
            return !(a == b);

        }
    }
}
