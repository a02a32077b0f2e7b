using System;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Represents the global alias key
	/// </summary>
	public class GlobalAliasKey
	{
		/// <summary>
		/// The parts never change after construction, so the hash is computed once.
		/// </summary>
		private readonly int hashCode;
		/// <summary>
		/// Equals and the hash both use this comparer; changing one without the other breaks
		/// dictionary lookups.
		/// </summary>
		private static readonly StringComparer comparer = StringComparer.InvariantCultureIgnoreCase;

		#region **** Public ****
		#region **** Constructors ****
		/// <summary>
		/// Initialize new instance of <see cref="GlobalAliasKey"/> class.
		/// </summary>
		/// <param name="server">the server</param>
		/// <param name="database">the database</param>
		/// <param name="schema">the schema</param>
		/// <param name="name">the name</param>
		public GlobalAliasKey(string server, string database, string schema, string name)
		{
			this.Server = server;
			this.Database = database;
			this.Schema = schema;
			this.Name = name;

			// DisplayObjectName is the quoted text; the parts themselves are kept as passed.
			ObjectName objectName = new ObjectName();
			objectName.ServerName = this.Server;
			objectName.DatabaseName = this.Database;
			objectName.SchemaName = this.Schema;
			objectName.Name = this.Name;
			objectName.QuoteIfNeeded();

			this.DisplayObjectName = objectName.GetText();

			this.hashCode = CalcHashCode();
		}

		/// <summary>
		/// Initialize new instance of <see cref="GlobalAliasKey"/> class.
		/// </summary>
		/// <param name="identifier">the identifier in format [server].[database].[schema].[name]</param>
		public GlobalAliasKey(string identifier)
		{
			// The column part is dropped, and quoting is removed and reapplied before the parts
			// are read.
			ObjectName objectName = new ObjectName(identifier);
			objectName.ColumnName = null;
			objectName.Unqoute();
			objectName.QuoteIfNeeded();
			
			this.Server = objectName.ServerName;
			this.Schema = objectName.SchemaName;
			this.Database = objectName.DatabaseName;
			this.Name = objectName.Name;
			
			this.DisplayObjectName = objectName.GetText();

			this.hashCode = CalcHashCode();
		}
		#endregion

		#region **** Properties ****
		/// <summary>
		/// Gets the database
		/// </summary>
		public string Database { get; }

		/// <summary>
		/// Gets the display object name
		/// </summary>
		public string DisplayObjectName { get; }

		/// <summary>
		/// Gets the name
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Gets the schema
		/// </summary>
		public string Schema { get; }

		/// <summary>
		/// Gets the server
		/// </summary>
		public string Server { get; }
		#endregion

		#region **** Methods ****
		/// <summary>
		/// Determines if the other object is The same as this one.
		/// </summary>
		/// <param name="other">the other</param>
		/// <returns>true if the other is The same; false otherwise.</returns>
		public bool Equals(GlobalAliasKey other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return comparer.Equals(other.Server, this.Server) &&
				   comparer.Equals(other.Database, this.Database) &&
				   comparer.Equals(other.Schema, this.Schema) &&
				   comparer.Equals(other.Name, this.Name);
		}

		/// <summary>
		/// Determines if the other object is The same as this one.
		/// </summary>
		/// <param name="obj">the object</param>
		/// <returns>true if the object is The same; false otherwise.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// An exact type check, so a subclass instance never equals a GlobalAliasKey.
			if (obj.GetType() != typeof(GlobalAliasKey))
			{
				return false;
			}

			return this.Equals((GlobalAliasKey)obj);
		}

		/// <summary>
		/// Gets the hash code for this instance
		/// </summary>
		/// <returns>the hash code</returns>
		public override int GetHashCode()
		{
			return hashCode;
		}
		#endregion
		#endregion

		#region **** Privates ****
		#region **** Methods ****
		private int CalcHashCode()
		{
			// Each step multiplies the running value by 397 and XORs in the next part. A null part
			// counts as 0, so a key with all parts null hashes to 0.
			return ((((Server != null ? comparer.GetHashCode(Server) : 0) * 397 ^
					 (Database != null ? comparer.GetHashCode(Database) : 0)) * 397 ^
				   (Schema != null ? comparer.GetHashCode(Schema) : 0)) * 397) ^
				   (Name != null ? comparer.GetHashCode(Name) : 0);
		}
		#endregion
		#endregion
	}
}
