/*
 * A list row for one title that shows its name, its description and a horizontal strip of its
 * issues. Tapping the title or the strip's first item opens the title's issue grid, and tapping
 * any other issue previews it through the hosting activity. Create inflates the layout and must
 * call Init before SetModel, because SetModel writes to the views Init looks up. SetModel builds a
 * grid view model and adapter, then RefreshIssuesList reloads the issues asynchronously and
 * redraws the strip.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Util;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torritix.FrameHunter.Mobile;
using Torritix.MineLia.Mobile.Controls;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Android.Text.Method;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	/// <summary>
	/// Registers the class under this Java name so layout XML can reference it.
	/// </summary>
	[Register("torritix.minelia.mobile.presentation.TitlesListItemBig")]
	public class TitlesListItemBig : TitlesListItemBase
	{
		public int Position
		{
			get;
			set;
		}
		private TextView tvTitle;
		private TextView tvTitleDescription;
		private HorizontalListView lvIssuesList;
		private TitleViewModel model;
		private IssuesAdapter adapter;
		private BaseIssueGridViewModel issueVM;

		public TitlesListItemBig(Context context) : base(context)
		{
			
		}

		public TitlesListItemBig(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public TitlesListItemBig(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}

		/// <summary>
		/// Used when the runtime wraps an already existing Java object.
		/// </summary>
		public TitlesListItemBig(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
			
		}

		public override void Init()
		{
			tvTitle = FindViewById<TextView>(Resource.Id.title_label);
			tvTitleDescription = FindViewById<TextView>(Resource.Id.desc_label);
			lvIssuesList = FindViewById<HorizontalListView>(Resource.Id.issuesGrid);
			lvIssuesList.ItemWidth = GetItemWidth();

			lvIssuesList.ItemClick += OnListItemClick;
			tvTitle.Click += OnTitleClick;

		}

		private int GetItemWidth()
		{
			// Item widths are in dp before conversion: 170 on phones, otherwise 190.
			var itemSize = 190;

			var deviceType = Context.DeviceType ();

			if (deviceType == DeviceType.Phone)
			{
				itemSize = 170;
			} 
			else if (deviceType == DeviceType.Device7Inch)
			{
				itemSize = 190;
			}

			return UIExtensions.ConvertToPixels (Context, itemSize);
		}

		void OnTitleClick (object sender, EventArgs e)
		{
			// Reads the publication of adapter item 0, so SetModel must have run and the strip
			// must hold at least one item.
			var issVm = ViewModelFactory.IssueGridViewModelForTitle (adapter[0].Issue.Publication) as IssueGridViewModel;
			issVm.IsMutltiTitle = true;
			var nav = new MWNavItem (Screens.IssueGrid, issVm);

			// The strip's item handler is unsubscribed here and subscribed again once the current
			// click has been handled.
			lvIssuesList.ItemClick -= OnListItemClick;	//unsubscribe from it so the method will be called just once
			ResubscribeItemClick();

			AppRouter.GoTo (nav, false, Context);
		}

		private void ResubscribeItemClick()
		{
			// Re-adding is deferred until the current click has finished; removing first keeps a
			// single subscription even if several posts run.
			lvIssuesList.Post(() =>
			{
				lvIssuesList.ItemClick -= OnListItemClick;
				lvIssuesList.ItemClick += OnListItemClick;
			});
		}

		void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			MWNavItem nav = null;

			// Shadows the issueVM field. Any position other than 0 casts Context to
			// ModelBaseActionBarActivity<TitleListViewModel>, which gives null for any other host.
			var issueVM = adapter [e.Position];

			if (e.Position == 0)	//all issues
			{
				var issVm = ViewModelFactory.IssueGridViewModelForTitle (issueVM.Issue.Publication) as IssueGridViewModel;
				issVm.IsMutltiTitle = true;
				nav = new MWNavItem (Screens.IssueGrid, issVm);
				AppRouter.GoTo (nav, false, Context);
			} 
			else 
			{
				(Context as ModelBaseActionBarActivity<TitleListViewModel>).PreviewIssue (issueVM);
			}

			lvIssuesList.ItemClick -= OnListItemClick;	//unsubscribe from it so the method will be called just once
			ResubscribeItemClick();
		}

		public override void SetModel(IViewModel model)
		{
			this.model = model as TitleViewModel;

			tvTitle.Text = this.model.TitleName;
			tvTitleDescription.Text = this.model.TitleDescription;
            issueVM = ViewModelFactory.IssueGridViewModelForTitle (this.model.Title);
            // Repository changes do not reload this row by themselves; it refreshes through
            // RefreshIssuesList.
            issueVM.RefreshOnRepositoryChange = false;
			adapter = new IssuesAdapter (Context, issueVM);
			lvIssuesList.Adapter = adapter;
			RefreshIssuesList();
		}

		void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "IssueVMS")
			{
				RefreshIssuesList();
			}
		}

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
			// Detaches the strip's click handler once the base view has been disposed.
			lvIssuesList.ItemClick -= OnListItemClick;
		}

		/// <summary>
		/// As async void it cannot be awaited: control returns to the caller at the first await.
		/// </summary>
		public async void RefreshIssuesList()
		{
			await issueVM.RefreshItemsAsync(-1, 0);
			if (issueVM.ItemsCount > 0)
			{
				// Waits for every issue's indicator check, then redraws once; with zero items the
				// strip is not redrawn.
				await Task.WhenAll(issueVM.IssueVMS.Select(p=>p.ShouldShowGreenIndicationCircleAsync()));
				adapter.NotifyDataSetChanged();
			}
		}

		public static TitlesListItemBig Create(LayoutInflater inflate, TitleViewModel model)
		{
			// Inflated without a parent, so the caller attaches the returned view.
			var view = (TitlesListItemBig)inflate.Inflate(Resource.Layout.titles_list_item_big, null);
			view.Init();
			view.SetModel(model);
			return view;
		}
	}
}
