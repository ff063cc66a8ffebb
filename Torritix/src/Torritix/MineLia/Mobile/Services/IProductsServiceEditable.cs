/*
 * Adds single save, bulk save and delete of products to the product read contract.
 */
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
    public interface IProductsServiceEditable: IProductsService
    {
        void Save(Product product);

        void SaveAll(List<Product> product);

        void Delete(Product product);
    }
}
