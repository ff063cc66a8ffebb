/*
 * Statistics service that can also persist an ItemRating and return an ItemRating.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IStatisticsServiceLocal:IStatisticsService
    {
        ItemRating SaveItemRating(ItemRating r);
    }
}
