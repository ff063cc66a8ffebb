/*
 * Content delivery contract for issue files: covers, per-page thumbnails and preview images, the
 * document, and the full issue with optional media. Downloads come in a void form that reports
 * through a matching Finished event, and some also have a Task form. Progress events cover the
 * document, the thumbnails and the full issue. URL builders, downloader factories, cancellation
 * and CDN listener management complete the contract.
 */
using System;
using System.Threading.Tasks;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;

using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.Network;
using ValvoLin.Utilities.ExceptionManagement;

using System.ComponentModel;
using ValvoLin.Utilities.DataAccess;
using Newtonsoft.Json;
using Android.Graphics;

namespace Torritix.MineLia.Mobile.Services
{
	public interface IContentDeliveryService
	{
		/// <summary>
		/// For this event, CoverImageLoader casts UserState to an IssueCDNToken and reads its Issue
		/// and ResultPath.
		/// </summary>
		event AsyncCompletedEventHandler DownloadIssueCoverFinished;
		event AsyncCompletedEventHandler DownloadIssueThumbnailFinished;
		event AsyncCompletedEventHandler DownloadIssueDocumentFinished;
		event AsyncCompletedEventHandler DownloadAllIssueThumbnailsFinished;
		event AsyncCompletedEventHandler DownloadFullIssueFinished;
		event AsyncCompletedEventHandler DownloadPreviewItemFinished;
		
		event EventHandler<ItemDownloadProgressChangedEventArgs> DownloadIssueDocumentProgressChanged;
		event EventHandler<ItemDownloadProgressChangedEventArgs> DownloadIssueThumbnailsProgressChanged;
		event EventHandler<ItemDownloadProgressChangedEventArgs> DownloadFullIssueProgressChanged;

		/// <summary>
		/// CoverImageLoader calls this and then takes the result from DownloadIssueCoverFinished,
		/// not from a return value.
		/// </summary>
		void DownloadIssueCoverAsync(Issue issue);

		Task DownloadIssueCoverTaskAsync(Issue issue);

		void DownloadIssueDocumentAsync (Issue issue);

		string GetCoverImageUrl(Issue issue);

		string GetPreviewImageUrl(Issue issue,int pageNumber);

		string GetPageHtmlUrl(Issue issue,int pageNumber);

		void DownloadPreviewImage(Issue issue,int page);

		Task DownloadPreviewImageTaskAsync (Issue issue,int page);

		void DownloadIssueThumbnailAsync(Issue issue,int page);

		IItemDownloader GetIssueCoverDownloader(Issue issue);

		IItemDownloader GetIssueThumbnailDownloader(Issue issue,int page);

		IItemDownloader GetIssuePreviewImageDownloader(Issue issue,int page);

		IItemDownloader GetDownloaderForFullIssue(Issue issue);

		void DownloadAllIssueThumbnailsAsync(Issue issue);

		void DownloadFullIssueAsync(Issue issue,bool includeMediaFiles = true);

		void CancelIssueDocumentDownload(Issue issue);

		void CancelFullIssueDownload(Issue issue);

		Task<bool> RefreshTitleCoverIfNeeded(Publication pub);

		/// <summary>
		/// Listeners are added and removed one at a time; CleanListeners and the count cover the
		/// whole set.
		/// </summary>
		void SetIssueCDNListener(IIssueCDNListener listener);

		void RemoveIssueCDNListener(IIssueCDNListener listener);

		void CleanListeners();

		int GetIssueCDNListenersCount();

		bool IsFullIssueDownloading(Issue issue);

		DownloadItem CreateIssueDocumentDownloadItem(Issue issue);
	}
}
