/*
 * Passes category reads and saves to a master service. When SyncMasterWithSlaves is set, the
 * master's results are copied to every slave by calling SaveCategory on each one. The async
 * methods run the synchronous ones on a thread pool task.
 */
using System;
using System.Collections.Generic;
using Torritix.MineLia.Mobile.Services;
using Torritix.MineLia.Mobile.Domain;
using SQLite;
using ValvoLin.Utilities.SQLite;
using ValvoLin.Utilities.Services;
using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.Services
{
    using System.Threading.Tasks;

    public class CategoriesServiceComposite : CompositeServiceBase<ICategoriesService>, ICategoriesService
    {
        public CategoriesServiceComposite(ICategoriesService master)
            : base(master)
        {
        }

        public CategoriesServiceComposite(ICategoriesService master, params ICategoriesService[] slaves)
            : base(master, slaves)
        {
        }

        public List<Category> GetCategories()
        {
            var categories = MasterService.GetCategories();
            // The master's list is copied to the slaves before it is returned, so a sync failure
            // reaches the caller instead of the list.
            SyncIfSet(categories);
            return categories;
        }

        public Task<List<Category>> GetCategoriesAsync()
        {
            return Task.Factory.StartNew<List<Category>>(()=>GetCategories());
        }

        public Category SaveCategory(Category category)
        {
            var result = MasterService.SaveCategory(category);
            // Only the category the master returned is passed on, so slaves receive any values the
            // master set on it.
            SyncIfSet(new List<Category>{ result });
            return result;
        }

        public Task<Category> SaveCategoryAsync(Category category)
        {
            // The category is passed as the task state and cast back inside the task.
            return Task.Factory.StartNew<Category>((p) => SaveCategory(p as Category), category);
        }

        private void SyncIfSet(IEnumerable<Category> categories)
        {
            if (SyncMasterWithSlaves)
                SyncCategories(categories);
        }

        private void SyncCategories(IEnumerable<Category> categories)
        {
            foreach (var service in SlaveServices)
            {
                // Each slave is synced inside its own ServiceSyncContext, which is disposed once
                // that slave is done.
                using (var syncCtx = new ServiceSyncContext(MasterService, service))
                {
                    foreach (var category in categories)
                    {
                        try
                        {
                            service.SaveCategory(category);
                        }
                        catch (Exception ex)
                        {
                            // The first failed save ends the whole sync: later categories and
                            // slaves are skipped, while the master's save has already happened.
                            throw new ServiceSyncException(syncCtx, "Problem saving category", ex);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Pairs a category id with a publication id.
    /// </summary>
    public class CategoryPublication
    {
        public int CategoryId { get; set; }
        public int PublicationId { get; set; }
    }
}
