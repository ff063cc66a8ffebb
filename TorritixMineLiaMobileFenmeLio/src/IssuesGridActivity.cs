/*
 * Displays a grid of issues for one title, with a separate view for the last issue, a search
 * filter and per-cell cover thumbnails. IssuesGridActivity takes its IssueGridViewModel from the
 * router, starts a reload, and replays any push message stored in shared preferences. When the
 * model raises "IssueVMS" or "Filter", the activity rebuilds the grid adapter. CDN
 * thumbnail-finished events make the matching cell reload its image. Each IssueGridViewItem keeps
 * its child views in an IssueGridViewItemHolder stored in Tag, and listens to the CDN until its
 * own issue's thumbnail arrives. OnDestroy detaches the handlers and disposes the last-issue view
 * and the model.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
	using System;
	using System.ComponentModel;
	using System.Linq;
	using System.Threading.Tasks;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Runtime;
	using Android.Support.V7.Widget;
	using Android.Views;
	using Android.Widget;
	using Torritix.MineLia.Mobile.Domain;
	using Torritix.MineLia.Mobile.Services;
	using Torritix.MineLia.Mobile.ViewModels;
	using View = Android.Views.View;

	/// <summary>
	/// Portrait-locked; Screen and NavModel let the router identify this page as the issue grid.
	/// </summary>
	[Activity(Label = "IssuesGridActivity", Theme = "@style/TorriTix.Theme.Light", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class IssuesGridActivity : ModelBaseActionBarActivity<IssueGridViewModel>, IMWNavigationPage
	{
		/// <summary>
		/// Replaced on each RefreshGridView; DetachEventListeners disposes only the current
		/// instance.
		/// </summary>
		private IssuesGridViewAdapter adapter;
		/// <summary>
		/// Shows Model.LastIssue; its purchase event triggers a grid rebuild.
		/// </summary>
		private IssueView lastIssueView;
		private GridView issuesGridView;

		public GlobalLayoutListener globalLayoutListener;

		public IViewModel NavModel
		{
			get;
			private set;
		}

		public Screens Screen
		{
			get { return Screens.IssueGrid; }
		}

		protected override int ContentViewId
		{
			get
			{
				return Resource.Layout.IssuesGridLayout;
			}
		}

		/// <summary>
		/// The order matters: InitControls must find the grid and create lastIssueView before
		/// SetModel uses them, and push handling needs Model to be set. The home button stays
		/// visible only when Model.IsMutltiTitle is true.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			InitControls();
			SetModel();
			CheckForPushMessage();

			if (!Model.IsMutltiTitle)
			{
				HideHomeButton();
			}
		}

		protected override void SetContentView()
		{
			SetContentView(Resource.Layout.IssuesGridLayout);
		}

		/// <summary>
		/// Replays a message saved under the GCM keys, then removes both keys so the message is
		/// handled once. A null or empty type skips everything.
		/// </summary>
		private void CheckForPushMessage()
		{
			var storedMessageType = Factory.SharedPreferences.StringForKey(ConstKeys.GCM_MESSAGE_TYPE);

			if (!string.IsNullOrEmpty(storedMessageType))
			{
				var message = new PushNotificationMessage();
				message.MessageType = storedMessageType;
				message.MessageContent = Factory.SharedPreferences.StringForKey(ConstKeys.GCM_MESSAGE_CONTENT);
				HandlePushMessage(message);

				Factory.SharedPreferences.RemoveKey(ConstKeys.GCM_MESSAGE_TYPE);
				Factory.SharedPreferences.RemoveKey(ConstKeys.GCM_MESSAGE_CONTENT);
			}
		}

		private void InitControls()
		{
			// This subscription is removed in DetachEventListeners.
			Factory.CDN.DownloadIssueThumbnailFinished += OnImageDownloadFinished;
			issuesGridView = FindViewById<GridView>(Resource.Id.issues_gridview);
			issuesGridView.Focusable = false;
			issuesGridView.ItemClick += OnItemClick;

			lastIssueView = new IssueView(this);
			lastIssueView.OnItemPurchased += OnItemPurchased;

			// Clears only FilterEnabled; the query stays in Model.Filter, which
			// OnCreateOptionsMenu puts back into the search box.
			this.OnCloseSearchMenu = (s, e) =>
			{
				this.Model.FilterEnabled = false;
			};

			// An empty query turns filtering off instead of filtering by an empty string.
			this.OnSearchTextChange = (s, e) =>
			{
				if (string.IsNullOrEmpty(e.Query))
				{
					this.Model.FilterEnabled = false;
				}
				else
				{
					this.Model.Filter = e.Query;
				}
			};
		}

		/// <summary>
		/// Async void handler: loads the issue and its publication off the UI thread, then
		/// navigates after the await. e.Position indexes Model.IssueVMS, so the adapter's order
		/// must match that list.
		/// </summary>
		private async void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var issue = await Task.Factory.StartNew<IssueViewModel>(() =>
			{
				var issueModel = this.Model.Factory.Issues.ById(this.Model.IssueVMS[e.Position].Issue.Id);
				var pubModel = this.Model.Factory.Publications.ById(issueModel.PublicationId);
				return new IssueViewModel(issueModel, pubModel, this.Model.Factory, false);
			});

			var navItem = ViewModelFactory.CreateViewIssueNavItem(issue, true);
			AppRouter.GoTo(navItem, false, this);
		}

		/// <summary>
		/// Model is cast with as, so a router entry of another type leaves it null and the next
		/// line throws. RefreshItemsAsync is not awaited: the grid is built here only if items
		/// already exist, otherwise when the "IssueVMS" notification arrives.
		/// </summary>
		private void SetModel()
		{
			Model = this.AppRouter.CurrentNonModal.ViewModel as IssueGridViewModel;

			Model.PropertyChanged += PropertyChange;
			Model.Offset = 1;
			Model.RefreshItemsAsync(-1, 0);
			Factory.Preferences.CurrentTitle = Model.Title.Id;

			if (Model.ItemsCount > 0)
			{
				this.SetLastIssueView();
				RefreshGridView();
			}
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Called again when the menu is recreated; restores the saved filter text and the
			// share content.
			var rez = base.OnCreateOptionsMenu(menu);

			if (Model != null && !string.IsNullOrEmpty(Model.Filter))
			{
				ActionBarMenu.SetSearchText(Model.Filter);
			}

			this.SetShareContent();

			return rez;
		}

		/// <summary>
		/// Ignores cancelled, failed and non-PageThumb downloads. On the UI thread it takes the
		/// issue's index in IssueVMS and reloads the grid child at that index, but only if that
		/// child is an IssueGridViewItem.
		/// </summary>
		private void OnImageDownloadFinished(object sender, AsyncCompletedEventArgs e)
		{
			var token = e.UserState as IssueCDNToken;
			if (token == null ||
				e.Cancelled ||
				e.Error != null ||
				token.Issue == null ||
				token.ItemType != IssueFileItemTypes.PageThumb)
			{
				return;
			}

			RunOnUiThread(() =>
				{
					var model = Model.IssueVMS.FirstOrDefault(m => m.Issue == token.Issue);

					if (model != null)
					{
						int index = Model.IssueVMS.IndexOf(model);
						var view = issuesGridView.GetChildAt(index);
						var item = view as IssueGridViewItem;
						if (item != null)
						{
							item.ReloadImage();
						}
					}
				});
		}

		/// <summary>
		/// "IssueVMS" updates the last-issue view, the grid and the share content on the UI thread.
		/// "Filter" updates visibility on the calling thread; RefreshGridView posts to the UI
		/// thread itself.
		/// </summary>
		public void PropertyChange(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IssueVMS")
			{
				RunOnUiThread(() =>
					{
						this.SetLastIssueView();
						RefreshGridView();
						this.SetShareContent();
					});
			}
			else if (e.PropertyName == "Filter")
			{
				this.SetLastIssueVisibility();
				RefreshGridView();
			}
		}

		private void SetLastIssueVisibility()
		{
			// The last issue is shown only when filtering is off and the model displays it.
			this.lastIssueView.Visible = !this.Model.FilterEnabled && this.Model.DisplaysLastIssue;
		}

		private void OnItemPurchased(object sender, EventArgs e)
		{
			RefreshGridView();
		}

		protected override void OnDestroy()
		{
			// Handlers are cleared after the view model is torn down and before the base call.
			this.DestoryViewModel();
			this.OnCloseSearchMenu = null;
			this.OnSearchTextChange = null;
			base.OnDestroy();
		}

		private void DestoryViewModel()
		{
			// Listeners are detached first, while Model and lastIssueView are still non-null, so
			// their handlers can actually be removed.
			DetachEventListeners();
			if (lastIssueView != null)
			{
				lastIssueView.Dispose();
				lastIssueView = null;
			}

			if (Model != null)
			{
				Model.Dispose();
				Model = null;
			}
		}

		private void DetachEventListeners()
		{
			if (adapter != null)
			{
				adapter.Dispose();
			}

			if (issuesGridView != null)
			{
				issuesGridView.ItemClick -= OnItemClick;
			}

			if (Model != null)
			{
				Model.PropertyChanged -= PropertyChange;
			}

			if (lastIssueView != null)
			{
				lastIssueView.OnItemPurchased -= OnItemPurchased;
			}

			Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;
		}

		private void SetLastIssueView()
		{
			// Does nothing when there is no model or last issue, so visibility stays as it was.
			if (Model == null || Model.LastIssue == null)
			{
				return;
			}
			lastIssueView.SetModel(Model.LastIssue);
			this.SetLastIssueVisibility();
		}

		/// <summary>
		/// Fills the configured share-URL format with the last issue's id and attaches its medium
		/// cover path. Without a last issue, the share content is left unchanged.
		/// </summary>
		private void SetShareContent()
		{
			if (Model.LastIssue != null)
			{
				string message = string.Format(Factory.Configuration.GetConfig().ShareUrls.ShareIssueUrlFormat, Model.LastIssue.Issue.Id);
				string filePath = Factory.Storage.GetIssueItemPath(Model.LastIssue.Issue, IssueFileItemTypes.CoverImage, (int)IssueImageResolutions.Medium);
				ActionBarMenu.SetShareContent(message, filePath);
			}
		}

		private void RefreshGridView()
		{
			// Assigning a new adapter makes the GridView rebuild all visible cells from the
			// current Model.
			RunOnUiThread(() =>
				{
					adapter = new IssuesGridViewAdapter(this, Model);
					issuesGridView.Adapter = adapter;
				});
		}

		private void OnRenderingFinish(object sender, EventArgs e)
		{
			// Detaches globalLayoutListener from the grid's view tree so later layout passes no
			// longer reach it.
			issuesGridView.ViewTreeObserver.RemoveGlobalOnLayoutListener(globalLayoutListener);
		}

		/// <summary>
		/// Same rule as OnSearchTextChange, for the support-library SearchView event.
		/// </summary>
		private void SearchText(object sender, Android.Support.V7.Widget.SearchView.QueryTextChangeEventArgs e)
		{
			if (string.IsNullOrEmpty(e.NewText))
			{
				this.Model.FilterEnabled = false;
			}
			else
			{
				this.Model.Filter = e.NewText;
			}
		}
	}

	/// <summary>
	/// Forwards Android's global-layout callback to OnRenderingFinish, once per layout pass while
	/// registered.
	/// </summary>
	public class GlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
	{
		public void OnGlobalLayout()
		{
			if (OnRenderingFinish != null)
			{
				OnRenderingFinish(this, new EventArgs());
			}
		}

		public event EventHandler OnRenderingFinish;
	}

	/// <summary>
	/// Register gives the class this Java name so layouts can inflate it.
	/// </summary>
	[Register("torritix.minelia.mobile.presentation.IssueGridViewItem")]
	public class IssueGridViewItem : LinearLayout, IGridViewItem
	{
		private IssueViewModel model;

		private IssueImageView imageView;

		private CircleCheckBox ccbIsSelected;

		public IViewModel Model
		{
			get { return model; }
		}

		public IssueGridViewItem(Context context)
			: base(context)
		{
		}

		public IssueGridViewItem(Context context, Android.Util.IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		public IssueGridViewItem(Context context, Android.Util.IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}

		public IssueGridViewItem(IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		public void SetAsMultiRowItem(int leftPadding)
		{
			// Assumes LayoutParameters is a LinearLayout.LayoutParams; reassigning it triggers a
			// new layout.
			var layoutParameters = LayoutParameters as LayoutParams;
			layoutParameters.LeftMargin = leftPadding;
			LayoutParameters = layoutParameters;
		}

		/// <summary>
		/// Must run before any binding, because the binding methods and ReloadImage cast Tag to the
		/// holder. The downloaded circle stays hidden until a binding decides.
		/// </summary>
		public void InitHolder()
		{
			var holder = new IssueGridViewItemHolder();

			holder.Title = FindViewById<TextView>(Resource.Id.issuegriditem_title);
			holder.IsDownloaded = FindViewById<CircleView>(Resource.Id.issuegriditem_isdownloaded);
			holder.IsDownloaded.Visibility = ViewStates.Gone;
			holder.ImageView = FindViewById<IssueImageView>(Resource.Id.issuegriditem_imageview);
			imageView = holder.ImageView;
			holder.ImageView.SetWillNotCacheDrawing(false);
			holder.ImageView.SetWillNotDraw(false);
			holder.ImageView.ProgressBar = FindViewById<LinearLayout>(Resource.Id.issue_progress);
			ccbIsSelected = FindViewById<CircleCheckBox>(Resource.Id.issuegriditem_ccb);
			Tag = holder;
		}

		/// <summary>
		/// Clears the previous bitmap so a reused cell does not show the old cover. When
		/// isScrolling is true, only the cheap fields are set and no image is loaded. Otherwise the
		/// green-circle query starts first and runs while the thumbnail check happens off the UI
		/// thread.
		/// </summary>
		public async Task BindModelOnHolder(IssueViewModel model, bool isScrolling = false)
		{
			this.model = model;
			var holder = (IssueGridViewItemHolder)Tag;
			holder.Title.Text = model.Issue.Title;
			holder.Model = model;
			holder.ImageView.SetImageBitmap(null);
			holder.ImageView.Tag = model.Issue.Id;
			holder.ImageView.IsUpdated = model.IsUpdateNeeded;
			holder.ImageView.Text = model.Factory.Strings.UPDATED;
			holder.ImageView.TriangleColor = model.Style.TriangleColorUpdate.ToColor();

			if (!isScrolling)
			{
				ccbIsSelected.CircleColor = model.Style.CheckBoxCircleColor.ToColor();
				var isDownloadTask = model.ShouldShowGreenIndicationCircleAsync();
				var isDownloaded = await Task.Factory.StartNew<bool>(() => model.IsThumbnailCoverDownloaded);

				if (isDownloaded)
				{
					ReloadImage();
				}
				else
				{
					RequestImageDownload();
				}

				CircleView isDownloadedCircleView = holder.IsDownloaded;
				ViewStates viewState = (await isDownloadTask).ToViewState();
				isDownloadedCircleView.Visibility = viewState;
				this.Click += HandleClick;
			}
		}

		private void HandleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Synchronous variant. With loadIsDownloadedData false it uses the cached
		/// ShowGreenIndicationCircle, leaving visibility unchanged when that value is null.
		/// </summary>
		public void SetModel(IssueViewModel model, bool loadIsDownloadedData = true)
		{
			var holder = (IssueGridViewItemHolder)Tag;
			this.model = model;

			holder.Title.Text = model.Issue.Title;
			if (loadIsDownloadedData)
				model.ShouldShowGreenIndicationCircleAsync().ContinueOnCurrentThread((rez) =>
					{
						holder.IsDownloaded.Visibility = rez.Result.ToViewState();
					});
			else
				if (model.ShowGreenIndicationCircle.HasValue)
				holder.IsDownloaded.Visibility = model.ShowGreenIndicationCircle.Value.ToViewState();

			holder.ImageView.SetWillNotCacheDrawing(false);
			holder.ImageView.SetWillNotDraw(false);
			// Here TriangleColorUpdate is parsed as a color string with Color.ParseColor.
			holder.ImageView.TriangleColor = Android.Graphics.Color.ParseColor(model.Style.TriangleColorUpdate);
			holder.ImageView.Tag = model.Issue.Id;
			holder.ImageView.IsUpdated = model.IsUpdateNeeded;
			holder.ImageView.Text = model.Factory.Strings.UPDATED;
			if (ccbIsSelected != null) ccbIsSelected.CircleColor = model.Style.CheckBoxCircleColor.ToColor();
			if (model.IsThumbnailCoverDownloaded)
			{
				ReloadImage();
			}
			else
			{
				RequestImageDownload();
			}
		}

		/// <summary>
		/// Subscribes before requesting, so a fast completion is not missed.
		/// OnImageDownloadFinished unsubscribes once this item's issue arrives.
		/// </summary>
		public void RequestImageDownload()
		{
			model.Factory.CDN.DownloadIssueThumbnailFinished += OnImageDownloadFinished;
			model.RequestCoverThumbnailDownload();
		}

		public void ReloadImage()
		{
			var holder = (IssueGridViewItemHolder)Tag;
			model.CoverThumbnailPath.LoadImageAsync(holder.ImageView);
		}

		/// <summary>
		/// Unsubscribes and recycles the current bitmap, so the image view must not draw it
		/// afterwards.
		/// </summary>
		public void Dispose()
		{
			model.Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;
			var drawable = imageView.Drawable as Android.Graphics.Drawables.BitmapDrawable;

			if (drawable != null)
			{
				drawable.Bitmap.Recycle();
			}
		}

		public string Text
		{
			get { return imageView.Text; }
			set { imageView.Text = value; }
		}

		public void UpdateState()
		{
			ccbIsSelected.Visibility = model.IsSelected.ToViewState();
		}

		/// <summary>
		/// The setter is ignored unless the model is selectable; otherwise it updates both the
		/// model and the check circle.
		/// </summary>
		public bool Checked
		{
			get
			{
				return model.IsSelected;
			}
			set
			{
				if (model.IsSelectable)
				{
					model.IsSelected = value;
					ccbIsSelected.Visibility = value.ToViewState();
				}
			}
		}

		public bool IsSelected
		{
			get { return model.IsSelected; }
		}

		/// <summary>
		/// Hides the check circle without changing model.IsSelected.
		/// </summary>
		public void Reset()
		{
			ccbIsSelected.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// Reacts only to a PageThumb completion whose issue is the same reference as this item's
		/// issue. Context must be an Activity to reach the UI thread.
		/// </summary>
		private void OnImageDownloadFinished(object sender, AsyncCompletedEventArgs e)
		{
			var token = e.UserState as IssueCDNToken;
			if (token != null &&
				!e.Cancelled &&
				e.Error == null &&
				token.Issue != null &&
				token.ItemType == IssueFileItemTypes.PageThumb &&
				token.Issue == model.Issue)
			{
				(Context as Android.App.Activity).RunOnUiThread(() =>
					{
						ReloadImage();

						// we are sure we received our issue image. Unregister the event handler
						model.Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;
					});
			}
		}
	}

	/// <summary>
	/// Stored in the item's Tag so child views are looked up only once, in InitHolder. Model is set
	/// only by BindModelOnHolder.
	/// </summary>
	public class IssueGridViewItemHolder : Java.Lang.Object
	{
		public TextView Title
		{
			get;
			set;
		}

		public CircleView IsDownloaded
		{
			get;
			set;
		}

		public IssueImageView ImageView
		{
			get;
			set;
		}

		public IssueViewModel Model;
	}
}
