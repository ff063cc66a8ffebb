using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using US.Feras.Ecogallery;

namespace Torritix.MineLia.Mobile.Controls
{
    /// <summary>
    /// The viewer's strip of page thumbnails with a seek bar under it. Tapping a thumbnail raises
    /// PageChange; dragging the seek bar only scrolls the strip. Pages are numbered from 1, strip
    /// positions from 0.
    /// </summary>
    public class ThumbnailsSlider : Android.Support.V4.App.Fragment
    {
        private LinearLayout root;
        private EcoGallery gallery;
        private SeekBar seekBar;
        private ThumbnailAdapter adapter;
        private bool useSeekBar = true;
        private int currentPage;

        public event EventHandler<PageChangeEventArgs> PageChange;

        public ThumbnailAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                if (gallery != null)
                {
                    ApplyAdapter();
                }
            }
        }

        public int CurrentPage
        {
            set
            {
                currentPage = value;
                if (gallery != null && value > 0)
                {
                    gallery.SetSelection(value - 1);
                    seekBar.Progress = value - 1;
                }
            }
        }

        public bool UseSeekBar
        {
            set
            {
                useSeekBar = value;
                if (seekBar != null)
                {
                    seekBar.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// The visibility last asked for by Show(bool); a hide that keeps the state leaves it as it
        /// was, so Show(LastState) brings the strip back.
        /// </summary>
        public bool LastState { get; private set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            root = new LinearLayout(Activity);
            root.Orientation = Orientation.Vertical;
            gallery = new EcoGallery(Activity);
            seekBar = new SeekBar(Activity);
            root.AddView(gallery);
            root.AddView(seekBar);
            return root;
        }

        /// <summary>
        /// Binds the strip and the seek bar once the view exists.
        /// </summary>
        public void Init()
        {
            gallery.ItemClick += OnThumbnailClick;
            gallery.ItemSelected += OnThumbnailSelected;
            seekBar.ProgressChanged += OnSeekBarProgressChanged;
            UseSeekBar = useSeekBar;
            ApplyAdapter();
        }

        /// <summary>
        /// Lays the strip out again, at the adapter's current item height.
        /// </summary>
        public void Invalidate()
        {
            if (adapter != null)
            {
                gallery.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, adapter.ItemHeight);
            }
            gallery.RequestLayout();
            gallery.Invalidate();
        }

        public void Show(bool show)
        {
            Show(show, false);
        }

        public void Show(bool show, bool keepLastState)
        {
            if (!keepLastState)
            {
                LastState = show;
            }
            if (root != null)
            {
                root.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private void ApplyAdapter()
        {
            gallery.Adapter = adapter;
            if (adapter != null)
            {
                seekBar.Max = Math.Max(0, adapter.Count - 1);
            }
            Invalidate();
            CurrentPage = currentPage;
        }

        private void OnThumbnailClick(object sender, EcoGallery.ItemClickEventArgs e)
        {
            if (PageChange != null)
            {
                PageChange(this, new PageChangeEventArgs { From = currentPage, To = e.P2 + 1 });
            }
        }

        private void OnThumbnailSelected(object sender, EcoGallery.ItemSelectedEventArgs e)
        {
            seekBar.Progress = e.P2;
        }

        private void OnSeekBarProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // Only the user's drags move the strip; progress set from the strip comes back here
            // with FromUser false.
            if (e.FromUser)
            {
                gallery.SetSelection(e.Progress);
            }
        }
    }
}
