/*
 * Product item kinds used by IPurchasable.ItemType, including a Testing value.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum ProductItemType
	{
		Issue = 0,
		Title = 1,
		App =2,
		Testing =3,
	}
}
