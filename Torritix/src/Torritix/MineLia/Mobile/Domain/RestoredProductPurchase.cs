/*
 * Holds one restored store purchase: user, product, transaction id and transaction time.
 */
using System;

namespace Torritix.MineLia.Mobile.Domain
{
    public class RestoredProductPurchase
    {
        public string UserId { get; set; }
        public string ProductId { get; set; }
        public string TransactionId { get; set; }
        public DateTime TransactionDate { get; set; }
    }
}
