/*
 * Presents one publication in the title list: its name, description, issue count, last issue date
 * and the cover thumbnail of its last issue. An instance built from a loaded publication is ready
 * at once. One built from a publication id keeps Title null until InitializeAsync loads it, and
 * most members read Title, so they need it set first. The cover is page thumbnail 1 of the last
 * issue. RequestCoverDownload starts its download, and NotifyCoverDownloaded passes the result on
 * to OnThumbnailDownloaded subscribers.
 */
using Torritix.MineLia.Mobile.Domain;
using System;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;
using Torritix.MineLia.Mobile.Services;
using System.Threading.Tasks;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class TitleViewModel : IViewModel
    {

        private Issue lastIssue;

        private int titleId;

        public Publication Title { get; private set; }

        public Issue LastIssue
        {
            get
            {
                // A null result is not remembered, so each read repeats the lookup while the
                // publication has no last issue.
                if (lastIssue == null)
                {
                    lastIssue = Factory.Issues.GetLastIssueForPublication(Title.Id);
                }
				return lastIssue;
			}
        }
        public string TitleName
        {
            get
            {
                return Title.Title;
            }
        }
        public string TitleDescription
        {
            get
            {
				return Title.Description;
            }
        }

        int coverImageIndex = 1;

		public IServiceFactory Factory { get; set; }

		public TitleViewModel(IServiceFactory factory, Publication title)
        {
            this.Factory = factory;
            this.Title = title;
            this.lastIssue = Title.LastIssue;
            this.titleId = Title.Id;
            this.isInitialized = true;
        }

        public TitleViewModel(IServiceFactory factory, int titleId)
        {
            this.Factory = factory;
            this.titleId = titleId;
            this.isInitialized = false;
        }

        public bool IsCoverDownloaded
        {
            get
            {
                // With no last issue there is nothing to fetch, so the cover counts as downloaded
                // and CoverImagePath is empty.
                return ((LastIssue == null)
                        || Factory.Storage.IsIssueItemDownloaded(LastIssue, IssueFileItemTypes.PageThumb, coverImageIndex)
                        );
            }
        }

        public string CoverImagePath
        {
            get
            {
                if (LastIssue != null)
                {
                    return Factory.Storage.GetIssueItemPath(LastIssue, IssueFileItemTypes.PageThumb, coverImageIndex);
                }
                return string.Empty;
            }
        }

        public event EventHandler<ThumbnailDownloadedEventArgs> OnThumbnailDownloaded;

        /// <summary>
        /// isDownloaded is not passed on; handlers receive only the token.
        /// </summary>
        public virtual void NotifyCoverDownloaded(IssueCDNToken token, bool isDownloaded)
        {
            if (OnThumbnailDownloaded != null)
            {
                OnThumbnailDownloaded(this, new ThumbnailDownloadedEventArgs(token));
            }
        }

	    public void RequestCoverDownload()
	    {
	        if (LastIssue != null)
	        {
	            Factory.CDN.DownloadIssueThumbnailAsync(LastIssue, coverImageIndex);
	        }
	    }

        private bool isInitialized;

        public bool IsInitialized
        {
            get
            {
                return this.isInitialized;
            }
        }

        public Task InitializeAsync()
        {
            return (Task.Factory.StartNew(() =>
            {
                if (this.Title == null)
                {
                    this.Title = Factory.Publications.ById(titleId);
                }
            }).ContinueOnCurrentThread(r =>
            {
                // Rethrowing faults the returned task and leaves IsInitialized false.
                if (r.IsFaulted) { throw r.Exception; }

                this.isInitialized = true;
            }));
        }

        public string IssuesCountLabel
        {
            get {
                return "{0}: {1}".FormatWith(Factory.Strings.NUMBER_OF_ISSUES, Title.IssuesCount); }
        }

        public string LastPublishedDateLabel
        {
            get
            {
				// With no last issue, the label ends with an empty date after the colon.
				var lastpublished = LastIssue != null ? LastIssue.DatePublished.ToMwrString() : string.Empty;
                return "{0}: {1}".FormatWith(Factory.Strings.LAST_PUBLISHED, lastpublished);
            }
        }

        public void Refresh()
        {

        }
    }

	/// <summary>
	/// Event data carrying the download token of a thumbnail that has arrived.
	/// </summary>
	public class ThumbnailDownloadedEventArgs : EventArgs
	{
		public IssueCDNToken Token { get; private set; }

		public ThumbnailDownloadedEventArgs(IssueCDNToken token)
		{
			this.Token = token;
		}
	}

}
