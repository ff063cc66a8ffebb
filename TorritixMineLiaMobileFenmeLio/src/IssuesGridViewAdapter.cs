/*
 * Feeds a grid of issues from a BaseIssueGridViewModel: the item count comes from the model's
 * IssueVMS list, and each cell is a custom view bound to the item at its position. Bookmarks
 * models get BookmarksGridViewItem cells and every other model gets IssueGridViewItem cells, and
 * GetView picks between them by testing the current model on each call. Items are identified by
 * position only, and GetItem returns no object.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Domain;
using Android.Util;
using Torritix.MineLia.Mobile.ViewModels;
using Android.Support.V4.Content;
using Android.Annotation;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    /// <summary>
    /// ADAPTER FOR ISSUES GRID VIEW 
    /// </summary>
    public class IssuesGridViewAdapter : BaseAdapter
    {
        BaseIssueGridViewModel model;
        public Dictionary<int, WeakReference<IssueGridViewItem>> itemCache = new Dictionary<int, WeakReference<IssueGridViewItem>>();
        Type adapterItemType;

        public BaseIssueGridViewModel Model
        {
            get { return model; }
            set { model = value; }
        }

        Android.Content.Context context;
        LayoutInflater inflater;

        public IssuesGridViewAdapter(Context context, BaseIssueGridViewModel model)
        {
            this.context = context;
            this.model = model;
            // Records which cell type matches the model given to the constructor.
            adapterItemType = this.model is BookmarksIssueGridViewModel ? typeof(BookmarksGridViewItem) : typeof(IssueGridViewItem);
            inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return model.IssueVMS.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Drops the context, inflater and model, so Count and GetView throw NullReferenceException
        /// if the adapter is used after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            inflater = null;
            context = null;
            model = null;
            base.Dispose(disposing);
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Recycled views are cast to the cell type for the current model, so a convertView
            // must come from the same kind of model. A bookmarks cell receives null when the item
            // is not an IssueBookmarkViewModel.
            var currentItemModel = model.IssueVMS[position];
            var view = convertView;
            if (view == null)
            {
                if (model is BookmarksIssueGridViewModel)
                {
                    var itemBookmarksView = (BookmarksGridViewItem)inflater.Inflate(Resource.Layout.BookmarksGridViewItemTemplate, null);
                    itemBookmarksView.SetModel(currentItemModel as IssueBookmarkViewModel);
                    view = itemBookmarksView;
                }
                else
                {
                    var issueGridView = (IssueGridViewItem)inflater.Inflate(Resource.Layout.IssueGridViewItemTemplate, null);
                    // InitHolder runs once per inflated cell; recycled cells are only rebound
                    // through SetModel.
                    issueGridView.InitHolder();
                    
                    issueGridView.SetModel(currentItemModel, true);
                    view = issueGridView;
                }
            }
            else if (model is BookmarksIssueGridViewModel)
            {
                ((BookmarksGridViewItem)view).SetModel(currentItemModel as IssueBookmarkViewModel);
            }
            else
            {
                ((IssueGridViewItem)view).SetModel(currentItemModel, true);
            }

            return view;
        }

    }
}
