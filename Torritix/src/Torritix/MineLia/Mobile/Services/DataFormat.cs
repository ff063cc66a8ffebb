/*
 * Serialization formats; Json is the only member.
 */
namespace Torritix.MineLia.Mobile.Services
{
	public enum DataFormat
	{
		Json = 0
	}
}
