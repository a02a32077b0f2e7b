using System;
using System.Collections.Generic;

namespace SelsaRen.Common.DependencyViewer.Shared
{
	/// <summary>
	/// The items of one database (and the items of other databases they depend on).
	/// </summary>
	public class SchemaItemCollection : List<SchemaItem>
	{
		public SchemaItemCollection(string server, string database)
		{
			Server = server;
			Database = database;
		}

		public string Server { get; private set; }

		public string Database { get; private set; }

		public SchemaItem GetItemByKey(string key)
		{
			return Find(i => i.Key == key);
		}

		/// <summary>
		/// The item with this display name or object name (ignoring case), or null.
		/// </summary>
		public SchemaItem this[string name]
		{
			get
			{
				return Find(i => string.Equals(i.DisplayName, name, StringComparison.OrdinalIgnoreCase)) ??
				       Find(i => string.Equals(i.Object, name, StringComparison.OrdinalIgnoreCase));
			}
		}

		public SchemaItem this[string schema, string obj]
		{
			get { return this[Server, Database, schema, obj]; }
		}

		public SchemaItem this[string server, string database, string schema, string obj]
		{
			get
			{
				return Find(i => string.Equals(i.Server, server, StringComparison.OrdinalIgnoreCase) &&
				                 string.Equals(i.Database, database, StringComparison.OrdinalIgnoreCase) &&
				                 string.Equals(i.Schema, schema, StringComparison.OrdinalIgnoreCase) &&
				                 string.Equals(i.Object, obj, StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// True when the item belongs to another server or database than the collection's.
		/// </summary>
		public bool IsExternalDb(SchemaItem item)
		{
			return !string.Equals(item.Server, Server, StringComparison.OrdinalIgnoreCase) ||
			       !string.Equals(item.Database, Database, StringComparison.OrdinalIgnoreCase);
		}
	}
}
