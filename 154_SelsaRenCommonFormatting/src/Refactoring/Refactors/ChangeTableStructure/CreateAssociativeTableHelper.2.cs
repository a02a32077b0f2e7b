/*
 * Turns one foreign key into an associative table: a new table holding copies of the referenced
 * columns and of the referencing table's primary key columns, filled from the old key's data,
 * after which the old key and its columns are removed. CreateHelper checks the key and the tables,
 * and either returns null after reporting an error or returns a helper with its column lists
 * loaded. Callers then run AddAssociativeTable, which builds the new table and records its
 * dependencies, and after it RefactorObjects, which needs m_newTable. RefactorObjects queues the
 * insert and drop scripts, prunes indexes and statistics, and adds the two new foreign keys. The
 * column lists filled along the way are paired by position, so their order matters throughout.
 */
using System.Text;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Refactoring.Types;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Linq;
using System.Globalization;
using static SelsaRen.Common.Formatting.Refactoring.Refactoring;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// Works on three tables: the referenced table (m_refTable), the table that owned the removed
    /// key (m_foreignKeyTable), and the new associative table (m_newTable).
    /// </summary>
    internal class CreateAssociativeTableHelper : ChangeTableStructureHelper
    {
        /// <summary>
        /// Referenced table's columns in the removed key's RefColumns order; index i pairs with
        /// m_foreignKeyColumns[i] and m_newPrimaryColumns[i].
        /// </summary>
        private readonly List<SqlColumn> m_refColumns;
        /// <summary>
        /// Referencing table's key columns in FKColumns order; these are the columns
        /// RefactorObjects tries to drop.
        /// </summary>
        private readonly List<SqlColumn> m_foreignKeyColumns;
        /// <summary>
        /// Primary key columns of the referencing table, filled by AddAssociativeTable in the same
        /// order as m_newForeigKeyColumns.
        /// </summary>
        private readonly List<SqlColumn> m_foreignKeyPrimaryColumns;
        private readonly string m_newTableName;
        /// <summary>
        /// Clones of m_refColumns that were added to the new table, one per entry and in the same
        /// order.
        /// </summary>
        private readonly List<SqlColumn> m_newPrimaryColumns;
        /// <summary>
        /// Clones of m_foreignKeyPrimaryColumns that were added to the new table, index-aligned
        /// with that list.
        /// </summary>
        private readonly List<SqlColumn> m_newForeigKeyColumns;
        /// <summary>
        /// Scripts queued by RefactorObjects: the fill INSERT first, then one DROP COLUMN per
        /// column that was dropped.
        /// </summary>
        private readonly List<ScriptItem> m_dataManipulationItems = new List<ScriptItem>();
        private SqlForeignKey m_removedForeignKey;
        private SqlTable m_refTable;
        private SqlTable m_foreignKeyTable;
        private SqlTable m_newTable;
        /// <summary>
        /// Used only as a set of column names that must not be dropped; the IntPtr values carry no
        /// meaning. It is null until SearchNotDropColumns runs.
        /// </summary>
        private Dictionary<string, IntPtr> m_notDropColumns;

        private CreateAssociativeTableHelper(string tableName, MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError, RefactorOutputOptions outputOption) : base(metadataHelper, progressInfo, logger, processError, outputOption)
        {
            m_newTableName = tableName;
            m_refColumns = new List<SqlColumn>();
            m_foreignKeyColumns = new List<SqlColumn>();
            m_foreignKeyPrimaryColumns = new List<SqlColumn>();
            m_newPrimaryColumns = new List<SqlColumn>();
            m_newForeigKeyColumns = new List<SqlColumn>();
        }

        /// <summary>
        /// Each check that fails reports an error through InternalProcessError and returns null, so
        /// callers must test the result. The checks are: the synchronized referencing table exists,
        /// the new name has at most 128 characters, no object with that name exists in the
        /// referencing table's schema, the key is found on the table by name, the two tables
        /// differ, both have primary keys, and the referenced table is not a file table.
        /// </summary>
        internal static CreateAssociativeTableHelper CreateHelper(SqlForeignKey foreignKey, string tableName, 
            MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError, RefactorOutputOptions outputOption)
        {
            CreateAssociativeTableHelper createAssociativeTableHelper = new CreateAssociativeTableHelper(tableName, metadataHelper, progressInfo, logger, processError, outputOption);
            createAssociativeTableHelper.m_foreignKeyTable = createAssociativeTableHelper.GetSynchronizeSqlObject((SqlTable)foreignKey.FKTable) as SqlTable;
            if (createAssociativeTableHelper.m_foreignKeyTable == null)
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.CREATEASSOCIATIVENOTFOUNDSOURCEKEY, foreignKey.Id));
                return null;
            }

            if (tableName.Length > 128)
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.OBJECT_NAME_IS_TOO_LONG, tableName));
                return null;
            }

            ObjectName newTableName = new ObjectName();
            newTableName.Name = tableName;
            newTableName.SchemaName = createAssociativeTableHelper.m_foreignKeyTable.Owner;
            RefactorHelper.InitializeObjectName(newTableName, metadataHelper);
            // The name is resolved in the referencing table's owner schema, because that is where
            // AddAssociativeTable creates the new table.
            if (metadataHelper.FindObject(newTableName, SqlTypes.Object) != null)
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.OBJECTALREADYEXIST, newTableName.Name));
                return null;
            }

            // The match is by exact name; the key found here is the instance on the synchronized
            // table, and it is the one that gets removed later.
            foreach (SqlForeignKey sqlForeignKey in createAssociativeTableHelper.m_foreignKeyTable.ForeignKeys)
            {
                if (sqlForeignKey.Name == foreignKey.Name)
                {
                    createAssociativeTableHelper.m_removedForeignKey = sqlForeignKey;
                    break;
                }
            }

            if (createAssociativeTableHelper.m_removedForeignKey == null)
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.CREATEASSOCIATIVENOTFOUNDSOURCEKEY, foreignKey.Id));
                return null;
            }

            createAssociativeTableHelper.m_refTable = (SqlTable)createAssociativeTableHelper.m_removedForeignKey.RefTable;
            // A key that references its own table is rejected, since the new table would need two
            // sets of columns copied from the same table.
            if (metadataHelper.EqualsString(createAssociativeTableHelper.m_refTable.Key, createAssociativeTableHelper.m_foreignKeyTable.Key))
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.ERRORASSOCIATIVETABLEFORONETABLE, createAssociativeTableHelper.m_refTable.Name));
                return null;
            }
            // Both primary keys are required: the referenced side supplies the referenced columns
            // and the referencing side's key is copied into the new table.
            if (createAssociativeTableHelper.m_refTable.PrimaryKey == null)
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.ADDASSOTIVETABLE, createAssociativeTableHelper.m_refTable.Name));
                return null;
            }
            if (createAssociativeTableHelper.m_foreignKeyTable.PrimaryKey == null)
            {
                createAssociativeTableHelper.InternalProcessError(String.Format(CultureInfo.InvariantCulture, Resource.ADDASSOTIVETABLE, createAssociativeTableHelper.m_foreignKeyTable.Name));
                return null;
            }

            var refTableSql2012 = createAssociativeTableHelper.m_refTable as Sql2012Table;
            if (refTableSql2012 != null && refTableSql2012.IsFileTable)
            {
                createAssociativeTableHelper.InternalProcessError(Resource.ERROR_FILE_TABLE);
                return null;

            }

            // The two loads give lists whose order follows the key's column order, and
            // FillAssociativeTableScript and RefactorObjects pair them by index.
            createAssociativeTableHelper.LoadRefColumns();
            createAssociativeTableHelper.LoadFoteignKeyColumns();
            return createAssociativeTableHelper;
        }

        /// <summary>
        /// Nested loops keep the order of RefColumns, not the table's column order; a column whose
        /// name matches is added once per matching key column.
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

        /// <summary>
        /// Mirror of LoadRefColumns for the referencing side, so m_foreignKeyColumns[i] is the
        /// column that referenced m_refColumns[i].
        /// </summary>
        private void LoadFoteignKeyColumns()
        {
            foreach (IColumn refColumn in m_removedForeignKey.FKColumns)
            {
                foreach (SqlColumn column in m_foreignKeyTable.Columns)
                {
                    if (MetadataHelper.EqualsString(refColumn.Name, column.Name))
                    {
                        m_foreignKeyColumns.Add(column);
                    }
                }
            }
        }

        /// <summary>
        /// m_newTable is null in this array until AddAssociativeTable has run.
        /// </summary>
        internal override ISqlObject[] ProcessedObjects
        {
            get { return new ISqlObject[] { m_refTable, m_newTable, m_foreignKeyTable}; }
        }

        internal List<ScriptItem> DataManipulationItems
        {
            get { return m_dataManipulationItems; }
        }

        internal SqlTable NewTable
        {
            get { return m_newTable; }
        }

        /// <summary>
        /// Must run before RefactorObjects. Column ids count up from 1: the referenced columns come
        /// first, then the referencing table's primary key columns. For example, with
        /// Customer(CustomerId) referenced by Orders(OrderId PK), the new table gets CustomerId as
        /// id 1 and OrderId as id 2.
        /// </summary>
        internal void AddAssociativeTable()
        {
            int number = 0;
            // The new table is created from the referenced table, then renamed and moved to the
            // referencing table's owner and schema.
            m_newTable = RefactorTextObjectHelper.CreateTable(m_refTable);
            m_newTable.Formater = m_foreignKeyTable.Formater;
            m_newTable.Name = m_newTableName;
            m_newTable.Owner = m_foreignKeyTable.Owner;
            if (m_newTable is Sql2005Table)
            {
                ((Sql2005Table)m_newTable).Schema = ((Sql2005Table)m_foreignKeyTable).Schema;
                ((Sql2005Table)m_newTable).SchemaName = ((Sql2005Table)m_foreignKeyTable).SchemaName;
            }

            // Takes a fresh object id from MetadataHelper so that the new table does not clash
            // with existing objects.
            m_newTable.Id = MetadataHelper.NextObjectId;

            foreach (SqlColumn column in m_refColumns)
            {
                m_newTable.Formater = m_foreignKeyTable.Formater;
                SqlColumn newColumn = CloneColumn(column, m_foreignKeyTable, m_newTable);
                // Identity is turned off on the copies, because the values are inserted from
                // existing rows; the new name comes from GenerateNewColumnName, so a clashing name
                // is replaced with a generated one.
                newColumn.IsIdentity = false;
                ++number;
                newColumn.ColumnId = number;
                string columnName = GenerateNewColumnName(m_newTable, newColumn.Name);
                newColumn.Name = columnName;
                m_newTable.AddColumn(newColumn);
                m_newPrimaryColumns.Add(newColumn);
            }

            // Unlike LoadRefColumns, these names are compared with == (exact, case-sensitive).
            // Each match is recorded in both m_foreignKeyPrimaryColumns and m_newForeigKeyColumns
            // at the same position.
            foreach (IColumn refColumn in m_foreignKeyTable.PrimaryKey.Columns)
            {
                foreach (SqlColumn column in m_foreignKeyTable.Columns)
                {
                    if (refColumn.Name == column.Name)
                    {
                        m_foreignKeyPrimaryColumns.Add(column);
                        m_newTable.Formater = m_foreignKeyTable.Formater;
                        SqlColumn newColumn = CloneColumn(column, m_foreignKeyTable, m_newTable);
                        newColumn.IsIdentity = false;
                        ++number;
                        newColumn.ColumnId = number;
                        string columnName = GenerateNewColumnName(m_newTable, newColumn.Name);
                        newColumn.Name = columnName;
                        m_newTable.AddColumn(newColumn);
                        m_newForeigKeyColumns.Add(newColumn);
                    }
                }
            }

            // Registers the table with the scripting collections and adds an index, passing the
            // comparison of the server version with -110 as a flag.
            MetadataHelper.Scripting.AddObjToCollections(m_newTable);
            ChangeTableStructureHelper.AddIndex(m_newTable, MetadataHelper.Description.ServerVersion == -110);

            // Tells the ordering helper that the new table depends on both source tables, so it is
            // scripted after them.
            ObjectName newTableName = ObjectName.GetObjectName(m_newTable);
            OrderHelper.AddParent(newTableName, m_newTable, true, null);
            ObjectName refTableName = ObjectName.GetObjectName(m_refTable);
            ObjectName teachingTable = ObjectName.GetObjectName(m_foreignKeyTable);
            OrderHelper.AddParent(refTableName, m_refTable, true, null);
            OrderHelper.AddDependency(newTableName, refTableName);
            OrderHelper.AddParent(teachingTable, m_foreignKeyTable, true, null);
            OrderHelper.AddDependency(newTableName, teachingTable);
        }

        /// <summary>
        /// Builds INSERT INTO new ( cols ) SELECT ... FROM referencing foreignkey_table JOIN
        /// referenced primary_table ON ( ... ). Because the join is an inner join, rows whose key
        /// columns do not match any referenced row, including rows with NULL key values, are not
        /// copied.
        /// </summary>
        internal ScriptItem FillAssociativeTableScript()
        {
            // The insert list follows m_newTable.Columns, and the select list below is built in
            // the order AddAssociativeTable added those columns, so the two lists line up by
            // position.
            string insertedColumnNames = string.Empty;
            foreach (SqlColumn column in m_newTable.Columns)
            {
                if (insertedColumnNames.Length > 0)
                {
                    insertedColumnNames = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", insertedColumnNames, ", ", StringHelper.EscapeStringIfNeed(column.Name));
                }
                else
                {
                    insertedColumnNames = StringHelper.EscapeStringIfNeed(column.Name);
                }
            }

            string selectColumns = string.Empty;
            int index = 0;
            // Referenced values are read from the referenced table through the primary_table
            // alias. Their count matches m_newPrimaryColumns.
            foreach (SqlColumn column in m_refColumns)
            {
                if (selectColumns.Length > 0)
                {
                    selectColumns = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}.{3} ", selectColumns, ", ", "primary_table", StringHelper.EscapeStringIfNeed(column.Name));
                }
                else
                {
                    selectColumns = String.Format(CultureInfo.InvariantCulture, "{0}.{1} ", "primary_table", StringHelper.EscapeStringIfNeed(column.Name));
                }
                ++index;
            }

            // These are the referencing table's primary key values, which identify which row of
            // that table each associative row belongs to.
            foreach (SqlColumn column in m_foreignKeyPrimaryColumns)
            {
                if (selectColumns.Length > 0)
                {
                    selectColumns = String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}.{3} ", selectColumns, ", ", "foreignkey_table", StringHelper.EscapeStringIfNeed(column.Name));
                }
                else
                {
                    selectColumns = String.Format(CultureInfo.InvariantCulture, "{0}.{1} ", "foreignkey_table", StringHelper.EscapeStringIfNeed(column.Name));
                }
                ++index;
            }

            string onParams = string.Empty;
            // Pairs m_foreignKeyColumns[index] with m_refColumns[index], so both lists must have
            // the same count and order. For two columns this gives " foreignkey_table.A =
            // primary_table.X AND foreignkey_table.B = primary_table.Y".
            for (index = 0; index < m_refColumns.Count; index++)
            {
                if (onParams.Length > 0)
                {
                    onParams = String.Format(CultureInfo.InvariantCulture, "{0} {1} {2}.{3} = {4}.{5}", onParams, "AND", "foreignkey_table", StringHelper.EscapeStringIfNeed(m_foreignKeyColumns[index].Name), "primary_table",
                                      StringHelper.EscapeStringIfNeed(m_refColumns[index].Name));

                }
                else
                {
                    onParams = String.Format(CultureInfo.InvariantCulture, " {0}.{1} = {2}.{3}", "foreignkey_table", StringHelper.EscapeStringIfNeed(m_foreignKeyColumns[index].Name), "primary_table",
                                      StringHelper.EscapeStringIfNeed(m_refColumns[index].Name));
                }
            }
            
            string getDataScript = String.Format(CultureInfo.InvariantCulture, "{0} {1} JOIN {2} {3} ON ( {4} )",
                    m_foreignKeyTable.QualifiedName, "foreignkey_table", m_refTable.QualifiedName, "primary_table", onParams);
            SelsaRen.Diff.Engine.Comments.Summary notify = new SelsaRen.Diff.Engine.Comments.Summary(String.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_SET_DATA_FOR_COLUMNS, insertedColumnNames, m_newTable.Name),
                ScriptActionType.Alter, m_newTable);

            // The summary text names the filled columns and the new table, and is tagged as an
            // Alter of the new table.
            return new ScriptItem(string.Format(CultureInfo.InvariantCulture, "INSERT INTO {0} ( {1} ) SELECT {2} FROM {3}", m_newTable.QualifiedName, insertedColumnNames, selectColumns, getDataScript), notify);
        }

        /// <summary>
        /// Builds a derived SELECT that rebuilds the referencing table's column list. For a column
        /// that is both in localKeyNames and a key in columnsPars, the value comes from the new
        /// table (main_source) under its mapped name, aliased back to the original name; every
        /// other column comes from the referencing table (source). The query is then parsed, and
        /// its primary table node is stored for localTable.
        /// </summary>
        private void GenerateSelectScript(IDictionary<string, string> columnsPars, IList<string> localKeyNames, IList<string> escapeColumnNames, SqlTable localTable, ISqlObject mainTable)
        {
            StringBuilder selectColumns = new StringBuilder();
            string currentName = string.Empty;
            foreach (IColumn column in localTable.Columns)
            {
                // The flag is reassigned for every name in localKeyNames that matches, and
                // currentName is the value TryGetValue wrote, so the last matching name decides
                // the result.
                bool isMyKeyColumns = false;
                foreach (string colName in localKeyNames)
                {
                    if (MetadataHelper.EqualsString(column.Name, colName))
                    {
                        isMyKeyColumns = columnsPars.TryGetValue(column.Name, out currentName);
                    }
                }
                if (isMyKeyColumns)
                {
                    currentName = String.Format(CultureInfo.InvariantCulture, "{0}.{1} AS {2}", "main_source", StringHelper.EscapeStringIfNeed(currentName),
                                                StringHelper.EscapeStringIfNeed(column.Name));
                }
                else
                {
                    currentName = String.Format(CultureInfo.InvariantCulture, "{0}.{1}", "source", StringHelper.EscapeStringIfNeed(column.Name));
                }
                if (selectColumns.Length > 0)
                {
                    selectColumns.Append(", ");
                }

                selectColumns.Append(currentName);
            }

            string joinColumns = string.Empty;
            // localKeyNames[index] is joined to escapeColumnNames[index]; the caller passes the
            // referencing table's primary key names and their copies in the new table, which
            // AddAssociativeTable appended together in the same order.
            for (int index = 0; index < localKeyNames.Count; index++)
            {
                if (joinColumns.Length > 0)
                {
                    joinColumns = String.Format(CultureInfo.InvariantCulture, "{0} {1}", joinColumns, "AND");
                }
                joinColumns = String.Format(CultureInfo.InvariantCulture, "{0} {1}.{2} = {3}.{4}", joinColumns, "source", StringHelper.EscapeStringIfNeed(localKeyNames[index]), "main_source",
                                    StringHelper.EscapeStringIfNeed(escapeColumnNames[index]));
            }
            string sourceName = StringHelper.EscapeStringIfNeed(localTable.Name);
            // The outer SELECT * wraps the join and aliases it with the referencing table's own
            // name, so the result looks like that table.
            string getDataScript = String.Format(CultureInfo.InvariantCulture, "SELECT * FROM ( SELECT {0} FROM {1} AS {2} INNER JOIN {3} AS {4} ON ( {5} ) ) AS {6} ",
                                                 selectColumns, localTable.QualifiedName, "source", mainTable.QualifiedName, "main_source", joinColumns, sourceName);
            // The generated text is run through the shared parser; each parse error is reported
            // and nothing is stored for that table.
            Parser.Run(getDataScript, DataSource.String);
            if (Parser.Errors.Count > 0)
            {
                foreach (ParserError error in Parser.Errors)
                {
                    InternalProcessError(error.Message);
                }
            }
            else
            {
                // Takes the first single-select statement and then its direct primary-table child
                // (found without recursion), which is the derived-table node stored in
                // updateDataScriptStorage.
                Token primaryToken = Parser.RootToken.FindToken(new[] { (int)SqlConst.SINGLE_SELECT_STATEMENT }, null, new[] { (int)SqlConst.SINGLE_SELECT_STATEMENT }).AsNonterminal
                    .FindTokenNonRecursive(new[] { (int)SqlConst.PRIMARY_TABLE_NOJOIN });

                if (primaryToken != null)
                {
                    updateDataScriptStorage.Add(localTable, null, primaryToken.AsNonterminal);
                }
            }
        }

        /// <summary>
        /// The order of steps matters. The fill script is generated while the key columns still
        /// exist and the key is still described. The reference entry and the key are removed before
        /// SearchNotDropColumns, and SearchNotDropColumns creates m_notDropColumns, which the drop
        /// loop needs.
        /// </summary>
        internal void RefactorObjects()
        {
            m_dataManipulationItems.Add(FillAssociativeTableScript());

            // The key is removed from both sides: the reference entry on the referenced table,
            // looked up by the key's id, and the key on the referencing table.
            m_refTable.RemoveSubObject(m_refTable.ReferencesById[m_removedForeignKey.Id]);
            m_foreignKeyTable.RemoveSubObject(m_removedForeignKey);

            SearchNotDropColumns();

            // A key column is dropped only when no other object needs it; the columns it keeps
            // stay in the table without being reported.
            foreach (SqlColumn column in m_foreignKeyColumns)
            {
                if (!m_notDropColumns.ContainsKey(column.Name))
                {
                    m_foreignKeyTable.RemoveSubObject(column.DefaultConstraint);
                    column.DefaultConstraint = null;
                    string script = String.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1}", m_foreignKeyTable.QualifiedName, StringHelper.EscapeStringIfNeed(column.Name));
                    SelsaRen.Diff.Engine.Comments.Summary notify = new SelsaRen.Diff.Engine.Comments.Summary(String.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_COLUMN, column.Name, m_foreignKeyTable.Name),
                        ScriptActionType.Drop, m_foreignKeyTable);
                    m_dataManipulationItems.Add(new ScriptItem(script, notify));
                }
            }

            // The dictionary uses MetadataHelper as its comparer, so keys follow its name
            // comparison. It pairs each key column with the new table's copy of the referenced
            // column at the same index. A repeated column name makes Add throw.
            Dictionary<string, string> columnTable = new Dictionary<string, string>(MetadataHelper);
            for (int index = 0; index < m_foreignKeyColumns.Count; index++)
            {
                columnTable.Add(m_foreignKeyColumns[index].Name, m_newPrimaryColumns[index].Name);
            }
            List<string> pkColumnNames = new List<string>();
            foreach (SqlColumn column in m_foreignKeyPrimaryColumns)
            {
                pkColumnNames.Add(column.Name);
            }
            List<string> columnFkNames = new List<string>();
            foreach (SqlColumn column in m_newForeigKeyColumns)
            {
                columnFkNames.Add(column.Name);
            }

            GenerateSelectScript(columnTable, pkColumnNames, columnFkNames, m_foreignKeyTable, m_newTable);
            // Two new foreign keys point from the associative table to each source table, using
            // the cloned columns in the same order as the columns they reference.
            AddForeignKey(m_newTable, m_refTable, m_newPrimaryColumns, m_refColumns, GetForeignKeyName(m_refTable, m_newTable));
            AddForeignKey(m_newTable, m_foreignKeyTable, m_newForeigKeyColumns, m_foreignKeyPrimaryColumns, GetForeignKeyName(m_foreignKeyTable, m_newTable));
        }

        /// <summary>
        /// Decides which of the key columns can be dropped and removes dependent pieces for those
        /// that can. Kept columns are: columns named in text definitions, primary key and unique
        /// constraint columns, columns referenced from other tables, and columns of any other
        /// foreign key on the table.
        /// </summary>
        internal void SearchNotDropColumns()
        {
            m_notDropColumns = new Dictionary<string, IntPtr>();
            foreach (string column in FindNotDropColumnsInTextDefinitions(m_foreignKeyTable, false))
            {
                m_notDropColumns[column] = IntPtr.Zero;
            }

            foreach (SqlIndexedConstraint sqlKey in m_foreignKeyTable.PrimaryKeys)
            {
                foreach (IColumn indexedColumn in sqlKey.Columns)
                {
                    m_notDropColumns[indexedColumn.Name] = IntPtr.Zero;
                }
            }

            foreach (SqlIndexedConstraint sqlUnique in m_foreignKeyTable.Uniques)
            {
                foreach (IColumn indexedColumn in sqlUnique.Columns)
                {
                    m_notDropColumns[indexedColumn.Name] = IntPtr.Zero;
                }
            }

            // RefColumns of the table's References are columns of this table that other keys point
            // at; dropping them would break those keys.
            foreach (SqlReference sqlReference in m_foreignKeyTable.References)
            {
                foreach (IColumn refColumn in sqlReference.RefColumns)
                {
                    m_notDropColumns[refColumn.Name] = IntPtr.Zero;
                }
            }

            // The removed key is skipped by name; in RefactorObjects it has already been removed
            // from the table before this method runs.
            foreach (SqlForeignKey sqlForeignKey in m_foreignKeyTable.ForeignKeys)
            {
                if (sqlForeignKey.Name != m_removedForeignKey.Name)
                {
                    foreach (IColumn refColumn in sqlForeignKey.FKColumns)
                    {
                        m_notDropColumns[refColumn.Name] = IntPtr.Zero;
                    }
                }
            }

            // Only the removed key's columns are candidates; each cleanup below also skips any
            // name in m_notDropColumns.
            List<string> columnsForDelete = GetColumnNames(m_foreignKeyColumns);

            if (m_foreignKeyTable.FulltextIndex != null)
            {
                List<string> deletedColumns = DropColumnsFromIndex(m_foreignKeyTable.FulltextIndex, columnsForDelete);
                // A full-text index left with no columns is removed with a warning; otherwise a
                // warning is raised for each column taken out of it.
                if (m_foreignKeyTable.FulltextIndex.Columns.Count == 0)
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable, m_foreignKeyTable.FulltextIndex.Name, m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(m_foreignKeyTable.FulltextIndex);
                }
                else if (deletedColumns.Count > 0)
                {
                    foreach (string columnName in deletedColumns)
                    {
                        AddWarning(Resource.WARNINGDELETECOLUMN, m_foreignKeyTable, columnName, m_foreignKeyTable.Name);
                    }
                }
            }

            // The default constraint of each column that will be dropped is removed here with a
            // warning.
            foreach (SqlColumn sqlColumn in m_foreignKeyColumns)
            {
                if (!m_notDropColumns.ContainsKey(sqlColumn.Name) && sqlColumn.DefaultConstraint != null)
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable, sqlColumn.DefaultConstraint.Name, m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(sqlColumn.DefaultConstraint);
                }
            }

            // The loop steps i back after each removal because RemoveSubObject shortens the
            // Statistics list; without that, the next entry would be skipped.
            for (int i = 0; i < m_foreignKeyTable.Statistics.Count; i++)
            {
                SqlStatistics item = m_foreignKeyTable.Statistics[i] as SqlStatistics;
                List<string> deletedColumns = DropColumnsFromStatistic(item, columnsForDelete);
                if (item.Columns.Count == 0)
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable, item.Name, m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(item);
                    --i;
                }
                else if (deletedColumns.Count > 0)
                {
                    foreach (string columnName in deletedColumns)
                    {
                        AddWarning(Resource.WARNINGDELETECOLUMN, m_foreignKeyTable, columnName, m_foreignKeyTable.Name);
                    }
                }
            }

            // Indexes are copied to a separate list so that removing them from the table does not
            // change the list being walked.
            List<SqlIndex> indexes = new List<SqlIndex>();
            foreach (SqlIndex index in m_foreignKeyTable.Indexes)
            {
                indexes.Add(index);
            }
            for (int i = 0; i < indexes.Count; i++)
            {
                SqlIndex item = indexes[i];
                List<string> deletedColumns = DropColumnsFromIndex(item, columnsForDelete);
                // A unique index that loses any column is dropped entirely rather than kept
                // narrower, because a uniqueness check on fewer columns would reject rows that
                // were allowed before.
                if (item.Columns.Count == 0 || (item.IsUnique && deletedColumns.Count > 0))
                {
                    AddWarning(Resource.WARNINGDELETEDOBJECT, m_foreignKeyTable, item.Name, m_foreignKeyTable.Name);
                    m_foreignKeyTable.RemoveSubObject(item);
                    // The copy is kept in step with the table's list, and i is stepped back so the
                    // next index moves into slot i.
                    indexes.Remove(item);
                    --i;
                }
                else if (deletedColumns.Count > 0)
                {
                    foreach (string columnName in deletedColumns)
                    {
                        AddWarning(Resource.WARNINGDELETECOLUMN, m_foreignKeyTable, columnName, m_foreignKeyTable.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Removes from the index each column that is a drop candidate and not kept, and returns
        /// the removed names. For columns [A, Fk, B] with candidates [Fk], Fk at i=1 is removed, i
        /// goes back to 0 and then to 1 for B, and the result is [Fk].
        /// </summary>
        private List<string> DropColumnsFromIndex(SqlIndexedConstraint item, IList<string> columnsForDelete)
        {
            List<string> deletedColumns = new List<string>();
            for (int i = 0; i < item.Columns.Count; i++)
            {
                SqlIndexColumn column = item.Columns[i] as SqlIndexColumn;
                // IndexOf uses the list's default string equality, while m_notDropColumns uses its
                // own dictionary comparer.
                if (columnsForDelete.IndexOf(column.Name) >= 0 && !m_notDropColumns.ContainsKey(column.Name))
                {
                    item.RemoveColumn(column);
                    deletedColumns.Add(column.Name);
                    i--;
                }
            }

            return deletedColumns;
        }
        /// <summary>
        /// Same algorithm as DropColumnsFromIndex, applied to a statistics object whose columns are
        /// reference columns.
        /// </summary>
        private List<string> DropColumnsFromStatistic(SqlStatistics item, IList<string> columnsForDelete)
        {
            List<string> deletedColumns = new List<string>();
            for (int i = 0; i < item.Columns.Count; i++)
            {
                SqlReferenceColumn column = item.Columns[i] as SqlReferenceColumn;
                if (columnsForDelete.IndexOf(column.Name) >= 0 && !m_notDropColumns.ContainsKey(column.Name))
                {
                    item.RemoveColumn(column);
                    deletedColumns.Add(column.Name);
                    i--;
                }
            }

            return deletedColumns;
        }
    }
}
