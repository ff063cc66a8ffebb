/*
 * States of a store purchase transaction, including restored purchases.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public enum TransactionState
	{
		Purchasing = 0,
		Purchased = 1,
		Failed = 2,
		Restored = 3
	}
}
