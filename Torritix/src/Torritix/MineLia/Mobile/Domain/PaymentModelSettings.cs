/*
 * SQLite row of limits for one payment model, keyed by PaymentModelId.
 */
using System;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class PaymentModelSettings
    {
        [PrimaryKey]
        public string PaymentModelId { get; set; }
        public int Length { get; set; }
        public int ItemLimitCount { get; set; }
        public DateTime ItemStartDate { get; set; }
        public DateTime ItemEndDate { get; set; }

        /// <summary>
        /// Defaults give zero length, a zero item limit and the widest DateTime range, MinValue to
        /// MaxValue, for the item dates.
        /// </summary>
        public PaymentModelSettings()
        {
            this.Length = 0;
            this.ItemLimitCount = 0;
            this.PaymentModelId = null;
            this.ItemStartDate = DateTime.MinValue;
            this.ItemEndDate = DateTime.MaxValue;
        }
    }
}
