/*
 * Kinds of analytics events, covering app lifecycle, issue downloads, reading and purchases.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum AnalyticEvents
	{
		ApplicationOpened = 0,
		ApplicationClosed =1,
		IssueDownloaded = 2,
		IssueDownloadCanceled = 3,
		IssueOpened = 4,
		IssuePageChanged = 5,
		IssuePurchased = 6,
		IssuePageOpenedTime = 7
	}
}
