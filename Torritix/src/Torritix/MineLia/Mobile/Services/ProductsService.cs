/*
 * Fetches products from REST endpoints under config.ServicesUrl, listing them for the app, a
 * publication or an issue, or fetching one by value, id or payment model. Each method builds a GET
 * request, adds the session cookie, sets a resource path from configuration and arguments, and
 * returns what MineLiaReponse.ExecuteRest parses. Nothing is cached, so every call is a network
 * request.
 */
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using System.Collections.Generic;
using System.Net;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    public class ProductsService : ServiceBase, IProductsService
    {
        IServiceFactory factory;
        TorritixConfiguration config;


        /// <summary>
        /// The configuration is read once here; ApplicationIdentifier, ServicesUrl and Platform are
        /// taken from it on each request.
        /// </summary>
        public ProductsService(IServiceFactory parent)
        {
            this.factory = parent;
            this.config = factory.Configuration.GetConfig();
        }

        #region IProductsService implementation

        public List<Product> ForApp(bool forceRemote = false, bool skipSync = false)
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Service = this;

            // Only ForApp checks the token first; the other methods add the cookie even when the
            // token is null.
            if (factory.Users.AuthorisationToken != null)
                request.AddParameter("mwr.sid", factory.Users.AuthorisationToken, ParameterType.Cookie);
                
            // An ApplicationIdentifier of "abc" gives "/svc/products/app/abc".
            request.Resource = string.Format("/svc/products/app/{0}", config.ApplicationIdentifier);

            return MineLiaReponse<List<Product>>.ExecuteRest(request, config.ServicesUrl);
        }

        public List<Product> ForPublication(Publication title)
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Service = this;
            request.AddParameter("mwr.sid", factory.Users.AuthorisationToken, ParameterType.Cookie);
            // Publication Id 7 with identifier "abc" gives "/svc/products/app/abc/title/7".
            request.Resource = string.Format("/svc/products/app/{0}/title/{1}", config.ApplicationIdentifier, title.Id);

            return MineLiaReponse<List<Product>>.ExecuteRest(request, config.ServicesUrl);
        }


        public Product ByValue(string productId)
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Service = this;
            request.AddParameter("mwr.sid", factory.Users.AuthorisationToken, ParameterType.Cookie);
            // The product id goes into the path exactly as given.
            request.Resource = string.Format("/svc/products/value/{0}", productId);

            return MineLiaReponse<Product>.ExecuteRest(request, config.ServicesUrl);
        }

        public Product ById(object id)
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Service = this;
            request.AddParameter("mwr.sid", factory.Users.AuthorisationToken, ParameterType.Cookie);
            // The id is turned into a string by string.Format, so any type whose text form matches
            // the server's id works.
            request.Resource = string.Format("/svc/products/{0}", id);

            return MineLiaReponse<Product>.ExecuteRest(request, config.ServicesUrl);
        }

        public List<Product> ForIssue(Issue issue)
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Service = this;
            request.AddParameter("mwr.sid", factory.Users.AuthorisationToken, ParameterType.Cookie);
            request.Resource = string.Format("/svc/products/app/{0}/issue/{1}", config.ApplicationIdentifier, issue.Id);

            return MineLiaReponse<List<Product>>.ExecuteRest(request, config.ServicesUrl);

        }

        public Domain.Product ProductForPaymentModel(ItemPaymentModel model)
       
        {
            RestRequest request = new RestRequest(Method.GET);
            request.Service = this;
            request.AddParameter("mwr.sid", factory.Users.AuthorisationToken, ParameterType.Cookie);
            // Model Id 5 with platform "ios" gives "/svc/products/model/5/platform/ios".
            request.Resource = string.Format("/svc/products/model/{0}/platform/{1}", model.Id, config.Platform);

            return MineLiaReponse<Product>.ExecuteRest(request, config.ServicesUrl);

        }


        public bool IsOnline
        {
            get
            {
                return true;
            }
        }



        #endregion
    }
}
