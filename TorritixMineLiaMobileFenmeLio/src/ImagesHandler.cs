/*
 * Loads issue cover images into image views through ImageLoader. LoadImage asks the loader on a
 * background task and sets a drawable that is ready at once; otherwise it stores the view weakly
 * under its Uri. The loader later calls UpdatedImage with that Uri, which requests the image again
 * and fades it into the stored view on the UI thread. Dispose empties and nulls the map, after
 * which late callbacks do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Dialog;
using Android.App;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class ImagesHandler : IDisposable, IImageUpdated
    {
        IServiceFactory factory;
        Activity context;
        /// <summary>
        /// Holds one view per Uri, so a later request for the same Uri replaces the earlier view.
        /// Weak references let destroyed views be collected while a download is pending.
        /// </summary>
        Dictionary<Uri, WeakReference<ImageView>> imagesContainer = new Dictionary<Uri, WeakReference<ImageView>>();

        public ImagesHandler(Activity context, IServiceFactory factory)
        {
            this.factory = factory;
            this.context = context;
        }

        public void LoadCoverImageBig(ImageView imageView, Issue issue)
        {
            var coverImageUrl = factory.CDN.GetPreviewImageUrl(issue, 1);
            LoadImage(imageView,coverImageUrl);
        }


        public void LoadCoverImage(ImageView imageView, Issue issue)
        {
            var coverImageUrl = factory.CDN.GetCoverImageUrl(issue);
            LoadImage(imageView, coverImageUrl);
        }


        /// <summary>
        /// Only exceptions raised while starting the work reach this catch, such as a relative or
        /// malformed path rejected by the Uri constructor. An exception inside the task surfaces
        /// when res.Result is read in the continuation.
        /// </summary>
        private void LoadImage(ImageView view, string filePath, string remoteUrl = "")
        {
            try
            {
                Uri imageUri = new Uri(filePath);
                Task.Factory.StartNew(() =>
                {
                    return ImageLoader.DefaultRequestImage(imageUri, this);
                }).ContinueOnCurrentThread( (res) =>
                {
                    if(res.Result != null)
                    {
                        view.SetImageDrawable(res.Result);
                    }else if (imagesContainer != null)
                    {
                        imagesContainer[imageUri] = new WeakReference<ImageView>(view);
                    }
                });
            }
            catch (Exception ex)
            {
                ImageLoader.Purge();
                factory.Loger.LogMessage("LoadImage", ex.Message);
            }
        }

        public void UpdatedImage(Uri uri)
        {
            Drawable imageDrawable = null;
            try
            {
                // This request runs on whatever thread the loader calls back on; only the view
                // update is moved to the UI thread.
                imageDrawable = ImageLoader.DefaultRequestImage(uri, null);
            }
            catch (Exception ex)
            {
                ImageLoader.Purge();
                factory.Loger.LogMessage("UpdatedImage", ex.Message);
            }

            context.RunOnUiThread(() => {
                if(imagesContainer == null){
                return;
                }

                var weakRef = (imagesContainer.ContainsKey(uri) ? imagesContainer[uri] : null);
                ImageView v = null;
                if (weakRef != null && imageDrawable != null && weakRef.TryGetTarget(out v))
                {
                    var animation = new Android.Views.Animations.AlphaAnimation(0, 1);
                    animation.Duration = 300;
                    v.SetImageDrawable(imageDrawable);
                    v.StartAnimation(animation);
                }
                // The entry is removed whether or not the drawable or the view was still
                // available, so each waiting view is filled at most once.
                imagesContainer.Remove(uri);
            });
        }

        public void Dispose()
        {
            imagesContainer.Clear();
            imagesContainer = null;
        }

    }
}
