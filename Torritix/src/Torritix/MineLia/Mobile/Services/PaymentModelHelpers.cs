using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Reads the stored payment models of titles or issues, each with its settings and products.
	/// Models are matched to their items by ItemId and ItemType ("Title" or "Issue").
	/// </summary>
	public static class PaymentModelHelpers
	{
		public static List<ItemPaymentModel> GetPaymentModels(this Publication publication, SQLiteFluent db)
		{
			return Load(db, ProductItemType.Title, new List<int> { publication.Id });
		}

		public static List<ItemPaymentModel> GetPaymentModels(this List<Publication> publications, SQLiteFluent db)
		{
			return Load(db, ProductItemType.Title, publications.ConvertAll(p => p.Id));
		}

		public static List<ItemPaymentModel> GetPaymentModels(this List<Issue> issues, SQLiteFluent db)
		{
			return Load(db, ProductItemType.Issue, issues.ConvertAll(i => i.Id));
		}

		private static List<ItemPaymentModel> Load(SQLiteFluent db, ProductItemType itemType, List<int> itemIds)
		{
			var result = new List<ItemPaymentModel>();
			// An empty id list returns an empty list without opening a connection.
			if (itemIds.Count == 0)
				return result;

			db.OpenConnection(conn =>
			{
				// ItemType binds the first "?", and the distinct ids follow in the same order as
				// their marks. For example, ids [3, 3, 5] give "?,?" with args ["Title", 3, 5].
				var args = new List<object> { itemType.ToString() };
				args.AddRange(itemIds.Distinct().Select(id => (object)id));
				var marks = string.Join(",", itemIds.Distinct().Select(id => "?"));
				result = conn.Query<ItemPaymentModel>(
					"select * from ItemPaymentModel where ItemType = ? and ItemId in (" + marks + ")", args.ToArray());
				if (result.Count == 0)
					return;

				var ids = result.Select(pm => (object)pm.Id).Distinct().ToArray();
				var idMarks = string.Join(",", ids.Select(id => "?"));
				var settings = conn.Query<PaymentModelSettings>(
					"select * from PaymentModelSettings where PaymentModelId in (" + idMarks + ")", ids);
				var products = conn.Query<Product>(
					"select * from Product where PaymentModelId in (" + idMarks + ")", ids);

				foreach (var pm in result)
				{
					// Only the first settings row per model is kept, and it is null if there is
					// none. Products is an empty list when the model has no products.
					pm.Settings = settings.FirstOrDefault(s => s.PaymentModelId == pm.Id);
					pm.Products = products.FindAll(p => p.PaymentModelId == pm.Id);
				}
			});
			return result;
		}
	}
}
