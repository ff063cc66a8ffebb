/*
 * Named DateTime format specifier strings "s" and "u" for formatting dates.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Torritix.MineLia.Mobile.Services
{
	public struct DateFormat
	{
		public const string Iso8601 = "s";
		public const string RoundTrip = "u";
	}
}
