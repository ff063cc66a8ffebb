/*
 * Carries a single id string read back from a response.
 */
namespace SharpRaven
{
	public class SentryResponse
	{
		public string id { get; set; }
	}
}
