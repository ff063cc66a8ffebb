/*
 * Describes an annotation record stored by sqlite-net and read from JSON, where "_id" and
 * "PageNumber" map to Id and Page. Tags live in a JSON string column that is parsed lazily into a
 * sorted cache. Data is left out of the table and becomes a typed value through a JSON round trip.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class Annotation
    {
        [JsonProperty("_id"), PrimaryKey]
        public String Id { get; set; }

        public Int32 IssueId { get; set; }

        public String ArticleId { get; set; }

        public Single DocumentWidth { get; set; }

        public Single DocumentHeight { get; set; }

        public Single Width { get; set; }

        public Single Height { get; set; }

        public Single X { get; set; }

        public Single Y { get; set; }

        [JsonProperty("PageNumber")]
        public Int32 Page { get; set; }

        public Int32 Order { get; set; }

        public String Type { get; set; }

        public Boolean Active { get; set; }

        [Ignore]
        public Object Data { get; set; }

        public String TagsSerialized { get; set; }

        [Ignore]
        public List<String> Tags
        {
            get
            {
                // Parses only while no cached list exists; a null or whitespace column returns
                // null.
                if (tags == null && !String.IsNullOrWhiteSpace(TagsSerialized))
                {
                    tags = JsonConvert.DeserializeObject<List<String>>(TagsSerialized);

                    tags?.Sort();
                }

                return tags;
            }
            set
            {
                TagsSerialized = JsonConvert.SerializeObject(value);

                // Dropping the cache makes the next read re-parse and re-sort; assigning null
                // stores the text "null", which reads back as null.
                tags = null;
            }
        }

        protected List<String> tags;

        [Ignore]
        public String DataString
        {
            get
            {
                return JsonConvert.SerializeObject(Data);
            }
        }

        public T ExtractData<T>()
        {
            // A null Data serializes to "null" and so yields default(T).
            return JsonConvert.DeserializeObject<T>(DataString);
        }
    }
}
