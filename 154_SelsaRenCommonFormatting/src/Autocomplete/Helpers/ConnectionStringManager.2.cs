/*
 * Caches connection strings per server and database so connections can be opened for databases it
 * was told about, or for other databases on a known server. AddConnectionString stores entries;
 * GetConnectionString looks for an exact server and database match, then any entry on the same
 * server, and returns a copy whose Initial Catalog is the requested database.
 * GetConnectionStringByConnectionParameters instead matches on the Data Source and Initial Catalog
 * parsed from the stored strings. The list is shared across threads and every access locks it; the
 * WithoutLock helpers expect the caller to already hold that lock.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
    internal class ConnectionStringManager
    {
        /// <summary>
        /// Read-only pairing of a database description with the connection string registered for
        /// it.
        /// </summary>
        private class DataItem
        {
            private readonly DbDescription m_dbDescription;
            private readonly string m_connectionString;

            internal DataItem(DbDescription dbDescription, string connectionString)
            {
                m_dbDescription = dbDescription;
                m_connectionString = connectionString;
            }

            public DbDescription DbDescription
            {
                get
                {
                    return m_dbDescription;
                }
            }

            public string ConnectionString
            {
                get
                {
                    return m_connectionString;
                }
            }
        }

        private readonly List<DataItem> m_data = new List<DataItem>();

        /// <summary>
        /// Returns null when no entry is on that server; the two lookups take the lock separately.
        /// </summary>
        internal string GetConnectionString(string server, string database)
        {
            DataItem di = GetDataItem(server, database);
            if (di != null)
            {
                // build copy with new database
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(di.ConnectionString);
                // Only the catalog is replaced; server, credentials and other options come from
                // the stored string, so one registration per server serves all its databases.
                builder.InitialCatalog = database;
                return builder.ToString();
            }

            di = GetDataItem(server);
            if (di != null)
            {
                // build copy with new database
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(di.ConnectionString);
                builder.InitialCatalog = database;
                return builder.ToString();
            }

            return null;
        }

        internal string GetConnectionString(DbDescription dbDescription)
        {
            return GetConnectionString(dbDescription.ServerName, dbDescription.Name);
        }

        internal void AddConnectionString(DbDescription dbDescription, string connectionString)
        {
            lock (m_data)
            {
                // The check and the add sit under one lock so two threads can't both add the same
                // pair; the first registration wins and later ones for the same server and
                // database, in any letter case, are ignored.
                if (GetDataItemWithoutLock(dbDescription.ServerName, dbDescription.Name) == null)
                {
                    m_data.Add(new DataItem(dbDescription, connectionString));
                }
            }
        }

        internal string GetConnectionStringByConnectionParameters(string server, string database)
        {
            DataItem di = GetDataItemByConnectionParameters(server, database);
            if (di != null)
            {
                // The stored string is returned unchanged, unlike GetConnectionString, which
                // rewrites the catalog.
                return di.ConnectionString;
            }
            return null;
        }

        internal void Clear()
        {
            lock (m_data)
            {
                m_data.Clear();
            }
        }

        private DataItem GetDataItemByConnectionParameters(string server, string database)
        {
            lock (m_data)
            {
                return GetDataItemByConnectionParametersWithoutLock(server, database);
            }
        }

        private DataItem GetDataItemByConnectionParametersWithoutLock(string server, string database)
        {
            foreach (var item in m_data)
            {
                // Each stored string is parsed on every call, so the cost grows with the number of
                // entries.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(item.ConnectionString);
                if (string.Equals(builder.DataSource, server, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(builder.InitialCatalog, database, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        private DataItem GetDataItem(string server, string database)
        {
            lock (m_data)
            {
                return GetDataItemWithoutLock(server, database);
            }
        }

        /// <summary>
        /// Caller must hold the lock on m_data; server and database are compared case-insensitively
        /// against the description, not against the connection string.
        /// </summary>
        private DataItem GetDataItemWithoutLock(string server, string database)
        {
            foreach (var item in m_data)
            {
                if (string.Equals(item.DbDescription.ServerName, server, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(item.DbDescription.Name, database, StringComparison.OrdinalIgnoreCase))
                {
                    return item;
                }
            }
            return null;
        }

        private DataItem GetDataItem(string server)
        {
            lock (m_data)
            {
                foreach (var item in m_data)
                {
                    if (string.Equals(item.DbDescription.ServerName, server, StringComparison.OrdinalIgnoreCase))
                    {
                        return item;
                    }
                    // Also matches when the requested server is a stored server name plus the
                    // Azure SQL host suffix, e.g. stored 'prod' matches
                    // 'prod.database.windows.net'; the first matching entry wins.
                    if (string.Equals(item.DbDescription.ServerName + ".database.windows.net", server, StringComparison.OrdinalIgnoreCase)) //Azure.
                    {
                        return item;
                    }
                }
            }
            return null;
        }
    }
}
