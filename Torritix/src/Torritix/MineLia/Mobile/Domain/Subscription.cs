/*
 * Subscription to a publication with start and end dates, price, an auto-renew flag and a payment
 * model, where the JSON "_id" maps to Id.
 */
using System;
using Newtonsoft.Json;


namespace Torritix.MineLia.Mobile.Domain
{
    public class Subscription
    { 
        [JsonProperty("_id")]
        public int Id { get; set; }
        public int PublicationId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Excluded from SQLite storage.
        /// </summary>
        [SQLite.Ignore]
        public ItemPaymentModel Model { get; set; }
        public decimal Price { get; set; }
        public Boolean IsAutoRenew { get; set; }
    }  
}
