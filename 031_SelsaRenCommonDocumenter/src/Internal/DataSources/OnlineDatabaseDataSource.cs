/*
 * Supplies the metadata a documenter needs for one live SQL Server database, pulling object lists
 * from an in-memory scripting model and the remaining details from queries run on the connection
 * opened by the base class. Each object list is filtered through the supplied Filter once and
 * cached, and each lookup (by id, name, schema, owner or permission holder) builds its dictionary
 * on first use and reuses it afterwards. Sizes, statistics, dependencies, function parameters,
 * determinism, pinned tables and procedure result shapes are queried on demand and kept in the
 * private dictionaries and sorted lists. Query failures for statistics and dependencies are handed
 * to DocumentGenerator.AddError rather than thrown, and size lookups fall back to "N/A", so one
 * bad object does not stop the rest of the document.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Documenter.Exceptions;
using SelsaRen.Common.Documenter.Helpers;

#endregion

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
	/// <summary>
	/// Combines the base class's query helpers with the IDatabaseDatasource contract; every cache
	/// below is filled lazily and never cleared, so results reflect the database and model as they
	/// stood at first access.
	/// </summary>
	internal class OnlineDatabaseDataSource : BaseSqlServerDataSource, IDatabaseDatasource
	{
		#region Fields

		/// <summary>
		/// Object classes for which LoadSqlDependencies runs sp_depends; any other class gets empty
		/// parent and child lists without a query.
		/// </summary>
		private static readonly SqlObjClass[] loadDependenciesTypes;

		private readonly Filter m_filter;
		private readonly ServerDataSource m_server;
		/// <summary>
		/// Dependency results keyed by object id; each entry holds both the parent list and the
		/// child list, filled by SetObjectsCollection.
		/// </summary>
		private readonly SortedDictionary<int, DependencyInformation> m_dependencies = new SortedDictionary<int, DependencyInformation> ();
		private readonly SortedDictionary<int, List<ColumnedSubObject>> m_functionColumns = new SortedDictionary<int, List<ColumnedSubObject>> ();
		private readonly SortedDictionary<int, ColumnedSubObject> m_functionReturnParameters = new SortedDictionary<int, ColumnedSubObject> ();
		/// <summary>
		/// Parameter lengths keyed by (function id, parameter column id), filled only by the
		/// syscolumns path in LoadFunctionInfo.
		/// </summary>
		private readonly SortedDictionary<Pair<int, int>, int> m_parametersLength = new SortedDictionary<Pair<int, int>, int> ();

		private List<SqlObject> m_allUsers;
		private List<SqlObject> m_assemblies;
		private Dictionary<int, SqlObject> m_assemblyById;
		private List<SqlObject> m_asymmetricKeys;
		private List<SqlObject> m_certificates;
		private List<SqlObject> m_contracts;
		private List<SqlObject> m_dataTypes;
		private Dictionary<int, SqlObject> m_dataTypesById;
		private List<SqlObject> m_ddlTriggers;
		private List<SqlObject> m_defaults;
		private List<SqlObject> m_eventNotifications;
		private List<SqlObject> m_fullTextCatalogs;
		private List<SqlObject> m_fullTextStopLists;
		private List<SqlObject> m_functions;
		/// <summary>
		/// Used-page counts keyed by (object id, index id); GetIndexSize multiplies them by 8 to
		/// turn pages into kilobytes.
		/// </summary>
		private SortedDictionary<Pair<int, int>, int> m_indexSize;
		/// <summary>
		/// Kept sorted by LoadObjectIds so IsDeterministicFunction can use BinarySearch.
		/// </summary>
		private List<int> m_isDeterministicFunctions;
		/// <summary>
		/// Guards the single LoadFunctionInfo call shared by GetFunctionColumns, GetParameterLength
		/// and GetReturnParameter.
		/// </summary>
		private bool m_isFunctionInfoLoaded;
		/// <summary>
		/// Sorted ids of pinned tables, searched with BinarySearch in TableIsPinned.
		/// </summary>
		private List<int> m_isPinTables;
		private List<SqlObject> m_messageTypes;
		private Dictionary<int, List<SqlObject>> m_objectsBySchemaId;
		private Dictionary<int, List<SqlObject>> m_objectsByUserId;
		private List<SqlObject> m_partitionFunctions;
		private List<SqlObject> m_partitionSchemes;
		private Dictionary<int, List<SqlPermission>> m_permissionsByOwner;
		private List<SqlObject> m_procedures;
		private List<SqlObject> m_queues;
		private List<SqlObject> m_remoteServiceBindings;
		private List<SqlObject> m_roles;
		private List<SqlObject> m_routes;
		private List<SqlObject> m_rules;
		private List<SqlObject> m_schemas;
		private List<SqlObject> m_searchPropertyLists;
		private List<SqlObject> m_sequences;
		private List<SqlObject> m_services;
		private List<SqlObject> m_symmetricKeys;
		private List<SqlObject> m_synonyms;
		/// <summary>
		/// The three size dictionaries start null and are created by the static UpdateDataSize
		/// overload when the first sp_spaceused result (or "N/A") is stored.
		/// </summary>
		private SortedDictionary<int, string> m_tableDataSize;
		private SortedDictionary<int, string> m_tableIndexSize;
		private SortedDictionary<int, string> m_tableRowsCount;
		private List<SqlObject> m_tables;
		private List<SqlObject> m_triggers;
		private Dictionary<int, SqlObject> m_userAndRolesById;
		private Dictionary<string, SqlObject> m_userAndRolesByName;
		private List<SqlObject> m_users;
		private List<SqlObject> m_views;
		private List<SqlObject> m_xmlSchemaCollections;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Builds the set of object classes that support dependency loading once for all instances.
		/// </summary>
		static OnlineDatabaseDataSource ()
		{
			loadDependenciesTypes = new[] {
				SqlObjClass.Assembly,
				SqlObjClass.Default,
				SqlObjClass.Function,
				SqlObjClass.Procedure,
				SqlObjClass.Rule,
				SqlObjClass.Table,
				SqlObjClass.Trigger,
				SqlObjClass.View
			};
		}

		/// <summary>
		/// The scripting model and filter are stored without checks; every collection property and
		/// lookup below dereferences them, so both must be non-null.
		/// </summary>
		internal OnlineDatabaseDataSource (ServerDataSource server, Scripting.Scripting scripting, Filter filter, string connectionString)
			: base (connectionString)
		{
			InternalScripting = scripting;
			m_server = server;
			m_filter = filter;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Copies every user from the scripting model without applying the filter, unlike Users,
		/// which returns only filtered users.
		/// </summary>
		public List<SqlObject> AllUsers
		{
			get
			{
				if (m_allUsers == null)
				{
					m_allUsers = new List<SqlObject> ();
					foreach (SqlObject user in InternalScripting.Users)
					{
						m_allUsers.Add (user);
					}
				}
				return m_allUsers;
			}
		}

		/// <summary>
		/// Like the other List properties that call FillCollection, this filters the scripting
		/// collection once and then returns the same cached list, so a caller that modifies the
		/// list changes what later callers see.
		/// </summary>
		public List<SqlObject> Assemblies
		{
			get
			{
				if (m_assemblies == null)
				{
					m_assemblies = FillCollection (InternalScripting.Assemblies);
				}
				return m_assemblies;
			}
		}

		public List<SqlObject> AsymmetricKeys
		{
			get
			{
				if (m_asymmetricKeys == null)
				{
					m_asymmetricKeys = FillCollection (InternalScripting.AsymmetricKeys);
				}
				return m_asymmetricKeys;
			}
		}

		public List<SqlObject> Certificates
		{
			get
			{
				if (m_certificates == null)
				{
					m_certificates = FillCollection (InternalScripting.Certificates);
				}
				return m_certificates;
			}
		}

		public List<SqlObject> Contracts
		{
			get
			{
				if (m_contracts == null)
				{
					m_contracts = FillCollection (InternalScripting.Contracts);
				}
				return m_contracts;
			}
		}

		public DatabaseSourceType DatabaseType
		{
			get { return DatabaseSourceType.Online; }
		}

		public int DatabaseVersion
		{
			get { return InternalScripting.Description.Version; }
		}

		public List<SqlObject> DataTypes
		{
			get
			{
				if (m_dataTypes == null)
				{
					m_dataTypes = FillCollection (InternalScripting.DataTypes);
				}
				return m_dataTypes;
			}
		}

		public List<SqlObject> DdlTriggers
		{
			get
			{
				if (m_ddlTriggers == null)
				{
					m_ddlTriggers = FillCollection (InternalScripting.DDLTriggers);
				}
				return m_ddlTriggers;
			}
		}

		public List<SqlObject> Defaults
		{
			get
			{
				if (m_defaults == null)
				{
					m_defaults = FillCollection (InternalScripting.Defaults);
				}
				return m_defaults;
			}
		}

		public List<SqlObject> EventNotifications
		{
			get
			{
				if (m_eventNotifications == null)
				{
					m_eventNotifications = FillCollection (InternalScripting.EventNotifications);
				}
				return m_eventNotifications;
			}
		}

		public List<SqlObject> FullTextCatalogs
		{
			get
			{
				if (m_fullTextCatalogs == null)
				{
					m_fullTextCatalogs = FillCollection (InternalScripting.FulltextCatalogs);
				}
				return m_fullTextCatalogs;
			}
		}

		public List<SqlObject> FullTextStopLists
		{
			get
			{
				if (m_fullTextStopLists == null)
				{
					m_fullTextStopLists = FillCollection (InternalScripting.FulltextStopLists);
				}
				return m_fullTextStopLists;
			}
		}

		public List<SqlObject> Functions
		{
			get
			{
				if (m_functions == null)
				{
					m_functions = FillCollection (InternalScripting.Functions);
				}
				return m_functions;
			}
		}

		/// <summary>
		/// Indexes the filtered Assemblies list, so an assembly excluded by the filter is not found
		/// here and yields null; a repeated id keeps the last assembly because the indexer
		/// overwrites.
		/// </summary>
		public SqlObject GetAssemblyById (int assemblyId)
		{
			if (m_assemblyById == null)
			{
				m_assemblyById = new Dictionary<int, SqlObject> ();
				foreach (SqlObject assembly in Assemblies)
				{
					m_assemblyById[assembly.Id] = assembly;
				}
			}

			SqlObject result;
			if (!m_assemblyById.TryGetValue (assemblyId, out result))
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Unlike GetAssemblyById this indexes the unfiltered DataTypes of the scripting model, and
		/// uses Add, so two types with the same id make the first call throw ArgumentException.
		/// </summary>
		public SqlObject GetDataTypeById (int id)
		{
			if (m_dataTypesById == null)
			{
				m_dataTypesById = new Dictionary<int, SqlObject> ();
				foreach (SqlObject type in InternalScripting.DataTypes)
				{
					m_dataTypesById.Add (type.Id, type);
				}
			}

			SqlObject result;
			if (!m_dataTypesById.TryGetValue (id, out result))
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Resolves through the scripting model's top-level object lookup without consulting the
		/// filter.
		/// </summary>
		public SqlObject GetDefaultById (int defaultId)
		{
			return InternalScripting.GetTopObjectById (defaultId);
		}

		/// <summary>
		/// On servers where IsSql2005Compatible is true LoadFunctionInfo loads nothing, so this
		/// returns a new empty list for every function id.
		/// </summary>
		public List<ColumnedSubObject> GetFunctionColumns (int functionId)
		{
			if (!m_isFunctionInfoLoaded)
			{
				LoadFunctionInfo ();
				m_isFunctionInfoLoaded = true;
			}

			if (!m_functionColumns.ContainsKey (functionId))
			{
				return new List<ColumnedSubObject> ();
			}
			return m_functionColumns[functionId];
		}

		/// <summary>
		/// Missing keys, including every index when loading failed, count as 0 pages; otherwise
		/// pages become kilobytes, e.g. 25 used pages yield 200.
		/// </summary>
		public int GetIndexSize (int objectId, int indexId)
		{
			if (m_indexSize == null)
			{
				LoadIndexSize ();
			}

			int size;
			if (!m_indexSize.TryGetValue (new Pair<int, int> (objectId, indexId), out size))
			{
				size = 0;
			}
			return size * 8;
		}

		/// <summary>
		/// Returns the public role for any object plus each role whose Members contains the
		/// object's name; roles that are not SqlRole instances are skipped.
		/// </summary>
		public IEnumerable<SqlObject> GetListAssignedRoles (SqlObject obj)
		{
			var result = new List<SqlObject> ();
			foreach (SqlObject dbRole in InternalScripting.Roles)
			{
				var role = dbRole as SqlRole;
				if (role == null)
				{
					continue;
				}
				if (GeneralHelper.RoleIsPublic (role) || role.Members.ContainsKey (obj.Name))
				{
					result.Add (dbRole);
				}
			}
			return result;
		}

		/// <summary>
		/// Only objects implementing ISql2005SchemaScopedObject are grouped; an unknown schema id
		/// gets a fresh empty list that is not cached, while a known one returns the shared cached
		/// list.
		/// </summary>
		public List<SqlObject> GetObjectsBySchemaId (int schemaId)
		{
			if (m_objectsBySchemaId == null)
			{
				m_objectsBySchemaId = new Dictionary<int, List<SqlObject>> ();
				foreach (SqlObject obj in InternalScripting.Objects)
				{
					var schemaScoped = obj as ISql2005SchemaScopedObject;
					if (schemaScoped == null)
					{
						continue;
					}
					List<SqlObject> objects;
					if (!m_objectsBySchemaId.TryGetValue (schemaScoped.SchemaId, out objects))
					{
						objects = new List<SqlObject> ();
						m_objectsBySchemaId.Add (schemaScoped.SchemaId, objects);
					}
					objects.Add (obj);
				}
			}

			List<SqlObject> result;
			if (!m_objectsBySchemaId.TryGetValue (schemaId, out result))
			{
				return new List<SqlObject> ();
			}
			return result;
		}

		/// <summary>
		/// Objects whose owner cannot be resolved (GetUserIdBySqlObject returns -1) are left out of
		/// every group.
		/// </summary>
		public List<SqlObject> GetObjectsByUserId (int userId)
		{
			if (m_objectsByUserId == null)
			{
				m_objectsByUserId = new Dictionary<int, List<SqlObject>> ();
				foreach (SqlObject obj in InternalScripting.Objects)
				{
					int ownerId = GetUserIdBySqlObject (obj);
					if (ownerId < 0)
					{
						continue;
					}

					List<SqlObject> objects;
					if (!m_objectsByUserId.TryGetValue (ownerId, out objects))
					{
						objects = new List<SqlObject> ();
						m_objectsByUserId.Add (ownerId, objects);
					}
					objects.Add (obj);
				}
			}

			List<SqlObject> result;
			if (m_objectsByUserId.TryGetValue (userId, out result))
			{
				return result;
			}
			return new List<SqlObject> ();
		}

		/// <summary>
		/// Groups every permission of every model object by the permission's UserId, so the owner
		/// argument is matched by its Id against grantees, not against object owners.
		/// </summary>
		public IEnumerable GetOwnerPermissions (ISqlObject owner)
		{
			if (m_permissionsByOwner == null)
			{
				m_permissionsByOwner = new Dictionary<int, List<SqlPermission>> ();
				foreach (SqlObject obj in InternalScripting.Objects)
				{
					foreach (SqlPermission permission in obj.Permissions)
					{
						List<SqlPermission> permissions;
						if (!m_permissionsByOwner.TryGetValue (permission.UserId, out permissions))
						{
							permissions = new List<SqlPermission> ();
							m_permissionsByOwner.Add (permission.UserId, permissions);
						}
						permissions.Add (permission);
					}
				}
			}

			List<SqlPermission> result;
			if (!m_permissionsByOwner.TryGetValue (owner.Id, out result))
			{
				return new List<SqlPermission> ();
			}
			return result;
		}

		/// <summary>
		/// Returns 0 both for an unknown pair and whenever function info was not loaded, which is
		/// the case on servers where IsSql2005Compatible is true.
		/// </summary>
		public int GetParameterLength (int functionId, int parameterId)
		{
			if (!m_isFunctionInfoLoaded)
			{
				LoadFunctionInfo ();
				m_isFunctionInfoLoaded = true;
			}

			var ids = new Pair<int, int> (functionId, parameterId);
			if (!m_parametersLength.ContainsKey (ids))
			{
				return 0;
			}
			return m_parametersLength[ids];
		}

		/// <summary>
		/// Calls the procedure with one NULL per parameter under SET FMTONLY ON, which makes SQL
		/// Server return result-set metadata without running the body; each result set with columns
		/// becomes one list of SqlColumn.
		/// </summary>
		public List<List<SqlColumn>> GetProcedureRecordsets (SqlProcedure procedure)
		{
			List<List<SqlColumn>> recordsets = new List<List<SqlColumn>> ();

			StringBuilder builder = new StringBuilder ();
			builder.AppendFormat ("EXEC {0} ", procedure.QualifiedName);
			// Only the parameter count matters here: three parameters produce "EXEC dbo.p NULL,
			// NULL, NULL", and zero parameters produce just "EXEC dbo.p ".
			for (int i = procedure.Parameters.Count - 1; i >= 0; --i)
			{
				builder.Append ("NULL");
				if (i > 0)
					builder.Append (", ");
			}

			try
			{
				ExecuteNonquery ("SET FMTONLY ON");

				using (SqlDataReader reader = ExecuteQuery (builder.ToString ()))
				{
					do
					{
						// Result sets with no fields are skipped, so the returned list holds only
						// recordsets that actually describe columns.
						if (reader.FieldCount != 0)
						{
							var recordset = new List<SqlColumn> ();
							recordsets.Add (recordset);

							foreach (DataRow row in reader.GetSchemaTable ().Rows)
							{
								var column = new SqlColumn ();
								column.Name = row["ColumnName"].ToString ();
								if (string.IsNullOrEmpty (column.Name))
								{
									column.Name = "(No column name)";
								}
								column.NativeTypeName = row["DataTypeName"].ToString ();
								// ColumnSize comes from the schema table; FixColumnLength rewrites
								// the max-length nvarchar value before it is stored.
								column.Length = FixColumnLength (column.NativeTypeName, (int)row["ColumnSize"]);
								column.Parent = procedure;
								recordset.Add (column);
							}
						}
					}
					while (reader.NextResult ());
				}
			}
			catch (SqlException)
			{
				/*NOTE: sp can point to nonexisting table*/
			}
			finally
			{
				// Runs whether or not the query failed, so the connection does not stay in
				// metadata-only mode for later queries.
				ExecuteNonquery ("SET FMTONLY OFF");
			}

			return recordsets;
		}

		/// <summary>
		/// Returns null when the function has no return parameter row or when function info was not
		/// loaded on this server.
		/// </summary>
		public ColumnedSubObject GetReturnParameter (int functionId)
		{
			if (!m_isFunctionInfoLoaded)
			{
				LoadFunctionInfo ();
				m_isFunctionInfoLoaded = true;
			}

			if (!m_functionReturnParameters.ContainsKey (functionId))
			{
				return null;
			}
			return m_functionReturnParameters[functionId];
		}

		public SqlObject GetRuleById (int ruleId)
		{
			return InternalScripting.GetTopObjectById (ruleId);
		}

		/// <summary>
		/// UpdateDataSize fills all three size dictionaries from one sp_spaceused call, so asking
		/// for data size also caches index size and row count for the table.
		/// </summary>
		public string GetTableDataSize (SqlTable table)
		{
			UpdateDataSize (m_tableDataSize, table);
			return m_tableDataSize[table.Id];
		}

		public string GetTableIndexSize (SqlTable table)
		{
			UpdateDataSize (m_tableIndexSize, table);
			return m_tableIndexSize[table.Id];
		}

		public string GetTableRowsCount (SqlTable table)
		{
			UpdateDataSize (m_tableRowsCount, table);
			return m_tableRowsCount[table.Id];
		}

		/// <summary>
		/// Users are added before roles with Add, so a user and a role sharing an id make the first
		/// call throw ArgumentException instead of choosing one.
		/// </summary>
		public SqlObject GetUserOrRole (int ownerId)
		{
			if (m_userAndRolesById == null)
			{
				m_userAndRolesById = new Dictionary<int, SqlObject> ();
				foreach (SqlObject dbUser in InternalScripting.Users)
				{
					m_userAndRolesById.Add (dbUser.Id, dbUser);
				}
				foreach (SqlObject dbRole in InternalScripting.Roles)
				{
					m_userAndRolesById.Add (dbRole.Id, dbRole);
				}
			}

			SqlObject result;
			if (!m_userAndRolesById.TryGetValue (ownerId, out result))
			{
				return null;
			}
			return result;
		}

		/// <summary>
		/// Name lookup uses the default case-sensitive string comparer, and a user and role with
		/// the same name make the first call throw, as in the id overload.
		/// </summary>
		public SqlObject GetUserOrRole (string name)
		{
			if (m_userAndRolesByName == null)
			{
				m_userAndRolesByName = new Dictionary<string, SqlObject> ();
				foreach (SqlObject dbUser in InternalScripting.Users)
				{
					m_userAndRolesByName.Add (dbUser.Name, dbUser);
				}
				foreach (SqlObject dbRole in InternalScripting.Roles)
				{
					m_userAndRolesByName.Add (dbRole.Name, dbRole);
				}
			}

			SqlObject result;
			if (!m_userAndRolesByName.TryGetValue (name, out result))
			{
				return null;
			}
			return result;
		}

		public Scripting.Scripting InternalScripting { get; }

		public bool IsAzureCompatible
		{
			get { return InternalScripting.Description.ServerVersion <= -110; }
		}

		/// <summary>
		/// The id list is loaded once and sorted, so each check is a binary search.
		/// </summary>
		public bool IsDeterministicFunction (int functionId)
		{
			if (m_isDeterministicFunctions == null)
			{
				LoadIsDetermenistic ();
			}
			return m_isDeterministicFunctions.BinarySearch (functionId) >= 0;
		}

		public bool IsSql2005Compatible
		{
			get { return InternalScripting.Description.ServerVersion >= 90; }
		}

		public bool IsSql2008Compatible
		{
			get { return InternalScripting.Description.ServerVersion >= 100; }
		}

		public bool IsSql2012Compatible
		{
			get { return InternalScripting.Description.ServerVersion >= 110; }
		}

		public bool IsSql2014Compatible
		{
			get { return InternalScripting.Description.ServerVersion >= 120; }
		}

		public bool IsSql2016Compatible
		{
			get { return InternalScripting.Description.ServerVersion >= 130; }
		}

		/// <summary>
		/// Reads the STAT_HEADER row of DBCC SHOW_STATISTICS for the index; returns null when no
		/// row comes back or when the query fails, and only the failure case is reported.
		/// </summary>
		public IndexStatistics LoadIndexStatistics (SqlSubObject index, DocOptions options)
		{
			IndexStatistics indexStatistics = new IndexStatistics ();

			string indexOwner = GeneralHelper.GetQualifiedObjectName (index.Parent as SqlObject, options);
			string indexName = index.Name;

			// Owner and index names are embedded as string literals, so EscapeLiteral doubles any
			// single quote in them first.
			var query = string.Format (CultureInfo.InvariantCulture,
										@"DBCC SHOW_STATISTICS ('{0}', '{1}') WITH STAT_HEADER",
										EscapeLiteral (indexOwner),
										EscapeLiteral (indexName));

			Exception exception = null;

			try
			{
				using (SqlDataReader reader = ExecuteQuery (query))
				{
					// A successful fill returns at once, skipping the error handling after the
					// try.
					if (FillIndexStatistics (reader, indexStatistics))
					{
						return indexStatistics;
					}
				}
			}
			catch (InvalidOperationException exc)
			{
				exception = exc;
			}
			catch (SqlException exc)
			{
				exception = exc;
			}

			if (exception != null)
			{
				// The error is recorded with the qualified name of the owning table and the method
				// carries on to return null.
				DocumentGenerator.AddError (new QueryException (Resources.ERROR_CANT_LOAD_TABLE_STATISTICS, exception, indexOwner));
			}

			return null;
		}

		/// <summary>
		/// Each element is cast to SqlTable, so the list must hold only tables; a failing table is
		/// reported and skipped while the others are still processed.
		/// </summary>
		public List<TableStatistics> LoadTablesStatistics (List<SqlObject> tables, DocOptions options)
		{
			List<TableStatistics> tablesStatistics = new List<TableStatistics> ();

			foreach (SqlTable table in tables)
			{
				string tableOwner = GeneralHelper.GetQualifiedObjectName (table, options);

				string query = string.Format (CultureInfo.InvariantCulture, "DBCC SHOWCONTIG ('{0}') WITH TABLERESULTS, NO_INFOMSGS", EscapeLiteral (tableOwner));

				Exception exception = null;

				try
				{
					using (SqlDataReader reader = ExecuteQuery (query))
					{
						var tableStatistics = new TableStatistics (table);
						// Only tables for which DBCC SHOWCONTIG returned a row are added, so the
						// result can be shorter than the input list.
						if (FillTableStatistics (reader, tableStatistics))
						{
							tablesStatistics.Add (tableStatistics);
						}
					}
				}
				catch (InvalidOperationException exc)
				{
					exception = exc;
				}
				catch (SqlException exc)
				{
					exception = exc;
				}

				if (exception != null)
				{
					DocumentGenerator.AddError (new QueryException (Resources.ERROR_CANT_LOAD_TABLE_STATISTICS, exception, tableOwner));
				}
			}

			return tablesStatistics;
		}

		public List<SqlObject> MessageTypes
		{
			get
			{
				if (m_messageTypes == null)
				{
					m_messageTypes = FillCollection (InternalScripting.MessageTypes);
				}
				return m_messageTypes;
			}
		}

		public string Name
		{
			get { return InternalScripting.Description.Name; }
		}

		public List<SqlObject> PartitionFunctions
		{
			get
			{
				if (m_partitionFunctions == null)
				{
					m_partitionFunctions = FillCollection (InternalScripting.PartitionFunctions);
				}
				return m_partitionFunctions;
			}
		}

		public List<SqlObject> PartitionSchemes
		{
			get
			{
				if (m_partitionSchemes == null)
				{
					m_partitionSchemes = FillCollection (InternalScripting.PartitionSchemes);
				}
				return m_partitionSchemes;
			}
		}

		public List<SqlObject> Procedures
		{
			get
			{
				if (m_procedures == null)
				{
					m_procedures = FillCollection (InternalScripting.Procedures);
				}
				return m_procedures;
			}
		}

		public List<SqlObject> Queues
		{
			get
			{
				if (m_queues == null)
				{
					m_queues = FillCollection (InternalScripting.Queues);
				}
				return m_queues;
			}
		}

		public List<SqlObject> RemoteServiceBindings
		{
			get
			{
				if (m_remoteServiceBindings == null)
				{
					m_remoteServiceBindings = FillCollection (InternalScripting.RemoteServiceBindings);
				}
				return m_remoteServiceBindings;
			}
		}

		public List<SqlObject> Roles
		{
			get
			{
				if (m_roles == null)
				{
					m_roles = FillCollection (InternalScripting.Roles);
				}
				return m_roles;
			}
		}

		public List<SqlObject> Routes
		{
			get
			{
				if (m_routes == null)
				{
					m_routes = FillCollection (InternalScripting.Routes);
				}
				return m_routes;
			}
		}

		public List<SqlObject> Rules
		{
			get
			{
				if (m_rules == null)
				{
					m_rules = FillCollection (InternalScripting.Rules);
				}
				return m_rules;
			}
		}

		public List<SqlObject> Schemas
		{
			get
			{
				if (m_schemas == null)
				{
					m_schemas = FillCollection (InternalScripting.Schemas);
				}
				return m_schemas;
			}
		}

		public List<SqlObject> SearchPropertyLists
		{
			get
			{
				if (m_searchPropertyLists == null)
				{
					m_searchPropertyLists = FillCollection (InternalScripting.SearchPropertyLists);
				}
				return m_searchPropertyLists;
			}
		}

		public List<SqlObject> Sequences
		{
			get
			{
				if (m_sequences == null)
				{
					m_sequences = FillCollection (InternalScripting.Sequences);
				}
				return m_sequences;
			}
		}

		public string Server { get; }

		public int ServerVersion
		{
			get { return InternalScripting.Description.ServerVersion; }
		}

		public List<SqlObject> Services
		{
			get
			{
				if (m_services == null)
				{
					m_services = FillCollection (InternalScripting.Services);
				}
				return m_services;
			}
		}

		public List<SqlObject> SymmetricKeys
		{
			get
			{
				if (m_symmetricKeys == null)
				{
					m_symmetricKeys = FillCollection (InternalScripting.SymmetricKeys);
				}
				return m_symmetricKeys;
			}
		}

		public List<SqlObject> Synonyms
		{
			get
			{
				if (m_synonyms == null)
				{
					m_synonyms = FillCollection (InternalScripting.Synonyms);
				}
				return m_synonyms;
			}
		}

		/// <summary>
		/// The pinned-table list is loaded once on first call; on servers above version 80 it is
		/// empty, so this is always false there.
		/// </summary>
		public bool TableIsPinned (int tableId)
		{
			if (m_isPinTables == null)
			{
				LoadTableIsPinned ();
			}
			return m_isPinTables.BinarySearch (tableId) >= 0;
		}

		public List<SqlObject> Tables
		{
			get
			{
				if (m_tables == null)
				{
					m_tables = FillCollection (InternalScripting.Tables);
				}
				return m_tables;
			}
		}

		public List<SqlObject> Triggers
		{
			get
			{
				if (m_triggers == null)
				{
					m_triggers = FillCollection (InternalScripting.Triggers);
				}
				return m_triggers;
			}
		}

		public List<SqlObject> Users
		{
			get
			{
				if (m_users == null)
				{
					m_users = FillCollection (InternalScripting.Users);
				}
				return m_users;
			}
		}

		public List<SqlObject> Views
		{
			get
			{
				if (m_views == null)
				{
					m_views = FillCollection (InternalScripting.Views);
				}
				return m_views;
			}
		}

		public List<SqlObject> XmlSchemaCollections
		{
			get
			{
				if (m_xmlSchemaCollections == null)
				{
					m_xmlSchemaCollections = FillCollection (InternalScripting.XmlSchemaCollections);
				}
				return m_xmlSchemaCollections;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Reads every syscolumns row of objects with the given xtypes and turns each into a
		/// ColumnedSubObject, resolving type names through a systypes map loaded first.
		/// </summary>
		private List<ColumnedSubObject> CreateColumnedSubObjects (IEnumerable<string> objectTypes)
		{
			var objects = new List<ColumnedSubObject> ();

			Dictionary<int, string> types = LoadTypes ();

			SqlDataReader reader = ExecuteQuery (CreateColumnedSubObjectsQuery (objectTypes));
			while (reader.Read ())
			{
				objects.Add (ReadColumnedSubObject (reader, types));
			}
			reader.Close ();

			return objects;
		}

		/// <summary>
		/// Joins the types into one OR condition, e.g. P and IF give " OR xtype = 'P' OR xtype =
		/// 'IF'", and the leading four characters " OR " are then removed so the clause starts with
		/// xtype.
		/// </summary>
		private static string CreateColumnedSubObjectsQuery (IEnumerable<string> objectTypes)
		{
			var typesFilter = new StringBuilder ();

			foreach (string objectType in objectTypes)
			{
				typesFilter.AppendFormat (" OR xtype = '{0}'", objectType);
			}

			if (typesFilter.Length > 0)
			{
				typesFilter.Remove (0, 4);
			}

			return string.Format (CultureInfo.InvariantCulture,
										@"select
				id, name, xtype, xusertype, length, colid
				from syscolumns
				where number < 2 and id in (select id from sysobjects where {0})", typesFilter);
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a T-SQL string literal, e.g. a'b
		/// becomes a''b; null passes through as null.
		/// </summary>
		private static string EscapeLiteral (string value)
		{
			return value == null ? null : value.Replace ("'", "''");
		}

		/// <summary>
		/// The column name match is ordinal, so it is case-sensitive.
		/// </summary>
		private static bool ExistsColumn (IDataRecord reader, string columnName)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (string.Compare (reader.GetName (i), columnName, StringComparison.Ordinal) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps each object that the filter accepts for this server and model, preserving the
		/// source order.
		/// </summary>
		private List<SqlObject> FillCollection (IObjectsCollection sourceCollection)
		{
			var list = new List<SqlObject> ();
			foreach (SqlObject obj in sourceCollection)
			{
				if (m_filter.IsFilteredObject (m_server, InternalScripting, obj))
				{
					list.Add (obj);
				}
			}
			return list;
		}

		/// <summary>
		/// Reads only the first row of the result; returns false when there is none so the caller
		/// can report no statistics.
		/// </summary>
		private static bool FillIndexStatistics (IDataReader reader, IndexStatistics indexStatistics)
		{
			if (!reader.Read ())
			{
				return false;
			}

			var dateFormats = new string[] { "dd/MM/yyyy HH:mm:ss", "d/M/yyyy HH:mm:ss",
			"yyyy-MM-dd HH:mm:ss", "dd.MM.yyyy HH:mm:ss",
			"d.M.yyyy HH:mm:ss",       "yyyy-M-d HH:mm:ss",
			"MMMM-dd-yy HH:mm:ss",     "MMMM d, yyyy HH:mm:ss",
			"MMMM dd, yyyy HH:mm:ss",  "yyyy.MM.dd HH:mm:ss",
			"yyyy.M.d HH:mm:ss",       "MM/dd/yyyy hh:mm:ss tt",
			"M/d/yyyy hh:mm:ss tt",    "dd/MM/yyyy hh:mm:ss tt",
			"d/M/yyyy hh:mm:ss tt",    "d/M/yyyy h:mm:ss tt",
			"d/MM/yyyy h:mm:ss tt",    "M/d/yyyy h:mm:ss tt",
			"MM/dd/yyyy h:mm:ss tt",   "MM/dd/yyyy HH:mm:ss",
			"yyyy-MM-dd hh:mm:ss tt",  "yyyy-M-d hh:mm:ss tt",
			"MMMM-dd-yy hh:mm:ss tt",  "MMMM d, yyyy hh:mm:ss tt",
			"MMMM dd, yyyy hh:mm:ss tt", "yyyy.MM.dd hh:mm:ss tt",
			"yyyy.M.d hh:mm:ss tt",      "MMM dd yyyy hh:mmtt",
			"MMM d yyyy h:mmtt"};
			object update = reader["Updated"];
			DateTime updated;
			object averageKeyLength = reader["Average Key Length"];
			object desnity = reader["Density"];
			object rows = reader["Rows"];
			object rowsSampled = reader["Rows Sampled"];
			object steps = reader["Steps"];

			// Double spaces are collapsed before matching because every format expects single
			// spaces; a value matching none of the formats leaves Updated null instead of failing.
			if (DateTime.TryParseExact (update.ToString ().Replace ("  ", " "), dateFormats,
				CultureInfo.InvariantCulture, DateTimeStyles.None, out updated))
			{
				indexStatistics.Updated = updated;
			}
			else
			{
				indexStatistics.Updated = null;
			}

			// Each numeric column maps DBNull to null and otherwise converts with the invariant
			// culture into the nullable property type.
			indexStatistics.AverageKeyLength = (averageKeyLength == DBNull.Value)
																						? (double?)null
																						: Convert.ToDouble (averageKeyLength, CultureInfo.InvariantCulture);
			indexStatistics.Density = (desnity == DBNull.Value)
																					? (double?)null
																					: Convert.ToDouble (desnity, CultureInfo.InvariantCulture);
			indexStatistics.Rows = (rows == DBNull.Value)
																	? (long?)null
																	: Convert.ToInt64 (rows, CultureInfo.InvariantCulture);
			indexStatistics.RowsSampled = (rowsSampled == DBNull.Value)
																				? (long?)null
																				: Convert.ToInt64 (rowsSampled, CultureInfo.InvariantCulture);
			indexStatistics.Steps = (steps == DBNull.Value)
																? (short?)null
																: Convert.ToInt16 (steps, CultureInfo.InvariantCulture);

			return true;
		}

		/// <summary>
		/// Reads only the first row; unlike the index variant no DBNull check is made, so every
		/// listed column must hold a convertible value.
		/// </summary>
		private static bool FillTableStatistics (IDataReader reader, TableStatistics tableStatistics)
		{
			if (!reader.Read ())
			{
				return false;
			}

			tableStatistics.ExtentsCount = Convert.ToInt64 (reader["Extents"], CultureInfo.InvariantCulture);
			tableStatistics.Switches = Convert.ToInt64 (reader["ExtentSwitches"], CultureInfo.InvariantCulture);
			tableStatistics.ScanDensity = Convert.ToDouble (reader["ScanDensity"], CultureInfo.InvariantCulture);
			tableStatistics.BestCount = Convert.ToInt64 (reader["BestCount"], CultureInfo.InvariantCulture);
			tableStatistics.ActualCount = Convert.ToInt64 (reader["ActualCount"], CultureInfo.InvariantCulture);
			tableStatistics.LogicalFragmentation = Convert.ToDouble (reader["LogicalFragmentation"], CultureInfo.InvariantCulture);
			tableStatistics.ExtentFragmentation = Convert.ToDouble (reader["ExtentFragmentation"], CultureInfo.InvariantCulture);
			tableStatistics.PagesCount = Convert.ToInt64 (reader["Pages"], CultureInfo.InvariantCulture);
			tableStatistics.AveragePageDensity = Convert.ToDouble (reader["AveragePageDensity"], CultureInfo.InvariantCulture);
			tableStatistics.AverageFreeBytes = Convert.ToDouble (reader["AverageFreeBytes"], CultureInfo.InvariantCulture);
			tableStatistics.ForwardedRecordsCount = Convert.ToInt64 (reader["ForwardedRecords"], CultureInfo.InvariantCulture);
			tableStatistics.RowsCount = Convert.ToInt64 (reader["Rows"], CultureInfo.InvariantCulture);
			tableStatistics.MinimumRecordSize = Convert.ToInt32 (reader["MinimumRecordSize"], CultureInfo.InvariantCulture);
			tableStatistics.MaximumRecordSize = Convert.ToInt32 (reader["MaximumRecordSize"], CultureInfo.InvariantCulture);
			tableStatistics.AverageRecordSize = Convert.ToDouble (reader["AverageRecordSize"], CultureInfo.InvariantCulture);

			return true;
		}

		private static int FixColumnLength (string columnType, int columnLength)
		{
			// Only nvarchar reported with a size of int.MaxValue is rewritten; any other type or
			// length, e.g. nvarchar with 100, passes through unchanged.
			if (string.Compare (columnType, "nvarchar", StringComparison.OrdinalIgnoreCase) == 0 &&
					columnLength == int.MaxValue)
			{
				return 1073741823; /*NOTE: 1073741823 = 2^30 - 1*/
			}

			return columnLength;
		}

		/// <summary>
		/// Each sp_depends row name is split into owner and name and matched against the whole
		/// model by a linear scan; the first match wins and names with no match are dropped.
		/// </summary>
		private List<SqlObject> GetObjectList (SqlDataReader reader)
		{
			var list = new List<SqlObject> ();
			while (reader.Read ())
			{
				string name, owner;
				SqlObjectUtil.ParseFullNameSpDepends (reader["name"].ToString (), out owner, out name);

				SqlObject sqlObject = null;

				foreach (SqlObject o in InternalScripting.Objects)
				{
					if (o.Owner == owner && o.Name == name)
					{
						sqlObject = o;
						break;
					}
				}
				if (sqlObject != null)
				{
					list.Add (sqlObject);
				}
			}
			return list;
		}

		/// <summary>
		/// Dependencies are loaded at most once per object id; after LoadSqlDependencies both sides
		/// are set, so the null branch is reached only if that call left no entry.
		/// </summary>
		private List<SqlObject> GetObjectsCollection (SqlObject obj, bool isParent)
		{
			DependencyInformation dependencies;
			if (!m_dependencies.TryGetValue (obj.Id, out dependencies))
			{
				LoadSqlDependencies (obj);
				m_dependencies.TryGetValue (obj.Id, out dependencies);
			}
			if (dependencies == null)
			{
				return new List<SqlObject> ();
			}
			return (isParent) ? dependencies.Parents : dependencies.Childs;
		}

		/// <summary>
		/// Returns -1 when no owner is found, which callers use to skip the object.
		/// </summary>
		private int GetUserIdBySqlObject (ISqlObject sqlObject)
		{
			int ownerId = -1;

			// From version 90 the explicit owning principal is used, and when it is negative the
			// schema's principal stands in.
			if (InternalScripting.Description.Version >= 90)
			{
				var userOwner = sqlObject as ISql2005SchemaScopedObject;
				if (userOwner != null)
				{
					ownerId = userOwner.OwningPrincipalId;
					if (ownerId < 0)
					{
						ISql2005Schema schema = userOwner.Schema;
						if (schema != null)
						{
							ownerId = schema.PrincipalId;
						}
					}
				}
			}

			// Falls back to looking up the object's owner name among users and roles, which is the
			// only route on versions below 90.
			if (ownerId < 0)
			{
				var user = GetUserOrRole (sqlObject.Owner);
				if (user != null)
				{
					ownerId = user.Id;
				}
			}
			return ownerId;
		}

		/// <summary>
		/// Loads function columns, parameters and return values from syscolumns only when
		/// IsSql2005Compatible is false; otherwise all three function caches stay empty.
		/// </summary>
		private void LoadFunctionInfo ()
		{
			if (!IsSql2005Compatible)
			{
				var objectTypes = new List<string> ();
				objectTypes.Add ("P");
				objectTypes.Add ("IF");
				objectTypes.Add ("FN");
				objectTypes.Add ("TF");
				LoadFunctionInfo (CreateColumnedSubObjects (objectTypes));
			}
		}

		/// <summary>
		/// Sorts each row into one of three caches: return parameter by function id, parameter
		/// length by (function id, column id), or result column appended to the function's list.
		/// </summary>
		private void LoadFunctionInfo (IEnumerable<ColumnedSubObject> subObjects)
		{
			foreach (ColumnedSubObject subObject in subObjects)
			{
				if (subObject.IsReturnParameter)
				{
					// Add throws on a second return parameter for the same function, so at most
					// one row per function may be flagged as return parameter.
					m_functionReturnParameters.Add (subObject.ParentId, subObject);
				}
				else if (subObject.IsParameter)
				{
					m_parametersLength.Add (new Pair<int, int> (subObject.ParentId, subObject.Id), subObject.Length);
				}
				else
				{
					if (!m_functionColumns.ContainsKey (subObject.ParentId))
					{
						m_functionColumns[subObject.ParentId] = new List<ColumnedSubObject> ();
					}
					m_functionColumns[subObject.ParentId].Add (subObject);
				}
			}
		}

		/// <summary>
		/// Creates the dictionary before querying so that, even if loading fails, GetIndexSize does
		/// not retry and simply reports 0 for missing indexes.
		/// </summary>
		private void LoadIndexSize ()
		{
			m_indexSize = new SortedDictionary<Pair<int, int>, int> ();
			try
			{
				using (SqlDataReader reader = ExecuteQuery ("select id, indid, used from sysindexes where used > 0"))
				{
					while (reader.Read ())
					{
						// The index id column is read as a short and widened into the int pair.
						var id = new Pair<int, int> (GetIntData (reader, 0), GetShortData (reader, 1));
						m_indexSize.Add (id, GetIntData (reader, 2));
					}
				}

				if (IsSql2005Compatible)
				{
					/* 
                    * for xml index we calculate only index size,
					* not sizes of 
                    * xml_index_nodes tables that xml index creates
					*/
					LoadXmlIndexSize ();
				}
			}
			catch
			{
				/* 
                * Cannot calculate index size using sysindexes.
                * Ignore and continue.
                */
			}
		}

		/// <summary>
		/// Picks the query by server version and filter: sysobjects for version 80 and below,
		/// sys.all_objects when system objects are loaded, sys.objects otherwise.
		/// </summary>
		private void LoadIsDetermenistic ()
		{
			string query;
			if (InternalScripting.Description.ServerVersion <= 80)
			{
				query = @"select o.id 
from sysobjects o 
where o.xtype in ('FN', 'FS', 'IF', 'TF') and 
OBJECTPROPERTY(o.id,'IsDeterministic') = 1";
			}
			else if (m_filter.LoadSystemObjects)
			{
				query = @"select object_id 
from sys.all_objects 
where type in ('FN', 'FS', 'IF', 'TF') and
OBJECTPROPERTY(object_id,'IsDeterministic') = 1";
			}
			else
			{
				query = @"select object_id 
from sys.objects 
where type in ('FN', 'FS', 'IF', 'TF') and
OBJECTPROPERTY(object_id,'IsDeterministic') = 1";
			}
			m_isDeterministicFunctions = LoadObjectIds (query, 0);
		}

		/// <summary>
		/// Reads one int column from each row and sorts the ids, which BinarySearch in the callers
		/// depends on.
		/// </summary>
		private List<int> LoadObjectIds (string query, int columnIndex)
		{
			var ids = new List<int> ();
			using (SqlDataReader reader = ExecuteQuery (query))
			{
				while (reader.Read ())
				{
					ids.Add (reader.GetInt32 (columnIndex));
				}
			}
			ids.Sort ();
			return ids;
		}

		/// <summary>
		/// Runs sp_depends for supported object classes and stores up to two result sets as parents
		/// or children; unsupported classes and any failure both end with empty parent and child
		/// lists.
		/// </summary>
		private void LoadSqlDependencies (SqlObject obj)
		{
			try
			{
				try
				{
					var typesFilter = new List<SqlObjClass> (loadDependenciesTypes);

					if (typesFilter.Contains (obj.ObjectClass))
					{
						var query = string.Format (CultureInfo.InvariantCulture, "EXEC sp_depends @objname = N'{0}.{1}'", EscapeLiteral (obj.Owner), EscapeLiteral (obj.Name));

						using (SqlDataReader reader = ExecuteQuery (query))
						{
							// A result set containing an "updated" column is stored as parents, so
							// each of the two result sets is classified by its own columns rather
							// than by its position.
							bool isParent = ExistsColumn (reader, "updated");
							List<SqlObject> list = GetObjectList (reader);
							SetObjectsCollection (obj, isParent, list);

							if (reader.NextResult ())
							{
								isParent = ExistsColumn (reader, "updated");
								list = GetObjectList (reader);
								SetObjectsCollection (obj, isParent, list);
							}
							else
							{
								/* NOTE: columns updated == 0 - parents, updated == 1 - children */
								SetObjectsCollection (obj, !isParent, new List<SqlObject> ());
							}
						}
						// Returning here skips the empty-list assignments below, which would
						// otherwise overwrite the results just stored.
						return;
					}
				}
				catch (Exception exc)
				{
					// Any failure is wrapped so the outer handler can report it with the object's
					// class and qualified name.
					throw new DependencyException (Resources.ERROR_NOT_LOADSQL_DEPENDENCIES, exc, obj.ObjectClass, obj.QualifiedName);
				}
			}
			catch (DependencyException exc)
			{
				DocumentGenerator.AddError (exc);
			}

			// Reached for unsupported classes and after errors; replaces any partial result with
			// two empty lists so later lookups see a complete entry.
			SetObjectsCollection (obj, true, new List<SqlObject> ());
			SetObjectsCollection (obj, false, new List<SqlObject> ());
		}

		private void LoadTableIsPinned ()
		{
			if (InternalScripting.Description.ServerVersion <= 80)
			{
				m_isPinTables = LoadObjectIds ("select id from sysobjects where type in ('S', 'U') and OBJECTPROPERTY(id, 'TableIsPinned') = 1", 0);
			}
			else
			{
				m_isPinTables = new List<int> ();
			}
		}

		/// <summary>
		/// Maps systypes xusertype to type name; the indexer keeps the last name if an id repeats.
		/// </summary>
		private Dictionary<int, string> LoadTypes ()
		{
			SqlDataReader reader = ExecuteQuery ("select xusertype, name from dbo.systypes");

			var types = new Dictionary<int, string> ();
			while (reader.Read ())
			{
				types[(short)reader["xusertype"]] = (string)reader["name"];
			}
			reader.Close ();
			return types;
		}

		/// <summary>
		/// Works in three passes so no query is issued while another reader is open: collect the
		/// XML indexes, find each index's internal node table, then read that table's used pages.
		/// </summary>
		private void LoadXmlIndexSize ()
		{
			var xmlIndexInfos = new List<XmlIndexInfo> ();
			using (SqlDataReader reader = ExecuteQuery ("select object_id, index_id, name from sys.xml_indexes"))
			{
				while (reader.Read ())
				{
					var xmlIndexInfo = new XmlIndexInfo (GetIntData (reader, 0), GetIntData (reader, 1),
					                                     GetStringData (reader, 2));
					xmlIndexInfos.Add (xmlIndexInfo);
				}
			}
			foreach (XmlIndexInfo info in xmlIndexInfos)
			{
				// The node table name is built from the object and index ids, e.g. object 245 with
				// index 32000 looks for xml_index_nodes_245_32000 of type IT; if several rows
				// match, the last id read is kept.
				var query = string.Format (CultureInfo.InvariantCulture,
								"select id from sys.sysobjects where name = 'xml_index_nodes_{0}_{1}' and xtype = 'IT'",
								info.ObjectId, info.IndexId);
				using (SqlDataReader reader = ExecuteQuery (query))
				{
					while (reader.Read ())
					{
						info.Id = GetIntData (reader, 0);
					}
				}
			}
			foreach (XmlIndexInfo info in xmlIndexInfos)
			{
				// When no node table was found Id stays 0, so this query is run with id 0.
				var query = string.Format (CultureInfo.InvariantCulture,
				                           "select used from sys.sysindexes where name = N'{0}' and id = {1}",
				                           EscapeLiteral (info.Name), info.Id);
				using (SqlDataReader reader = ExecuteQuery (query))
				{
					while (reader.Read ())
					{
						var index = new Pair<int, int> (info.ObjectId, info.IndexId);
						// Stores the node table's pages under the XML index's own (object id,
						// index id) key; Add throws if that key already came from sysindexes,
						// which ends LoadIndexSize through its catch.
						m_indexSize.Add (index, GetIntData (reader, 0));
					}
				}
			}
		}

		/// <summary>
		/// Each column is cast to its exact provider type (short, int, string, byte), so a column
		/// of another type throws InvalidCastException.
		/// </summary>
		private static ColumnedSubObject ReadColumnedSubObject (IDataRecord reader, IDictionary<int, string> types)
		{
			var subObject = new ColumnedSubObject ();
			subObject.Id = (short)reader["colid"];
			subObject.ParentId = (int)reader["id"];
			subObject.Name = (string)reader["name"];
			subObject.Length = (short)reader["length"];
			subObject.NativeTypeId = (byte)reader["xtype"];
			// Both the native xtype and the xusertype are looked up in the same xusertype-keyed
			// map; a type name is left unset when its id is not in the map.
			if (types.ContainsKey (subObject.NativeTypeId))
			{
				subObject.NativeTypeName = types[subObject.NativeTypeId];
			}
			subObject.UserTypeId = (short)reader["xusertype"];
			if (types.ContainsKey (subObject.UserTypeId))
			{
				subObject.UserTypeName = types[subObject.UserTypeId];
			}
			return subObject;
		}

		/// <summary>
		/// Creates the object's entry on first call and then replaces just one side, so calling
		/// twice with the same flag keeps only the second list.
		/// </summary>
		private void SetObjectsCollection (SqlObject obj, bool isParent, List<SqlObject> objects)
		{
			DependencyInformation dependencies;
			if (!m_dependencies.TryGetValue (obj.Id, out dependencies))
			{
				dependencies = new DependencyInformation ();
				m_dependencies.Add (obj.Id, dependencies);
			}
			if (isParent)
			{
				dependencies.Parents = objects;
			}
			else
			{
				dependencies.Childs = objects;
			}
		}

		/// <summary>
		/// Creates the target dictionary on first store through the ref parameter and overwrites
		/// any existing value for the id.
		/// </summary>
		private static void UpdateDataSize (ref SortedDictionary<int, string> dictionary, int id, string size)
		{
			if (dictionary == null)
			{
				dictionary = new SortedDictionary<int, string> ();
			}
			dictionary[id] = size;
		}

		/// <summary>
		/// Only the passed dictionary is checked for an existing entry, but a query fills all three
		/// size dictionaries for the table.
		/// </summary>
		private void UpdateDataSize (IDictionary<int, string> dictionary, ISqlObject table)
		{
			if (dictionary != null && dictionary.ContainsKey (table.Id))
			{
				return;
			}

			try
			{
				// The qualified name is placed inside an N'' literal with single quotes doubled.
				var query = string.Format (CultureInfo.InvariantCulture, "exec sp_spaceused @objname = N'{0}'", table.QualifiedName.Replace ("'", "''"));
				using (SqlDataReader reader = ExecuteQuery (query))
				{
					if (reader.Read ())
					{
						// From the first row of sp_spaceused, column 3 is taken as data size,
						// column 4 as index size and column 1 as row count, each trimmed of
						// surrounding spaces.
						UpdateDataSize (ref m_tableDataSize, table.Id, reader.GetString (3).Trim ());
						UpdateDataSize (ref m_tableIndexSize, table.Id, reader.GetString (4).Trim ());
						UpdateDataSize (ref m_tableRowsCount, table.Id, reader.GetString (1).Trim ());
					}
				}
			}
			catch (SqlException)
			{
				// On a query failure all three values become "N/A", so the getters return that
				// text for this table from then on.
				UpdateDataSize (ref m_tableDataSize, table.Id, "N/A");
				UpdateDataSize (ref m_tableIndexSize, table.Id, "N/A");
				UpdateDataSize (ref m_tableRowsCount, table.Id, "N/A");
			}
			catch (Exception)
			{
				UpdateDataSize (ref m_tableDataSize, table.Id, "N/A");
				UpdateDataSize (ref m_tableIndexSize, table.Id, "N/A");
				UpdateDataSize (ref m_tableRowsCount, table.Id, "N/A");
			}
		}

		#endregion Methods

		#region Nested Types

		/// <summary>
		/// Holds one XML index while LoadXmlIndexSize works out its size: ObjectId and IndexId form
		/// the m_indexSize key, Name is matched in sysindexes, and Id receives the node table's
		/// object id.
		/// </summary>
		private class XmlIndexInfo
		{
			#region Constructors

			public XmlIndexInfo (int objectId, int indexId, string name)
			{
				ObjectId = objectId;
				IndexId = indexId;
				Name = name;
			}

			#endregion Constructors

			#region Properties

			public int Id { get; set; }

			public int IndexId { get; set; }

			public string Name { get; set; }

			public int ObjectId { get; set; }

			#endregion Properties
		}

		#endregion Nested Types
	}
}
