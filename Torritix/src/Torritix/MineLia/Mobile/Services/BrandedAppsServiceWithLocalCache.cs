using System;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Reads come from the local store. The server is asked at once when forceRemote is set or
	/// nothing is stored yet, and otherwise in the background when the refresh interval has passed;
	/// what it returns is stored locally. App is loaded when the store has none yet.
	/// </summary>
	public class BrandedAppsServiceWithLocalCache : ServiceBaseWithSyncCheck, IBrandedAppService
	{
		private const double RefreshInterval = 100;
		private const string AppToken = "BrandedApp";
		private const string PublisherToken = "BrandedAppPublisher";

		private readonly BrandedAppService remote;
		private readonly BrandedAppServiceLocal local;

		public BrandedAppsServiceWithLocalCache(string databasePath, BrandedAppService remote, BrandedAppServiceLocal local)
			: base(databasePath)
		{
			this.remote = remote;
			this.local = local;
			this.IsOnline = true;
		}

		public IBrandedAppService Remote
		{
			get { return remote; }
		}

		public IBrandedAppService Local
		{
			get { return local; }
		}

		public Publisher Publisher
		{
			get { return local.Publisher; }
		}

		public BrandedApp App
		{
			get { return local.App ?? LoadApp(); }
		}

		public BrandedApp LoadApp(bool forceRemote = false)
		{
			return Load(forceRemote, AppToken, () => local.App, () => remote.LoadApp(true), app => local.App = app);
		}

		public Publisher LoadPublisher(bool forceRemote = false)
		{
			return Load(forceRemote, PublisherToken, () => local.Publisher, () => remote.LoadPublisher(true), pub => local.Publisher = pub);
		}

		public Task<BrandedApp> LoadAppAsync(bool forceRemote = false)
		{
			return Task.Factory.StartNew(() => LoadApp(forceRemote));
		}

		public Task<Publisher> LoadPublisherAsync(bool forceRemote = false)
		{
			return Task.Factory.StartNew(() => LoadPublisher(forceRemote));
		}

		private T Load<T>(bool forceRemote, string token, Func<T> read, Func<T> fetch, Action<T> save) where T : class
		{
			var stored = forceRemote ? null : read();
			if (stored == null)
			{
				var fetched = Sync(token, fetch);
				if (fetched != null)
					save(fetched);
				return fetched;
			}
			if (IsRefreshNeeded(token, RefreshInterval))
			{
				SyncTask(token, fetch).ContinueOnCurrentThread(r =>
				{
					if (r.IsFaulted || r.Result == null)
						return;
					save(r.Result);
					NotifyRepositoryDataChanged(this, new RepositoryChangedEventArgs());
				});
			}
			return stored;
		}
	}
}
