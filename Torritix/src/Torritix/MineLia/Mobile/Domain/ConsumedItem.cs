/*
 * Records that an item was consumed under a purchase, with its dates and platform. Id is left out
 * of JSON, and when no explicit id is stored it is built from ItemId and PurchaseId.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class ConsumedItem
    {
        public ConsumedItem()
        {
        }

        private string id;
        [JsonIgnore]
        [PrimaryKey]
        public string Id
        {
            get
            {
                // For example, ItemId "42" and PurchaseId "p7" give "42-p7". A null part
                // contributes nothing, so when both are null the result is "-".
                if (string.IsNullOrEmpty(this.id))
                {
                    return this.ItemId + "-" + this.PurchaseId;
                }
                else
                {
                    return this.id;
                }
            }
            set
            {
                this.id = value;
            }
        }
        public string PurchaseId { get; set; }
        public string ItemId { get; set; }
        public ProductItemType ItemType { get; set; }

        DateTime itemDatePublished = DateTime.MinValue;
        public DateTime ItemDatePublished
        {
            get
            {
                // DateTime.MinValue marks an unset publish date, so a date that was never assigned
                // reads back as ItemDateAdded.
                if (this.itemDatePublished == DateTime.MinValue)
                {
                    return this.ItemDateAdded;
                }
                else
                {
                    return this.itemDatePublished;
                }
            }
            set
            {
                this.itemDatePublished = value;
            }
        }

        public DateTime ItemDateAdded { get; set; }
        public DateTime TimeConsumed { get; set; }

        public PlatformType PlatformType { get; set; }
    }
}
