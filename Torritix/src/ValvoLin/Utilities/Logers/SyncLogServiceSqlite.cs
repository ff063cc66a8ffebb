/*
 * Keeps one SQLite row per object name, recording how often and when a sync happened. The
 * constructor opens the database at dbPath and creates the DataSyncLog table if it is missing. The
 * methods look rows up by name and treat the InvalidOperationException from Get as "no row yet".
 * Dates are stored in UTC.
 */
using System;
using System.Linq;
using SQLite;
using Torritix.MineLia.Mobile.Services;

namespace ValvoLin.Utilities.Logers
{
	public class DataSyncLog
	{
		/// <summary>
		/// Primary key, so each name has at most one row; the prefix delete matches against it.
		/// </summary>
		[PrimaryKey]
		public string ObjectName { get; set; }

		public int Count { get; set; }

		public DateTime LastUpdate { get; set; }

		public DateTime FirstUpdate { get; set; }

        public long UpdateInterval { get; set; }
	}

	public class SyncLogServiceSqlite
	{
        private string dbPath;
        private SQLite.SQLiteFluent db;
        public SyncLogServiceSqlite(string dbPath)
        {
            this.dbPath = dbPath;
            db = new SQLite.SQLiteFluent(this.dbPath);
            db.CreateTable<DataSyncLog>();
        }

        public DataSyncLog SaveSyncDate(string key, DateTime datetime)
		{
			try
            {
                // Get throws InvalidOperationException when no row has this key, which sends the
                // first save into the catch.
                var syncLog = db.Get<DataSyncLog>(key);
                syncLog.LastUpdate = datetime.ToUniversalTime();
                syncLog.Count++;
                db.Update(syncLog);
                return syncLog;
            }
            catch (InvalidOperationException) {
                // On the first save Count is 1 and FirstUpdate equals LastUpdate. Later saves only
                // move LastUpdate and add one, so after three saves Count is 3.
                var syncLog = new DataSyncLog { ObjectName = key, FirstUpdate = datetime.ToUniversalTime(), Count = 1, LastUpdate = datetime.ToUniversalTime() };
                db.Insert(syncLog);
                return syncLog;
            };
		}

        public DataSyncLog GetSyncLog(string key)
        {
            try
            {
                return db.Get<DataSyncLog>(key);
            }
            catch (InvalidOperationException)
            {
                // A missing row yields a default that is not stored: Count 1 and both dates at
                // DateTime.MinValue, so any real sync date compares later.
                return new DataSyncLog
                {
                    ObjectName = key,
                    FirstUpdate = DateTime.MinValue.ToUniversalTime(),
                    Count = 1,
                    LastUpdate = DateTime.MinValue.ToUniversalTime(),
                };
            }
        }

        public bool DeleteSyncLog(string key)
        {
            try
            {
                var item = db.Get<DataSyncLog>(key);
                db.Delete(item);
                return true;
            }
            catch (InvalidOperationException) { }
            return false;
        }

        public bool DeleteSyncLogWithPrefix(string key)
        {
            // Deletes every row whose name starts with key, so "Orders" also removes "Orders/42".
            // A % or _ inside key acts as a LIKE wildcard. Returns true when at least one row was
            // deleted.
            return db.OpenConnection(conn => conn.Execute("delete from DataSyncLog where ObjectName like ?", key + "%")) > 0;
        }
    }
}
