/*
 * Maps database objects to alias strings, keyed by a server, database, schema and name tuple that
 * compares without regard to case. A key can be built from four separate parts or parsed from a
 * dotted identifier, and it keeps a quoted display text alongside. Lookups fall back from the
 * fully qualified key to less qualified ones, always keeping the name. Bulk retrieval filters the
 * stored aliases against a target server, database and optional connection string.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Key for alias relevant to <see cref="GlobalAliases"/>
	/// </summary>
	public class GlobalAliasKey
	{
		/// <summary>
		/// Equality and hashing both use this comparer, so "dbo" and "DBO" produce equal keys with
		/// equal hashes and dictionary lookups ignore case.
		/// </summary>
		private static readonly StringComparer comparer = StringComparer.InvariantCultureIgnoreCase;

		private readonly string server;
		private readonly string database;
		private readonly string schema;
		private readonly string name;
		private readonly string displayObjectName;
		/// <summary>
		/// Cached at construction; it stays valid because every part it depends on is readonly.
		/// </summary>
		private readonly int hashCode;

		/// <summary>
		/// Initialize instance of <see cref="GlobalAliasKey"/>
		/// </summary>
		public GlobalAliasKey(string server, string database, string schema, string name)
		{
			// Parts are stored exactly as passed, nulls included; two null parts compare equal, so
			// null acts as a distinct wildcard-free value.
			this.server = server;
			this.database = database;
			this.schema = schema;
			this.name = name;

			// A temporary ObjectName is quoted only to produce the display text; the stored parts
			// remain unquoted.
			ObjectName onTemp = new ObjectName();

			onTemp.ServerName = this.server;
			onTemp.DatabaseName = this.database;
			onTemp.SchemaName = this.schema;
			onTemp.Name = this.name;

			onTemp.QuoteIfNeeded();

			displayObjectName = onTemp.GetText();

			this.hashCode = CalcHashCode();
		}

		/// <summary>
		/// Initialize instance of <see cref="GlobalAliasKey"/>
		/// </summary>
		/// <param name="identifier">identifier for object name</param>
		public GlobalAliasKey(string identifier)
		{
			// Parses the identifier, drops any column part, then unquotes and requotes it. The
			// stored parts are read after QuoteIfNeeded, whereas the four-part constructor stores
			// its arguments before quoting.
			ObjectName onTemp = new ObjectName(identifier);

			//remove column name if present
			onTemp.ColumnName = null;

			//remove brackets
			onTemp.Unqoute();

			//add brackets where/if it's needed
			onTemp.QuoteIfNeeded();

			server = onTemp.ServerName;
			schema = onTemp.SchemaName;
			database = onTemp.DatabaseName;
			name = onTemp.Name;
			displayObjectName = onTemp.GetText();
			hashCode = CalcHashCode();
		}

		/// <summary>
		/// Gets the server
		/// </summary>
		public string Server
		{
			get { return server; }
		}

		/// <summary>
		/// Gets the database name
		/// </summary>
		public string Database
		{
			get { return database; }
		}

		/// <summary>
		/// Gets the schema
		/// </summary>
		public string Schema
		{
			get { return schema; }
		}

		/// <summary>
		/// Gets the name
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Gets the display object name
		/// </summary>
		public string DisplayObjectName
		{
			get { return displayObjectName; }
		}

		/// <summary>
		/// Determines whether this key is equal to the other key
		/// </summary>
		/// <param name="other">Other alias key</param>
		public bool Equals(GlobalAliasKey other)
		{
			// Only the four parts take part in equality; the display text is ignored.
			if (other == null)
				return false;
            
			if (ReferenceEquals(this, other))
				return true;
			
			return comparer.Equals(other.server, server) &&
			       comparer.Equals(other.database, database) &&
			       comparer.Equals(other.schema, schema) && 
			       comparer.Equals(other.name, name);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
            
			if (ReferenceEquals(this, obj))
				return true;
			
			// Exact type match is required, so an instance of a derived type never equals a
			// GlobalAliasKey.
			if (obj.GetType() != typeof (GlobalAliasKey)) 
				return false;
			
			return Equals((GlobalAliasKey)obj);
		}

		public override int GetHashCode()
		{
			return hashCode;      
		}

		private int CalcHashCode()
		{
			// Each part's case-insensitive hash is folded in by multiplying by 397 and XOR-ing,
			// with a null part counting as 0; overflow wraps in the default unchecked context.
			int hashCode = ( server != null ) ? comparer.GetHashCode( server ) : 0;

			hashCode = ( hashCode * 397 ) ^ ( database != null ? comparer.GetHashCode( database ) : 0 );
			hashCode = ( hashCode * 397 ) ^ ( schema != null ? comparer.GetHashCode( schema ) : 0 );
			hashCode = ( hashCode * 397 ) ^ ( name != null ? comparer.GetHashCode( name ) : 0 );

			return hashCode;
		}
	}

	/// <summary>
	/// Provides list of global aliases
	/// </summary>
	public class GlobalAliases
	{
		/// <summary>
		/// Keyed with GlobalAliasKey equality; Dictionary.Add throws ArgumentException when an
		/// equal key is added twice.
		/// </summary>
		private readonly Dictionary<GlobalAliasKey, string> m_aliases = new Dictionary<GlobalAliasKey, string>();

		/// <summary>
		/// Gets the alias
		/// </summary>
		public string GetAlias(string server, string database, string schema, string name)
		{
			string result;

			// Probes run in a fixed order: the full key, then with server cleared, then with
			// database cleared, then with both cleared. The same four probes then repeat with
			// schema cleared. For example, an alias registered as (null, null, "dbo", "t") is
			// found for ("srv", "db", "DBO", "T") on the fourth probe.
			if (m_aliases.TryGetValue(new GlobalAliasKey(server, database, schema, name), out result) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, database, schema, name), out result) ||
				m_aliases.TryGetValue(new GlobalAliasKey(server, null, schema, name), out result) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, null, schema, name), out result) ||

				m_aliases.TryGetValue(new GlobalAliasKey(server, database, null, name), out result) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, database, null, name), out result) ||
				m_aliases.TryGetValue(new GlobalAliasKey(server, null, null, name), out result) ||
				m_aliases.TryGetValue(new GlobalAliasKey(null, null, null, name), out result))
			{
				return result;
			}

			// Null when no probe matches.
			return null;
		}

		/// <summary>
		/// Gets the aliases
		/// </summary>
		public Dictionary<GlobalAliasKey, string> GetAliases(string server, string database, string connString = null)
		{
			Dictionary<GlobalAliasKey, string> returnAliases = new Dictionary<GlobalAliasKey, string>();

			// Each stored alias is tested against the rules in order, and the first rule that
			// accepts it adds it and moves on.
			foreach (KeyValuePair<GlobalAliasKey, string> alias in m_aliases)
			{
				if (!string.IsNullOrEmpty(alias.Key.Server))
				{
					// A server starting with "(local)" (ordinal, case-sensitive) or with "." is
					// included regardless of the server and database arguments.
					if (alias.Key.Server.IndexOf("(local)", 0, StringComparison.Ordinal) == 0 || alias.Key.Server.IndexOf('.', 0) == 0)
					{
						returnAliases.Add(alias.Key, alias.Value);
						continue;
					}
				}

				if (!string.IsNullOrEmpty (alias.Key.Server) && alias.Key.Server.Contains (".database.windows.net"))
				{
					// An Azure SQL key is included only when its server equals the argument plus
					// ".database.windows.net" and its database matches, both ignoring case; e.g.
					// server "srv" matches "SRV.database.windows.net". Otherwise the key falls
					// through to the later rules.
					string tempVariable = server + ".database.windows.net";
					if (string.Equals (alias.Key.Server, tempVariable , StringComparison.OrdinalIgnoreCase))
					{
						if ( string.Equals ( alias.Key.Database, database , StringComparison.OrdinalIgnoreCase ) )
						{
							returnAliases.Add ( alias.Key , alias.Value );
							continue;
						}
					}
				}

				// An ordinal substring test, so the key's server must appear in the connection
				// string with the same casing.
				if (!string.IsNullOrEmpty(connString) && !string.IsNullOrEmpty(alias.Key.Server) && connString.Contains(alias.Key.Server))
				{
					returnAliases.Add(alias.Key, alias.Value);
					continue;
				}

				// A key that has a server must match the server argument, and one that has a
				// database must match the database argument; a null or empty part matches
				// anything.
				if (!string.IsNullOrEmpty(alias.Key.Server) && !string.Equals(alias.Key.Server, server, StringComparison.OrdinalIgnoreCase))
					continue;

				if (!string.IsNullOrEmpty(alias.Key.Database) && !string.Equals(alias.Key.Database, database, StringComparison.OrdinalIgnoreCase))
					continue;

				// Keys with neither server nor database always reach this point and are included.
				returnAliases.Add(alias.Key, alias.Value);
			}
			return returnAliases;
		}

		/// <summary>
		/// Gets the aliases
		/// </summary>
		public Dictionary<GlobalAliasKey, string> GetAliases()
		{
			// Shallow copy: the returned dictionary shares the key objects but can be changed
			// without affecting this list.
			return new Dictionary<GlobalAliasKey, string>(m_aliases);
		}

		/// <summary>
		/// Adds the alias
		/// </summary>
		public void Add(string server, string database, string schema, string name, string alias)
		{
			// Empty parts are normalized to null, so "" and null register the same key and a
			// second Add of it throws.
			m_aliases.Add(new GlobalAliasKey(string.IsNullOrEmpty(server) ? null : server,
			                               string.IsNullOrEmpty(database) ? null : database,
			                               string.IsNullOrEmpty(schema) ? null : schema,
			                               string.IsNullOrEmpty(name) ? null : name), alias);

		}

		/// <summary>
		/// Adds the alias
		/// </summary>
		public void Add(string objectName, string alias)
		{
			// The key is parsed from the identifier, with any column part discarded.
			m_aliases.Add(new GlobalAliasKey(objectName), alias);
		}

		/// <summary>
		/// Clears the list of aliases
		/// </summary>
		public void Clear()
		{
			m_aliases.Clear();
		}

		/// <summary>
		/// Gets the alias
		/// </summary>
		internal string GetAlias(ObjectName objectName)
		{
			// Delegates to the four-part lookup, including its fallback order.
			return GetAlias(objectName.ServerName, objectName.DatabaseName, objectName.SchemaName, objectName.Name);
		}
	}
}
