/*
 * Screen identifiers used in navigation. Register, Login and Logout take negative values, and
 * later groups start at 30 and 100, so the numbers are not contiguous.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum Screens
	{
		None = 0,
		TitleGrid = 1,
		IssueGrid = 2,
		MyLibrary = 3,
		IssueDetail = 4,
		Bookmarks = 5,
		Viewer =6,
		TextView = 7,
		RestorePurchases = 8,
		TermsAndPrivacy = 9,
		Languages = 10,
		PreviewIssue = 11,
		TableOfContents = 12,
		PublisherInfo = 13,
		AppSettings = 14,
		WebViewer = 15,
		Help = 16,
		Register = -1,
		Login = -2,
		Logout = -3,
		ArticleView = 30,
		AudioPlayer = 31,
		ArticleList = 32,
		NotTranslatedItems = 100,
		Colors = 101,
		SubscriptionDetails =102
	}
}
