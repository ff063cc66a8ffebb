using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.ViewModels;
using Android.Content.Res;
using Google.Common.Cache;
using Android.Support.V4.App;
using Newtonsoft.Json;
using Java.Util.Concurrent;
using Android.Graphics;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// Grid adapter padding the last row with empty cells so every row is complete.
    /// </summary>
    public class BookmarksGridAdapter : BaseAdapter
    {
        private BaseIssueGridViewModel model;
        public BaseIssueGridViewModel Model
        {
            get
            {
                return model;
            }

            set
            {
                model = value;
            }
        }

        public Dictionary<int, WeakReference<IssueGridViewItem>> itemCache = new Dictionary<int, WeakReference<IssueGridViewItem>>();

        private Type adapterItemType;
        private Context context;
        private LayoutInflater inflater;
        public int gridColumnsCount;

        private int totalItemsCount;
        private int realItemsCount;

        public BookmarksGridAdapter(Context context, BaseIssueGridViewModel model)
        {

            this.context = context;
            this.model = model;
            // BookmarksIssueGridViewModel picks BookmarksGridViewItem, any other model
            // IssueGridViewItem.
            this.adapterItemType = this.model is BookmarksIssueGridViewModel ? typeof(BookmarksGridViewItem) : typeof(IssueGridViewItem);
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            //Return the correct resource, depending if phone is in portrait orother normal (not landscape)
            var resource = context.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape ?
                Resource.Integer.MW_Issue_Grid_Columns_Landscape :
                Resource.Integer.MW_Issue_Grid_Columns_Portrait;
            // Columns are read once here; an orientation change needs a new adapter.
            gridColumnsCount = context.Resources.GetInteger(resource);
            CalculateTotalItems();
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return totalItemsCount; }
        }

        /// <summary>
        /// Rounds up to a whole row: 7 items in 3 columns give 9 cells, 2 of them empty.
        /// </summary>
        void CalculateTotalItems()
        {

            realItemsCount = model.IssueVMS.Count;
            totalItemsCount = realItemsCount;

            //When there not enough realItems to fill fully a grid, need to add a fake item just to ensure the correct row height
            if (totalItemsCount % gridColumnsCount != 0)
            {
                totalItemsCount += gridColumnsCount - (totalItemsCount % gridColumnsCount);
            }
        }

        public override void NotifyDataSetChanged()
        {
            CalculateTotalItems();
            base.NotifyDataSetChanged();
        }

        public void RefreshAdapter()
        {
            
        }

        /// <summary>
        /// Always null; callers must go through the model.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            inflater = null;
            context = null;
            model = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Recycled views are reused only when they match the kind of cell needed, and are rebound to the item now at this position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
		{ 
			View view= convertView;
			{
                // Positions past the real items become empty fillers.
                if(position < realItemsCount)
                {
                    IssueViewModel issueModel = model.IssueVMS[position];

				    var gridItem = view as BookmarksGridViewItem ?? (BookmarksGridViewItem)inflater.Inflate(Resource.Layout.IssueBookmarkGridView, null);
                    gridItem.SetModel(issueModel as IssueBookmarkViewModel);

				    view = gridItem;
                }
                else if(!(view is EmptyGridItem)) //need to create dummy item due to the number of items not filling fully a grid
                {   
                    view = (EmptyGridItem)inflater.Inflate(Resource.Layout.EmptyGridItem, null);
				}
			}

			return view;
		}
    }
}
