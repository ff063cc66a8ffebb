/*
 * Client platforms iOS, Android and Web, with Unknown as value 3.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum PlatformType
	{
		IOS = 0,
		Android = 1,
		Web =2,
		Unknown =3
	}
}
