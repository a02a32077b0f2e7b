using System;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A session kept in the list of recent connections, stored under ConnectionName; without a
    /// name of its own it is stored under its server name.
    /// </summary>
    [Obsolete]
    public class PersistentSqlConnection : CurrentSession, IPersistentConnection
    {
        private string m_connectionName;

        public PersistentSqlConnection(IDatabaseInfo dbInfo)
            : base(dbInfo)
        {
            m_connectionName = (dbInfo as IPersistentConnection)?.ConnectionName;
        }

        public PersistentSqlConnection(string serverName, string dbName, bool trusted, string userName, string password)
            : base(serverName, dbName, trusted, userName, password)
        {
        }

        public string ConnectionName
        {
            get => m_connectionName ?? ServerName;
            set => m_connectionName = value;
        }
    }
}
