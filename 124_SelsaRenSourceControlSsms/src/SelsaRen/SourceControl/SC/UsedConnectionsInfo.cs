// The source-control connection of every linked database in use, by server and database, used by the mapping's ScConnectionInfo, the cache thread and the command target.
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.SourceControl.SC.Cache;

namespace SelsaRen.SourceControl.SC
{
    public class UsedConnectionsInfo
    {
        readonly Dictionary<Tuple<string, string>, ScConnectionInfoEx> m_connections = new Dictionary<Tuple<string, string>, ScConnectionInfoEx>();

        static Tuple<string, string> Key(string server, string database)
        {
            return Tuple.Create((server ?? string.Empty).ToUpperInvariant(), (database ?? string.Empty).ToUpperInvariant());
        }

        /// <summary>
        /// The connection of a database; null when none is stored. Setting null removes it.
        /// </summary>
        public ScConnectionInfoEx this[string server, string database]
        {
            get
            {
                lock (m_connections)
                {
                    ScConnectionInfoEx info;
                    return m_connections.TryGetValue(Key(server, database), out info) ? info : null;
                }
            }
            set
            {
                lock (m_connections)
                {
                    if (value == null)
                        m_connections.Remove(Key(server, database));
                    else
                        m_connections[Key(server, database)] = value;
                }
            }
        }

        /// <summary>
        /// The databases in use with their connections (null when there are none).
        /// </summary>
        public NamedObjectExt[] GetNamedObjects()
        {
            lock (m_connections)
            {
                if (m_connections.Count == 0)
                    return null;
                return m_connections.Select(c => new NamedObjectExt(c.Key.Item1, c.Key.Item2, c.Value)).ToArray();
            }
        }
    }
}
