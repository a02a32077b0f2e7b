using System;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Editor connection to the SQL Server database of a session.
    /// </summary>
    public class SQLEditorConnection : IEditorConnection
    {
        private readonly IDatabaseInfo m_databaseInfo;

        public SQLEditorConnection(IDatabaseInfo databaseInfo)
        {
            m_databaseInfo = databaseInfo;
        }

        public BaseDatabase Database { get; private set; }

        public string ConnectionType
        {
            get { return "SQL"; }
        }

        /// <summary>
        /// Builds the database of the session once; without a session Database stays null.
        /// </summary>
        public void InitializeDatabase(bool mvoCheck = true)
        {
            if (Database == null && m_databaseInfo != null)
            {
                Database = new Database(m_databaseInfo);
            }

            if (Database != null)
            {
                Database.MvoCheck = mvoCheck;
            }
        }

        public bool ConnectToDatabase(bool mvoCheck = true)
        {
            InitializeDatabase(mvoCheck);
            if (Database == null)
            {
                return false;
            }

            try
            {
                Database.Connect();
                Database.CloseConnection();
                return true;
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                return false;
            }
        }

        public string GetUser()
        {
            if (m_databaseInfo == null)
            {
                return string.Empty;
            }

            return m_databaseInfo.TrustedConnection ? Environment.UserDomainName + "\\" + Environment.UserName : m_databaseInfo.Login;
        }
    }
}
