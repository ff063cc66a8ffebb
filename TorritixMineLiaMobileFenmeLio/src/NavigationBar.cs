/*
 * Centered bar of text buttons built from a navigation view model, with thin colored separators
 * between them. SetModel must be called to create the buttons. Each visible item becomes a button
 * that holds its item in the tag and is colored as selected or normal. Tapping a button that is
 * not selected asks the model to go to that item's screen through the hosting activity. Separator
 * sizes are set only when the bar is inflated with XML attributes; otherwise they stay 0.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.ViewModels;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.NavigationBar")]
    public class NavigationBar : LinearLayout
    {
        private NavBarViewModel model;

        public int ItemFontSize { get; set; }

        public int SeparatorHeight { get; set; }

        public int SeparatorWidth { get; set; }

        public int SeparatorMargin { get; set; }

        public int ItemOffset { get; set; }

        public LayoutInflater inflater;

        public NavigationBar(Context context)
            : base(context)
        {
            InitBar();
        }

        public NavigationBar(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            ParseAttrs(attrs);
            InitBar();
        }

        public NavigationBar(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            ParseAttrs(attrs);
            InitBar();
        }

        public NavigationBar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            InitBar();
        }

        public void InitBar()
        {
            this.SetGravity(GravityFlags.Center);

            // CreateMenuItem needs this inflater, so InitBar has to run before SetModel.
            inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
        }

        public void ParseAttrs(IAttributeSet attrs)
        {
            var styledAttributes = Context.ObtainStyledAttributes(attrs, Resource.Styleable.NavigationBar, 0, 0);
            try
            {
                this.SeparatorHeight = (int)styledAttributes.GetDimension(Resource.Styleable.NavigationBar_separatorHeight, 0);

                // Width and margin are fixed at 1 and 5 units passed through
                // UIHelpers.ConvertInPixels, not read from attributes.
                this.SeparatorWidth = UIHelpers.ConvertInPixels(1, Context);

                this.SeparatorMargin = UIHelpers.ConvertInPixels(5, Context);

                this.ItemOffset = (int)styledAttributes.GetDimension(Resource.Styleable.NavigationBar_itemOffset, 0);

                this.ItemFontSize = (int)styledAttributes.GetDimension(Resource.Styleable.NavigationBar_itemTextSize, 10);

            }
            catch (Exception)
            {
            }
        }

        public void SetModel(NavBarViewModel model)
        {
            this.model = model;
            CreateItems();
        }

        private void CreateItems()
        {
            // Hidden items are skipped before counting, so the last visible item, not the last
            // item in the model, is the one without a trailing separator. With three visible items
            // the pre-increment gives positions 1, 2 and 3, and only the third matches itemsCount,
            // which yields two separators.
            var enableItems = this.model.Where(p => p.IsVisible).ToList();

            var itemsCount = enableItems.Count;
            var itemPosition = 0;
            enableItems.ForEach(p => CreateMenuItem(p, ++itemPosition == itemsCount));
        }

        private void CreateMenuItem(NavBarItem p, bool isLastItem)
        {
            var button = (Button)inflater.Inflate(Resource.Layout.NavigationBarButton, null);
            // The tag carries the item so ItemClick can find which screen to open.
            button.Tag = new Holder<NavBarItem>(p);
            // set a text in the button
            button.Text = p.Title;

            if (ItemOffset > 0)
            {
                var paint = new Paint();
                paint.TextSize = button.TextSize;
                Rect bounds = new Rect();
                paint.GetTextBounds(p.Title, 0, p.Title.Length, bounds);
                button.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            }

            // The selected item gets no click handler, so tapping the current screen's button does
            // nothing.
            if (p.IsSelected)
            {
                button.SetTextColor(model.Style.SelectedItemColor.ToColor());
            }
            else
            {
                button.Click += ItemClick;
                button.SetTextColor(model.Style.ItemColor.ToColor());
            }

            this.AddView(button);

            // Each separator sits between two buttons, with equal left and right margins.
            if (!isLastItem)
            {
                var separator = new View(this.Context);
                separator.SetBackgroundColor(model.Style.SeparatorColor.ToColor());

                var params1 = new LinearLayout.LayoutParams(SeparatorWidth, SeparatorHeight);

                params1.LeftMargin = SeparatorMargin;
                params1.RightMargin = SeparatorMargin;
                separator.LayoutParameters = params1;

                this.AddView(separator);
            }
        }

        public void ItemClick(object sender, EventArgs e)
        {
            var currentButton = (sender as Button);

            // The handler is removed before navigating, so further taps on the same button do not
            // start the navigation again.
            currentButton.Click -= ItemClick;

            var menuBarItemHolder = (Holder<NavBarItem>)currentButton.Tag;

            if (menuBarItemHolder != null)
            {
                // This cast succeeds only if the bar's Context is an Activity.
                this.model.GoToScreen(menuBarItemHolder.Value, (Android.App.Activity)base.Context);
            }
        }
    }
}
