namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using System.Collections.Generic;

	/// <summary>
	/// Server info
	/// </summary>
	public class ServerInfo
	{
		/// <summary>
		/// Defines server name
		/// </summary>
		private readonly string m_serverName;

		/// <summary>
		/// Defines server databases
		/// </summary>
		private readonly List<string> m_databases;
		
		/// <summary>
		/// Initialize instance of <see cref="ServerInfo"/>
		/// </summary>
		/// <param name="serverName">Server name</param>
		public ServerInfo(string serverName)
		{
			m_serverName = serverName;
			// The list is created here and never replaced, so Databases is never null.
			m_databases = new List<string>();
		}

		/// <summary>
		/// Initialize instance of <see cref="ServerInfo"/>
		/// </summary>
		/// <param name="serverName">Server name</param>
		/// <param name="databases">The list of databases</param>
		public ServerInfo(string serverName, IEnumerable<string> databases) : this(serverName)
		{
			// Runs after the chained constructor has created the list; a null sequence makes
			// AddRange throw ArgumentNullException.
			m_databases.AddRange(databases);
		}

		/// <summary>
		/// Gets the server name
		/// </summary>
		public string ServerName
		{
			get { return m_serverName; }
		}

		/// <summary>
		/// Gets the data bases
		/// </summary>
		public List<string> Databases
		{
			// Returns the internal list itself, so callers can change it directly without going
			// through AddDatabase.
			get { return m_databases; }
		}

		/// <summary>
		/// Adds a database
		/// </summary>
		/// <param name="dbName">The name of new database</param>
		internal void AddDatabase(string dbName)
		{
			// Duplicates and nulls are not checked.
			m_databases.Add(dbName);
		}
	}
}
