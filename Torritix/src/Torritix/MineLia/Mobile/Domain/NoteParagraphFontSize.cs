/*
 * Font size choices for note paragraphs; the values are not in size order.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum NoteParagraphFontSize
	{
		Normal = 0,
		Title = 1,
		Smaller = 2,
		Small = 3,
		Large =4,
		Larger = 5
	}
}
