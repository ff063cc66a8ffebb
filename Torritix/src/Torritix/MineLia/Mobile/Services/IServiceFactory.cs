/*
 * Exposes the application's services as get-only properties, from storage, users and publications
 * through purchases, analytics and logging. It also gives the endpoint URLs and on-disk paths
 * those services use. Bootstrap and Reset act on the factory as a whole. Strings and FilesDir are
 * the only settable members, so the string provider and the files directory can be assigned from
 * outside.
 */
using Torritix.MineLia.Mobile.Domain;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Configuration;

using SQLite;
using ValvoLin.Utilities.Logers;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    /// <summary>
    /// Single entry point for every service; Articles lives in the Obmerio namespace and is named
    /// in full.
    /// </summary>
    public interface IServiceFactory
    {
        

        IBrandedAppService BrandedApps { get; }

        IStorageService Storage { get; }


        IUsersService Users { get; }


        IDeviceService Device { get; }
        

        ICategoriesService Categories { get; }

        IPublicationsService Publications { get; }

        IIssuesService Issues { get; }

		Obmerio.MineLia.Mobile.Services.Shared.IArticleService Articles { get; }

		IContentDeliveryService CDN { get; }
		
        IConfigurationService Configuration { get; }

        IBookmarksService Bookmarks { get; }

        IPurchaseService Purchases { get; }

        IProductsService Products { get; }

        IReachabilityService Reachability { get; }

		INetworkStateListener NetworkStateListener { get; }

        IStatisticsService Statistics { get; }

        IAnalyticsService Analytics { get; }

        IVersionCheckService VersionCheck { get; }

        IMCMHanshakeService Notifications { get; }
		
		ILoger Loger { get; }

		IApplicationLocale ApplicationLocale { get; }

        IAppSharedPreferences SharedPreferences { get; }

        IAdministrationService Administration { get; }

        ITableOfContentsService TableOfContents { get; }

        /// <summary>
        /// A concrete TorritixPreferences, unlike the interface-typed services around it.
        /// </summary>
        TorritixPreferences Preferences { get; }
        
        IStringProvider Strings { get; set; }

        IMessages Messages { get;}

        IAnnotationsService Annotations { get; }

		string CDNUrl { get; }

		string ServiceUrl { get; }

        /// <summary>
        /// Settable, while StorageRootPath, DatabasePath and DatabaseName are read-only.
        /// </summary>
        string FilesDir { get;  set; }

        string DatabaseName { get; }

        string DatabasePath { get; }

        string StorageRootPath { get; }

        void Bootstrap();

        void Reset();
    }
}
