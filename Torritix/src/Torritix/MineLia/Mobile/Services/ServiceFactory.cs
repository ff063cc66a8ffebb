/*
 * Builds and caches the app's services on Android and hands them out through one shared factory
 * instance. The constructor loads the configuration and copies URLs and the database name from it.
 * Other services are created lazily on first property access and kept in a protected field until
 * Reset clears it. Data-backed services go through ConstructByNetworkState. It swaps the cached
 * instance between an online wrapper (remote plus local cache) and a local-only service whenever
 * connectivity or the offline-mode setting changes, and it reuses the local half where it can.
 * LogerFactory maps a configured logger code to a concrete logger.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Torritix.MineLia.Mobile.Domain;
using Obmerio.MineLia.Mobile.Services.Shared;
using ValvoLin.Utilities.Logers;
using ValvoLin.Utilities.Network;
using ValvoLin.Utilities;
using ValvoLin.Utilities.Configuration;
using ValvoLin.Utilities.Services;
using ValvoLin.Utilities.Network.Handlers;
using Torritix.MineLia.Mobile.Services.Mobilecenter;

namespace Torritix.MineLia.Mobile.Services
{
    public class ServiceFactory : IServiceFactory
    {

        public IStringProvider Strings {
            get { return strings; }
            set { strings = value; }
        }

        /// <summary>
        /// Created on first read and kept until Reset sets the field back to null.
        /// </summary>
        public IMessages Messages => messages ?? (messages = new Messages());

        /// <summary>
        /// Receives this factory, so the preferences object is tied to the factory that first read
        /// it.
        /// </summary>
        public TorritixPreferences Preferences => preferences ?? (preferences = new TorritixPreferences(this));

        /// <summary>
        /// Read from the Android external storage directory on every access; the value is not
        /// cached.
        /// </summary>
        public string StorageRootPath {
            get { return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath; }
        }

        public virtual string FilesDir {
            get ;
            set ;
        }

        public virtual string DatabaseName {
            get ;
            protected set ;
        }

        /// <summary>
        /// Only the constructor assigns this; subclasses may override the getter but cannot set it.
        /// </summary>
        public virtual string ServiceUrl {
            get ;
            private set ;
        }

        public virtual string CDNUrl {
            get ;
            protected set ;
        }

        public virtual string MCMServicesUrl {
            get;
            protected set;
        }

        /// <summary>
        /// Reading Storage here creates the storage service if it does not exist yet. That getter
        /// reads Config.Security, so Config must already be loaded.
        /// </summary>
        public virtual string DatabasePath {
            get { return Path.Combine(Storage.StorageRootPath, ".issuesRoot", DatabaseName); }
        }


        /// <summary>
        /// A configuration load failure surfaces as FactoryInitializationException. Any failure
        /// while copying settings is written to the console and rethrown, so a throwing constructor
        /// yields no factory.
        /// </summary>
        public ServiceFactory()
        {
            try {
                // Configuration is the lazy property below, so this first read also creates
                // ApplicationSettings and the ConfigurationService.
                Config = Configuration.GetConfig();
            } catch (LANDATECConfigurationException e) {
                throw new FactoryInitializationException("Cannot Initialize Factory", e);
            }

            try {
                DatabaseName = Config.DatabaseName;
                ServiceUrl = Config.ServicesUrl;
    
                CDNUrl = Config.CDNUrl;
                MCMServicesUrl = Config.Notifications.MCMServicesUrl;

                //------ Configuring Services by local settings ---------
                ClassSetting issuesInterval = Config.Services.GetSetting(ServiceSettings.Code.Issues, ServiceSettings.Mode.Online);
                // Field initializers run before this body, so 1800000L is the fallback passed to
                // TryGetValue when the Issues online setting has no "UpdateInterval".
                issuesUpdateInterval = (long)issuesInterval.TryGetValue("UpdateInterval", issuesUpdateInterval);

            } catch(Exception ex){
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Reads each lazy property once so that its service is built now rather than on first use;
        /// a failure in any builder surfaces here. Products, Analytics and Annotations are not
        /// touched.
        /// </summary>
        public void Bootstrap()
        {
            var u = Users;
            var usrv = Configuration;
            var d = Device;
            var b = BrandedApps;
            var sv = Statistics;
            var cats = Categories;
            var pubs = Publications;
            var iss = Issues;
            var arts = Articles;
            var bks = Bookmarks;
            var ss = Statistics;
            var stor = Storage;
            var ps = Purchases;
            var toc = TableOfContents;
            var vc = VersionCheck;
            var preferences = ApplicationSettings;

            // verifies that everything works - if there is an IoC or some 
            // drastic design change in coming releases
        }

        /// <summary>
        /// Drops the cached services so that the next access rebuilds each one, then reloads
        /// Config. Analytics, annotations and the cached loger are not cleared.
        /// </summary>
        public void Reset()
        {
            brandedApps = null;
            usersRepo = null;
            storageRepo = null;
            publicationsRepo = null;
            productService = null;
            device = null;
            cdn = null;
            categoriesRepo = null;
            issuesRepo = null;
            articleRepo = null;
            configRepo = null;
            applicationSettings = null;
            reachabilityService = null;
            bookmarksRepo = null;
            purchaseService = null;
            downloadManager = null;
            networkStateListener = null;
            statistics = null;
            versionCheck = null;
            Config = null;
            applicationLocale = null;
            adminService = null;
            sharedPreferences = null;
            tableOfContents = null;
            preferences = null;
            messages = null;
            strings = null;

            // Config is reloaded after the fields are cleared, which means Configuration is
            // rebuilt here because configRepo was just set to null. Storage reads Config.Security,
            // so Config must be set again before any service is used.
            Config = Configuration.GetConfig();
        }

        protected IBrandedAppService brandedApps;
        public virtual IBrandedAppService BrandedApps
        {
            get
            {
                // Online mode builds remote plus local inside a local-cache wrapper. Offline mode
                // unwraps that wrapper's Local or creates a fresh local service.
                return ConstructByNetworkState<IBrandedAppService, BrandedAppsServiceWithLocalCache, BrandedAppServiceLocal>(target =>
                {
                    var conf = Configuration.GetConfig();
                    var remote = new BrandedAppService(ServiceUrl, conf.ApplicationIdentifier);
                    var local = new BrandedAppServiceLocal(DatabasePath);

                    // Going from offline to online keeps the existing local instance instead of
                    // the one just created.
                    if(target is BrandedAppServiceLocal) {
                        local = target as BrandedAppServiceLocal;
                    }

                     // If EnsureLogin throws, the exception leaves the getter and brandedApps
                     // keeps its previous value.
                     remote.EnsureLogin();

                    return new BrandedAppsServiceWithLocalCache(DatabasePath, remote, local);

                }, target => {
                    if(target is BrandedAppsServiceWithLocalCache) {
                        return (target as BrandedAppsServiceWithLocalCache).Local;
                    } else {
                        return new BrandedAppServiceLocal(DatabasePath);
                    }
                }, ref brandedApps);
            }
        }
            
        protected IVersionCheckService versionCheck;
        public virtual IVersionCheckService VersionCheck
        {
            get
            {
                // Created once and not switched by network state.
                if(versionCheck == null)
                    versionCheck = new VersionCheckService(this);

                return versionCheck;
            }
        }


        protected IUsersService usersRepo;
        public virtual IUsersService Users
        {

            get
            {
                return ConstructByNetworkState<IUsersService, UsersServiceComposite,UsersServiceLocal>(target =>
                    {

                        // On return online from local-only mode, the existing local service
                        // becomes the composite's only slave and the last logged-in user is signed
                        // in again.
                        if(target is UsersServiceLocal) {
                            UsersServiceLocal local = (target as UsersServiceLocal);

                            var composite = new UsersServiceComposite(this, new UsersService(this, ServiceUrl), new IUsersService[] { local });

                            var user = composite.GetLastLoginUser();

                            if(user != null) {
                                // A user whose provider is "autologin" is re-authenticated with
                                // the device's phone identification; any other user logs in with
                                // stored credentials. Nothing happens when there is no last user.
                                if(user.Provider == AuthProviders.autologin.ToString()) {
                                    composite.AutoLogin(Device.PhoneIdentification);
                                } else
                                    composite.Login(user.ToUserCredential(), user.Provider);
                            }

                            return composite;
                        } else {

                            // When no local service is cached, for example on first access, a
                            // fresh composite is built and no one is signed in.
                            return new UsersServiceComposite(this,
                                                             new UsersService(this, ServiceUrl),
                                                             new IUsersService[] { new UsersServiceLocal(this, DatabasePath) });
                        }
                    }
                , target => {

                    // Going offline reuses the composite's first slave service rather than opening
                    // a new local one.
                    if(target is UsersServiceComposite)
                        return (target as UsersServiceComposite).SlaveServices[0];
                    else
                        return new UsersServiceLocal(this, DatabasePath);
                }, ref usersRepo);
            }
        }



        protected IStatisticsService statistics;
        public virtual IStatisticsService Statistics
        {
            get {

                // The online builder creates a new local service each time, and the offline
                // builder never reuses the wrapper's local half.
                return ConstructByNetworkState<IStatisticsService, StatisticsWithLocalCache, StatisticsServiceLocal>(target => {

                    var local = new StatisticsServiceLocal(this, DatabasePath);
                    var remote = new StatisticsServiceRemote(this, ServiceUrl);


                    return new StatisticsWithLocalCache(this, DatabasePath, remote, local, 86400000L, true);
                }, target => new StatisticsServiceLocal(this, DatabasePath), ref statistics);
            }
        }


        protected IAnalyticsService analytics;
        public virtual IAnalyticsService Analytics
        {
            get {

                if(analytics == null)
                    analytics = new AnalyticsServiceDroid(this);

                return analytics;
            }
        }

        protected ICategoriesService categoriesRepo;
        public virtual ICategoriesService Categories
        {
            get
            {
                // Online mode builds a fresh composite each time. Offline mode reuses its first
                // slave when a composite is cached.
                return ConstructByNetworkState<ICategoriesService, CategoriesServiceComposite, CategoriesServiceLocal>(target => {

                    return new CategoriesServiceComposite(new CategoriesService(ServiceUrl), new CategoriesServiceLocal(DatabasePath));
                }, target => {

                    if(target is CategoriesServiceComposite)
                        return (target as CategoriesServiceComposite).SlaveServices[0];
                    else {
                        return new CategoriesServiceLocal(DatabasePath);
                    }
                }, ref categoriesRepo);

            }
        }


        protected IPublicationsService publicationsRepo;
        public virtual IPublicationsService Publications
        {
            get
            {
                return ConstructByNetworkState<IPublicationsService, PublicationsServiceWithLocalCache, PublicationsServiceLocal>(target => {

                    // Building the remote reads Storage, Users and CDN, so the users service may
                    // itself switch between online and offline here.
                    var remote = new PublicationsServiceRemote(ServiceUrl, Storage, Users, CDN);
                    var local = new PublicationsServiceLocal(DatabasePath);

                    return new PublicationsServiceWithLocalCache(this, remote, local, Loger);

                }, target => {

                    // Going offline keeps the wrapper's Local, so the local store opened while
                    // online is reused.
                    if(target is PublicationsServiceWithLocalCache)
                        return (target as PublicationsServiceWithLocalCache).Local;
                    else {
                        IPublicationsServiceEditEnabled local = new PublicationsServiceLocal(DatabasePath);
                        return (IPublicationsService)local;
                    }
                }, ref publicationsRepo);
            }
        }

        protected IProductsService productService;
        public virtual IProductsService Products
        {
            get
            {
                return ConstructByNetworkState<IProductsService, ProductsServiceWithLocalCache, ProductsServiceLocal>(target => {

                    var remote = new ProductsService(this);
                    var local = new ProductsServiceLocal(this);
                    return new ProductsServiceWithLocalCache(this, remote, local);

                }, target => {

                    if(target is ProductsServiceWithLocalCache)
                        return (target as ProductsServiceWithLocalCache).Local;
                    else {
                        IProductsServiceEditable local = new ProductsServiceLocal(this);
                        return (IProductsService)local;
                    }
                }, ref productService);
            }
        }

        protected IArticleService articleRepo;
        public IArticleService Articles
        {
            get
            {
                // The interval is read from the configuration on every access, even when the
                // cached service is returned. Articles and Issues both use the
                // IssuesForPublication value.
                long interval = Configuration.GetConfig().ContentSyncIntervals.IssuesForPublication;

                return ConstructByNetworkState<IArticleService, ArticleServiceWithLocalCache, ArticleServiceLocal>(target => {

                    var remote = new ArticleService(this);
                    // These receive the static Instance rather than this; the two differ when
                    // SetInstance has installed another factory.
                    var local = new ArticleServiceLocal(Instance, DatabasePath);

                    return new ArticleServiceWithLocalCache(Instance, DatabasePath, local, remote, interval);

                }, target => {

                    if(target is ArticleServiceWithLocalCache)
                        return (target as ArticleServiceWithLocalCache).Local;
                    else {
                        IArticleServiceEditEnabled local = new ArticleServiceLocal(Instance, DatabasePath);
                        return (IArticleService)local;
                    }
                }, ref articleRepo);
            }
        }


        protected IIssuesService issuesRepo;
        public virtual IIssuesService Issues
        {
            get
            {
                long interval = Configuration.GetConfig().ContentSyncIntervals.IssuesForPublication;
                return ConstructByNetworkState<IIssuesService, IssuesServiceWithLocalCache, IssuesServiceLocal>(target => {
                    var remote = new IssuesService(this);
                    var local = new IssuesServiceLocal(Instance, DatabasePath);

                    return new IssuesServiceWithLocalCache(Instance, DatabasePath, local, remote, interval);
                }, target => {

                    // As with Articles, going offline reuses the wrapper's Local when one is
                    // cached.
                    if(target is IssuesServiceWithLocalCache)
                        return (target as IssuesServiceWithLocalCache).Local;
                    else {
                        IIssuesServiceEditEnabled local = new IssuesServiceLocal(Instance, DatabasePath);
                        return (IIssuesService)local;
                    }
                }, ref issuesRepo);

            }
        }

        protected IBookmarksService bookmarksRepo;
        public virtual IBookmarksService Bookmarks
        {
            get
            {
                return ConstructByNetworkState<IBookmarksService, BookmarksServiceWithLocalCache, BookmarksServiceLocal>(target => {
                    var remote = new BookmarksService(this, ServiceUrl);
                    var local = new BookmarksServiceLocal(this, DatabasePath);
                    return new BookmarksServiceWithLocalCache(this, DatabasePath, remote, local);

                }, target => {

                    if(target is BookmarksServiceWithLocalCache)
                        return (target as BookmarksServiceWithLocalCache).Local;
                    else {
                        return new BookmarksServiceLocal(this, DatabasePath);
                    }
                }, ref bookmarksRepo);
            }
        }

        protected ITableOfContentsService tableOfContents;
        public ITableOfContentsService TableOfContents
        {
            get
            {
                // The remote reads Users, which can rebuild the users service first.
                return ConstructByNetworkState<ITableOfContentsService, TableOfContentsServiceWithLocalCache, TableOfContentsServiceLocal>(target => {

                    var remote = new TableOfContentsService(ServiceUrl, Users);
                    var local = new TableOfContentsServiceLocal(this, DatabasePath);
                    return new TableOfContentsServiceWithLocalCache(this, remote, local, Loger);

                }, target => {

                    if(target is TableOfContentsServiceWithLocalCache)
                        return (target as TableOfContentsServiceWithLocalCache).Local;
                    else {
                        ITableOfContentsServiceEditEnabled local = new TableOfContentsServiceLocal(this, DatabasePath);
                        return (ITableOfContentsService)local;
                    }
                }, ref tableOfContents);
            }
        }


        protected IStorageService storageRepo;
        public virtual IStorageService Storage
        {
            get
            {
                if(Config.Security.DataObfuscationEnabled) {
                    return storageRepo ?? (storageRepo = new FSObfuscatedStorageService(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Path.GetTempPath(), new AndroidFileSystemAttributesSetter()));
                } else {
                    return storageRepo ?? (storageRepo = new FSStorageService(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Path.GetTempPath(), new AndroidFileSystemAttributesSetter()));
                }

            }
        }


        protected IDeviceService device;
        public virtual IDeviceService Device
        {
            // Created once and shared, including by ConstructByNetworkState's online check, which
            // runs on every data-service access.
            get { return device ?? (device = new AndroidDeviceService()); }
        }


        protected IAppSettings applicationSettings;
        public virtual IAppSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = new ApplicationSettingsService()); }
        }


        protected IReachabilityService reachabilityService;
        public virtual IReachabilityService Reachability
        {
            get { return reachabilityService ?? (reachabilityService = new ReachabilityService(this)); }
        }

       
        protected IDownloadManager downloadManager;
        public virtual IDownloadManager DownloadManager
        {
            get { return downloadManager ?? (downloadManager = new DownloadManagerMultiThread(1, true)); }
        }

        protected IContentDeliveryService cdn;
        public virtual IContentDeliveryService CDN
        {
            get
            {
                if(cdn == null) {

                    // Storage and DownloadManager are created first so that the content delivery
                    // service shares the cached instances.
                    IStorageService st = Storage;

                    IDownloadManager dm = DownloadManager;

                    cdn = new ContentDeliveryService(this, CDNUrl, st, ApplicationSettings, Reachability, dm);
                }

                return cdn;
            }
        }


        protected IConfigurationService configRepo;
        public virtual IConfigurationService Configuration
        {
            get
            {
                // The path is built on each access but only used when the service is first
                // created.
                string configURL = Path.Combine(
                    Android.OS.Environment.ExternalStorageDirectory.AbsolutePath,
                    "config.json"
                );

                return configRepo ?? (configRepo = new ConfigurationService(this, new ConfigLoader(configURL), ApplicationSettings));
            }
        }


        protected IPurchaseService purchaseService;
        public IPurchaseService Purchases
        {
            get { return purchaseService ?? (purchaseService = new PurchaseServiceComposite(new MWPurchaseService(this, ServiceUrl), new AndroidPurchaseService(this))); }
        }


        protected IApplicationLocale applicationLocale;
        public IApplicationLocale ApplicationLocale
        {
            get { return applicationLocale ?? (applicationLocale = new ApplicationLocale(this)); }
        }

        /// <summary>
        /// A new handshake service is made on every access; nothing is cached.
        /// </summary>
        public IMCMHanshakeService Notifications {
            get {
                return new MCMHanshakeService(this, MCMServicesUrl);
            }
        }


        protected IAdministrationService adminService;
        public IAdministrationService Administration
        {
            get {
                // Cached after first access and cleared by Reset; it uses the same database path
                // as the data services.
                return adminService ?? (adminService = new AdministrationService(this, DatabasePath));
            }
        }


        protected IAppSharedPreferences sharedPreferences;
        public IAppSharedPreferences SharedPreferences
        {
            get  { return sharedPreferences ?? (sharedPreferences = new AppSharedPreferences()); }
        }


        protected IMessages messages;

        protected IStringProvider strings;

        /// <summary>
        /// Description magic number
        /// which we use for setting up defaults before settings loaded from service.
        /// It can be modified by adapting the client.
        /// </summary>
        protected long issuesUpdateInterval = 1800000L;

        /// <summary>
        /// This is number which we use for setting up initial check for updates in STATISTICS SERVICE.
        /// Statistics service measures the "OPEN" activity of user within the app per publication (product)
        /// and per issue. If this number is zero the Statistic service will ask the server for defaults on each access for New / Updated / opened values.
        /// 
        /// It is used as default open measurement if there is no settings from serves side have been loaded.
        /// </summary>
        protected long opensUpdateInterval = 86400000L;


        protected IAnnotationsService annotations;
        /// <summary>
        /// Lazy like the other services, but Reset does not clear it.
        /// </summary>
        public IAnnotationsService Annotations => annotations ?? (annotations = new AnnotationsService(this));

        protected TorritixPreferences preferences;

        protected TorritixConfiguration	Config;

        /// <summary>
        /// The current log code.
        /// </summary>
        string currentLogerCode;

        /// <summary>
        /// The loger instance
        /// </summary>
        ILoger loger;

        /// <summary>
        /// Gets the loger.
        /// </summary>
        /// <value>The loger.</value>
        public ILoger Loger {

            get {
                // The logger is rebuilt only when the configured code differs from the last one
                // used; otherwise the cached loger is returned. If the code is null on first
                // access, it matches the initial null and loger stays null.
                var logerSetting = Configuration.GetConfig().Logging.LogerClass;

                if(currentLogerCode != logerSetting.Code) {

                    List<MethodParameterSetting> parameters = new List<MethodParameterSetting>();

                    currentLogerCode = logerSetting.Code;

                    // Only "jsonfile" gets a parameter; every other code is created with an empty
                    // array.
                    if(currentLogerCode == "jsonfile") {

                        MethodParameterSetting parameter = new MethodParameterSetting {
                            DefaultValue = "logging.log",
                            Name = "fileName",
                            Type = typeof(string).ToString(),
                            Value = "logging.log"
                        };

                        // When the configuration supplies parameters, the first one replaces the
                        // default "logging.log", and that configured object itself is modified
                        // below.
                        if(logerSetting.Parameters.Count > 0) {
                            parameter = logerSetting.Parameters[0];
                        }

                        // Path.Combine returns the second part unchanged when it is rooted, so an
                        // absolute file name stays as configured, while "logging.log" becomes
                        // "<storage root>/logging.log".
                        parameter.Value = Path.Combine(Storage.StorageRootPath, parameter.Value);

                        parameters.Add(parameter);

                    }

                    // Goes through the shared LogerFactory, which reads ServiceFactory.Instance
                    // rather than this factory for "jsonfile" and "sentry".
                    loger = LogerFactory.Instance.CreateLoger(logerSetting.Code, parameters.ToArray());
                }

                return loger;
            }
        }

        /// <summary>
        /// The network state listener instance. When the data changed
        /// there is more than one way to handle this situation. Declaring and event handler
        /// on each single instance, or declaring one instance any everywhere else the class
        /// should react. Sometimes it is more usefull to take advantage of the second option.
        /// </summary>
        protected INetworkStateListener networkStateListener;

        public INetworkStateListener NetworkStateListener {

            get {

                if(networkStateListener == null) {

                    // The initial state comes from Device.IsOnline only when the listener is first
                    // created.
                    ReachabilityState state = ReachabilityState.Offline;

                    if(Device.IsOnline) {
                        state = ReachabilityState.Online;
                    }
                    
                    // After creation this getter no longer reads Device, so the listener keeps its
                    // own state.
                    networkStateListener = new NetworkStateListener(state);

                }

                return networkStateListener;
            }
        }

        /// <summary>
        /// The service factory instance.
        /// </summary>
        protected static IServiceFactory instance;

        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static IServiceFactory Instance {

            get {

                // Created on first access. SetInstance can replace it, and every later Instance
                // read returns the replacement.
                if(instance == null) {
                    instance = new ServiceFactory();
                }

                return instance;
            }


        }

        /// <summary>
        /// Replaces the shared factory used by Instance, by LogerFactory and by the Articles and
        /// Issues builders.
        /// </summary>
        public static void SetInstance(IServiceFactory factoryInstance)
        {
            instance = factoryInstance;
        }

        /// <summary>
        /// Returns target unchanged when it is already of the concrete type for the current mode.
        /// Otherwise it calls that mode's builder with the old instance, so the builder can reuse
        /// the local half, and stores the result in the caller's field through ref. For example, a
        /// cached UsersServiceComposite is replaced while offline by its slave, and on return
        /// online that UsersServiceLocal is wrapped again.
        /// </summary>
        T ConstructByNetworkState<T, Online, Offline>(Func<T, T> onlineMode, Func<T, T> offlineMode, ref T target) where T : IService
        {
            // Online mode requires the device to be online and the OfflineMode setting to be off,
            // except that IUsersService ignores OfflineMode. For example, with OfflineMode on and
            // the device online, Users gets its composite while Issues gets its local service.
            if(!(ApplicationSettings.OfflineMode && !typeof(T).Equals(typeof(IUsersService))) && Device.IsOnline) {

                if(!(target is Online)) {

                    try{
                        // The field is assigned only after the builder returns, so a throwing
                        // builder leaves the old instance in place.
                        target = onlineMode(target);
                    } catch (Exception e) {
                        throw e;
                    }

                }

                return target;
            }
            else {

                if(!(target is Offline)) {
                    try {
                        target = offlineMode(target);
                    } catch(Exception e) {
                        throw e;
                    }

                }

                return target;

            }
        }

    }

    /// <summary>
    /// Loger factory. 
    /// </summary>
    public class LogerFactory : ILogerFactory
    {
        /// <summary>
        /// Created on the first read of Instance and shared after that.
        /// </summary>
        static ILogerFactory instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static ILogerFactory Instance {

            get {

                if(instance == null) {
                    instance = new LogerFactory();
                }


                return instance;
            }
        }

        /// <summary>
        /// Creates the loger.
        /// </summary>
        /// <returns>The loger.</returns>
        /// <param name="logerCode">Loger code. There is remote and json loger.</param>
        /// <param name="parameters">Parameters. for json file loger you can specify the file name, for remote you can 
        /// specify the code of method for remote logging. </param>
        public ILoger CreateLoger(string logerCode, params MethodParameterSetting[] parameters)
        {

            string filename;

            // Each call builds a new logger; nothing is cached here, and ServiceFactory.Loger does
            // the caching.
            switch(logerCode) {
            case "console":

                return new AndroidConsoleLoger();
            case "jsonfile":

                 // "jsonfile" requires at least one parameter, whose Value is the file name.
                 filename = parameters[0].Value;

                // A bare file name with no directory part is placed under the storage root; a name
                // that already carries a directory is used as given.
                if(String.IsNullOrEmpty(Path.GetDirectoryName(filename))) {
                    filename = Path.Combine(ServiceFactory.Instance.Storage.StorageRootPath, parameters[0].Value);
                }

                return new JsonFileLoger(filename, null);

            case "remote":
                return new RemoteServiceLoger();

            // "json2remote" and any code not listed throw NotImplementedException.
            case "json2remote":
                throw new NotImplementedException();
            case "sentry":
                // The Sentry DSN is read from the shared factory's configuration, not from the
                // parameters.
                TorritixConfiguration conf = ServiceFactory.Instance.Configuration.GetConfig();
                return new SentryLoger(ServiceFactory.Instance, TorritixApp.Context, conf.SentryDSN);
            case "mobile-center":
                return new MobileCenterLoggerAndroid(ServiceFactory.Instance);
            default:
                throw new NotImplementedException();
            }
        }
    }
}
