using System.Collections.Generic;
using Newtonsoft.Json;

namespace ValvoLin.Utilities
{
	public static class JsonDictionaryExtensions
	{
		/// <summary>
		/// The dictionary as a JSON object; null gives "null".
		/// </summary>
		public static string ToJsonString(this Dictionary<string, string> dict)
		{
			return JsonConvert.SerializeObject(dict);
		}
	}
}
