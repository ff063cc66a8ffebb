using System;
using System.Collections.Generic;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// The store-facing half of the remote purchase service. It keeps no local store or cache, so
	/// the in-app manager gets no local service to report into, and reads go to the server.
	/// </summary>
	public partial class MWPurchaseService
	{
		public void SetInAppPurchaseManager(IInAppPurchaseManager manager)
		{
			InAppPurchaseManager.SetInstance(manager);
		}

		public void DiscardInAppPurchaseManager(IInAppPurchaseManager manager)
		{
			InAppPurchaseManager.DiscardInstance();
		}

		/// <summary>
		/// Buying goes through the store's in-app manager; the result is recorded with RecordPurchase.
		/// </summary>
		public void Purchase(Product product)
		{
			if (InAppPurchaseManager.Instance == null)
				throw new InvalidOperationException("No in-app purchase manager is set");
			InAppPurchaseManager.Instance.Purchase(product);
		}

		/// <summary>
		/// The user's purchases made under one of the title's payment models.
		/// </summary>
		public List<UserProductPurchase> GetPublicationPurchases(Publication pub)
		{
			var modelIds = (pub.PaymentModels ?? new List<ItemPaymentModel>()).ConvertAll(pm => pm.Id);
			return RestorePastPurchases().FindAll(p => p.PaymentModel != null && modelIds.Contains(p.PaymentModel.Id));
		}

		/// <summary>
		/// True when any title of the app has a payment model that is not free.
		/// </summary>
		public bool HasPaidItems()
		{
			var conf = factory.Configuration.GetConfig();
			return factory.Publications.ForApp(conf.ApplicationIdentifier)
				.Any(p => p.PaymentModels != null && p.PaymentModels.Any(pm => pm.PaymentStrategy != PaymentStrategies.Free));
		}

		/// <summary>
		/// Nothing is cached here.
		/// </summary>
		public void ResetCache()
		{
		}
	}
}
