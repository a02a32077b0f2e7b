/*
 * Records the database names collected for one server, in insertion order. The constructor copies
 * the given sequence as is, while AddDatabases appends only names not already present, compared by
 * exact case-sensitive equality.
 */
using System.Collections.Generic;

namespace SelsaRen.Complete.Types
{
    internal class DatabaseCollector
    {
        readonly string m_serverName;
        readonly List<string> m_databases;

        internal DatabaseCollector(string serverName, IEnumerable<string> databases)
        {
            m_serverName = serverName;
            m_databases = new List<string>(databases);
        }

        internal string ServerName
        {
            get
            {
                return m_serverName;
            }
        }

        internal IEnumerable<string> Databases
        {
            get
            {
                return m_databases;
            }
        }


        internal void AddDatabases(IEnumerable<string> databases)
        {
            foreach (string database in databases)
            {
                if (!m_databases.Contains(database))
                {
                    m_databases.Add(database);
                }
            }
        }

        /// <summary>
        /// Empties the names but keeps the server name, so the same collector can be refilled.
        /// </summary>
        internal void Clear()
        {
            m_databases.Clear();
        }
    }
}
