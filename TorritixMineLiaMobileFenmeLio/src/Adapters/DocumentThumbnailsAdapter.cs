/*
 * Supplies page thumbnails for a PDF issue to a thumbnail strip, loading each page's preview image
 * through ImageLoader. GetView tags each possibly recycled ImageView with its preview URI and
 * passes an ImageWrapper as the load callback. When a load finishes, the wrapper compares that tag
 * with the loaded URI: it either applies the image or requests the page the view now holds.
 * Thumbnails get the fixed height chosen by SetImageSize and keep their aspect ratio.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Torritix.MineLia.Mobile.Controls;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.FenmeLio.Activities;
using Torritix.MineLia.Mobile.ViewModels;
using System;
using Java.Lang;

using Object = Java.Lang.Object;
using OrientationChangedListener = Android.Views.View.IOnLayoutChangeListener;
using Android.Graphics.Drawables;

using System.Dynamic;
using Torritix.MineLia.Mobile.FenmeLio.Adapters;
using Android.Widget;
using Android.Dialog;
using Android.Graphics;
using Torritix.MineLia.Mobile.Services.Utils;

namespace Torritix.MineLia.Mobile.FenmeLio.Adapters
{
	public class ImageWrapper:IImageUpdated, IDisposable
	{
		/// <summary>
		/// Held weakly so that a pending image callback does not keep a recycled or destroyed view
		/// alive; each use checks IsAlive first.
		/// </summary>
		private WeakReference imageView;
		private Activity context;
		private int height;

		public ImageWrapper(ImageView imageView, Activity context, int height)
		{
			this.imageView = new WeakReference (imageView);
			this.context = context;
			this.height = height;
		}

		public void UpdatedImage (Uri uri)
		{
			if (this.imageView.IsAlive) {
				if ((this.imageView.Target as ImageView).Tag.ToString () != uri.ToString ()) {
					// bail; already stale
					var tbnUri = new Uri ((this.imageView.Target as ImageView).Tag.ToString ());
					// The wrapper is passed again as the callback, so a later completion repeats
					// the same tag check.
					this.context.RunOnUiThread (() => {
						var drawable = ImageLoader.DefaultRequestImage (tbnUri, this);
						if (drawable != null) {
							this.SetDrawable (drawable);
						}
					});
					return;
				} else {
					context.RunOnUiThread (() => {
						var drawable = ImageLoader.DefaultRequestImage (uri, null);
						if (drawable != null) {
							this.SetDrawable (drawable);
						}
					});
				}
			}
		}

		public void SetDrawable (Drawable drawable)
		{			
			if (this.imageView.IsAlive) {
				var thumb = this.imageView.Target as ImageView;				
				thumb.LayoutParameters.Height = this.height;
				// The width follows the drawable's aspect ratio, for example a height of 320 with
				// a 600 by 800 drawable gives 320 * 600 / 800 = 240.
				thumb.LayoutParameters.Width = (this.height * drawable.IntrinsicWidth)/drawable.IntrinsicHeight;

				thumb.DrawingCacheQuality = DrawingCacheQuality.Low;
				thumb.SetWillNotCacheDrawing (false);
				thumb.SetWillNotDraw(false);
				thumb.DrawingCacheEnabled = true;
				thumb.SetScaleType(ImageView.ScaleType.FitXy);

				thumb.SetImageDrawable(drawable);
			}
		}

		public void Dispose ()
		{
			if (imageView.IsAlive) {
				(this.imageView.Target as ImageView).Dispose ();
			}
		}
	}

	internal class DocumentThumbnailsAdapter : Controls.ThumbnailAdapter
	{
		readonly Activity context;
		readonly PdfViewModel model;
		private int height;

		Drawable defaultImage;

		public DocumentThumbnailsAdapter(Activity context, PdfViewModel model, ThumbnailsImageSizeType imageSizeType = ThumbnailsImageSizeType.ExtraLarge)
		{
			this.context = context;
			this.model = model;
			this.defaultImage = context.Resources.GetDrawable (Resource.Drawable.marco);
			this.SetImageSize (imageSizeType);
		}

		public override int ItemHeight {
			get {
				return this.height;
			}
		}

		/// <summary>
		/// Small uses 96, Large uses 128, and any other value, including the ExtraLarge default,
		/// uses 160; each goes through ConvertToPixels, and ItemHeight reports the result.
		/// </summary>
		public void SetImageSize (ThumbnailsImageSizeType thumbsType)
		{
			switch (thumbsType) {
			case ThumbnailsImageSizeType.Small:
				this.height = context.ConvertToPixels (96);
				break;
			case ThumbnailsImageSizeType.Large:
				this.height = context.ConvertToPixels (128);
				break;
			default:
				this.height = context.ConvertToPixels (160);
				break;
			}

		}

		public override int Count { 
			get{
				return this.model.Issue.PageCount;
			}
		}
		public override Java.Lang.Object GetItem (int position)
		{ 
			return null; 
		}
		public override long GetItemId (int position)
		{
			return 0L;
		}

		public override View GetView (int position, View v, ViewGroup parent)
		{
			if (v == null) {
				v = this.context.LayoutInflater.Inflate (Resource.Layout.document_thumbnails_item, null);
			}

			// Positions start at zero while preview pages are numbered from one, so position 0
			// loads page 1.
			var path = model.Factory.Storage.GetIssueItemPath (model.Issue, IssueFileItemTypes.PreviewImage, position+1);
			var thumb = v.FindViewById<ImageView>(Resource.Id.imgThumb);
			// The tag records which page this view should now display; ImageWrapper checks it
			// against the URI of each finished load.
			thumb.Tag = new Java.Lang.String (new Uri (path).ToString ());

			var wrapper = new ImageWrapper (thumb, context, height);
			var drawable = ImageLoader.DefaultRequestImage(new Uri(path), wrapper);
			if (drawable != null) {
				wrapper.SetDrawable (drawable);
			}
			wrapper = null;

			return v;
		}
	}

}
