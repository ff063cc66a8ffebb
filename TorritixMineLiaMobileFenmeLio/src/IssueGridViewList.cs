/*
 * Shows the current view model's issues as a grid built from a ListView whose rows each hold
 * several issue cells. The activity takes its IssueGridViewModel from AppRouter.CurrentNonModal,
 * listens to its PropertyChanged and asks it to refresh; each "IssueVMS" change builds a new
 * IssuesGridViewAdapterNew on a background task and attaches it to the list. Row 0 of the adapter
 * is either a detail view of the last issue or a small spacer, the last row is a footer spacer,
 * and the rows between are MultiColumnLayout rows cached by position. Search text drives the
 * model's Filter, and rotation recomputes the row geometry and redraws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;
using Debug = System.Diagnostics.Debug;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// Orientation and screen size changes are declared as handled, so the activity is not
	/// recreated and OnConfigurationChanged rebuilds the list geometry instead.
	/// </summary>
	[Activity (Label = "IssuesGridActivity", Theme="@style/TorriTix.Theme.Light",ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize)]			
	public class IssueGridViewList : ModelBaseActionBarActivity<IssueGridViewModel>, IMWNavigationPage
	{
		/// <summary>
		/// Stays null until the first "IssueVMS" notification has run SetAdapter, so every use
		/// checks for null.
		/// </summary>
		IssuesGridViewAdapterNew adapter;	
		ListView issuesGridView;

		public IViewModel NavModel  { get; private set;}

		public Screens Screen {
			get {
				return Screens.IssueGrid;
			}
		}

		protected override int ContentViewId {
			get {
				return Resource.Layout.IssueGridViewWithSearch;
			}
		}

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);			

			InitActivity ();					
		}

		/// <summary>
		/// InitControls must run before SetModel, because the refresh started there can lead to
		/// GetAdapterConfigurations, which reads issuesGridView's layout parameters.
		/// </summary>
		public async Task InitActivity() {
			Window.SetSoftInputMode (SoftInput.AdjustNothing);			
			InitControls();
			SetModel();

			if (!Model.IsMutltiTitle)
				HideHomeButton();
			
			CheckForPushMessage ();
			LoginOnFirstStartUpIfNeeded ();
		}			

		protected override void SetContentView ()
		{
			SetContentView (Resource.Layout.ContainerLayoutWithNavigation);
		}


		void InitControls(){			
			issuesGridView = FindViewById<ListView> (Resource.Id.listViewIssues);

			// An empty query turns filtering off rather than setting an empty filter.
			OnCloseSearchMenu = (s, e) => {
				Model.FilterEnabled = false;
			};

			OnSearchTextChange = (s, e) => {
				if (string.IsNullOrEmpty(e.Query))
					Model.FilterEnabled = false;
				else
					Model.Filter = e.Query;
			};

		}

		void SetModel(){
			// The handler is attached before RefreshItemsAsync is called, so the "IssueVMS" change
			// raised by that refresh reaches PropertyChange.
			Model = AppRouter.CurrentNonModal.ViewModel as IssueGridViewModel;
			Model.PropertyChanged += PropertyChange;
			Model.Offset = 1;
			Model.RefreshItemsAsync(-1, 0);
			Factory.Preferences.CurrentTitle = Model.Title.Id;
		}						

		/// <summary>
		/// When the menu is recreated, the search box is refilled from the model's current filter.
		/// </summary>
		public override bool OnCreateOptionsMenu(Android.Views.IMenu menu){
			bool result = base.OnCreateOptionsMenu(menu);			
			if (Model != null && !string.IsNullOrEmpty(Model.Filter)){			
				ActionBarMenu.SetSearchText(Model.Filter);
			}			

			SetShareContent();
			return result;
		}

		public void PropertyChange(object sender, PropertyChangedEventArgs e){
			if (e.PropertyName == "IssueVMS")
			{
				// SetAdapter and SetShareContent touch views, so they are posted to the UI thread;
				// each "IssueVMS" change replaces the adapter.
				RunOnUiThread(()=> {
					SetAdapter();  
					SetShareContent();
				});
			}
			
			// The filter can change before the first load has created the adapter.
			if (e.PropertyName == "Filter" && adapter != null){
				adapter.NotifyDataSetChanged();
			}
		}

		protected override void RefreshData ()
		{
			if (adapter != null)
				adapter.NotifyDataSetChanged ();
		}

		/// <summary>
		/// The config and adapter are built on the thread pool. If the orientation changed while
		/// that ran, the config is computed again before the adapter is attached.
		/// </summary>
		async Task SetAdapter(){
			var adapterTask = Task<IssuesGridViewAdapterNew>.Factory.StartNew(() => {
				IssuesListConfig config = GetAdapterConfigurations();
				return new IssuesGridViewAdapterNew (this, Model, config); 
			});

			adapter = await adapterTask;
			adapter.ItemClick += OnItemClick;

			if (adapter.ListConfig.IsLandscape != this.IsLandscape()) {	
				adapter.ListConfig = GetAdapterConfigurations ();
			}

			issuesGridView.Adapter = adapter;
		}		


		/// <summary>
		/// The list width is the display width minus twice the left margin, so equal side margins
		/// are assumed; for example, a 1080 px display with a 24 px margin gives 1032. The list's
		/// parent must be a RelativeLayout for the cast to succeed.
		/// </summary>
		IssuesListConfig GetAdapterConfigurations(){			
			int itemWidth = (int)this.Resources.GetDimension (Resource.Dimension.issue_item_width);					
			int listMargins = ((issuesGridView.LayoutParameters as Android.Widget.RelativeLayout.LayoutParams).LeftMargin) * 2;
			int listWidth = this.WindowManager.DefaultDisplay.Width - listMargins;
			IssuesListConfig config = new IssuesListConfig () {
				ListWidth = listWidth,
				ItemWidth = itemWidth,
				ItemsPerRow = NumberOfItemsPerRow,
				IsLandscape = this.IsLandscape ()
			};
			config.CalculatePaddings ();

			return config;
		}



		/// <summary>
		/// The new config is applied first; RedrawItems then drops the first row so it is inflated
		/// again at the new size.
		/// </summary>
		public override void OnConfigurationChanged(Configuration newConfig){
			base.OnConfigurationChanged (newConfig);
			if (adapter!=null)
			{
				adapter.ListConfig = GetAdapterConfigurations ();
				adapter.RedrawItems ();
			}
		}


		/// <summary>
		/// The issue is fetched again by id and given the IsNewest flag from the clicked item
		/// before its publication is looked up.
		/// </summary>
		async void OnItemClick(object sender, IssueItemClickEventArgs e)
		{
			var issueViewModelTask = Task<IssueViewModel>.Factory.StartNew(() => {
				Issue issue = Model.Factory.Issues.ById(e.Item.Issue.Id);
				issue.IsNewest = e.Item.Issue.IsNewest;
				Publication publication = Model.Factory.Publications.ById (issue.PublicationId);
				return new IssueViewModel(issue, publication, Model.Factory, false);
			});
			PreviewIssue (await issueViewModelTask);

		}			

		protected override void Dispose (bool disposing)
		{			
			base.Dispose (disposing);			
		}

		public int NumberOfItemsPerRow {
			get {
				DeviceType deviceType = this.DeviceType();
				bool landscape = this.IsLandscape();
				// Phones show 2 per row, 7-inch devices 3 (4 in landscape), and 11-inch devices 4
				// (6 in landscape).
				var numberOfItemsPerRow = 2; // phone white, normal, portrait
				if (deviceType == DeviceType.Device7Inch){
					numberOfItemsPerRow = landscape ? 4 : 3;
				}
				else if (deviceType == DeviceType.Device11Inch){
					numberOfItemsPerRow = landscape ? 6 : 4;
				}
				return numberOfItemsPerRow;
			}
		}

		void SetShareContent(){
			// Sharing is set up only once a last issue exists; the image is that issue's preview
			// for page 1.
			if (Model != null && Model.LastIssue != null){
				string url = string.Format(Factory.Configuration.GetConfig().ShareUrls.ShareAppUrlFormat,Model.Factory.BrandedApps.App.Code);
				string imagePath = Factory.Storage.GetIssueItemPath (Model.LastIssue.Issue, IssueFileItemTypes.PreviewImage, 1);			
				ActionBarMenu.SetShareContent(url, imagePath);
			}
		}

		#region lifecycle

		protected override void OnDestroy ()
		{			
			if (adapter!=null){
				adapter.Dispose ();
				adapter = null;
			}

			if (Model != null){
				// The handler is removed before the model is disposed, so later notifications do
				// not reach this activity.
				Model.PropertyChanged -= PropertyChange;
				Model.Dispose ();
				Model = null;
			}		

			base.OnDestroy ();
		}
		#endregion lifecycle

	}

	/// <summary>
	/// This is used just as a container for header, footer and the grid
	/// </summary>
	public class IssuesGridViewAdapterNew : BaseAdapter
	{
		public event EventHandler<IssueItemClickEventArgs> ItemClick;

		/// <summary>
		/// A shared loop counter. CreateRowItem reads it to know which cell of the row it is
		/// building, so it must be called only from inside CreateRow's loop.
		/// </summary>
		int i;
		int itemPadding;

		/// <summary>
		/// Zero means "not yet computed"; NotifyDataSetChanged resets it.
		/// </summary>
		int totalItems;
		readonly int cacheSize;
		Context context;
		LayoutInflater inflater;
		LinearLayout footerItem;
		LinearLayout headerFakeItem;
		IssueDetailListItem firstItem;
		IssueGridViewItem listItem;
		IssuesListConfig listConfig;

		public BaseIssueGridViewModel Model { get; set; }
		public bool IsScrolling { get; set; }

		/// <summary>
		/// The detail row appears only when no filter is active and the model displays the last
		/// issue; it also shifts grid items by one in GetView.
		/// </summary>
		private bool ShowFirstItem {
			get {
				return Model != null && !Model.FilterEnabled && Model.DisplaysLastIssue;					
			}
		}

		public IssuesListConfig ListConfig { 
			get { 
				return listConfig; 
			}
			set {
				listConfig = value;
			}
		}

		/// <summary>
		/// Row layouts keyed by list position, holding at most cacheSize entries.
		/// </summary>
		public Dictionary<int, MultiColumnLayout> itemsCache = new Dictionary<int, MultiColumnLayout>();
		public IssuesGridViewAdapterNew (Context context, BaseIssueGridViewModel model, IssuesListConfig listConfig)
		{
			this.listConfig = listConfig;
			this.context = context;			
			this.Model = model;			
			this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			cacheSize = 20;
		}

		public override long GetItemId(int position) {
				return position;
		}

		public override int Count {
			get {
				// Example with 4 issues and 2 per row: the header adds 1, and Ceiling(4 / 2 + 1)
				// adds 3 (two grid rows plus the footer), so Count is 4. With no issues and no
				// last issue, Count stays 0 and is computed again on each call.
				if (totalItems == 0){
					if (Model.LastIssue != null || Model.IssueVMS.Count>0)
						totalItems++;

					if (Model.IssueVMS.Count>0)
						totalItems += (int)Math.Ceiling((decimal)Model.IssueVMS.Count / (decimal)listConfig.ItemsPerRow+1);					
				}
				return totalItems;
			}
		}

		/// <summary>
		/// Rows come straight from GetView, so no item objects are exposed.
		/// </summary>
		public override Java.Lang.Object GetItem(int position) {
			return null;
		}

		protected override void Dispose (bool disposing)
		{
			if (firstItem != null)
				firstItem.Dispose ();

			itemsCache.Clear ();			
			inflater = null;
			context = null;
			Model = null;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Disposing firstItem forces GetFirstRow to inflate and bind a fresh detail view.
		/// </summary>
		public void RedrawItems(){
			if (firstItem!=null) {				
				firstItem.Dispose ();
				firstItem = null;
			}
			NotifyDataSetChanged ();

		}

		/// <summary>
		/// Cached rows are cleared so they are rebuilt with the current filter and config. The kept
		/// first row is handed the current last issue, and GetFirstRow binds it again if its model
		/// is no longer set.
		/// </summary>
		public override void NotifyDataSetChanged ()
		{			
			itemsCache.Clear ();			
			if (firstItem != null) {
				firstItem.DetachOldModelIfNeeded(Model.LastIssue);
			}
			totalItems = 0;
			base.NotifyDataSetChanged ();

		}

		/// <summary>
		/// convertView is ignored; rows come from the cache or are built again.
		/// </summary>
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			if (position == 0) {
				if (ShowFirstItem) {
					return GetFirstRow ();
				} else {
					return GetHeaderFakeItem ();
				}
			} else if (position == Count - 1) {
				return GetFooterRow ();
			}

			return GetView (position);
		}

		public View GetView(int position){	
			if (itemsCache.ContainsKey(position)) {				
				return itemsCache [position];
			}
			//Linq	
			var items = Model.IssueVMS.Skip((position-1) * listConfig.ItemsPerRow+(ShowFirstItem ? 1 : 0)).Take(listConfig.ItemsPerRow).ToList();
			MultiColumnLayout colLayout = null;
			// When the cache is full, the first key the dictionary enumerates is removed.
			if (itemsCache.Count == cacheSize) {
				var key = itemsCache.Keys.First();
				itemsCache.Remove(key);			
			}

			colLayout = CreateRow(items);

			itemsCache[position] = colLayout;

			// Bind Models

			for (i = 0; i < items.Count; i++){
				listItem = colLayout.GetChildAt(i) as IssueGridViewItem;
				listItem.BindModelOnHolder(items[i], IsScrolling);
				// Removing the handler before adding it keeps exactly one subscription per cell.
				listItem.Click -= OnItemClicked;
				listItem.Click += OnItemClicked;
			}
			listItem = null;
			return colLayout;
		}

		LinearLayout GetHeaderFakeItem(){
			// Created once and reused; its height is 20 converted to pixels by
			// UIExtensions.ConvertToPixels.
			if (headerFakeItem == null){
				headerFakeItem = new LinearLayout(context);

				int pixelsHeight = UIExtensions.ConvertToPixels(context, 20);
				headerFakeItem.LayoutParameters = new AbsListView.LayoutParams (Android.Views.ViewGroup.LayoutParams.MatchParent, pixelsHeight);
			}
			return headerFakeItem;
		}

		LinearLayout GetFooterRow(){
			if (footerItem == null){
				footerItem = new LinearLayout (context);
				int height = (int)context.Resources.GetDimension (Resource.Dimension.issue_item_footer_height);
				footerItem.LayoutParameters = new AbsListView.LayoutParams (Android.Views.ViewGroup.LayoutParams.MatchParent, height);
			} 
			return footerItem;
		}


		IssueDetailListItem GetFirstRow(){
			// Inflated and bound only once; later calls bind again only when the detail view
			// reports that no model is set.
			if (firstItem == null) {								
				firstItem = (IssueDetailListItem)inflater.Inflate(Resource.Layout.item_issue_details_list, null);
				firstItem.Init ();

				firstItem.BindModelOnHolder(Model.LastIssue);
				firstItem.OnRequestAdapterRefresh += HandleOnRequestAdapterRefresh;
			} else if (!firstItem.IsModelSet) {				
				firstItem.BindModelOnHolder(Model.LastIssue);
			}
			return firstItem;
		}

		void HandleOnRequestAdapterRefresh (object sender, EventArgs e)
		{
			// The refresh raises a new "IssueVMS" change, which makes the activity build a new
			// adapter.
			Model.RefreshItemsAsync (-1, 0);
		}

		MultiColumnLayout CreateRow(List<IssueViewModel> items){									
			MultiColumnLayout rowItem = new MultiColumnLayout (context);						

			for (i = 0; i < items.Count; i++) {								
				var cell = CreateRowItem (items [i]);																					
				rowItem.AddView (cell);				
			}
			// Empty Items
			int numberOfEmptyItems = listConfig.ItemsPerRow-items.Count;
			for (i = 0; i < numberOfEmptyItems; i++) {
				EmptyGridItem item = new EmptyGridItem (context);
				item.SetAsMultiRowItem ();
				rowItem.AddView (item);
			}
			rowItem.Tag = items.Count;	
			return rowItem;
		}

		IssueGridViewItem CreateRowItem(IssueViewModel itemModel){
			IssueGridViewItem issueListItem = (IssueGridViewItem)inflater.Inflate(Resource.Layout.item_issue_grid, null);
			issueListItem.InitHolder ();

			// Every cell except the first in its row gets left padding from the config.
			if (i != 0)
				issueListItem.SetPadding (listConfig.ItemPadding, 0, 0, 0);
			return issueListItem;
		}

		void OnItemClicked(object sender, EventArgs e){
			if (sender is IssueGridViewItem)
			{
				// The clicked cell's holder, stored in its Tag, supplies the model passed to
				// ItemClick.
				IssueGridViewItemHolder holder = (sender as IssueGridViewItem).Tag as IssueGridViewItemHolder;
				if (ItemClick!=null){
					ItemClick( sender, new IssueItemClickEventArgs(holder.Model) );
				}
			} 
		}			
	}

/// <summary>
/// This is just a row in the List view
/// </summary>
	public class MultiColumnLayout: LinearLayout
		{

			/// <summary>
			/// Every constructor calls InitLayout, so rows are horizontal, full width and as tall
			/// as their content.
			/// </summary>
			public MultiColumnLayout(Context context): base(context) { InitLayout ();  }

			public MultiColumnLayout(Context context, Android.Util.IAttributeSet attrs): base(context, attrs) { InitLayout ();}

			public MultiColumnLayout(Context context, Android.Util.IAttributeSet attrs, int defStyle):base(context, attrs, defStyle){ InitLayout ();  }

			public MultiColumnLayout (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer): base (javaReference, transfer) { InitLayout ();  }

        
			public void InitLayout(){
				Orientation = Android.Widget.Orientation.Horizontal;		
				BaselineAligned = false;
				LayoutParameters = new AbsListView.LayoutParams (Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.WrapContent);
			}	

			/// <summary>
			/// Unlike CreateRow, which builds EmptyGridItem cells directly, this creates them
			/// through EmptyGridItem.Create with a layout weight.
			/// </summary>
			public void AddEmptyItem(int numberOfEmptyItems, float weight){
				for (int i = 0; i < numberOfEmptyItems; i++) {
					EmptyGridItem item = EmptyGridItem.Create (this.Context , weight);
					this.AddView (item);
				}
			}		

		}

}
