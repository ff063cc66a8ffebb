using System.Linq;
using System.Threading.Tasks;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.SQLite;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// Local branded app store: the database holds one BrandedApp row and one Publisher row; setting
	/// App or Publisher replaces the stored row. It has no remote side, so Remote is null and
	/// forceRemote is not used.
	/// </summary>
	public class BrandedAppServiceLocal : ServiceBase, IBrandedAppServiceEditEnabled
	{
		private readonly SQLiteFluent db;

		public BrandedAppServiceLocal(string databasePath)
		{
			db = new SQLiteFluent(databasePath);
			db.OpenConnection(conn =>
			{
				conn.CreateTable<BrandedApp>();
				conn.CreateTable<Publisher>();
			});
		}

		public IBrandedAppService Remote
		{
			get { return null; }
		}

		public BrandedApp App
		{
			get { return db.OpenConnection(conn => conn.Table<BrandedApp>().FirstOrDefault()); }
			set { Replace(value); }
		}

		public Publisher Publisher
		{
			get { return db.OpenConnection(conn => conn.Table<Publisher>().FirstOrDefault()); }
			set { Replace(value); }
		}

		public BrandedApp LoadApp(bool forceRemote = false)
		{
			return App;
		}

		public Publisher LoadPublisher(bool forceRemote = false)
		{
			return Publisher;
		}

		public Task<BrandedApp> LoadAppAsync(bool forceRemote = false)
		{
			return Task.Factory.StartNew(() => LoadApp(forceRemote));
		}

		public Task<Publisher> LoadPublisherAsync(bool forceRemote = false)
		{
			return Task.Factory.StartNew(() => LoadPublisher(forceRemote));
		}

		private void Replace<T>(T item) where T : new()
		{
			db.OpenConnection(conn => conn.RunInTransaction(() =>
			{
				conn.DeleteAll<T>();
				if (item != null)
					conn.Insert(item);
			}));
		}
	}
}
