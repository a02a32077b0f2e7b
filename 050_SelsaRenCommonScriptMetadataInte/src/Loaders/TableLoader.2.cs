/*
 * Builds table metadata from parsed SQL syntax trees for CREATE TABLE, CREATE EXTERNAL TABLE and
 * ALTER TABLE statements, and registers the results in the source's data object store. LoadObject
 * dispatches on the root symbol. The create path fills a new Table from the statement's child
 * clauses in source order and, for FileTables and graph tables, adds fixed system columns and
 * constraints. The alter path first resolves the target table by name, then applies each ALTER
 * clause to it. Column and constraint tokens go to the TableColumnLoader and TableConstraintLoader
 * that the source maps to them, and constraint loading is suspended while a table's clauses are
 * parsed. The internal static helpers take the source and target object as arguments and parse
 * filegroup, compression, partition and option clauses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.GrammarParser.Lexer;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>
	///  Class that represent processing for load table objects.
	/// </summary>
	internal class TableLoader : ObjectLoader
	{
		/// <summary>
		/// Properties of the columns added for FileTables and graph tables. The values are distinct
		/// powers of two, so they can be combined with | and each one tested on its own by
		/// ApplyColumnFlags.
		/// </summary>
		[Flags]
		private enum ColumnFlags
		{
			None = 0,
			Collated = 1,
			Nullable = 2,
			AnsiPadded = 4,
			RowGuidCol = 8,
			Filestream = 16
		}

		public TableLoader(MetadataSource source)
			: base(source)
		{
		}

		/// <summary>
		/// Routes the statement by grammar symbol. External and regular CREATE both go to
		/// LoadCreateObject and differ only in the IsExternal flag; any other symbol is ignored
		/// without an error.
		/// </summary>
		public override void LoadObject(NonterminalToken root)
		{
			switch (root.Symbol.Index)
			{
				case TypeDataDevice.SQLNonterminals.create_external_table_definition:
					LoadCreateObject(root, true);
					break;
				case TypeDataDevice.SQLNonterminals.alter_table_definition:
					LoadAlterObject(root);
					break;
				case TypeDataDevice.SQLNonterminals.create_table_definition:
					LoadCreateObject(root, false);
					break;
			}
		}

		void LoadCreateObject(NonterminalToken root, bool isExternalTable)
		{
			//Can't have relations until the table is created
			ILoader loader;
			// Constraint loading is held back while the columns of the new table are read, because
			// relations cannot be resolved until the table exists. It must be resumed on every
			// path, including the early return on a missing name below.
			Source.GetLoaderForToken(TypeDataDevice.SQLNonterminals.table_constraint_definition, out loader);
			if(loader != null)
				((TableConstraintLoader)loader).Suspended = true;

			// The store's default filegroup is set first, so a table without an ON clause still
			// has one. A filegroup or partition clause parsed later overwrites it with the parsed
			// data space.
			Table newTable = new Table(Source.DataObjectsStore);
			newTable.DefaultFileGroupName = Source.DataObjectsStore.GetDefaultFilegroup().Name;

			// The first qualified_name found under the root is taken as the table name. If there
			// is none, nothing is created.
			Token tableName = ParsedTreeHelper.FindToken(root, TypeDataDevice.SQLNonterminals.qualified_name, false);

			if (tableName == null)
			{
				if (loader != null)
					((TableConstraintLoader)loader).Suspended = false;
				return;
			}

			// The id is taken only after a name has been found, so a nameless statement uses no
			// id. It must be set before the clauses are parsed, because column and constraint
			// loaders receive the table and its Id.
			int id = GetNextId();
			ObjectName name = ObjectName.GetObjectName(tableName);

			newTable.Id = id;
			newTable.Name = name.Name;
			newTable.SchemaName = name.SchemaName;
			newTable.IsExternal = isExternalTable;

			// Clauses are handled in source order and each one changes newTable in place, so a
			// later clause can overwrite a field set by an earlier one.
			for (int counter = 0; counter < root.Tokens.Length; counter++)
			{
				switch (root.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLNonterminals.column_definition_list:
						ParseColumnList(root.Tokens[counter].AsNonterminal, newTable);
						break;

					case TypeDataDevice.SQLNonterminals.file_group_partitions_clause:
						ParseFileGroupPartitionsClause(root.Tokens[counter].AsNonterminal, newTable, Source);
						// DefaultFileGroupName follows the parsed data space, which is the named
						// filegroup or scheme, or the store default when none was named.
						newTable.DefaultFileGroupName = newTable.DataSpaceName;
						break;

					case TypeDataDevice.SQLNonterminals.create_table_option:
						IList<int> exludeTableOption = new List<int>();
						exludeTableOption.Add(TypeDataDevice.SQLNonterminals.create_table_option_element);
						// First looks for nested create_table_option nodes, with
						// create_table_option_element passed as the excluded tag. Each match is
						// parsed as a group of options.
						IList<Token> memoryOptTableOption = ParsedTreeHelper.FindTokens((NonterminalToken)root.Tokens[counter], TypeDataDevice.SQLNonterminals.create_table_option, exludeTableOption, null);
						if (memoryOptTableOption != null && memoryOptTableOption.Count > 0)
						{
							foreach (NonterminalToken token in memoryOptTableOption)
								ParseTableExtraOption(token, newTable);
						}
						else
						{
							exludeTableOption = new List<int>();
							
							// With no nested option groups, the option elements themselves are
							// parsed. If there are none either, the clause may only carry an AS
							// NODE or AS EDGE, and the first as_table_clause found is handed to
							// ParseGraphTable.
							IList<Token> tables = ParsedTreeHelper.FindTokens(
								(NonterminalToken)root.Tokens[counter],
								TypeDataDevice.SQLNonterminals.create_table_option_element,
								null,
								null);

							if (tables == null || tables.Count == 0)
							{
								tables = ParsedTreeHelper.FindTokens(
									(NonterminalToken)root.Tokens[counter],
									TypeDataDevice.SQLNonterminals.as_table_clause,
									null,
									null);

								if (tables != null && tables.Count > 0)
									ParseGraphTable(tables[0].AsNonterminal, newTable);
							}
							else
								foreach (NonterminalToken token in tables)
									ParseTableExtraOption(token, newTable);
						}
						break;

					case TypeDataDevice.SQLTerminals.AS:
						{
							// The first non-comment token after AS decides whether the table is a
							// FileTable. Any other token, or none, sets IsFiletable to false.
							Token def = root.Tokens[counter].NextNonComment();
							newTable.IsFiletable = (def != null && def.Symbol.Index == TypeDataDevice.SQLTerminals.FILETABLE);
						}
						break;

					case TypeDataDevice.SQLNonterminals.create_table_file_table_option:
						IList<int> exlude = new List<int>();
						exlude.Add(TypeDataDevice.SQLNonterminals.create_table_file_table_option);
						// Each FILETABLE option node is handled separately. Nested
						// create_table_file_table_option nodes are passed as the excluded tag to
						// the search.
						IList<Token> filetableTableOption = ParsedTreeHelper.FindTokens((NonterminalToken)root.Tokens[counter], TypeDataDevice.SQLNonterminals.create_table_file_table_option, exlude, null);

						foreach (NonterminalToken token in filetableTableOption)
							ParseFiletableExtraOption(token, newTable);
						break;

					case TypeDataDevice.SQLNonterminals.external_table_option_list_paren:
						ParseExternalTableOptionList(root.Tokens[counter].AsNonterminal, newTable);
						break;

					case TypeDataDevice.SQLNonterminals.as_table_clause:
						ParseGraphTable(root.Tokens[counter].AsNonterminal, newTable);
						break;
				}
			}
			
			// The FileTable system columns are added after all clauses have been read, so the
			// FileTable collation and constraint names from the options are already known here.
			if (newTable.IsFiletable)
			{
				AddFileTableColumns(newTable);				
			}

			// Constraint loading resumes on the normal path just before the table is put in the
			// store.
			if (loader != null)
				((TableConstraintLoader)loader).Suspended = false;

			Source.DataObjectsStore.AddDataObject(newTable);

			// Only when LobDataSpaceName equals String.Empty, that is, when no TEXTIMAGE_ON value
			// was stored, are the ids of all columns under this table recorded in
			// CreateColumnsIds. Any other value, including null, leaves the list untouched.
			if (newTable.LobDataSpaceName == String.Empty)
			{
				foreach (TableColumn column in Source.DataObjectsStore.FindAllSubObjects(SqlTypes.TableColumn, newTable.Id))
				{
					newTable.CreateColumnsIds.Add(column.Id);
				}
			}
		}

		
		/// <summary>
		/// Adds the fixed FileTable column set. Each column takes the table's next column id, so
		/// the call order sets the column order: stream_id, file_stream, name and path_locator,
		/// then three computed columns, three timestamp columns and seven attribute bits. After the
		/// columns it adds up to three named key constraints, four check constraints, twelve
		/// defaults and a foreign key from the table to itself.
		/// </summary>
		private void AddFileTableColumns(Table table)
		{
			AddFileTableColumn(table, "stream_id", "uniqueidentifier", ColumnFlags.RowGuidCol);
			AddFileTableColumn(table, "file_stream", "varbinary(max)",
				ColumnFlags.Nullable | ColumnFlags.AnsiPadded | ColumnFlags.Filestream);
			AddFileTableColumn(table, "name", "nvarchar(255)", ColumnFlags.Collated | ColumnFlags.AnsiPadded);
			// Kept in a variable because the same name is used again for the primary key's index
			// column.
			string primaryKeyColumnName = "path_locator";
			AddFileTableColumn(table, primaryKeyColumnName, "hierarchyid", ColumnFlags.None);
			// The computed columns go between path_locator and creation_time and so take the
			// column ids in that position.
			AddFileTableComputedColumns(table);
			AddFileTableColumn(table, "creation_time", "datetimeoffset(7)", ColumnFlags.None);
			AddFileTableColumn(table, "last_write_time", "datetimeoffset(7)", ColumnFlags.None);
			AddFileTableColumn(table, "last_access_time", "datetimeoffset(7)", ColumnFlags.Nullable);
			AddFileTableAttributeColumns(table);

			//primary key
			if(!String.IsNullOrEmpty(table.FileTablePrimaryKeyName))
			{
				// Reached only when a primary key name was given in the FILETABLE options; without
				// one no key object is created. The constraint gets an object id from the global
				// generator and a separate index id from this loader. Its index column is linked
				// through that IndexId.
				IndexConstraint primaryKey = new IndexConstraint(Source.DataObjectsStore);
				primaryKey.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
				primaryKey.ParentTableId = table.Id;
				primaryKey.IndexId = GetNextId();
				primaryKey.IsPrimaryKey = true;
				primaryKey.Name = table.FileTablePrimaryKeyName;
				primaryKey.IsClustered = false;

				Source.DataObjectsStore.AddDataObject(primaryKey);
				
				// Key ordinal 1 makes path_locator the only key column. The constraint is added to
				// the store before its column; AddIndexColumn itself only needs the constraint's
				// ParentTableId and IndexId.
				AddIndexColumn(primaryKeyColumnName, primaryKey, 1);
			}

			//unique for seam_id
			if(!String.IsNullOrEmpty(table.FileTableStreamIdUniqueName))
			{
				// Unique constraint on stream_id, created only when a name was given. It is built
				// the same way as the primary key, but with IsUnique and IsUniqueConstraint set
				// instead of IsPrimaryKey.
				IndexConstraint streamId = new IndexConstraint(Source.DataObjectsStore);
				streamId.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
				streamId.ParentTableId = table.Id;
				streamId.IndexId = GetNextId();
				streamId.IsUnique = true;
				streamId.IsUniqueConstraint = true;
				streamId.IsClustered = false;
				streamId.Name = table.FileTableStreamIdUniqueName;

				Source.DataObjectsStore.AddDataObject(streamId);
				
				AddIndexColumn("stream_id", streamId, 1);
			}
			
			//unique for parent_path_locator & name
			if(!String.IsNullOrEmpty(table.FileTableFullPathUniqueName))
			{
				// Composite unique constraint: parent_path_locator has key ordinal 1 and name has
				// 2. The ordinals passed below set the key order, not the order of the calls.
				IndexConstraint fullPath = new IndexConstraint(Source.DataObjectsStore);
				fullPath.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
				fullPath.ParentTableId = table.Id;
				fullPath.IndexId = GetNextId();
				fullPath.IsUnique = true;
				fullPath.IsUniqueConstraint = true;
				fullPath.IsClustered = false;
				fullPath.Name = table.FileTableFullPathUniqueName;
				
				Source.DataObjectsStore.AddDataObject(fullPath);
				
				AddIndexColumn("parent_path_locator", fullPath, 1);
				AddIndexColumn("name", fullPath, 2);
			}
			
			//check constraints
			int i = 0;
			// The four definition strings are stored as written. The counter i marks the first
			// one, which keeps IsNotTrusted and IsNotForReplication false; the other three get
			// both flags set.
			foreach (string definition in new[]
			                              {
			                              	"/*IsFilenameValid*/ (isfilenamevalid([name])=(1))",
			                              	"/*CheckValidAttributes*/ (filetable_check_valid_attributes(CONVERT([varbinary](892),[path_locator],0),[is_directory],case when [file_stream] IS NULL then (1) else (0) end)=(1))",
			                              	"/*ParentsAreDirectories*/ (filetable_parents_are_directories((357576312),CONVERT([varbinary](892),[path_locator],0),[is_directory])=(1))",
			                              	"/*LockAllDescendants*/ (filetable_lock_all_descendants((357576312),(373576369),[name],CONVERT([varbinary](892),[path_locator],0))=(1))"
			                              })
			{
				CheckConstraint constraint = new CheckConstraint(Source.DataObjectsStore);
				constraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
				constraint.ParentTableId = table.Id;
				// The generated name uses the constraint's id, so the id has to be assigned on the
				// line before.
				constraint.Name = GeneratingHelper.GenerateSystemName("CK", table.Name, constraint.Id);
				constraint.Definition = definition;

				constraint.IsNotTrusted = i != 0;
				constraint.IsNotForReplication = i != 0;

				Source.DataObjectsStore.AddDataObject(constraint);
				i++;
			}

			//default constraints
			foreach (KeyValuePair<string, string> constraintData in new Dictionary<string, string>()
			                                                        {
			                                                        	{ "stream_id", "(newsequentialid())" },
			                                                        	{ "path_locator", "(convert(hierarchyid, '/' +     convert(varchar(20), convert(bigint, substring(convert(binary(16), newid()), 1, 6))) + '.' +     convert(varchar(20), convert(bigint, substring(convert(binary(16), newid()), 7, 6))) + '.' +     convert(varchar(20), convert(bigint, substring(convert(binary(16), newid()), 13, 4))) + '/'))" },
			                                                        	{ "creation_time", "(sysdatetimeoffset())" },
			                                                        	{ "last_write_time", "(sysdatetimeoffset())" },
			                                                        	{ "last_access_time", "(sysdatetimeoffset())" },
			                                                        	{ "is_directory", "((0))" },
			                                                        	{ "is_offline", "((0))" },
			                                                        	{ "is_hidden", "((0))" },
			                                                        	{ "is_readonly", "((0))" },
			                                                        	{ "is_archive", "((1))" },
			                                                        	{ "is_system", "((0))" },
			                                                        	{ "is_temporary", "((0))" }
			                                                        })
			{
				// One default per dictionary entry. The key must match the name of a column
				// created above, because the found column's Id is read directly with no null
				// check. The generated name includes both the column name and the constraint id.
				DefaultConstraint constraint = new DefaultConstraint(Source.DataObjectsStore);
				constraint.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
				constraint.ParentTableId = table.Id;
				constraint.Name = GeneratingHelper.GenerateSystemName("DF", table.Name, constraintData.Key, constraint.Id);

				DataObject column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, table.Id, constraintData.Key);

				constraint.ParentColumnId = column.Id;
				constraint.Definition = constraintData.Value;

				Source.DataObjectsStore.AddDataObject(constraint);
			}

			//fk on parent_path_locator 
			ForeignKey fk = new ForeignKey(Source.DataObjectsStore);
			// The foreign key names this same table as the referenced table. It gives the
			// referenced column by name and the referencing column by number, and its name is
			// built from "FK", the table name and parent_path_locator.
			fk.Id = GeneratingHelper.GetNextId(SqlTypes.Object);
			fk.Table = new ObjectName { Name = table.Name, SchemaName = table.SchemaName };
			fk.ReferencingTableId = table.Id;
			fk.ReferencingTableId = table.Id;
			fk.Name = GeneratingHelper.GenerateSystemName("FK", table.Name, "parent_path_locator", fk.Id);
			fk.ReferencedColumns.Add("path_locator");
			fk.ReferencingColumns.Add(5);
			Source.DataObjectsStore.AddDataObject(fk);
		}
		/// <summary>
		/// Finds the column by name under the constraint's parent table. If there is no such
		/// column, nothing is added and no error is saved. The IndexColumn is tied to its index
		/// through IndexId, not through the constraint's object id.
		/// </summary>
		private void AddIndexColumn(string columnName, IndexConstraint primaryKey, int keyOrdinal)
		{
			DataObject column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, primaryKey.ParentTableId, columnName);
			if(column != null)
			{
				IndexColumn idx = new IndexColumn(Source.DataObjectsStore, columnName);
				idx.KeyOrdinal = keyOrdinal;
				idx.IndexId = primaryKey.IndexId;
				idx.ParentTableId = primaryKey.ParentTableId;
				idx.ColumnId = column.Id;
				Source.DataObjectsStore.AddDataObject(idx);
			}
		}

		/// <summary>
		/// These three columns receive a computed definition, so AddFileTableColumn marks each of
		/// them persisted and using the database collation, on top of the flags given here.
		/// </summary>
		private void AddFileTableComputedColumns(Table table)
		{
			AddFileTableColumn(table, "parent_path_locator", "hierarchyid", "(case when [path_locator].[GetLevel]()=(1) then NULL else [path_locator].[GetAncestor]((1)) end)", ColumnFlags.Nullable);
			AddFileTableColumn(table, "file_type", "nvarchar(510)", "(getfileextension([name]))", ColumnFlags.Collated | ColumnFlags.Nullable | ColumnFlags.AnsiPadded);
			AddFileTableColumn(table, "cached_file_size", "bigint", "(datalength(file_stream))", ColumnFlags.Nullable);
		}

		/// <summary>
		/// Seven bit columns, all not nullable because only ColumnFlags.None is passed. The default
		/// constraints added later refer to each of them by name.
		/// </summary>
		private void AddFileTableAttributeColumns(Table table)
		{
			AddFileTableColumn(table, "is_directory", "bit", ColumnFlags.None);
			AddFileTableColumn(table, "is_offline", "bit", ColumnFlags.None);
			AddFileTableColumn(table, "is_hidden", "bit", ColumnFlags.None);
			AddFileTableColumn(table, "is_readonly", "bit", ColumnFlags.None);
			AddFileTableColumn(table, "is_archive", "bit", ColumnFlags.None);
			AddFileTableColumn(table, "is_system", "bit", ColumnFlags.None);
			AddFileTableColumn(table, "is_temporary", "bit", ColumnFlags.None);
		}

		/// <summary>
		/// The column id comes from table.GetNextColumnId, so the sequence of calls fixes the ids.
		/// The flags are applied first; a non-empty computedDefinition then also sets
		/// ComputedDefinition, IsPersisted and UsesDatabaseCollation. A null or empty one leaves
		/// the column not computed.
		/// </summary>
		private void AddFileTableColumn(Table table, string columnName, string typeName, string computedDefinition, ColumnFlags columnFlags)
		{
			TableColumn column = new TableColumn(Source.DataObjectsStore);
			column.InitializeColumnDefinition();
			column.TableId = table.Id;
			column.Id = table.GetNextColumnId();
			column.Name = columnName;
			column.SqlDataType = SqlDataType.GetSqlDataType(typeName, Source);

			ApplyColumnFlags(table, column, columnFlags);

			if (!String.IsNullOrEmpty(computedDefinition))
			{
				column.ComputedDefinition = computedDefinition;
				column.IsPersisted = true;
				column.UsesDatabaseCollation = true;
			}
			
			Source.DataObjectsStore.AddDataObject(column);
		}

		/// <summary>
		/// Shorthand for a plain column that is not computed; it passes a null definition.
		/// </summary>
		private void AddFileTableColumn(Table table, string columnName, string typeName, ColumnFlags columnFlags)
		{
			AddFileTableColumn(table, columnName, typeName, null, columnFlags);
		}

		/// <summary>
		/// Each flag is tested on its own. For example, Nullable | AnsiPadded | Filestream (2 + 4 +
		/// 16 = 22) sets three properties and leaves IsRowGuidCol false. A collation is assigned
		/// only for Collated: the FILETABLE collate value if one was given, otherwise the source
		/// database collation. Without that flag CollationName is not touched.
		/// </summary>
		private void ApplyColumnFlags(Table table, TableColumn column, ColumnFlags columnFlags)
		{
			column.IsNullable = (columnFlags & ColumnFlags.Nullable) != 0;
			column.IsAnsiPaddingOn = (columnFlags & ColumnFlags.AnsiPadded) != 0;
			column.IsRowGuidCol = (columnFlags & ColumnFlags.RowGuidCol) != 0;
			column.IsFilestream = (columnFlags & ColumnFlags.Filestream) != 0;
			if ((columnFlags & ColumnFlags.Collated) != 0)
			{
				column.CollationName = String.IsNullOrEmpty(table.FiletableCollate) ? Source.DataObjectsStore.MetadataSource.Description.Collation : table.FiletableCollate;
			}
		}


		/// <summary>
		/// Tokens are read in order, so the qualified_name has to come before any
		/// alter_table_clause; clauses seen while table is null are skipped. If the name cannot be
		/// resolved, an error is saved and all following clauses are ignored.
		/// </summary>
		void LoadAlterObject(NonterminalToken root)
		{
			Table table = null;

			for (int counter = 0; counter < root.Tokens.Length; counter++)
			{
				switch (root.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLNonterminals.alter_table_clause:

						if (table == null)
							break;

						//Can't have relations until the table is created
						ILoader loader;
						// Constraint loading is suspended only for the duration of this one clause
						// and resumed right after it.
						Source.GetLoaderForToken(TypeDataDevice.SQLNonterminals.table_constraint_definition, out loader);
						if (loader != null)
							((TableConstraintLoader)loader).Suspended = true;

						ParseAlterTableClause(root.Tokens[counter] as NonterminalToken, table);

						if (loader != null)
							((TableConstraintLoader)loader).Suspended = false;

						break;

					case TypeDataDevice.SQLNonterminals.qualified_name:

						// The name can include a schema; the store lookup receives the schema and
						// object name separately.
						ObjectName name = ObjectName.GetObjectName(root.Tokens[counter]);

						table = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Table, name.SchemaName, name.Name) as Table;

						if (table == null)
							Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObjectWithSchema, SqlTypes.Table, name.SchemaName, name.Name);
						break;
				}
			}
		}

		/// <summary>
		/// Collects the column, computed-column, nested-list, constraint and index nodes under the
		/// column list, passing the same tag list as both the search set and the last argument.
		/// Each node is sent to the loader the source maps it to.
		/// </summary>
		void ParseColumnList(NonterminalToken columnList, Table table)
		{
			List<int> columnListNotNested = new List<int>();
			columnListNotNested.Add(TypeDataDevice.SQLNonterminals.nested_column_definition_list);
			columnListNotNested.Add(TypeDataDevice.SQLNonterminals.column_data);
			columnListNotNested.Add(TypeDataDevice.SQLNonterminals.table_constraint_definition);
			columnListNotNested.Add(TypeDataDevice.SQLNonterminals.index_definition);
			columnListNotNested.Add(TypeDataDevice.SQLNonterminals.computed_column_definition);

			foreach (Token token in ParsedTreeHelper.FindTokens(columnList, columnListNotNested, null, columnListNotNested))
			{
				ILoader loader;
				if (token is NonterminalToken && Source.GetLoaderForToken((NonterminalToken)token, out loader))
				{
					// The loader's table context (ParentTable, or the table id, name and schema)
					// is set before each LoadObject call. A node whose loader is neither a
					// TableColumnLoader nor a TableConstraintLoader is ignored.
					if (loader is TableColumnLoader)
					{
						TableColumnLoader columnLoader = loader as TableColumnLoader;
						columnLoader.ParentTable = table;
						columnLoader.LoadObject(token.AsNonterminal);
					}
					else if (loader is TableConstraintLoader)
					{
						TableConstraintLoader constraintLoader = loader as TableConstraintLoader;
						constraintLoader.TableName = table.Name;
						constraintLoader.SchemaName = table.SchemaName;
						constraintLoader.TableId = table.Id;
						constraintLoader.LoadObject(token.AsNonterminal);
					}
				}
			}
		}

		/// <summary>
		/// Load more detail information about specific constraint on <see cref="Table"/>.
		/// </summary>
		/// <param name="fileGroupPartitionsClause">Part of syntaxtic tree that contain fileGroupPartitionsClause information.</param>
		/// <param name="table">Table for which the definition is created.</param>
		/// <param name="source">Provide object definition data source.</param>
		internal static void ParseFileGroupPartitionsClause(NonterminalToken fileGroupPartitionsClause, IDataSpaceObject table, MetadataSource source)
		{
			// Reads the ON clause. A DEFAULT keyword, or an identifier equal to "default" in any
			// case, sets the store's default filegroup and returns at once, dropping any partition
			// or filestream value read before it. For example, ON [ps]([c]) with two quoted
			// identifiers sets ps as the data space and c as the partition column.
			string fileGroupName = null;
			string partitionColumn = null;
			string filestreamName = null;


			for (int counter = 0; counter < fileGroupPartitionsClause.Tokens.Length; counter++)
			{
				switch (fileGroupPartitionsClause.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLTerminals.DEFAULT:
						// specifies that the table data is stored using default file group 
						table.DataSpaceName = source.DataObjectsStore.GetDefaultFilegroup().Name;
						return;

					case TypeDataDevice.SQLTerminals.Identifier:
						string fg = StringHelper.UnquoteObjectName(fileGroupPartitionsClause.Tokens[counter].Text);
						if (String.Equals(fg, "default", StringComparison.OrdinalIgnoreCase))
						{
							// if identifier is 'default'
							table.DataSpaceName = source.DataObjectsStore.GetDefaultFilegroup().Name;
							return;
						}
						// A plain identifier always overwrites the filegroup name, even when a
						// name has already been read.
						fileGroupName = fg;
						break;

					case TypeDataDevice.SQLTerminals.QuotedIdentifier:
						if (fileGroupName == null)
						{
							//load fileGroupName 
							fileGroupName = StringHelper.UnquoteObjectName(fileGroupPartitionsClause.Tokens[counter].Text);
						}
						else
						{
							//load partition schema
							partitionColumn = StringHelper.UnquoteObjectName(fileGroupPartitionsClause.Tokens[counter].Text);
						}
						break;

					case TypeDataDevice.SQLNonterminals.partition_scheme_parameter:

						IList<int> tagsToFind = new List<int>();
						tagsToFind.Add(TypeDataDevice.SQLNonterminals.qualified_name);

						IList<Token> tokens = ParsedTreeHelper.FindTokens(
							fileGroupPartitionsClause.Tokens[counter].AsNonterminal,
							tagsToFind,
							null,
							tagsToFind);

						// Only exactly one qualified name is taken as the partition column; zero
						// or several leave it unset.
						if (tokens.Count == 1)
						{
							//load partition schema
							partitionColumn = ObjectName.GetObjectName(tokens[0]).Name;
						}
						break;

					case TypeDataDevice.SQLNonterminals.existing_filestream_option:
						
						//load filestream name                                       
						filestreamName = GetFileStreamName(fileGroupPartitionsClause.Tokens[counter].AsNonterminal, source);
						break;
				}
			}

			// If no filegroup or scheme name was read, the data space falls back to the store's
			// default filegroup.
			table.DataSpaceName = fileGroupName ?? source.DataObjectsStore.GetDefaultFilegroup().Name;

			if (filestreamName != null)
				table.FilestreamDataSpaceName = filestreamName;

			if (partitionColumn != null)
			{
				// A single partition column is recorded with ordinal 1, and it replaces any
				// earlier PartitionColumn on the object.
				PartitionColumn columnPartition = new PartitionColumn(source.DataObjectsStore);
				columnPartition.ColumnName = partitionColumn;
				columnPartition.PartitionOrdinal = 1;
				table.PartitionColumn = columnPartition;
			}
		}

		/// <summary>
		/// Each recognized element updates one part of the table. FILESTREAM_ON and TEXTIMAGE_ON
		/// both read their value through GetFileStreamName, which returns the first identifier, or
		/// the default filegroup name for DEFAULT.
		/// </summary>
		void ParseTableExtraOption(NonterminalToken tableOptionClause, Table table)
		{
			for (int counter = 0; counter < tableOptionClause.Tokens.Length; counter++)
			{
				switch (tableOptionClause.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLNonterminals.existing_filestream_option:
						string filestreamName = GetFileStreamName(tableOptionClause.Tokens[counter].AsNonterminal, Source);
						table.FilestreamDataSpaceName = filestreamName;
						break;

					case TypeDataDevice.SQLNonterminals.textimage_on_option:
						string textimageName = GetFileStreamName(tableOptionClause.Tokens[counter].AsNonterminal, Source);
						// Any value other than String.Empty stored here, including null, makes
						// LoadCreateObject skip filling CreateColumnsIds.
						table.LobDataSpaceName = textimageName;
						break;

					case TypeDataDevice.SQLNonterminals.index_option_compression:
						ParseDataCompressions(tableOptionClause.Tokens[counter].AsNonterminal, table, Source); 
						break;

					case TypeDataDevice.SQLNonterminals.create_table_option_memory_optimized:
						ParseMemoryOptimizedOptionList(tableOptionClause.Tokens[counter].AsNonterminal, table, Source); 
						break;

					case TypeDataDevice.SQLNonterminals.create_table_option_system_version:
						ParseVersioningdOptionList(tableOptionClause.Tokens[counter].AsNonterminal, table, Source);
						break;

					case TypeDataDevice.SQLNonterminals.migration_state_option_details:
						ParseRemoteDataArchieveOptionList(tableOptionClause.Tokens[counter].AsNonterminal, table, Source);
						break;

					case TypeDataDevice.SQLNonterminals.table_option_element:
						// An option element can carry an AS NODE or AS EDGE clause; if it has
						// none, this element changes nothing.
						Token graphTableOption = ParsedTreeHelper.FindToken(tableOptionClause.Tokens[counter].AsNonterminal, TypeDataDevice.SQLNonterminals.as_table_clause);
						if (graphTableOption != null)
							ParseGraphTable(graphTableOption.AsNonterminal, table);
						break;
				}
			}
		}

		void ParseFiletableExtraOption(NonterminalToken fileTableOptionClause, Table table)
		{
			for (int counter = 0; counter < fileTableOptionClause.Tokens.Length; counter++)
			{
				switch (fileTableOptionClause.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLNonterminals.file_group_partitions_clause:
						ParseFileGroupPartitionsClause(fileTableOptionClause.Tokens[counter].AsNonterminal, table, Source);
						table.DefaultFileGroupName = table.DataSpaceName;
						break;

					case TypeDataDevice.SQLNonterminals.create_table_file_table_option:
						// Each setting is found by its keyword, and its value is read two tokens
						// later by GetValueToken (keyword, =, value). Collation and directory are
						// overwritten with null when they are absent, while the three constraint
						// names keep any earlier value.
						Token namevalue = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[counter].AsNonterminal, TypeDataDevice.SQLTerminals.FILETABLE_COLLATE_FILENAME));
						table.FiletableCollate = (namevalue != null) ? StringHelper.UnquoteObjectName(namevalue.Text) : null;

						Token directoryValue = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[counter].AsNonterminal, TypeDataDevice.SQLTerminals.FILETABLE_DIRECTORY));
						table.FiletableDirectory = (directoryValue != null) ? StringHelper.ExtractQuoteString(directoryValue.Text) : null;

						Token ppkValue = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[counter].AsNonterminal, TypeDataDevice.SQLTerminals.FILETABLE_PRIMARY_KEY_CONSTRAINT_NAME));
						if (ppkValue != null)
						{
							table.FileTablePrimaryKeyName = StringHelper.UnquoteObjectName(ppkValue.Text);
						}

						Token streamIdValue = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[counter].AsNonterminal, TypeDataDevice.SQLTerminals.FILETABLE_STREAMID_UNIQUE_CONSTRAINT_NAME));
						if (streamIdValue != null)
						{
							table.FileTableStreamIdUniqueName = StringHelper.UnquoteObjectName(streamIdValue.Text);
						}

						Token fullpathValue = GetValueToken(ParsedTreeHelper.FindToken(fileTableOptionClause.Tokens[counter].AsNonterminal, TypeDataDevice.SQLTerminals.FILETABLE_FULLPATH_UNIQUE_CONSTRAINT_NAME));
						if (fullpathValue != null)
						{
							table.FileTableFullPathUniqueName = StringHelper.UnquoteObjectName(fullpathValue.Text);
						}
						break;
				}
			}
		}

		void ParseGraphTable(NonterminalToken root, Table table)
		{
			// Only the first child is examined. EDGE adds eight system columns and NODE adds two,
			// and any other keyword leaves the table unchanged. Each base name gets a suffix from
			// GetUniqName, so the stored names differ from the plain base names.
			Token token = root.Tokens[0];

			if (token.Symbol.Index == TypeDataDevice.SQLTerminals.EDGE)
			{
				table.IsEdge = true;

				AddGraphTableColumn(table, GetUniqName(table, "graph_id"), "bigint", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "$edge_id"), "nvarchar(1000)", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "from_obj_id"), "int", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "from_id"), "bigint", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "$from_id"), "nvarchar(1000)", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "to_obj_id"), "int", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "to_id"), "bigint", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "$to_id"), "nvarchar(1000)", ColumnFlags.None);
			}

			if (token.Symbol.Index == TypeDataDevice.SQLTerminals.NODE)
			{
				table.IsNode = true;

				AddGraphTableColumn(table, GetUniqName(table, "graph_id"), "bigint", ColumnFlags.None);
				AddGraphTableColumn(table, GetUniqName(table, "$node_id"), "nvarchar(1000)", ColumnFlags.None);
			}
		}

		/// <summary>
		/// This generates a unquie name for the in-built columns of an Graph table as the user can have a user named instance 
		/// which will conflict this implementation.
		/// </summary>
		string GetUniqName(Table table, string p)
		{
			// Builds two numbers: the current ticks times the character code of the first and of
			// the last character of p, each plus the post-incremented static counter. Both are
			// appended as hex after an underscore. For p = "graph_id", start = ticks * 103 + C and
			// end = ticks * 100 + (C + 1). Products that exceed the long range wrap in the default
			// unchecked context, and ToString("X") then prints the two's-complement bits.
			long first = System.DateTime.Now.Ticks * p[0];
			long v1 = s_uniqCounter++;
			long start = first + v1;

			long last = System.DateTime.Now.Ticks * p[p.Length-1];
			long v2 = s_uniqCounter++;
			long end = last + v2;

			return string.Format(CultureInfo.InvariantCulture, "{0}_{1}{2}", p,start.ToString("X"), end.ToString("X"));
		}

		/// <summary>
		/// Seeded with the tick count when the type is initialized. Being static, it is shared by
		/// all TableLoader instances and advances by two on each GetUniqName call.
		/// </summary>
		static long s_uniqCounter = System.DateTime.Now.Ticks;

		/// <summary>
		/// For each external_table_expression, the first non-comment child is the option keyword
		/// and the value is two tokens further on, past the = sign. String options are unquoted
		/// with ExtractQuoteString; DISTRIBUTION keeps the raw token text. A reject option node is
		/// handed whole to ParseExternalTableRejectOption.
		/// </summary>
		void ParseExternalTableOptionList(NonterminalToken optionList, Table table)
		{
			List<int> expressionList = new List<int>();
			expressionList.Add(TypeDataDevice.SQLNonterminals.external_table_expression);

			IList<Token> expressions = ParsedTreeHelper.FindTokens(optionList,
				expressionList,
				null,
				expressionList);

			foreach (Token token in expressions)
			{
				if (token is NonterminalToken)
				{
					Token expression = ParsedTreeHelper.GetFirstChildSkipComments((NonterminalToken)token);
					Token value = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(expression));

					if (expression.Symbol.Index == TypeDataDevice.SQLTerminals.LOCATION)
						table.Location = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));
					
					else if (expression.Symbol.Index == TypeDataDevice.SQLTerminals.DATA_SOURCE)
						table.DataSourceName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));
					
					else if (expression.Symbol.Index == TypeDataDevice.SQLTerminals.FILE_FORMAT)
						table.FileFormatName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));

					else if (expression.Symbol.Index == TypeDataDevice.SQLTerminals.SCHEMA_NAME)
						table.RemoteSchemaName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));

					else if (expression.Symbol.Index == TypeDataDevice.SQLTerminals.OBJECT_NAME)
						table.RemoteObjectName = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));

					else if (expression.Symbol.Index == TypeDataDevice.SQLTerminals.DISTRIBUTION)
						table.DistributionType = value.Text;

					else if (expression.Symbol.Index == TypeDataDevice.SQLNonterminals.external_table_reject_option)
						ParseExternalTableRejectOption(expression as NonterminalToken, table);
				}
			}
		}
		
		/// <summary>
		/// Uses the same keyword, =, value layout as the external options; a keyword not listed
		/// below leaves the table unchanged.
		/// </summary>
		void ParseExternalTableRejectOption(NonterminalToken rejectOption, Table table)
		{
			Token token = ParsedTreeHelper.GetFirstChildSkipComments(rejectOption);
			Token value = ParsedTreeHelper.GetNextToken(ParsedTreeHelper.GetNextToken(token));

			if (token.Symbol.Index == TypeDataDevice.SQLTerminals.REJECT_TYPE)
				table.RejectType = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));

			else if (token.Symbol.Index == TypeDataDevice.SQLTerminals.REJECT_VALUE)
				table.RejectValue = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));

			else if (token.Symbol.Index == TypeDataDevice.SQLTerminals.REJECT_SAMPLE_VALUE)
				table.RejectSampleValue = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(value));
		}

		/// <summary>
		/// Scans the children from left to right and returns at the first identifier, which is
		/// unquoted, or at DEFAULT, which is mapped to the default filegroup name. Returns null if
		/// neither appears.
		/// </summary>
		internal static string GetFileStreamName(NonterminalToken filestreamClause, MetadataSource source)
		{
			for (int i = 0; i < filestreamClause.Tokens.Length; i++)
			{
				if (filestreamClause.Tokens[i].Symbol.Index == TypeDataDevice.SQLTerminals.QuotedIdentifier || filestreamClause.Tokens[i].Symbol.Index == TypeDataDevice.SQLTerminals.Identifier)
					return StringHelper.UnquoteObjectName(filestreamClause.Tokens[i].Text);
				if (filestreamClause.Tokens[i].Symbol.Index == TypeDataDevice.SQLTerminals.DEFAULT)
					return source.DataObjectsStore.GetDefaultFilegroup().Name;
			}
			return null;
		}
		
		/// <summary>
		///   Parse data compression token.
		/// </summary>
		/// <param name="compressionList">Table compression list token.</param>
		/// <param name="dataSpaceObject">Table for which the indexes are created.</param>
		/// <param name="source">Provide object definition data source.</param>
		internal static void ParseDataCompressions(NonterminalToken compressionList, IDataSpaceObject dataSpaceObject, MetadataSource source)
		{
			// Each compression option is applied to the whole object (partitionNumber -1) with
			// parseNonPartitioned true. An option without a partition list therefore yields an
			// entry numbered 0.
			IList<int> excludedTags = new List<int>();
			excludedTags.Add(TypeDataDevice.SQLNonterminals.index_option_compression);
			IList<Token> compressions = ParsedTreeHelper.FindTokens(compressionList, TypeDataDevice.SQLNonterminals.index_option_compression, null, excludedTags);
			foreach (NonterminalToken option in compressions)
			{
				ParseDataCompression(option, dataSpaceObject, -1, source, true);
			}
		}

		/// <summary>
		///   Parse data compression token.
		/// </summary>
		/// <param name="option">Option token.</param>
		/// <param name="dataSpaceObject">Table for which the indexes are created.</param>
		/// <param name="partitionNumber">Number of partition parsed.</param>
		/// <param name="source">Data source for parsed objects.</param>
		/// <param name="parseNonPartitioned">Should parse non partitioned.</param>
		internal static void ParseDataCompression(NonterminalToken option, IDataSpaceObject dataSpaceObject, int partitionNumber, MetadataSource source, bool parseNonPartitioned)
		{
			// The compression stays NONE unless a compression_type child is present, in which case
			// the symbol name of its first non-comment child is used. The partition list is
			// expanded only when partitionNumber is -1; each listed number gets its own Partition
			// with that compression.
			List<Partition> partitions = new List<Partition>();
			string compressionType = "NONE";
			for (int counter = 0; counter < option.Tokens.Length; counter++)
			{
				switch (option.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLNonterminals.compression_type:
						Token compression = ParsedTreeHelper.GetFirstChildSkipComments((NonterminalToken)option.Tokens[counter]);
						if (compression == null)
							continue;
						compressionType = compression.Symbol.Name;
						break;
					case TypeDataDevice.SQLNonterminals.partition_number_sets_element:
						if (partitionNumber == -1)
						{
							foreach (int partitionNum in ParsePartitionsParameters(option.Tokens[counter].AsNonterminal))
							{
								//When all the partition listed, we are processing
								//all partitions that have been specified in index create statement
								//in the other case we are processing all partitions in separate call of this recursion
								Partition partition = new Partition(source.DataObjectsStore);
								partition.PartitionNumber = partitionNum;
								partition.DataCompression = compressionType;
								partitions.Add(partition);
							}
						}
						break;
				}
			}
			// With no explicit partitions, a single entry numbered 0 stands for the whole
			// unpartitioned object, but only when parseNonPartitioned is true.
			if (parseNonPartitioned && partitions.Count == 0)
			{
				//When partitions are not find compression is deemed as for none partitioned table
				Partition partitionDefault = new Partition(source.DataObjectsStore);
				partitionDefault.PartitionNumber = 0;
				partitionDefault.DataCompression = compressionType;

				partitions.Add(partitionDefault);
			}
			// The result is merged in one of three ways. A positive partitionNumber updates only
			// that existing partition. Otherwise, if partitions already exist, every partition
			// gets the compression when the local list is empty, or each parsed entry is merged by
			// number. If no partitions exist, the parsed list is appended. For example, with
			// partitions 1 to 3 and PARTITIONS (2 TO 3), partitions 2 and 3 are updated.
			if (partitionNumber > 0 && dataSpaceObject.Partitions.Count > 0)
			{
				Partition existingPartition = SearchHelper.FindPartitionByNumber(dataSpaceObject.Partitions, partitionNumber);
				// Only one partition is asked to change
				// Find that partition
				if (existingPartition != null)
				{
					// And change compression if it is found
					existingPartition.DataCompression = compressionType;
				}
			}
			else if (dataSpaceObject.Partitions.Count > 0)
			{
				// All partitions should be changes
				if (partitions.Count == 0)
				{
					// Change all the partitions 
					//When data compression for partitions is not specified
					//partitions are parsed before
					//check if partitions is not empty
					//if is empty just change the data compression on all partitions in partition schema
					foreach (Partition partition in dataSpaceObject.Partitions)
					{
						partition.DataCompression = compressionType;
					}
				}
				else
				{
					foreach (Partition newPartition in partitions)
					{
						// Change partition for specific number
						ModifyPartition(dataSpaceObject.Partitions, newPartition);
					}
				}
			}
			else
			{
				dataSpaceObject.Partitions.AddRange(partitions);
			}
		}

		internal static void ParseMemoryOptimizedOptionList(NonterminalToken optionList, Table table, MetadataSource source)
		{
			// Each memory-optimized option node found is parsed on its own by
			// ParseMemoryOptimizedOption.
			IList<Token> tokens = ParsedTreeHelper.FindTokens(
				optionList,
				TypeDataDevice.SQLNonterminals.create_table_option_memory_optimized,
				true);

			foreach (Token token in tokens)
				ParseMemoryOptimizedOption((NonterminalToken)token, table, source);
		}

		internal static void ParseVersioningdOptionList(NonterminalToken optionList, Table table, MetadataSource source)
		{
			// Each system-versioning option node found is parsed on its own by
			// ParseVersioningOption.
			IList<Token> tokens = ParsedTreeHelper.FindTokens(
				optionList,
				TypeDataDevice.SQLNonterminals.create_table_option_system_version,
				true);

			foreach (Token token in tokens)
				ParseVersioningOption((NonterminalToken)token, table, source);
		}


		internal static void ParseRemoteDataArchieveOptionList(NonterminalToken optionList, Table table, MetadataSource source)
		{
			// Each migration option node found is handed to the recursive
			// ParseRemoteDataArchieveOption.
			IList<Token> tokens = ParsedTreeHelper.FindTokens(
				optionList,
				TypeDataDevice.SQLNonterminals.migration_state_option_details,
				true);

			foreach (Token token in tokens)
				ParseRemoteDataArchieveOption((NonterminalToken)token, table, source);
		}


		/// <summary>
		/// Walks the option recursively. MIGRATION_STATE sets the direction: OUTBOUND and INBOUND
		/// also clear the paused flag, while PAUSED sets paused with direction Outbound. Config,
		/// database option and filter predicate nodes are walked again. A nested details node takes
		/// ON/OFF from its first child and walks the rest.
		/// </summary>
		internal static void ParseRemoteDataArchieveOption(NonterminalToken option, Table table, MetadataSource source)
		{
			for (int counter = 0; counter < option.Tokens.Length; counter++)
			{
				Token token = option.Tokens[counter];

				switch (option.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLTerminals.MIGRATION_STATE:
						// The value is searched in the whole option node, not just after
						// MIGRATION_STATE; a missing value skips to the next child.
						Token value = ParsedTreeHelper.FindToken(option, TypeDataDevice.SQLNonterminals.migration_state_option_value, false);
						if (value != null)
							value = value.AsNonterminal.Tokens[0];

						if (value == null)
							continue;

						if (value.Symbol.Index == TypeDataDevice.SQLTerminals.OUTBOUND)
						{
							table.MigrationDirection = MigrationDirection.Outbound;
							table.IsMigrationPaused = false;
						}
						if (value.Symbol.Index == TypeDataDevice.SQLTerminals.INBOUND)
						{
							table.MigrationDirection = MigrationDirection.Inbound;
							table.IsMigrationPaused = false;
						}
						if (value.Symbol.Index == TypeDataDevice.SQLTerminals.PAUSED)
						{
							table.IsMigrationPaused = true;
							table.MigrationDirection = MigrationDirection.Outbound;
						}
						break;

					case TypeDataDevice.SQLTerminals.DATA_MIGRATION_CONFIG:
					case TypeDataDevice.SQLNonterminals.migration_state_db_option:
					case TypeDataDevice.SQLNonterminals.migration_state_filter_predicate:
						ParseRemoteDataArchieveOption(token.AsNonterminal, table, source);
						break;

					case TypeDataDevice.SQLTerminals.PREDICATE_BODY:
						table.FilterPredicate = token.Text;
						break;

					case TypeDataDevice.SQLNonterminals.migration_state_option_details:
						if (token.AsNonterminal.Tokens.Length > 0)
						{
							Token onOff = token.AsNonterminal.Tokens[0];

							if (onOff.Symbol.Index == TypeDataDevice.SQLTerminals.ON)
								table.IsRemoteDataArchiveEnabled = true;
							if (onOff.Symbol.Index == TypeDataDevice.SQLTerminals.OFF)
								table.IsRemoteDataArchiveEnabled = false;
						}

						if (token.AsNonterminal.Tokens.Length > 1)
						{
							// Children from index 1 on are walked again; index 0 was the ON/OFF
							// token handled above.
							for (int i = 1; i < token.AsNonterminal.Tokens.Length; i++)
								ParseRemoteDataArchieveOption(token.AsNonterminal.Tokens[i].AsNonterminal, table, source);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Only HISTORY_TABLE is handled. The table name is the first qualified_name in the whole
		/// option node, and nothing is set if there is none.
		/// </summary>
		internal static void ParseVersioningParam(NonterminalToken option, Table table, MetadataSource source)
		{
			for (int counter = 0; counter < option.Tokens.Length; counter++)
			{
				switch (option.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLTerminals.HISTORY_TABLE:
						Token table_name = ParsedTreeHelper.FindToken(option, TypeDataDevice.SQLNonterminals.qualified_name, false);
						if (table_name != null)
						{
							table.HistoryTable = ObjectName.GetObjectName(table_name);
						}
						break;
				}
			}
		}

		/// <summary>
		/// SYSTEM_VERSIONING sets TemporalType to SystemVersioned only when the value is ON; OFF
		/// leaves it unchanged. DATA_CONSISTENCY_CHECK stores the parsed value either way. History
		/// table details under either nested node are handed to ParseVersioningParam.
		/// </summary>
		internal static void ParseVersioningOption(NonterminalToken option, Table table, MetadataSource source)
		{
			for (int counter = 0; counter < option.Tokens.Length; counter++)
			{
				switch (option.Tokens[counter].Symbol.Index)
				{
					case TypeDataDevice.SQLTerminals.SYSTEM_VERSIONING:
						NonterminalToken on_off = ParsedTreeHelper.FindToken(option, TypeDataDevice.SQLNonterminals.alter_table_option_system_version, false) as NonterminalToken;
						if (on_off != null)
						{
							if (ParsedTreeHelper.GetValueFromOnOff(on_off.AsNonterminal))
							{
								table.TemporalType = TemporalTableType.SystemVersioned;
							}
						}
						break;
					case TypeDataDevice.SQLTerminals.DATA_CONSISTENCY_CHECK:
						NonterminalToken check = ParsedTreeHelper.FindToken(option, TypeDataDevice.SQLNonterminals.assign_on_off, false) as NonterminalToken;
						if (check != null)
						{
							table.IsDataConsistencyCheck = ParsedTreeHelper.GetValueFromOnOff(check.AsNonterminal);
						}
						break; 
					case TypeDataDevice.SQLNonterminals.create_table_option_history_table:
						foreach (var ttoken in ParsedTreeHelper.FindTokens(option.Tokens[counter].AsNonterminal, TypeDataDevice.SQLNonterminals.create_table_option_system_version_details, true))
						{
							ParseVersioningParam((NonterminalToken)ttoken, table, source);
						}
						break;
					case TypeDataDevice.SQLNonterminals.alter_table_option_system_version:
						foreach (var ttoken in ParsedTreeHelper.FindTokens(option.Tokens[counter].AsNonterminal, TypeDataDevice.SQLNonterminals.create_table_option_system_version_details, true))
						{
							ParseVersioningParam((NonterminalToken)ttoken, table, source);
						}
						break;
				}
			}
		}


		internal static void ParseMemoryOptimizedOption(NonterminalToken option, Table table, MetadataSource source)
		{
			// The first non-comment token selects the option; a token other than DURABILITY or
			// MEMORY_OPTIMIZED leaves the table unchanged.
			int firstTokenIndex = option.FirstTokenNonComment.Symbol.Index;

			if (firstTokenIndex == TypeDataDevice.SQLTerminals.DURABILITY)
			{
				List<int> durability = new List<int>();
				durability.Add(TypeDataDevice.SQLTerminals.SCHEMA_AND_DATA);
				durability.Add(TypeDataDevice.SQLTerminals.SCHEMA_ONLY);

				// The text of the first SCHEMA_AND_DATA or SCHEMA_ONLY token is stored as written.
				// If neither is found, Durability is left as it was.
				IList<Token> value = ParsedTreeHelper.FindTokens(option, durability, false);

				if (value.Count > 0)
					table.Durability = value[0].Text;
			}

			if (firstTokenIndex == TypeDataDevice.SQLTerminals.MEMORY_OPTIMIZED)
			{
				NonterminalToken check = ParsedTreeHelper.FindToken(option, TypeDataDevice.SQLNonterminals.assign_on_off, false) as NonterminalToken;
				if (check != null)
				{
					table.IsMemoryOptimized = ParsedTreeHelper.GetValueFromOnOff(check.AsNonterminal);
				}
			}
		}

		/// <summary>
		/// Load more detail information about specific ALTER statement on <see cref="Table"/>.
		/// </summary>
		/// <param name="alterClause">Part of syntaxtic tree that contain alterClause information.</param>
		/// <param name="table">Table for which the definition is created.</param>
		void ParseAlterTableClause(NonterminalToken alterClause, Table table)
		{
			// Dispatches on the first non-comment keyword of the clause. The token after it,
			// second, is what WITH NOCHECK and ENABLE/DISABLE inspect.
			Token firstToken = ParsedTreeHelper.GetFirstChildSkipComments(alterClause);
			Token second = ParsedTreeHelper.GetNextToken(firstToken);

			switch (firstToken.Symbol.Index)
			{
				case TypeDataDevice.SQLTerminals.ALTER:

					// ALTER COLUMN is passed to a TableAlterColumnLoader with ParentTable set; a
					// loader of any other type is ignored.
					NonterminalToken checkClause = ParsedTreeHelper.FindToken(alterClause, TypeDataDevice.SQLNonterminals.alter_column_clause, false) as NonterminalToken;

					if (checkClause != null)
					{
						ILoader checkLoader;

						if (Source.GetLoaderForToken(checkClause, out checkLoader))
						{
							TableAlterColumnLoader loader = checkLoader as TableAlterColumnLoader;
							if (loader != null)
							{
								loader.ParentTable = table;
								loader.LoadObject(checkClause);
							}
						}
					}
					break;
				case TypeDataDevice.SQLTerminals.ADD:
				case TypeDataDevice.SQLTerminals.WITH:
					bool withNoCheck = false;

					// WITH NOCHECK is passed down so that each constraint added by this clause is
					// loaded with ConstraintNotTrusted set.
					if (second.Symbol.Index == TypeDataDevice.SQLTerminals.NOCHECK)
					{
						//Constraint is added WITH NOCHECK so it is not trusted
						withNoCheck = true;
					}

					for (int counter = 0; counter < alterClause.Tokens.Length; counter++)
					{
						if (alterClause.Tokens[counter].Symbol.Index == TypeDataDevice.SQLNonterminals.alter_table_add_option_list)
							ParseAlterTableAddOptionList(alterClause.Tokens[counter].AsNonterminal, table, withNoCheck);
					}
					break;

				case TypeDataDevice.SQLTerminals.DROP:
					//Enumerate all objects that can be drop
					IList<Token> objectName = ParsedTreeHelper.FindTokens(
						ParsedTreeHelper.FindToken(alterClause, TypeDataDevice.SQLNonterminals.drop_option_list, false).AsNonterminal,
						TypeDataDevice.SQLNonterminals.drop_element,
						new[]{TypeDataDevice.SQLNonterminals.drop_option_list},
						null);

					// A drop element containing COLUMN removes that column by name. Otherwise the
					// name is looked up among this table's check constraints and indexes. A match
					// that is an Index is not removed and is reported as missing, just like no
					// match at all.
					foreach (var dropElement in objectName)
					{
						Token obj = ParsedTreeHelper.FindToken(dropElement as NonterminalToken, TypeDataDevice.SQLNonterminals.qualified_name, false);

						if (obj != null)
						{
							ObjectName name = ObjectName.GetObjectName(obj);

							if (ParsedTreeHelper.FindToken(dropElement as NonterminalToken, TypeDataDevice.SQLTerminals.COLUMN, false) != null)
							{
								DataObject column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, table.Id, name.Name);

								if (column != null)
									Source.DataObjectsStore.RemoveDataObject(column);
								else
									Source.DataObjectsStore.SaveError(Resources.IgnoreDropColumnNotExists, name.Name, table);
							}
							else
							{
								DataObject cnstr = Source.DataObjectsStore.FindSubObject(SqlTypes.CheckConstraint | SqlTypes.Index, table.Id , name.Name);
								
								if (cnstr != null && !(cnstr is Index))
									Source.DataObjectsStore.RemoveDataObject(cnstr);
								else
									Source.DataObjectsStore.SaveError(Resources.IgnoreDropConstraintNotExists, name.Name, table);
							}
						}
					}
					break;

				case TypeDataDevice.SQLTerminals.ENABLE:
				case TypeDataDevice.SQLTerminals.DISABLE:
					// ENABLE maps to true and DISABLE to false, and the keyword after them picks
					// the target: change tracking, the FileTable namespace, or triggers.
					bool enable = firstToken.Symbol.Index == TypeDataDevice.SQLTerminals.ENABLE;
					switch (second.Symbol.Index)
					{
						case TypeDataDevice.SQLTerminals.CHANGE_TRACKING:

							table.ChangeTrackingEnabled = enable;

							// TRACK_COLUMNS_UPDATED is optional. Without an on/off assignment the
							// method returns after setting ChangeTrackingEnabled, and
							// TrackColumnsUpdatedEnabled is not changed.
							Token on_off = ParsedTreeHelper.FindToken(alterClause, TypeDataDevice.SQLNonterminals.assign_on_off, false);
							if (on_off == null)
								return;

							table.TrackColumnsUpdatedEnabled = ParsedTreeHelper.GetValueFromOnOff(on_off.AsNonterminal);
							break;
						case TypeDataDevice.SQLTerminals.FILETABLE_NAMESPACE:
							table.IsFiletableEnabled = enable;
							break;
						case TypeDataDevice.SQLTerminals.TRIGGER:
							//Enable disable on triggers is invoked with TRIGGER keyword
							ProcessEnableDisableTrigger(table, second, enable);
							break;
					}
					break;

				case TypeDataDevice.SQLTerminals.SET:
					// For a FileTable, SET only updates FILETABLE_DIRECTORY and ignores every
					// other option; a missing value or one with empty text changes nothing.
					if (table.IsFiletable)
					{
						Token directoryValue = GetValueToken(ParsedTreeHelper.FindToken(alterClause, TypeDataDevice.SQLTerminals.FILETABLE_DIRECTORY));
						if (directoryValue != null && !String.IsNullOrEmpty(directoryValue.Text))
							table.FiletableDirectory = StringHelper.ExtractQuoteString(directoryValue.Text);
						break;
					}

					// For other tables, each identifier child is stored as the filestream data
					// space as its comment-free text, without being passed through
					// UnquoteObjectName. LOCK_ESCALATION stores the symbol name of its first
					// child.
					for (int counter = 0; counter < alterClause.Tokens.Length; counter++)
					{
						Token setOption = alterClause.Tokens[counter];
						if (setOption.Symbol.Index == TypeDataDevice.SQLTerminals.QuotedIdentifier || setOption.Symbol.Index == TypeDataDevice.SQLTerminals.Identifier)
						{
							table.FilestreamDataSpaceName = ParsedTreeHelper.GetTextWithoutComment(setOption);
						}
						else if (setOption.Symbol.Index == TypeDataDevice.SQLNonterminals.lock_escalation_option)
						{
							Token lockEscalation = ParsedTreeHelper.GetFirstChildSkipComments(setOption as NonterminalToken);
							table.LockEscalation = lockEscalation.Symbol.Name;
						}
					}
					break;
				case TypeDataDevice.SQLTerminals.CHECK:
				case TypeDataDevice.SQLTerminals.NOCHECK:
					// Each named constraint is looked up among check constraints and foreign keys
					// by name alone, with no table or schema. CHECK enables it; NOCHECK disables
					// it and also marks it not trusted, while CHECK leaves IsNotTrusted unchanged.
					// The first unknown name saves an error and stops processing the remaining
					// names.
					Token constraintToken = ParsedTreeHelper.FindToken(alterClause, TypeDataDevice.SQLNonterminals.check_constraint_clause);
					if (constraintToken == null)
						break;
					foreach (var token in ParsedTreeHelper.FindTokens(constraintToken.AsNonterminal, TypeDataDevice.SQLNonterminals.qualified_name, true))
					{
						ObjectName identifier = ObjectName.GetObjectName(token);
						ICheckConstraint cnstr = Source.DataObjectsStore.FindObject(SqlTypes.CheckConstraint | SqlTypes.ForeignKey, identifier.Name) as ICheckConstraint;
						if (cnstr == null)
						{
							Source.DataObjectsStore.SaveError(Resources.IgnoreAlterObject, SqlTypes.CheckConstraint, identifier.Name);
							break;
						}

						bool disabled = (firstToken.Symbol.Index == TypeDataDevice.SQLTerminals.CHECK) ? false : true;

						cnstr.IsDisabled = disabled;

						if (disabled)
							cnstr.IsNotTrusted = true;
					}
					break;
			}
		}
		
		void ProcessEnableDisableTrigger(Table table, Token second, bool enable)
		{
			// The token after TRIGGER holds either ALL or a list of trigger names. ALL collects
			// every trigger under this table's schema-qualified name. Otherwise each name is
			// resolved, with the store's default schema used when none is given; unknown names are
			// reported and skipped. Only objects implementing ITrigger are toggled.
			NonterminalToken secondNonTerminalToken = ParsedTreeHelper.GetNextToken(second).AsNonterminal;
			List<DataObject> triggers = new List<DataObject>();
			if (ParsedTreeHelper.FindToken(secondNonTerminalToken, TypeDataDevice.SQLTerminals.ALL, false) != null)
			{
				//All triggers should be disabled
				ObjectName triggerName = new ObjectName();
				triggerName.Name = table.Name;
				triggerName.SchemaName = table.SchemaName;
				triggers = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.Trigger, triggerName, true);
			}
			else
			{
				//All triggers that are specified
				IList<Token> triggerNames = ParsedTreeHelper.FindTokens(
					secondNonTerminalToken,
					TypeDataDevice.SQLNonterminals.qualified_name,
					new int[] { TypeDataDevice.SQLNonterminals.partition_scheme_parameter },
					null);

				foreach (Token triggerNameToken in triggerNames)
				{
					ObjectName triggerName = ObjectName.GetObjectName(triggerNameToken as NonterminalToken);
					if (String.IsNullOrEmpty(triggerName.SchemaName))
						triggerName.SchemaName = Source.DataObjectsStore.DefaultSchemaName;
					
					DataObject trigger = Source.DataObjectsStore.FindObject(SqlTypes.Trigger, triggerName.SchemaName, triggerName.Name);
					if (trigger != null)
						triggers.Add(trigger);
					else
						Source.DataObjectsStore.SaveError(Resources.IgnoreEnableTriggerStatement, triggerName.ToString());
				}

			}

			foreach (DataObject dataObject in triggers)
			{
				if (dataObject is ITrigger)
				{
					((ITrigger)dataObject).IsDisabled = !enable; //Is Disabled property should be opposite than enable
				}
			}
		}


		/// <summary>
		///   Parse ALTER TABLE {schema_name}.{table_name} ADD CONSTRAINT clause.
		/// </summary>
		/// <param name="alterOptions">alterOptions parse information</param>
		/// <param name="table">Table for alter constrained</param>
		/// <param name="hasNoCheck">Indicate are enabled new constrains</param>
		void ParseAlterTableAddOptionList(NonterminalToken alterOptions, Table table, bool hasNoCheck)
		{
			// For each ADD element, a qualified_name is kept as the column name and a
			// table_constraint_definition is held back. Any other child whose loader is a
			// TableColumnLoader is loaded at once as a new column. The held constraint is loaded
			// after the loop, so a column added in the same element already exists when its
			// constraint is loaded.
			List<int> excludedTags = new List<int>();
			excludedTags.Add(TypeDataDevice.SQLNonterminals.alter_table_add_option_list);

			IList<Token> alterOptionsPart = ParsedTreeHelper.FindTokens(alterOptions, TypeDataDevice.SQLNonterminals.alter_table_add_element, excludedTags, null);
			foreach (NonterminalToken alterOption in alterOptionsPart)
			{
				NonterminalToken columnDefinition = null;
				ObjectName columnName = null;
				for (int counter = 0; counter < alterOption.Tokens.Length; counter++)
				{
					Token value = alterOption.Tokens[counter];
					switch (value.Symbol.Index)
					{
						case TypeDataDevice.SQLNonterminals.qualified_name:
							columnName = ObjectName.GetObjectName(value);
							break;
						case TypeDataDevice.SQLNonterminals.table_constraint_definition:
							columnDefinition = value.AsNonterminal;
							break;
						default:
							ILoader alterLoader;

							if (Source.GetLoaderForToken(value, out alterLoader))
							{
								TableColumnLoader loader = alterLoader as TableColumnLoader;
								if (loader != null)
								{
									loader.ParentTable = table;
									loader.LoadObject(value.AsNonterminal);
								}
							}
							break;
					}
				}

				ILoader loader2;
				if (columnDefinition != null && Source.GetLoaderForToken(TypeDataDevice.SQLNonterminals.table_constraint_definition, out loader2))
				{
					TableConstraintLoader loader = loader2 as TableConstraintLoader;
					if (loader != null)
					{
						loader.ConstraintNotTrusted = hasNoCheck;
						TableColumn column = null;
						if (columnName != null)
						{
							// When a column name came with the constraint, the constraint is bound
							// to that column. If the column is not in the table, an error is saved
							// and the whole method returns, so later elements of this ADD list are
							// not processed.
							column = Source.DataObjectsStore.FindSubObject(SqlTypes.TableColumn, table.Id, columnName.Name) as TableColumn;
							if (column == null)
							{
								//If table_constraint_definition is not nulle columnName string should contain column name
								Source.DataObjectsStore.SaveError(Resources.NotFoundColoumnInTable, columnName.Name, table.Name);
								return;
							}
						}

						loader.TableId = table.Id;
						loader.TableName = table.Name;
						loader.SchemaName = table.SchemaName;
						loader.Column = column;
						loader.LoadObject(columnDefinition);
					}
				}
			}
		}

		/// <summary>
		///   Return collation exprassion.
		/// </summary>
		/// <param name="varToken">Var token.</param>
		/// <returns>Collation token value.s</returns>
		static Token GetValueToken(Token varToken)
		{
			// Given a keyword token, returns the token two steps on, matching the keyword = value
			// layout. Returns null when the keyword is null or has no following token.
			if (varToken != null)
			{
				Token eqToken = ParsedTreeHelper.GetNextToken(varToken);
				if (eqToken != null)
				{
					return ParsedTreeHelper.GetNextToken(eqToken);
				}
			}
			return null;
		}

		/// <summary>
		/// Merges by partition number: an existing entry only takes the new compression; otherwise
		/// the new partition is appended to the list.
		/// </summary>
		static void ModifyPartition(List<Partition> partitions, Partition newPartition)
		{
			Partition partition = SearchHelper.FindPartitionByNumber(partitions, newPartition.PartitionNumber);
			if (partition != null)
			{
				partition.DataCompression = newPartition.DataCompression;
			}
			else
			{
				partitions.Add(newPartition);
			}
		}

		/// <summary>
		/// Concatenates the numbers from every partition_number_sets_element in order; numbers
		/// repeated across elements are kept.
		/// </summary>
		static int[] ParsePartitionsParameters(NonterminalToken partitParameters)
		{
			//Find all partition_number_sets_element tokens
			List<int> tags = new List<int>();
			tags.Add(TypeDataDevice.SQLNonterminals.partition_number_sets_element);
			IList<Token> paramPartitionSet = ParsedTreeHelper.FindTokens(partitParameters, tags, null, tags);
			List<int> partitionNumbers = new List<int>();
			foreach (Token partitionParam in paramPartitionSet)
			{
				partitionNumbers.AddRange(GetPartitionNumbers(partitionParam));
			}
			return partitionNumbers.ToArray();
		}

		internal static List<int> GetPartitionNumbers(Token partitParameter)
		{
			// Lowercases the comment-free text, strips the parentheses, turns "to" into a comma
			// and splits on commas; pieces that do not parse as an int are dropped. For example,
			// "(1, 3 TO 5)" becomes "1, 3 , 5", which yields [1, 3, 5]. That list is not filled in
			// as a range, because the fill below requires exactly two numbers.
			string[] partitionValues = ParsedTreeHelper.GetTextWithoutComment(partitParameter).ToLower().Replace("(", String.Empty).Replace(")", String.Empty).Replace("to", ",").Split(',');
			List<int> results = new List<int>();

			foreach (string partitionValue in partitionValues)
			{
				int val;
				if (int.TryParse(partitionValue, out val))
				{
					results.Add(val);
				}
			}
			
			//Check if it is range partition
			if (ParsedTreeHelper.FindToken(partitParameter.AsNonterminal, TypeDataDevice.SQLTerminals.TO, false) != null
				&& results.Count == 2)
			{
				//First and second element are partition number 
				// Fill in the gap
				int first = results[0], second = results[1];
				// Appends the numbers strictly between the two ends after them, so "(2 TO 5)"
				// yields [2, 5, 3, 4], in that order. If the first end is not below the second,
				// nothing is added.
				while (++first < second)
				{
					results.Add(first);
				}
			}

			return results;
		}

		/// <summary>
		/// Works like AddFileTableColumn without a computed definition, but marks the column as a
		/// system column before InitializeColumnDefinition runs. The column takes the table's next
		/// column id.
		/// </summary>
		void AddGraphTableColumn(Table table, string columnName, string typeName, ColumnFlags columnFlags)
		{
			TableColumn column = new TableColumn(Source.DataObjectsStore);
			column.IsSystemColumn = true;
			column.InitializeColumnDefinition();
			column.TableId = table.Id;
			column.Id = table.GetNextColumnId();
			column.Name = columnName;
			column.SqlDataType = SqlDataType.GetSqlDataType(typeName, Source);
			ApplyColumnFlags(table, column, columnFlags);
			Source.DataObjectsStore.AddDataObject(column);
		}
	}
}
