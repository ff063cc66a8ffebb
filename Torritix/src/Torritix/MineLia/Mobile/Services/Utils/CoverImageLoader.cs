/*
 * Loads issue cover drawables into ImageViews from an LRU memory cache, the stored cover file, or
 * a CDN download. LoadImage either sets the image at once or records the view as waiting for that
 * issue id, and downloadingItems blocks a second download of the same issue. When the CDN's
 * cover-finished event fires, the handler caches the file and calls LoadImage again for each
 * waiting view that is still shown.
 */
using System;
using ValvoLin.Utilities;
using Torritix.MineLia.Mobile.Domain;
using Android.Graphics.Drawables;
using Android.Widget;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torritix.MineLia.Mobile.Services.Utils
{
	public class CoverImageLoader : IDisposable
	{
		private LRUCache<int,Android.Graphics.Drawables.Drawable> cache;
		private IServiceFactory factory;
		private int cacheSize;
		private Dictionary<int,ImageView> downloadingItems;
		/// <summary>
		/// Holds the last issue id requested for each view. Reusing a view overwrites its entry, so
		/// a late download for an older issue is not loaded into it.
		/// </summary>
		private Dictionary<ImageView,int> viewIssues = new Dictionary<ImageView,int>();
		private Android.Graphics.Drawables.Drawable defaultDrawable;
		private object dictLocker = new object();

		public CoverImageLoader (IServiceFactory factory,int cacheSize,Android.Graphics.Drawables.Drawable defaultDrawable)
		{
			this.factory = factory;
			factory.CDN.DownloadIssueCoverFinished += new AsyncCompletedEventHandler(CDN_DownloadIssueCoverFinished);
			this.cacheSize = cacheSize;
			cache = new LRUCache<int, Android.Graphics.Drawables.Drawable>(cacheSize);
			this.defaultDrawable = defaultDrawable;
            downloadingItems = new Dictionary<int, ImageView>();
		}

		void CDN_DownloadIssueCoverFinished (object sender, AsyncCompletedEventArgs e)
		{
			IssueCDNToken token = (e.UserState as IssueCDNToken);

			// Events for covers this loader did not start are ignored.
			if(downloadingItems.ContainsKey(token.Issue.Id))
			{
				downloadingItems.Remove(token.Issue.Id);
				if(e.Error == null && !e.Cancelled)
				{
					cache[token.Issue.Id] = Drawable.CreateFromPath(token.ResultPath);
					// Waiting views are collected first because LoadImage removes entries from
					// viewIssues, which cannot change while it is being enumerated.
					List<ImageView> waiting = new List<ImageView>();
					foreach(KeyValuePair<ImageView,int> pair in viewIssues)
					{
						if(pair.Value == token.Issue.Id)
							waiting.Add(pair.Key);
					}
					foreach(ImageView v in waiting)
					{
						if(v.IsShown)
						{
							LoadImage(v,token.Issue);
						}
					}
				}
			}
		}

		public void LoadImage(ImageView v,Issue issue)
		{
			string resultPath = factory.Storage.GetIssueItemPath(issue,IssueFileItemTypes.CoverImage);
			Drawable drawableOfLoad = null;
			// Lookup order is the memory cache, then the cover file on disk, then a download if
			// none is already running for this issue.
			if(cache[issue.Id] != null)
			{
				drawableOfLoad = cache[issue.Id];
			}
			else if(System.IO.File.Exists(resultPath))
			{
				cache[issue.Id] = Drawable.CreateFromPath(resultPath);
				drawableOfLoad = cache[issue.Id];
			}
			else if(!downloadingItems.ContainsKey(issue.Id))
			{
				downloadingItems.Add(issue.Id,v);
				factory.CDN.DownloadIssueCoverAsync(issue);
			}

			if(drawableOfLoad != null)
			{
				viewIssues.Remove(v);
				v.SetImageDrawable(drawableOfLoad);
				drawableOfLoad = null;
			}
			else
			{
				viewIssues[v] = issue.Id;
			}
		}

		public void Dispose()
		{
			cache.Purge();
			defaultDrawable = null;
			if(factory != null && factory.CDN != null)
			{
				factory.CDN.DownloadIssueCoverFinished -= CDN_DownloadIssueCoverFinished;
			}
			factory = null;
			downloadingItems = null;
			viewIssues.Clear();
		}
	}
}
