/*
 * Works out which columns a SELECT statement exposes, for autocomplete hints, by resolving its
 * table sources against script and database metadata. A caller fills WithItems and WithAliases,
 * calls PrepareDataSources to build the main and WITH data sources for the current database, and
 * then calls the instance LoadColumns, which fills Columns. Column lists are built recursively:
 * GenerateColumnHints walks child sources, alias and WITH sources and expanded stars, while
 * FindObject and FindColumn look up tables, table variables and variable types to give each column
 * a type. Columns that cannot be tied to a metadata column come back as FakeColumnItem entries,
 * with an unknown-type marker when no type is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using ColumnItem = SelsaRen.Common.Formatting.Refactoring.Types.ColumnItem;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;
using SqlTypes = SelsaRen.Common.Refactoring.Enums.SqlTypes;
using Variable = SelsaRen.Common.Formatting.Autocomplete.Types.Variable;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
	class SelectStatementData
	{
		#region Private fields

		/// <summary>
		/// The parsed select this instance describes; PrepareDataSources turns it into the main
		/// data source.
		/// </summary>
		private readonly ProcessingItem m_selectItem;
		/// <summary>
		/// Description used for the last data-source build; NeedUpdateDataSources compares against
		/// it, and the instance LoadColumns passes it to every metadata lookup.
		/// </summary>
		private DbDescription m_dbDescription;

		/// <summary>
		/// First data source produced from the select, or null before PrepareDataSources runs or
		/// when the select yields none; the instance LoadColumns does nothing while it is null.
		/// </summary>
		private DataSource m_mainDataSource;
		/// <summary>
		/// Sources built from WithItems and WithAliases, all flagged IsWithSource;
		/// GenerateColumnHints redirects a matching table name to one of these instead of looking
		/// it up in metadata.
		/// </summary>
		private readonly List<DataSource> m_withDataSources = new List<DataSource>();

		#endregion

		#region Internal fields

		/// <summary>
		/// Result of the last LoadColumns call that had a main data source; it is cleared and
		/// refilled, never merged.
		/// </summary>
		public List<ColumnItem> Columns { get; } = new List<ColumnItem>();
		/// <summary>
		/// WithAliases and WithItems are read only by PrepareDataSources, and only when it
		/// rebuilds, so they must be filled before the first call for a database; later changes are
		/// ignored until the server or database name changes.
		/// </summary>
		public List<WithAlias> WithAliases { get; } = new List<WithAlias>();
		public List<ProcessingItem> WithItems { get; } = new List<ProcessingItem>();

		#endregion

		#region Ctors

		/// <summary>
		/// Create <see cref="SelectStatementData"/>
		/// </summary>
		/// <param name="item">Script select</param>
		internal SelectStatementData(ProcessingItem item)
		{
			m_selectItem = item;
		}

		#endregion

		#region Private members

		/// <summary>
		/// Column with a fixed name and type and no identity, primary key or row-guid flags, used
		/// for table-variable columns, columns of a variable's type, and result columns whose name
		/// or type does not come straight from metadata.
		/// </summary>
		private class FakeColumnItem : ColumnItem
		{
			public FakeColumnItem(string name, string type)
				: base(null, null)
			{
				Name = name;
				ColumnType = type;
			}

			public override string ColumnType { get; }

			public override bool IsIdentity
			{
				get { return false; }
			}

			public override bool IsPrimaryKeyColumn
			{
				get { return false; }
			}

			public override bool IsRowGuidCol
			{
				get { return false; }
			}

			public override string Name { get; }
		}

		/// <summary>
		/// Table-typed object built around a variable name; FindObject fills its Columns with
		/// FakeColumnItem entries.
		/// </summary>
		private class FakeObjectItem : ObjectItem
		{
			public FakeObjectItem(string name)
				: base(new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName(name), SqlTypes.Table)
			{ }
		}

		/// <summary>
		/// Attaches the column to the data source and registers its name there; a column whose
		/// ParentColumn is "*" is attached without asking AllowColumn.
		/// </summary>
		private static void AddColumn(DataSource dependency, ParsedColumn column)
		{
			if (column.ParentColumn == "*" || dependency.AllowColumn(column))
			{
				column.Parent = dependency;
				dependency.AddColumn(column.ColumnName);
			}
		}

		/// <summary>
		/// Performs the arranging of the unarranged columns if needed
		/// </summary>
		/// <param name="column"><see cref="ParsedColumn"/>Column</param>
		/// <param name="dbDescription"><see cref="DbDescription"/></param>
		/// <param name="metadataHelpers"><see cref="MetadataHelper"/> Enumerable collection</param>
		/// <param name="metadataProvider"><see cref="IMetadataProvider"/></param>
		/// <param name="tableVariables"><see cref="Variable"/> Enumerable collection</param>
		private static void ArrangeColumnIfNeed(ParsedColumn column,
			DbDescription dbDescription,
			IEnumerable<MetadataHelper> metadataHelpers,
			IMetadataProvider metadataProvider,
			IEnumerable<Variable> tableVariables)
		{
			// Only columns flagged NotArranged that still have candidate sources are handled; any
			// other column keeps its current Parent.
			if (column != null && column.NotArranged && column.DataSourcesForArrange.Count > 0)
			{
				// Each candidate is resolved to a metadata object and loads that object's columns,
				// so AllowColumn in the next step checks against real column names.
				foreach (var dataSource in column.DataSourcesForArrange)
				{
					dataSource.ObjRef = FindObject(new ObjectName(dataSource), metadataProvider, dbDescription, metadataHelpers, tableVariables);
					dataSource.LoadColumnsFromDataObject();
				}

				// Matching is done on ParentColumn, so the column name is swapped for it during
				// arrangement and restored right after.
				string tmp = column.ColumnName;
				column.ColumnName = column.ParentColumn;
				ArrangeColumnToSomeDataSourceByObject(column, column.DataSourcesForArrange);
				column.ColumnName = tmp;
			}
		}

		/// <summary>
		/// Method which arranges column to some data source 
		/// if column is not belongs directly to any data source
		/// </summary>
		/// <param name="column">Column for arranging</param>
		/// <param name="allowedDsByObject">Data sources list</param>
		private static void ArrangeColumnToSomeDataSourceByObject(ParsedColumn column, DataSourceCollection allowedDsByObject)
		{
			// After the loop both collections hold the same sources, those whose AllowColumn
			// accepts the column; rejected ones are removed in place from the caller's collection,
			// which here is column.DataSourcesForArrange.
			DataSourceCollection allowedDsByParentColumn = new DataSourceCollection();
			int i = 0;
			// i advances only when an entry is kept, because RemoveAt shifts the next entry into
			// position i.
			while (i < allowedDsByObject.Count)
			{
				if (!allowedDsByObject[i].AllowColumn(column))
				{
					allowedDsByObject.RemoveAt(i);
				}
				else
				{
					allowedDsByParentColumn.Add(allowedDsByObject[i]);
					i++;
				}
			}

			// The 'column' variable with the set ColumnName and ParentColumn must 
			// get here, so allowedDsByObject contains all the necessary DataSources

			if (allowedDsByObject.Count == 1)
			{
				AddColumn(allowedDsByObject[0], column);
			}
			else if (allowedDsByObject.Count > 1)
			{
				if (allowedDsByParentColumn.Count == 1)
				{
					AddColumn(allowedDsByParentColumn[0], column);
				}
				else if (allowedDsByParentColumn.Count > 1)
				{
					// With several candidates the source with the highest Level wins; c counts
					// sources tied with the current maximum and resets when a higher level
					// appears. Example: levels 1, 2, 2 end with c = 1 and no assignment; levels 2,
					// 1, 3 end with c = 0 and the column goes to the level-3 source.
					DataSource maxLevelDs = allowedDsByParentColumn[0];
					int c = 0;
					for (i = 1; i < allowedDsByParentColumn.Count; i++)
					{
						DataSource currentDs = allowedDsByParentColumn[i];
						if (maxLevelDs.Level < currentDs.Level)
						{
							maxLevelDs = currentDs;
							c = 0;
						}
						else if (maxLevelDs.Level == currentDs.Level)
						{
							c++;
						}
					}
					// Any tie at the top level leaves the column unattached, so AddColumn does not
					// set its Parent.
					if (c == 0)
					{
						AddColumn(maxLevelDs, column);
					}
				}
			}
		}

		/// <summary>
		/// Returns the metadata column behind a parsed column, or null. Expressions, columns
		/// without ParentColumn or Parent, and columns of alias or WITH sources have no single
		/// underlying object, so they get null and the caller shows them with the unknown type.
		/// </summary>
		private static ColumnItem FindColumn(
			ParsedColumn column,
			IMetadataProvider metadataProvider,
			DbDescription dbDescription,
			IEnumerable<MetadataHelper> metadataHelpers,
			IEnumerable<Variable> tableVariables)
		{
			if (column == null
				|| column.IsExpression
				|| string.IsNullOrEmpty(column.ParentColumn)
				|| column.Parent == null
				|| column.Parent.IsAliasSource
				|| column.Parent.IsWithSource)
			{
				return null;
			}

			ObjectItem objectItem = FindObject(
				new Types.ObjectName(column.Parent),
				metadataProvider,
				dbDescription,
				metadataHelpers,
				tableVariables);

			if (objectItem == null)
			{
				return null;
			}

			// The first column whose name equals ParentColumn wins, compared ignoring case only
			// when the object reports itself case-insensitive.
			foreach (var item in objectItem.Columns)
			{
				if (string.Equals(item.Name,
					column.ParentColumn,
					objectItem.IsCaseInsensitiveObject
						? StringComparison.OrdinalIgnoreCase
						: StringComparison.Ordinal))
				{
					return item;
				}
			}
			return null;
		}

		private static ObjectItem FindObject(ObjectName objectName,
			IMetadataProvider metadataProvider,
			DbDescription dbDescription,
			IEnumerable<MetadataHelper> metadataHelpers,
			IEnumerable<Variable> tableVariables)
		{
			bool isCaseInsensitive;

			// Names on the current server and database are tried against each helper in order,
			// first hit returned; a name in another database on the same server gets a helper
			// built from that database's scripting, and a name on another server uses
			// linked-server scripting. If server and database match but no helper finds the
			// object, the method falls through to null.
			if (!objectName.IsVariable)
			{
				foreach (var metadataHelper in metadataHelpers)
				{
					if (BaseHint.CheckServerName(dbDescription, objectName) && BaseHint.CheckDatabaseName(dbDescription, objectName))
					{
						ObjectItem objectItem = CommonHelper.FindObject(
							objectName,
							out isCaseInsensitive,
							metadataHelper);

						if (objectItem != null)
						{
							return objectItem;
						}
					}
				}
				if (BaseHint.CheckServerName(dbDescription, objectName) && !BaseHint.CheckDatabaseName(dbDescription, objectName))
				{
					MetadataHelper metadataHelper = new MetadataHelper(
						metadataProvider.GetScripting(
						dbDescription, objectName.DatabaseName));

					return CommonHelper.FindObject(
						objectName,
						out isCaseInsensitive,
						metadataHelper);
				}
				if (!BaseHint.CheckServerName(dbDescription, objectName))
				{
					MetadataHelper metadataHelper = new MetadataHelper(
						metadataProvider.GetLinkedServerScripting(
						objectName.ServerName, objectName.DatabaseName, dbDescription));

					return CommonHelper.FindObject(
						objectName,
						out isCaseInsensitive,
						metadataHelper);
				}
			}
			else if (tableVariables != null && objectName.IsVariable)
			{
				foreach (var variable in tableVariables)
				{
					// Variable names compare ignoring case; a match that is neither a table
					// variable nor of a type any helper finds does not end the search, the loop
					// moves on to the next variable.
					if (string.Equals(variable.Name, objectName.Name, StringComparison.OrdinalIgnoreCase))
					{
						var tableVariable = variable as TableVariable;
						if (tableVariable != null)
						{
							// A declared table variable becomes a fake table with its declared
							// column names and types.
							FakeObjectItem objectItem = new FakeObjectItem(tableVariable.Name);
							foreach (TableVariableColumn column in tableVariable.Columns)
							{
								objectItem.Columns.Add(new FakeColumnItem(column.Name, column.Type));
							}
							return objectItem;
						}
						// Any other variable is resolved through its Type, looked up as a data
						// type in each helper in order; the first type found supplies the columns.
						foreach (MetadataHelper metadataHelper in metadataHelpers)
						{
							ObjectItem findTypeObjectItem = metadataHelper.FindObject(
								new SelsaRen.Common.Formatting.Refactoring.Types.ObjectName(variable.Type), SqlTypes.DataType);

							if (findTypeObjectItem != null)
							{
								FakeObjectItem objectItem = new FakeObjectItem(variable.Name);
								foreach (ColumnItem item in findTypeObjectItem.Columns)
								{
									objectItem.Columns.Add(new FakeColumnItem(item.Name, item.ColumnType));
								}
								return objectItem;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Generate list of ColumnItems
		/// </summary>
		/// <param name="inDataSource">Data source that contains columns</param>
		/// <param name="dbDescription">Current database description</param>
		/// <param name="metadataHelpers">Available sources of metadata</param>
		/// <param name="metadataProvider">For getting metadata objects databases</param>
		/// <param name="withDataSources">List of all with data sources</param>
		/// <param name="tableVariables">List of declared table variables</param>
		/// <returns>Hint-list of ColumnItems</returns>
		private static List<ColumnItem> GenerateColumnHints(DataSource inDataSource,
			DbDescription dbDescription,
			IEnumerable<MetadataHelper> metadataHelpers,
			IMetadataProvider metadataProvider,
			IEnumerable<DataSource> withDataSources,
			IEnumerable<Variable> tableVariables)
		{
			// An alias or WITH source with its own column list is expanded from that list; a
			// source with children gives the concatenation of its children's hints; otherwise a
			// plain or variable source is looked up as an object. An alias or WITH source with
			// neither columns nor children yields an empty list unless it is also a variable
			// source.
			var result = new List<ColumnItem>();
			if (inDataSource.IsAliasSource || inDataSource.IsWithSource)
			{
				if (inDataSource.Columns.Count > 0)
				{
					return GenerateColumnHints(inDataSource.Columns.Data,
						dbDescription,
						metadataHelpers,
						metadataProvider,
						withDataSources, tableVariables);
				}
			}
			if (inDataSource.Childs != null && inDataSource.Childs.Count > 0)
			{
				foreach (var child in inDataSource.Childs)
				{
					result.AddRange(GenerateColumnHints(child,
						dbDescription,
						metadataHelpers,
						metadataProvider,
						withDataSources,
						tableVariables));
				}
				return result;
			}
			// Reads as (!IsAliasSource && !IsWithSource) || IsVariableSource, since && binds
			// tighter than ||.
			if (!inDataSource.IsAliasSource && !inDataSource.IsWithSource || inDataSource.IsVariableSource)
			{
				// A name without schema in the current database may refer to a WITH source; a
				// match on its single alias, or on its name when it has zero or several aliases,
				// is expanded instead of looked up, with case sensitivity taken from the database.
				if (string.IsNullOrEmpty(inDataSource.SchemaName) && string.Equals(inDataSource.DatabaseName, dbDescription.Name))
				{
					foreach (DataSource withSource in withDataSources)
					{
						string withSourceName = withSource.Aliases.Count == 1 ? withSource.Aliases[0] : withSource.Name;
						if (string.Equals(inDataSource.Name,
							withSourceName,
							CommonHelper.IsCaseInsensitiveDb(dbDescription)
								? StringComparison.OrdinalIgnoreCase
								: StringComparison.Ordinal))
						{
							return GenerateColumnHints(withSource,
								dbDescription,
								metadataHelpers,
								metadataProvider,
								withDataSources,
								tableVariables);
						}
					}
				}
				// Otherwise the object is resolved from metadata and its columns come from
				// LoadColumnsHelper; an unresolved object gives an empty list.
				var objectItem = FindObject(new ObjectName(inDataSource){IsVariable = inDataSource.IsVariableSource},
					metadataProvider,
					dbDescription,
					metadataHelpers,
					tableVariables);

				if (objectItem != null)
				{
					foreach (ColumnItem item in LoadColumnsHelper.GetColumnsForObjectItem(
						objectItem, dbDescription, metadataProvider))
					{
						result.Add(item);
					}
				}
				return result;
			}
			return result;
		}

		private static List<ColumnItem> GenerateColumnHints(IEnumerable<SourceColumn> columns,
			DbDescription dbDescription,
			IEnumerable<MetadataHelper> metadataHelpers,
			IMetadataProvider metadataProvider,
			IEnumerable<DataSource> withDataSources,
			IEnumerable<Variable> tableVariables)
		{
			// Builds one hint per selected column and expands "*" into all columns of its parent
			// source.
			var result = new List<ColumnItem>();
			foreach (var item in columns)
			{
				if (!item.ColumnName.Equals("*"))
				{
					ArrangeColumnIfNeed(
						item.ScriptColumn,
						dbDescription,
						metadataHelpers,
						metadataProvider,
						tableVariables);

					ColumnItem columnItem = FindColumn(
						item.ScriptColumn,
						metadataProvider,
						dbDescription,
						metadataHelpers,
						tableVariables);

					// An unmatched column keeps its name with the unknown-type marker; a matched
					// column whose output name differs ordinally from the metadata name, such as
					// an alias or a different letter case, is copied into a fake item so the hint
					// shows the selected name with the metadata type.
					if (columnItem == null)
					{
						columnItem = new FakeColumnItem(item.ColumnName,
							AutocompleteResource.COLUMN_UNKNOWN_TYPE);
					}
					else if (!string.Equals(item.ColumnName, columnItem.Name, StringComparison.Ordinal))
					{
						columnItem = new FakeColumnItem(item.ColumnName, columnItem.ColumnType);
					}
					result.Add(columnItem);
				}
				else if (item.ScriptColumn != null)
				{
					// Expands the star through the data-source overload, which can recurse back
					// here for alias or WITH sources.
					result.AddRange(GenerateColumnHints(
						item.ScriptColumn.Parent,
						dbDescription,
						metadataHelpers,
						metadataProvider,
						withDataSources,
						tableVariables));
				}
			}
			return result;
		}

		/// <summary>
		/// Check is need to refresh data sources
		/// </summary>
		/// <param name="newDbDescription">Current database description</param>
		private bool NeedUpdateDataSources(DbDescription newDbDescription)
		{
			// Rebuild when there is no previous description or it has no name, when the server
			// name differs ignoring case, or when the database name differs ordinally.
			if (m_dbDescription == null || string.IsNullOrEmpty(m_dbDescription.Name))
			{
				return true;
			}
			if (!string.Equals(m_dbDescription.ServerName, newDbDescription.ServerName,
				StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			if (!string.Equals(m_dbDescription.Name, newDbDescription.Name, StringComparison.Ordinal))
			{
				return true;
			}
			return false;
		}
		#endregion

		#region Internal members

		/// <summary>
		/// Resolves a data source to its metadata object the same way GenerateColumnHints does,
		/// passing the source's variable flag.
		/// </summary>
		internal static ObjectItem GetObjectItem(DataSource inDataSource, IMetadataProvider metadataProvider,
			DbDescription dbDescription, IEnumerable<MetadataHelper> metadataHelpers, IEnumerable<Variable> tableVariables)
		{
			return
				FindObject(
					new ObjectName(inDataSource) {IsVariable = inDataSource.IsVariableSource},
					metadataProvider,
					dbDescription,
					metadataHelpers,
					tableVariables);
		}

		/// <summary>
		/// Generate list of column items of current source
		/// </summary>
		/// <param name="mainDataSource">Main datasource</param>
		/// <param name="dbDescription">Current database description</param>
		/// <param name="metadataHelpers">Available sources of metadata</param>
		/// <param name="metadataProvider">For getting metadata objects databases</param>
		/// <param name="withDataSources">All with data sources in script</param>
		/// <param name="tableVariables">List of declared table variables</param>
		/// <returns>List of ColumnItems</returns>
		internal static IEnumerable<ColumnItem> LoadColumns(DataSource mainDataSource,
			DbDescription dbDescription,
			IEnumerable<MetadataHelper> metadataHelpers,
			IMetadataProvider metadataProvider,
			IEnumerable<DataSource> withDataSources,
			IEnumerable<Variable> tableVariables)
		{
			// A null main source gives an empty list. A source with children contributes its
			// children's hints; a source without children, alias or not, goes whole to
			// GenerateColumnHints, so the first and last branches make the same call.
			var result = new List<ColumnItem>();
			if (mainDataSource != null)
			{
				if (!mainDataSource.IsAliasSource
					&& (mainDataSource.Childs == null || mainDataSource.Childs.Count == 0))
				{
					result.AddRange(GenerateColumnHints(
						mainDataSource,
						dbDescription,
						metadataHelpers,
						metadataProvider,
						withDataSources,
						tableVariables));
				}
				else if (mainDataSource.Childs != null && mainDataSource.Childs.Count > 0)
				{
					foreach (DataSource child in mainDataSource.Childs)
					{
						result.AddRange(GenerateColumnHints(
							child,
							dbDescription,
							metadataHelpers,
							metadataProvider,
							withDataSources,
							tableVariables));
					}
				}
				else
				{
					result.AddRange(GenerateColumnHints(
						mainDataSource,
						dbDescription,
						metadataHelpers,
						metadataProvider,
						withDataSources,
						tableVariables));
				}
			}
			return result;
		}

		/// <summary>
		/// Load columns from datasources
		/// </summary>
		/// <param name="metadataProvider">Metadata provider</param>
		/// <param name="scriptMetadata">Script metadata</param>
		/// <param name="databaseMetadata">Database metadata</param>
		/// <param name="tableVariables">List of declared table variables</param>
		internal void LoadColumns(IMetadataProvider metadataProvider,
			MetadataHelper scriptMetadata,
			MetadataHelper databaseMetadata,
			List<Variable> tableVariables)
		{
			// Columns is replaced only when a main source exists; with none, the previous list
			// stays.
			if (m_mainDataSource != null)
			{
				// Script metadata is listed before database metadata, so for names on the current
				// server and database FindObject returns an object defined in the script ahead of
				// a database object with the same name.
				var list = LoadColumns(
					m_mainDataSource, 
					m_dbDescription, 
					new[]{scriptMetadata, databaseMetadata}, 
					metadataProvider, 
					m_withDataSources, 
					tableVariables);
				
				Columns.Clear();
				Columns.AddRange(list);
			}
		}

		/// <summary>
		/// Generates datasources: main and with
		/// </summary>
		/// <param name="newDbDescription">Current database description</param>
		internal void PrepareDataSources(DbDescription newDbDescription)
		{
			if (NeedUpdateDataSources(newDbDescription))
			{
				// The description is stored before building, so the next call compares against it.
				m_dbDescription = newDbDescription;
				var mew = new SelectMetadataHelper(newDbDescription);
				var helper = new FindColumnsHelper(mew);
				// WITH sources are rebuilt from scratch: every source produced from each WithItems
				// entry, then one source per WithAliases entry carrying its explicit column list.
				m_withDataSources.Clear();
				foreach (var item in WithItems)
				{
					var sources = helper.ProcessTableSourceScript(item);
					foreach (var source in sources)
					{
						source.IsWithSource = true;
						m_withDataSources.Add(source);
					}
				}
				foreach (var item in WithAliases)
				{
					var dataSource = new DataSource(
						item.Name.ConvertToRefactoringObjectName(), mew)
					{
						IsWithSource = true
					};
					dataSource.AddColumns(item.Columns);
					m_withDataSources.Add(dataSource);
				}
				var mainDataSources = helper.ProcessTableSourceScript(m_selectItem);
				// Only the first source from the select is kept as the main one; none gives null,
				// and the instance LoadColumns then leaves Columns unchanged.
				m_mainDataSource = mainDataSources.Count > 0 ? mainDataSources[0] : null;
			}
		}
		#endregion
	}
}
