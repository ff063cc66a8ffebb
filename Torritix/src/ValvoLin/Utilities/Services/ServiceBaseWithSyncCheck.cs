/*
 * Tracks refresh runs per sync token. Sync marks the token active, runs the body, then saves the
 * current UTC time as the token's last update and clears the mark; the last two steps happen even
 * when the body throws. SyncTask does the same on a background task. IsRefreshNeeded combines the
 * active set with the stored time to decide whether a run is due. The log store is static, so the
 * first dbPath given to any instance is used by all of them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using ValvoLin.Utilities.Logers;
using System.Threading.Tasks;

namespace ValvoLin.Utilities.Services
{
    public class ServiceBaseWithSyncCheck : ServiceBase
    {
        private Dictionary<string, DataSyncLog> logCache = new Dictionary<string, DataSyncLog>();
        private static SyncLogServiceSqlite sync;
        /// <summary>
        /// Tokens currently being synced. Only the keys matter; the stored value is always true.
        /// </summary>
        private ConcurrentDictionary<string, bool> activeSyncTokens = new ConcurrentDictionary<string, bool>();

        public Task<T> SyncTask<T>(string syncToken, Func<T> taskBody)
        {
            return Task.Factory.StartNew<T>(()=> this.Sync(syncToken,taskBody));
        }

        public T Sync<T>(string syncToken, Func<T> taskBody)
        {
            Activate(syncToken);

            T result = default(T);
            try
            {
                 result = taskBody();
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                SaveDeactivate(syncToken);
            }

            return result;
        }

        public ServiceBaseWithSyncCheck(string dbPath)
        {
			if (sync == null) {
				sync = new SyncLogServiceSqlite (dbPath);
			}
        }

		public ServiceBaseWithSyncCheck()
		{
		}

		public void SetSyncDb(string dbPath){
			if (sync == null) {
				sync = new SyncLogServiceSqlite (dbPath);
			}
		}

		public void Activate(string token)
        {
            // Activating a token that is already active leaves it active. There is no counting, so
            // one Deactivate ends it.
            activeSyncTokens.AddOrUpdate(token, true, (s, b) => { return true; });
        }

        public void Deactivate(string token)
        {
            bool value;
            activeSyncTokens.TryRemove(token, out value);
        }
        public void DeleteSyncLogWithPrefix(string tokenPrefix)
        {
            sync.DeleteSyncLogWithPrefix(tokenPrefix);
        }
        public void SaveDeactivate(string token)
        {
            SaveSyncLog(token);
            Deactivate(token);
        }

        public bool IsActive(string token)
        {
            return activeSyncTokens.ContainsKey(token);
        }

        public bool IsRefreshNeeded(string syncToken, double updateInterval)
        {
            // An active token never needs a refresh, and -1 means never refresh. Both checks run
            // before validation, so an active token with a bad interval returns false instead of
            // throwing.
            if (IsActive(syncToken) || updateInterval == -1) return false;

            if (updateInterval < 0)
            {
                throw new InvalidParameterValueException("Update interval should be -1 or greater than or equal than 0");
            }

            // For example, with the last update at 10:00 UTC and now 10:20, an interval of 15
            // gives 20 >= 15, so the result is true.
            return DateTime.UtcNow.Subtract(LastRefreshTime(syncToken)).TotalMinutes >= updateInterval;
        }

        public DateTime LastRefreshTime(string syncToken)
        {
            return sync.GetSyncLog(syncToken).LastUpdate;
        }

        protected DataSyncLog GetSyncLog(string syncToken)
        {
            DataSyncLog log = null;
            lock (logCache)
            {
                if (!logCache.ContainsKey(syncToken))
                {
                    log = sync.GetSyncLog(syncToken);
                    logCache.Add(syncToken,log);
                }
                else
                {
                    log = logCache[syncToken];
                }
            }
            return log;
        }

        protected void SaveSyncLog(string syncToken,DateTime updateDate)
        {
            DataSyncLog log = sync.SaveSyncDate(syncToken, updateDate.ToUniversalTime());
            lock (logCache) logCache[syncToken] = log;
        }

		protected void SaveSyncLog(string syncToken)
		{
			DataSyncLog log = sync.SaveSyncDate(syncToken, DateTime.Now.ToUniversalTime());
			lock (logCache) logCache[syncToken] = log;
		}
    }
}
