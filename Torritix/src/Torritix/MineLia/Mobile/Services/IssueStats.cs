/*
 * Plain record pairing an issue id with three integer counters, holding no logic.
 */
using SQLite;

namespace Torritix.MineLia.Mobile.Services
{
	public class IssueStats
	{

		public int IssueId
		{ get; set; }

		public int Downloads
		{ get; set; }

		public int Opens
		{ get; set;}

		public int OpensToUpload
		{ get; set; }

	}
}
