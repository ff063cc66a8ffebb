/*
 * Purchasable product record stored in SQLite and read from JSON, where the JSON "_id" and
 * "PaymentModel" fields map to Id and PaymentModelId.
 */
using System;
using System.Collections.Generic;
using SQLite;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Domain
{
    public class Product
    {
        [PrimaryKey]
        [JsonProperty("_id")]
        public string Id { get; set; }

        [Indexed]
        [JsonProperty("PaymentModel")]
        public string PaymentModelId { get; set; }
        /// <summary>
        /// Not stored in SQLite, so after a database read it is null until set.
        /// </summary>
        [SQLite.Ignore]
        public ItemPaymentModel PaymentModelInstance { get; set; }

        public string ItemId { get; set; }
        public ProductItemType ItemType { get; set; }

        public string AppId { get; set; }
        public PlatformType PlatformType { get; set; }

        public Boolean IsPublished { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Not stored in SQLite; the constructor creates an empty dictionary, so it is non-null on
        /// new instances.
        /// </summary>
        [Ignore]
		public Dictionary<string, string> Settings { get; set; }

        public Product()
        {
            this.Settings = new Dictionary<string, string>();
        }
    }
}
