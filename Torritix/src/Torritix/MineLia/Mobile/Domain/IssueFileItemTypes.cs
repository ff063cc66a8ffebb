/*
 * Kinds of file stored for an issue; CoverImageLoader passes CoverImage to get the cover's storage
 * path.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum IssueFileItemTypes
	{
		CoverImage = 0,
		Document = 1,
		PageThumb = 2,
		Video = 3,
		Audio = 4,
		PageThumbsForIssue = 5,
		FullIssueDirectory = 6,
		PreviewImage = 7,
		FDFFile = 8,
		TextViewPage = 9
	}
}
