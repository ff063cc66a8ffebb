/*
 * Callbacks for issue downloads: progress and completion of a full issue, and completion of a
 * cover download.
 */
using System.ComponentModel;
using ValvoLin.Utilities;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IIssueCDNListener
    {
        void OnFullIssueDownloadProgressChanged(object sender, ItemDownloadProgressChangedEventArgs args);

        void OnFullIssueDownloadFinished(object sender, AsyncCompletedEventArgs args);

        void OnIssueCoverDownloadFinished(object sender, AsyncCompletedEventArgs args);
    }
}
