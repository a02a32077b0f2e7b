using System;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using System.Data.SqlClient;
using System.ComponentModel;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Class which implements database operations
    /// </summary>
    class SqlDatabase :ISqlDatabase, IDisposable
    {
        private readonly Database m_database;

        /// <summary>
        /// Initializes a new instance of the SqlDatabase class
        /// </summary>
        /// <param name="session">The database session info</param>
        public SqlDatabase( IDatabaseInfo session, bool pooling)
        {
            // Pooling is copied onto the session info that Database holds, so it applies to
            // connections that Database opens.
            m_database = new Database(session);
            m_database.DatabaseInfo.Pooling = pooling;
        }

        /// <summary>
        /// Gets a database name 
        /// </summary>
        public string DatabaseName => m_database.DatabaseInfo.DatabaseName;

        /// <summary>
        /// Forwards subscriptions straight to the wrapped Database, so handlers live on that
        /// object.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged
        {
            add { m_database.ProgressChanged += value;}
            remove { m_database.ProgressChanged -= value;}
        } 
        /// <summary>
        /// Execution of query on the database
        /// </summary>
        /// <param name="script">query which will be executed</param>
        public void Execute(string script)
        {
            // Connects before every execution; Execute and GetScriptCompatibilityLevel both rely
            // on this.
            m_database.Connect();
            m_database.ExecuteScript(script,false);
        }

        /// <summary>
        /// Checking if the query executed without errors on the database
        /// </summary>
        /// <returns>A string list with error messages</returns>
        public string CheckErrors()
        {
            var errorMessageBuilder = new StringBuilder();
            bool isError = false;

            // Only error messages are collected, one per line; info messages are skipped, and an
            // empty string means no errors.
            foreach (BaseServerMessage message in m_database.SQLServerMessages)
            {
                if (message.IsError)
                {
                    errorMessageBuilder.AppendLine(message.Message);
                    isError = true;
                }
            }

            if (isError)
            {
                return errorMessageBuilder.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets a SQL Server instance version
        /// </summary>
        /// <returns>SQL Server instance version</returns>
        public ScriptCompatibilityLevel GetScriptCompatibilityLevel()
        {
            m_database.Connect();
            // The raw DBVersion number is cast directly to the enum, so the enum values must match
            // the numbers the server reports.
            return (ScriptCompatibilityLevel)m_database.DBVersion;
        }

        public void Dispose()
        {
            ProgressChanged -= null;
            m_database.CloseConnection();
            var cn = m_database.Connection;
            // Clearing the pool ensures a later connection does not reuse a pooled connection from
            // this session.
            SqlConnection.ClearPool(cn);
        }
    }
}
