/*
 * Page layout modes; numbering starts at 1, so zero has no name.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum PagePresentationModes
	{
		Single = 1,
		SingleContinuous = 2,
		Facing = 3,
		FacingContinuous = 4,
		FacingCover = 5,
		FacingCoverContinuous = 6
	}
}
