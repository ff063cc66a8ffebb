/*
 * Kinds of consumable item: issue, title, app or publisher.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum ConsumableType
	{
		Issue = 0,
		Title = 1,
		App = 2,
		Publisher = 3
	}
}
