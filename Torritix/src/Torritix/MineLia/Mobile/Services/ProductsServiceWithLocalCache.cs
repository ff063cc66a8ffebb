/*
 * Serves products from the local store first and refreshes it from the remote service, either
 * immediately or in the background once a sync token's refresh interval has passed. Background
 * refreshes save the remote results locally and raise a repository-changed event carrying them
 * under the "items" key, so callers see newer data only through that event. Lookups by value and
 * by payment model go to the local store alone.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using SQLite;
using ValvoLin.Utilities.Crosscutting;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class ProductsServiceWithLocalCache : ServiceBaseWithSyncCheck, IProductsService
    {
		IServiceFactory factory = null;

        public Product ById(object id)
        {
            throw new NotImplementedException();
        }
        public IProductsService Remote { get; private set; }
        public IProductsServiceEditable Local { get; private set; }

        public ProductsServiceWithLocalCache(IServiceFactory parent,
            IProductsService remote, IProductsServiceEditable local)
        {
			this.factory = parent;
			// Points the sync bookkeeping used by IsRefreshNeeded and SaveSyncLog at the factory's
			// database path.
			this.SetSyncDb (this.factory.DatabasePath);
            this.Remote = remote;
            this.Local = local;
        }


        public List<Product> ForApp(bool forceRemote = false, bool skipSync = false)
        {
            string token = "ProductsForApp";
            var localRez = Local.ForApp();
            // Fetches remote products and replaces matching local rows; a null remote result is
            // returned without saving.
            Func<List<Product>> pipe = () =>
            {
                var remoteRez = Remote.ForApp();
                if (remoteRez != null)
                {
                    Local.SaveAll(remoteRez);
                }
                return remoteRez;
            };

            // forceRemote waits for the remote pipe and returns its result instead of the local
            // one; otherwise the local list is returned at once and any refresh arrives only
            // through the change event.
            if (forceRemote)
            {
                localRez = Sync<List<Product>>(token, pipe);
            }
            else 
            if (IsRefreshNeeded(token, 5))
            {
                SyncTask<List<Product>>(token, pipe).ContinueOnCurrentThread(rez =>
                {
                    if (rez.IsFaulted)
                    {
						// A failed background refresh is logged, and listeners are not notified.
						this.factory.Loger.LogException("FOR_APP_REMOTE", rez.Exception);
                    }
                    else
                    {
                        Dictionary<string, object> dict = new Dictionary<string, object>();
                        dict.Add("items", rez.Result);
                        this.NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs(dict));
                    }
                });

            }

            return localRez;
        }


        public Product ByValue(string productId)
        {
            return this.Local.ByValue(productId);
        }

        public List<Product> ForPublication(Publication title)
        {

            // Each publication gets its own token, keyed by ItemId, with an interval of 360
            // against 5 for the app-wide list.
            string syncToken = "ProductsForPub" + title.ItemId;
            var localRez = this.Local.ForPublication(title);
            if (IsRefreshNeeded(syncToken, 360))
            {
                Task.Factory.StartNew(() =>
                {
                    return this.Remote.ForPublication(title);
                }).ContinueWith(res =>
                {
                    if (res.IsFaulted)
                    {
                        throw res.Exception;
                    }
                    this.Local.SaveAll(res.Result);
                    // The sync time is recorded only after the remote list has been saved locally.
                    this.SaveSyncLog(syncToken, DateTime.Now);
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict.Add("items", res.Result);
                    this.NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs(dict));
                });

            }
            return localRez;
        }

        public List<Product> ForIssue(Issue issue)
        {
            throw new NotImplementedException();
        }

        public Product ProductForPaymentModel(ItemPaymentModel model)
        {
            return this.Local.ProductForPaymentModel(model);
        }

        public bool IsOnline { get { return true; } }
    }
}
