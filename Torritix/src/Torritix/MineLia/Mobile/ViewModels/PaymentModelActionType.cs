/*
 * Action a payment model offers: open, download, purchase, subscription purchased, or none.
 */
namespace Torritix.MineLia.Mobile.ViewModels
{
        public enum PaymentModelActionType
    {
        Open,
        Download,
        Purchase,
        SubscriptionPurchased,
        None
    }
}
