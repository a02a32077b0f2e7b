/*
 * Renames a column of a table or view across the model and its scripts. The constructor finds the
 * synchronized copy of the column and its parent. RenameSourceColumn renames the column in the
 * parent's column list, and ProcessSubObjects renames it inside keys, indexes, statistics,
 * constraints, bound objects and extended properties. ProcessTextObject rewrites script text using
 * the entries from GetRefactorList. Text that can't be edited as metadata (computed column
 * expressions, index and statistics filters, check bodies) is scripted, parsed with the shared
 * Parser and rewritten by one targeted refactor, whose result comes back through a
 * SmartRenameGlobalContext.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
	/// <summary>
	/// Holds one rename request; the column and parent it works on are the synchronized copies
	/// found in the constructor, not the objects passed in.
	/// </summary>
	internal class SmartRenameColumnHelper : RefactorTextObject.RefactorTextObjectHelper
	{
		/// <summary>
		/// m_newColumnName is written into script text, such as rewritten tokens and extended
		/// property names, while m_unquotedNewColumnName is mostly what gets stored on metadata
		/// objects.
		/// </summary>
		private readonly string m_newColumnName;
		private readonly string m_unquotedNewColumnName;
		/// <summary>
		/// Synchronized counterpart of the requested column; its Name holds the old name until
		/// RenameSourceColumn runs, and the text rewrites use it as the name to search for.
		/// </summary>
		private readonly SqlColumn m_column;
		private readonly ITabledObject m_parent;
		private readonly ObjectName m_parentName;
		/// <summary>
		/// Set once in the constructor: true if any column of the parent is computed, which decides
		/// whether RenameSourceColumn rewrites computed column expressions.
		/// </summary>
		private bool m_hasComputedColumn;

		internal SmartRenameColumnHelper(ISqlColumn column, string newColumnName, string unquotedNewColumnName, MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger,
			RefactorOutputOptions outputOptions)
			: base(metadataHelper, progressInfo, logger, outputOptions)
		{
			m_newColumnName = newColumnName;
			m_unquotedNewColumnName = unquotedNewColumnName;

			// Fills m_parent through the out parameter, so it must run before the lines below that
			// read the parent; both stay null when the column's parent isn't an ITabledObject or
			// has no synchronized counterpart.
			m_column = GetSynchronizeColumn(column, out m_parent);

			InitialColumnOptions();

			m_parentName = ObjectName.GetObjectName(m_parent);
			FillObjectNameList(m_parentName);
			OrderHelper.AddParent(m_parentName, m_parent as SqlObject, true, null);
		}

		/// <summary>
		/// The only object this helper reports as processed is the column's parent.
		/// </summary>
		internal override ISqlObject[] ProcessedObjects {
			get { return new ISqlObject[] { m_parent }; }
		}

		/// <summary>
		/// Gathers the sub-objects of a table that can name a column; PrimaryKey and FulltextIndex
		/// are added even when null, and RenameColumnInSubObject ignores null entries.
		/// </summary>
		internal static List<object> GetTableSubObjects(SqlTable table)
		{
			List<object> subObjects = new List<object> {table.PrimaryKey, table.FulltextIndex};

			SubObjectsCollection[] subObjectsCollections = { table.Uniques, table.Defaults, table.ForeignKeys, table.References, table.Indexes,
				table.BoundRules, table.BoundDefaults, table.ExProperties, table.Permissions, table.Statistics, table.Checks };

			foreach (SubObjectsCollection collection in subObjectsCollections)
			{
				foreach (SqlSubObject subObject in collection)
				{
					subObjects.Add(subObject);
				}
			}
			// Process xml indexes

			Sql2005Table table2005 = table as Sql2005Table;
			// XML indexes are read only from Sql2005Table, so other tables contribute none.
			if(table2005 != null)
			{
				foreach (SqlSubObject subObject in table2005.XmlIndexes)
				{
					subObjects.Add(subObject);
				}
			}
			return subObjects;
		}

		/// <summary>
		/// Views contribute indexes, statistics, extended properties and, for Sql2005View, a
		/// full-text index when one is set.
		/// </summary>
		internal static List<object> GetViewSubObjects(SqlView view)
		{
			List<object> subObjects = new List<object>();

			SubObjectsCollection[] subObjectsCollections = { view.Indexes, view.Statistics, view.ExProperties };
			foreach (SubObjectsCollection collection in subObjectsCollections)
			{
				foreach (SqlSubObject subObject in collection)
				{
					subObjects.Add(subObject);
				}
			}

			Sql2005View view2005 = view as Sql2005View;
			if (view2005 != null)
			{
				if (view2005.FulltextIndex != null)
				{
					SqlSubObject subObject = view2005.FulltextIndex;
					subObjects.Add(subObject);
				}
			}

			return subObjects;
		}

		internal void RenameSourceColumn()
		{
			SqlTable table = m_parent as SqlTable;
			// Computed expressions are rewritten first because ProcessComputedColumnsOfTable
			// searches for m_column.Name, which still holds the old name at this point; views skip
			// this step.
			if(m_hasComputedColumn && table != null)
			{
				ProcessComputedColumnsOfTable(table);
			}

			if (table != null)
			{
				// The column is taken out under its old name, renamed to the unquoted form, put
				// back, and then ColList is cleared; the rename helpers below repeat this remove,
				// rename, add, clear sequence.
				table.RemoveColumn(m_column);
				m_column.Name = m_unquotedNewColumnName;
				table.AddColumn(m_column);
				table.Columns.ColList = null;
			}
			else
			{
				SqlView view = m_parent as SqlView;
				if (view != null)
				{
					view.RemoveColumn(m_column);
					m_column.Name = m_unquotedNewColumnName;
					view.AddColumn(m_column);
					view.Columns.ColList = null;
				}
			}
		}
		
		/// <summary>
		/// renameViewColumn is true only when obj is the view that owns the column, matched by Id;
		/// for example, if the renamed column belongs to a view with Id 12, processing that view
		/// sets it, while another view selecting from it does not.
		/// </summary>
		internal void ProcessTextObject(SqlCommentedObject obj, Parser parser, RefactorEntryList refactorList)
		{
			// Set flag for processed view
			bool renameViewColumn = obj is SqlView && obj.Id == ((ISqlObject)m_parent).Id;

			ProcessTextObject(obj, refactorList, new SmartRenameGlobalContextGenerator(m_column.Name, m_newColumnName, this, obj, renameViewColumn), parser);
		}

		/// <summary>
		/// Extends the base list with rename-specific handlers: one
		/// SmartRenameColumnSelectStatement and one ObjectFoundSelectObjectRefactor are each shared
		/// across the same six entries, wildcard expansion covers triggers and table variable
		/// declarations, and extended property calls are routed to ExPropertyFound.
		/// </summary>
		internal override RefactorEntryList GetRefactorList()
		{
			RefactorEntryList retVal = base.GetRefactorList();

			SmartRenameColumnSelectStatement selectStatement = new SmartRenameColumnSelectStatement(Logger);
			retVal.Add(new RefactorEntry(2568, selectStatement));
			retVal.Add(new RefactorEntry(2741, selectStatement));
			retVal.Add(new RefactorEntry(2131, selectStatement));
			retVal.Add(new RefactorEntry(2713, selectStatement));
			retVal.Add(new RefactorEntry(2370, selectStatement));
			retVal.Add(new RefactorEntry(2330, selectStatement));

			ObjectFoundSelectObjectRefactor selectObjectRefactor = new ObjectFoundSelectObjectRefactor(Logger);
			retVal.Add(new RefactorEntry(2568, selectObjectRefactor));
			retVal.Add(new RefactorEntry(2741, selectObjectRefactor));
			retVal.Add(new RefactorEntry(2131, selectObjectRefactor));
			retVal.Add(new RefactorEntry(2713, selectObjectRefactor));
			retVal.Add(new RefactorEntry(2370, selectObjectRefactor));
			retVal.Add(new RefactorEntry(2330, selectObjectRefactor));

			ExpandWildcardsInTrigger expandWildcards = new ExpandWildcardsInTrigger(Logger);
			retVal.Add(new RefactorEntry(1942, expandWildcards));
			retVal.Add(new RefactorEntry(1681, expandWildcards));

			ExpandWildcardsInDeclareTableVariable columnDeclarationRefactor = new ExpandWildcardsInDeclareTableVariable(Logger);
			retVal.Add(new RefactorEntry(2125, columnDeclarationRefactor));
			retVal.Add(new RefactorEntry(2270, columnDeclarationRefactor));

			retVal.Add(new RefactorEntry(2205,
				new RenameExPropertyRefactor(Logger, ExPropertyFound)));

			//CREATE VIEW
			retVal.Add(new RefactorEntry(2005, new SmartRenameColumnViewDeclaration(Logger)));

			return retVal;
		}

		/// <summary>
		/// The two type checks run independently; a parent that is neither a table nor a view has
		/// no sub-objects processed.
		/// </summary>
		internal void ProcessSubObjects()
		{
			if (m_parent is SqlTable)
			{
				SqlTable table = m_parent as SqlTable;
				ProcessSubObjectsForTable(table);
			}

			if (m_parent is SqlView)
			{
				SqlView view = m_parent as SqlView;
				ProcessSubObjectsForView(view);
			}
		}
		/// <summary>
		/// Replaces ComputedText of each computed column whose name is a key in the map; when the
		/// map comes from SmartRenameGlobalContext's constructor, lookups use MetadataHelper as the
		/// comparer.
		/// </summary>
		private static void UpdateComputedColumnsExpressions(ITabledObject table, IDictionary<string, string> renamedComputerColumns)
		{
			foreach (SqlColumn columnsup in table.Columns)
			{
				string formatedName;
				if (columnsup.IsComputed && renamedComputerColumns.TryGetValue(columnsup.Name, out formatedName))
				{
					columnsup.ComputedText = formatedName;
				}
			}
		}
		private static void RenameColumnInIndex(SqlIndexedConstraint index, SqlIndexColumn column, string newColumnName)
		{
			index.RemoveColumn(column);
			column.Name = newColumnName;
			index.AddColumn(column);
			index.Columns.ColList = null;
		}

		private static void RenameIncludedColumnInIndex(Sql2005Index index, SqlIndexColumn column, string newColumnName)
		{
			index.RemoveIncludedColumn(column);
			column.Name = newColumnName;
			index.AddIncludedColumn(column);
			index.IncludedColumns.ColList = null;
		}

		private static void RenameColumnInStatistics(SqlStatistics statistics, SqlReferenceColumn column, string newColumnName)
		{
			statistics.RemoveColumn(column);
			column.Name = newColumnName;
			statistics.AddColumn(column);
			statistics.Columns.ColList = null;
		}
		
		/// <summary>
		/// Finds the reference entry mirroring a foreign key on the referenced table, keyed by the
		/// foreign key's Key; RefTable is cast to SqlTable.
		/// </summary>
		private static SqlReference GetReferenceByForeignKey(SqlForeignKey foreignKey)
		{
			return ((SqlTable)foreignKey.RefTable).References[foreignKey.Key];
		}

		/// <summary>
		/// Inverse of GetReferenceByForeignKey: finds the foreign key on the referencing table that
		/// a reference entry mirrors.
		/// </summary>
		private static SqlForeignKey GetForeignKeyByReference(SqlReference reference)
		{
			return ((SqlTable)reference.FKTable).ForeignKeys[reference.Key];
		}

		/// <summary>
		/// The column is re-added by KeyNo and name, so its key number carries over to the renamed
		/// entry.
		/// </summary>
		private static void RenameForeignKeyColumnInForeignKey(SqlForeignKey foreignKey, SqlReferenceColumn foreignColumn, string newColumnName)
		{
			foreignKey.RemoveFKColumn(foreignColumn);
			foreignColumn.Name = newColumnName;
			foreignKey.AddFKColumn(foreignColumn.KeyNo, foreignColumn.Name);
			foreignKey.FKColumns.ColList = null;
		}

		private static void RenameReferencedColumnInForeignKey(SqlForeignKey foreignKey, SqlReferenceColumn referenceColumn, string newColumnName)
		{
			foreignKey.RemoveRefColumn(referenceColumn);
			referenceColumn.Name = newColumnName;
			foreignKey.AddRefColumn(referenceColumn.KeyNo, referenceColumn.Name);
			foreignKey.RefColumns.ColList = null;
		}

		private static void RenameForeignKeyColumnInReference(SqlReference reference, SqlReferenceColumn foreignColumn, string newColumnName)
		{
			reference.RemoveFKColumn(foreignColumn);
			foreignColumn.Name = newColumnName;
			reference.AddFKColumn(foreignColumn.KeyNo, foreignColumn.Name);
			reference.FKColumns.ColList = null;
		}

		private static void RenameReferencedColumnInReference(SqlReference reference, SqlReferenceColumn referenceColumn, string newColumnName)
		{
			reference.RemoveRefColumn(referenceColumn);
			referenceColumn.Name = newColumnName;
			reference.AddRefColumn(referenceColumn.KeyNo, referenceColumn.Name);
			reference.RefColumns.ColList = null;
		}

		/// <summary>
		/// Returns the column of the parent's synchronized copy whose name matches under
		/// MetadataHelper.EqualsString. It returns null with outParent null when the parent isn't
		/// an ITabledObject or has no synchronized copy, and null with outParent set when no name
		/// matches.
		/// </summary>
		private SqlColumn GetSynchronizeColumn(ISqlSubObject inColumn, out ITabledObject outParent)
		{
			outParent = null;
			if (!(inColumn.Parent is ITabledObject)) return null;
			outParent = GetSynchronizeSqlObject(inColumn.Parent as SqlObject) as ITabledObject;
			if (outParent == null) return null;
			foreach (SqlColumn column in outParent.Columns)
			{
				if (MetadataHelper.EqualsString(column.Name, inColumn.Name))
				{
					return column;
				}
			}

			return null;
		}

		/// <summary>
		/// Scans the parent once; columns added afterwards don't update the flag.
		/// </summary>
		private void InitialColumnOptions()
		{
			m_hasComputedColumn = false;

			if(m_parent != null)
			{
				foreach (SqlColumn columnSup in m_parent.Columns)
				{
					if(columnSup.IsComputed)
					{
						m_hasComputedColumn = true;
					}
				}
			}
		}

		/// <summary>
		/// Scripts the whole table's CREATE text, parses it with the shared Parser and runs only
		/// the computed-column refactor over it; nothing changes when the script yields no root
		/// token or the context reports no modification.
		/// </summary>
		private void ProcessComputedColumnsOfTable(SqlTable table)
		{
			string tableText;
			table.ScriptCreate(out tableText);

			Parser.Run(tableText, Tokenizer.DataSource.String);

			if (Parser.RootToken == null)
				return;

			RefactorEntryList refactorList = new RefactorEntryList();
			refactorList.Add(new RefactorEntry(1895, new SmartRenameColumnComputedColumns(Logger)));

			RefactorContext context = new RefactorContext
			{
				MetadataHelper = MetadataHelper
			};

			// No processed object is given; results come back through
			// renameContext.RenamedComputerColumns, keyed by computed column name.
			SmartRenameGlobalContext renameContext = new SmartRenameGlobalContext(m_column.Name, m_newColumnName ,this, null);

			InternalProcessTextObject(Parser.RootToken, refactorList, context, renameContext);

			if(renameContext.Modified)
			{
				UpdateComputedColumnsExpressions(table, renameContext.RenamedComputerColumns);
			}
		}


		/// <summary>
		/// Callback for extended property calls found in script text. The call must name the
		/// column's schema, the parent's class and name at level 1, and the column's class and
		/// current name at level 2; only then is the level 2 name token rewritten to
		/// m_newColumnName and true returned, and any mismatch returns false.
		/// </summary>
		private bool ExPropertyFound(Token level0Type, Token level0Name, Token level1Type, Token level1Name, Token level2Type, Token level2Name)
		{

			if (!IsValidExPropertySchema(level0Type, level0Name, m_column.Parent) ||
				!CheckExPropertyLevelValue(level1Type, m_column.Parent.ObjectClassName) ||
				!CheckExPropertyLevelValue(level1Name, m_column.Parent.Name) ||
				!CheckExPropertyLevelValue(level2Type, m_column.ObjectClassName) ||
				!CheckExPropertyLevelValue(level2Name, m_column.Name)
				) return false;

			RenameToken(level2Name, m_newColumnName);
			return true;
		}

		private void ProcessSubObjectsForTable(SqlTable table)
		{
			List<object> subObjects = GetTableSubObjects(table);
			RenameColumnInSubObjects(subObjects, m_column, m_unquotedNewColumnName);
		}

		private void ProcessSubObjectsForView(SqlView view)
		{
			if (view == null) return;

			List<object> subObjects = GetViewSubObjects(view);
			RenameColumnInSubObjects(subObjects, m_column, m_unquotedNewColumnName);
		}

		private void RenameColumnInSubObjects(List<object> subObjects, SqlColumn sqlColumn, string newName)
		{
			foreach (object subObject in subObjects)
			{
				RenameColumnInSubObject(subObject, sqlColumn, newName);
			}
		}

		/// <summary>
		/// Renames the column inside one sub-object chosen by runtime type. Branches that find
		/// their target return, while some fall through so later checks still apply to the same
		/// object. Name-based matches compare against sqlColumn.Name, so they only find entries
		/// while the column still has its old name; the other branches match by ColumnId.
		/// </summary>
		private void RenameColumnInSubObject(object subObject, ITopObjectColumn sqlColumn, string newName)
		{
			if (subObject == null) return;

			SqlIndexColumn foundIndex = null;
			SqlIndexedConstraint indexedConstraint = subObject as SqlIndexedConstraint;

			// Unique or Index
			if (subObject is SqlUnique || subObject is SqlPrimaryKey)
			{
				// Only the first key column with a matching ColumnId is renamed; when none
				// matches, the object continues to the checks below.
				if (indexedConstraint != null)
				{
					foreach (SqlIndexColumn column in indexedConstraint.Columns)
					{
						if (column.ColumnId == sqlColumn.ColumnId)
						{
							foundIndex = column;
							break;
						}
					}
					if (foundIndex != null)
					{
						RenameColumnInIndex(indexedConstraint, foundIndex, newName);
						return;
					}
				}
			}

			SqlFulltextIndex fullIndex = subObject as SqlFulltextIndex;
			if (fullIndex != null)
			{
				// Matches are collected first and renamed after the loop so the column collection
				// isn't changed while it is enumerated; a column used as the type column has its
				// TypeColumnName set in place.
				List<SqlFulltextIndexColumn> columns = new List<SqlFulltextIndexColumn>();
				foreach (SqlFulltextIndexColumn column in fullIndex.Columns)
				{
					if (column.ColumnId == sqlColumn.ColumnId)
					{
						columns.Add(column);
					}
					if (column.TypeColumnId == sqlColumn.ColumnId)
					{
						column.TypeColumnName = newName;
					}
				}


				foreach (SqlFulltextIndexColumn column in columns)
				{
					RenameColumnInIndex(fullIndex, column, newName);
				}
				return;
			}

			SqlDefaultConstraint defaultConstraint = subObject as SqlDefaultConstraint;
			if (defaultConstraint != null)
			{
				// A default belongs to one column, matched by name.
				if (MetadataHelper.EqualsString(defaultConstraint.ColumnName, sqlColumn.Name))
				{
					defaultConstraint.ColumnName = newName;
				}
				return;
			}

			// FK (change refColumnList too, different refTable)
			SqlForeignKey foreignKey = subObject as SqlForeignKey;
			if (foreignKey != null)
			{
				// The column is renamed on both sides: in the foreign key on this table and in its
				// mirror reference on the referenced table. Only the first match on each side
				// changes, and each loop is left right after that change.
				foreach (SqlReferenceColumn column in foreignKey.FKColumns)
				{
					if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
					{
						RenameForeignKeyColumnInForeignKey(foreignKey, column, newName);
						break;
					}
				}

				SqlReference reference = GetReferenceByForeignKey(foreignKey);
				foreach (SqlReferenceColumn column in reference.FKColumns)
				{
					if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
					{
						RenameForeignKeyColumnInReference(reference, column, newName);
						break;
					}
				}
				return;
			}

			// Reference (change FKColumnList too, different refTable)
			SqlReference sqlReference = subObject as SqlReference;

			if (sqlReference != null)
			{
				// Here this table is the referenced one, so the referenced-column lists of the
				// reference and of its mirrored foreign key on the referencing table are both
				// renamed.
				foreach (SqlReferenceColumn column in sqlReference.RefColumns)
				{
					if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
					{
						RenameReferencedColumnInReference(sqlReference, column, newName);
						break;
					}
				}

				foreignKey = GetForeignKeyByReference(sqlReference);
				foreach (SqlReferenceColumn column in foreignKey.RefColumns)
				{
					if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
					{
						RenameReferencedColumnInForeignKey(foreignKey, column, newName);
						break;
					}
				}
				return;
			}

			Sql2005XmlIndex sqlIndex = subObject as Sql2005XmlIndex;
			if(sqlIndex != null)
			{
				// Only a matching XML index returns here; the others fall through.
				if(sqlIndex.ColumnId == sqlColumn.ColumnId)
				{
					sqlIndex.ColumnName = newName;
					return;
				}
			}

			Sql2008Index sqlIndex2008 = subObject as Sql2008Index;
			// A filtered index gets its filter text rewritten, and an empty result means the
			// definition is kept; there is no return, so the checks below still run for this
			// object.
			if (sqlIndex2008 != null && sqlIndex2008.HasFilter)
			{
				string newDefinition = ModifyFilterSubObject(sqlIndex2008);
				if (!string.IsNullOrEmpty(newDefinition)) sqlIndex2008.FilterDefinition = newDefinition;
			}

			var sqlStatistics2008 = subObject as Sql2008Statistics;
			if (sqlStatistics2008 != null && sqlStatistics2008.HasFilter)
			{
				string newDefinition = ModifyFilterSubObject(sqlStatistics2008);
				if (!string.IsNullOrEmpty(newDefinition)) sqlStatistics2008.FilterDefinition = newDefinition;
			}

			SqlStatistics sqlStatistics = subObject as SqlStatistics;
			if (sqlStatistics != null)
			{
				// Statistics columns are matched by name, collected, and then renamed after
				// enumeration.
				List<SqlReferenceColumn> foundColumns = new List<SqlReferenceColumn>();

				foreach (SqlReferenceColumn column in sqlStatistics.Columns)
				{
					if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
					{
						foundColumns.Add(column);
					}
				}

				foreach (SqlReferenceColumn column in foundColumns)
				{
					RenameColumnInStatistics(sqlStatistics, column, newName);
				}
				return;
			}

			Sql2005Index sql2005Index = subObject as Sql2005Index;
			if (sql2005Index != null)
			{
				List<SqlIndexColumn> foundColumns = new List<SqlIndexColumn>();

				// Included columns are renamed without returning, so the key column branch below
				// can still rename key columns of the same index.
				foreach (SqlIndexColumn column in sql2005Index.IncludedColumns)
				{
					if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
					{
						foundColumns.Add(column);
					}
				}

				foreach (SqlIndexColumn column in foundColumns)
				{
					RenameIncludedColumnInIndex(sql2005Index, column, newName);
				}
			}

			// Key columns of an index are matched by ColumnId, collected, and then renamed.
			if (subObject is SqlIndex && indexedConstraint != null)
			{
				List<SqlIndexColumn> foundColumns = new List<SqlIndexColumn>();

				foreach (SqlIndexColumn column in indexedConstraint.Columns)
				{
					if (column.ColumnId == sqlColumn.ColumnId)
					{
						foundColumns.Add(column);
					}
				}

				foreach (SqlIndexColumn column in foundColumns)
				{
					RenameColumnInIndex(indexedConstraint, column, newName);
				}
				return;
			}

			SqlCheckConstraint sqlCheckConstraint = subObject as SqlCheckConstraint;
			if (sqlCheckConstraint != null)
			{
				string newExpression = ModifyCheckExpression(sqlCheckConstraint);
				// The rewritten expression is wrapped in parentheses before it is stored, so a
				// rewritten [b] > 0 becomes the body ([b] > 0); an empty result leaves the body
				// untouched.
				if (!string.IsNullOrEmpty(newExpression))
					sqlCheckConstraint.Body = string.Format(CultureInfo.InvariantCulture, "({0})", newExpression);
			}

			SqlBoundObject sqlBoundObject = subObject as SqlBoundObject;
			// Bound rules and defaults are matched against m_column.Name and given
			// m_newColumnName.
			if (sqlBoundObject != null && MetadataHelper.EqualsString(sqlBoundObject.ColumnName, m_column.Name))
			{
				sqlBoundObject.ColumnName = m_newColumnName;
				return;
			}


			SqlExProperty sqlProperty = subObject as SqlExProperty;
			// An extended property belongs to this column when its level 2 type is COLUMN,
			// compared in upper case under the invariant culture, and its MinorId equals the
			// column's ColumnId.
			if (sqlProperty != null && sqlProperty.Level2Type != null &&
				((string)sqlProperty.Level2Type).ToUpper(CultureInfo.InvariantCulture).Equals("COLUMN") && sqlProperty.MinorId == sqlColumn.ColumnId)
			{
				sqlProperty.Level2Name = newName;
				return;
			}

			SqlPermission sqlPermission = subObject as SqlPermission;
			if (sqlPermission != null && sqlPermission.ColumnsBitMap != null && sqlPermission.CheckBit(sqlColumn.ColumnId))
			{
				sqlColumn.Name = newName;
				return;
			}
		}

		/// <summary>
		/// Scripts a filtered index or statistics object, parses it with the shared Parser and runs
		/// the filter refactor chosen by ObjectClassName; any other class name leaves the list
		/// empty, so nothing is modified. It returns the rewritten filter token's text with
		/// trailing whitespace trimmed, or an empty string when parsing fails or nothing changed,
		/// and callers treat empty as keeping the old definition.
		/// </summary>
		private string ModifyFilterSubObject(ISqlSubObject obj)
		{
			string objText;
			obj.ScriptCreate(out objText);

			Parser.Run(objText, Tokenizer.DataSource.String);

			if (Parser.RootToken == null)
				return string.Empty;

			RefactorEntryList refactorList = new RefactorEntryList();
			switch (obj.ObjectClassName)
			{
				case "Statistics":
					refactorList.Add(new RefactorEntry(1999, new SmartRenameColumnStatistics(Logger)));
					break;
				case "Index":
					refactorList.Add(new RefactorEntry(1959, new SmartRenameColumnIndexes2008(Logger)));
					break;
			}

			RefactorContext context = new RefactorContext
			{
				MetadataHelper = MetadataHelper
			};

			SmartRenameGlobalContext renameContext = new SmartRenameGlobalContext(m_column.Name, m_newColumnName, this, null);

			InternalProcessTextObject(Parser.RootToken, refactorList, context, renameContext);

			if (renameContext.Modified && renameContext.FilterDefinition != null)
			{
				return renameContext.FilterDefinition.TextWithGarbage.TrimEnd();
			}

			return string.Empty;
		}

		/// <summary>
		/// Same flow as ModifyFilterSubObject for check constraints; the rewritten expression is
		/// read back from renameContext.FilterDefinition, the same property the filter rewrite
		/// uses.
		/// </summary>
		private string ModifyCheckExpression(ISqlSubObject obj)
		{
			string objText;
			obj.ScriptCreate(out objText);

			Parser.Run(objText, Tokenizer.DataSource.String);

			if (Parser.RootToken == null)
				return string.Empty;

			RefactorEntryList refactorList = new RefactorEntryList();
			if (obj is SqlCheckConstraint)
			{
				refactorList.Add(new RefactorEntry(1907, new SmartRenameColumnCheckConstraint(Logger)));
			}

			RefactorContext context = new RefactorContext
			{
				MetadataHelper = MetadataHelper
			};

			SmartRenameGlobalContext renameContext = new SmartRenameGlobalContext(m_column.Name, m_newColumnName, this, null);

			InternalProcessTextObject(Parser.RootToken, refactorList, context, renameContext);

			if (renameContext.Modified && renameContext.FilterDefinition != null)
			{
				return renameContext.FilterDefinition.TextWithGarbage.TrimEnd();
			}

			return string.Empty;
		}
	}
}
