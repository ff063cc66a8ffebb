/*
 * A category with an integer key and a title. Publications is a list of integer ids that
 * sqlite-net skips through [Ignore], so it is not stored in the table.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SQLite;

namespace Torritix.MineLia.Mobile.Domain
{
    public class Category
    {
        public Category ()
        {
        }

        [JsonProperty("_id")]
        [PrimaryKey]
        public int Id { get; set; }
        public string Title { get; set; }

        [Ignore]
        public List<int> Publications { get; set; }
    }
}
