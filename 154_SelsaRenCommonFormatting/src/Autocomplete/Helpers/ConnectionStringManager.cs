/*
 * Keeps a list of connection strings, each tied to the database description it was added with, and
 * answers lookups by server and database name. Lookups compare names with ordinal case-insensitive
 * matching and scan the list in insertion order, so the earliest matching entry wins. Every read
 * and write of the list happens while holding a lock on the list itself. The methods whose names
 * end in WithoutLock must only be called by a method that already holds that lock.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    /// <summary>
    /// Connection string management
    /// </summary>
    class ConnectionStringManager
    {
        /// <summary>
        /// data item
        /// </summary>
        private class DataItem
        {
            /// <summary>
            /// public constructor
            /// </summary>
            internal DataItem(DbDescription dbDescription, string connectionString)
            {
                DbDescription = dbDescription;
                ConnectionString = connectionString;
            }

            /// <summary>
            /// connection string
            /// </summary>
            public string ConnectionString { get; }

            /// <summary>
            /// database description
            /// </summary>
            public DbDescription DbDescription { get; }
        }

        /// <summary>
        /// Serves as both the store and the lock object, so every method that touches it locks on
        /// it.
        /// </summary>
        private readonly List<DataItem> m_data = new List<DataItem>();

        /// <summary>
        /// adds connection string based on db description
        /// </summary>
        internal void AddConnectionString(DbDescription dbDescription, string connectionString)
        {
            // The check and the add share one lock so that two callers cannot both insert the same
            // server and database pair. A repeated pair is ignored, which keeps the first
            // connection string even if the new one differs.
            lock (m_data)
                if (GetDataItemWithoutLock(dbDescription.ServerName, dbDescription.Name) == null)
                {
                    var item = new DataItem(dbDescription, connectionString);
                    m_data.Add(item);
                }
        }

        /// <summary>
        /// clear
        /// </summary>
        internal void Clear()
        {
            lock (m_data)
                m_data.Clear();
        }

        /// <summary>
        /// get connection string based on server and database
        /// </summary>
        internal string GetConnectionString(string server, string database)
        {
            // An exact server-and-database match is tried first. Its string is still rebuilt with
            // InitialCatalog set to the requested name, so the result always names that database.
            var item = GetDataItem(server, database);
            if (item != null)
                return new SqlConnectionStringBuilder(item.ConnectionString) { InitialCatalog = database }.ToString();

            // The fallback reuses any entry for the same server. For example, if only srv/A is
            // stored, asking for srv/B returns A's connection string with InitialCatalog changed
            // to B. If nothing matches, null is returned.
            item = GetDataItem(server);
            if (item != null)
                return new SqlConnectionStringBuilder(item.ConnectionString) { InitialCatalog = database }.ToString();

            return null;
        }

        /// <summary>
        /// get connection string based on db description
        /// </summary>
        internal string GetConnectionString(DbDescription dbDescription)
        {
            return GetConnectionString(dbDescription.ServerName, dbDescription.Name);
        }

        /// <summary>
        /// get connection string for specified server and database
        /// </summary>
        internal string GetConnectionStringByConnectionParameters(string server, string database)
        {
            DataItem item = GetDataItemByConnectionParameters(server, database);
            return item?.ConnectionString;
        }

        private DataItem GetDataItem(string server, string database)
        {
            lock (m_data)
                return GetDataItemWithoutLock(server, database);
        }

        private DataItem GetDataItem(string server)
        {
            lock (m_data)
            {
                foreach (DataItem item in m_data)
                {
                    if (string.Equals(item.DbDescription.ServerName, server, StringComparison.OrdinalIgnoreCase))
                        return item;
                    // This also lets a stored short name match its Azure SQL host form. For
                    // example, a stored server name srv matches a request for
                    // srv.database.windows.net, but not the other way round.
                    if (string.Equals(item.DbDescription.ServerName + ".database.windows.net", server, StringComparison.OrdinalIgnoreCase))
                        return item;
                }
            }
            return null;
        }

        private DataItem GetDataItemByConnectionParameters(string server, string database)
        {
            lock (m_data)
                return GetDataItemByConnectionParametersWithoutLock(server, database);
        }

        /// <summary>
        /// Matches on the DataSource and InitialCatalog parsed out of each stored connection
        /// string, not on the stored DbDescription. The caller must hold the lock.
        /// </summary>
        private DataItem GetDataItemByConnectionParametersWithoutLock(string server, string database)
        {
            foreach (DataItem item in m_data)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(item.ConnectionString);
                if (string.Equals(builder.DataSource, server, StringComparison.OrdinalIgnoreCase) && string.Equals(builder.InitialCatalog, database, StringComparison.OrdinalIgnoreCase))
                    return item;
            }

            return null;
        }

        /// <summary>
        /// The caller must hold the lock on m_data.
        /// </summary>
        private DataItem GetDataItemWithoutLock(string server, string database)
        {
            foreach (DataItem item in m_data)
            {
                if (string.Equals(item.DbDescription.ServerName, server, StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(item.DbDescription.Name, database, StringComparison.OrdinalIgnoreCase))
                    return item;
            }

            return null;
        }
    }
}
