using System;
using System.Collections.Generic;
using System.Linq;


namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Represent global aliases container
	/// </summary>
	public class GlobalAliases
	{
		#region **** Members ****
		/// <summary>
		/// Keys compare case-insensitively (see GlobalAliasKey); a null part acts as a wildcard in
		/// GetAlias.
		/// </summary>
		private readonly Dictionary<GlobalAliasKey, string> m_aliases = new Dictionary<GlobalAliasKey, string>();
		#endregion

		#region **** Public ****
		#region **** Methods ****
		/// <summary>
		/// Add alias
		/// </summary>
		/// <param name="server">the server name</param>
		/// <param name="database">the database name</param>
		/// <param name="schema">the schema name</param>
		/// <param name="name">the name</param>
		/// <param name="alias">the alias</param>
		public void Add(string server, string database, string schema, string name, string alias)
		{
			// Empty parts become null so they match the wildcard lookups. Dictionary.Add throws
			// ArgumentException if an equal key already exists.
			m_aliases.Add(new GlobalAliasKey(string.IsNullOrEmpty(server) ? null : server,
											string.IsNullOrEmpty(database) ? null : database,
											string.IsNullOrEmpty(schema) ? null : schema,
											string.IsNullOrEmpty(name) ? null : name), alias);
		}

		/// <summary>
		/// Add alias
		/// </summary>
		/// <param name="objectName">the object name</param>
		/// <param name="alias">the alias</param>
		public void Add(string objectName, string alias)
		{
			// GlobalAliasKey splits the identifier into its parts.
			m_aliases.Add(new GlobalAliasKey(objectName), alias);
		}

		/// <summary>
		/// Clear the container
		/// </summary>
		public void Clear()
		{
			m_aliases.Clear();
		}

		/// <summary>
		/// Get the alias
		/// </summary>
		/// <param name="server">the server name</param>
		/// <param name="database">the database name</param>
		/// <param name="schema">the schema name</param>
		/// <param name="name">the name</param>
		/// <returns></returns>
		public string GetAlias(string server, string database, string schema, string name)
		{
			string alias;

			// The most specific key wins. Server is dropped first, then database, then schema;
			// name is always kept. E.g. for S.D.dbo.T the order is S.D.dbo.T, then D.dbo.T with a
			// null server, then S..dbo.T, then dbo.T, and then the same four with no schema.
			if (m_aliases.TryGetValue(new GlobalAliasKey(server, database, schema, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, database, schema, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(server, null, schema, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, null, schema, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(server, database, null, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, database, null, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(server, null, null, name), out alias) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, null, null, name), out alias))
			{
				return alias;
			}

			return null;
		}

        /// <summary>
        /// Get all existing aliases
        /// </summary>
        /// <param name="server">the server name</param>
        /// <param name="database">the database name</param>
        /// <returns>dictionary of found alias aliases/// </returns>
        public Dictionary<GlobalAliasKey, string> GetAliases(string server, string database)
		{
			Dictionary<GlobalAliasKey, string> dictionaryAliases = new Dictionary<GlobalAliasKey, string>();

			foreach (KeyValuePair<GlobalAliasKey, string> alias in m_aliases)
			{
				if (!string.IsNullOrEmpty(alias.Key.Server))
				{
					// A key server starting with "(local)" (case-sensitive) or "." is returned
					// whatever server and database are asked for.
					if (alias.Key.Server.IndexOf("(local)", 0, StringComparison.Ordinal) == 0 || alias.Key.Server.IndexOf('.', 0) == 0)
					{
						dictionaryAliases.Add(alias.Key, alias.Value);
						continue;
					}
				}

				if (!string.IsNullOrEmpty(alias.Key.Server) && alias.Key.Server.Contains(".database.windows.net"))
				{
					// Azure SQL aliases match only the full host name built from server plus the
					// suffix, and only for the same database.
					string windowsServer = server + ".database.windows.net";

					if (string.Equals(alias.Key.Server, windowsServer, StringComparison.OrdinalIgnoreCase) && string.Equals(alias.Key.Database, database, StringComparison.OrdinalIgnoreCase))
					{
						dictionaryAliases.Add(alias.Key, alias.Value);
						continue;
					}
				}

				// A null or empty server or database on the key matches any value.
				if (string.IsNullOrEmpty(alias.Key.Server) || string.Equals(alias.Key.Server, server, StringComparison.OrdinalIgnoreCase))
				{
					if (string.IsNullOrEmpty(alias.Key.Database) || string.Equals(alias.Key.Database, database, StringComparison.OrdinalIgnoreCase))
					{
						dictionaryAliases.Add(alias.Key, alias.Value);
					}
				}
			}

			return dictionaryAliases;
		}

        /// <summary>
        /// Get the aliases
        /// </summary>
        /// <returns>dictionary aliases</returns>
        public Dictionary<GlobalAliasKey, string> GetAliases()
        {
            // Returns a copy, so callers cannot change the container through it.
            return new Dictionary<GlobalAliasKey, string>(m_aliases);
        }

		#endregion
		#endregion

		#region **** Internals ****
		#region **** Methods ****
		/// <summary>
		/// Get the alias
		/// </summary>
		/// <param name="objectName">the object name</param>
		/// <returns></returns>
		internal string GetAlias(ObjectName objectName)
		{
			return GetAlias(objectName.ServerName, objectName.DatabaseName, objectName.SchemaName, objectName.Name);
		}
		#endregion
		#endregion
	}
}
