/*
 * Serves metadata lookups for the autocomplete engine by delegating to the wrapped Autocomplete
 * instance. Its ConnectionStringManager supplies connection strings, and its
 * DatabaseConnectionManager supplies per-database data whose scripting hint source holds the
 * Scripting object. For a linked server, local-machine aliases in the server name are rewritten
 * first. If no scripting exists yet, a linked-server connection is set up and the data is fetched
 * again. Database descriptions and variables are not provided here: those calls throw
 * NotSupportedException.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using System.Collections.Generic;
	using Helpers;
	using Helpers.SplitByStatement;
	using Scripting;
	using SyntaxHighlighting;
    
	/// <summary>
	/// Provides loading metadata for autocomplete processes
	/// </summary>
	internal class AutoCompleteMetadataProvider : SelsaRen.Common.Formatting.Helpers.IMetadataProvider
	{
		/// <summary>
		/// Autocomplete object
		/// </summary>
		private readonly Autocomplete m_autoComplete;

		/// <summary>
		/// Initialize instance of <see cref="AutoCompleteMetadataProvider"/>
		/// </summary>
		/// <param name="autoComplete">The autocomplete instance </param>
		internal AutoCompleteMetadataProvider(Autocomplete autoComplete)
		{
			m_autoComplete = autoComplete;
		}

		public DbDescription GetDbDescription(DbDescription dbDescription, string database)
		{
			throw new System.NotSupportedException();
		}

		public Scripting GetScripting(ObjectName objectName, DbDescription dbDescription)
		{
			return SqlObjectHelper.GetScripting(objectName, dbDescription, m_autoComplete);
		}

		public Scripting GetScripting(DbDescription dbDescription, string databaseName)
		{
			var connectionString = m_autoComplete.ConnectionStringManager.GetConnectionString(dbDescription);

			var databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(connectionString, databaseName);

			// Null-conditional access yields null when the connection data or its hint source is
			// null, and the as cast yields null when the stored object is not a Scripting.
			return databaseConnectionData?.ScriptingHintDataSource?.Scripting as Scripting;
		}

		public Scripting GetLinkedServerScripting(string serverName, string databaseName, DbDescription dbDescription)
		{
			// Local aliases are swapped for the COMPUTERNAME environment variable: with
			// COMPUTERNAME set to HOST, ".\SQL1" becomes "HOST\SQL1" and "(LOCAL)" becomes "HOST".
			// Replace is case-sensitive, so a lowercase "(local)" is left unchanged.
			serverName = serverName.Replace(@".\", System.Environment.GetEnvironmentVariable("COMPUTERNAME") + @"\");
			serverName = serverName.Replace("(LOCAL)", System.Environment.GetEnvironmentVariable("COMPUTERNAME"));

			var connectionString = m_autoComplete.ConnectionStringManager.GetConnectionString(serverName, databaseName);
			var databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(connectionString, databaseName);

			//Scripting of the linked server doesn't exist check if it's connection established
			if (databaseConnectionData.ScriptingHintDataSource.Scripting == null)
			{
				//Create connection to the linked server
				var linkedServerConnName = m_autoComplete.ProcessLinkedServerConnection(m_autoComplete.ConnectionStringManager.GetConnectionString(dbDescription), new ObjectName(serverName + "." + databaseName));

				if (linkedServerConnName != null)
				{
					// The returned server data is discarded; the database data is then requested
					// again with the same connection string and database name.
					m_autoComplete.DatabaseConnectionManager.GetServerConnectionData(linkedServerConnName);
					databaseConnectionData = m_autoComplete.DatabaseConnectionManager.GetDatabaseConnectionData(connectionString, databaseName);
				}

				return databaseConnectionData.ScriptingHintDataSource.Scripting as Scripting;
			}

			return databaseConnectionData.ScriptingHintDataSource.Scripting as Scripting;
		}

		public void LoadObjectMetadata(SqlObject sqlObject, Scripting scripting)
		{
			// Does nothing unless the autocomplete has GetScriptingObject set and both arguments
			// are non-null.
			if (m_autoComplete.GetScriptingObject != null && sqlObject != null && scripting != null)
			{
				ReloadOnDemandHelper.LoadObjectScript(sqlObject, scripting);
			}
		}

		public List<Variable> GetVariables(Location location)
		{
			throw new System.NotSupportedException();
		}
	}
}
