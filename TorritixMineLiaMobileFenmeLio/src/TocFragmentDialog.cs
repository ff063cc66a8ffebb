/*
 * A full-screen dialog that hosts a TocFragment in its child fragment manager under a fixed tag.
 * After recreation it reuses that child if it is already present. The table-of-contents model
 * comes from AppRouter.Current. While the dialog lives it watches the model's PropertyChanged and
 * asks the child to refresh its list when TocList changes. On destroy it unhooks, disposes and
 * drops the model.
 */
using System;
using System.ComponentModel;

using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;

using Fragment = Android.Support.V4.App.Fragment;
using Activity = Android.Support.V4.App.FragmentActivity;
using Object = Java.Lang.Object;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class TocFragmentDialog : BaseDialogFragment
	{
		TableOfContentsViewModel model;
		public TableOfContentsViewModel Model 
		{ 
			get 
			{
				if (model == null)
					model = AppRouter.Current.ViewModel as TableOfContentsViewModel;
				
				return model;
			}
		}

		public static TocFragmentDialog Create(Activity context)
		{
			var dialog = new TocFragmentDialog(context);
			dialog.SetStyle(DialogFragment.StyleNormal, Android.Resource.Style.Theme);
			return dialog;
		}

		public TocFragmentDialog() { RetainInstance = false; }

		public TocFragmentDialog(Activity context) : base(context) { RetainInstance = false; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			View view = inflater.Inflate(Resource.Layout.TocListFragmentDialog, container, false);

			// On phones the content layout's margins are set to zero so it fills the screen.
			if (Activity.IsPhone())
			{
				var parent = view.FindViewById<LinearLayout>(Resource.Id.parentLayout);
				var param = parent.LayoutParameters as RelativeLayout.LayoutParams;
				param.LeftMargin = param.RightMargin = param.BottomMargin = param.TopMargin = 0;
				parent.LayoutParameters = param;
			}

			view.FindViewById<Button>(Resource.Id.BackButton).Click += (sender, e) =>
			{
				AppRouter.Pop (this, true);
			};

			// Check to see if we have retained the fragment which handles loading of issues
			TocFragment myFragment = ChildFragmentManager.FindFragmentByTag ("TocFragmentInDialog") as TocFragment;
			// The child fragment manager restores a tagged child after recreation, so a new
			// TocFragment is added only when none exists.
			if (myFragment == null)
			{
				// If not retained (or first time running), we need to create it and add it to the fragment manager
				FragmentTransaction Transaction = ChildFragmentManager.BeginTransaction();
				myFragment = TocFragment.Create(Model);
				Transaction.Add(Resource.Id.parentLayout, myFragment, "TocFragmentInDialog");
				Transaction.Show(myFragment);
				Transaction.Commit ();
			}


			// Removing before adding avoids a second subscription when the view is recreated.
			Model.PropertyChanged -= RepositoryDataChange;
			Model.PropertyChanged += RepositoryDataChange;
			return view;
		}

		public void RepositoryDataChange(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "TocList")
			{
				TocFragment tocFragment = ChildFragmentManager.FindFragmentByTag ("TocFragmentInDialog") as TocFragment;
				if (tocFragment != null)
					tocFragment.RefreshData();
			}
		}

		/// <summary>
		/// Disposes the model taken from the router, then clears the field so a later Model read
		/// fetches it again.
		/// </summary>
		public override void OnDestroy()
		{
			if (model != null)
			{
				model.PropertyChanged -= RepositoryDataChange;
				model.Dispose();
				model = null;
			}

			base.OnDestroy();
		}

		void DismissEventHandler(object Sender, EventArgs args)
		{
			Dialog.Dismiss();
		}
	}
}
