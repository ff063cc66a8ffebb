/*
 * Repository contract for publications, with a Remote view typed as this same interface and an
 * edit-enabled Local view. Publications are searched, listed by category with a filter, listed for
 * a user or an application identifier, and fetched by id, mostly in sync and async pairs. A cover
 * URL is built from a publication id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IPublicationsService : IRepositoryService<Publication>
    {
        IPublicationsService Remote { get; }

        IPublicationsServiceEditEnabled Local { get; }

        List<Publication> SearchPublications(SearchCriteria criteria);

        List<Publication> GetPublicationsByCategory(int categoryId,PublicationFilterTypes filter = PublicationFilterTypes.All);


        List<Publication> GetUserPublications(User user);

        Task<Publication> GetByIdAsync(int id);

        Task<List<Publication>> GetPublicationsByCategoryAsync(int categoryId,PublicationFilterTypes filter = PublicationFilterTypes.All);

        Task<List<Publication>> SearchPublicationsAsync(SearchCriteria criteria);

        Task<List<Publication>> GetUserPublicationsAsync(User user);


        List<Publication> ForApp(string applicationIdentifier, bool forceRemote = false, bool skipSync = false);

        /// <summary>
        /// Unlike the sync ForApp, this takes no skipSync flag.
        /// </summary>
        Task<List<Publication>> ForAppAsync(string applicationIdentifier, bool forceRemote = false);

         string GetPublicationCoverUrl(int pubpicationId);
    }
}
