// Stand-in for EcoGallery (US.Feras.Ecogallery.EcoGallery), a horizontally scrolling gallery view (a copy of
// Android's Gallery). It is an adapter view on the Android stand-in's AbsSpinner: it asks its adapter for the
// item views, keeps the selected position (a new adapter selects item 0, as Android does), reports a changed
// selection with ItemSelected after the current UI work (as Android does at layout), and a tapped item with
// ItemClick. It draws and scrolls nothing.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace US.Feras.Ecogallery
{
    [Register("us.feras.ecogallery.EcoGallery")]
    public class EcoGallery : AbsSpinner
    {
        public new class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { P2 = position; }
            /// <summary>The position of the item tapped.</summary>
            public int P2 { get; private set; }
        }

        public new class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { P2 = position; }
            /// <summary>The position of the item selected.</summary>
            public int P2 { get; private set; }
        }

        public new event EventHandler<ItemClickEventArgs> ItemClick;
        public new event EventHandler<ItemSelectedEventArgs> ItemSelected;

        int spacing;
        // The selection last reported with ItemSelected, and whether a report is already queued.
        int reportedPosition = InvalidPosition;
        bool reportQueued;

        public EcoGallery(Context context) : base(context) { }
        public EcoGallery(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>The space between items, in pixels.</summary>
        public void SetSpacing(int spacing)
        {
            this.spacing = spacing;
        }

        /// <summary>A new adapter shows its items with the first one selected.</summary>
        public override ISpinnerAdapter Adapter
        {
            get { return base.Adapter; }
            set
            {
                base.Adapter = value;
                base.SetSelection(value != null && value.Count > 0 ? 0 : InvalidPosition);
                QueueSelectionReport();
            }
        }

        public override void SetSelection(int position)
        {
            base.SetSelection(position);
            QueueSelectionReport();
        }

        void QueueSelectionReport()
        {
            if (reportQueued) return;
            reportQueued = true;
            Post(ReportSelection);
        }

        void ReportSelection()
        {
            reportQueued = false;
            int position = SelectedItemPosition;
            if (position == reportedPosition) return;
            reportedPosition = position;
            var handler = ItemSelected;
            if (position != InvalidPosition && handler != null) handler(this, new ItemSelectedEventArgs(position));
        }

        public override bool PerformItemClick(int position)
        {
            var a = Adapter;
            if (a == null || position < 0 || position >= a.Count) return false;
            return PerformItemClick(GetChildAt(position), position, a.GetItemId(position));
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null) return false;
            handler(this, new ItemClickEventArgs(position));
            return true;
        }
    }
}
