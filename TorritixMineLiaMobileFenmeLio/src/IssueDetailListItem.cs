/*
 * Shows one issue as a list row and drives the actions the row offers: preview, table of contents,
 * opening, downloading, purchasing and rating. Init must run first; it subscribes the row to the
 * shared purchase and CDN services and creates the in-app purchase manager. BindModelOnHolder then
 * builds the child-view holder once, fills it from an IssueViewModel and starts listening to that
 * model. Selection changes on the model route through PropertyChange into purchase, download or
 * open flows. Service events arrive for every row, so each handler checks the event token's issue
 * against the bound model and updates views on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;
using ValvoLin.Utilities.Services;
using Android.Support.V4.App;
using System.Threading.Tasks;
using ValvoLin.Utilities;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// The Register attribute sets the Java-side class name, which layout XML uses to inflate this
	/// view.
	/// </summary>
	[Register ("torritix.minelia.mobile.presentation.IssueDetailListItem")]
	public class IssueDetailListItem : LinearLayout
	{
		/// <summary>
		/// Rating shown when the statistics service returns no rating or the lookup throws.
		/// </summary>
		const float DEFAULT_RATING = 3f;
		/// <summary>
		/// Null before the first bind and after DetachModel, DetachOldModelIfNeeded or Dispose;
		/// most handlers dereference it without checking.
		/// </summary>
		IssueViewModel model;
		PaymentModelsViewModel paymentViewModel;	
		/// <summary>
		/// Built once by EnsureHolderTask and reused when the row is rebound to another model.
		/// </summary>
		public IssueDetailListItemHolder itemsHolder;
		PaymentAdapter paymentAdapter;
		IInAppPurchaseManager purchaseManager;
		bool isDesposed = false;
		public IssueViewModel Model { get { return this.model; } }
		public bool IsModelSet { get { return this.model != null; } }
		/// <summary>
		/// LastModelId and LastModelUpdateStatus record the last bound model and are not cleared
		/// when the model is detached.
		/// </summary>
		public int LastModelId { get; private set; }
		public bool LastModelUpdateStatus { get; private set; }
		/// <summary>
		/// Raised after a successful purchase.
		/// </summary>
		public event EventHandler<EventArgs> OnItemPurchased;
		/// <summary>
		/// Raised after the user confirms deleting content to fetch an updated issue.
		/// </summary>
		public event EventHandler<EventArgs> OnRequestAdapterRefresh;
		/// <summary>
		/// Guards holder creation so concurrent EnsureHolderTask calls build only one holder.
		/// </summary>
		public object locker = new object ();
		/// <summary>
		/// Null when the context is not a FragmentActivity; dialogs, navigation and RunOnUiThread
		/// calls all go through it.
		/// </summary>
		FragmentActivity Activity { get { return Context as FragmentActivity; } }

		MWRouterMonoDroid AppRouter { get { return TorritixApp.AppRouter as MWRouterMonoDroid; } }

		IServiceFactory Factory { get { return ServiceFactory.Instance; } }
		/// <summary>
		/// Handed to Factory.Purchases before every purchase or restore, because that service is
		/// shared by all rows.
		/// </summary>
		public IInAppPurchaseManager PurchaseManager { get { return this.purchaseManager; } set { this.purchaseManager = value; } }
		public bool IsItemLoaded { get; set; }
		public bool IsDesposed { get { return this.isDesposed; } set { isDesposed = value; } }
		public IssueDetailListItem (BaseActionBarActivity context) : base (context)
		{
		}

		public IssueDetailListItem (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public IssueDetailListItem (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}
		/// <summary>
		/// Constructor the runtime uses to wrap an existing Java instance.
		/// </summary>
		public IssueDetailListItem (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		/// <summary>
		/// Must run after the layout is inflated. Some views may be absent in a layout, and later
		/// code null-checks PaymentOption, More, LastIssuePageCount and DatePublished. Label
		/// strings are loaded here once and later used as "label: value" prefixes.
		/// </summary>
		public IssueDetailListItemHolder CreateHolder ()
		{
			IssueDetailListItemHolder h = new IssueDetailListItemHolder ();

			h.Preview = FindViewById<ButtonTriangleMark> (Resource.Id.btnPreview);
			h.Toc = FindViewById<ButtonTriangleMark>(Resource.Id.btnOpenTOC);
			h.CancelDownload = FindViewById<Button> (Resource.Id.btnCancelDownload);
			h.More = FindViewById<ButtonTriangleMark>(Resource.Id.btnOpenMedia);
			h.IsDownloaded = FindViewById<CircleView>(Resource.Id.ckIsDownloaded);
			h.RatingBar = FindViewById<CustomRatingBar>(Resource.Id.rtRating);
			h.IssueCover = FindViewById<IssueImageView>(Resource.Id.imgCover);
			h.IssueCover.ProgressBar = FindViewById(Resource.Id.cvCoverProgress);
			h.IssueDownloadProgress = FindViewById<ProgressBar> (Resource.Id.pgIssueDownloadProgress);
			h.PaymentOption = FindViewById<ListView> (Resource.Id.lvPaymentOption);
			h.TocSeparator = FindViewById<View> (Resource.Id.tocSeparator);
			h.LastIssueName = FindViewById<TextView>(Resource.Id.tvLastIssueName);
			h.LastIssueDescription = FindViewById<TextView>(Resource.Id.tvLastIssueDescription);
			h.LastIssuePageCount = FindViewById<TextView> (Resource.Id.tvLastIssuePageCount);
			h.LastIssueDownloadSize = FindViewById<TextView>(Resource.Id.tvLastIssueDownloadSize);
			h.DatePublished = FindViewById<TextView> (Resource.Id.tvDatePublished);
			h.LastIssueHasMedia = FindViewById<TextView>(Resource.Id.tvLastIssueHasMedia);
			h.Publisher = FindViewById<TextView> (Resource.Id.tvPublisher);
			h.Website = FindViewById<TextView> (Resource.Id.tvWebsite);
			h.TitleName = FindViewById<TextView>(Resource.Id.tvTitleLastIssueName);
			h.IssuePageCountText = Context.GetString (Resource.String.issue_page_count_text);
			h.IssueDownloadSizeText = Context.GetString (Resource.String.issue_download_size_text);
			h.PublishedOnText = Context.GetString (Resource.String.published_on_text);
			h.MediaText = Context.GetString (Resource.String.media_text);
			h.PublisherText = Context.GetString (Resource.String.published_by_title);
			h.WebsiteText = Context.GetString (Resource.String.website_title);
			return h;
		}

		/// <summary>
		/// Calling this more than once adds the service handlers again, so each event would be
		/// handled twice.
		/// </summary>
		public void Init ()
		{
			AttachFactoryEvents ();
			purchaseManager = new PlayStoreInAppPurchaseManager (Context as Activity, Factory);
		}

		/// <summary>
		/// Subscribed to both the issue model and the payment view model, so it also reacts to the
		/// payment list changing.
		/// </summary>
		void PropertyChange (object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IsIssueDownloading") {
				DisplayDownloadIndicationItems ();
				// Resets the bar to the model's starting progress when the downloading state
				// flips.
				itemsHolder.IssueDownloadProgress.Progress = model.InitialProgress / 100;
				return;
			}
			if (e.PropertyName == "SelectedPaymentModel") {

				// A null selection, as set by RequestDownload, triggers nothing.
				if (model.SelectedPaymentModel != null) {
					switch (model.SelectedPaymentModel.Action) {
					case PaymentModelActionType.Purchase:
						TriggerPurchase ();
						break;
					case PaymentModelActionType.Download:
						DownloadIssue (model.SelectedPaymentModel);
						break;
					case PaymentModelActionType.Open:
						// checkUpdate is true so an issue needing an update prompts first.
						OpenIssue (checkUpdate:true);
						break;
					}
				}
			}

			if (e.PropertyName == "DisplayedPaymentModels") {
				RefreshPaymentModelList ();
			}
		}

		/// <summary>
		/// Visibility is written only when it differs; Invisible keeps the space these views take
		/// in the layout.
		/// </summary>
		void DisplayDownloadIndicationItems ()
		{
			if (model != null) {
				ViewStates downloadVis = model.IsIssueDownloading ? ViewStates.Visible : ViewStates.Invisible;
				if (itemsHolder.CancelDownload.Visibility != downloadVis)
					itemsHolder.CancelDownload.Visibility = downloadVis;
				if (itemsHolder.IssueDownloadProgress.Visibility != downloadVis)
					itemsHolder.IssueDownloadProgress.Visibility = downloadVis;
			}
		}

		/// <summary>
		/// Only a finished preview image download for the same Issue instance reloads the cover.
		/// The model is checked again inside the lambda because the row may be rebound before it
		/// runs.
		/// </summary>
		void OnImageDownloadFinished (object sender, AsyncCompletedEventArgs e)
		{
			var token = e.UserState as IssueCDNToken;
			if (token != null 
				&& !e.Cancelled 
				&& e.Error == null 
				&& token.Issue != null
				&& token.ItemType == IssueFileItemTypes.PreviewImage) {
				Activity.RunOnUiThread (() => {
					if (this.model != null && model.Issue == token.Issue) {
						ReloadImage ();
					}
				});
			}
		}

		public void RequestImageDownload ()
		{
			model.RequestCoverDownload ();
		}

		public void ReloadImage()
		{
			model.CoverImagePath.LoadImageAsync(itemsHolder.IssueCover);
		}

		/// <summary>
		/// Runs on the thread pool; the int result carries no meaning and lets callers await it.
		/// </summary>
		public Task<int> EnsureHolderTask ()
		{
			return Task.Factory.StartNew (() => {
				lock (locker) {
					if (itemsHolder == null) 
						itemsHolder = CreateHolder ();
				}
				return 0;
			});
		}

		/// <summary>
		/// The payment adapter, green-circle check, cover check and rating fetch are started first
		/// so they run while the texts are filled, then awaited in turn. PropertyChanged is added
		/// on every call, so an earlier binding should be detached first.
		/// </summary>
		public async Task BindModelOnHolder (IssueViewModel model)
		{
			await EnsureHolderTask ();
			this.model = model;
			LastModelId = model.Issue.Id;
			LastModelUpdateStatus = model.IsUpdateNeeded;
			model.PropertyChanged += PropertyChange;
			var paymentOptionTask = SetPaymentOption ();
			var displayGreenIndCircle = model.ShouldShowGreenIndicationCircleAsync ();
			// Reads IsCoverDownloaded on a pool thread rather than the UI thread.
			var isCoverDownloaded = Task.Factory.StartNew (() => model.IsCoverDownloaded);
			var itemRatingTask = Factory.Statistics.GetItemRatingAsync (ProductItemType.Issue, model.Issue.Id.ToString ());

			itemsHolder.TitleName.Text = model.TitleName;
			itemsHolder.LastIssueName.Text = model.Issue.Title;
			itemsHolder.LastIssueDescription.SetTextSafe (model.DescriptionTrimmed);
			// The page count, size and media rows share one null check, taken from the page count
			// view.
			if (itemsHolder.LastIssuePageCount != null) {
				itemsHolder.LastIssuePageCount.SetText("{0}: {1}", itemsHolder.IssuePageCountText, model.Issue.PageCount);
				itemsHolder.LastIssueDownloadSize.SetText("{0}: {1}", itemsHolder.IssueDownloadSizeText,
														  model.ContentSizeText);
				itemsHolder.LastIssueHasMedia.SetText("{0}: {1}", itemsHolder.MediaText, model.HasMediaTitle);
				// Replaces the provisional ContentSizeText with the size fetched asynchronously.
				SetDownloadSize ();
			}
			itemsHolder.Toc.Enabled = model.IsTocEnabled;
			itemsHolder.Preview.Enabled = model.IsPreviewEnabled;
			SetStyle ();
			if (itemsHolder.DatePublished != null) {
				itemsHolder.DatePublished.SetText("{0}: {1}", itemsHolder.PublishedOnText, model.PublishedDate);
				itemsHolder.Publisher.SetText("{0}: {1}", itemsHolder.PublisherText, model.PublisherTitle);
				itemsHolder.Website.SetText("{0}: {1}", itemsHolder.WebsiteText, model.PublisherUrl);
			}
			itemsHolder.IsDownloaded.Visibility = (await displayGreenIndCircle).ToViewState ();
			await paymentOptionTask;
			if (itemsHolder.PaymentOption != null) {
				// The task was awaited just above, so Result returns without blocking.
				paymentAdapter = paymentOptionTask.Result;
				itemsHolder.PaymentOption.Adapter = paymentAdapter;
			}
			// The payment handler is attached only when paymentAdapter is set, which happens only
			// when the payment list exists in the layout.
			AttachEventHandlers ();
			// Marks the cover with the localized "updated" text when new content is available.
			itemsHolder.IssueCover.IsUpdated = model.IsUpdateNeeded;
			itemsHolder.IssueCover.Text = Factory.Strings.UPDATED;
			if (await isCoverDownloaded) {
				ReloadImage ();
			} else {
				RequestImageDownload ();
			}
			// Any failure in the rating lookup falls back to SetRating(null), giving the default
			// of 3.
			try {
				SetRating (await itemRatingTask);
			} catch {
				SetRating (null);
			}
			IsItemLoaded = true;

			// Clears the downloading state and hides cancel and progress before the model's
			// SetDownloadStatus runs.
			model.IsIssueDownloading = false;
			DisplayDownloadIndicationItems ();
			model.SetDownloadStatus ();
		}


		/// <summary>
		/// These subscriptions last until DetachFactoryEvents, which Dispose calls.
		/// </summary>
		public void AttachFactoryEvents ()
		{
			Factory.Purchases.OnPurchaseComplete += PurchaseComplete;
			Factory.CDN.DownloadPreviewItemFinished += OnImageDownloadFinished;
			Factory.CDN.DownloadFullIssueFinished += DownloadIssueFinish;
			Factory.CDN.DownloadFullIssueProgressChanged += DownloadIssueProgressChange;
			Factory.Purchases.OnRestoreComplete += RestorePurchasesComplete;
		}

		public void DetachFactoryEvents ()
		{
			Factory.Purchases.OnPurchaseComplete -= PurchaseComplete;
			Factory.CDN.DownloadPreviewItemFinished -= OnImageDownloadFinished;
			Factory.CDN.DownloadFullIssueFinished -= DownloadIssueFinish;
			Factory.CDN.DownloadFullIssueProgressChanged -= DownloadIssueProgressChange;
			Factory.Purchases.OnRestoreComplete -= RestorePurchasesComplete;
		}

		/// <summary>
		/// Removing before adding keeps exactly one handler per button across repeated binds. The
		/// adapter handler is only added because each bind creates a new adapter.
		/// </summary>
		public void AttachEventHandlers ()
		{
			itemsHolder.Preview.Click -= OnShowPreviewClick;
			itemsHolder.Preview.Click += OnShowPreviewClick;

			itemsHolder.Toc.Click -= OnShowTocClick;
			itemsHolder.Toc.Click += OnShowTocClick;
			itemsHolder.CancelDownload.Click -= CancelDownload;
			itemsHolder.CancelDownload.Click += CancelDownload;
			itemsHolder.IssueCover.Click -= OnCoverImageClick;
			itemsHolder.IssueCover.Click += OnCoverImageClick;
			if (itemsHolder.More != null) {
				itemsHolder.More.Click -= OnMoreButtonClick;
				itemsHolder.More.Click += OnMoreButtonClick;
			}
			if (paymentAdapter != null)
				paymentAdapter.SelectedPaymentModel += SelectedPaymentModel;
		}

		/// <summary>
		/// Click handlers stay attached; they act on whatever model is bound at click time.
		/// </summary>
		public void DetachEventHanderls ()
		{
			if (model != null) {
				model.PropertyChanged -= PropertyChange;
			}
			if (paymentViewModel != null) {
				paymentViewModel.PropertyChanged -= PropertyChange;
			}
			if (paymentAdapter != null) {
				paymentAdapter.SelectedPaymentModel -= SelectedPaymentModel;
			}
		}

		/// <summary>
		/// A user's own rating wins over the average; null gives DEFAULT_RATING. The change handler
		/// is removed while setting the value so a programmatic rating is not sent back as a user
		/// vote.
		/// </summary>
		void SetRating (ItemRating itemRating)
		{
			float rating = DEFAULT_RATING;
			if (itemRating != null) {
				var userItemRating = itemRating as UserItemRating;
				if (userItemRating != null) {
					rating = userItemRating.UserRating;
				} else {
					rating = itemRating.AverageRating;
				}
			}
			itemsHolder.RatingBar.RatingBarChange -= OnRatingBarChange;
			itemsHolder.RatingBar.Rating = rating;
			itemsHolder.RatingBar.RatingBarChange += OnRatingBarChange;
		}

		void OnRatingBarChange (object sender, RatingBar.RatingBarChangeEventArgs e)
		{
			if (model != null) {
				// Math.Round uses banker's rounding: 3.5 becomes 4 and 2.5 becomes 2.
				Factory.Statistics.RateItemAsync (ProductItemType.Issue, model.Issue.Id.ToString (), (int)Math.Round(e.Rating));
			}
		}

		void OnMoreButtonClick (object sender, EventArgs e)
		{
			// Opens the issue screen without jumping into the PDF.
			var navItem = ViewModelFactory.CreateViewIssueNavItem (model, showPdfIfDownloaded:false);
			AppRouter.GoTo (navItem, isClusterStart:false, source: Activity);
		}

		void OnCoverImageClick (object sender, EventArgs e)
		{
			// Cover taps open the issue only inside IssueGridViewList.
			if (Activity is IssueGridViewList) {
				OpenIssue (checkUpdate:true);
			}
		}

		void OnShowPreviewClick (object sender, EventArgs e)
		{
			var previewViewModel = ViewModelFactory.PreviewIssueViewModel (model.Issue);
			// Nothing happens when the issue has no preview pages.
			if (previewViewModel.IsPreviewPagesEnabled) {
				MWNavItem navItem = ViewModelFactory.CreatePreviewIssueNavItem (previewViewModel);
				AppRouter.GoTo (navItem, false, Activity);
			}
		}

		public void OnShowTocClick (object sender, EventArgs e)
		{
			var navItem = ViewModelFactory.CreateTocNavItem (model.Issue);
			AppRouter.GoTo (navItem, false, Activity);
		}

		public void CancelDownload (object sender, EventArgs e)
		{
			model.CancelFullIssueDownload ();
		}

		/// <summary>
		/// Same choice BindModelOnHolder makes: show the cached cover or request its download.
		/// </summary>
		private void SetCoverImage ()
		{
			if (model.IsCoverDownloaded) {
				ReloadImage ();
			} else {
				RequestImageDownload ();
			}
		}

		/// <summary>
		/// With an update pending and checkUpdate true, the user is asked first. The dialog
		/// callbacks call back with false, so the prompt cannot repeat.
		/// </summary>
		private void OpenIssue (bool checkUpdate = true)
		{
			if (model.IsUpdateNeeded && checkUpdate)
				HandleOnUpdateNeeded ();
			else {
				var navItem = ViewModelFactory.CreateViewIssueNavItem (model, showPdfIfDownloaded:true);
				AppRouter.GoTo (navItem, isClusterStart:false, source:Activity);
			}
		}

		private void HandleOnUpdateNeeded ()
		{
			var confirmDialog = ConfirmDialog.Create (Activity);
			confirmDialog.Message = Activity.GetString (Resource.String.question_download_updated_issue);
			confirmDialog.OkButtonText = Activity.GetString (Resource.String.ok_button_text);
			confirmDialog.CancelButtonText = Activity.GetString (Resource.String.cancel_button_text);
			// OK deletes local content before opening, so the issue downloads again; Cancel opens
			// the existing content.
			confirmDialog.ConfirmAction = () => {
				//delete the issue content first, so that it will be downloaded again
				model.DeleteIssueContents ();

				//When an Update is needed, notify parent adapter so that total count is recalculated
				OnRequestAdapterRefresh (this, new EventArgs ());
				OpenIssue (checkUpdate:false);
			};
			confirmDialog.CancelAction = () => {
				OpenIssue (checkUpdate:false);
			};
			confirmDialog.Start ();
		}

		/// <summary>
		/// Offline shows a network notice. For issues with media, OK downloads with media and
		/// Cancel downloads without it.
		/// </summary>
		private void DownloadIssue (ItemPaymentViewModel paymentModel)
		{
			if (Factory.Device.IsOnline) {
				if (model.HasMedia) {
					var confirmDialog = ConfirmDialog.Create (Activity);
					confirmDialog.Message = Activity.GetString (Resource.String.question_download_media);
					confirmDialog.FooterText = Activity.GetString (Resource.String.footer_question_download_media);
					confirmDialog.OkButtonText = Activity.GetString (Resource.String.ok_button_text);
					confirmDialog.CancelButtonText = Activity.GetString (Resource.String.cancel_button_text);
					confirmDialog.ConfirmAction = () => {
						RequestDownload (paymentModel);
					};
					confirmDialog.CancelAction = () => {
						RequestDownload (paymentModel, false);
					};
					confirmDialog.Start ();
				} else {
					RequestDownload (paymentModel);
				}
			} else {
				AppRouter.ShowNetworkConnectionIsNeeded (Activity);
			}
		}

		private void RequestDownload (ItemPaymentViewModel pm, bool includeMedia = true)
		{
			//Trigger the logic to download issue contents
			model.DownloadFullIssue (pm, includeMedia);
			// Clearing the selection makes PropertyChange ignore the null value.
			model.SelectedPaymentModel = null;
			AppRouter.RefreshViewModelForScreens (Screens.IssueGrid);
		}

		public void DownloadIssueFinish (object sender, AsyncCompletedEventArgs e)
		{
			// Finish events are shared by all items, so only a download of this item's issue is
			// handled; a cancelled or failed one only ends the downloading state.
			var token = e.UserState as IssueCDNToken;
			// Matches by issue Id, while the preview and progress handlers compare Issue
			// references.
			if (token != null
				&& this.model != null
				&& model.Issue.Id == token.Issue.Id) {
				Activity.RunOnUiThread (() => {
					//This foremost in order as it affect the display fo certain indicators
					model.IsIssueDownloading = false;
					// A cancelled or failed download only refreshes the payment list so its
					// options reflect the outcome.
					if (e.Cancelled || e.Error != null) {
						RefreshPaymentModelList ();
						return;
					}
					model.IsFirstTimeDownload = true;
					var navItem = ViewModelFactory.CreateViewIssueNavItem (model, showPdfIfDownloaded:true);

					// On success the bar is filled, the updated banner recomputed and the list
					// refreshed, then the issue opens.
					itemsHolder.IssueDownloadProgress.Progress = 100;
					itemsHolder.IssueCover.IsUpdated = model.IsUpdateNeeded;
					itemsHolder.IssueCover.Invalidate ();
					//RefreshPaymentModelList() ->
					//  Changes the button "DOWNLOAD" of open in Payment and this should be the last action
					RefreshPaymentModelList ();
					AppRouter.GoTo (navItem, false, source:Activity);
				});
			}
		}

		/// <summary>
		/// Progress events are shared by all rows; only those for this row's Issue instance move
		/// its bar.
		/// </summary>
		private void DownloadIssueProgressChange (object sender, ItemDownloadProgressChangedEventArgs e)
		{
			var token = e.UserState as IssueCDNToken;
			if (token != null 
				&& this.model != null 
				&& token.Issue == model.Issue) {
				Activity.RunOnUiThread (() => {
					itemsHolder.IssueDownloadProgress.Progress =  e.ProgressPercentage;
				});
			}
		}

		/// <summary>
		/// TOC and its separator are hidden when TOC is disabled; Preview stays visible with
		/// inactive colouring. On devices other than phones the cover's update triangle grows to
		/// 100 units, converted to pixels.
		/// </summary>
		private void SetStyle ()
		{
			string textColor = model.IsTocEnabled ? model.Style.TextButtonColorActive : model.Style.TextButtonColorInactive;
			itemsHolder.Toc.TriangleColor = model.Style.TriangleColorActive.ToColor ();
			itemsHolder.Toc.SetTextColor (textColor.ToColor ());
			if (!model.IsTocEnabled) {
				itemsHolder.Toc.Visibility = ViewStates.Invisible;
				itemsHolder.TocSeparator.Visibility = ViewStates.Invisible;
			} else {
				itemsHolder.Toc.Visibility = ViewStates.Visible;
				itemsHolder.TocSeparator.Visibility = ViewStates.Visible;
			}

			string previewTextColor = model.IsPreviewEnabled ? model.Style.TextButtonColorActive : model.Style.TextButtonColorInactive;
			itemsHolder.Preview.TriangleColor = model.Style.TriangleColorActive.ToColor ();
			itemsHolder.Preview.SetTextColor (previewTextColor.ToColor ());

			if (itemsHolder.More != null) {
				itemsHolder.More.TriangleColor = model.Style.TextButtonColorActiveThree.ToColor ();
				itemsHolder.More.SetTextColor (model.Style.TextButtonColorActiveThree.ToColor ());
			}

			itemsHolder.IssueCover.TriangleColor = model.Style.TriangleColorUpdate.ToColor ();
			if (!Activity.IsPhone()) {
				itemsHolder.IssueCover.TriangleSize = Activity.ConvertToPixels (100);
			}
		}

		/// <summary>
		/// Unhooks the previous payment view model before a new one is built on a pool thread. Its
		/// DisplayedPaymentModels list is reversed in place before the adapter wraps it.
		/// </summary>
		private Task<PaymentAdapter> SetPaymentOption ()
		{
			if (paymentViewModel != null) {
				paymentViewModel.PropertyChanged -= PropertyChange;
			}
			return Task.Factory.StartNew<PaymentAdapter> (() => {
				paymentViewModel = new PaymentModelsViewModel (model.Issue);
				paymentViewModel.DisplayedPaymentModels.Reverse ();
				paymentViewModel.PropertyChanged += PropertyChange;
				return new PaymentAdapter (Activity, paymentViewModel);
			});
		}

		/// <summary>
		/// Copies the adapter's selection onto the model; PropertyChange then starts the matching
		/// action.
		/// </summary>
		private void SelectedPaymentModel (object sender, PaymentModelSelectedEventArgs e)
		{
			model.SelectedPaymentModel = e.SelectedModel;
		}

		private void TriggerPurchase ()
		{
			// Buying a single older issue asks for confirmation first; other purchases start at
			// once.
			if (!model.Issue.IsNewest && model.SelectedPaymentModel.PaymentStrategy == PaymentStrategies.SingleItem) {
				var confirmDialog = ConfirmDialog.Create (Activity);
				confirmDialog.Message = Activity.GetString (Resource.String.question_download_updated_issue_purchase);
				confirmDialog.OkButtonText = Activity.GetString (Resource.String.purchase_button_text);
				confirmDialog.ConfirmAction = () => {
					Factory.Purchases.SetInAppPurchaseManager (purchaseManager);
					model.SelectedPaymentModel.ToPurchaseViewModel ().RequestPurchase ();
				};
				confirmDialog.Start ();
			} else {
				Factory.Purchases.SetInAppPurchaseManager (purchaseManager);
				model.SelectedPaymentModel.ToPurchaseViewModel ().RequestPurchase ();
			}
		}

		/// <summary>
		/// Registers this row's manager before restoring, as purchases do.
		/// </summary>
		private void RestorePurchase ()
		{
			Factory.Purchases.SetInAppPurchaseManager (purchaseManager);
			Factory.Purchases.RestorePastPurchases ();
		}

		private void RefreshPaymentModelList ()
		{
			if (paymentAdapter != null) {
				paymentAdapter.NotifyDataSetChanged ();
				// Sets the adapter on the ListView again after notifying it of the change.
				itemsHolder.PaymentOption.Adapter = paymentAdapter;
			}
		}

		/// <summary>
		/// Purchase events are not filtered by issue, so every subscribed row reacts. Error shows a
		/// long toast. Success refreshes the payment models and reverses them again to match
		/// SetPaymentOption's order, then raises OnItemPurchased and updates the green indicator.
		/// </summary>
		private async void PurchaseComplete (object sender, PurchaseCompletedEventArgs e)
		{
			if (e.Status == PurchaseCompletionStatus.Error) {
				Toast.MakeText (Context, String.Join (",", e.Message), ToastLength.Long).Show ();
			} else if (e.Status == PurchaseCompletionStatus.Success) {
				var displayGreenIndCircle = model.ShouldShowGreenIndicationCircleAsync ();
				paymentViewModel.RefreshPaymentModels ();
				paymentViewModel.DisplayedPaymentModels.Reverse ();
				if (OnItemPurchased != null) {
					OnItemPurchased (this, new EventArgs ());
				}
				itemsHolder.IsDownloaded.Visibility = (await displayGreenIndCircle).ToViewState ();
			}
		}

		/// <summary>
		/// Ignores the messages and status and refreshes the payment options on the UI thread.
		/// </summary>
		private void RestorePurchasesComplete (List<string> messages, string status)
		{
			Activity.RunOnUiThread (() => { 
				paymentViewModel.RefreshPaymentModels ();
			});
		}

		/// <summary>
		/// Unsubscribes from the shared services first so they stop calling into this view, then
		/// discards its purchase manager.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			DetachFactoryEvents ();
			DetachEventHanderls ();
			this.model = null;
			Factory.Purchases.DiscardInAppPurchaseManager (purchaseManager);
			base.Dispose (disposing);
		}

		public void DetachModel ()
		{
			DetachEventHanderls ();
			this.model = null;
		}

		/// <summary>
		/// For example, if the bound issue is 12 and the new one is also 12 with the same update
		/// flag, the binding stays. A different Id or update flag drops it.
		/// </summary>
		public void DetachOldModelIfNeeded (IssueViewModel newModel)
		{
			if (this.model != null) {
				if (this.model.Issue.Id != newModel.Issue.Id || this.model.IsUpdateNeeded != newModel.IsUpdateNeeded) {
					DetachEventHanderls ();
					this.model = null;
				}
			}
		}

		/// <summary>
		/// Exceptions are swallowed, leaving the provisional size text in place.
		/// </summary>
		async void SetDownloadSize()
		{
			try {
				var size = await model.GetContentSizeAsync ();
				itemsHolder.LastIssueDownloadSize.SetText ("{0}: {1}", itemsHolder.IssueDownloadSizeText,
					size);
			}
			catch {
			}
		}
	}

	/// <summary>
	/// Derives from Java.Lang.Object so it can be passed where Android expects a Java object.
	/// </summary>
	public class IssueDetailListItemHolder : Java.Lang.Object
	{
		public ButtonTriangleMark Preview { get; set; }
		public ButtonTriangleMark Toc { get; set; }
		public Button CancelDownload { get; set; }
		public ButtonTriangleMark More { get; set; }
		public CircleView IsDownloaded { get; set; }
		public CustomRatingBar RatingBar { get; set; }
		public IssueImageView IssueCover { get; set; }
		public ProgressBar IssueDownloadProgress { get; set; }
		public ListView PaymentOption { get; set; }
		public View TocSeparator { get; set; }
		public TextView LastIssueName { get; set; }
		public TextView LastIssueDescription { get; set; }
		public TextView LastIssuePageCount { get; set; }
        public TextView LastIssueDownloadSize { get; set; }
		public TextView DatePublished { get; set; }
		public TextView LastIssueHasMedia { get; set; }
		public TextView Publisher { get; set; }
		public TextView Website { get; set; }
		public TextView TitleName { get; set; }
		/// <summary>
		/// Label prefixes loaded once per holder from string resources.
		/// </summary>
		public String IssuePageCountText { get; set; }
		public String IssueDownloadSizeText { get; set; }
		public String PublishedOnText { get; set; }
		public String MediaText { get; set; }
		public String PublisherText { get; set; }
		public String WebsiteText { get; set; }

		public IssueDetailListItemHolder ()
			: base ()
		{
		}
	}
}
