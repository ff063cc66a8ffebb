/*
 * ItemRating holds rating totals for an item keyed by "_id". UserItemRating adds one user's rating
 * and sync fields. All three rating members are virtual, so subclasses can replace them.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class ItemRating
    {
		[JsonProperty("_id")]
		[PrimaryKey]
        public string Id { get; set; }

        public ProductItemType ItemType { get; set; }
        public string ItemId { get; set; }
    
		public virtual float SumRatings { get; set; }
		public virtual long CountRatings { get; set; }
		/// <summary>
		/// Uses float division, so 9 over 3 gives 3. A CountRatings of 0 gives NaN or infinity
		/// rather than an exception.
		/// </summary>
		public virtual float AverageRating { get { return this.SumRatings/ this.CountRatings; } }
    }

	public class UserItemRating : ItemRating, ISyncableModel<string>
    {
        public string UserId { get; set; }
		public float UserRating { get; set; }
		public bool IsDeleted { get; set; }
		public DateTime DateAdded{ get; set; }
		public DateTime DateModified{ get; set; }
    }
}
