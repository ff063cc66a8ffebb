/*
 * Shows an issue's table of contents in a list whose width depends on dialog mode, device type and
 * orientation. The view model comes from the constructor, or, after the system recreates the
 * fragment, from the issue id, selected entry and dialog flag that Create saved in its arguments.
 * The selected entry is also saved to and restored from instance state. Outside dialog mode,
 * tapping a row moves the highlight and updates Model.SelectedToc. CDN thumbnail downloads cause
 * the visible rows for that page to reload their images. The file also holds a small animation
 * listener that forwards only the end event.
 */
using System;

using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Fragment = Android.Support.V4.App.Fragment;
using Activity = Android.Support.V4.App.FragmentActivity;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class TocFragment : BaseFragment
	{
		#region Propertyes with storage in Bundle

		const string ISSUE_ID     = "ISSUE_ID";
		const string SELECTED_TOC = "SELECTED_TOC";
		const string IS_DIALOG    = "IS_DIALOG";

		TableOfContentsViewModel model;
		/// <summary>
		/// When the fragment was recreated through the parameterless constructor, the first read
		/// rebuilds the model from the Bundle written by Create.
		/// </summary>
		public TableOfContentsViewModel Model
		{
			get
			{
				if (model == null)
					model = ConstructModelFromArguments();
				return model;
			}
			private set
			{
				model = value;
			}
		}

		#endregion

		ListView        lvTocList;

		int             FRAGMENT_WIDTH = 400;

		#region constructors

		public TocFragment () { }

		public TocFragment(TableOfContentsViewModel model)
		{
			Model = model;
		}

		/// <summary>
		/// Passes the model directly and also stores it in the arguments, so a recreated instance
		/// can rebuild an equivalent model.
		/// </summary>
		public static TocFragment Create(TableOfContentsViewModel model)
		{
			var fragment = new TocFragment (model);
			var args = new Bundle();

			args.PutInt (ISSUE_ID, model.Issue.Id);
			args.PutString(SELECTED_TOC, model.SelectedToc);
			args.PutBoolean(IS_DIALOG, model.ShowAsDialog);

			fragment.Arguments = args;

			return fragment;
		}

		#endregion

		TableOfContentsViewModel ConstructModelFromArguments()
		{
			int issueId = Arguments.GetInt (ISSUE_ID);
			string selectedTocId = Arguments.GetString(SELECTED_TOC);
			bool showAsDialog = Arguments.GetBoolean(IS_DIALOG);

			return ViewModelFactory.TableOfContentsViewModel(issueId, showAsDialog, selectedTocId);
		}

		/// <summary>
		/// Saved state overrides the selected entry taken from the arguments.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			if (savedInstanceState != null && savedInstanceState.ContainsKey(SELECTED_TOC))
				Model.SelectedToc = savedInstanceState.GetString(SELECTED_TOC);
		}

		public override void OnResume()
		{
			base.OnResume();
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
			// Writes the model field, which is already set by the time state is saved.
			outState.PutString(SELECTED_TOC, model.SelectedToc);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = inflater.Inflate(Resource.Layout.TocListFragment, container, false);

			// init list view
			lvTocList = view.FindViewById<ListView> (Resource.Id.lvToc);
			lvTocList.Adapter = new TocAdapter(this.Activity, Model);

			// Removing the handler before adding it keeps repeated view creation from adding
			// duplicate subscriptions.
			Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;
			Factory.CDN.DownloadIssueThumbnailFinished += OnImageDownloadFinished;

			var list = Model.TocList;
			// In dialog mode rows get no click handler, so the selection is not changed here.
			if (!Model.ShowAsDialog)
				lvTocList.ItemClick += HandleItemClick;

			ApplayLayoutStyle(view);
			DisableClickEvents(view);

			return view;
		}

		/// <summary>
		/// Gives the wrapper an empty click handler. This makes it clickable, so taps on it stop
		/// there instead of reaching views behind it.
		/// </summary>
		void DisableClickEvents(View view)
		{
			view.FindViewById<LinearLayout>(Resource.Id.wrapper).
				Click += (object sender, EventArgs e) =>
				{
					//nothing
				};
		}

		void ApplayLayoutStyle(View view)
		{
			view.FindViewById<LinearLayout>(Resource.Id.wrapper);
			lvTocList.Divider = new ColorDrawable(Model.Style.GridLineColor.toAndroidColor());
			lvTocList.DividerHeight = 1.ConvertInPixels(Activity);

			AdjuseMenuSize(view);
		}

		public void AdjuseMenuSize()
		{
			AdjuseMenuSize(View);
		}

		void AdjuseMenuSize(View view)
		{
			if (view != null)
			{
				var wrapper = view.FindViewById<LinearLayout>(Resource.Id.wrapper);
				if (wrapper != null)
				{
					var width = GetFragmentSize();
					wrapper.LayoutParameters = new LinearLayout.LayoutParams(width, LinearLayout.LayoutParams.MatchParent);
				}
			}
		}

		public int GetFragmentSize() { return GetFragmentSize(Activity); }

		/// <summary>
		/// Dialog mode fills the parent. Otherwise a phone in portrait uses the full display width,
		/// and every other case uses 400 dp converted to pixels.
		/// </summary>
		public int GetFragmentSize(Android.App.Activity context)
		{
			bool isLandscape = context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape;
			bool isPhone = context.IsPhone();
			int width;

			if (Model.ShowAsDialog)
				width = LinearLayout.LayoutParams.MatchParent;
			else
				width = isPhone && !isLandscape ? context.WindowManager.DefaultDisplay.Width : context.ConvertToPixels(FRAGMENT_WIDTH);

			return width;
		}

		/// <summary>
		/// Clears the highlight on whichever visible row was selected, then records the tapped
		/// entry's Id in Model.SelectedToc and highlights that row.
		/// </summary>
		void HandleItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			var adapter = lvTocList.Adapter;

			TocListItem lastTocListItem = GetSelectedItem();
			if (lastTocListItem != null)
			{
				lastTocListItem.IsSelected = false;
				lastTocListItem.SetStyle();
			}

			TocListItem pressedTocListItem = (e.View as TocListItem);
			if (pressedTocListItem != null)
			{
				Model.SelectedToc = Model.TocList[e.Position].Id;
				pressedTocListItem.IsSelected = true;
				pressedTocListItem.SetStyle();
			}
		} 

		/// <summary>
		/// Only rows currently attached to the list are searched, so a selected row scrolled out of
		/// view is not found.
		/// </summary>
		TocListItem GetSelectedItem()
		{
			int count = lvTocList.ChildCount;
			for(int i = 0; i<count; i++)
			{
				TocListItem item = lvTocList.GetChildAt(i) as TocListItem;
				if (item != null)
				{
					if (item.IsSelected)
						return item;
				}
			}
			return null;
		}

		/// <summary>
		/// Reloads only the visible rows whose PageNumber matches the downloaded page.
		/// </summary>
		void RefreshImagesForPage(int page)
		{
			int count = lvTocList.ChildCount;
			for(int i = 0; i<count; i++)
			{
				TocListItem item = lvTocList.GetChildAt(i) as TocListItem;
				if (item.model != null)
				{
					if (item.model.PageNumber == page)
						item.ReloadImage();
				}
			}
		}

		/// <summary>
		/// Reacts only to successful, uncancelled page-thumbnail downloads for this fragment's
		/// issue. The row refresh is moved to the UI thread because the event may arrive on another
		/// thread.
		/// </summary>
		void OnImageDownloadFinished(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			var token = e.UserState as IssueCDNToken;
			if(token != null)
			{
				if (!e.Cancelled && e.Error == null)
				{
					if(token.Issue != null && token.ItemType == IssueFileItemTypes.PageThumb)
					{
						if (token.Issue == model.Issue)
						{
							this.Activity.RunOnUiThread(() =>
							{ 
								RefreshImagesForPage(token.Index); 
							});
						}
					}
				}
			}
		}

		public void RefreshData()
		{
			var adapter = lvTocList.Adapter as TocAdapter;
			if(adapter != null)
			{
				adapter.NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// Unhooks the list and the CDN event so the fragment receives no further callbacks.
		/// </summary>
		public override void OnDestroy()
		{
			if(lvTocList != null)
				lvTocList.ItemClick -= HandleItemClick;

			Factory.CDN.DownloadIssueThumbnailFinished -= OnImageDownloadFinished;

			base.OnDestroy();
		}
	}

	/// <summary>
	/// Fires only the end callback; repeat and start are no-ops.
	/// </summary>
	public class AnimationListener : Java.Lang.Object, Android.Views.Animations.Animation.IAnimationListener
	{
		public Action<Android.Views.Animations.Animation>  onEndAction;
		public Action<Android.Views.Animations.Animation>  onStartAction;

		public AnimationListener() : base () { }

		public AnimationListener SetOnEndAction(Action<Android.Views.Animations.Animation> action)
		{
			onEndAction = action;
			return this;
		}

		public void OnAnimationEnd(Android.Views.Animations.Animation animation)
		{
			if (onEndAction != null)
				onEndAction(animation);
		}

		public void OnAnimationRepeat(Android.Views.Animations.Animation animation)
		{ }

		public void OnAnimationStart(Android.Views.Animations.Animation animation)
		{ }
	}
}
