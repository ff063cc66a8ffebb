/*
 * Converts a string-keyed dictionary into an Android org.json JSONObject, copying only bool and
 * string values and skipping every other type, including numbers and nulls.
 */
using System.Collections.Generic;
using Android.Util;
using Org.Json;

namespace Torritix.MineLia.Mobile.Services
{
	public static class DictionaryExtensions
	{
		public static JSONObject ToJsonDict(this Dictionary<string,object> dict)
		{
			var o = new JSONObject();
			foreach (var k in dict.Keys)
			{
				var r = dict[k];
				if (r is bool)
				{
					o.Put(k, ((bool)r));
				}
				else if (r is string)
				{
					o.Put(k, (r as string));
				}
			}
			return o;
		}
	}
}
