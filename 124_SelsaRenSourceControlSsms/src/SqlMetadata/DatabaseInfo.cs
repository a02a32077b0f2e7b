// The linked database's metadata (049's scripter over its connection) as the database mapping uses it.
using System;
using System.Data.SqlClient;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControl.Ssms.SqlMetadata
{
    internal class DatabaseInfo : IDatabase
    {
        private readonly object m_lock = new object();
        private Scripting m_scripter;

        public DatabaseInfo(string sourceControlPath, string serverName, string databaseName)
        {
            SourceControlPath = sourceControlPath;
            ServerName = serverName;
            DatabaseName = databaseName;
        }

        public string SourceControlPath { get; }

        public string ServerName { get; }

        public string DatabaseName { get; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// Loads the database's metadata over the session's connection.
        /// </summary>
        public void CreateInfo(IDatabaseInfo info)
        {
            lock (m_lock)
            {
                m_scripter = Load(info.ConnectionString);
            }
        }

        /// <summary>
        /// The database's compatibility level, read over the session's connection.
        /// </summary>
        public ScriptCompatibilityLevel GetLocalSrvCompLvl(IDatabaseInfo info)
        {
            using (var connection = new SqlConnection(info.ConnectionString))
            using (var command = new SqlCommand("SELECT compatibility_level FROM sys.databases WHERE name = @name", connection))
            {
                command.Parameters.AddWithValue("@name", DatabaseName);
                connection.Open();
                object level = command.ExecuteScalar();
                return level == null || level is DBNull ? ScriptCompatibilityLevel.None : (ScriptCompatibilityLevel)Convert.ToInt32(level);
            }
        }

        /// <summary>
        /// The scripter over the database, loaded on first use.
        /// </summary>
        public IScripting GetScripter()
        {
            lock (m_lock)
            {
                if (m_scripter == null)
                    m_scripter = Load(ConnectionString);
                return m_scripter;
            }
        }

        /// <summary>
        /// Counts the applied changes as a new database version and stores it in the settings file.
        /// </summary>
        public void RaiseDatabaseVersion(IDatabaseSettingsInfo databaseSettingsInfo, ActionType actionType)
        {
            databaseSettingsInfo.DatabaseVersionInfo++;
            databaseSettingsInfo.Save(databaseSettingsInfo);
        }

        public int GetSqlObjectID(SqlObjClass type, string owner, string name)
        {
            ISqlObject sqlObject = GetSqlObject(type, owner, name);
            return sqlObject == null ? -1 : sqlObject.Id;
        }

        /// <summary>
        /// The object from the loaded metadata; an object not found there is looked up again after its class is
        /// reloaded, unless the action asks for no refresh.
        /// </summary>
        public ISqlObject GetSqlObject(SqlObjClass type, string owner, string name, OptionalAction action = OptionalAction.CheckIn)
        {
            IScripting scripter = GetScripter();
            ISqlObject sqlObject = Find(scripter, type, owner, name);
            if (sqlObject == null && action != OptionalAction.DoNotRefresh)
                sqlObject = GetSqlObjectRefreshed(type, owner, name);
            return sqlObject;
        }

        public ISqlObject GetSqlObjectRefreshed(SqlObjClass type, string owner, string name)
        {
            IScripting scripter = GetScripter();
            lock (m_lock)
            {
                using (var connection = new SqlConnection(ConnectionString))
                {
                    connection.Open();
                    scripter.Init(connection);
                    scripter.Reload(type);
                }
            }
            return Find(scripter, type, owner, name);
        }

        public IObjectsCollection GetCollectionByObjectClass(SqlObjClass type)
        {
            return GetScripter().GetCollectionByObjectClass(type);
        }

        public void ReloadMetadata()
        {
            lock (m_lock)
            {
                m_scripter = Load(ConnectionString);
            }
        }

        private static ISqlObject Find(IScripting scripter, SqlObjClass type, string owner, string name)
        {
            return Scripting.ObjectTypeHasSchema(type) ? scripter.GetObject(type, owner, name) : scripter.GetObject(type, name, false);
        }

        private static Scripting Load(string connectionString)
        {
            var scripter = new Scripting();
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                scripter.Init(connection);
                scripter.Reload();
            }
            return scripter;
        }
    }
}
