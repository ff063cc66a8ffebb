/*
 * Contract for a purchasable item: identifier, product type, editable title, payment models, a
 * parent purchasable, and its added, published and modified dates.
 */
using System;
using System.Collections.Generic;
using ValvoLin.Utilities.DataAccess;

namespace Torritix.MineLia.Mobile.Domain
{
	public interface IPurchasable
	{
		string ItemId { get; }
		ProductItemType ItemType { get; }
		String Title { get; set; }
		List<ItemPaymentModel> PaymentModels { get;}
		IPurchasable Parent { get; }
		DateTime DateAdded { get; }
		DateTime DatePublished { get; }
		DateTime DateModified { get; }

	}
}
