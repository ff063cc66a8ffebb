/*
 * Compares the app's configured client version with the last schema version recorded in the
 * DbVersion table and runs a migration when one is required. It also asks the server whether a
 * given client version is supported. Each migration appends a DbVersion row stamped in UTC; the
 * newest row by DateInstalled is taken as the database version, and a rollback removes that row.
 */
using Torritix.MineLia.Mobile.Domain;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ValvoLin.Utilities.SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public class VersionCheckService : IVersionCheckService, INotifyPropertyChanged
    {
        private IServiceFactory factory;
        private SQLiteFluent db;

        public VersionCheckService(IServiceFactory factory)
        {
            this.factory = factory;
            db = new SQLiteFluent(factory.DatabasePath);
            db.CreateTable<MigrationRunner, DbVersion>();
        }

        public string CurrentVersionString
        {
            get
            {
                return factory.Configuration.GetConfig().ClientVersion;
            }
        }

        public string DbVersionString
        {
            get 
            {
                // The newest DbVersion row is the current database version; an empty table yields
                // "00.00.00".
                var dbVersion = db.Query<DbVersion>("select * from DbVersion order by DateInstalled desc limit 1").FirstOrDefault();
                if (dbVersion == null)
                {
                    return "00.00.00";
                }
                else
                {
                    return dbVersion.VersionNumber;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Null until CheckIsSupported first runs; PropertyChanged fires only when the value
        /// actually changes.
        /// </summary>
        private bool? isSupported;
        public bool? IsSupported 
        {
            get
            {
                return isSupported;
            }
            private set
            {
                if (isSupported != value)
                {
                    isSupported = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsSupported"));
                    }
                }
            }
        }

        public bool CheckIsSupported(string version)
        {
            // Sends GET supported/{version} to factory.ServiceUrl and stores the boolean answer in
            // IsSupported before returning it.
            var request = new RestRequest(Method.GET);
            request.Resource = string.Format("supported/{0}", version);
            IsSupported = Utils.MineLiaReponse<bool>.ExecuteRest(request, factory.ServiceUrl, null, null, true);
            return IsSupported.Value;
        }

        public Task<bool> CheckIsSupportedAsync(string version)
        {
            return Task.Factory.StartNew(() => CheckIsSupported(version));
        }

        public bool MigrationIsRequired
        {
            get 
            {
                try
                {
                    // Both strings go through ToVersionNumber and the same division by 100 before
                    // the comparison; a version that can't be parsed is logged and treated as
                    // needing migration.
                    var productVersion = CurrentVersionString.ToVersionNumber() / 100;
                    var dbVersion = DbVersionString.ToVersionNumber() / 100;                    
                    return productVersion > dbVersion;
                }
                catch (Exception ex)
                {
                    factory.Loger.LogException("INVALID_VERSION_NUMBER", ex, true, null);
                    return true;
                }   
            }
        }

        public MigrationStatus MigrateToCurrentVersion()
        {
            // Order of steps: run the migration, save the runner, record the current version as a
            // new DbVersion row, then send the runner's log.
            var runner = new MigrationRunner(factory, DbVersionString, CurrentVersionString);
            runner.RunMigration();
            runner.Save();
            db.CreateTable<DbVersion>();
            db.Insert(new DbVersion 
            {
                DateInstalled = DateTime.UtcNow,
                VersionNumber = CurrentVersionString
            });
            runner.SendLog();
            return runner.Result;
        }

        public void RollbackLastVersion()
        {
            // Deletes only the newest DbVersion row, so DbVersionString falls back to the previous
            // one, or to "00.00.00" when none remain.
            var dbVersion = db.Query<DbVersion>("select * from DbVersion order by DateInstalled desc limit 1").FirstOrDefault();
            db.Delete(dbVersion);
        }
    }
}
