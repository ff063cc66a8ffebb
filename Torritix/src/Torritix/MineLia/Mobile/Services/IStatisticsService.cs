/*
 * Reports issue downloads, issue opens and page swipes. It also rates items and fetches their
 * ratings asynchronously by item type and id.
 */
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IStatisticsService : IService
    {
        Issue NotifyIssueDownload(Issue issue);

        Issue NotifyIssueOpened(Issue issue,bool networkState);

        bool NotifyPageSwipe(Issue issue,int pageTo);

        Task<ItemRating> RateItemAsync(ProductItemType itemType, string itemId, int rating);

        Task<ItemRating> GetItemRatingAsync(ProductItemType itemType, string itemId);
    }
}
