/*
 * Fills a grid with age-range buttons. Each position reads an integer from the age_ranges_map
 * resource array and uses it as an index into the keys of RegistrationViewModel.AgeRangeDict. An
 * index that finds a non-empty key gives an AgeRangeButton showing that key. Any other index gives
 * an EmptyGridItem, so the array can leave gaps in the grid. The indexer, GetItemViewType and
 * GetView each repeat this same lookup, so they must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
	public class AgeRangeAdapter : BaseAdapter<AgeRanges>
	{
		public Android.App.Activity context;
		public LayoutInflater inflater;
		public List<int> ageRangeMap;

		public AgeRangeAdapter(Activity context) : base()
		{
			this.context = context;
			this.inflater = context.LayoutInflater;
			// Read once, at construction. Count is its length, so the grid has one cell per array
			// entry, gaps included.
			ageRangeMap = new List<int>(context.Resources.GetIntArray(Resource.Array.age_ranges_map));
		}

		public override AgeRanges this[int index]
		{
			get
			{
				var key = RegistrationViewModel.AgeRangeDict.Keys.ElementAtOrDefault(ageRangeMap[index]);
				if (key != null)
				{
					return RegistrationViewModel.AgeRangeDict[key];
				}
				return AgeRanges.None;
			}
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return ageRangeMap.Count; }
		}

		public override int ViewTypeCount
		{
			get { return 2; }
		}

		/// <summary>
		/// Returns type 1 for gaps and 0 for buttons, so the list only hands a recycled button view
		/// back to a button slot. GetView relies on this when it casts Tag to a holder.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			var key = RegistrationViewModel.AgeRangeDict.Keys.ElementAtOrDefault(ageRangeMap[position]);
			return string.IsNullOrEmpty(key) ? 1 : 0;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{

			View view = null;
			var ageRangeString = RegistrationViewModel.AgeRangeDict.Keys.ElementAtOrDefault(ageRangeMap[position]);
			if (convertView == null)
			{
				if (!string.IsNullOrEmpty(ageRangeString))
				{
					view = inflater.Inflate(Resource.Layout.AgeRangeButton, null);
					var ageRangeBtn = view.FindViewById<AgeRangeButton>(Resource.Id.ageRangeButton);

					// The row height is 57 dp on phones and 70 dp otherwise, converted to pixels.
					var heightDp = this.context.IsPhone() ? 57 : 70;
					var heightInPixels = this.context.ConvertToPixels(heightDp);
					ageRangeBtn.LayoutParameters = new AbsListView.LayoutParams(ViewGroup.LayoutParams.MatchParent, heightInPixels);
					view.Tag = new Holder<AgeRangeButton>(ageRangeBtn);
					ageRangeBtn.SetText(ageRangeString);
					ageRangeBtn.IsSelected = false;
				}
				else
				{
					view = new EmptyGridItem(context);
				}
			}
			else
			{
				view = convertView;
			}

			if (!(view is EmptyGridItem))
			{
				(view.Tag as Holder<AgeRangeButton>).Value.SetText(ageRangeString);
			}

			return view;
		}
	}
}
