// For the search screens: the databases of the session's server, through 154's SqlHelper, and the server's version through 052's Database (negative for Azure SQL).
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using Database = SelsaRen.Common.Db.Database;
using CurrentSession = SelsaRen.Common.Db.CurrentSession;

namespace SelsaRen.Search
{
    public class ScriptingWrapper
    {
        private Session m_session;

        public void ForceInitRefactor(Session session)
        {
            m_session = session;
        }

        public int SqlServerVersion
        {
            get
            {
                var info = m_session.CurrentSession;
                var database = new Database(new CurrentSession(info.ServerName, info.DatabaseName, info.TrustedConnection, info.Login, info.Password));
                try
                {
                    database.Connect();
                    return database.IsSQLAzure ? -1 : database.ServerVersion;
                }
                finally
                {
                    if (database.Connected)
                        database.CloseConnection();
                }
            }
        }

        public List<string> GetDatabase()
        {
            return SqlHelper.GetDatabasesFromServer(m_session.CurrentSession);
        }

        public List<string> GetOnlineDatabase()
        {
            return SqlHelper.GetOnlineDatabasesFromServer(m_session.ConnectionString);
        }

        public List<string> GetSupportedAzureOnlineDatabases()
        {
            return SqlHelper.GetSupportedAzureDatabases(m_session.ConnectionString);
        }
    }
}
