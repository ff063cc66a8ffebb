namespace Torritix.MineLia.Mobile.Domain
{
	/// <summary>
	/// Image size index passed to the storage service with an issue image type.
	/// </summary>
	public enum IssueImageResolutions
	{
		Medium = 1
	}
}
