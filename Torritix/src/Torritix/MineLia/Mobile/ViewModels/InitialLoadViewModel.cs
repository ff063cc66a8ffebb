/*
 * Runs the startup sequence after BootStrap. It either migrates the local database to the current
 * version or checks normal startup, then loads the app's publications, starts a supported-version
 * check and logs the user in. Progress and failure reach the UI only through OnStatusChanged
 * events: a Stop event on success, or an ApplicationServicesError event on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services;

namespace Torritix.MineLia.Mobile.ViewModels
{
    public class InitialLoadViewModel : IViewModel
    {
        private const string TAG = "INITIAL_LOAD_ERROR";
        private IServiceFactory factory;
        private IStringProvider S;
        private TorritixConfiguration config;

        public IServiceFactory Factory
        {
            get { return factory; }
        }




        // Raised when the loading status has changed.
        public event EventHandler <LoadEventStatusChangeArgs> OnStatusChanged;

        public List<Publication> Titles
        {
            get;
            set;
        }

        public InitialLoadViewModel(IServiceFactory factory)
        {
                       
            this.factory = factory;
            this.config = factory.Configuration.GetConfig();
        }

        private void Initialize()
        {

            try
            {
                
                // The database version string is read before migrating so that, once initial data
                // succeeds, it can be saved as the version the app was updated from.
                if (factory.VersionCheck.MigrationIsRequired)
                {
                    string dbVersionString = factory.VersionCheck.DbVersionString;
                    NotifyStatusChanged(S.CURRENTLY_UPDATING_APP, LoadStatusChangeType.MigrationInfoMessage);

                    // update the database to current Version
                    factory.VersionCheck.MigrateToCurrentVersion();

                    // second part of the update - hardly dependent on  the server API
                    try
                    {
                        factory.Administration.EnsureInitialData();

                        // save the appinfo about younger instalation
                        factory.Preferences.SetJustUpdatedFromVersion(dbVersionString);
                    }
                    catch (Exception ex)
                    {
                        // If fetching initial data fails after the migration, the migration is
                        // rolled back and the error rethrown to the outer handler, which reports
                        // the connection error.
                        factory.VersionCheck.RollbackLastVersion();
                        throw ex;
                    }

                    NotifyStatusChanged(S.APP_SUCCESSFULLY_UPDATED, LoadStatusChangeType.MigrationInfoMessage);
                }
                else  factory.Administration.EnsureCorrectStartup();

                // Titles is filled only here, and IsMultiTitleApp and FirstTitle both dereference
                // it, so they must not be read before a successful load.
                Titles = factory.Publications.ForApp(this.config.ApplicationIdentifier,false,false);
                string version = factory.Configuration.GetConfig().ClientVersion;

                factory.VersionCheck.CheckIsSupportedAsync(version);

                LoginUser();

                NotifyStatusChanged("", LoadStatusChangeType.Stop);
            }
            catch (Exception ex)
            {
                // Any failure in the sequence, including a rethrown migration failure, is logged
                // and reported instead of propagating; no Stop event is sent in this case.
                factory.Loger.LogExceptionAsync(TAG, ex);
                NotifyStatusChanged(S.APP_SERVICES_CONNECTION_ERROR, LoadStatusChangeType.ApplicationServicesError);
                
            }


        }
       

        // Bootstraps for the initial load
        public void BootStrap()
        {
            // The factory is bootstrapped before its Strings are read, and the strings are needed
            // before Initialize uses them in status messages.
            factory.Bootstrap();
            S = factory.Strings;
            this.Initialize();
        }

        private void LoginUser()
        {

            // Remote login is attempted only when automatic login returns false.
            if (!Factory.Users.TryAutoLogin())
            {
                Factory.Users.EnsureRemoteLoginAsync();
            }
        }

        private void NotifyStatusChanged(string message,LoadStatusChangeType type)
        {
            if (OnStatusChanged != null)
            {
                OnStatusChanged(this, new LoadEventStatusChangeArgs(message, type));
            }
        }

        public bool IsMultiTitleApp
        {
            get
            {
                return Titles.Count > 1;
            }
        }

        public Publication FirstTitle
        {
            get 
            { 
                return Titles.FirstOrDefault();
            }
        }
    }
}
