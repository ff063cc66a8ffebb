/*
 * Describes the on-disk layout: the storage root, the issues and temp directories, a config path,
 * and per-issue and per-publication file paths. Download checks report whether an issue's
 * document, cover, thumbnails or indexed items are present. Deletion covers one issue's directory,
 * with optional skipping of thumbnails and preview images, or all data. FSAttributeSetter exposes
 * the file-attribute setter.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IStorageService:IService
    {
        string StorageRootPath { get;  }

        string IssuesRootDirectory { get; }
		
        IFileSystemAttributesSetter FSAttributeSetter { get; }

        string GetConfigPath();

        string TempDir { get;  }
		
		bool IsIssueItemDownloaded(Issue issue, IssueFileItemTypes type, int index);
		
        void EnsureIssueStorageIsSet(Issue issue);
		
        void DeleteIssueDirectory(Issue issue, bool skipThumbnails = false,bool skipPreviewImages = false);
		
        void ClearAllData();
		
        bool IsIssueDocumentDownloaded(Issue issue);
		
        bool IsIssueCoverDownloaded(Issue issue);
		
        bool IsIssueThumbnailDownloaded(Issue issue, int page);

        string GetIssueItemPath(Issue issue, IssueFileItemTypes type, int index = -1);

		string GetIssueDirectory(Issue issue);

        string GetVideoPath(Issue issue,string fileName);

        string GetTitleCoverImagePath(Publication pub);
        
        string GetTitleDirectory(Publication pub);

        string GetTitleBanerImagePath(Publication pub);

    }
}
