/*
 * Binds the issue detail layout to an IssueViewModel and drives purchasing, downloading and
 * opening the issue. The constructor subscribes to purchase and CDN events on the shared service
 * factory and wires the button clicks. SetModel then attaches to the model and to a new
 * PaymentModelsViewModel, and fills in texts, cover, rating and button styles. A payment choice in
 * the list adapter sets SelectedPaymentModel, and PropertyChange routes it to purchase, download
 * or open. CDN callbacks are filtered to the shown issue; they update progress and navigate to the
 * issue when the full download ends. Dispose detaches the factory and model handlers.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using MWModel = Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.ViewModels;
using System.ComponentModel;
using Android.Content;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class IssueView : IDisposable
    {
        private IssueViewModel model;
        private PaymentModelsViewModel paymentViewModel;
        /// <summary>
        /// Rating shown when the statistics lookup fails or returns nothing.
        /// </summary>
        private const float DEFAULT_RATING = 3.0f;
        private PaymentAdapter paymentAdapter;

        public BaseActionBarActivity View { get; set; }
        public IssueViewModel Model { get { return model; } }
        private ProgressBar pbIssueDownload;
        /// <summary>
        /// Looked up in the activity's content on first use and cached afterwards.
        /// </summary>
        private ProgressBar PBIssueDownload
        {
            get
            {
                if (pbIssueDownload == null)
                {
                    pbIssueDownload = View.FindViewById<ProgressBar>(Resource.Id.pb_issue_download);
                }
                return pbIssueDownload;
            }
        }
        private ListView llPaymentOption;
        private IInAppPurchaseManager purchaseManager;
        public event EventHandler<EventArgs> OnItemPurchased;
        private IssueImageView ivIssueCover;
        /// <summary>
        /// Resolved lazily on first access, which also attaches the image progress bar to the cover
        /// view. InitControls triggers that first access when it wires the cover click.
        /// </summary>
        private IssueImageView IvIssueCover
        {
            get
            {
                if (ivIssueCover == null)
                {
                    ivIssueCover = View.FindViewById<IssueImageView>(Resource.Id.iv_issue_cover);
                    ivIssueCover.ProgressBar = View.FindViewById<ProgressBar>(Resource.Id.pb_issue_image);
                }
                return ivIssueCover;
            }
        }

        private Button btnCancelDownload;
        private ButtonTriangleMark btnToc;
        private View btnTocSeparator;
        private ButtonTriangleMark btnPreview;
        private ButtonTriangleMark btnMore;
        private CircleView isDownloaded;
        private TextView tvWebsite;

        private LinearLayout llIssueView;

        /// <summary>
        /// Relies on InitControls having found llIssueView.
        /// </summary>
        public bool Visible
        {
            get { return llIssueView.Visibility == ViewStates.Visible; }
            set { llIssueView.Visibility = value.ToViewState(); }
        }
        private CustomRatingBar ratingBar;
        private bool isDisposing = false;

        IServiceFactory Factory { get { return Services.Utils.FactoryFacade.Factory; } }

        public IssueView(BaseActionBarActivity view)
        {
            View = view;
            // One purchase manager per view; it is installed on the purchase service right before
            // each purchase or restore request.
            purchaseManager = new PlayStoreInAppPurchaseManager (view, Factory);
            InitControls();
        }

        /// <summary>
        /// Called from the constructor. The factory event handlers added here are removed again in
        /// Dispose. Every control except btnMore is used without a null check, so each must exist
        /// in the activity's layout.
        /// </summary>
        public void InitControls()
        {
            Factory.Purchases.OnPurchaseComplete += PurchaseComplete;
            Factory.CDN.DownloadPreviewItemFinished += OnImageDownloadFinished;
            Factory.CDN.DownloadFullIssueFinished += DownloadIssueFinish;
            Factory.CDN.DownloadFullIssueProgressChanged += DownloadIssueProgressChange;
            Factory.Purchases.OnRestoreComplete += RestorePurchasesComplete;
            View.OnPurchaseRequested += () => RestorePurchase();

            btnPreview = View.FindViewById<ButtonTriangleMark>(Resource.Id.btn_issue_preview);
            btnToc = View.FindViewById<ButtonTriangleMark>(Resource.Id.btn_issue_toc);
            btnTocSeparator = View.FindViewById<View>(Resource.Id.btn_toc_separator);
            btnCancelDownload = View.FindViewById<Button>(Resource.Id.btn_cancel_download);
            btnMore = View.FindViewById<ButtonTriangleMark>(Resource.Id.btn_issue_more);
            isDownloaded = View.FindViewById<CircleView>(Resource.Id.downloaded_indicator);
            ratingBar = View.FindViewById<CustomRatingBar>(Resource.Id.rating_control);
            llIssueView = View.FindViewById<LinearLayout>(Resource.Id.ll_issue_view);
            tvWebsite = View.FindViewById<TextView>(Resource.Id.tv_issue_website);
            tvWebsite.Click += OnWebSiteClick;
            btnPreview.Click += OnShowPreviewClick;
            btnToc.Click += OnShowTocClick;
            btnCancelDownload.Click += CancelDownload;
            IvIssueCover.Click += OnCoverImageClick;
            if (btnMore != null)
            {
                btnMore.Click += OnMoreButtonClick;
            }
        }
        private void OnWebSiteClick(object sender, EventArgs e)
        {
            // Opens the publisher URL in the in-app web viewer, with the option to browse outside
            // the app.
            WebViewModel webViewModel = new WebViewModel() { Url = model.PublisherUrl, ShowsBrowseOutsideButton = true };
            MWModel.MWNavItem navItem = new MWModel.MWNavItem(Screens.WebViewer, webViewModel, true);
            View.GoTo(navItem); ;
        }
        /// <summary>
        /// One handler serves both the issue model and the payment view model. Property names are
        /// taken from lambda expressions, so they follow renames of those properties.
        /// </summary>
        private void PropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Extensions.GetPropertyName<IssueViewModel>( l => l.IsIssueDownloading ))
            {
                DisplayDownloadIndicationItems();
                // When the downloading flag changes, the progress bar restarts from the model's
                // initial progress.
                PBIssueDownload.Progress = model.InitialProgress;
            }
            else if (e.PropertyName == Extensions.GetPropertyName<IssueViewModel>(l => l.SelectedPaymentModel))
            {
                // The null check matters because RequestDownload resets SelectedPaymentModel to
                // null after starting a download, which raises this handler again.
                if (model.SelectedPaymentModel != null)
                {
                    // Actions other than these three are ignored.
                    switch(model.SelectedPaymentModel.Action)
                    {
                        
                        case PaymentModelActionType.Purchase:
                            TriggerPurchase();
                            break;
                        case PaymentModelActionType.Download:
                            DownloadIssue(model.SelectedPaymentModel);
                            break;
                        case PaymentModelActionType.Open:
                            OpenIssue();
                            break;
                    }
                        }
            } else if (e.PropertyName == Extensions.GetPropertyName<PaymentModelsViewModel>(l => l.DisplayedPaymentModels))
            {
                RefreshPaymentModelList();
            }
        }
        private void DisplayDownloadIndicationItems()
        {
            if (model != null)
            {
                // Invisible rather than Gone, so the hidden cancel button and progress bar keep
                // their layout space.
                ViewStates visibilityState = model.IsIssueDownloading ? ViewStates.Visible : ViewStates.Invisible;
                if (btnCancelDownload.Visibility != visibilityState)
                {
                    btnCancelDownload.Visibility = visibilityState;
                }
                if (PBIssueDownload.Visibility != visibilityState)
                {
                    PBIssueDownload.Visibility = visibilityState;
                }
            }
        }
        private void OnImageDownloadFinished(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            IssueCDNToken token = e.UserState as IssueCDNToken;
            // Only a cover (the first preview image) finished without error or cancellation is used;
            // downloads of other item types share this event.
            if (token != null && (!e.Cancelled && e.Error == null) && token.Issue != null && token.ItemType == IssueFileItemTypes.PreviewImage)
            {
                // The model is read on the UI thread, at the moment the image is applied, and the
                // cover is reloaded only if the model still shows the same issue.
                View.RunOnUiThread(() =>
                {
                    if (model != null && model.Issue == token.Issue)
                    {
                        ReloadImage();
                    }
                });
            }
        }
        public void RequestImageDownload()
        {
            model.RequestCoverDownload();
        }
        /// <summary>
        /// Does nothing until the cover file exists. OnImageDownloadFinished calls it again once
        /// the download completes.
        /// </summary>
        public void ReloadImage()
        {
            if (model.IsCoverDownloaded)
            {
                model.CoverImagePath.LoadImageAsync(IvIssueCover);
            }
        }
        /// <summary>
        /// Requires a non-null model with an Issue. The old model and payment view model are
        /// unsubscribed first, so only the current pair reaches PropertyChange.
        /// </summary>
        public void SetModel(IssueViewModel model)
        {
            if (this.model != null)
            {
                this.model.PropertyChanged -= PropertyChange;
            }
            if(paymentViewModel != null)
            {
                paymentViewModel.PropertyChanged -= PropertyChange;
            }
            this.model = model;
            Factory.Preferences.CurrentTitle = model.Issue.PublicationId;
            model.PropertyChanged += PropertyChange;
            SetPaymentOption();

            View.SetItemText(Resource.Id.tv_issue_name, model.Issue.Title);
            View.SetItemText(Resource.Id.tv_issue_descrpition, model.DescriptionTrimmed);
            View.SetItemText(Resource.Id.tv_page_no, "{0}: {1}", View.GetString(Resource.String.page_no_caption), model.Issue.PageCount);
            View.SetItemText(Resource.Id.tv_downloaded_size, "{0}: {1}", View.GetString(Resource.String.downloaded_size_cation), model.ContentSizeText);
            View.SetItemText(Resource.Id.tv_published_date, "{0}: {1}", View.GetString(Resource.String.published_text), model.PublishedDate);
            View.SetItemText(Resource.Id.tv_has_media, "{0}: {1}", View.GetString(Resource.String.media_avaliable_text), model.HasMediaTitle);
            View.SetItemText(Resource.Id.tv_issue_publisher, "{0}: {1}", View.GetString(Resource.String.publisher_text), model.PublisherTitle);
            View.SetItemText(Resource.Id.tv_issue_website, "{0}: {1}", View.GetString(Resource.String.website_text), model.PublisherUrl);
            View.SetItemText(Resource.Id.iv_issue_category_value, model.TitleName);
            // Runs asynchronously and overwrites the size text set just above when the computed
            // size arrives.
            SetDownloadSize();

            // Clears the downloading flag before the model recomputes its download status.
            model.IsIssueDownloading = false;
            model.SetDownloadStatus();
            View.RunOnUiThread(() =>
                     {
                         SetCoverImage();
                         btnToc.Enabled = model.IsTocEnabled;
                         btnPreview.Enabled = model.IsPreviewEnabled;
                         if (isDownloaded != null)
                         {
                             // The green indicator is shown or hidden only after its async check
                             // completes. SetStyle runs only when the layout contains the
                             // indicator.
                             model.ShouldShowGreenIndicationCircleAsync().ContinueOnCurrentThread(rez =>
                             {
                                 isDownloaded.Visibility = rez.Result.ToViewState();
                             });

                             SetStyle();
                         }
                     });
            // The rating handler is detached while the stored rating loads, so setting Rating from
            // code is not sent back through RateItemAsync. It is reattached in the continuation,
            // and removing it first avoids a second subscription when SetModel runs again.
            ratingBar.RatingBarChange -= OnRatingBarChange;
            model.Factory.Statistics.GetItemRatingAsync(ProductItemType.Issue, model.Issue.Id.ToString()).ContinueOnCurrentThread(rez =>
            {
                float rating = DEFAULT_RATING;
                // The user's own rating takes precedence over the average. A faulted call or a
                // null result keeps the 3.0 default.
                if (!rez.IsFaulted && rez.Result != null)
                {
                    if (rez.Result is UserItemRating)
                    {
                        rating = (rez.Result as UserItemRating).UserRating;
                    } else
                    {
                        rating = rez.Result.AverageRating;
                    }
                }
         
                this.ratingBar.Rating = rating;
                ratingBar.RatingBarChange += OnRatingBarChange;
            });
            Factory.Preferences.CurrentTitle = model.Issue.PublicationId;
        }

        private void OnRatingBarChange(object sender, Android.Widget.RatingBar.RatingBarChangeEventArgs e)
        {
            if (model != null)
            {
                // Math.Round uses banker's rounding here, so 2.5 is sent as 2 and 3.5 as 4.
                model.Factory.Statistics.RateItemAsync(ProductItemType.Issue, model.Issue.Id.ToString(), (int)Math.Round(e.Rating));
            }
        }

        private void OnMoreButtonClick(object sender, EventArgs e)
        {
            var navItem = ViewModelFactory.CreateViewIssueNavItem(model, false);
            View.AppRouter.GoTo(navItem, false, View);
        }
        private void OnCoverImageClick(object sender,EventArgs e)
        {
            // A cover tap opens the issue only when this view is hosted by the issues grid;
            // elsewhere the tap does nothing.
            if (View is IssuesGridActivity)
            {
                OpenIssue();
            }
        }
        private void OnShowPreviewClick(object sender, EventArgs e)
        {
            var previewVM = ViewModelFactory.PreviewIssueViewModel(model.Issue);
            // If the issue has no preview pages, the click does nothing.
            if (previewVM.IsPreviewPagesEnabled)
            {
                var navItem = ViewModelFactory.CreatePreviewIssueNavItem(previewVM);
                View.AppRouter.GoTo(navItem, false, View);
            }
        }
        public void OnShowTocClick(object sender, EventArgs e)
        {
            var navItem = ViewModelFactory.CreateTocNavItem(model.Issue);
            View.AppRouter.GoTo(navItem, false, View);
        }

        public void CancelDownload(object sender, EventArgs e)
        {
			model.CancelFullIssueDownload();
        }
        private void SetCoverImage()
        {
            if(model.IsCoverDownloaded)
            {
                ReloadImage();
            } else {
                RequestImageDownload();
            }
        }

        private void OpenIssue()
        {
            var navItem = ViewModelFactory.CreateViewIssueNavItem(model);
            View.AppRouter.GoTo(navItem, false, View);
        }

        private void DownloadIssue(ItemPaymentViewModel paymentModel)
        {
            // Ignored while a download is running. When offline, a network prompt is shown instead
            // of starting the download.
            if (model.IsIssueDownloading == false)
            {
                if (model.Factory.Device.IsOnline == true)
                {
                    if (model.HasMedia == true)
                    {
                        ConfirmDialog dialog = ConfirmDialog.Create(View);
                        dialog.Message = View.GetString(Resource.String.media_available_message_do_you_want_to_download_it);
                        dialog.FooterText = View.GetString(Resource.String.media_can_uses_lot_of_megabytes);
                        dialog.OkButtonText = View.GetString(Resource.String.yes_lower_case);
                        dialog.CancelButtonText = View.GetString(Resource.String.no_lower_case);
                        // Both answers start a download. Yes includes the media and No leaves it
                        // out.
                        dialog.ConfirmAction = () =>
                        {
                            RequestDownload(paymentModel);
                        };
                        dialog.CancelAction = () =>
                        {
                            RequestDownload(paymentModel, false);
                        };
                        dialog.Start();
                    } else
                    {
                        RequestDownload(paymentModel);
                    }
                }
                else
                {
                    View.AppRouter.ShowNetworkConnectionIsNeeded(View);
                }
            }
        }
        private void RequestDownload(ItemPaymentViewModel pm, bool includeMedia = true)
        {
            model.DownloadFullIssue(pm, includeMedia);
            // Clears the selection once the download has started. The resulting property change is
            // ignored by the null check in PropertyChange. The grid screen and nav bar are then
            // refreshed to reflect the new state.
            model.SelectedPaymentModel = null;
            View.AppRouter.RefreshViewModelForScreens(Screens.IssueGrid);

            View.NavBarModel.Refresh();
        }

        private void DownloadIssueFinish(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Only a download of the issue currently shown is handled; the model is checked on the
            // UI thread, since it may have been replaced while the download ran.
            var token = e.UserState as IssueCDNToken;
            if (token == null)
            {
                return;
            }
            View.RunOnUiThread(() =>
            {
                if (model == null || token.Issue != model.Issue)
                {
                    return;
                }
                // On cancel or error the view stops showing the download, refreshes the payment
                // list and stays on this screen.
                if (e.Cancelled || e.Error != null)
                {
                    model.IsIssueDownloading = false;
                    RefreshPaymentModelList();
                    return;
                }
                // On success the progress bar is filled and the issue is marked as a first-time
                // download. The back stack is refreshed and the app navigates into the issue.
                PBIssueDownload.Progress = 100;
                model.IsIssueDownloading = false;
                model.IsFirstTimeDownload = true;

                RefreshPaymentModelList();
                var navItem = ViewModelFactory.CreateViewIssueNavItem(model);
                View.AppRouter.RefreshViewModelsInBackstackAsync();
                View.AppRouter.GoTo(navItem, false, View);
            });
        }

        private void DownloadIssueProgressChange(object sender, ValvoLin.Utilities.ItemDownloadProgressChangedEventArgs e)
        {
            var token = e.UserState as IssueCDNToken;
            // Progress events for other issues are ignored.
            if (token != null && token.Issue == model.Issue)
            {
                View.RunOnUiThread(() =>
                {
                    PBIssueDownload.Progress = e.ProgressPercentage;
                });
            }
        }
        private void SetStyle()
        {
            // When disabled, the TOC button and its separator are hidden. The preview button stays
            // visible and only switches to the inactive text color.
            var colorToc = model.IsTocEnabled ? model.Style.TextButtonColorActive : model.Style.TextButtonColorInactive;
            btnToc.TriangleColor = model.Style.TriangleColorActive.ToColor();
            btnToc.SetTextColor(colorToc.ToColor());
            if (model.IsTocEnabled == false)
            {
                btnToc.Visibility = ViewStates.Invisible;
                btnTocSeparator.Visibility = ViewStates.Invisible;
            } else
            {
                btnToc.Visibility = ViewStates.Visible;
                btnTocSeparator.Visibility = ViewStates.Visible;
            }

            var colorPreview = model.IsPreviewEnabled ? model.Style.TextButtonColorActive : model.Style.TextButtonColorInactive;
            btnPreview.TriangleColor = model.Style.TriangleColorActive.ToColor();
            btnPreview.SetTextColor(colorPreview.ToColor());
            if (btnMore != null)
            {
                // The More button uses the same third color for its triangle and its text.
                btnMore.TriangleColor = model.Style.TextButtonColorActiveThree.ToColor();
                btnMore.SetTextColor(model.Style.TextButtonColorActiveThree.ToColor());
            }
        }
        private void SetPaymentOption()
        {
            if(paymentViewModel != null)
            {
                paymentViewModel.PropertyChanged -= PropertyChange; 
            }
            paymentViewModel = new PaymentModelsViewModel(model.Issue);
            paymentViewModel.DisplayedPaymentModels.Reverse();
            paymentViewModel.PropertyChanged += PropertyChange;
            paymentAdapter = new PaymentAdapter(View, paymentViewModel);
            // The list is optional in the layout. The adapter and its selection handler are
            // attached on the UI thread.
            llPaymentOption = View.FindViewById<ListView>(Resource.Id.llPaymentOption);
            if(llPaymentOption != null)
            {
                View.RunOnUiThread(() =>
                {
                    llPaymentOption.Adapter = paymentAdapter;
                    // A selection in the adapter is written to model.SelectedPaymentModel, which
                    // reaches PropertyChange.
                    this.paymentAdapter.SelectedPaymentModel += SelectedPaymentModel;
                });
            }
        }

        private void SelectedPaymentModel(object sender, PaymentModelSelectedEventArgs e)
        {
            model.SelectedPaymentModel = e.SelectedModel;
        }

        private void TriggerPurchase()
        {
            ItemPaymentModel paymentModel = model.SelectedPaymentModel;
            // A single-item purchase of an issue that is not the newest asks for confirmation
            // first. Any other purchase is requested directly.
            if (!model.Issue.IsNewest && paymentModel.PaymentStrategy == PaymentStrategies.SingleItem)
            {
                ConfirmDialog dialog = ConfirmDialog.Create(View);
                dialog.Message = View.GetString(Resource.String.purchase_of_the_old_issue_message);
                dialog.OkButtonText = View.GetString(Resource.String.OK);
                dialog.ConfirmAction = () =>
                {
                    model.Factory.Purchases.SetInAppPurchaseManager(purchaseManager );
                    model.SelectedPaymentModel.ToPurchaseViewModel().RequestPurchase();
                };
                dialog.Start();
            }else {
                model.Factory.Purchases.SetInAppPurchaseManager(purchaseManager);
                model.SelectedPaymentModel.ToPurchaseViewModel().RequestPurchase();
            }
        }

        private void RestorePurchase()
        {
            model.Factory.Purchases.SetInAppPurchaseManager(purchaseManager);
            model.Factory.Purchases.RestorePastPurchases();
        }
        private void RefreshPaymentModelList()
        {
            if(paymentAdapter != null)
            {
                paymentAdapter.NotifyDataSetChanged();
                llPaymentOption.Adapter = paymentAdapter;
            }
        }
        /// <summary>
        /// Handles the factory purchase event. An error shows a toast with the message. On success
        /// the indicator check is started before the payment options are refreshed and
        /// OnItemPurchased is raised, and its result is awaited last.
        /// </summary>
        private async void PurchaseComplete(object sender, PurchaseCompletedEventArgs e)
        {
            if(e.Status == PurchaseCompletionStatus.Error)
            {
                Android.Widget.Toast.MakeText(View, string.Join(",", new string[] { e.Message }), ToastLength.Long).Show();
            } else if(e.Status == PurchaseCompletionStatus.Success)
            {
                var readIndicator = model.ShouldShowGreenIndicationCircleAsync();
                paymentViewModel.RefreshPaymentModels();
                paymentViewModel.DisplayedPaymentModels.Reverse();
                if (OnItemPurchased != null)
                {
                    OnItemPurchased(this, new EventArgs());
                }
                isDownloaded.Visibility = (await readIndicator).ToViewState();
            }
        }

        private void RestorePurchasesComplete(System.Collections.Generic.List<string> messages, string status)
        {
            // The payment options are refreshed on the UI thread.
            View.RunOnUiThread(() =>
            {
                paymentViewModel.RefreshPaymentModels();
            });
        }
        /// <summary>
        /// Any exception while computing the size is swallowed, which leaves the size text that
        /// SetModel wrote.
        /// </summary>
        private async void SetDownloadSize()
        {
            try
            {
                string size = await model.GetContentSizeAsync();
                View.SetItemText(Resource.Id.tv_downloaded_size, "{0}: {1}", View.GetString(Resource.String.downloaded_size_cation), size);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detaches from the factory purchase and CDN events and from both view models, then
        /// unhooks the button and cover clicks.
        /// </summary>
        public void Dispose()
        {
            Factory.Purchases.OnPurchaseComplete -= PurchaseComplete;
            Factory.CDN.DownloadPreviewItemFinished -= OnImageDownloadFinished;
            Factory.CDN.DownloadFullIssueFinished -= DownloadIssueFinish;
            Factory.CDN.DownloadFullIssueProgressChanged -= DownloadIssueProgressChange;
            Factory.Purchases.OnRestoreComplete -= RestorePurchasesComplete;
            Factory.Purchases.DiscardInAppPurchaseManager(null);
            if (model != null)
            {
                model.PropertyChanged -= PropertyChange;
            }
            if (paymentViewModel != null)
            {
                paymentViewModel.PropertyChanged -= PropertyChange;
            }

            btnPreview.Click -= OnShowPreviewClick;
            btnToc.Click -= OnShowTocClick;
            btnCancelDownload.Click -= CancelDownload;

            ivIssueCover.Click -= OnCoverImageClick;
            if (btnMore != null)
            {
                btnMore.Click -= OnMoreButtonClick;
            }
        }
    }
}
