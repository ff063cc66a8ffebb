namespace Torritix.MineLia.Mobile.Utils
{
	/// <summary>
	/// Marker for the link data objects (e-mail, table of contents) that annotations carry.
	/// </summary>
	public interface IDataObject
	{
	}
}
