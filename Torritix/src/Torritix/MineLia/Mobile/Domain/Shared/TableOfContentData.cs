/*
 * Data object for a table-of-contents link: the target page string plus its link style, colour and
 * transition strings.
 */
using Torritix.MineLia.Mobile.Utils;

namespace Torritix.MineLia.Mobile.Domain.Shared
{
	public class TableOfContentData : IDataObject
	{
		public string PageTo{ get; set;}
		public string LinkStyle{ get; set;}
		public string LinkColor{ get; set;}
		public string LinkTransitions{ get; set;} 
	}
}
