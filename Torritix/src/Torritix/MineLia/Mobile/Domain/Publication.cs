/*
 * Publication record persisted with SQLite and read from JSON, exposed as an IPurchasable whose
 * item type is Title and whose item id is its Id. The Description setter strips markup on
 * assignment, DatePublished falls back to DateAdded when never set, and the members marked Ignore,
 * such as Publisher, PaymentModels, Issues and LastIssue, live only in memory.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Domain
{
    public class Publication : IPurchasable
    {

        /// <summary>
        /// Always null; a publication has no parent purchasable.
        /// </summary>
        public IPurchasable Parent
        {
            get
            {
                return null;
            }
        }

        [PrimaryKey]
        [JsonProperty("_id")]
        public int Id { get; set; }

        public int CategoryId { get; set; }

        [Ignore]
        public Publisher Publisher { get; set; }


        public string Title { get; set; }

        private string description = string.Empty;
        public String Description
        {
            get { return this.description; }
            // Null becomes an empty string; otherwise tags and &nbsp; are removed, ends trimmed,
            // and whitespace runs collapsed, so "<p>A  b</p>" becomes "A b".
            set
            {
                if (value == null)
                {
                    this.description = string.Empty;
                    return;
                }

                var cleanString = Regex.Replace(value, @"<[^>]+>|&nbsp;", "").Trim();
                this.description = Regex.Replace(cleanString, @"\s{2,}", " ");
            }
        }

        public override string ToString()
        {
            // Goes through the DatePublished getter, so an unset publish date prints DateAdded
            // instead.
            return string.Format("[Publication: Id={0},  Title={1}, DatePublished={2}, DateAdded={3}, DateModified={4}]",
                Id, Title, DatePublished, DateAdded, DateModified);
        }

		/// <summary>
		/// Starts as an empty list; the setter accepts any value, including null.
		/// </summary>
		List<ItemPaymentModel> paymentModels = new List<ItemPaymentModel> ();
		[Ignore]
		public  List<ItemPaymentModel> PaymentModels
		{
			get
			{
				return this.paymentModels;
			}
			set
			{
				this.paymentModels = value;
			}
		}
        [Ignore]
        public List<Int32> Issues { get; set; }
        [Ignore]
        public Issue LastIssue { get; set; }

        public Int32 IssuesCount { get; set; }

        public string CoverImageUrl { get; set; }

        /// <summary>
        /// MinValue marks a publish date that was never set.
        /// </summary>
        DateTime datePublished = DateTime.MinValue;
        public DateTime DatePublished
        {
            // If DatePublished was never assigned, the getter returns DateAdded; assigning
            // MinValue explicitly has the same effect.
            get { return datePublished == DateTime.MinValue ? this.DateAdded : datePublished; }
            set { datePublished = value; }
        }

        public DateTime DateAdded { get; set; }

        public DateTime DateModified { get; set; }

        public string Price { get; set; }

        [Ignore]
        public string ItemId
        {
            get
            {
                // The numeric Id rendered as a string to serve as the IPurchasable item id.
                return this.Id.ToString();
            }
        }
        [Ignore]
        public ProductItemType ItemType
        {
            get
            {
                // Every Publication reports the Title item type.
                return ProductItemType.Title;
            }
        }
    }
}
