/*
 * Extension methods on SQLiteFluent that wrap sqlite-net operations, each passing a lambda that
 * receives the connection to db.OpenConnection. Queries with parameters are built with
 * string.Format, not bound parameters, so placeholders are {0}-style and the values are inserted
 * as text. String values must therefore carry their own SQL quotes. Literal braces must be doubled
 * when parameters are given, but a call with no parameters passes the query through unformatted.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using ValvoLin.Utilities.SQLite;
using SQLite;

namespace Torritix.MineLia.Mobile.Services
{
    public static class FluentExtensions
    {
        #region Query Methods
        /// <summary>
        /// Example: Query&lt;Item&gt;("select * from Item where Id = {0}", 5) runs "select * from
        /// Item where Id = 5".
        /// </summary>
        public static List<T> Query<T>(this SQLiteFluent db, string query, params object[] parameters) where T : new()
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                if (parameters.Length == 0)
                {
                    return conn.Query<T>(query);

                }
                else
                {
                    string realQuery = string.Format(query, parameters);
                    return conn.Query<T>(realQuery);
                }
            });

        }

        /// <summary>
        /// Loads the full result list, then returns default(T) when it is empty.
        /// </summary>
        public static T QueryFirstOrDefault<T>(this SQLiteFluent db, string query, params object[] parameters) where T : new()
        {
            return db.Query<T>(query, parameters).FirstOrDefault();
        }

        /// <summary>
        /// Throws InvalidOperationException when the query returns no rows.
        /// </summary>
        public static T QueryFirst<T>(this SQLiteFluent db, string query, params object[] parameters) where T : new()
        {
            return db.Query<T>(query, parameters).First();
        }
        #endregion

        #region Non Query
        /// <summary>
        /// Passing an empty query makes the overload below run a plain "select count(*)" on T's
        /// mapped table.
        /// </summary>
        public static int Count<T>(this SQLiteFluent db) where T : new()
        {
            return db.Count<T>(string.Empty);
        }

        /// <summary>
        /// The table name comes from sqlite-net's mapping of T, and the query is appended after it.
        /// Example: Count&lt;Item&gt;("where Flag = {0}", 1) runs "select count(*) from Item where
        /// Flag = 1". The fragment should therefore start with a clause such as "where".
        /// </summary>
        public static int Count<T>(this SQLiteFluent db, string query, params object[] parameters) where T : new()
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                string table = conn.Table<T>().Table.TableName;
                string realQuery = string.Format("select count(*) from {0} ", table);
                if (!string.IsNullOrEmpty(query))
                {
                    if (parameters.Length == 0)
                    {
                        realQuery += query;
                    }
                    else
                    {
                        realQuery += string.Format(query, parameters);
                    }
                }

                return conn.ExecuteScalar<int>(realQuery);
            });
        }

        public static T Scalar<T>(this SQLiteFluent db, string query, params object[] parameters) where T : new()
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                if (parameters.Length == 0)
                {
                    return conn.ExecuteScalar<T>(query);
                }
                else
                {
                    return conn.ExecuteScalar<T>(string.Format(query, parameters));
                }
            });
        }

        /// <summary>
        /// Returns the number of rows affected, as reported by Execute.
        /// </summary>
        public static int NoQuery(this SQLiteFluent db, string query, params object[] parameters)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                if (parameters.Length == 0)
                {
                    return conn.Execute(query);
                }
                else
                {
                    return conn.Execute(string.Format(query, parameters));
                }
            });
        }

        /// <summary>
        /// sqlite-net deletes by the primary key of item's mapped type.
        /// </summary>
        public static int Delete(this SQLiteFluent db, object item)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.Delete(item);
            });
        }

        public static int DeleteAll<T>(this SQLiteFluent db)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.DeleteAll<T>();
            });
        }

        public static int InsertOrReplace(this SQLiteFluent db, object item)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.InsertOrReplace(item);
            });
        }

        public static int Insert(this SQLiteFluent db, object item)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.Insert(item);
            });
        }

        public static int InsertAll(this SQLiteFluent db, IEnumerable objects)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.InsertAll(objects);
            });
        }

        public static int Update(this SQLiteFluent db, object item)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.Update(item);
            });
        }

        public static int UpdateAll(this SQLiteFluent db, IEnumerable objects)
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.UpdateAll(objects);
            });
        }

        /// <summary>
        /// sqlite-net's Get throws when no row has this key, unlike the parameterless overload
        /// below.
        /// </summary>
        public static T Get<T>(this SQLiteFluent db, object pk) where T : new()
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                return conn.Get<T>(pk);
            });
        }

        /// <summary>
        /// Returns the first row SQLite yields, in no guaranteed order, or default(T) when the
        /// table is empty.
        /// </summary>
        public static T Get<T>(this SQLiteFluent db) where T : new()
        {
            return db.OpenConnection((SQLiteConnection conn) =>
            {
                var table = conn.Table<T>().Table.TableName;
                return conn.Query<T>(string.Format("select * from {0} LIMIT 1", table)).FirstOrDefault();
            });
        }

        /// <summary>
        /// sqlite-net's CreateTable creates the table, or adds missing columns to an existing one.
        /// </summary>
        public static void CreateTable<A>(this SQLiteFluent db)
        {
            db.OpenConnection((SQLiteConnection conn) =>
            {
                conn.CreateTable<A>();
            });
        }
        /// <summary>
        /// These overloads create each table in order, all inside a single OpenConnection call.
        /// </summary>
        public static void CreateTable<A, B>(this SQLiteFluent db)
        {
            db.OpenConnection((SQLiteConnection conn) =>
            {
                conn.CreateTable<A>();
                conn.CreateTable<B>();
            });
        }
        public static void CreateTable<A, B, C>(this SQLiteFluent db)
        {
            db.OpenConnection((SQLiteConnection conn) =>
            {
                conn.CreateTable<A>();
                conn.CreateTable<B>();
                conn.CreateTable<C>();
            });
        }
        public static void CreateTable<A, B, C, D>(this SQLiteFluent db)
        {
            db.OpenConnection((SQLiteConnection conn) =>
            {
                conn.CreateTable<A>();
                conn.CreateTable<B>();
                conn.CreateTable<C>();
                conn.CreateTable<D>();
            });
        }
        public static void CreateTable<A, B, C, D, E>(this SQLiteFluent db)
        {
            db.OpenConnection((SQLiteConnection conn) =>
            {
                conn.CreateTable<A>();
                conn.CreateTable<B>();
                conn.CreateTable<C>();
                conn.CreateTable<D>();
                conn.CreateTable<E>();
            });
        }
        public static void CreateTable<A, B, C, D, E, F>(this SQLiteFluent db)
        {
            db.OpenConnection((SQLiteConnection conn) =>
            {
                conn.CreateTable<A>();
                conn.CreateTable<B>();
                conn.CreateTable<C>();
                conn.CreateTable<D>();
                conn.CreateTable<E>();
                conn.CreateTable<F>();
            });
        }
        #endregion
    }
}
