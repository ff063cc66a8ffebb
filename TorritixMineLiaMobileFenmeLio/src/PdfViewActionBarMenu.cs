/*
 * Action bar menu for the PDF view. It uses "btnToc" as the home icon and, after the base setup,
 * gives the bookmark menu item an image view that shows a bookmark drawable. Both the border and
 * the fill of that drawable use the option menu style's selected background color.
 */
namespace Torritix.MineLia.Mobile.FenmeLio
{
    using Android.App;
    using Android.Content;
    using Android.Views;
    using Android.Widget;
    using Torritix.MineLia.Mobile.Domain;
    public class PdfViewActionBarMenu : DefaultActionBarMenu
    {
        public PdfViewActionBarMenu (Activity context) : base(context)
        {
            HomeIconCode = "btnToc";
        }

        public override void Initialize(IMenu menu, IRouter router)
        {
            base.Initialize(menu, router);

            SetBookmarkIcon(menu);
        }

        /// <summary>
        /// Creates the bookmark icon ImageView and puts it inside the panel of the menu.
        /// </summary>
        /// <param name="menu">The IMenu to use</param>
        void SetBookmarkIcon(IMenu menu)
        {
            // IsSelected stays false here, so the bookmark is only outlined and the fill color is
            // not used until it is selected.
            var bookmarkDrawable = new BookmarkDrawable(Context, 50);
            bookmarkDrawable.BorderColor = OptionMenuVM.Style.SelectedBackgroundColor.ToColor();
            bookmarkDrawable.BookmarkColor = OptionMenuVM.Style.SelectedBackgroundColor.ToColor();

            var menuItem = menu.FindItem(Resource.Id.action_bookmark);
            var imageViewBookmark = new ImageView(Context);
            imageViewBookmark.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            imageViewBookmark.SetImageDrawable(bookmarkDrawable);

            // The image view becomes the item's action view and is stretched to fill the item's
            // space.
            menuItem.SetActionView(imageViewBookmark);
            menuItem.SetVisible(true);
        }
    }
}
