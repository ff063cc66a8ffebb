/*
 * Sets up the local SQLite database and the data the app needs to start. Tables can be dropped by
 * a fixed name list or created one entity type at a time. At startup the tables and the theme are
 * set up before any loading happens. EnsureCorrectStartup then calls each loader on the service
 * factory with a false flag and calls it again with true only when the first call throws or
 * returns nothing. EnsureInitialData calls every loader with true and never falls back. The
 * configuration read in the constructor supplies the application identifier for the publication
 * calls.
 */
using System;
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities.Logers;
using ValvoLin.Utilities.SQLite;
using ValvoLin.Utilities.Services;
using Task = System.Threading.Tasks.Task;

namespace Torritix.MineLia.Mobile.Services
{
    public class AdministrationService : IAdministrationService
    {
        private string dbPath;
        private IServiceFactory factory;
        
        private TorritixConfiguration config;

		public event EventHandler ResetRequested;

		/// <summary>
		/// Raises ResetRequested only when a handler is attached; each handler receives the sender
		/// and an empty EventArgs.
		/// </summary>
		public void RequestReset (object sender, string reason = "No Reason")
		{
			if (ResetRequested != null)
			{
                EventHandler handler = ResetRequested;
                handler(sender, new EventArgs());
			}
		}

        public AdministrationService(IServiceFactory factory, string dbPath)
        {
            this.dbPath = dbPath;
            this.factory = factory;
            // The configuration is read once here, so the application identifier used later is the
            // one current at construction.
            config = factory.Configuration.GetConfig();
        }

        public void CleanDb ()
        {
            // Each table in Constants.TableNames is dropped in turn, and the statement is printed
            // before it runs; IF EXISTS keeps a table that is already gone from failing the loop.
            var db = new SQLiteFluent (dbPath);
            const string sqlFormat = "DROP TABLE IF EXISTS {0}";
            Console.WriteLine("Cleanup Log:");
            foreach (var tableName in Constants.TableNames)
            {
                var sql = string.Format (sqlFormat, tableName);
                Console.WriteLine(sql);
                db.NoQuery (sql);
            }
        }

        /// <summary>
        /// This creates all the tables for the database 
        /// since i couldn't figure out a way to automatically do this with there being subtypes
        /// </summary>
        public void EnsureDbTables ()
        {
            var db = new SQLiteFluent (dbPath);
            db.CreateTable<ValvoLin.Utilities.Logers.DataSyncLog> ();
            db.CreateTable<Product> ();
            db.CreateTable<Publisher>();
            db.CreateTable<UserProductPurchase>();

            db.CreateTable<Domain.Annotations.LinkAnnotation> ();
            db.CreateTable<Domain.Annotations.VideoAnnotation> ();
            db.CreateTable<Bookmark> ();
            db.CreateTable<Category> ();
            db.CreateTable<DbVersion> ();
            db.CreateTable<Issue> ();
            db.CreateTable<IssueStats>();
            db.CreateTable<ItemPaymentModel> ();
            db.CreateTable<LoginLogItem> ();
            db.CreateTable<PaymentModelSettings> ();
            db.CreateTable<ItemPaymentModel> ();
            db.CreateTable<PaymentModelSettings> ();
            db.CreateTable<Publication> ();
            db.CreateTable<User> ();
            db.CreateTable<UserPurchase> ();
            db.CreateTable<UserProductPurchase>();
            db.CreateTable<UserIssueBookmark> ();
            db.CreateTable<ConsumedItem>();
            db.CreateTable<RestoredProductPurchase>();
            db.CreateTable<TableOfContentsItem>();
            db.CreateTable<ItemRating>();
            db.CreateTable<UserItemRating>();
            db.CreateTable<MyLibraryItem>();
        }

        public void EnsureCorrectStartup()
        {
            // Tables and theme come first, then app, publisher, publications and products, in that
            // order.
            EnsureDbTables();
            EnsureTheme();

            try
            {
                // A null result or any exception from the false call leads to a call with true; an
                // exception thrown by that second call is not caught and reaches the caller.
                if(factory.BrandedApps.LoadApp(false) == null)
                    factory.BrandedApps.LoadApp(true);
            }
            catch
            {
                factory.BrandedApps.LoadApp(true);
            }

            try
            {
                // The publisher result is ignored, so only an exception triggers the true call.
                factory.BrandedApps.LoadPublisher(false);
            }
            catch
            {
                factory.BrandedApps.LoadPublisher(true);
            }

            // The second call, with flags true and false, is made only when the first call returns
            // an empty list.
            if (factory.Publications.ForApp(config.ApplicationIdentifier, false, true).Count == 0)
            {
                factory.Publications.ForApp(config.ApplicationIdentifier, true, false);
            }

            // Products are loaded once with no fallback, so their exceptions propagate.
            factory.Products.ForApp(false, false);
        }

        public Task EnsureCorrectStartupAsync()
        {
            // Runs the whole startup on a thread pool task; exceptions are observed through the
            // returned task.
            return Task.Factory.StartNew(() =>
            {
                EnsureCorrectStartup();
            });
        }

        private void EnsureTheme()
        {
			var defaultThemeCode = factory.Configuration.GetConfig().ThemeCode;
			// A theme code saved in preferences wins; without one, the ThemeCode from a fresh
			// GetConfig call is used.
			var themeCode = factory.Preferences.CurrentApplicationThemeCode ?? defaultThemeCode;
            // The chosen code indexes the available theme colors, and the entry becomes the shared
            // ApplicationThemeColors.Current.
            ApplicationThemeColors.Current = ApplicationThemeColors.GetAvailableThemeColors () [themeCode];
        }

        /// <summary>
        /// Will get everything it needs to run the app and or be able to function ina  debug state
        /// </summary>
        public void EnsureInitialData()
        {
            EnsureDbTables();
            EnsureTheme();
            // Every loader is called with true; issues are fetched only for the first publication
            // returned, and only when the list is not empty.
            var publications = factory.Publications.ForApp(config.ApplicationIdentifier, true, false);
            factory.BrandedApps.LoadApp(true);
            factory.BrandedApps.LoadPublisher(true);
            factory.Products.ForApp(true, false);
            if (publications.Count > 0)
                factory.Issues.GetIssuesForPublication(publications[0].Id, true, -1, 0);
        }
    }
}
