/*
 * Repository contract for products, found for the app, for a publication, for an issue, for a
 * payment model, or by a product id string.
 */
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
   public interface IProductsService: IRepositoryService<Product>
    {
        List<Product> ForApp(bool forceRemote = false, bool skipSync=false);

        List<Product> ForPublication(Publication title);

        List<Product> ForIssue(Issue issue);

        Product ProductForPaymentModel(ItemPaymentModel model);

        Product ByValue(string productId);
    }
}
