/*
 * Holds one lazily opened SQLite connection for a database path and runs caller code on it under
 * the connection's lock. The Transaction variants begin a transaction, commit when the callback
 * returns, and roll back and rethrow when it throws. The OpenConnection variants just run the
 * callback. Each call first sets a one-second busy timeout.
 */
using System;

using SQLite;
using System.Threading;

namespace ValvoLin.Utilities.SQLite
{
    public class SQLiteFluent
    {
        private string dbPath;

        public SQLiteFluent(string dbPath)
        {
            this.dbPath = dbPath;
        }

        SQLiteAsyncConnection _asyncConn;
        SQLiteConnectionWithLock _conn;

        /// <summary>
        /// Built on first use with read-write flags and no create flag, so the database file must
        /// already exist. The locked connection is then reused by every later call.
        /// </summary>
        SQLiteConnectionWithLock conn
        {
            get
            {
                if (_conn == null)
                {
                    if (_asyncConn == null)
                    {
                        _asyncConn = new SQLiteAsyncConnection(dbPath, SQLiteOpenFlags.ReadWrite, false);
                    }
                    _conn = _asyncConn.GetConnection();
                }
                return _conn;
            }
        }

        public T Transaction<T>(Func<SQLiteConnection, T> func)
        {
            // The lock is held for the whole callback, so calls from different threads on this
            // instance run one after another.
            using (conn.Lock())
            {
                // With this timeout, a database file locked elsewhere is retried for up to one
                // second before the call fails.
                conn.BusyTimeout = new TimeSpan(0, 0, 1);
                conn.BeginTransaction();
                try
                {
                    T result = func(conn);
                    conn.Commit();
                    return result;
                }
                catch
                {
                    conn.Rollback();
                    throw;
                }
            }
        }

        public void Transaction(Action<SQLiteConnection> action)
        {
            using (conn.Lock())
            {
                conn.BusyTimeout = new TimeSpan(0, 0, 1);
                conn.BeginTransaction();
                try
                {
                    action(conn);
                    conn.Commit();
                }
                catch
                {
                    conn.Rollback();
                    throw;
                }
            }
        }


        public T OpenConnection<T>(Func<SQLiteConnection, T> func)
        {
            using (conn.Lock())
            {
                conn.BusyTimeout = new TimeSpan(0, 0, 1);
                return func(conn);
            }
        }

        public void OpenConnection(Action<SQLiteConnection> action)
        {
            using (conn.Lock())
            {
                conn.BusyTimeout = new TimeSpan(0, 0, 1);
                action(conn);
            }
        }


    }
}
