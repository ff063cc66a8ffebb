/*
 * Record of a user's product purchase, stored in SQLite and read from JSON. PID is the local
 * auto-increment key, while the JSON "_id" maps to the indexed Id; ConsumedItems, Product and
 * PaymentModel live only in memory. The constructors chain from the full form to the two-argument
 * form to the parameterless one, so shared defaults are set first and then overwritten.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class UserProductPurchase
    {
        /// <summary>
        /// Assigned by SQLite on insert; stays 0 on new objects.
        /// </summary>
        [PrimaryKey]
        [AutoIncrement]
        public int PID { get; set; }

        [JsonProperty("_id")]
        [Indexed]
        public string Id { get; set; }

        [Indexed]
        public string UserId { get; set; }

        [Indexed]
        public string ProductId { get; set; }

        public string PaymentModelId { get; set; }

        //Application transaction number
        public string TransactionId { get; set; }
        public string Token { get; set; }
        public string Locale { get; set; } //Store locale
        public DateTime DateAdded { get; set; }
        public DateTime DateModified { get; set; }

        public ProductItemType ItemType { get; set; }
        public string ItemId { get; set; }
        /// <summary>
        /// After a SQLite read, ConsumedItems is the empty list from the constructor, and Product
        /// and PaymentModel are null.
        /// </summary>
        [Ignore]
        public List<ConsumedItem> ConsumedItems { get; set; }
        [Ignore]
        public Product Product { get; set; }
        [Ignore]
        public ItemPaymentModel PaymentModel { get; set; }

        public Boolean IsTransfered { get; set; }

        public UserProductPurchase()
            : base()
        {
            // Gives ConsumedItems a non-null empty list; IsTransfered starts false.
            ConsumedItems = new List<ConsumedItem>();
            IsTransfered = false;
        }

        public UserProductPurchase(string UserId, string ProductId)
            : this()
        {
            // this. is needed because the parameters share the property names.
            this.UserId = UserId;
            this.ProductId = ProductId;
        }

        public UserProductPurchase(
            Int32 pid,
            string id,
            string userId,
            string productid,
            string paymentModelId,
            string transactionId,
            string token,
            string locale,
            DateTime dateAdded,
            DateTime Datemodified,
            ProductItemType itemType,
            string itemId,
            List<ConsumedItem> consumedItems,
            Product product,
            ItemPaymentModel paymentModel,
            Boolean isTrasfered
            ) : this(userId, productid)
        {
            // By this point the chained constructors have set UserId, ProductId, an empty
            // ConsumedItems and IsTransfered false; the lines below fill in the rest.
            this.PID = pid;
            this.Id = id;
            this.PaymentModelId = paymentModelId;
            this.TransactionId = transactionId;
            this.Token = token;
            this.Locale = locale;
            this.DateAdded = dateAdded;
            this.DateModified = Datemodified;
            this.ItemType = itemType;
            this.ItemId = itemId;

            // Replaces the empty list set by the parameterless constructor, so passing null leaves
            // ConsumedItems null.
            this.ConsumedItems = consumedItems;

            this.Product = product;
            this.PaymentModel = paymentModel;

            this.IsTransfered = isTrasfered;
        }

    }
}
