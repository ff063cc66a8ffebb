/*
 * Data object for an email link target, with the same style, colour and transition strings as
 * other link data.
 */
using Torritix.MineLia.Mobile.Utils;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
	public class EmailData : IDataObject
	{
		public string Email{ get; set;}
		public string LinkStyle{ get; set;}
		public string LinkColor{ get; set;}
		public string LinkTransitions{ get; set;} 
	}
}
