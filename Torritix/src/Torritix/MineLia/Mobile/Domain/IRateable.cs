/*
 * Rating aggregate for an item: rating sum, rating count and average.
 */
namespace Torritix.MineLia.Mobile.Domain
{
	public interface IRateable
	{
		long SumRatings { get ; set ; }

		long CountRatings { get ; set; }

		float AverageRating { get; set;  }
	}
}
