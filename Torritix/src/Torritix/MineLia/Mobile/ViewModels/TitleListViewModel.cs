/*
 * Holds the app's publications as TitleViewModel items, with an optional case-insensitive name
 * filter. The refresh methods load publications from the publications service, replace the backing
 * list and clear the cached view. Items rebuilds that view lazily on its next read.
 * RefreshItemsAsync and ForceRefresh keep IsRefreshing set while they run and raise
 * PropertyChanged for Items when done, which is how a bound view learns of new data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using static Torritix.MineLia.Mobile.Services.Utils.FactoryFacade;
using System.Linq;
using Torritix.MineLia.Mobile.Domain;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Torritix.MineLia.Mobile.Services;

using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class TitleListViewModel : IRefreshableViewModel, IViewModelWithInitializer
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void SendPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        public IServiceFactory Factory { get; private set; }

        /// <summary>
        /// Changing either filter setting only drops the cache. No event is raised, so a view must
        /// reread Items.
        /// </summary>
        private bool filterEnabled;
        public bool FilterEnabled
        {
            get { return filterEnabled; }
            set
            {
                if (filterEnabled != value)
                {
                    filterEnabled = value;
                    ClearCache();
                }
            }
        }

        private string filter;
        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                if (filter != value)
                {
                    filter = value;
                    ClearCache();
                }
            }
        }

        void ClearCache()
        {
            cachedItems = null;
        }

        public bool IsRefreshing { get; private set; }

        /// <summary>
        /// Null means the view must be rebuilt. When unfiltered, it is the same list object as
        /// items.
        /// </summary>
        List<TitleViewModel> cachedItems;
        List<TitleViewModel> items = new List<TitleViewModel>();

        public List<TitleViewModel> Items
        {
            get
            {
                if (cachedItems != null)
                {
                    return cachedItems;
                }
                else
                {
					if (FilterEnabled && !string.IsNullOrEmpty(Filter))
					{
						// Matching lowers both names, so the filter "news" matches a title "Daily
						// News". A null or empty filter shows every item.
						cachedItems = items.FindAll(delegate (TitleViewModel p)
						{
							return p.TitleName.ToLower().Contains(Filter.ToLower());
						});
					}
					else
					{
						cachedItems = items;
					}
                    return cachedItems; 
                }
            }
            set
            {
                items = value;
                ClearCache();
            }
        }

        public int IndexOfItemWithId(int titleId)
        {
            // Searches the filtered view, so the index is a position in Items. It is -1 when the
            // title is absent or filtered out.
            TitleViewModel vm = Items.FirstOrDefault(p => p.Title.Id == titleId);
            if (vm != null)
            {
                return Items.IndexOf(vm);
            }
            return -1;
        }

        public TitleListViewModel(IServiceFactory factory)
        {
            this.Factory = factory;
			// The filter is on by default but has no effect until Filter is non-empty.
			FilterEnabled = true;
        }

        public Task RefreshItemsAsync(int limit = -1, int offset = 0)
        {
			IsRefreshing = true;
			return (Task.Factory.StartNew<bool>(() =>
			{
				return RefreshItemsWithChangeCheck(limit, offset);
            }).ContinueOnCurrentThread(r =>
            {
				try
				{
					// Reading Result rethrows a fault from the refresh, and the finally still
					// clears IsRefreshing.
					if (r.Result)
					{
						SendPropertyChanged(nameof(Items));
					}
				}
				finally
				{
					IsRefreshing = false;
				}
            }));
        }

        public async Task ForceRefresh()
        {
	        IsRefreshing = true;
	        await (Task.Factory.StartNew(() =>
	        {
		        // Loads publications from the remote source. It then requests each publication's
		        // issues with the force flag, so they are fetched as well before Items is
		        // announced.
		        RefreshItemsWithChangeCheck(forceRemote: true);
		        foreach (Publication title in Factory.Publications.ForApp(Factory.Configuration.GetConfig().ApplicationIdentifier, false))
		        {
			        Factory.Issues.GetIssuesForPublication(title.Id, true);
		        }
	        }));
	        SendPropertyChanged(nameof(Items));
	        IsRefreshing = false;
        }

		/// <summary>
		/// Runs on the caller's thread and raises no PropertyChanged, so the caller must notify the
		/// view.
		/// </summary>
		public void RefreshItems(int limit = -1, int offset = 0)
		{
			RefreshItemsWithChangeCheck(limit, offset);
		}

        public TitleGridCellType CellTypeForItemAt(int index)
        {
            // Sizes come from the full list length, not the filtered one. 15 items gives Medium
            // and 25 gives Small. 8 gives Big, or Medium while a filter is active. The index
            // argument is not read.
            bool isFiltered = (FilterEnabled && !string.IsNullOrEmpty(Filter));
            bool isSmall = (items.Count > 20);
            bool isMedium = (!isSmall) && (items.Count > 10);
            bool isBig = (!isMedium) && (!isSmall);

			if (isFiltered && isBig)
				return TitleGridCellType.Medium;
			else if (isBig)
				return TitleGridCellType.Big;
			else if (isMedium)
				return TitleGridCellType.Medium;
			return TitleGridCellType.Small;
        }
        /// <summary>
        /// Replaces the backing list with a new one, so a list Items returned earlier is left as
        /// it was while it is being read. This runs on a background task when called from
        /// RefreshItemsAsync or ForceRefresh.
        /// </summary>
        public bool RefreshItemsWithChangeCheck(int limit = -1, int offset = 0, bool forceRemote = false)
        {
            TorritixConfiguration configuration = Factory.Configuration.GetConfig();
            List<Publication> titles = Factory.Publications.ForApp(configuration.ApplicationIdentifier, forceRemote);
            items = titles.ConvertAll((title) =>
                    {
                        return new TitleViewModel(Factory, title);
                    }
                );
            ClearCache();
            // Always true, so RefreshItemsAsync always raises the change.
            return true;
        }

		private bool isInitialized;

		/// <summary>
		/// Only marks the model as initialized; no data is loaded here.
		/// </summary>
		public void Initialize()
		{
			if (!isInitialized)
			{
				isInitialized = true;
			}
		}

        public bool IsInitialized
        {
            get
            {
                return this.isInitialized;
            }

            set
            {
                this.isInitialized = value;
            }
        }
    }
}
