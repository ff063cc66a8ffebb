/*
 * Stores in-app purchase Product rows in a local SQLite database and answers lookups by value,
 * app, title, issue and payment model. The constructor opens the database at the factory's path
 * and ensures the Product and Issue tables exist, which every other method relies on. Save and
 * SaveAll pass products through SanitizedProduct, which lowercases Android values, while ByValue
 * compares upper-cased text, so lookups match whatever case was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValvoLin.Utilities.SQLite;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.Services.BillingDomain;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services.BillingService;
using ValvoLin.Utilities.Extensions;
using static ValvoLin.Utilities.Extensions.StringExtensions;

namespace Torritix.MineLia.Mobile.Services
{
    public class ProductsServiceLocal : ServiceBase, IProductsServiceEditable
    {

		IServiceFactory factory = null;
		TorritixConfiguration config = null;
		SQLiteFluent db;

        public Product ById(object id)
        {
            throw new NotImplementedException();
        }

        public ProductsServiceLocal(IServiceFactory parent)
        {
            this.factory = parent;
            // Configuration is read once here; ByValue and ProductForPaymentModel later use its
            // application identifier and platform.
            this.config = this.factory.Configuration.GetConfig();
            this.db = new SQLiteFluent(this.factory.DatabasePath);
            this.db.CreateTable<Product, Issue>();
        }

		public void Save(Product product)
		{
			SanitizedProduct(product);
			this.db.Insert(product);
		}


		public void SaveAll(List<Product> products)
		{
            // Replaces rows by Id: each incoming product's existing row is deleted before the
            // whole list is reinserted, so saving the same list twice leaves one row per Id.
            List<object> prods = new List<object>();
            products.ForEach(p => { SanitizedProduct(p); prods.Add(p.Id); });
            if (prods.Count>0) {
                this.db.OpenConnection(conn => { prods.ForEach(id => conn.Execute("delete from Product where Id=?", id)); });
            }
            if (products.Count > 0)
            {
                this.db.InsertAll(products);
            }
		}
		/// <summary>
		/// Mutates the given product in place and returns it; only Android values are lowercased,
		/// e.g. "Com.Foo.Issue1" becomes "com.foo.issue1", other platforms keep their case.
		/// </summary>
		private Product SanitizedProduct(Product product)
		{
			if (product.PlatformType == PlatformType.Android)
			{
				product.Value = product.Value.ToLower();
			}
			return product;
		}

		public Product ByValue(string value)
		{
			// Both sides are upper-cased, so "COM.FOO.ISSUE1" finds a stored "com.foo.issue1".
			var found = this.db.OpenConnection(conn => conn.Query<Product>("select * from Product where UPPER(Value)=?", value.ToUpper()).FirstOrDefault());
			if (found == null)
			{
				// With no stored product, an Issue whose ProductId matches becomes an unsaved,
				// published Issue product for the configured app and platform; if neither exists
				// the result is null.
				var issue = this.db.OpenConnection(conn => conn.Query<Issue>("select * from Issue where UPPER(ProductId)=?", value.ToUpper()).FirstOrDefault());
				if (issue != null)
				{
					return SanitizedProduct(new Product
					{
						AppId = this.config.ApplicationIdentifier,
						IsPublished = true,
						ItemId = issue.Id.ToString(),
						ItemType = ProductItemType.Issue,
						PlatformType = this.config.Platform,
						Value = issue.ProductId
					});
				}
			}
			return found;
		}




		public List<Product> ForApp(bool forceRemote = false, bool skipSync = false)
        {
            return this.db.Query<Product>("select * from Product where AppId='{0}'",
               config.ApplicationIdentifier);
        }

        public List<Product> ForPublication(Publication title)
        {
            return this.db.Query<Product>("select * from Product where ItemId='{0}' and ItemType='Title'",
               title.Id);
        }
		public Product ProductForPaymentModel(ItemPaymentModel model)
		{
            string strQuery = "select * from Product";
            // All products are loaded and filtered in memory by payment model Id and configured
            // platform; the first match wins and no match raises ProductNotFoundException.
            Product found = this.db.Query<Product>(strQuery).Find(item => item.PaymentModelId == model.Id && item.PlatformType == this.config.Platform);
			if (found != null)
			{
				return found;
			}
			throw new ProductNotFoundException("Cannot Find the Specified Product", this.config.ApplicationIdentifier);
		}

		public List<Product> ForIssue(Issue issue)
		{
			return this.db.Query<Product>("select * from Product where ItemId='{0}' and ItemType='Issue'",
				issue.Id);
		}




        public void Delete(Product product)
        {
            this.db.OpenConnection(conn => { conn.Execute("delete from Product where Id=?", product.Id); });

        }
    }

}
