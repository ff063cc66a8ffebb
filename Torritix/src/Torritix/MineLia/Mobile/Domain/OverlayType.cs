/*
 * Kinds of page overlay: html, link, email, table of contents or video.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum OverlayType
	{
		html = 0,
		link = 1,
		email = 2,
		toc = 3,
		video = 4
	}
}
