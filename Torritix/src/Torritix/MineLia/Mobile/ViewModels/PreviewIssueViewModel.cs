/*
 * Models paging through an issue's preview images and the purchase choices that go with it.
 * PreviewIssueViewModel tracks the current preview page and returns a local image path, asking the
 * CDN to download the image when the file is missing. CDN download completions are filtered to
 * this issue, page and item type, then raised again through FileDownloadedEventHandler.
 * IssuePMAction picks open, download or purchase from the payment state and can turn itself into a
 * PurchaseViewModel. PurchaseViewModel looks up the product, finds the purchasable that owns the
 * payment model by walking up its parents, and starts a purchase when the service is reachable.
 */
using System;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;
using Torritix.MineLia.Mobile.Domain;
using System.ComponentModel;
using System.IO;

namespace Torritix.MineLia.Mobile.ViewModels
{
	public class PreviewIssueViewModel : INotifyPropertyChanged,IViewModel
	{
		public Issue Issue {get;set;}

       private int currentPage = 1;
		/// <summary>
		/// Starts at 1 and raises CurrentPage only when the value changes.
		/// </summary>
		public int CurrentPage { 
            get { return currentPage; }
            set{
                if(currentPage != value){
                    currentPage=value;
                      if (PropertyChanged != null){
                          PropertyChanged(this, new PropertyChangedEventArgs("CurrentPage"));
                      }
                }
            }
        }
        private ViewModelViewState viewModelViewState;
        public ViewModelViewState ViewModelViewState { 
            get 
            { 
                return this.viewModelViewState; 
            }
            set
            {
                if (viewModelViewState != value)
                {
                    viewModelViewState = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("ViewModelViewState"));
                    }

                }
            }
        }

        private IServiceFactory factory = null;
        public IServiceFactory Factory
        {
            get
            {
                return factory;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        private event EventHandler<AsyncCompletedEventArgs> fileDownloadedEventHandler;
        /// <summary>
        /// Removing a handler before adding it keeps it registered once, and the CDN subscription
        /// to FileDownloaded is reset on each add in the same way. Every removal detaches
        /// FileDownloaded from the CDN, whatever handlers remain.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> FileDownloadedEventHandler
        {
            add
            {
                this.fileDownloadedEventHandler -= value;
                this.fileDownloadedEventHandler += value;
                if (factory != null)
                {
                    this.factory.CDN.DownloadPreviewItemFinished -= FileDownloaded;
                    this.factory.CDN.DownloadPreviewItemFinished += FileDownloaded;
                }
            }
            remove
            {
                this.fileDownloadedEventHandler -= value;
                if (factory != null)
                {
                    this.factory.CDN.DownloadPreviewItemFinished -= FileDownloaded;
                }
            }
        }

        public PreviewIssueViewModel(Issue issue, IServiceFactory factory)
		{
            this.Issue = issue;
            this.factory = factory;

		}


        public String GetNextPageUrl(){
            return String.Empty;
        }

        public String GetPreviousPageUrl(){
            return String.Empty;
        }

		/// <summary>
		/// Uses the static FactoryFacade.Factory rather than this instance's factory.
		/// </summary>
		public String GetImageUrl()
		{
            return FactoryFacade.Factory.CDN.GetPreviewImageUrl(this.Issue, this.CurrentPage);
		}

        /// <summary>
        /// Returns the stored preview image path for CurrentPage when the file exists. Otherwise it
        /// requests a download and returns an empty string; the path arrives later through
        /// FileDownloadedEventHandler.
        /// </summary>
        public string GetLocalFilePathOrSyncIfNeeded(){
            var localPath = this.factory.Storage.GetIssueItemPath(this.Issue, IssueFileItemTypes.PreviewImage, this.CurrentPage);
            if (!File.Exists(localPath))
            {

                this.factory.CDN.DownloadPreviewImage(this.Issue, this.CurrentPage);

                localPath = String.Empty;
            }
            return localPath;
        }

        /// <summary>
        /// Events for another issue, page or item type are ignored; a token for page 2 while
        /// CurrentPage is 3 is dropped. Listeners are told when the file now exists or the download
        /// reported an error. The new args carry the local path as UserState and Cancelled set to
        /// false.
        /// </summary>
        private void FileDownloaded(object sender, AsyncCompletedEventArgs e){
            if (e.UserState is IssueCDNToken)
            {
                var token = e.UserState as IssueCDNToken;
                if (token.Issue.Id == this.Issue.Id && token.Index == this.CurrentPage && token.ItemType == IssueFileItemTypes.PreviewImage)
                {
                    var localPath = this.factory.Storage.GetIssueItemPath(this.Issue, IssueFileItemTypes.PreviewImage, this.CurrentPage);

                    if (File.Exists(localPath) || e.Error != null)
                    {
                        if (this.fileDownloadedEventHandler != null)
                        {
                            AsyncCompletedEventArgs retArgs = new AsyncCompletedEventArgs(e.Error, false, localPath);
                            this.fileDownloadedEventHandler(this, retArgs);
                        }
                    }
                }
            }
        }

        public bool IsPreviewPagesEnabled {
            get {
                return (this.Issue.PreviewPages != null && this.Issue.PreviewPages.Count > 0);
            }
        }

        /// <summary>
        /// Works on the position of CurrentPage in PreviewPages, not on the page number. With
        /// PreviewPages 1, 4, 9 and CurrentPage 4, the index is 1, so both a previous and a next
        /// page exist. At 9, HasNextPage is false because 2+1 is not less than 3.
        /// </summary>
        public bool HasPreviousPage{
            get {
                return this.Issue.PreviewPages.IndexOf(this.CurrentPage) > 0;
            }
        }
        public bool HasNextPage{
            get {
                return this.Issue.PreviewPages.IndexOf(this.CurrentPage) +1 < this.Issue.PreviewPages.Count;
            }
        }

        /// <summary>
        /// Copies the issue, factory and current page only; the view state and event subscribers
        /// are not carried over.
        /// </summary>
        public PreviewIssueViewModel Clone() {
            return new PreviewIssueViewModel(this.Issue, this.factory){
                CurrentPage = CurrentPage,
            };
        }
	}

    public class IssuePMAction{
        private IServiceFactory factory;

        /// <summary>
        /// Payment view model for this action if any
        /// </summary>
        public ItemPaymentViewModel PaymentViewModel {get;set;}
        public PaymentModelActionType ActionType {get;set;}

        public IssueViewModel IssueViewModel{get;set;}

        public IssuePMAction(IServiceFactory factory, ItemPaymentViewModel paymentViewModel, IssueViewModel issueViewModel, PaymentModelActionType actionType)
        {
            this.factory = factory;
            this.ActionType = actionType;
            this.IssueViewModel = issueViewModel;
            this.PaymentViewModel = paymentViewModel;
        }

        /// <summary>
        /// Free, or purchased and not expired, gives Open if the issue is downloaded and Download
        /// if not. Anything else gives Purchase, even when the issue is downloaded; for example,
        /// purchased but expired means Purchase.
        /// </summary>
        public IssuePMAction(IServiceFactory factory, ItemPaymentViewModel paymentViewModel, IssueViewModel issueViewModel){
            bool isPurchased = paymentViewModel.IsPurchased;
            bool isExpired = paymentViewModel.IsExpired;
            bool isIssueDownloaded = issueViewModel.IsIssueDownloaded;

            if (paymentViewModel.IsFree || (isPurchased && !isExpired))
            {
                if (isIssueDownloaded)
                {
                    ActionType = PaymentModelActionType.Open;
                }
                else
                {
                    ActionType = PaymentModelActionType.Download;
                }
            }
            else
            {
                ActionType = PaymentModelActionType.Purchase;
                
            }
            this.factory = factory;
            this.IssueViewModel = issueViewModel;
            this.PaymentViewModel = paymentViewModel;
        }

        /// <summary>
        /// IssueViewModel stays null here, and ToPurchaseViewModel reads IssueViewModel.Issue, so
        /// that method needs an instance built with one of the other constructors.
        /// </summary>
        public IssuePMAction(IServiceFactory factory, ItemPaymentViewModel paymentViewModel, PaymentModelActionType actionType){
            this.factory = factory;
            this.ActionType = actionType;
            this.PaymentViewModel = paymentViewModel;
        }

        public PurchaseViewModel ToPurchaseViewModel(){
            return new PurchaseViewModel(factory, this.IssueViewModel.Issue, this.PaymentViewModel);
        }
    }

    public class PurchaseViewModel{
        private IServiceFactory factory;

        private Product product;
        public PurchaseViewModel(IServiceFactory factory, IPurchasable purchasable, ItemPaymentViewModel paymentViewModel)
        {
            this.Purhcasable = purchasable;
            this.PaymentViewModel = paymentViewModel;
            this.factory = factory;
        }

        public IPurchasable Purhcasable{get;private set;}
        public ItemPaymentViewModel PaymentViewModel {get;private set;}

        /// <summary>
        /// Looked up on the first read and cached; a null result is looked up again on the next
        /// read.
        /// </summary>
        public Product Product{
            get {
                if (product == null)
                {
                    product = factory.Products.ProductForPaymentModel(this.PaymentViewModel);
                }
                return product;
            }
        }

        /// <summary>
        /// Walks from Purhcasable up through Parent until an item matches both the payment model's
        /// ItemId and its ItemType text, and returns null if none does. If an issue's payment model
        /// belongs to its parent publication, the issue is skipped and the publication is returned.
        /// </summary>
        public IPurchasable Owner {
            get {
                var curr = this.Purhcasable;
                while(curr != null)
                {
                    if(curr.ItemId == this.PaymentViewModel.ItemId.ToString() && curr.ItemType.ToString() == this.PaymentViewModel.ItemType){
                        break;
                    }
                    curr = curr.Parent;
                }
                return curr;
            }
        }


        /// <summary>
        /// PaymentModelInstance is set on the product before the purchase call; when the service is
        /// unreachable, an error is shown with the value 1000 instead.
        /// </summary>
        public void RequestPurchase()
        {
            if (factory.Reachability.IsServiceReachable)
            {
                this.Product.PaymentModelInstance = this.PaymentViewModel;
                factory.Purchases.Purchase(this.Product);
            }
            else
            {
                factory.Messages.ShowError(factory.Strings.NO_INTERNET_CONNECTION, 1000);
            }
        }
    }
}
