/*
 * How an item is paid for, from free to various subscriptions.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum PaymentStrategies
	{
		Free = 0,
		PackOfItems = 1,
		TimeBasedSubscription = 2,
		SingleItem = 3,
		FreeSubscription = 4,
		AlreadyConsumable = 5
	}
}
