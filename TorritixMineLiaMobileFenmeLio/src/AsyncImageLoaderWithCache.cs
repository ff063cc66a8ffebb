/*
 * Loads image files into ImageViews away from the calling thread and keeps decoded bitmaps in a
 * shared least-recently-used cache keyed by file path. A background task decodes the file under a
 * lock when the cache has nothing for that path. The result then goes to SetBitmapToView, which
 * sets it and hides the view's progress bar. Decoding uses RGB565 at full size, and both the cache
 * budget and each entry's weight are counted in kilobytes.
 */
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Torritix.MineLia.Mobile.Services;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.FenmeLio
{
    public class AsyncImageLoaderWithCache
    {
        private ValvoLin.Utilities.LRUCache<string, Android.Graphics.Bitmap> cache;
        private BitmapFactory.Options bitmapOptions;
        private Handler handler = new Handler();
        private static AsyncImageLoaderWithCache instance;
        private object lockObject = new object();

        public AsyncImageLoaderWithCache()
        {
            bitmapOptions = new BitmapFactory.Options();
            bitmapOptions.InSampleSize = 1;
            // RGB565 uses two bytes per pixel and no alpha, half the memory of ARGB8888, so
            // transparency in source images is lost.
            bitmapOptions.InPreferredConfig = Bitmap.Config.Rgb565;
            bitmapOptions.InInputShareable = false;
            bitmapOptions.InDither = false;
            InitCache();
        }

        /// <summary>
        /// Creates one shared loader on first access; the public constructor still allows separate
        /// instances with their own caches.
        /// </summary>
        public static AsyncImageLoaderWithCache Instances
        {
            get
            {
                if (AsyncImageLoaderWithCache.instance == null)
                {
                    AsyncImageLoaderWithCache.instance = new AsyncImageLoaderWithCache();
                }

                return AsyncImageLoaderWithCache.instance;
            }

        }

        public void InitCache()
        {
            Func<Bitmap, int> sizingFunction = (d) => d.ByteCount / 1024;
            // The budget is an eighth of the VM's maximum heap. A 256 MB heap gives 262144 KB and
            // so a 32768 KB budget, while a 1000x800 RGB565 bitmap (1,600,000 bytes) weighs 1562
            // under the sizing function.
            int size = AvailableVmMemory / 8;
            cache = new ValvoLin.Utilities.LRUCache<string, Bitmap>(1000, size, sizingFunction);
        }

        public void PurgeCache()
        {
            cache.Purge();
            System.GC.Collect();
        }

        private int AvailableVmMemory
        {
            get
            {
                long maxMemory = Java.Lang.Runtime.GetRuntime().MaxMemory();
                return (int)(maxMemory / 1024);
            }
        }

        public void LoadImageAsync(string filePath, ImageView imageView)
        {
            Task.Factory.StartNew<Bitmap>(() =>
                {
                    Bitmap bm = null;
                    lock (lockObject)
                    {
                        // The check, the decode and the read all happen under one lock, so two
                        // requests for the same uncached path do not both decode it.
                        if (cache[filePath] == null && File.Exists(filePath))
                            cache[filePath] = GetBitmap(filePath);
                        bm = cache[filePath];
                    }
                    return bm;
                })
                .ContinueOnCurrentThread((rez) =>
                {
                    this.SetBitmapToView(imageView, rez.Result);
                });
        }

        public void SetBitmapToView(ImageView imageView, Bitmap bmp)
        {
            if (bmp != null)
            {
                imageView.SetImageBitmap(bmp);
                var inflView = imageView as IssueImageView;
                if (inflView != null)
                {
                    if (inflView.ProgressBar != null)
                        inflView.ProgressBar.Visibility = ViewStates.Gone;
                }
                else
                    string.Empty.Info("Couldn't cast to ImageInflationView !");
            }
        }

        public Bitmap GetBitmap(string paramFile)
        {
            try
            {
                Bitmap frameBitmap = BitmapFactory.DecodeFile(paramFile, bitmapOptions);
                if (frameBitmap == null)
                    string.Empty.Info("Bitmap is null" + paramFile);
                return frameBitmap;
            }
            catch (Java.Lang.OutOfMemoryError)
            {
                System.GC.Collect();
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
