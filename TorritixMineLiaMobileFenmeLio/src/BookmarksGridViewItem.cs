/*
 * Grid cell for one bookmarked issue, showing four labelled text lines, the issue cover and a
 * circular check mark for selection. SetModel binds a bookmark view model and fills in the text.
 * It then either loads the cover or shows a placeholder while asking the model to download it.
 * Selection goes through Checked and Toggle, which write IsSelected on the model and update the
 * check circle, but only when the model is selectable. Methods that touch the check circle or the
 * image need SetModel to have run first, since both views are looked up there.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.FenmeLio;
using Torritix.MineLia.Mobile.FenmeLio.Utils;
using Torritix.MineLia.Mobile.ViewModels;
using Torritix.MineLia.Mobile.Domain;
using Android.Text;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.BookmarksGridViewItem")]
    public class BookmarksGridViewItem : LinearLayout,IGridViewItem
    {

        IssueBookmarkViewModel model;
        ImageView imageView;
        CircleCheckBox ccbIsSelected;

        public IViewModel Model { get { return model; } }

        public BookmarksGridViewItem(Context context)
          : base(context)
        {
        }

        public BookmarksGridViewItem(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public BookmarksGridViewItem(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public BookmarksGridViewItem(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public void SetModel(IssueBookmarkViewModel model)
        {
            // The model must be stored before any text is set, because SetItemText reads its style
            // colors.
            this.model = model;

            // Caption 
            SetItemText(Resource.Id.TV_IssueGridViewItem_EditionName, Resource.String.MW_Issue_Publication, model.Issue.PublicationTitle);
            SetItemText(Resource.Id.TV_IssueGridViewItem_IssueName, Resource.String.MW_Issue_Title, model.Issue.Title);
            SetItemText(Resource.Id.TV_IssueGridViewItem_PageNumber, Resource.String.MW_Issue_Bookmarks_PageNumber, this.model.PageNumber.ToString());
            SetItemText(Resource.Id.TV_IssueGridViewItem_Expires, Resource.String.MW_Issue_Bookmarks_Date, this.model.Bookmark.Date.ToMwrString());

            ccbIsSelected = FindViewById<CircleCheckBox>(Resource.Id.CC_IssueGridChecked);
            ccbIsSelected.CircleColor = model.Style.CheckBoxCircleColor.ToColor();



            //ImageView of the Issue cover
            imageView = FindViewById<ImageView>(Resource.Id.IV_IssueGridView_Cover);
            imageView.SetWillNotCacheDrawing(false);
            imageView.SetWillNotDraw(false);

            // set an unique Issue (cover) to Image View
            imageView.Tag = this.model.Issue.Id;

            // If the Issue cover already have been download then show it,
            // otherwise, show the cover download indication image 
            //and start the cover download
            if (model.IsThumbnailCoverDownloaded)
            {
                ReloadImage();
            }
            else
            {
                RequestImageDownload();
            }
        }
                        
        /// <summary>
        /// Builds HTML with two font colors: the label from the string resource followed by a
        /// colon, then the value. For label Page and value 12 the text is &lt;font
        /// color='L'&gt;Page: &lt;/font&gt;&lt;font color='R'&gt;12&lt;/font&gt;, where L and R are
        /// the model's text and title colors formatted as strings.
        /// </summary>
        public void SetItemText(int itemId, int resourceIdLeftText, string rightText)
        {
            var tv = FindViewById<TextView>(itemId);

            var colorLeftText = model.Style.TextColor;
            var colorRightText = model.Style.TitleTextColor;
            string htmlText = string.Format("<font color='{0}'>{1}: </font><font color='{2}'>{3}</font>",
                                    colorLeftText,
                                    Context.GetString(resourceIdLeftText),
                                    colorRightText,
                                    rightText);

            tv.TextFormatted = Html.FromHtml(htmlText);
        }
        
        public void RequestImageDownload()
        {
            imageView.SetImageResource(Resource.Drawable.MW_ImageCoverDownloadNeeded);

            // Request in model for cover download
            this.model.RequestCoverThumbnailDownload();
        }

        /// <summary>
        /// Does nothing until the model reports the thumbnail as downloaded, so it can be called
        /// again at any time to show a cover that becomes available later.
        /// </summary>
        public void ReloadImage()
        {
            if (this.model.IsThumbnailCoverDownloaded)
            {
                // Loads the cover in the background
                this.model.CoverThumbnailPath.LoadImageAsync(imageView);
            }
        }

        public void Toggle()
        {
            Checked = !Checked;
        }


        /// <summary>
        /// Brings the check circle in line with the model's current IsSelected, for cases where the
        /// model changed without going through Checked.
        /// </summary>
        public void UpdateState() {
            this.ccbIsSelected.Visibility = (this.Model as IssueViewModel).IsSelected.ToViewState();
        }

        public bool Checked
        {
            get { return model.IsSelected; }
            set {
                // Selection changes are ignored for models that are not selectable, leaving both
                // the model and the check circle unchanged.
                if (model.IsSelectable)
                {
                    
                    model.IsSelected = value;
                    
                    this.ccbIsSelected.Visibility = value.ToViewState();
                }
                
            }
        }

        public bool IsSelected
        {
            get { return model.IsSelected; }
        }

        /// <summary>
        /// Hides the check circle without touching the model's selection.
        /// </summary>
        public void Reset()
        {
            this.ccbIsSelected.Visibility = ViewStates.Gone;
        }

    }
}
