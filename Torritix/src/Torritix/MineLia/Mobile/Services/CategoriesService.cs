/*
 * Reads and saves categories through a remote REST service rooted at the base URL given to the
 * constructor. Each synchronous method builds a JSON RestRequest for the relative resource
 * "svc/categories", using GET to fetch the list and POST to save one category. It hands the
 * request and baseUrl to MineLiaReponse.ExecuteRest and returns that call's typed result. The
 * Async variants run the matching synchronous call on a task.
 */
using Torritix.MineLia.Mobile.Services.Utils;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public class CategoriesService : ServiceBase, ICategoriesService
    {
        /// <summary>
        /// Root address joined with each request's relative Resource when ExecuteRest runs the
        /// request.
        /// </summary>
        private string baseUrl;

        public CategoriesService(string baseUrl)
            : base()
        {

            this.baseUrl = baseUrl;
        }
        public List<Torritix.MineLia.Mobile.Domain.Category> GetCategories()
        {
            RestRequest request =
              new RestRequest(Method.GET)
              {
                  Service = this,
                  Resource = "svc/categories",
                  RequestFormat = DataFormat.Json
              };

            // The generic argument sets the result type ExecuteRest returns, here the whole
            // category list.
            return MineLiaReponse<List<Torritix.MineLia.Mobile.Domain.Category>>.ExecuteRest(request,
             baseUrl);
        }

        public Task<List<Torritix.MineLia.Mobile.Domain.Category>> GetCategoriesAsync()
        {
            // The blocking GetCategories runs on a Task.Factory.StartNew task, so awaiting callers
            // are not held by the request, and any exception surfaces through the task.
            return Task.Factory.StartNew<List<Torritix.MineLia.Mobile.Domain.Category>>(() => GetCategories());
        }

        public Torritix.MineLia.Mobile.Domain.Category SaveCategory(Torritix.MineLia.Mobile.Domain.Category category)
        {
            RestRequest request =
             new RestRequest(Method.POST)
             {
                 Service = this,
                 Resource = "svc/categories",
                 RequestFormat = DataFormat.Json
             };
            // The category becomes the POST body, serialized as JSON per RequestFormat.
            request.AddBody(category);
            return MineLiaReponse<Torritix.MineLia.Mobile.Domain.Category>.ExecuteRest(request,
          baseUrl);

        }

        public Task<Torritix.MineLia.Mobile.Domain.Category> SaveCategoryAsync(Torritix.MineLia.Mobile.Domain.Category category)
        {
            return Task.Factory.StartNew<Torritix.MineLia.Mobile.Domain.Category>(() => SaveCategory(category));
        }
    }
}
