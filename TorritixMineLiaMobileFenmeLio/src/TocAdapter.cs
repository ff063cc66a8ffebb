/*
 * List adapter that shows the table of contents entries of a view model, with one TocListItem per
 * position. Each row is marked selected when its Id equals the model's SelectedToc and is styled
 * from the model. Count reads TocList on every call, so it follows a replaced list, and a null
 * list counts as empty.
 */
using Android.App;
using Android.Content;
using Android.Support.V7.View;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class TocAdapter : BaseAdapter<TableOfContentsItem>
    {
        TableOfContentsViewModel model;
        LayoutInflater inflater;
        Context context;

        public View SelectedView { get; set; }

        public TocAdapter (Context context, TableOfContentsViewModel model)
		{
            this.model = model;
            this.context = context;
            this.inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
		}

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return (model.TocList == null) ? 0 : model.TocList.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TableOfContentsItem item = this[position];

            // A new row is inflated on each call without reusing convertView; the cast requires
            // the layout's root view to be a TocListItem.
            TocListItem listItem = (TocListItem)inflater.Inflate(Resource.Layout.listitem_TocSliderItem, null);

            listItem.IsSelected = item.Id == model.SelectedToc;
			listItem.IsParentModal = model.ShowAsDialog;
            listItem.SetModel(item, model.Style);

            return listItem;
        }

        /// <summary>
        /// Drops the model, context and inflater references before the base disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.inflater = null;
            this.context = null;
            this.model = null;

            base.Dispose(disposing);
        }

        public override TableOfContentsItem this[int index]
        {
            get { return model.TocList[index]; }
        }
    }
}
