/*
 * Shows a list of titles and keeps it in step with search, repository changes, CDN downloads and
 * screen changes. The activity takes its view model from the router, builds an IssuesListConfig
 * from the display width, and hands both to TitlesListAdapter. That adapter asks
 * TitlesAdapterProvider for each row and caches the views by position. The provider turns list
 * positions into a header, a footer, one big cell per title or a row of several small cells. Each
 * TitlesListItemSmall fills itself from a TitleViewModel, loads or requests its cover, and opens
 * the title's issue grid when tapped.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Android.App;
	using Android.Views;
	using Android.Widget;
	using Android.OS;
	using Android.Runtime;
	using Android.Support.V7.Widget;
	using Android.Content;
	using Android.Content.PM;
	using Android.Content.Res;
	using ValvoLin.Utilities.Services;
	using Torritix.MineLia.Mobile.Services;
	using Torritix.MineLia.Mobile.Domain;
	using Torritix.MineLia.Mobile.ViewModels;

	[Activity(
		Label = "TitlesListActivity",
		Theme = "@style/TorriTix.Theme.Light",
		ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden,
		ScreenOrientation = ScreenOrientation.Portrait)]
	public class TitlesListActivity :
		ModelBaseActionBarActivity<TitleListViewModel>, IMWNavigationPage
	{
		Handler handler = new Handler();
		ListView lvTitlesList;
		TitlesListAdapter adapter;

		public Screens Screen { get { return Screens.TitleGrid; } }

		public IViewModel NavModel { get; private set; }

		protected override int ContentViewId
		{
			get { return Resource.Layout.TitlesListScreen; }
		}

		/// <summary>
		/// InitControls must run before SetModel, because building the adapter config reads the
		/// list view's layout parameters.
		/// </summary>
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			Android.Debug.HV.ViewServer.Get(this).AddWindow(this);
			AttachEventHandlers();
			this.HideHomeButton();
			InitControls();
			SetModel();

			CheckForPushMessage();
			LoginOnFirstStartUpIfNeeded();
			EnableSearch();
		}

		/// <summary>
		/// Both handlers change Model.Filter and then rebuild the adapter, which recounts rows and
		/// drops every cached view. Closing the search clears the filter, so the full list returns.
		/// </summary>
		void EnableSearch()
		{
			OnCloseSearchMenu = (s, e) => {
				Model.Filter = string.Empty;
				this.adapter.NotifyDataSetChanged();
			};
			
			OnSearchTextChange = (s, e) => {
				Model.Filter = e.Query;
				this.adapter.NotifyDataSetChanged();
			};
		}

		void AttachEventHandlers()
		{
			this.Factory.CDN.DownloadFullIssueFinished += DownloadIssueFinish;
			this.Factory.Issues.OnRepositoryDataChanged += this.OnIssueRepositoryDataChange;
		}

		/// <summary>
		/// Acts only when the list shows big cells, where each list row holds exactly one title.
		/// e.Data is cast to a dictionary whose keys are matched against each title's ItemId. Every
		/// match becomes a data index, and only those rows are rebuilt, on the UI thread. Keys that
		/// match no loaded title are skipped.
		/// </summary>
		void OnIssueRepositoryDataChange(object sender, RepositoryChangedEventArgs e)
		{
			if (this.adapter.ItemsType == TitleGridCellType.Big)
			{
				var indexesToRefresh = new List<int>();
				foreach (var titleId in ((Dictionary<string, object>)e.Data).Keys)
				{
					var item = Model.Items.FirstOrDefault(p => p.Title.ItemId == titleId);
					if (item != null)
					{
						var itemIndex = Model.IndexOfItemWithId(item.Title.Id);
						indexesToRefresh.Add(itemIndex);
					}
				}
				if (indexesToRefresh.Count > 0)
				{
					this.RunOnUiThread(() => {
						indexesToRefresh.ForEach(item => this.adapter.RefreshItem(item));
					});
				}
			}
		}

		void DetachEventHandlers()
		{
			this.Factory.CDN.DownloadFullIssueFinished -= DownloadIssueFinish;
			this.Factory.Issues.OnRepositoryDataChanged -= this.OnIssueRepositoryDataChange;
		}

		public void InitControls()
		{
			lvTitlesList = FindViewById<ListView>(Resource.Id.lvTitlesList);
		}

		/// <summary>
		/// Takes the view model from the router's current non-modal entry and subscribes to its
		/// property changes. It then creates the adapter and starts the first item refresh, whose
		/// result arrives later through the "Items" property change.
		/// </summary>
		void SetModel()
		{
			Model = AppRouter.CurrentNonModal.ViewModel as TitleListViewModel;
			Model.PropertyChanged += this.OnPropertyChange;
			var config = GetAdapterConfigurations();
			adapter = new TitlesListAdapter(this, Model, config);
			this.lvTitlesList.Adapter = adapter;
			Model.RefreshItemsAsync(-1, 0);
		}

		/// <summary>
		/// Only an "Items" change forces a full rebuild. Other properties leave the list as it is.
		/// </summary>
		void OnPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Items")
			{
				this.adapter.NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// The orientation and screen-size changes listed in the Activity attribute reach this
		/// method instead of recreating the activity, so column widths and row counts are
		/// recomputed here.
		/// </summary>
		public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			if (adapter != null)
			{
				adapter.ListConfig = GetAdapterConfigurations();
				adapter.NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// Usable width is the display width minus the left margin counted twice. It is split
		/// evenly into columns by integer division. For example, a 1080 px display with a 20 px
		/// margin gives width 1040, and with 2 items per row each cell is 520. The cast assumes the
		/// list view sits in a RelativeLayout.
		/// </summary>
		IssuesListConfig GetAdapterConfigurations()
		{
			var param = lvTitlesList.LayoutParameters as RelativeLayout.LayoutParams;
			int margins = param.LeftMargin * 2;
			int width = WindowManager.DefaultDisplay.Width - margins;

			int cellWidth = width / NumberOfItemsPerRow;
			var config = new IssuesListConfig {
				ListWidth = width,
				ItemWidth = cellWidth,
				ItemsPerRow = this.NumberOfItemsPerRow,
				IsLandscape = this.IsLandscape()
			};

			// Phones get a 10-unit header and other devices 26. CalculatePaddings must run after
			// the widths and item count are set.
			config.HeaderSize = this.DeviceType() == DeviceType.Phone ? 10 : 26;
			config.FooterSize = this.DeviceType() == DeviceType.Phone ? 60 : 60;
			config.CalculatePaddings();

			return config;
		}

		/// <summary>
		/// Phones and any other type get 1 column. 7-inch devices get 2 in landscape and 1 in
		/// portrait. 11-inch devices get 3 in landscape and 2 in portrait.
		/// </summary>
		public int NumberOfItemsPerRow
		{
			get {
				var device = this.DeviceType();
				var isLandscape = this.IsLandscape();
				var numberOfItems = 1;
				if (device == DeviceType.Device7Inch) {
					numberOfItems = isLandscape ? 2 : 1;
				} else if (device == DeviceType.Device11Inch) {
					numberOfItems = isLandscape ? 3 : 2;
				}
				return numberOfItems;
			}
		}

		/// <summary>
		/// A finished full-issue download rebuilds every row on the UI thread, since the event may
		/// be raised elsewhere.
		/// </summary>
		void DownloadIssueFinish(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			RunOnUiThread(() => {
				adapter.NotifyDataSetChanged();
			});
		}



		/// <summary>
		/// An active filter is written back into the search box, so the box keeps showing the text
		/// that is filtering the list.
		/// </summary>
		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			bool result = base.OnCreateOptionsMenu(menu);
			if (Model != null && !string.IsNullOrEmpty(Model.Filter))
			{
				ActionBarMenu.SetSearchText(this.Model.Filter);
			}
			SetShareContent();
			return result;
		}

		void SetShareContent()
		{
			// The share link is the configured format string with the branded app code placed into
			// it.
			var url = string.Format(Factory.Configuration.GetConfig().ShareUrls.ShareAppUrlFormat, Factory.BrandedApps.App.Code);
			this.ActionBarMenu.SetShareContent(url);
		}

		/// <summary>
		/// Handlers are detached before the model and adapter are dropped, so repository and CDN
		/// events no longer reach this activity.
		/// </summary>
		protected override void OnDestroy()
		{
			DetachEventHandlers();
			Model.PropertyChanged -= this.OnPropertyChange;
			Model = null;
			adapter = null;
			base.OnDestroy();
		}
	}

	/// <summary>
	/// Adapter over the issue view models of a BaseIssueGridViewModel. It keeps the context only
	/// through a weak reference.
	/// </summary>
	public class IssuesAdapter : BaseAdapter<IssueViewModel>
	{
		System.WeakReference<Context> context;
		BaseIssueGridViewModel model;
		LayoutInflater inflater;

		public IssuesAdapter(Context context, BaseIssueGridViewModel model)
		{
			this.context = new System.WeakReference<Context>(context);
			this.model = model;
			this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override IssueViewModel this[int index]
		{
			get { return model.IssueVMS[index]; }
		}

		/// <summary>
		/// A recycled convertView is reused as it is. InitHolder runs only on a freshly inflated
		/// cell, and SetModel runs on every call.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			IssueGridViewItem issueItem;
			if (convertView == null) {
				issueItem = (IssueGridViewItem)inflater.Inflate (Resource.Layout.Templates_Listcell_IssueGridCell, null);
				issueItem.InitHolder ();
			} else {
				issueItem = (IssueGridViewItem)convertView;
			}
			issueItem.SetModel (this [position], false);
			return issueItem;
		}

		public override int Count
		{
			get { return model.ItemsCount; }
		}
	}

	/// <summary>
	/// Action bar menu whose search item is hidden after the base has set up the menu.
	/// </summary>
	public class NoSearchActionBarMenu : DefaultActionBarMenu {
		public NoSearchActionBarMenu(Activity context) : base(context) {
		}
		public override void Initialize (IMenu menu, IRouter router)
		{
			base.Initialize (menu, router);
			menu.FindItem (Resource.Id.menu_search).SetVisible (false);
		}
	}

	/// <summary>
	/// Opens the login screen once, shortly after the first start, for users who are signed in
	/// through the autologin provider.
	/// </summary>
	public class LoginScreenAutoInvoker
	{
		IServiceFactory factory;
		TorritixConfiguration config;
		AuthenticationPromptBehaviourSetting behaviour;
		IRouter router;
		WeakReference<Context> contextInstance;

		public LoginScreenAutoInvoker(IServiceFactory factory, IRouter router, Context context)
		{
			this.factory = factory;
			this.router = router;
			this.config = factory.Configuration.GetConfig ();
			behaviour = config.AuthenticationPromptBehaviour;
			this.contextInstance = new WeakReference<Context> (context);
		}

		/// <summary>
		/// Shows login only when all of these hold: the configured provider is not autologin, the
		/// user's provider is autologin, the setting asks for login on start, the last start was
		/// under one minute ago, and login has never been shown (the stored time is still
		/// DateTime.MinValue). The displayed time is saved only if the context is still alive. The
		/// references are cleared once the attempt is made, even when navigation did not happen.
		/// </summary>
		public async System.Threading.Tasks.Task RunAsync()
		{
			var user = await this.factory.Users.GetUserAsync ();
			if (config.Authentication != AuthProviders.autologin) {
				if (user.Provider == AuthProviders.autologin.ToString () && behaviour.ShowLoginOnStart) {
					DateTime lastStartTime = factory.Preferences.LastStartTime;
					DateTime lastTimeLoginDisplayed = factory.Preferences.LastTimeLoginDisplayed;

					if (((DateTime.UtcNow - lastStartTime).TotalMinutes < 1) && lastTimeLoginDisplayed == DateTime.MinValue.ToUniversalTime()) {
						var loginNavItem = new MWNavItem (Screens.Login, ViewModelFactory.LoginViewModel ());
						loginNavItem.PresentationStyle = PresentationStyle.Push;
						var context = default (Context);
						if (contextInstance.TryGetTarget (out context)) {
							router.GoTo (loginNavItem, false, context);
							factory.Preferences.LastTimeLoginDisplayed = DateTime.UtcNow;
						}

						router = null;
						factory = null;
						config = null;
						behaviour = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Small title cell that shows the name, issue count, last-published label, description and
	/// cover.
	/// </summary>
	[RegisterAttribute("torritix.minelia.mobile.presentation.TitlesListItemSmall")]
	public class TitlesListItemSmall : TitlesListItemBase
	{
		TitleViewModel model;
		IssueImageView imageView;
		TextView tvTitleName;
		TextView tvTotalItems;
		TextView tvLastPublished;
		TextView tvDescription;
		
		public TitlesListItemSmall (Context context) : base (context)
		{
		}
		
		public TitlesListItemSmall (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
		}
		
		public TitlesListItemSmall (Context context, Android.Util.IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}
		
		public TitlesListItemSmall (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Must run after inflation and before SetModel, because SetModel writes to the views found
		/// here.
		/// </summary>
		public override void Init()
		{
			imageView = FindViewById<IssueImageView>(Resource.Id.imageView1);
			imageView.SetWillNotCacheDrawing(false);
			imageView.SetWillNotDraw(false);

			imageView.ProgressBar = FindViewById<LinearLayout>(Resource.Id.pbWrapper);
			tvTitleName = FindViewById<TextView>(Resource.Id.tvTitleName);
			tvTotalItems = FindViewById<TextView>(Resource.Id.tvTotalItems);
			tvLastPublished = FindViewById<TextView>(Resource.Id.tvLastPublished);
			tvDescription = FindViewById<TextView>(Resource.Id.tvDescription);
			this.Click += HandleClick;
		}

		/// <summary>
		/// The click handler removes itself before navigating, so a second tap on the same cell
		/// does not start another navigation to the issue grid.
		/// </summary>
		void HandleClick (object sender, EventArgs e)
		{
			var viewModel = ViewModelFactory.IssueGridViewModelForTitle(model.Title, false) as IssueGridViewModel;
			viewModel.IsMutltiTitle = true;
			var vmPair = new MWNavItem (Screens.IssueGrid, viewModel, false);
			this.Click -= HandleClick;
			AppRouter.GoTo(vmPair, false, this.Context);
		}

		/// <summary>
		/// The last-published label and the cover state are read on background tasks while the
		/// other texts are set. The awaits then resume before the remaining UI updates. A
		/// downloaded cover is loaded from its path. Otherwise the cell subscribes to thumbnail
		/// completions and asks for a download.
		/// </summary>
		public async void SetModel (IViewModel model)
		{
			this.model = model as TitleViewModel;

			var lastPublishToken = System.Threading.Tasks.Task.Factory.StartNew<string>(() => {
				return this.model.LastPublishedDateLabel;
			});
			var isCoverDownloaded = System.Threading.Tasks.Task.Factory.StartNew<bool>(() => {
				return this.model.IsCoverDownloaded;
			});

			tvTitleName.Text = this.model.TitleName;
			tvTotalItems.Text = this.model.IssuesCountLabel;
			tvDescription.Text = this.model.TitleDescription;
			tvLastPublished.Text = await lastPublishToken;

			if (await isCoverDownloaded) {
				ReloadImage ();
			} else {
				RequestImageDownload();
			}
		}

		public void RequestImageDownload()
		{
			this.model.Factory.CDN.DownloadIssueThumbnailFinished += this.OnImageDownloadFinished;
			this.model.RequestCoverDownload();
		}

		public void ReloadImage()
		{
			Extensions.LoadImageAsync (this.model.CoverImagePath, this.imageView);
		}

		/// <summary>
		/// The CDN event fires for every thumbnail download, so only a page-thumb token for this
		/// cell's LastIssue is handled. On success the cover is reloaded on the UI thread and the
		/// subscription ends there.
		/// </summary>
		void OnImageDownloadFinished(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			var token = e.UserState as IssueCDNToken;
			if (token != null && !e.Cancelled && e.Error == null)
			{
				if (token.Issue != null && token.ItemType == IssueFileItemTypes.PageThumb && token.Issue == this.model.LastIssue)
				{
					var activity = this.Context as Activity;
					activity.RunOnUiThread(() => {
    					ReloadImage();
    					this.model.Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;
					});
				}
			}
			else if (token != null && token.Issue != null && token.ItemType == IssueFileItemTypes.PageThumb && token.Issue == this.model.LastIssue)
			{
				// A failed or cancelled download of this cell's thumbnail ends the subscription too.
				this.model.Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;
			}
		}

		/// <summary>
		/// Weight is set before Init and SetModel, so the cell takes its share of the row's width.
		/// </summary>
		public static TitlesListItemSmall Inflate(LayoutInflater inflater, TitleViewModel model, float weight)
		{
			var cell = (TitlesListItemSmall) inflater.Inflate(Resource.Layout.TitlesListItemSmall, null);
			cell.SetWeight(weight);
			cell.Init();
			cell.SetModel(model);
			return cell;
		}

		public void RemovePadding()
		{
			this.SetPadding(0, 0, 0, 0);
		}

		public void SetWeight(float weight)
		{
			LayoutParameters = new LinearLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent, weight);
		}
	}

	/// <summary>
	/// Holds the layout numbers the provider uses to size rows, columns, header and footer.
	/// </summary>
	public class IssuesListConfig {
		public int ItemsPerRow { get; set; }

		public int ListWidth { get; set; }

		public int ItemWidth { get; set; }

		public int ItemPadding { get; set; }

		public bool IsLandscape { get; set; }

		public int HeaderSize { get; set; }

		public int FooterSize { get; set; }

		/// <summary>
		/// The leftover width is spread over the gaps between columns, or over one gap when there
		/// is a single column. For example, with width 1000, 3 per row and cell width 333, the
		/// leftover is 1 and the padding is 1/2, which is 0.
		/// </summary>
		public void CalculatePaddings()
		{
			var numberOfPaddings = ItemsPerRow > 1 ? this.ItemsPerRow - 1 : this.ItemsPerRow;
			ItemPadding = (this.ListWidth - (this.ItemsPerRow * this.ItemWidth)) / numberOfPaddings;
		}
	}

	public class IssueItemClickEventArgs : EventArgs
	{
		public IssueViewModel Item { get; set; }

		public IssueItemClickEventArgs(IssueViewModel item)
		{
			this.Item = item;
		}
	}

	/// <summary>
	/// Maps list positions to views. Position 0 is the header, the last position is the footer, and
	/// the positions between them are data rows.
	/// </summary>
	public class TitlesAdapterProvider {
		LayoutInflater inflater;
		Context context;
		TitleListViewModel model;
		TitleGridCellType layoutType;

		public int Count { get; private set; }

		public int OffsetTopAndBottom { get; set; }

		public IssuesListConfig ListConfig { get; set; }

		public TitlesAdapterProvider(Context context, TitleListViewModel model, IssuesListConfig listConfig)
		{
			this.context = context;
			this.model = model;
			this.ListConfig = listConfig;
			this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
		}

		public void Init()
		{
			this.CallculateCollectionSize();
		}

		public void ResetCount()
		{
			CallculateCollectionSize();
		}

		/// <summary>
		/// The layout type comes from the first item only. Medium cells are grouped into rows of
		/// ItemsPerRow, so 7 items at 2 per row give 4 rows. Other types use one row per item.
		/// OffsetTopAndBottom is then added, so 4 rows become 6. An empty model gives a Count of 0,
		/// with no header or footer.
		/// </summary>
		void CallculateCollectionSize()
		{
			this.Count = 0;
			var itemsCount = model.Items.Count;
			if (itemsCount > 0)
			{
				layoutType = model.CellTypeForItemAt(0);
				if (layoutType == TitleGridCellType.Medium)
				{
					this.Count = this.Count + (int)Math.Ceiling((decimal)itemsCount / (decimal)ListConfig.ItemsPerRow);
				}
				else
				{
					this.Count = itemsCount;
				}
				Count = Count + this.OffsetTopAndBottom;
			}
		}


		public View GetView(int position)
		{
			if (position == 0)
			{
				return context.CreateHeader(ListConfig.HeaderSize);
			}
			else if (position == Count - 1)
			{
				return context.CreateFooter(ListConfig.FooterSize);
			}
			else
			{
				// Removes the header's offset. With OffsetTopAndBottom at 2, list position 1 maps
				// to data index 0.
				var dataIndex = position - (OffsetTopAndBottom - 1);

				if (this.layoutType == TitleGridCellType.Big)
				{
					return CreateBigItems(dataIndex);
				}
				else
				{
					return CreateSmallItems(dataIndex);
				}
			}
		}

		TitlesListItemBig CreateBigItems (int itemPosition)
		{
			var cell = TitlesListItemBig.Create(inflater, model.Items[itemPosition]);
			cell.Position = itemPosition;
			return cell;
		}

		/// <summary>
		/// Takes the slice of titles for this row and gives each cell an equal weight. The first
		/// cell loses its padding. Blank items fill out a short last row. For example, with 7
		/// titles at 3 per row, row 2 holds one cell and two blanks, each weighted 1/3. The tag
		/// records how many real cells the row has.
		/// </summary>
		MultiColumnLayout CreateSmallItems(int rowPosition)
		{
			var layout = new MultiColumnLayout(context);
			var section = model.Items.Skip(rowPosition * ListConfig.ItemsPerRow).Take(ListConfig.ItemsPerRow).ToList();
			
			var weight = 1.0f / ListConfig.ItemsPerRow;

			for (int i = 0; i < section.Count; i++)
			{
				var cell = TitlesListItemSmall.Inflate(inflater, section[i], weight);
				if (i == 0)
				{
					cell.RemovePadding();
				}
				layout.AddView(cell);
			}

			var numberOfEmpty = ListConfig.ItemsPerRow - section.Count;
			if (numberOfEmpty > 0)
			{
				layout.AddEmptyItem(numberOfEmpty, weight);
			}

			layout.Tag = section.Count;
			return layout;
		}
	}

	/// <summary>
	/// Builds empty spacer rows for the header and footer. Their AbsListView layout params let them
	/// sit directly in a ListView.
	/// </summary>
	public static class LayoutProvider {
		
		public static LinearLayout CreateHeader(this Context context, int size = 26)
		{
			return CreateLayout(context, size);
		}
		
		public static LinearLayout CreateFooter(this Context context, int size = 26)
		{
			return CreateLayout(context, size);
		}

		public static LinearLayout CreateLayout(this Context context, int size)
		{
			var header = new LinearLayout(context);
			// The size is turned into a pixel height through UIExtensions.ConvertToPixels.
			var height = UIExtensions.ConvertToPixels(context, size);
			header.LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, height);
			return header;
		}
	}

	/// <summary>
	/// Base for list cells. It gives them the app router and default Init and SetModel methods that
	/// do nothing.
	/// </summary>
	public abstract class TitlesListItemBase : LinearLayout, IRouterActivity
	{
		public MWRouterMonoDroid AppRouter
		{
			get { return TorritixApp.AppRouter as MWRouterMonoDroid; }
		}

		public TitlesListItemBase (Context context) : base (context)
		{
		}

		public TitlesListItemBase (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{
		}

		public TitlesListItemBase (Context context, Android.Util.IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}
		
		public TitlesListItemBase (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public virtual void Init()
		{
		}

		public virtual void SetModel(IViewModel model)
		{
		}

		public string GetString(int id)
		{
			return this.Context.GetString(id);
		}

		public Android.Support.V4.App.FragmentActivity GetContext()
		{
			return this.Context as Android.Support.V4.App.FragmentActivity;
		}
	}

	/// <summary>
	/// ListView adapter that passes row building to TitlesAdapterProvider and keeps built views in
	/// a position-keyed cache.
	/// </summary>
	public class TitlesListAdapter : BaseAdapter {
		TitleListViewModel model;
		Context context;
		LayoutInflater inflater;
		IssuesListConfig listConfig;
		int i;
		TitlesAdapterProvider provider;
		Dictionary<int, View> itemsCache = new Dictionary<int, View>();

		public int CacheSize { get; set; }

		public IssuesListConfig ListConfig
		{
			get { return this.provider.ListConfig; }
			set { this.provider.ListConfig = value; }
		}

		public TitleGridCellType ItemsType
		{
			get { return this.model.CellTypeForItemAt(0); }
		}


		public TitlesListAdapter(Context context, TitleListViewModel model, IssuesListConfig listConfig)
		{
			this.model = model;
			this.context = context;
			CacheSize = 30;
			provider = new TitlesAdapterProvider(context, model, listConfig);
			// An offset of 2 reserves one position for the header and one for the footer. It must
			// be set before Init, because Init computes Count using it.
			provider.OffsetTopAndBottom = 2;
			provider.Init();
		}
		
		public override Java.Lang.Object GetItem(int position) {
			return 0;
		}
		
		public override long GetItemId(int position) {
			return position;
		}
		
		public override int Count {
			get { return provider.Count; }
		}

		/// <summary>
		/// convertView is ignored, and each position is built at most once until the cache is
		/// cleared. When the cache is full (30 entries by default), it removes the entry the
		/// dictionary enumerates first before adding the new one.
		/// </summary>
		public override View GetView(int position, View convertView, ViewGroup parent) {
			View result = null;
			if ( itemsCache.ContainsKey( position) == false ) {
				if ( itemsCache.Count == CacheSize && CacheSize > 0 ) {
					itemsCache.Remove( itemsCache.Keys.First() );
				}
				result = provider.GetView(position);
				itemsCache[position] = result;
			} else {
				result = itemsCache[position];
			}
			return result;
		}

		/// <summary>
		/// The row count is recomputed and the cache cleared before the base notification, so the
		/// list asks for fresh rows against the new count.
		/// </summary>
		public override void NotifyDataSetChanged()
		{
			provider.ResetCount ();
			itemsCache.Clear ();
			base.NotifyDataSetChanged();
		}

		/// <summary>
		/// Adds one to the data index because of the header row, so data index 0 clears cached
		/// position 1. Only that row is rebuilt on the next pass.
		/// </summary>
		public void RefreshItem(int position)
		{
			itemsCache.Remove(position + 1);
			base.NotifyDataSetChanged();
		}
	}
}
