/*
 * Supplies scripting metadata to the autocomplete engine. It resolves server and database names to
 * connection data through the owning Autocomplete's connection-string and connection managers, and
 * falls back to linked-server resolution when no scripting is loaded yet. Object scripts are
 * loaded on demand.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Scripting;

using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	internal class AutoCompleteMetadataProvider : IMetadataProvider
	{
		readonly Autocomplete m_autoComplete;

		internal AutoCompleteMetadataProvider(Autocomplete autoComplete)
		{
			this.m_autoComplete = autoComplete;
		}

		#region IMetadataProvider Members

		public Scripting.Scripting GetLinkedServerScripting(string serverName, string databaseName, DbDescription dbDescription)
		{
			// Local server aliases become the machine name: for example, ".\SQL" becomes "BOX\SQL"
			// when COMPUTERNAME is BOX. The "(LOCAL)" replacement matches only that exact
			// upper-case spelling.
			serverName = serverName.Replace(@".\", Environment.GetEnvironmentVariable("COMPUTERNAME") + @"\");
			serverName = serverName.Replace(@"(LOCAL)", Environment.GetEnvironmentVariable("COMPUTERNAME"));

			DatabaseConnectionManager.DatabaseConnectionData databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_autoComplete.ConnectionStringManager.GetConnectionString(serverName, databaseName), databaseName);

			// Without loaded scripting, the linked server is resolved from the current connection
			// as "server.database". If that resolution yields a connection string, the server
			// connection data is created and the database data is fetched again.
			if (databaseConnectionData.ScriptingHintDataSource.Scripting == null)
			{
				string connectionString = m_autoComplete.ProcessLinkedServerConnection(m_autoComplete.ConnectionStringManager.GetConnectionString(dbDescription), new ObjectName(serverName + "." + databaseName));
				
				if (connectionString != null)
				{
					m_autoComplete.DatabaseConnectionManager.GetServerConnectionData(connectionString);
					databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(m_autoComplete.ConnectionStringManager.GetConnectionString(serverName, databaseName), databaseName);
				}
			}
			
			// The as cast returns null when the scripting object is of another type.
			return databaseConnectionData.ScriptingHintDataSource.Scripting as Scripting.Scripting;
		}

		public Scripting.Scripting GetScripting(ObjectName objectName, DbDescription dbDescription)
		{
			return SqlObjectHelper.GetScripting(objectName, dbDescription, m_autoComplete);
		}

		public Scripting.Scripting GetScripting(DbDescription dbDescription, string databaseName)
		{
			DatabaseConnectionManager.DatabaseConnectionData connectionData = 
				m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(
					m_autoComplete.ConnectionStringManager.GetConnectionString(dbDescription), databaseName);

            // A lookup with no connection data or no scripting source returns null instead of
            // throwing.
            if (connectionData != null && 
                connectionData.ScriptingHintDataSource != null)
            {
                return connectionData.ScriptingHintDataSource.Scripting as Scripting.Scripting;
            }

            return null;
        }

		public void LoadObjectMetadata(SqlObject sqlObject, Scripting.Scripting scripting)
		{
			// Loading goes ahead only when a GetScriptingObject callback is set and both arguments
			// are present; otherwise the call does nothing.
			if (m_autoComplete.GetScriptingObject != null && sqlObject != null && scripting != null)
			{
				ReloadOnDemandHelper.LoadObjectScript(sqlObject, scripting);
			}
		}

		#endregion
	}
}
