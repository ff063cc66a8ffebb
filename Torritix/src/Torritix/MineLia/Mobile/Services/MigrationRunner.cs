using Torritix.MineLia.Mobile.Domain;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ValvoLin.Utilities.Shared;
using Constants = Torritix.MineLia.Mobile.Domain.Constants;

namespace Torritix.MineLia.Mobile.Services
{
    /// <summary>
    /// Runs version-keyed database migrations for every version newer than the previous app
    /// version, stopping at the first failure.
    /// </summary>
    public class MigrationRunner
    {
        protected Dictionary<string, Func<MigrationStatus>> versions;
        public MigrationRunner(IServiceFactory factory, string previousVersionString, string currentVersionString)
        {
            this.factory = factory;
            this.PreviousVersionString = previousVersionString;
            this.CurrentVersionString = currentVersionString;
            // Keys are parsed with ToVersionNumber and run in the dictionary's enumeration order;
            // add new steps at the end in ascending version order.
            versions = new Dictionary<string, Func<MigrationStatus>>()
            { 
                { "00.28.00", MigrateToVersion28}, 
                { "00.30.00", MigrateToVersion30 },
                { "00.33.00", MigrateToVersion33},
                { "00.38.00", MigrateToVersion38}

            };
        }
        public string CurrentVersionString { get; set; }
        public string PreviousVersionString { get; set; }
        public IServiceFactory factory;

        public MigrationStatus Result { get; set; }
        public DateTime DateStarted;
        public DateTime DateFinished;
        public string MigrationLog { get; set; }
        public string VersionNumber { get; set; }

        [Ignore]
        public ReadOnlyCollection<string> MigrationMessages
        {
            get
            {
                // MigrationLog starts null and AddMessage prefixes a "|", so the first element is
                // always empty.
                return MigrationLog.Split(new char[] { '|' }).ToList().AsReadOnly();
            }
        }

        protected void AddMessage(string message)
        {
            MigrationLog = MigrationLog + "|" + message;
        }
        public void RunMigration()
        {
            AddMessage(string.Format("PreviousVersion:{0}, CurrentVersion:{1}", PreviousVersionString, CurrentVersionString));

            foreach (var version in versions)
            {
                // A step runs only when the previous version is strictly older, e.g. upgrading
                // from "00.30.00" runs 00.33.00 and 00.38.00 but not 00.30.00.
                if (PreviousVersionString.ToVersionNumber() < version.Key.ToVersionNumber())
                {
                    AddMessage(string.Format("Migration for v.{0}", version.Key));
                    try
                    {
                        var result = version.Value();
                        if (result != MigrationStatus.Success)
                        {
                            // Result is set only on failure; after a full successful run it keeps
                            // whatever value it had.
                            Result = result;
                            return;
                        }
                    }
                    catch (Exception e)
                    {
                        // The failing step and starting version are logged, then the run stops;
                        // later steps are not attempted.
                        this.factory.Loger.LogException("MIGRATION", e, sendNow: true, extraInfo: new Dictionary<string, string>() { { "OnMigration", version.Key }, { "FromPreviousVersion", PreviousVersionString } });
                        Result = MigrationStatus.Fail;
                        return;
                    }
                }
            }
        }

        public void Save()
        {
            using (var connection = new SQLiteConnection(factory.DatabasePath))
            {
                // Stores this runner itself as a row, so its public properties form the table
                // columns; MigrationMessages is excluded with Ignore.
                connection.Insert(this);
            }
        }

        public void SendLog()
        {
            factory.Loger.LogMessage("MIGRATION_LOG_" + CurrentVersionString, MigrationLog);
        }
        #region Migrations
        #region Version 28
        MigrationStatus MigrateToVersion28()
        {
            using (var connection = new SQLiteConnection(factory.DatabasePath))
            {
                /* Intentionally do not use connection.DropTable() because that one uses the Table name
                and the ACTUAL table name in the database is different. SQLite change the names if it's one of the
                reserved names. connection.Execute() is the superlow level command that just runs an SQL instruction*/

                connection.Execute("DROP TABLE IF EXISTS Issue");
                connection.Execute("DROP TABLE IF EXISTS IssueSettings");
                connection.Execute("DROP TABLE IF EXISTS IssueStats");
                connection.Execute("DROP TABLE IF EXISTS Publication");
                connection.Execute("DROP TABLE IF EXISTS PaymentModel");
                connection.Execute("DROP TABLE IF EXISTS PaymentModelSettings");
                connection.Execute("DROP TABLE IF EXISTS Product");
                connection.Execute("DROP TABLE IF EXISTS DataSyncLog");
                connection.Execute("DROP TABLE IF EXISTS RestoredProductPurchase");
            }

            return MigrationStatus.Success;
        }
        #endregion

        #region Version 30
        MigrationStatus MigrateToVersion30()
        {
            using (var connection = new SQLiteConnection(factory.DatabasePath))
            {
                /* Intentionally do not use connection.DropTable() because that one uses the Table name
                and the ACTUAL table name in the database is different. SQLite change the names if it's one of the
                reserved names. connection.Execute() is the superlow level command that just runs an SQL instruction*/
                connection.Execute("DROP TABLE IF EXISTS TableOfContentsItem");
            }

            return MigrationStatus.Success;
        }
        #endregion


        #region Version 33
        /// <summary>
        /// Drops every table listed in Constants.TableNames except DbVersion, keeping the stored
        /// version record. A failed drop is written to the console and the loop continues, so this
        /// step always reports success.
        /// </summary>
        MigrationStatus MigrateToVersion33()
        {
            using (var connection = new SQLiteConnection(factory.DatabasePath))
            {
                var excludedTables = new string[] { "DbVersion"};
                foreach (var tableName in Constants.TableNames)
                {
                    if (excludedTables.Contains(tableName))
                        continue;
                    try
                    {
                        connection.Execute("DROP TABLE IF EXISTS {0}".FormatWith(tableName));
                    }catch(Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    
                }
                
            }

            return MigrationStatus.Success;
        }
        #endregion

        #region Version 38
        MigrationStatus MigrateToVersion38()
        {
            using (var connection = new SQLiteConnection(factory.DatabasePath))
            {
                /* Intentionally do not use connection.DropTable() because that one uses the Table name
                and the ACTUAL table name in the database is different. SQLite change the names if it's one of the
                reserved names. connection.Execute() is the superlow level command that just runs an SQL instruction*/

                connection.Execute("DROP TABLE IF EXISTS Issue");
                connection.Execute("DROP TABLE IF EXISTS IssueSettings");
                connection.Execute("DROP TABLE IF EXISTS IssueStats");
                connection.Execute("DROP TABLE IF EXISTS Publication");
                connection.Execute("DROP TABLE IF EXISTS PaymentModel");
                connection.Execute("DROP TABLE IF EXISTS PaymentModelSettings");
            }

            return MigrationStatus.Success;
        }
        #endregion
        #endregion

    }
}
