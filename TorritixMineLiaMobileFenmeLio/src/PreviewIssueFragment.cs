/*
 * Shows a full-screen dialog that pages through an issue's preview pages, with one child fragment
 * per page and a row of dots marking the current page. The dialog takes its view model from
 * AppRouter.Current and hands it to the pager adapter. The adapter sets CurrentPage on that shared
 * model just before each PreviewPageFragment.Create call, so the page index is copied into that
 * fragment's arguments. Each page fragment then clones the router's model, restores its page from
 * the arguments, and asks for the page file. It shows the bitmap as soon as the file exists or its
 * download completes. The pager's PageSelected event drives PageIndicator.SelectedItem.
 */
using System;
using System.ComponentModel;
using System.Linq;

using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.ViewModels;

using Fragment = Android.Support.V4.App.Fragment;
using Object = Java.Lang.Object;
using ViewPager = Android.Support.V4.View.ViewPager;
using Activity = Android.Support.V4.App.FragmentActivity;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	[Android.App.ActivityAttribute(Label = "PreviewFragment")]
	public class PreviewIssueDialog : BaseDialogFragment
	{
		/// <summary>
		/// Cached after the first successful lookup; stays null if the router's current view model
		/// is not a PreviewIssueViewModel.
		/// </summary>
		PreviewIssueViewModel model;
		public PreviewIssueViewModel Model 
		{ 
			get 
			{
				if (model == null)
					model = AppRouter.Current.ViewModel as PreviewIssueViewModel;
				
				return model;
			}
		}

		public static PreviewIssueDialog Create(Activity context)
		{
			var dialog = new PreviewIssueDialog(context);
			dialog.SetStyle(DialogFragment.StyleNormal, Android.Resource.Style.Theme);
			return dialog;
		}

		/// <summary>
		/// Parameterless constructor so the framework can recreate the fragment.
		/// </summary>
		public PreviewIssueDialog() { }

		public PreviewIssueDialog(Activity context) : base(context) { }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			View view = inflater.Inflate(Resource.Layout.PreviewIssueDialog, container, false);
			var viewPager = view.FindViewById<ViewPager>(Resource.Id.pager);
			var indicatorContainer = view.FindViewById<LinearLayout>(Resource.Id.pagerTitleContainer);

			// Raises the top bar above the pager in drawing order so pages do not cover the back
			// button.
			view.FindViewById<RelativeLayout>(Resource.Id.TopBar).BringToFront();
			view.FindViewById<Button>(Resource.Id.BackButton).Click += (sender, e) =>
			{
				AppRouter.Pop(this, true);
			};

			// The adapter uses the dialog's ChildFragmentManager, so page fragments live and die
			// with this dialog.
			var adapter = new PreviewIssueAdapter(this, Model);
			viewPager.Adapter = adapter;
			viewPager.SetCurrentItem(0, true);

			// One dot per preview page; the indicator starts with item 0 selected, which matches
			// SetCurrentItem(0) above.
			pageIndicator = new PageIndicator(indicatorContainer);
			pageIndicator.TotalItems = Model.Issue.PreviewPages.Count;

			viewPager.PageSelected += (object sender, ViewPager.PageSelectedEventArgs e) =>
			{
				pageIndicator.SelectedItem = e.Position;
			};

			return view;
		}

		PageIndicator pageIndicator;
	}

	public class PreviewIssueAdapter : FragmentStatePagerAdapter
	{
		/// <summary>
		/// The same instance the dialog holds; GetItem writes CurrentPage into it.
		/// </summary>
		public PreviewIssueViewModel model;

		public PreviewIssueAdapter(DialogFragment context, PreviewIssueViewModel model)
			: base(context.ChildFragmentManager) 
		{
			this.model = model;
		}

		/// <summary>
		/// The page index reaches the new fragment only through the shared model. CurrentPage is
		/// set here and copied into the Bundle by Create. If the pager requests positions 0 then 1,
		/// the shared CurrentPage is left at 1.
		/// </summary>
		public override Fragment GetItem(int position)
		{
			model.CurrentPage = model.Issue.PreviewPages[position];
			return PreviewPageFragment.Create(model);
		}

		public override int Count { get { return model.Issue.PreviewPages.Count; } }
	}

	public class PreviewPageFragment : BaseFragment
	{
		PreviewIssueViewModel model;
		/// <summary>
		/// Builds a private clone on first read so each page keeps its own CurrentPage, taken from
		/// the PAGE argument rather than from the shared model.
		/// </summary>
		PreviewIssueViewModel Model
		{
			get 
			{
				if (model == null)
				{
					model = (AppRouter.Current.ViewModel as PreviewIssueViewModel).Clone();
					model.CurrentPage = Arguments.GetInt(PAGE);
				}

				return model;
			}
		}

		const string ISSUE_ID = "ISSUE_ID";
		const string PAGE = "PAGE";

		IServiceFactory factory;
		ImageView imageView;
		Android.Graphics.Bitmap image;
		ProgressBar progress;

		#region Constructors

		/// <summary>
		/// Only the issue id and page index survive recreation; the rest of the model is rebuilt
		/// from AppRouter.Current in Model.
		/// </summary>
		public static PreviewPageFragment Create(PreviewIssueViewModel model)
		{
			var fragment = new PreviewPageFragment();
			var args = new Bundle();
			args.PutInt(ISSUE_ID, model.Issue.Id);
			args.PutInt(PAGE, model.CurrentPage);

			fragment.Arguments = args;
			return fragment;
		}

		public PreviewPageFragment()
		{
			// Not retained, so after recreation the fragment rebuilds its state from its
			// arguments.
			RetainInstance = false;
		}

		#endregion

		/// <summary>
		/// Unsubscribes, then detaches and recycles the bitmap. With imageView set to null, a
		/// download that finishes later decodes the file but no longer touches a view.
		/// </summary>
		public override void OnPause()
		{
			base.OnPause();
			Model.FileDownloadedEventHandler -= FileDownloaded;
			imageView.SetImageBitmap(null);
			imageView = null;
			if (image != null)
			{
				image.Recycle();
				image = null;
			}
		}

		/// <summary>
		/// Marshals to the UI thread before touching views; the downloaded file's path arrives in
		/// UserState.
		/// </summary>
		public void FileDownloaded(object sender, AsyncCompletedEventArgs args)
		{
			this.Activity.RunOnUiThread(() =>
			{
				LoadImageFromFile(args.UserState as string);
			});
		}

		/// <summary>
		/// Reads the model field directly. This relies on OnCreateView having already run Model,
		/// which creates the clone. If the file is already on disk it is shown now; otherwise the
		/// progress bar stays up until FileDownloaded loads it.
		/// </summary>
		public override void OnResume()
		{
			base.OnResume();

			Model.FileDownloadedEventHandler += FileDownloaded;
			imageView = View.FindViewById<ImageView>(Resource.Id.page_image);
			progress = View.FindViewById<ProgressBar>(Resource.Id.page_progress);

			string filePath = model.GetLocalFilePathOrSyncIfNeeded();
			if (System.IO.File.Exists(filePath))
			{
				LoadImageFromFile(filePath);
			}
			else
			{
				//show progress bar..
				progress.Visibility = ViewStates.Visible;
			}
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The first Model read happens here, which creates the clone and starts the file sync
			// before OnResume checks for the file.
			View view = inflater.Inflate(Resource.Layout.PreviewPageFragment, container, false);
			imageView = view.FindViewById<ImageView>(Resource.Id.page_image);
			Model.GetLocalFilePathOrSyncIfNeeded();
			return view;
		}

		/// <summary>
		/// Decodes the bitmap; if decoding throws, it forces a garbage collection and retries once.
		/// If both attempts fail, image keeps its earlier value and the progress bar stays visible.
		/// The view is updated only while the fragment holds an imageView.
		/// </summary>
		private void LoadImageFromFile(string filePath)
		{
			try
			{
				image = DecodeFile(filePath);
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				System.GC.Collect();
				try
				{
					image = DecodeFile(filePath);
				}
				catch (Exception ex1)
				{
					Console.WriteLine(ex1.Message);
				}
			}

			if (imageView != null && image != null)
			{
				imageView.SetImageBitmap(image);
				progress.Visibility = ViewStates.Gone;
			}
		}

		Android.Graphics.Bitmap DecodeFile(string filePath) { return Android.Graphics.BitmapFactory.DecodeFile(filePath); }
	}

	/// <summary>
	/// Draws a row of bold "." text views inside the given LinearLayout and recolours them to mark
	/// one selected index.
	/// </summary>
	public class PageIndicator
	{
		public System.Collections.Generic.List<Android.Widget.TextView> Items { get { return items; } }
		private System.Collections.Generic.List<Android.Widget.TextView> items = new System.Collections.Generic.List<Android.Widget.TextView>();

		private readonly Android.Graphics.Color selectedColor;
		private readonly Android.Graphics.Color unselectedColor;
		private readonly int itemSize;
		private Android.Widget.LinearLayout layout;

		private int previousItem = 0;
		private int selectedItem = 0;
		/// <summary>
		/// Recolours only the previously selected dot and the new one. Example: moving from 0 to 2
		/// greys dot 0, colours dot 2 and stores 2 as previousItem. An index at or beyond
		/// Items.Count is stored but changes no colours.
		/// </summary>
		public int SelectedItem
		{
			get { return selectedItem; }
			set
			{
				selectedItem = value;
				if (value < Items.Count)
				{
					if (previousItem < Items.Count)
						Items[previousItem].SetTextColor(unselectedColor);

					Items[value].SetTextColor(selectedColor);
				}
				previousItem = value;
			}
		}

		private int totalItems = 0;
		/// <summary>
		/// Clears the layout and adds one dot per item, colouring the one at SelectedItem as
		/// selected.
		/// </summary>
		public int TotalItems
		{
			get { return totalItems; }
			set
			{
				totalItems = value;
				layout.RemoveAllViews();

				for(var i=0; i < totalItems; i++)
				{
					var textView = new Android.Widget.TextView(layout.Context);
					textView.Text = ".";
					textView.TextSize = itemSize;
					textView.Typeface = Android.Graphics.Typeface.DefaultBold;

					var color = i == SelectedItem ? selectedColor : unselectedColor;
					textView.SetTextColor(color);

					items.Add(textView);
					layout.AddView(textView);
				}
			}
		}

		public PageIndicator(Android.Widget.LinearLayout layout)
		{
			this.layout = layout;
			this.selectedColor = layout.Context.Resources.GetColor(Resource.Color.IndicatorColorSelected);
			this.unselectedColor = layout.Context.Resources.GetColor(Resource.Color.IndicatorColorUnselected);

			// Dot text size is 18 dp on phones and 36 dp otherwise, converted to pixels.
			int itemInDp = Android.App.Application.Context.IsPhone() ? 18 : 36;
			this.itemSize = UIHelpers.ConvertInPixels(itemInDp, layout.Context);
		}
	}
}
