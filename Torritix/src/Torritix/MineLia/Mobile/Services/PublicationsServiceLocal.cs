/*
 * Keeps publications, their payment models and payment settings in a local SQLite database, acting
 * as its own local side with no remote counterpart. Reads attach payment models fetched through
 * PaymentModelHelpers, and ForApp caches the full publication list in memory until Save, Delete or
 * DeleteById clears it. Writes replace a publication's payment models and settings by deleting the
 * old rows and inserting the current ones before the publication row is updated or inserted. The
 * Async methods only run the matching synchronous method on a task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using SQLite;
using ValvoLin.Utilities.Crosscutting;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class PublicationsServiceLocal : ServiceBase, IPublicationsServiceEditEnabled
    {

        IServiceFactory factory = null;
        SQLiteFluent db;
        /// <summary>
        /// Cached result of ForApp; null means the next ForApp call reloads from the database.
        /// </summary>
        private List<Publication> pubsForApp;

        public IPublicationsService Remote
        {
            get
            {
                return null;
            }
        }

        public IPublicationsServiceEditEnabled Local
        {
            get
            {
                return this;
            }
        }

        public string GetPublicationCoverUrl(int pubpicationId)
        {
            throw new NotImplementedException();
        }

        public PublicationsServiceLocal(string dbPath)
        {
            this.db = new SQLiteFluent(dbPath);
            this.db.CreateTable<Publication, ItemPaymentModel, PaymentModelSettings, Product>();
        }


        public List<Publication> SearchPublications(SearchCriteria criteria)
        {
            // Substring match on Title, e.g. "News" finds "Daily News"; payment models for all
            // hits are loaded in one call and attached by ItemId.
            var pubs = this.db.OpenConnection(conn => conn.Query<Publication>("select * from Publication where Title like ?", "%" + criteria.SearchString + "%"));
            var pms = PaymentModelHelpers.GetPaymentModels(pubs, this.db);
            pubs.ForEach(p => p.PaymentModels = pms.Where(pm => pm.ItemId == p.Id).ToList());
            return pubs;
        }

        public Task<List<Publication>> ForAppAsync(string applicationIdentifier, bool forceRemote = false)
        {
            return Task.Factory.StartNew(() =>
            {
                return ForApp(applicationIdentifier, forceRemote);
            });
        }

        public List<Publication> ForApp(string applicationIdentifier, bool forceRemote = false, bool skipSync = false)
        {
            // The cache is used unless forceRemote is set, which here just forces a reload from
            // the database; the query reads every Publication row.
            if (forceRemote || this.pubsForApp == null)
            {
                var pubs = this.db.Query<Publication>("select * from Publication");
                var pms = PaymentModelHelpers.GetPaymentModels(pubs, this.db);
                pubs.ForEach(pub => pub.PaymentModels = pms.Where(pm => pm.ItemId == pub.Id).ToList());
                this.pubsForApp = pubs;
            }
            return this.pubsForApp;
        }

        public Publication ById(object id)
        {
            try
            {
                var rez = this.db.Get<Publication>(id);
                rez.PaymentModels = PaymentModelHelpers.GetPaymentModels(rez, this.db);
                return rez;
            }
            catch (System.InvalidOperationException ioe)
            {
                // An empty lookup surfaces as InvalidOperationException, and its message text
                // decides whether callers get IdentifierDoesNotExistsException or
                // DataStoreException.
                if (ioe.Message.Equals("The source sequence is empty") || ioe.Message.Equals("Sequence contains no elements"))
                {
                    throw new IdentifierDoesNotExistsException("Id does not exists", ioe);
                }
                else
                {
                    throw new DataStoreException("Error", ioe);
                }
            }
            catch (DataStoreException dse)
            {
                throw new IdentifierDoesNotExistsException("Id does not exists", dse);
            }

        }

        public List<Publication> GetPublicationsByCategory(int categoryId, PublicationFilterTypes filter)
        {
            // Matches publications linked to the category whose PaymentFilter contains the
            // filter's enum name as a substring.
            var  result= db.Query<Publication>(@"select Publication.* from CategoryPublication
						  join Publication on CategoryPublication.PublicationId = Publication.Id
						where CategoryId = {0} and  PaymentFilter like '%{1}%'", categoryId, filter.ToString());

            // Payment models are loaded one publication at a time inside a single open connection.
            db.OpenConnection(conn =>
            {
                // Now get Payment models for each;
                result.ForEach(p =>
                    {
                        p.PaymentModels = PaymentModelHelpers.GetPaymentModels(p, db);
                    });
            });
            return result;
        }

        public List<Publication> GetUserPublications(User user)
        {
            throw new NotImplementedException();
        }

        public Task<Publication> GetByIdAsync(int id)
        {
			// The id travels as the task's state object and is unboxed back to int before ById is
			// called.
			return Task.Factory.StartNew<Publication> (c => 
				{
					int realId = (int)c;
					return this.ById(realId);
				}, id);
        }

        public Task<List<Publication>> GetPublicationsByCategoryAsync(int categoryId, PublicationFilterTypes filter)
        {
            return Task.Factory.StartNew<List<Publication>>(() =>
            {
                return this.GetPublicationsByCategory(categoryId, filter);
            });
        }

        public Task<List<Publication>> SearchPublicationsAsync(SearchCriteria criteria)
        {
            return Task.Factory.StartNew<List<Publication>>(() => 
            {
                return SearchPublications(criteria);
            });
        }

        public Task<List<Publication>> GetUserPublicationsAsync(User user)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Uses the cached list when loaded, otherwise counts rows with that Id.
        /// </summary>
        bool Exsists(Publication pub)
        {
            if (this.pubsForApp != null)
            {
                return this.pubsForApp.Any(p => p.Id == pub.Id);
            }
            else
            {
                return this.db.Count<Publication>("where Id={0}", pub.Id) > 0;

            }
        }
        bool Exsists(int id)
        {
            return this.db.Count<Publication>("where Id={0}", id) > 0;
        }

        public Publication Save(Publication item)
        {
            // Clearing first means Exsists always counts in the database rather than consulting
            // the cache.
            ClearCache();
            var exists = Exsists(item);
            return db.OpenConnection(conn =>
               {
                   // Payment models are replaced before the publication row is written, all on one
                   // connection.
                   SavePublicationPaymentModels(conn, item);
                   if (exists)
                   {
                       conn.Update(item);
                   }
                   else
                   {
                       conn.Insert(item);
                   }
                   return item;
               });
        }

        void ClearCache()
        {
            pubsForApp = null;
        }

        public void Delete(Publication item)
        {
            ClearCache();
            this.db.Delete(item);
            this.db.OpenConnection(conn =>
            {

                DeletePublicationPaymentModels(conn, item.Id);
            });
        }

        public void DeleteById(object id)
        {
            // ById throws IdentifierDoesNotExistsException for an unknown id, so nothing is
            // deleted and the cache is kept.
            var item = ById(id);
            ClearCache();
            db.OpenConnection(conn =>
            {
                conn.Delete<Publication>(item);
                DeletePublicationPaymentModels(conn, item.Id);
            });
        }

        public void DeleteForApp(string appId)
        {
            // Each Delete clears the cache field, but this loop still holds the list ForApp
            // returned, so iteration continues over every publication.
            this.ForApp(appId).ForEach(p => this.Delete(p));
        }

        void DeletePublicationPaymentModels(SQLiteConnection conn, int publicationId) {
            // Removes models keyed by ItemId with ItemType 'Title', then any keyed by a
            // PublicationId column; an exception from that second delete is swallowed.
            conn.Execute(string.Format("delete from ItemPaymentModel where ItemId={0} and ItemType='Title'", publicationId));

            try {
                conn.Execute(string.Format("delete from ItemPaymentModel where PublicationId={0}", publicationId));
            }
            catch { }
        }

        void SavePublicationPaymentModels(SQLiteConnection conn, Publication pub) {
            // first delete the previous models
            DeletePublicationPaymentModels(conn, pub.Id);

            // Sets the item it o be id 
            pub.PaymentModels.ForEach(p =>
            {
                // Stamps every model as belonging to this title so DeletePublicationPaymentModels
                // finds it on the next save.
                p.ItemId = pub.Id;
                p.ItemType = ProductItemType.Title.ToString();
            });
            conn.InsertAll(pub.PaymentModels, true);



            // Now insert the payment Details for each;
            var settings = pub.PaymentModels.ConvertAll(p =>
            {
                if (p.Settings != null)
                {
                    // Each settings row is linked to its model's Id as it stands after the insert;
                    // models without settings yield null and are filtered out next.
                    p.Settings.PaymentModelId = p.Id;
                }
                return p.Settings;
            });
            settings = settings.FindAll(p => p != null);
            // Delete the previous settings
            var paymentModelIds = settings.ConvertAll(p => "'" + p.PaymentModelId + "'");
            // Old settings for these models are deleted by a quoted Id list, e.g. models 4 and 7
            // give in ('4','7'), before the new settings are inserted.
            conn.Execute(String.Format("delete from PaymentModelSettings where PaymentModelId in ({0})", String.Join(",", paymentModelIds)));
            conn.InsertAll(settings, true);
        }
    }

}
