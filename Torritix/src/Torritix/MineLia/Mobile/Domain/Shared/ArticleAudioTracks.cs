/*
 * Maps one audio track of an article, with its URL and format, to a sqlite-net table keyed by the
 * JSON "_id".
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
    public class ArticleAudioTracks
    {
        [JsonProperty("_id"), PrimaryKey]
        public String Id { get; set; }

        public String ArticleId { get; set; }

        public String Url { get; set; }

        public String Format { get; set; }
    }
}
