using SQLite;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Domain
{
    /// <summary>
    /// Only an Id mapped from "_id".
    /// </summary>
    public class Test 
    {
        [PrimaryKey]
        [JsonProperty("_id")]
        public string Id { get; set; }

    }
}
