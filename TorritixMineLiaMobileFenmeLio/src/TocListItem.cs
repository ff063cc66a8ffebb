/*
 * A table-of-contents row that shows the page number, title and thumbnail of one
 * TableOfContentsItem. SetModel stores the item and style, then fills in the text, applies the
 * selected or normal colors, and loads the thumbnail. SetStyle reads IsSelected and IsParentModal,
 * so those must be set before SetModel, or SetStyle must be called again after they change. Child
 * views are looked up by id on every call, so the row's layout must already be inflated into it.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    [Register("torritix.minelia.mobile.presentation.TocListItem")]
    public class TocListItem : LinearLayout
    {
        public bool IsSelected { get; set; }
        public TableOfContentsStyle TocStyle { get; private set; }
        public TableOfContentsItem model { get; private set; }
        public bool IsParentModal { get; set; }
        /// <summary>
        /// Reads the shared factory on each access instead of keeping its own reference.
        /// </summary>
        IServiceFactory Factory { get { return FactoryFacade.Factory; } }

        public TocListItem(Context context)
            : base(context)
        {
        }

        public TocListItem(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public TocListItem(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
        }

        public TocListItem(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public void SetModel(TableOfContentsItem model, TableOfContentsStyle style)
        {
            this.model = model;
            this.TocStyle = style;
            SetText();
            SetStyle();
            SetImage();
        }

        public void SetText()
        {
            var pageNumber = FindViewById<TextView>(Resource.Id.pageNumber);
            var pageTitle = FindViewById<TextView>(Resource.Id.pageTitle);

            pageNumber.Text = model.PageNumber.ToString();
            pageTitle.Text = model.Title;
        }

        public void SetStyle()
        {
            var rootLayout = FindViewById<LinearLayout>(Resource.Id.llRoot);
            var tvPageNumber = FindViewById<TextView>(Resource.Id.pageNumber);
            var tvPageTitle = FindViewById<TextView>(Resource.Id.pageTitle);

            if (IsSelected)
            {
                rootLayout.SetBackgroundColor(TocStyle.SelectedBackgroundColor.ToColor());
                var color = TocStyle.SelectedTextColorColor.ToColor();
                tvPageNumber.SetTextColor(color);
                tvPageNumber.SetBackgroundColor(Color.Transparent);
                tvPageTitle.SetTextColor(color);
                // Tag records the selection state on the view itself: "selected" here, reset in
                // the other branch.
                Tag = (Java.Lang.Object)"selected";
            }
            else
            {
                rootLayout.SetBackgroundColor(Color.Transparent);
                var textColor = TocStyle.TextColorColor.ToColor();
                tvPageNumber.SetTextColor(textColor);
                // Inside a modal parent the page number has no background. Otherwise it takes the
                // style's background color.
                var bkColor = IsParentModal ? Color.Transparent : TocStyle.BackgroundColor.ToColor();
                tvPageNumber.SetBackgroundColor(bkColor);
                tvPageTitle.SetTextColor(textColor);
                Tag = (Java.Lang.Object)String.Empty;
            }
        }

        /// <summary>
        /// Assigned by SetImage. ReloadImage loads into it, so SetImage must have run first.
        /// </summary>
        public ImageView imageView;

        void SetImage()
        {
            imageView = FindViewById<ImageView>(Resource.Id.pageImage);
            // An already-downloaded thumbnail is loaded right away. Otherwise only a download is
            // started, and the image stays unchanged until ReloadImage runs.
            if(Factory.Storage.IsIssueItemDownloaded(model.Issue, IssueFileItemTypes.PageThumb, model.PageNumber))
            {
                ReloadImage();
            }
            else
            {
                Factory.CDN.DownloadIssueThumbnailAsync(model.Issue, model.PageNumber);
            }
        }

        public void ReloadImage()
        {
            FactoryFacade.Factory.Storage
                .GetIssueItemPath(model.Issue, IssueFileItemTypes.PageThumb, model.PageNumber)
                .LoadImageAsync(imageView);
        }
    }
}
