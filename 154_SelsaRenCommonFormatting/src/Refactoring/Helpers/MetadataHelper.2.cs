using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using System.Collections;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;

namespace SelsaRen.Common.Formatting.Refactoring.Helpers
{
	/// <summary>
	/// Metadata helper
	/// </summary>
	public class MetadataHelper : IComparer<string>, IEqualityComparer<string>, IEqualityComparer<ObjectName>
	{
		private enum ObjectType
		{
			Schema,
			Role,
			User,
			DdlTrigger,
			FulltextCatalog,
			Service,
			Contract,
			FulltextStopList,
			SearchPropertyList,
			MessageType
		}

		#region common

		/// <summary>
		/// Finds the objects which fit the name
		/// </summary>
		/// <param name = "objectName">ObjectName to search.</param>
		/// <param name = "types">ObjectName's types.</param>
		/// <returns>List of suitable objects.</returns>
		public virtual List<ObjectItem> FindObjects(ObjectName objectName, SqlTypes types)
		{
			ObjectItem targetObject = new ObjectItem(objectName, types);

			// m_objectComparer follows IsCaseInsensitive, so name matching follows the database's
			// case rules.
			return m_objects.FindAll(targetObject, m_objectComparer);
		}

		/// <summary>
		/// Finds the all objects that are the specifed type.
		/// </summary>
		/// <param name="types">ObjectName's types.</param>
		/// <returns>sList of suitable objects.</returns>
		public virtual List<ObjectItem> FindObjects(SqlTypes types)
		{
			// The empty name is ignored by the type-only comparer, so only the type flags select
			// objects.
			ObjectItem targetObject = new ObjectItem(new ObjectName(string.Empty), types);

			return m_objects.FindAll(targetObject, new ObjectTypeEqualityComparer(), false);
		}

		/// <summary>
		/// Finds the object using the comparer.
		/// </summary>
		/// <param name = "objectName">ObjectName to search.</param>
		/// <param name = "types">ObjectName's types.</param>
		/// <returns>First founded object.</returns>
		public virtual ObjectItem FindObject(ObjectName objectName, SqlTypes types)
		{
			List<ObjectItem> objs = FindObjects(objectName, types);

			if (objs.Count == 0)
				return null;

			if (objs.Count == 1)
				return objs[0];

			//if some objects hav sane name, it is ok, because it is diff tyle
			//but order for some member is important
			List<ObjectItem> finalList = new List<ObjectItem>();
			// Only these ten kinds survive, in this order, so the order sets their priority. Kinds
			// are matched by enum member name, so each name here must equal a SqlTypes member
			// name. If several matches exist but none is one of these kinds, the result is null.
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.Schema.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.Role.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.User.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.DdlTrigger.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.FulltextCatalog.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.Service.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.Contract.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.FulltextStopList.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.SearchPropertyList.ToString()));
			finalList.AddRange(objs.Where(m => m.ObjectType.ToString() == ObjectType.MessageType.ToString()));
			objs = finalList;

			if (objs.Count == 0)
				return null;

			foreach (ObjectItem item in objs)
			{
				// Among the kept matches, one in the dbo schema wins. Otherwise the first match by
				// kind priority wins.
				if (StringHelper.CaseInsensitiveEqualsString(item.Schema, "dbo"))
					return item;
			}

			return objs[0];
		}

		/// <summary>
		/// Qualifies the object.
		/// </summary>
		/// <param name="objectName">Object name to be qualified.</param>
		/// <param name="types">Types.</param>
		/// <returns>Qualified object name or null if qualification fails.</returns>
		public ObjectName QualifyName(ObjectName objectName, SqlTypes types)
		{
			return QualifyName(objectName, types, string.Empty);
		}

		/// <summary>
		/// Qualifies the object.
		/// </summary>
		/// <param name="objectName">Object name to be qualified.</param>
		/// <param name="types">Object type.</param>
		/// <param name="defaultSchemaName">Default object schema name.</param>
		/// <returns>Qualified object name or null if qualification fails.</returns>
		public ObjectName QualifyName(ObjectName objectName, SqlTypes types, string defaultSchemaName)
		{
			// A database or server part, if given, must match the current description under the
			// database's case rules. Otherwise the name cannot be qualified here and null is
			// returned.
			if (!string.IsNullOrEmpty(objectName.DatabaseName) && !EqualsString(Description.Name, objectName.DatabaseName))
				return null;

			if (!string.IsNullOrEmpty(objectName.ServerName) && !EqualsString(Description.ServerName, objectName.ServerName))
				return null;

			bool needResolveByDefaultSchema = false;
			if (string.IsNullOrEmpty(objectName.SchemaName) && !string.IsNullOrEmpty(defaultSchemaName))
			{
				//try to resolves by default schema name, if fails than leave empty schema name
				objectName.SchemaName = defaultSchemaName;
				needResolveByDefaultSchema = true;
			}

			ObjectItem item = FindObject(objectName, types);

			//try to qualifies name without default schema name
			if (item == null && needResolveByDefaultSchema)
			{
				// The schema is reset to empty here so the second lookup can match any schema.
				objectName.SchemaName = string.Empty;
				item = FindObject(objectName, types);
			}

			if (item != null)
			{
				//qualifies
				ObjectName clone = objectName.Clone();

				// Names starting with # are returned with the schema they already had, not the
				// found item's schema.
				if (clone.Name.StartsWith("#"))
				{
					//temporary objects leaving
					return clone;
				}

				// The clone gets the schema of the item that was found, so the caller's name is
				// left as it was after the lookup.
				clone.SchemaName = item.Schema;

				return clone;
			}

			return null;
		}

		/// <summary>
		/// Frees metadata.
		/// </summary>
		internal virtual void Free()
		{
			m_objects.Clear();

			if (m_scripting != null)
			{
				m_scripting.Free();
				m_scripting = null;
			}
		}
		internal bool EqualsString(string string1, string string2)
		{
			if (m_isCaseInsensitive)
			{
				return StringHelper.CaseInsensitiveEqualsString(string1, string2);
			}

			return string1 == string2;
		}

		internal void InitObjectNameWithCheck(ObjectName name)
		{
			//check is abbreviation
			if (string.IsNullOrEmpty(name.SchemaName) && string.IsNullOrEmpty(name.DatabaseName) &&
				string.IsNullOrEmpty(name.ServerName) && RefactorHelper.IsDsAbbreviation(name.Name))
			{
				// Abbreviations with no schema, database or server part are left untouched.
				return;
			}

			InitObjectName(name);
		}

		internal void InitObjectName(ObjectName name)
		{
			//check is system aggregate
			if (string.IsNullOrEmpty(name.SchemaName) && string.IsNullOrEmpty(name.DatabaseName) &&
				string.IsNullOrEmpty(name.ServerName) && RefactorHelper.IsSystemAggregate(name.Name))
			{
				// System aggregates with no qualifiers are left without a database name.
				return;
			}

			if (string.IsNullOrEmpty(name.DatabaseName))
			{
				// An empty database part gets the current database name. That is an empty string
				// when there is no description.
				name.DatabaseName = this.DatabaseName;
			}
		}

		#endregion

		#region protected

		/// <summary>
		/// Equality comparing operate with ObjectItem. Base on alorithm
		/// keep ObjectItem instance and compare with inner objects.
		/// </summary>
		protected class ObjectItemEqualityComparer : IEqualityComparer<ObjectItem>
		{
			private bool m_isCaseInsensitive;

			public bool IsCaseInsensitive
			{
				get { return m_isCaseInsensitive; }
				set { m_isCaseInsensitive = value; }
			}

			//Very important member! Compares only for target schema name is set and at least one bit from ObjectType is on
			private static bool InternalEqualsCaseInsensitive(ObjectItem objectItem1, ObjectItem objectItem2)
			{
				// Types are bit flags, and any one shared bit counts as the same type. An empty
				// schema on either side acts as a wildcard, so only the name decides.
				if ((objectItem1.ObjectType & objectItem2.ObjectType) > 0)
				{
					if (string.IsNullOrEmpty(objectItem1.Schema) ||
						string.IsNullOrEmpty(objectItem2.Schema) ||
						SchemaEquals(objectItem1, objectItem2, false))
					{
						return StringHelper.CaseInsensitiveEqualsString(objectItem1.Name, objectItem2.Name);
					}
				}

				return false;
			}

			//Very important member! Compares only for target schema name is set and at least one bit from ObjectType is on
			private static bool InternalEqualsCaseSensitive(ObjectItem objectItem1, ObjectItem objectItem2)
			{
				if ((objectItem1.ObjectType & objectItem2.ObjectType) > 0)
				{
					if (string.IsNullOrEmpty(objectItem1.Schema) ||
						string.IsNullOrEmpty(objectItem2.Schema) ||
						SchemaEquals(objectItem1, objectItem2, true))
					{
						return objectItem1.Name == objectItem2.Name;
					}
				}

				return false;
			}

			private static bool SchemaEquals(ObjectItem objectItem1, ObjectItem objectItem2, bool caseSensitive)
			{
				bool result = caseSensitive ?
									   objectItem1.Schema == objectItem2.Schema :
									   StringHelper.CaseInsensitiveEqualsString(objectItem1.Schema, objectItem2.Schema);

				// For procedures a failed schema match is retried with a sys/dbo rule. It holds
				// only when the first item is sys and the second is dbo, never the reverse.
				if ((result == false) &&
					((objectItem1.ObjectType & SqlTypes.Procedure) != 0 ||
					 (objectItem2.ObjectType & SqlTypes.Procedure) != 0))
				{
					//SYS and DBO also is equal, base on procedure and schema test cases
					//FormatRefactorTests/ProcedureTests/MethodFQNames.sql
					if (!caseSensitive)
					{
						// Invariant upper-casing keeps this comparison independent of the current
						// culture.
						return objectItem1.Schema.ToUpperInvariant() == "SYS" &&
							objectItem2.Schema.ToUpperInvariant() == "DBO";
					}

					return objectItem1.Schema == "sys" && objectItem2.Schema == "dbo";
				}

				return result;
			}

			#region IEqualityComparer<ObjectItem> Members

			public bool Equals(ObjectItem x, ObjectItem y)
			{
				if (!IsCaseInsensitive)
				{
					return InternalEqualsCaseSensitive(x, y);
				}

				return InternalEqualsCaseInsensitive(x, y);
			}

			public int GetHashCode(ObjectItem obj)
			{
				if (obj == null)
				{
					throw new ArgumentNullException("obj");
				}

				return obj.GetHashCode();
			}

			#endregion
		}

		#endregion

		#region private

		private readonly ObjectItemEqualityComparer m_objectComparer = new ObjectItemEqualityComparer();

		/// <summary>
		/// Compares the ObjectType bit flag.
		/// 
		/// For example used to find all objects for a given type.
		/// </summary>
		private class ObjectTypeEqualityComparer : IEqualityComparer<ObjectItem>
		{
			#region IEqualityComparer<ObjectItem> Members

			public bool Equals(ObjectItem x, ObjectItem y)
			{
				if (x == null) throw new ArgumentNullException("x");

				if (y == null) throw new ArgumentNullException("y");

				// Only the type bits are compared. A target with several bits set matches any
				// object that shares at least one of them.
				return (x.ObjectType & y.ObjectType) > 0;
			}

			public int GetHashCode(ObjectItem obj)
			{
				if (obj == null)
				{
					throw new ArgumentNullException("obj");
				}

				return obj.GetHashCode();
			}

			#endregion
		}

		private ServerVersion m_serverVersion = ServerVersion.Sql2014;

		private readonly List<string> m_databaseNames = new List<string>();
		#endregion

		#region constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public MetadataHelper(Scripting.Scripting scripting, string connectionString)
		{
			m_scripting = scripting;

			m_connectionString = connectionString;

			// The objects must load first, because DetermineServerVersion reads the description
			// that LoadObjects sets.
			LoadObjects();

			DetermineServerVersion();

			LoadDatabases();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public MetadataHelper(Scripting.Scripting scripting)
		{
			m_scripting = scripting;

			LoadObjects();

			DetermineServerVersion();

			LoadDatabases();
		}

		/// <summary>
		/// Used by Mock implementation of <see cref="MetadataHelper"/>, 
		/// it allow initialization of private field <see cref="DbDescription" />
		/// without loading all objects <see cref="LoadObjects"/>
		/// </summary>
		protected MetadataHelper() {}
		#endregion

		/// <summary>
		/// Gets or sets the scripting.
		/// </summary>
		/// <value>The scripting.</value>
		public virtual Scripting.Scripting Scripting
		{
			get { return m_scripting; }
			set { m_scripting = value; }
		}

		private Scripting.Scripting m_scripting;

		/// <summary>
		/// Gets the server version.
		/// </summary>
		/// <value>The server version.</value>
		internal virtual ServerVersion ServerVersion
		{
			get { return m_serverVersion; }
			set { m_serverVersion = value; }
		}

		internal int NextObjectId
		{
			// The value is incremented before it is returned, so every read gives a new id above
			// all loaded ids. For example, with a loaded maximum of 42, reads return 43, then 44.
			get { return ++m_maxObjectId; }
		}

		internal virtual DbDescription Description
		{
			get { return m_dbDescription; }
		}

		internal bool IsCaseInsensitive
		{
			get { return m_isCaseInsensitive; }
			set
			{
				m_isCaseInsensitive = value;
				// The shared comparer is updated too, so FindObjects follows the same case rules
				// as the string comparisons.
				m_objectComparer.IsCaseInsensitive = value;
			}
		}

		internal List<string> Databases
		{
			get { return m_databases; }
		}

		internal List<string> DatabaseNames
		{
			get { return m_databaseNames; }
		}

        internal string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

		private SortedCollection<ObjectItem> m_objects;
		private bool m_isCaseInsensitive;
		private int m_maxObjectId = 0;
		private DbDescription m_dbDescription = null;
		private List<string> m_databases = null;


		#region protected
		protected internal SortedCollection<ObjectItem> Objects
		{
			get { return m_objects; }
			set { m_objects = value; }
		}

        private List<ScriptAction> m_actions = null;
        private string m_connectionString;

		private string DatabaseName
		{
			get
			{
				return Description != null ? Description.Name : string.Empty;
			}
		}

		#endregion


		#region private

		protected void LoadObjects()
		{
			if (Scripting != null)
			{
				m_dbDescription = m_scripting.Description;
				m_objectComparer.IsCaseInsensitive = Description.IsCaseInsensitive;
				m_isCaseInsensitive = Description.IsCaseInsensitive;
				this.m_objects = new SortedCollection<ObjectItem>();
				foreach (SqlObject o in Scripting.Objects)
				{
					ObjectItem objToAdd = new ObjectItem(o, Scripting);
					try
					{
						this.m_objects.Add(objToAdd);
						SetMaxObjectId(o.Id);
					}
					catch(Exception ex)
					{
						FormattingLogger.Instance.Exception(ex);
						FormattingLogger.Instance.Error($"Error: Item: {objToAdd.Name} , Type: {objToAdd.ObjectType} at line 511");
						// After a failure the collection is replaced with an empty one. Items from
						// later loops still go into this new collection.
						m_objects = new SortedCollection<ObjectItem>();	//Something goes wrong, return empty collection, format() will return unformatted text
					}
				}

				if(m_connectionString != null)
				{
					// The catalog is switched to tempdb so that its tables, including temp tables,
					// are loaded. The connection is opened only when a data source is given.
					using (SqlConnection connection = new SqlConnection(new SqlConnectionStringBuilder(m_connectionString) { InitialCatalog = "tempdb" }.ConnectionString))
					{
						Scripting.Scripting scripting = new Scripting.Scripting();
						if(!string.IsNullOrEmpty(connection.DataSource))
						{
							connection.Open();
							scripting.Init(connection);
							scripting.ReloadObjectsList(SqlObjClass.Table);
						}

						foreach (SqlTable o in scripting.Tables)
						{
							ObjectItem objToAdd = new ObjectItem(o, scripting);
							try
							{
								this.m_objects.Add(objToAdd);
								// Ids from tempdb tables also raise the maximum, so NextObjectId stays
								// above them too.
								SetMaxObjectId(o.Id);
							}
							catch (Exception ex)
							{
								FormattingLogger.Instance.Exception(ex);
								FormattingLogger.Instance.Error($"Error: Item: {objToAdd.Name} , Type: {objToAdd.ObjectType} at line 541");
								m_objects = new SortedCollection<ObjectItem>();	//Something goes wrong, return empty collection, format() will return unformatted text
							}
						}
					}
				}

				foreach(SqlFileGroup fileGroup in Scripting.FileGroups)
				{
					ObjectItem objToAdd = new ObjectItem(fileGroup, Scripting);
					try
					{
						this.m_objects.Add(objToAdd);
						SetMaxObjectId(fileGroup.Id);
					}
					catch (Exception ex)
					{
						FormattingLogger.Instance.Exception(ex);
						FormattingLogger.Instance.Error($"Error: Item: {objToAdd.Name} , Type: {objToAdd.ObjectType} at line 557");
						m_objects = new SortedCollection<ObjectItem>();	//Something goes wrong, return empty collection, format() will return unformatted text
					}
				}

				// Only tables of the current database contribute indexes. The index list is
				// reloaded once for each such table.
				foreach (SqlTable table in Scripting.Tables.Cast<SqlTable>().Where
					(table => table.Db.Name == Scripting.Description.Name))
				{
					//Load all indexes for the current table
					Scripting.ReloadSubObjectsList(SqlSubObjectClass.Index);

					foreach (SqlIndex index in table.Indexes)
					{
						// Indexes are added by bare name with no schema, so their lookups match
						// any schema.
						ObjectItem objToAdd = new ObjectItem(new ObjectName(index.Name), SqlTypes.Index);
						try
						{
							this.m_objects.Add(objToAdd);
							SetMaxObjectId(index.Id);
						}
						catch (Exception ex)
						{
							FormattingLogger.Instance.Exception(ex);
							FormattingLogger.Instance.Error($"Error: Item: {objToAdd.Name} , Type: {objToAdd.ObjectType} at line 511");
							m_objects = new SortedCollection<ObjectItem>();	//Something goes wrong, return empty collection, format() will return unformatted text
						}
					}
				}

				try
				{
					// If sorting fails, the whole collection is dropped, so lookups find nothing.
					this.m_objects.Sort();
				}
				catch(Exception ex)
				{
					FormattingLogger.Instance.Exception(ex);
					FormattingLogger.Instance.Exception(ex.InnerException);
					FormattingLogger.Instance.Error("Sort() at line 588");
					m_objects = new SortedCollection<ObjectItem>();	//Something goes wrong, return empty collection, format() will return unformatted text
				}
			}
			else
			{
				// With no scripting there is a default description: server version 110 and
				// case-insensitive names, all kept in sync.
				m_dbDescription = new DbDescription();
				m_dbDescription.ServerVersion = 110;
				m_dbDescription.IsCaseInsensitive = m_objectComparer.IsCaseInsensitive = m_isCaseInsensitive = true;
				this.m_objects = new SortedCollection<ObjectItem>();
			}
		}

		protected void SetDbDescription(DbDescription value)
		{
			m_dbDescription = value;
		}

		protected void SetMaxObjectId(int id)
		{
			if (m_maxObjectId < id)
			{
				m_maxObjectId = id;
			}
		}

		// Loads the list of databases names on this instance of SQL Server
		private void LoadDatabases()
		{
			if (Scripting != null && Scripting.Databases != null)
			{
				m_databases = new List<string>();

				foreach (DbDescription databaseDescr in Scripting.Databases)
				{
					m_databases.Add(databaseDescr.Name);
				}

				// The list is sorted with OrdinalIgnoreCase because ExistDatabase binary-searches
				// with that same comparer. Any other order would make lookups unreliable.
				m_databases.Sort(StringComparer.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Checks does the given database name exist on this SQL Server instance.
		/// </summary>
		/// <param name = "databaseName">Database name.</param>
		/// <returns>True if exist.</returns>
		internal virtual bool ExistDatabase(string databaseName)
		{
			if (m_databases == null)
			{
				return false;
			}
			// This returns false before any databases are loaded. It also ignores case regardless
			// of the database's case rules.
			return m_databases.BinarySearch(databaseName, StringComparer.OrdinalIgnoreCase) >= 0;
		}

		internal void SetDatabases(List<string> databases)
		{
			if (databases == null)
			{
				return;
			}
			if (m_databases == null)
			{
				m_databases = new List<string>();
			}

			// The list is replaced, not merged, and re-sorted to keep the binary search in
			// ExistDatabase valid.
			m_databases.Clear();
			m_databases.AddRange(databases);
			m_databases.Sort(StringComparer.OrdinalIgnoreCase);
		}

		#region IComparer<string> Members

		public int Compare(string x, string y)
		{
			if (!m_isCaseInsensitive)
			{
				// Case-sensitive databases compare ordinally. Case-insensitive ones use
				// StringHelper, matching Equals and GetHashCode below.
				return string.CompareOrdinal(x, y);
			}

			return StringHelper.CaseInsensitiveCompareString(x, y);
		}

		#endregion

		#region IEqualityComparer<string> Members

		public bool Equals(string x, string y)
		{
			if (!m_isCaseInsensitive)
			{
				return string.Equals(x, y, StringComparison.Ordinal);
			}

			return StringHelper.CaseInsensitiveEqualsString(x, y);
		}

		public int GetHashCode(string obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			if (!m_isCaseInsensitive)
			{
				return obj.GetHashCode();
			}

			return StringHelper.GetCaseInsensitiveHash(obj);
		}

		internal int EvaluateHashCode(ObjectName obj)
		{
			if (m_isCaseInsensitive)
			{
				// The name is upper-cased with the invariant culture before hashing, so case
				// variants produce the same hash when names are case-insensitive. Only the name
				// part feeds the hash.
				return obj.Name.ToUpper(CultureInfo.InvariantCulture).GetHashCode();
			}

			return obj.Name.GetHashCode();
		}

		#endregion

		#region IEqualityComparer<ObjectName> Members

		public bool Equals(ObjectName x, ObjectName y)
		{
			if (x == null || y == null)
			{
				// A null on either side is never equal, not even null to null.
				return false;
			}

			return x.EqualsInSelect(y, this);
		}

		public int GetHashCode(ObjectName obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			return obj.GetHashCode(this);
		}

		#endregion

		#endregion

		internal virtual List<ScriptAction> ConvertToScriptActions()
		{
			// The actions are built once and cached. Objects added later do not appear in them.
			if (m_actions == null)
			{
				m_actions = new List<ScriptAction>();

				// Every action shares this one location with int.MinValue in each field.
				Location tempLocation = new Location(int.MinValue, int.MinValue, int.MinValue);

				foreach (ObjectItem item in this.Objects)
				{
					CreateObjectAction action = new CreateObjectAction();
					action.Location = tempLocation;
					action.Database = Description.Name;
					action.Schema = item.Schema;
					action.Name = item.Name;
					action.ObjectType = item.ObjectType;
					action.SetIsCaseInsensitiveObject(item.IsCaseInsensitiveObject);
					action.BaseObjectName = item.BaseObjectName;

					foreach (ColumnItem column in item.Columns)
					{
						action.AddColumn(column.Name, column.ColumnType);
					}

					action.SetParameterCount(item.ParametersCount);

					m_actions.Add(action);
				}
			}

			return m_actions;
		}

		internal void DetermineServerVersion()
		{
			if (this.Scripting != null)
			{
				if (this.Description != null)
				{
					// Checks run from highest to lowest, so the first threshold reached wins. For
					// example, 115 gives Sql2012 and 100 gives Sql2008.
					if (this.Description.ServerVersion >= 120)
					{
						this.m_serverVersion = ServerVersion.Sql2014;
						return;
					}
					//Set the server version based on the description object
					if (this.Description.ServerVersion >= 110)
					{
						this.m_serverVersion = ServerVersion.Sql2012;
						return;
					}
					else if (this.Description.ServerVersion >= 100)
					{
						this.m_serverVersion = ServerVersion.Sql2008;
						return;
					}
					else if (this.Description.ServerVersion >= 90)
					{
						this.m_serverVersion = ServerVersion.Sql2005;
						return;
					}
					else if (this.Description.ServerVersion >= 80)
					{
						this.m_serverVersion = ServerVersion.Sql2000;
						return;
					}
					else if (this.Description.ServerVersion >= -110)
					{
						this.m_serverVersion = ServerVersion.Azure11;
						return;
					}
					else if (this.Description.ServerVersion >= -120)
					{
						this.m_serverVersion = ServerVersion.Azure12;
						return;
					}
				}
				else
				{
					//Set the server version by the script name
					if (this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql70 ||
						this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2000)
					{
						this.m_serverVersion = ServerVersion.Sql2000;
						return;
					}
					else if (this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2005)
					{
						this.m_serverVersion = ServerVersion.Sql2005;
						return;
					}
					else if (this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2008)
					{
						this.m_serverVersion = ServerVersion.Sql2008;
						return;
					}
					else if (this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2012)
					{
						this.m_serverVersion = ServerVersion.Sql2012;
						return;
					}
					else if (this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.Sql2014)
					{
						this.m_serverVersion = ServerVersion.Sql2014;
						return;
					}
					else if (this.Scripting.FormatProvider.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure)
					{
						this.m_serverVersion = ServerVersion.Azure11;
						return;
					}
				}
			}
		}
	}
}
