/*
 * Outcome of a purchase: success, error, already purchased, or pending.
 */
namespace Torritix.MineLia.Mobile.Services
{
	
	public enum PurchaseCompletionStatus {
		Success,
		Error,
		AlreadyPurchased,
		Pending
	}
}
