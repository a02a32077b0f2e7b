/*
 * Caches database names per server, one DatabaseCollector per server, with server names matched
 * ignoring case. AddDatabases either creates an entry or merges into the existing one, optionally
 * clearing it first. GetDatabases returns the stored names, or null when the server is unknown.
 */
using System.Collections.Generic;

namespace SelsaRen.Complete.Types
{
    internal class ServerCollector
    {
        readonly List<DatabaseCollector> m_servers;

        internal ServerCollector()
        {
            m_servers = new List<DatabaseCollector>();
        }

        internal IEnumerable<DatabaseCollector> ServerList
        {
            get
            {
                return m_servers;
            }
        }



        internal IEnumerable<string> GetDatabases(string serverName)
        {
            string[] localAliases = new[] {"local", "(local)", "."};
            // The three local aliases are tested with exact case. On a match, each alias is tried
            // in the order local, (local), . and the first cached entry is returned, so databases
            // saved under any alias are found from any of the others.
            if (serverName == "local" || serverName == "(local)" || serverName == ".")
            {
                foreach (string alias in localAliases)
                {
                    string lc = alias;
                    DatabaseCollector result = m_servers.Find(x => (string.Compare(x.ServerName, lc, System.StringComparison.OrdinalIgnoreCase) == 0));
                    if (result != null)
                    {
                        return result.Databases;
                    }
                }
                // Null, not an empty sequence, signals that nothing is cached for the server.
                return null;
            }
            else
            {
                foreach (DatabaseCollector server in m_servers)
                {
                    if (string.Compare(server.ServerName, serverName, System.StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return server.Databases;
                    }
                }
            }

            return null;
        }

        internal void Clear()
        {
            m_servers.Clear();
        }

        internal void AddDatabases(string server, IEnumerable<string> databases, bool refresh)
        {
            DatabaseCollector collectedServer = FindServer(server);
            if (collectedServer == null)
            {
                // A new server takes the given names as is, without removing duplicates.
                collectedServer = new DatabaseCollector(server, databases);
                m_servers.Add(collectedServer);
            }
            else
            {
                if (refresh)
                {
                    // With refresh, the old names are dropped first, so the entry holds only the
                    // new list; without it, the new names are merged in.
                    collectedServer.Clear();
                }
                collectedServer.AddDatabases(databases);
            }
        }


        private DatabaseCollector FindServer(string server)
        {
            foreach (DatabaseCollector dl in m_servers)
            {
                if (string.Compare(dl.ServerName, server, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return dl;
                }
            }
            return null;
        }

    }
}
