/*
 * Turns one foreign key into an associative table placed between the referencing table and the
 * referenced table. CreateHelper checks the key and the new name, resolves both tables and the key
 * in the synchronized model, and loads the key's column lists. AddAssociativeTable then builds the
 * new table from copies of the referenced columns followed by copies of the foreign-key table's
 * primary key columns, and registers it for script ordering. RefactorObjects records an
 * INSERT…SELECT that fills the new table, drops the key and any unprotected key columns, and links
 * the new table to both tables with new foreign keys. Calls must come in that order, because later
 * steps read NewTable and the column lists filled earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Structure.SQL;
using SelsaRen.Common.Scripting.Dependencies;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokenizer;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class CreateAssociativeTableHelper : ChangeTableStructureHelper
    {
        /// <summary>
        /// Foreign-key table columns of the removed key, in the key's FK column order. The join
        /// built in FillAssociativeTableScript pairs entry i here with entry i of m_refColumns.
        /// </summary>
        private readonly List<SqlColumn> m_foreignKeyColumns;
        /// <summary>
        /// Foreign-key table columns that form its primary key, in key order, filled by
        /// AddAssociativeTable.
        /// </summary>
        private readonly List<SqlColumn> m_foreignKeyPrimaryColumns;
        /// <summary>
        /// Copies of m_foreignKeyPrimaryColumns inside NewTable, kept in the same order so that
        /// position i of each list refers to the same column.
        /// </summary>
        private readonly List<SqlColumn> m_newForeigKeyColumns;
        /// <summary>
        /// Copies of m_refColumns inside NewTable, in the same order. RefactorObjects maps
        /// m_foreignKeyColumns to these by position.
        /// </summary>
        private readonly List<SqlColumn> m_newPrimaryColumns;
        private readonly string m_newTableName;
        /// <summary>
        /// Referenced-table columns of the removed key, in the key's RefColumns order, filled by
        /// LoadRefColumns.
        /// </summary>
        private readonly List<SqlColumn> m_refColumns;
        private SqlTable m_foreignKeyTable;
        /// <summary>
        /// Used as a set of column names that must stay in the foreign-key table. Only the keys
        /// matter, and every value stored is IntPtr.Zero. It is rebuilt by SearchNotDropColumns,
        /// which must run before the Drop… helpers read it.
        /// </summary>
        private Dictionary<string, IntPtr> m_notDropColumns;
        private SqlTable m_refTable;
        /// <summary>
        /// The key object as held by the synchronized foreign-key table, found by name in
        /// CreateHelper, not the instance passed in.
        /// </summary>
        private SqlForeignKey m_removedForeignKey;

        /// <summary>
        /// Script items in the order they are added by RefactorObjects: first the INSERT that fills
        /// the new table, then one DROP COLUMN per removed column.
        /// </summary>
        internal List<ScriptItem> DataManipulationItems { get; } = new List<ScriptItem>();

        private CreateAssociativeTableHelper(string tableName, Helpers.MetadataHelper metadataHelper,
            IProgressInfo progressInfo, FormattingLogger logger, Refactoring.ProcessRefactoringError processError,
            RefactorOutputOptions outputOption)
            : base(metadataHelper, progressInfo, logger, processError, outputOption)
        {
            m_newTableName = tableName;
            m_refColumns = new List<SqlColumn>();
            m_foreignKeyColumns = new List<SqlColumn>();
            m_foreignKeyPrimaryColumns = new List<SqlColumn>();
            m_newPrimaryColumns = new List<SqlColumn>();
            m_newForeigKeyColumns = new List<SqlColumn>();
        }

        internal SqlTable NewTable { get; private set; }

        /// <summary>
        /// NewTable is null in this array until AddAssociativeTable has run.
        /// </summary>
        internal override ISqlObject[] ProcessedObjects => new ISqlObject[]
            {
                m_refTable,
                NewTable,
                m_foreignKeyTable
            };

        /// <summary>
        /// Builds NewTable in the model. Column ids run from 1 across both loops: two referenced
        /// columns and one primary key column give ids 1, 2 and 3. Those ids match the column order
        /// that FillAssociativeTableScript relies on.
        /// </summary>
        internal void AddAssociativeTable()
        {
            int orderColumn = 0;
            // The referenced table serves as the template. Formatter, name and owner are then
            // overwritten, so the new table lives beside the foreign-key table.
            NewTable =
                Refactors.RefactorTextObject.RefactorTextObjectHelper.CreateTable(
                    m_refTable);
            NewTable.Formater = m_foreignKeyTable.Formater;
            NewTable.Name = m_newTableName;
            NewTable.Owner = m_foreignKeyTable.Owner;
            // For the 2005-and-later table type, schema and schema name are copied from the
            // foreign-key table as well.
            if (NewTable is Sql2005Table)
            {
                ((Sql2005Table) NewTable).Schema = ((Sql2005Table) m_foreignKeyTable).Schema;
                ((Sql2005Table) NewTable).SchemaName = ((Sql2005Table) m_foreignKeyTable).SchemaName;
            }
            // A fresh id from the metadata helper keeps the new object distinct from existing
            // ones.
            NewTable.Id = MetadataHelper.NextObjectId;
            //set new primary columns
            foreach (SqlColumn column in m_refColumns)
            {
                NewTable.Formater = m_foreignKeyTable.Formater;
                // Identity is cleared because the rows are filled with explicit values by
                // INSERT…SELECT, which SQL Server refuses for an identity column unless
                // IDENTITY_INSERT is on.
                SqlColumn newColumn = CloneColumn(column, m_foreignKeyTable, NewTable);
                newColumn.IsIdentity = false;
                orderColumn++;
                newColumn.ColumnId = orderColumn;
                // The name comes from GenerateNewColumnName with the table as built so far, before
                // this column is added to it.
                string name = GenerateNewColumnName(NewTable, newColumn.Name);
                newColumn.Name = name;
                NewTable.AddColumn(newColumn);
                m_newPrimaryColumns.Add(newColumn);
            }
            // Primary key columns are matched to table columns by exact string equality, in
            // primary key order, which fixes the order of m_foreignKeyPrimaryColumns and
            // m_newForeigKeyColumns.
            foreach (IColumn column in m_foreignKeyTable.PrimaryKey.Columns)
            {
                foreach (SqlColumn column2 in m_foreignKeyTable.Columns)
                {
                    if (column.Name == column2.Name)
                    {
                        m_foreignKeyPrimaryColumns.Add(column2);
                        NewTable.Formater = m_foreignKeyTable.Formater;
                        SqlColumn newColumn = CloneColumn(column2, m_foreignKeyTable, NewTable);
                        newColumn.IsIdentity = false;
                        orderColumn++;
                        newColumn.ColumnId = orderColumn;
                        string name = GenerateNewColumnName(NewTable, newColumn.Name);
                        newColumn.Name = name;
                        NewTable.AddColumn(newColumn);
                        m_newForeigKeyColumns.Add(newColumn);
                    }
                }
            }
            // The table is registered in the scripting collections before its index and ordering
            // entries are added.
            MetadataHelper.Scripting.AddObjToCollections(NewTable);
            //set primarykey index
            if (MetadataHelper.Description.ServerVersion == VersionCodeName.Sql2008)
            {
                AddIndex(NewTable, true);
            }
            else
            {
                AddIndex(NewTable, false);
            }
            //set order tables
            ObjectName objectName = ObjectName.GetObjectName(NewTable);
            // Both source tables are added as parents, and the new table is made to depend on
            // each, so it is ordered after them.
            OrderHelper.AddParent(objectName, NewTable, true)
                ;
            ObjectName pObjectName = ObjectName.GetObjectName(m_refTable);
            ObjectName fObjectName = ObjectName.GetObjectName(m_foreignKeyTable);
            OrderHelper.AddParent(pObjectName, m_refTable, true);
            OrderHelper.AddDependency(objectName, pObjectName);
            OrderHelper.AddParent(fObjectName, m_foreignKeyTable, true)
                ;
            OrderHelper.AddDependency(objectName, fObjectName);
        }

        /// <summary>
        /// Returns null after reporting through InternalProcessError when any check fails. The
        /// checks run in this order: source table found, name length, name free, key found by name,
        /// not self-referencing, both primary keys present, referenced table not a file table.
        /// Column lists are loaded only after all checks pass.
        /// </summary>
        internal static CreateAssociativeTableHelper CreateHelper(SqlForeignKey foreignKey,
            string tableName, Helpers.MetadataHelper metadataHelper, IProgressInfo progressInfo,
            FormattingLogger logger, Refactoring.ProcessRefactoringError processError,
            RefactorOutputOptions outputOption)
        {
            CreateAssociativeTableHelper helper = new CreateAssociativeTableHelper(tableName,
                metadataHelper, progressInfo, logger,
                processError, outputOption);
            helper.m_foreignKeyTable = helper.GetSynchronizeSqlObject((SqlTable) foreignKey.FKTable) as SqlTable;
            if (helper.m_foreignKeyTable == null)
            {
                helper.InternalProcessError(String.Format(CultureInfo.InvariantCulture,
                    Resource.CREATEASSOCIATIVENOTFOUNDSOURCEKEY,
                    foreignKey.Id));
                return null;
            }
            // 128 characters is the SQL Server limit for identifier names.
            if (tableName.Length > 128)
            {
                helper.InternalProcessError(string.Format(CultureInfo.InvariantCulture,
                    Resource.OBJECT_NAME_IS_TOO_LONG, tableName));
                return null;
            }
            //check new table name
            ObjectName objectName = new ObjectName();
            // The name is checked in the foreign-key table's owner, and any existing object of
            // that name rejects it.
            objectName.Name = tableName;
            objectName.SchemaName = helper.m_foreignKeyTable.Owner;
            RefactorHelper.InitializeObjectName(objectName, metadataHelper);
            if (metadataHelper.FindObject(objectName, SqlTypes.Object) != null)
            {
                helper.InternalProcessError(String.Format(CultureInfo.InvariantCulture,
                    Resource.OBJECTALREADYEXIST, objectName.Name));
                return null;
            }
            // The passed key is matched by name against the synchronized table's keys, so all
            // later steps use that table's own key object.
            foreach (SqlForeignKey foreignKey2 in helper.m_foreignKeyTable.ForeignKeys)
            {
                if (foreignKey2.Name == foreignKey.Name)
                {
                    helper.m_removedForeignKey = foreignKey2;
                    break;
                }
            }
            if (helper.m_removedForeignKey == null)
            {
                helper.InternalProcessError(String.Format(CultureInfo.InvariantCulture,
                    Resource.CREATEASSOCIATIVENOTFOUNDSOURCEKEY,
                    foreignKey.Id));
                return null;
            }
            helper.m_refTable = (SqlTable) helper.m_removedForeignKey.RefTable;
            // A key whose referenced table is the foreign-key table itself is rejected.
            if (metadataHelper.EqualsString(helper.m_refTable.Key, helper.m_foreignKeyTable.Key))
            {
                helper.InternalProcessError(String.Format(CultureInfo.InvariantCulture,
                    Resource.ERRORASSOCIATIVETABLEFORONETABLE, helper.m_refTable.Name));
                return null;
            }
            // Both tables need a primary key. The referenced columns and the foreign-key table's
            // primary key columns make up the new table.
            if (helper.m_refTable.PrimaryKey == null)
            {
                helper.InternalProcessError(String.Format(CultureInfo.InvariantCulture,
                    Resource.ADDASSOTIVETABLE, helper.m_refTable.Name));
                return null;
            }
            if (helper.m_foreignKeyTable.PrimaryKey == null)
            {
                helper.InternalProcessError(String.Format(CultureInfo.InvariantCulture,
                    Resource.ADDASSOTIVETABLE, helper.m_foreignKeyTable.Name));
                return null;
            }
            // File tables are rejected; the check applies only when the referenced table is of the
            // 2012 type.
            var graphTable = helper.m_refTable as Sql2012Table;
            
            if (graphTable != null && graphTable.IsFileTable)
            {
                helper.InternalProcessError(Resource.ERROR_FILE_TABLE);
                return null;
            }
            // Both loaders need m_refTable and m_removedForeignKey, which are set just above.
            helper.LoadRefColumns();
            helper.LoadFoteignKeyColumns();

            return helper;
        }

        /// <summary>
        /// Builds an INSERT…SELECT that takes referenced columns from primary_table and primary key
        /// columns from foreignkey_table. With new columns Id and OrderId, key column CustomerId
        /// and referenced column Id, it gives "INSERT INTO new ( Id, OrderId ) SELECT
        /// primary_table.Id , foreignkey_table.OrderId FROM fk foreignkey_table JOIN ref
        /// primary_table ON ( foreignkey_table.CustomerId = primary_table.Id )".
        /// </summary>
        internal ScriptItem FillAssociativeTableScript()
        {
            string columnNames = string.Empty;
            string columnNamesForSelect = string.Empty;
            int index;
            string joinConditions;
            string select;
            string alterColumn;

            // The column list follows NewTable's column order: referenced copies first, then
            // primary key copies. That matches the order of the SELECT list built next.
            foreach (SqlColumn column in NewTable.Columns)
            {
                if (columnNames.Length > 0)
                {
                    columnNames = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", columnNames, ", ",
                        column.Name.EscapeStringIfNeed());
                }
                else
                {
                    columnNames = column.Name.EscapeStringIfNeed();
                }
            }
            columnNamesForSelect = string.Empty;
            index = 0;
            // SELECT items use the source column names, not the possibly renamed copies, qualified
            // by the two aliases.
            foreach (SqlColumn column in m_refColumns)
            {
                if (columnNamesForSelect.Length > 0)
                {
                    columnNamesForSelect = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}.{3} ",
                        columnNamesForSelect,
                        ", ", "primary_table", column.Name.EscapeStringIfNeed());
                }
                else
                {
                    columnNamesForSelect = String.Format(CultureInfo.InvariantCulture, "{0}.{1} ", "primary_table",
                        column.Name.EscapeStringIfNeed());
                }
                index++;
            }
            foreach (SqlColumn column in m_foreignKeyPrimaryColumns)
            {
                if (columnNamesForSelect.Length > 0)
                {
                    columnNamesForSelect = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}.{3} ",
                        columnNamesForSelect,
                        ", ", "foreignkey_table", column.Name.EscapeStringIfNeed());
                }
                else
                {
                    columnNamesForSelect = String.Format(CultureInfo.InvariantCulture, "{0}.{1} ", "foreignkey_table",
                        column.Name.EscapeStringIfNeed());
                }
                index++;
            }
            joinConditions = string.Empty;
            // Join conditions are joined with AND. Element i of m_foreignKeyColumns is paired with
            // element i of m_refColumns, and the count is taken from m_refColumns.
            for (index = 0; index < m_refColumns.Count; index++)
            {
                if (joinConditions.Length > 0)
                {
                    joinConditions = string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}.{3} = {4}.{5}",
                        joinConditions,
                        @"AND", "foreignkey_table", m_foreignKeyColumns[index].Name.EscapeStringIfNeed(),
                        "primary_table", m_refColumns[index].Name.EscapeStringIfNeed());
                }
                else
                {
                    joinConditions = String.Format(CultureInfo.InvariantCulture,
                        @" {0}.{1} = {2}.{3}",
                        "foreignkey_table", m_foreignKeyColumns[index].Name.EscapeStringIfNeed(), "primary_table",
                        m_refColumns[index].Name.EscapeStringIfNeed());
                }
            }
            // A plain JOIN is an inner join, so rows whose key columns find no match, including
            // NULLs, add no row to the new table.
            select = string.Format(CultureInfo.InvariantCulture, "{0} {1} JOIN {2} {3} ON ( {4} )",
                m_foreignKeyTable.QualifiedName, "foreignkey_table", m_refTable.QualifiedName, "primary_table", joinConditions);
            Summary summary = new Summary(
                string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_SET_DATA_FOR_COLUMNS, columnNames,
                    NewTable.Name), ScriptActionType.Create, NewTable);
            alterColumn = string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0} ( {1} ) SELECT {2} FROM {3}",
                NewTable.QualifiedName, columnNames, columnNamesForSelect, select);
            return new ScriptItem(alterColumn, summary);
        }

        /// <summary>
        /// Runs after AddAssociativeTable. The fill INSERT is recorded first, so it comes before
        /// the DROP COLUMN items in DataManipulationItems. The key is then removed from both ends,
        /// unprotected key columns are dropped, data moving is prepared, and two new foreign keys
        /// are added.
        /// </summary>
        internal void RefactorObjects()
        {
            //set column in table
            DataManipulationItems.Add(FillAssociativeTableScript());
            //remove foreignkey from foreignkey table
            m_refTable.RemoveSubObject(m_refTable.ReferencesById[m_removedForeignKey.Id]);
            // With the referenced table's matching reference removed just above by key id, the key
            // itself now leaves the foreign-key table.
            m_foreignKeyTable.RemoveSubObject(m_removedForeignKey);
            //remove foreignkey columns in foreignkey table
            SearchNotDropColumns();
            // Key columns listed in m_notDropColumns are kept. Lookup is by the dictionary's
            // default, case-sensitive string comparison.
            foreach (SqlColumn column in m_foreignKeyColumns)
            {
                if (!m_notDropColumns.ContainsKey(column.Name))
                {
                    // The default constraint is removed from the model and cleared, because SQL
                    // Server will not drop a column that still has a default bound to it.
                    m_foreignKeyTable.RemoveSubObject(column.DefaultConstraint);
                    column.DefaultConstraint = null;
                    string dropColumn = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1}",
                        m_foreignKeyTable.QualifiedName, column.Name.EscapeStringIfNeed());
                    Summary summary = new Summary(
                        string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_COLUMN, column.Name,
                            m_foreignKeyTable.Name), ScriptActionType.Drop, m_foreignKeyTable);
                    DataManipulationItems.Add(new ScriptItem(dropColumn, summary));
                }
            }
            // Set relations for new associative table
            //primary key
            Dictionary<string, string> primaryRelationsColumnsInName = new Dictionary<string, string>(MetadataHelper); //must be case insensitive
            // Maps each old key column name to its new primary column by position. The dictionary
            // is built with MetadataHelper as its comparer, and Add throws on a duplicate name.
            for (int i = 0; i < m_foreignKeyColumns.Count; i++)
            {
                primaryRelationsColumnsInName.Add(m_foreignKeyColumns[i].Name, m_newPrimaryColumns[i].Name);
            }
            List<string> foreignKeyPrimaryColumns = new List<string>();
            foreach (SqlColumn column in m_foreignKeyPrimaryColumns)
            {
                foreignKeyPrimaryColumns.Add(column.Name);
            }
            // Passed as escapeColumnNames. GenerateSelectScript joins localKeyNames[i] to entry i
            // here, so both lists keep primary key order.
            List<string> escapeColumnNames = new List<string>();
            foreach (SqlColumn column in m_newForeigKeyColumns)
            {
                escapeColumnNames.Add(column.Name);
            }
            //fill data for associativetable
            GenerateSelectScript(primaryRelationsColumnsInName, foreignKeyPrimaryColumns,
                escapeColumnNames, m_foreignKeyTable, NewTable);
            //setforeignkey for new table and ref table
            AddForeignKey(NewTable, m_refTable, m_newPrimaryColumns, m_refColumns,
                GetForeignKeyName(m_refTable, NewTable));
            //set foreignkeu for new table and foreignkey table
            AddForeignKey(NewTable, m_foreignKeyTable, m_newForeigKeyColumns,
                m_foreignKeyPrimaryColumns, GetForeignKeyName(m_foreignKeyTable, NewTable));
        }

        /// <summary>
        /// Collects the foreign-key table's columns that must survive: those found in text
        /// definitions, primary key, unique and reference columns, and columns of other foreign
        /// keys. It then strips the key columns that are not protected from the fulltext index,
        /// defaults, statistics and indexes, warning for each removal.
        /// </summary>
        internal void SearchNotDropColumns()
        {
            m_notDropColumns = new Dictionary<string, IntPtr>();
            //find warning in text definition
            foreach (string notDropColumnFromText in FindNotDropColumnsInTextDefinitions(m_foreignKeyTable, false))
            {
                // The false argument to FindNotDropColumnsInTextDefinitions is passed unchanged
                // from here.
                m_notDropColumns[notDropColumnFromText] = IntPtr.Zero;
            }
            //foreach all primary keys
            foreach (SqlPrimaryKey primaryKey in m_foreignKeyTable.PrimaryKeys)
            {
                foreach (IColumn column in primaryKey.Columns)
                {
                    m_notDropColumns[column.Name] = IntPtr.Zero;
                }
            }
            //foreach all uniques
            foreach (SqlUnique unique in m_foreignKeyTable.Uniques)
            {
                foreach (IColumn column in unique.Columns)
                {
                    m_notDropColumns[column.Name] = IntPtr.Zero;
                }
            }
            //foreach all references
            foreach (SqlReference reference in m_foreignKeyTable.References)
            {
                foreach (IColumn column in reference.RefColumns)
                {
                    m_notDropColumns[column.Name] = IntPtr.Zero;
                }
            }
            //foreach all foreignkey
            foreach (SqlForeignKey foreignKey in m_foreignKeyTable.ForeignKeys)
            {
                // The removed key is skipped by name, so its columns stay droppable unless
                // something else protects them.
                if (foreignKey.Name != m_removedForeignKey.Name)
                {
                    foreach (IColumn column in foreignKey.FKColumns)
                    {
                        m_notDropColumns[column.Name] = IntPtr.Zero;
                    }
                }
            }
            // Names of the removed key's columns, used by both Drop… helpers to decide which index
            // or statistic entries to remove.
            List<string> columnNamesForDelete = GetColumnNames(m_foreignKeyColumns);
            //remove full text index index if exists and remove index if there is no column
            if (m_foreignKeyTable.FulltextIndex != null)
            {
                List<string> deletedColumns = DropColumnsFromIndex(m_foreignKeyTable.FulltextIndex,
                    columnNamesForDelete);
                // A fulltext index left with no columns is removed whole with one warning.
                // Otherwise each removed column gets its own warning.
                if (m_foreignKeyTable.FulltextIndex.Columns.Count == 0)
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable,
                        m_foreignKeyTable.FulltextIndex.Name, m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(m_foreignKeyTable.FulltextIndex);
                }
                else
                {
                    if (deletedColumns.Count > 0)
                    {
                        foreach (string column in deletedColumns)
                            AddWarning(Resource.WARNINGDELETECOLUMN, m_foreignKeyTable, column,
                                m_foreignKeyTable.Name);
                    }
                }
            }
            //remove default constrains
            foreach (SqlColumn column in m_foreignKeyColumns)
            {
                // Defaults are removed here with a warning. RefactorObjects later removes and
                // clears the same defaults for the dropped columns.
                if (!m_notDropColumns.ContainsKey(column.Name))
                {
                    if (column.DefaultConstraint != null)
                    {
                        AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable,
                            column.DefaultConstraint.Name, m_foreignKeyTable.Name);
                        m_foreignKeyTable.RemoveSubObject(column.DefaultConstraint);
                    }
                }
            }
            //remove statistics if there not columns
            for (int index = 0; index < m_foreignKeyTable.Statistics.Count; index++)
            {
                SqlStatistics statistics = (SqlStatistics) m_foreignKeyTable.Statistics[index];
                List<string> deletedColumns = DropColumnsFromStatistic(statistics, columnNamesForDelete);
                if (statistics.Columns.Count == 0)
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable, statistics.Name,
                        m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(statistics);
                    // The counter steps back so the same position is visited again after the
                    // statistic is removed.
                    index--;
                }
                else
                {
                    if (deletedColumns.Count > 0)
                    {
                        foreach (string column in deletedColumns)
                            AddWarning(Resource.WARNINGDELETECOLUMN, m_foreignKeyTable, column,
                                m_foreignKeyTable.Name);
                    }
                }
            }
            //remove indexes if there not columns
            List<SqlIndex> sqlIndexes = new List<SqlIndex>();
            // Indexes are copied into a separate list so that removing an index from the table
            // does not disturb this loop.
            foreach (SqlIndex sqlIndex in m_foreignKeyTable.Indexes)
            {
                sqlIndexes.Add(sqlIndex);
            }
            for (int index = 0; index < sqlIndexes.Count; index++)
            {
                SqlIndex sqlIndex = sqlIndexes[index];
                List<string> deletedColumns = DropColumnsFromIndex(sqlIndex, columnNamesForDelete);
                // A unique index that lost any column is removed whole, since uniqueness on fewer
                // columns is a stricter rule. Example: unique (A, B) would become unique (A).
                if (sqlIndex.Columns.Count == 0 || (sqlIndex.IsUnique && deletedColumns.Count > 0))
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable, sqlIndex.Name,
                        m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(sqlIndex);
                    sqlIndexes.Remove(sqlIndex);
                    index--;
                }
                else
                {
                    if (deletedColumns.Count > 0)
                    {
                        foreach (string column in deletedColumns)
                            AddWarning(Resource.WARNINGDELETECOLUMN, m_foreignKeyTable, column,
                                m_foreignKeyTable.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Removes each index entry whose name is in columnsForDelete and not in m_notDropColumns,
        /// and returns the removed names in index order. Names are compared with List.IndexOf, so
        /// matching is exact. The counter steps back after each removal so the entry that moves
        /// into that slot is checked too.
        /// </summary>
        private List<string> DropColumnsFromIndex(SqlIndexedConstraint item, IList<string> columnsForDelete)
        {
            List<string> deletedColumnNames = new List<string>();
            for (int innerIndex = 0; innerIndex < item.Columns.Count; innerIndex++)
            {
                SqlIndexColumn columnForDelete = (SqlIndexColumn)item.Columns[innerIndex];
                if (columnsForDelete.IndexOf(columnForDelete.Name) >= 0
                    && !m_notDropColumns.ContainsKey(columnForDelete.Name))
                {
                    item.RemoveColumn(columnForDelete);
                    deletedColumnNames.Add(columnForDelete.Name);
                    innerIndex--;
                }
            }
            return deletedColumnNames;
        }

        /// <summary>
        /// Same as DropColumnsFromIndex, but statistic columns are read as SqlReferenceColumn.
        /// </summary>
        private List<string> DropColumnsFromStatistic(SqlStatistics item, IList<string> columnsForDelete)
        {
            List<string> deletedColumnNames = new List<string>();
            for (int innerIndex = 0; innerIndex < item.Columns.Count; innerIndex++)
            {
                SqlReferenceColumn columnForDelete = (SqlReferenceColumn)item.Columns[innerIndex];
                if (columnsForDelete.IndexOf(columnForDelete.Name) >= 0
                    && !m_notDropColumns.ContainsKey(columnForDelete.Name))
                {
                    item.RemoveColumn(columnForDelete);
                    deletedColumnNames.Add(columnForDelete.Name);
                    innerIndex--;
                }
            }
            return deletedColumnNames;
        }

        /// <summary>
        /// Builds "SELECT * FROM ( SELECT cols FROM local AS source INNER JOIN main AS main_source
        /// ON ( keys ) ) AS localName", parses it, and stores the SELECT node under INSERT_VALUES
        /// in updateDataScriptStorage for localTable. Each local column is read as source.col. A
        /// column that is in localKeyNames and has an entry in columnsPars is read as
        /// main_source.mapped AS col instead.
        /// </summary>
        private void GenerateSelectScript(IDictionary<string, string> columnsPars,
            IList<string> localKeyNames, IList<string> escapeColumnNames,
            SqlTable localTable, ISqlObject mainTable)
        {
            StringBuilder columns = new StringBuilder();
            string columnName = string.Empty;
            foreach (IColumn column in localTable.Columns)
            {
                bool replaceTableColumnName = false;
                foreach (string columnKeyName in localKeyNames)
                {
                    if (MetadataHelper.EqualsString(column.Name, columnKeyName))
                    {
                        // The lookup uses columnsPars' own comparer. If several keys match, the
                        // last one decides the flag.
                        replaceTableColumnName = columnsPars.TryGetValue(column.Name, out columnName);
                    }
                }
                if (replaceTableColumnName)
                {
                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}.{1} AS {2}", "main_source",
                        columnName.EscapeStringIfNeed(), column.Name.EscapeStringIfNeed());
                }
                else
                {
                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", "source",
                        column.Name.EscapeStringIfNeed());
                }
                if (columns.Length > 0)
                {
                    columns.Append(", ");
                }
                columns.Append(columnName);
            }
            string sStringcompare = string.Empty;
            // Example: localKeyNames [OrderId] with escapeColumnNames [OrderId1] gives "
            // source.OrderId = main_source.OrderId1". Further pairs are prefixed with AND.
            for (int index = 0; index < localKeyNames.Count; index++)
            {
                if (sStringcompare.Length > 0)
                {
                    sStringcompare = string.Format(CultureInfo.InvariantCulture, "{0} {1}",
                        sStringcompare, @"AND");
                }
                sStringcompare = string.Format(CultureInfo.InvariantCulture, "{0} {1}.{2} = {3}.{4}",
                    sStringcompare, "source", localKeyNames[index].EscapeStringIfNeed(), "main_source",
                    escapeColumnNames[index].EscapeStringIfNeed());
            }
            string localTableName = localTable.Name.EscapeStringIfNeed();
            string selectText = string.Format(CultureInfo.InvariantCulture,
                "SELECT * FROM ( SELECT {0} FROM {1} AS {2} INNER JOIN {3} AS {4} ON ( {5} ) ) AS {6} ", columns,
                localTable.QualifiedName, "source", mainTable.QualifiedName, "main_source", sStringcompare,
                localTableName);
            // On parse errors each message is reported and nothing is stored.
            Parser.Run(selectText);
            if (Parser.Errors.Count > 0)
            {
                foreach (ParserError error in Parser.Errors)
                {
                    InternalProcessError(error.Message);
                }
                return;
            }
            Token insertToken = Parser.RootToken.FindToken((int)NonterminalValues.INSERT_VALUES, null,
                (int)NonterminalValues.INSERT_VALUES).AsNonterminal.FindTokenNonRecursive((int)TokenValues.SELECT);
            // Nothing is stored when the SELECT token is not found under INSERT_VALUES.
            if (insertToken != null)
                updateDataScriptStorage.Add(localTable, null, insertToken.AsNonterminal);
        }

        /// <summary>
        /// Collects foreign-key table columns matching the key's FK columns, compared with
        /// EqualsString, in key order. The join pairing in FillAssociativeTableScript depends on
        /// this order.
        /// </summary>
        private void LoadFoteignKeyColumns()
        {
            foreach (IColumn fkColumn in m_removedForeignKey.FKColumns)
            {
                foreach (SqlColumn column in m_foreignKeyTable.Columns)
                {
                    if (MetadataHelper.EqualsString(fkColumn.Name, column.Name))
                    {
                        m_foreignKeyColumns.Add(column);
                    }
                }
            }
        }

        /// <summary>
        /// Collects referenced-table columns matching the key's RefColumns, compared with
        /// EqualsString, in key order, parallel to m_foreignKeyColumns.
        /// </summary>
        private void LoadRefColumns()
        {
            foreach (IColumn refColumn in m_removedForeignKey.RefColumns)
            {
                foreach (SqlColumn column in m_refTable.Columns)
                {
                    if (MetadataHelper.EqualsString(refColumn.Name, column.Name))
                    {
                        m_refColumns.Add(column);
                    }
                }
            }
        }
    }
}
