/*
 * Describes one file download with its source, final path and temporary path. Items are compared
 * by Token alone, and == on object is reference equality, so two separately boxed equal values
 * count as different items.
 */
using ValvoLin.Utilities.Concurrency;

namespace ValvoLin.Utilities.Network
{
	public class DownloadItem
	{
		public string Url { get; set; }
		public string Destination { get; set; }
		public object Token { get; set; }
		public string TempDestination { get; set; }

		public override bool Equals(object obj)
		{
			if (obj.GetType() != typeof(DownloadItem))
				return false;

			return (obj as DownloadItem).Token == Token;
		}

		public override int GetHashCode()
		{
			return Token.GetHashCode();
		}
	}
}
