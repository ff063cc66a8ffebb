/*
 * A plain record pairing an Original string with its Translation for a Language, plus a Translated
 * flag.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public class LocalizedItem
	{
		public string Original { get; set; }
        public string Language { get; set; }
		public string Translation { get; set; }
		public bool Translated { get; set; }
	}
}
