/*
 * Data holder for a link target and the style, colour and transition strings used to present it.
 */
using Torritix.MineLia.Mobile.Utils;

namespace Torritix.MineLia.Mobile.Domain.Annotations
{
	public class LinkAnnotation
	{
		public string Url{ get; set;}
		public string LinkStyle{ get; set;}
		public string LinkColor{ get; set;}
		public string LinkTransitions{ get; set;} 
	}
}
