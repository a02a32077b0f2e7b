/*
 * Adds an integer surrogate key column to a table and rewires the tables that reference it through
 * its natural-key columns. CreateHelper resolves the synchronized table and the natural column
 * names. AddSurrogateIdColumn adds the new column to the main table. RefactorTable swaps the
 * natural columns for the surrogate in the main table's keys, then walks referencing tables depth
 * first through RefactorTableRecursive. On a table visited for the first time, the walk adds a
 * surrogate foreign-key column, rewires the reference and foreign key, and queues select, update
 * and drop-column scripts in updateDataScriptStorage. m_processedTables is shared across the walk
 * so a table reached twice is only rewired, and OrderHelper receives parent and dependency entries
 * for those tables.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text;

using SelsaRen.Diff;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject.MSSql;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Refactors;

using SelsaRen.Common.Formatting.Properties;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;
#endregion

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    #region Class AddSurrogateKeyHelper
    /// <summary>
    /// Works on a synchronized copy of one table, MainTable. The constructor is private, so
    /// instances come only from CreateHelper, and the natural-column lists it fills are read by the
    /// later steps.
    /// </summary>
    internal class AddSurrogateKeyHelper : ChangeTableStructureHelper
    {
        #region Constants
        /// <summary>
        /// Seed and increment applied to both the table and the new column when the surrogate
        /// becomes an identity column.
        /// </summary>
        public const int IDENTITY_COLUMN_SEED = 1;
        public const int IDENTITY_COLUMN_INCREMENT = 1;
        /// <summary>
        /// Default bound to a new NOT NULL surrogate column so existing rows receive a value when
        /// the column is added; the real values are written by the generated scripts.
        /// </summary>
        private const string NEW_COLUMN_DEFAULT_VALUE = "0";
        #endregion
        #region Private Methods
        /// <summary>
        /// Only stores the surrogate name and allocates the collections; MainTable and the natural
        /// column lists stay empty until CreateHelper fills them.
        /// </summary>
        private AddSurrogateKeyHelper(string keyColumnName, MetadataHelper metadataHelper, IProgressInfo progressInfo,
            FormattingLogger logger, Refactoring.ProcessRefactoringError processError, RefactorOutputOptions outputOption)
            : base(metadataHelper, progressInfo, logger, processError, outputOption)
        {
            m_surrogateColumnName = keyColumnName;
            // The escaped form is embedded in the generated join and update scripts.
            m_escapeSurrogateColumnName = StringHelper.EscapeStringIfNeed(m_surrogateColumnName);
            m_naturalColumns = new List<string>();
            m_escapeNaturalColumns = new List<string>();
            // Keyed by table name with metadataHelper as comparer, so name matching follows the
            // metadata's comparison rules rather than plain equality.
            m_processedTables = new Dictionary<ObjectName, SqlTable>(metadataHelper);
        }

        #endregion
        #region Properties - Public

        /// <summary>
        /// Reports only the main table, although RefactorTableRecursive also changes referencing
        /// tables.
        /// </summary>
        internal override ISqlObject[] ProcessedObjects { get { return new ISqlObject[] { MainTable }; } }

        public SqlTable MainTable { get; private set; }

        #endregion
        #region Fields - Private
        /// <summary>
        /// Escaped natural column names, filled alongside m_naturalColumns in CreateHelper.
        /// </summary>
        private readonly List<string> m_escapeNaturalColumns;
        private readonly string m_escapeSurrogateColumnName;
        private readonly List<string> m_naturalColumns;
        /// <summary>
        /// Tables already given a surrogate foreign-key column during the recursive walk; a second
        /// visit only rewires the reference instead of adding another column.
        /// </summary>
        private readonly Dictionary<ObjectName, SqlTable> m_processedTables;
        private readonly string m_surrogateColumnName;
        /// <summary>
        /// The main table's own column objects whose names are in m_naturalColumns, in table column
        /// order; HasNaturalKey checks these against the primary key and uniques.
        /// </summary>
        private List<SqlColumn> m_naturalSqlColumns;

        #endregion
        #region Methods
        /// <summary>
        /// Creates the NOT NULL int surrogate column on the main table and decides whether it is an
        /// identity column.
        /// </summary>
        internal void AddSurrogateIdColumn(bool areColumnsReferenced)
        {
            SqlColumn surrogateIdColumn = CreateSurrogateColumn(m_surrogateColumnName, MainTable, false);

            // Parsed as (!HasNaturalKey() && areColumnsReferenced) || MainTable.HasIdentity. A
            // table that already has an identity column never gets a second one. Natural columns
            // that are referenced but not covered by the primary key or a unique also block
            // identity, giving a plain int with default 0.
            if (!HasNaturalKey() && areColumnsReferenced || MainTable.HasIdentity)
            {
                surrogateIdColumn.IsIdentity = false;
            }
            else
            {
                surrogateIdColumn.IsIdentity = true;
                MainTable.IdentSeed = IDENTITY_COLUMN_SEED;
                MainTable.IdentIncr = IDENTITY_COLUMN_INCREMENT;
                surrogateIdColumn.IdentSeed = MainTable.IdentSeed;
                surrogateIdColumn.IdentIncr = MainTable.IdentIncr;
            }

            MainTable.AddColumn(surrogateIdColumn);

            // A non-identity surrogate gets default 0 so the NOT NULL column can be added to
            // filled rows. The scripts from IdentityValuesLoadingHelper, built from the natural
            // column names, are queued to fill in the actual values.
            if (!surrogateIdColumn.IsIdentity)
            {
                AddDefaultConstraint(surrogateIdColumn, NEW_COLUMN_DEFAULT_VALUE);
                updateDataScriptStorage.Add(MainTable, IdentityValuesLoadingHelper.GenerateScripts(MainTable, m_naturalColumns, m_escapeSurrogateColumnName), null);
            }
        }

        /// <summary>
        /// Returns true as soon as one primary key, unique constraint or unique index contains
        /// every column in columnsToCheck, matched by name under metadataHelper; extra key columns
        /// are allowed. Example: key (A, B, C) and check (A, B) give 2 == 2, so true. With an empty
        /// columnsToCheck, any such key gives 0 == 0 and thus true.
        /// </summary>
        internal static bool AreNaturalColumns(SqlTable table, List<SqlColumn> columnsToCheck, MetadataHelper metadataHelper)
        {
            #region Primary keys

            foreach (SqlPrimaryKey primaryKey in table.PrimaryKeys)
            {
                List<SqlColumn> crossedColumns = GetCrossedColumns(primaryKey.Columns, columnsToCheck, metadataHelper);
                if (crossedColumns.Count == columnsToCheck.Count)
                {
                    return true;
                }
            }

            #endregion
            #region Uniques

            foreach (SqlUnique unique in table.Uniques)
            {
                List<SqlColumn> crossedColumns = GetCrossedColumns(unique.Columns, columnsToCheck, metadataHelper);
                if (crossedColumns.Count == columnsToCheck.Count)
                {
                    return true;
                }
            }

            #endregion
            #region Unique indexes

            // Non-unique indexes are skipped; only unique ones count as natural keys.
            foreach (SqlIndexedConstraint index in table.Indexes)
            {
                if (index.IsUnique)
                {
                    List<SqlColumn> crossedColumns = GetCrossedColumns(index.Columns, columnsToCheck, metadataHelper);
                    if (crossedColumns.Count == columnsToCheck.Count)
                    {
                        return true;
                    }
                }
            }

            #endregion

            return false;
        }

        /// <summary>
        /// True when some reference into the table targets all of naturalColumns, found by
        /// comparing the reference's RefColumns with them. A reference covering only part of the
        /// natural columns does not count.
        /// </summary>
        internal static bool AreNaturalColumnsReferenced(SqlTable table, List<SqlColumn> naturalColumns, MetadataHelper metadataHelper)
        {
            foreach (SqlReference reference in table.References)
            {
                if (GetCrossedColumns(reference.RefColumns, naturalColumns, metadataHelper).Count == naturalColumns.Count)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null after reporting ADDSURROGATENOTFOUNDSOURCETABLE when the table has no
        /// synchronized counterpart, so the result has to be checked before use.
        /// </summary>
        internal static AddSurrogateKeyHelper CreateHelper(SqlTable table, IEnumerable<SqlColumn> naturalColumns,
            string keyColumnName, MetadataHelper metadataHelper, IProgressInfo progressInfo,
            FormattingLogger logger, Refactoring.ProcessRefactoringError processError, RefactorOutputOptions outputOption)
        {
            AddSurrogateKeyHelper helper = new AddSurrogateKeyHelper(keyColumnName, metadataHelper, progressInfo, logger, processError, outputOption);

            // All later changes go to the object returned by GetSynchronizeSqlObject; the passed
            // table is used only to look it up and for its key in the error message.
            helper.MainTable = helper.GetSynchronizeSqlObject(table) as SqlTable;
            if (helper.MainTable == null)
            {
                helper.InternalProcessError(string.Format(CultureInfo.InvariantCulture, Resource.ADDSURROGATENOTFOUNDSOURCETABLE, table.Key));
                return null;
            }

            // Only the names of naturalColumns are kept; the column objects are re-resolved
            // against MainTable below.
            foreach (SqlColumn col in naturalColumns)
            {
                helper.m_naturalColumns.Add(col.Name);
                helper.m_escapeNaturalColumns.Add(StringHelper.EscapeStringIfNeed(col.Name));
            }

            helper.m_naturalSqlColumns = new List<SqlColumn>(helper.m_naturalColumns.Count);

            // Matched with List.Contains, which uses exact string equality; the result follows
            // MainTable's column order, not the order of naturalColumns.
            foreach (SqlColumn column in helper.MainTable.Columns)
            {
                if (helper.m_naturalColumns.Contains(column.Name))
                {
                    helper.m_naturalSqlColumns.Add(column);
                }
            }

            return helper;
        }

        /// <summary>
        /// Runs the key rewrite on MainTable with unique generation on. A primary key, unique or
        /// unique index covering all natural columns is switched to the surrogate, and when a free
        /// id exists, a copy with the original columns is kept as a new unique constraint.
        /// </summary>
        internal void ProcessMainTableSubObjectsColumns()
        {
            ReplaceSubObjectsColumns(MainTable, m_naturalColumns, m_surrogateColumnName, true);
        }

        /// <summary>
        /// Entry point for rewriting the main table and the tables reached through references on
        /// its natural columns.
        /// </summary>
        internal void RefactorTable()
        {
            // Starts as an identity map, each natural name to itself, because at the main-table
            // level local and main column names coincide; each level below re-keys it to its own
            // foreign-key column names.
            Dictionary<string, string> linkedNaturalColumns =
                new Dictionary<string, string>(m_naturalColumns.Count, MetadataHelper);

            foreach (string naturalColumnName in m_naturalColumns)
            {
                linkedNaturalColumns.Add(naturalColumnName, naturalColumnName);
            }

            ProcessMainTableSubObjectsColumns();

            var mainTableNameInfo = ObjectName.GetObjectName(MainTable);
            // Registers the main table as a parent node; each referencing table visited later is
            // registered too and linked to its parent with AddDependency.
            OrderHelper.AddParent(mainTableNameInfo, MainTable, true, null);

            // search on natural columns
            var references = FindForeignReferences(MainTable, m_naturalColumns);

            // Only references whose referenced columns include all natural columns present in
            // MainTable are followed; other references keep their columns.
            foreach (SqlReference reference in references)
            {
                // Each top-level branch receives a separate copy of the name map.
                RefactorTableRecursive(reference, m_naturalColumns, m_surrogateColumnName, new Dictionary<string, string>(linkedNaturalColumns));
            }
        }

        /// <summary>
        /// Attaches a default constraint with the given expression to column. Does nothing when the
        /// column's parent is not a SqlTable or no free default id remains.
        /// </summary>
        private void AddDefaultConstraint(SqlColumn column, string defaultExpression)
        {
            SqlTable table = column.Parent as SqlTable;
            if (table == null)
            {
                return;
            }

            SqlDefaultConstraint defaultConstraint = new SqlDefaultConstraint();
            defaultConstraint.Parent = table;
            defaultConstraint.Formater = column.Formater;

            // Uses the smallest free positive default id of the table; see
            // GenerateUniqueDefaultId.
            int id = GenerateUniqueDefaultId(table.DefaultsById);
            if (id == -1)
            {
                return;
            }

            defaultConstraint.Id = id;
            var nameGenerator = new UniqueSqlObjectNameGenerator(MetadataHelper);
            // The name comes from UniqueSqlObjectNameGenerator using the "DF" prefix and the table
            // name.
            defaultConstraint.Name = nameGenerator.GetName("DF", table.Name);
            defaultConstraint.ColumnName = column.Name;

            // The constraint is linked from the column as well as added through table.AddDefault,
            // so AddDropColumnScript can find it via column.DefaultConstraint.
            column.DefaultConstraint = defaultConstraint;

            defaultConstraint.Body = defaultExpression;
            table.AddDefault(defaultConstraint);
        }

        /// <summary>
        /// Queues a drop of column from localTable into item, under the column's name. The column
        /// object is looked up by exact name only to learn whether a default constraint is bound to
        /// it.
        /// </summary>
        private void AddDropColumnScript(string column, SqlTable localTable, UpdateDataScript item)
        {
            SqlColumn dropColumn = null;

            foreach (SqlColumn sqlColumn in localTable.Columns)
            {
                if (sqlColumn.Name == column)
                {
                    dropColumn = sqlColumn;
                    break;
                }
            }

            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();

            // DROP CONSTRAINT is listed before DROP COLUMN because SQL Server refuses to drop a
            // column while a default constraint is bound to it.
            if (dropColumn != null && dropColumn.DefaultConstraint != null)
            {
                string scriptConstraint = string.Format(CultureInfo.InvariantCulture,
                    "ALTER TABLE {0} DROP CONSTRAINT {1}", localTable.QualifiedName,
                    StringHelper.EscapeStringIfNeed(dropColumn.DefaultConstraint.Name));
                string summaryConstraint = string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_COLUMN_CONSTRAINT, dropColumn.DefaultConstraint.Name, localTable.Name);

                list.Add(new KeyValuePair<string, string>(scriptConstraint, summaryConstraint));
            }

            string script = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1};",
                                          localTable.QualifiedName, StringHelper.EscapeStringIfNeed(column));
            string summary = string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_COLUMN, column,
                                           localTable.Name);
            list.Add(new KeyValuePair<string, string>(script, summary));

            // Both statements are added as one ordered list keyed by the column name.
            item.AddScript(column, list, MetadataHelper);
        }

        /// <summary>
        /// True if any column of table named in customNaturalColumns allows NULL; this decides
        /// whether the new surrogate foreign-key column is nullable.
        /// </summary>
        private bool AreNullableNaturalColumns(SqlTable table, IEnumerable<string> customNaturalColumns)
        {
            foreach (SqlColumn column in table.Columns)
            {
                if (IsNaturalColumn(column.Name, customNaturalColumns) && column.IsNullable)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// With no primary key on MainTable the answer is false.
        /// </summary>
        private bool ArePrimaryKeyColumns(ICollection<SqlColumn> columns)
        {
            return MainTable.PrimaryKey != null && ContainColumns(MainTable.PrimaryKey.Columns, columns);
        }

        /// <summary>
        /// True when some unique constraint on MainTable contains all given columns; unique indexes
        /// are not considered here.
        /// </summary>
        private bool AreUniqueColumns(ICollection<SqlColumn> columns)
        {
            if (MainTable.Uniques == null)
            {
                return false;
            }

            foreach (SqlUnique unique in MainTable.Uniques)
            {
                if (ContainColumns(unique.Columns, columns))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when every member of checkingColumns appears in columns, so an empty
        /// checkingColumns gives true.
        /// </summary>
        private bool ContainColumns(ICollection columns, ICollection<SqlColumn> checkingColumns)
        {
            List<SqlColumn> crossedColumns = GetCrossedColumns(columns, checkingColumns);

            return crossedColumns != null && crossedColumns.Count == checkingColumns.Count;
        }

        /// <summary>
        /// Builds an int column for parentTable but does not add it; the caller does. Its type ids
        /// come from the metadata's "int" type when that type is found.
        /// </summary>
        private SqlColumn CreateSurrogateColumn(string columnName, ITabledObject parentTable, bool isNullable)
        {
            SqlColumn column = RefactorTextObjectHelper.CreateColumn(MainTable);
            column.Parent = parentTable;
            column.Formater = parentTable.Formater;
            // The next ColumnId is one past the highest existing id: ids 1, 2, 5 give 6, and a
            // table without columns gives 0.
            int columnId = 0;

            // set id
            foreach (SqlColumn col in parentTable.Columns)
            {
                if (col.ColumnId >= columnId)
                {
                    columnId = col.ColumnId + 1;
                }
            }
            column.ColumnId = columnId;
            column.Name = columnName;

            // Looks up the "int" data type so the column's type ids and qualified type name match
            // the metadata's type object.
            ObjectItem intType = MetadataHelper.FindObject(new ObjectName("int"), SelsaRen.Common.Refactoring.Enums.SqlTypes.DataType);
            ISqlObject scriptIntType = null;
            if (intType != null)
            {
                column.UserTypeId = (short)intType.Obj.Id;
                // Converting to byte is right. For example: "int"'s id in SQL Server is 56,
                // but NativeTypeId is 0x38 (= 56).
                column.NativeTypeId = (byte)intType.Obj.Id;
                scriptIntType = intType.Obj;
            }
            else
            {
                // hardcoded values for "int"
                column.UserTypeId = 56;
                column.NativeTypeId = 56;
            }

            column.UnqualifiedUserTypeName = column.Formater.SquareQuoted("int");

            if (scriptIntType != null && !string.Equals(column.UnqualifiedUserTypeName, "[sysname]", StringComparison.OrdinalIgnoreCase))
            {
                column.UserTypeName = scriptIntType.QualifiedName;
            }
            else
            {
                column.UserTypeName = column.UnqualifiedUserTypeName;
            }

            // Precision 10, scale 0 and length 4 are the fixed attributes of the SQL Server int
            // type, a 4-byte integer.
            column.NativeTypeName = "int";
            column.Precision = 10;
            column.Scale = 0;
            // Identity flags start off; AddSurrogateIdColumn sets IsIdentity afterwards where
            // needed.
            column.IsNullable = isNullable;
            column.IsIdentity = false;
            column.IsIdentityNotForReplication = false;
            column.IsRowGuidCol = false;
            column.Length = 4;

            return column;
        }

        /// <summary>
        /// Picks the unique-constraint class matching the table's class. Sql2008Table is tested
        /// first, so a table passing both tests gets Sql2008Unique.
        /// </summary>
        private static SqlUnique CreateUniqueConstraint(SqlTable table)
        {
            if (table is Sql2008Table)
            {
                return new Sql2008Unique();
            }

            if (table is Sql2005Table)
            {
                return new Sql2005Unique();
            }

            return new SqlUnique();
        }

        /// <summary>
        /// Makes a new non-clustered unique constraint on localTable with sqlKey's current columns.
        /// Returns null when no free id exists above generatedUniqueContext.LastUniqueId.
        /// </summary>
        private SqlUnique CreateUniqueCopy(SqlIndexedConstraint sqlKey, SqlTable localTable, GeneratedUniqueContext generatedUniqueContext)
        {
            SqlUnique copyUnique = CreateUniqueConstraint(MainTable);

            int id = GetUniqueId(localTable, generatedUniqueContext.LastUniqueId);
            if (id == -1)
            {
                return null;
            }

            copyUnique.Id = id;
            var uqNameGenerator = new UniqueSqlObjectNameGenerator(MetadataHelper);
            // The context's IsNameUnique handler is attached to the generator's
            // CheckIfNameIsUnique event, adding its own test to the uniqueness check for the "UQ"
            // name.
            uqNameGenerator.CheckIfNameIsUnique += generatedUniqueContext.IsNameUnique;
            copyUnique.Name = uqNameGenerator.GetName("UQ", sqlKey.Name);
            copyUnique.IsClustered = false;
            copyUnique.Formater = localTable.Formater;
            copyUnique.Parent = localTable;

            // The copy takes sqlKey's columns at call time. ProcessKey calls this before removing
            // the natural columns, so the copy still holds them.
            foreach (SqlIndexColumn column in sqlKey.Columns)
            {
                copyUnique.AddColumn(column);
            }

            return copyUnique;
        }

        /// <summary>
        /// Overload that discards the list of columns to keep.
        /// </summary>
        private List<SqlReference> FindForeignReferences(SqlTable table, List<string> customNaturalColumns)
        {
            List<String> dummy;

            return FindForeignReferences(table, customNaturalColumns, out dummy);
        }

        /// <summary>
        /// Splits table.References into candidates, whose referenced columns contain all natural
        /// columns present in table, and the rest, whose referenced column names are returned in
        /// notDropColumns. If none of customNaturalColumns exists in table, every reference is a
        /// candidate, since an empty set is contained in any.
        /// </summary>
        private List<SqlReference> FindForeignReferences(SqlTable table, List<string> customNaturalColumns, out List<string> notDropColumns)
        {
            var candidates = new List<SqlReference>();
            // GetObjectColumns sorts customNaturalColumns in place, so the caller's list order
            // changes as a side effect.
            var checkedObjectColumns = GetObjectColumns(table, customNaturalColumns);
            notDropColumns = new List<string>();
            // A dictionary keyed with MetadataHelper serves as a set, so each name is listed once
            // under the metadata's comparison rules. Example with natural {Code}: references on
            // (Code) and (Code, Region) are candidates; a reference on (Region) alone puts Region
            // here.
            var notDropColumns2 = new Dictionary<string, string>(MetadataHelper);

            foreach (SqlReference reference in table.References)
            {
                if (IncludeColumns(reference.RefColumns, checkedObjectColumns))
                {
                    candidates.Add(reference);
                    continue;
                }

                foreach (IColumn refColumn in reference.RefColumns)
                {
                    if (!notDropColumns2.ContainsKey(refColumn.Name))
                    {
                        notDropColumns2.Add(refColumn.Name, refColumn.Name);
                    }
                }
            }
            notDropColumns.AddRange(notDropColumns2.Keys);
            return candidates;
        }

        /// <summary>
        /// Builds the ON clause joining the main-table alias to the local table, with one equality
        /// per linked pair joined by AND. Keys are local column names and values are main-table
        /// column names. Example: {CustCode → Code} with aliases m and o gives "m.Code =
        /// o.CustCode". An empty map gives an empty string.
        /// </summary>
        private static string GenerateFilterExpression(string mainTableAlias, string localTableAlias,
            Dictionary<string, string> linkedNaturalColumns)
        {
            StringBuilder filterExpression = new StringBuilder();
            foreach (KeyValuePair<string, string> linkedColumn in linkedNaturalColumns)
            {
                if (filterExpression.Length > 0)
                {
                    filterExpression.Append(" AND ");
                }

                filterExpression.Append(string.Format(CultureInfo.InvariantCulture, "{0}.{1} = {2}.{3}",
                     mainTableAlias, StringHelper.EscapeStringIfNeed(linkedColumn.Value),
                     localTableAlias, StringHelper.EscapeStringIfNeed(linkedColumn.Key)));
            }

            return filterExpression.ToString();
        }

        /// <summary>
        /// Builds and parses a SELECT that returns localTable's rows with natural columns taken
        /// from the main table, then stores the parsed TableSelect in updateDataScriptStorage for
        /// localTable.
        /// </summary>
        private void GenerateSelectScript(IDictionary<string, string> linkedNaturalColumns, string localSurrogateName, SqlTable localTable)
        {
            StringBuilder selectColumns = new StringBuilder();

            foreach (IColumn column in localTable.Columns)
            {
                // The new surrogate column is left out of the select list.
                if (MetadataHelper.EqualsString(column.Name, localSurrogateName))
                {
                    continue;
                }

                string columnName;

                // A linked column is read from the main table under its main-table name and
                // aliased back to the local name, e.g. main_source.Code AS CustCode; any other
                // column comes from source unchanged.
                if (linkedNaturalColumns.TryGetValue(column.Name, out columnName))
                {
                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}.{1} AS {2}",
                        "main_source", StringHelper.EscapeStringIfNeed(columnName),
                        StringHelper.EscapeStringIfNeed(column.Name));
                }
                else
                {
                    columnName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                        "source", StringHelper.EscapeStringIfNeed(column.Name));
                }

                if (selectColumns.Length > 0)
                {
                    selectColumns.Append(", ");
                }

                selectColumns.Append(columnName);
            }

            string escapeMainTableName = StringHelper.EscapeStringIfNeed(localTable.Name);

            // source is localTable and main_source is MainTable, joined on localTable's new
            // surrogate equal to MainTable's surrogate, and the outer query is aliased with the
            // local table's name. Example: SELECT * FROM ( SELECT source.OrderNo, main_source.Code
            // AS CustCode FROM Orders AS source INNER JOIN Customers AS main_source ON
            // source.CustomerId = main_source.Id ) AS Orders.
            string selectScript = string.Format(CultureInfo.InvariantCulture,
                "SELECT * FROM ( SELECT {0} FROM {1} AS {2} INNER JOIN {4} AS {5} ON {2}.{3} = {5}.{6} ) AS {7} ",
                selectColumns, localTable.QualifiedName, "source", StringHelper.EscapeStringIfNeed(localSurrogateName), MainTable.QualifiedName,
                "main_source", m_escapeSurrogateColumnName, escapeMainTableName);

            // parsing
            Parser.Run(selectScript, Tokenizer.DataSource.String);

            // Every parser error is reported through InternalProcessError, and nothing is stored
            // for this table.
            if (Parser.Errors.Count > 0)
            {
                foreach (ParserError error in Parser.Errors)
                {
                    InternalProcessError(error.Message);
                }

                return;
            }

            // Drills from the root to the UpdateDataStatementRule node and takes its direct
            // TableSelect child; if no such child exists, nothing is stored.
            Token selectQuery = Parser.RootToken.FindToken(new[] { RULE.UpdateDataStatementRule }, null, new[] { RULE.UpdateDataStatementRule }).AsNonterminal.FindTokenNonRecursive(new[] { RULE.TableSelect });
            if (selectQuery != null)
            {
                updateDataScriptStorage.Add(localTable, null, selectQuery.AsNonterminal);
            }
        }

        /// <summary>
        /// Returns the smallest id from 1 upward not used by a default constraint, e.g. used ids 1,
        /// 2, 4 give 3. Returns -1 if the search reaches a taken Int32.MaxValue.
        /// </summary>
        private static int GenerateUniqueDefaultId(SubObjectsByIdCollection defaultConstraints)
        {
            const int MINIMUM_DEFAULT_ID = 1;

            int id = MINIMUM_DEFAULT_ID;
            while (defaultConstraints.Contains(id))
            {
                if (id == Int32.MaxValue)
                {
                    return -1;
                }
                id++;
            }

            return id;
        }

        private static List<string> GetColumnNames(IEnumerable<SqlColumn> removeColumns)
        {
            List<string> columnNames = new List<string>();

            foreach (SqlColumn column in removeColumns)
            {
                columnNames.Add(column.Name);
            }

            return columnNames;
        }

        /// <summary>
        /// Instance overload that supplies this helper's MetadataHelper.
        /// </summary>
        private List<SqlColumn> GetCrossedColumns(ICollection columns, IEnumerable<SqlColumn> checkingColumns)
        {
            return GetCrossedColumns(columns, checkingColumns, MetadataHelper);
        }

        /// <summary>
        /// Returns the members of checkingColumns whose names occur in columns, compared with
        /// metadataHelper, in checkingColumns order. Each checking column is added at most once, so
        /// callers compare the count with checkingColumns' count to test containment. Example:
        /// columns (A, B, C) and checking (B, D) give [B], and 1 ≠ 2 means not contained.
        /// </summary>
        private static List<SqlColumn> GetCrossedColumns(ICollection columns, IEnumerable<SqlColumn> checkingColumns,
            MetadataHelper metadataHelper)
        {
            List<SqlColumn> crossedColumns = new List<SqlColumn>();

            foreach (SqlColumn checkingColumn in checkingColumns)
            {
                foreach (IColumn column in columns)
                {
                    if (metadataHelper.EqualsString(column.Name, checkingColumn.Name))
                    {
                        crossedColumns.Add(checkingColumn);
                        break;
                    }
                }
            }

            return crossedColumns;
        }

        /// <summary>
        /// Returns tabledObject's columns whose names are in columnsNames, in the table's column
        /// order. columnsNames is first sorted in place with MetadataHelper, because BinarySearch
        /// needs a list sorted by the same comparer; this reorders the caller's list.
        /// </summary>
        private List<SqlColumn> GetObjectColumns(ITabledObject tabledObject, List<string> columnsNames)
        {
            List<SqlColumn> objectColumns = new List<SqlColumn>();
            columnsNames.Sort(MetadataHelper);

            foreach (SqlColumn column in tabledObject.Columns)
            {
                if (columnsNames.BinarySearch(column.Name, MetadataHelper) >= 0)
                {
                    objectColumns.Add(column);
                }
            }

            return objectColumns;
        }

        /// <summary>
        /// Unique constraints and indexes share one id space, so the new id must be free in both;
        /// the search starts one past lastUqId. Example: lastUqId 3, unique ids {4} and index ids
        /// {5} give 6. Returns -1 on reaching a taken Int32.MaxValue.
        /// </summary>
        private static int GetUniqueId(SqlTable table, int lastUqId)
        {
            int id = lastUqId + 1;
            while (table.UniquesById.Contains(id) || table.IndexedById.Contains(id))
            {
                if (id == Int32.MaxValue)
                {
                    return -1;
                }
                id++;
            }

            return id;
        }

        /// <summary>
        /// A natural key means the primary key or a unique constraint contains all natural columns
        /// of MainTable; unique indexes do not count here, unlike in AreNaturalColumns.
        /// </summary>
        private bool HasNaturalKey()
        {
            return ArePrimaryKeyColumns(m_naturalSqlColumns) || AreUniqueColumns(m_naturalSqlColumns);
        }

        /// <summary>
        /// Same containment test as ContainColumns, used for the columns of references.
        /// </summary>
        private bool IncludeColumns(ICollection columns, ICollection<SqlColumn> includingColumns)
        {
            List<SqlColumn> crossedColumns = GetCrossedColumns(columns, includingColumns);

            return crossedColumns != null && crossedColumns.Count == includingColumns.Count;
        }

        /// <summary>
        /// Linear scan using MetadataHelper's string comparison.
        /// </summary>
        private bool IsNaturalColumn(string columnName, IEnumerable<string> inNaturalColumns)
        {
            foreach (string naturalColumn in inNaturalColumns)
            {
                if (MetadataHelper.EqualsString(naturalColumn, columnName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rewrites one key of localTable. If the key contains all of tableColumns (the natural
        /// columns present in the table), those columns are replaced by one index column for
        /// localSurrogateColumnName, appended last. Otherwise the natural columns it does contain
        /// are recorded as saved so they stay in the table.
        /// </summary>
        private void ProcessKey(SqlTable localTable, SqlIndexedConstraint sqlKey,
            ICollection<SqlColumn> tableColumns, string localSurrogateColumnName, GeneratedUniqueContext generatedUniqueContext)
        {
            List<SqlColumn> crossedColumns = GetCrossedColumns(sqlKey.Columns, tableColumns);

            // With an empty tableColumns both counts are 0, so this branch is taken and the inner
            // check makes it a no-op.
            if (crossedColumns.Count == tableColumns.Count)
            {
                if (crossedColumns.Count > 0)
                {
                    var removeColumns = new List<SqlIndexColumn>();
                    foreach (SqlColumn column in tableColumns)
                    {
                        foreach (SqlIndexColumn sqlIndexColumn in sqlKey.Columns)
                        {
                            // Index columns are matched here by exact name, not via
                            // MetadataHelper.
                            if (column.Name == sqlIndexColumn.Name)
                            {
                                removeColumns.Add(sqlIndexColumn);
                            }
                        }
                    }

                    // The unique copy is made before the natural columns are removed, so it keeps
                    // the original key columns. The context is non-null only when
                    // ReplaceSubObjectsColumns runs for the main table.
                    if (sqlKey.Columns.Count > 0 && generatedUniqueContext != null)
                    {
                        generatedUniqueContext.Unique = CreateUniqueCopy(sqlKey, localTable, generatedUniqueContext);
                    }

                    foreach (var columnToRemove in removeColumns)
                    {
                        sqlKey.RemoveColumn(columnToRemove);
                    }

                    // If no column of localTable has the surrogate name, the new index column
                    // keeps the defaults from CreateIndexColumn.
                    var newIndexColumn = RefactorTextObjectHelper.CreateIndexColumn(MainTable);

                    foreach (SqlColumn localColumn in localTable.Columns)
                    {
                        if (localColumn.Name == localSurrogateColumnName)
                        {
                            newIndexColumn.ColumnId = localColumn.ColumnId;
                            newIndexColumn.Name = localColumn.Name;
                            newIndexColumn.Formater = localColumn.Formater;
                        }
                    }

                    // The KeyNo is one past the highest remaining KeyNo. Example: key (A, B, C)
                    // with KeyNo 1, 2, 3 and natural A, B leaves C at 3, so the surrogate gets 4;
                    // if the key becomes empty it gets 0.
                    int biggestKeyNo = 0;
                    foreach (SqlIndexColumn indexColumn in sqlKey.Columns)
                    {
                        if (indexColumn.KeyNo >= biggestKeyNo)
                        {
                            biggestKeyNo = indexColumn.KeyNo + 1;
                        }
                    }

                    newIndexColumn.KeyNo = biggestKeyNo;
                    sqlKey.AddColumn(newIndexColumn);
                }
            }
            else
            {
                // A key that only partly overlaps the natural columns still needs them, so they
                // are marked saved; the saved-column tests in RefactorTableRecursive check this
                // before queuing drops.
                updateDataScriptStorage.AddSavedColumns(localTable, GetColumnNames(crossedColumns));
            }
        }

        /// <summary>
        /// Handles one reference from the referencing table fkTable into its parent.
        /// referenceNaturalColumns are the parent's natural column names and previousSurrogateName
        /// is the parent's surrogate column. linkedNaturalColumns maps the parent's natural names
        /// to MainTable's names.
        /// </summary>
        private void RefactorTableRecursive(SqlReference reference, IEnumerable<string> referenceNaturalColumns, string previousSurrogateName, Dictionary<string, string> linkedNaturalColumns)
        {
            SqlTable fkTable = (SqlTable)reference.FKTable;
            ObjectName parentTableName = ObjectName.GetObjectName((SqlTable)reference.RefTable);
            ObjectName fkTableName = ObjectName.GetObjectName(fkTable);
            OrderHelper.AddParent(fkTableName, fkTable, true, null);
            // The dependency between parent and fkTable is recorded on every visit, including
            // repeated ones.
            OrderHelper.AddDependency(parentTableName, fkTableName);

            // natural column names compared to reference natural column names
            Dictionary<string, string> refFkColumnList = new Dictionary<string, string>(MetadataHelper);

            // A table already processed through another reference, or through a cycle, already has
            // a surrogate column. It is only rewired to that column and the walk does not descend
            // again, which ends recursion on cycles.
            if (m_processedTables.ContainsKey(fkTableName))
            {
                SqlForeignKey foreignOnPreviousTable = RefactorHelper.FindForeignByReference(reference, MetadataHelper);

                // use the same surrogate key for all columns
                string columnName = updateDataScriptStorage.GetSurrogateColumnName(fkTable);

                // The reference is rewired to the surrogate column recorded for fkTable at its
                // first visit.
                List<string> customNaturalColumns;
                ReplaceNaturalReferenceColumns(reference, foreignOnPreviousTable, referenceNaturalColumns, previousSurrogateName, columnName,
                    out customNaturalColumns, refFkColumnList);

                // all references to the table
                Dictionary<string, string> columnToIncludeNames = new Dictionary<string, string>(MetadataHelper);

                // Collects the columns still used by any foreign key of fkTable, so that they are
                // not dropped below.
                foreach (SqlForeignKey foreignKey in fkTable.ForeignKeys)
                {
                    foreach (IColumn column in foreignKey.FKColumns)
                    {
                        if (!columnToIncludeNames.ContainsKey(column.Name))
                        {
                            columnToIncludeNames.Add(column.Name, column.Name);
                        }
                    }
                }

                // removing the recursive key columns
                UpdateDataScript currentUpdateDataInfo = updateDataScriptStorage.Find(fkTable);
                if (currentUpdateDataInfo != null)
                {
                    foreach (string recursiveColumn in customNaturalColumns)
                    {
                        // A natural column from this reference is dropped only when no foreign key
                        // uses it and it was neither saved nor already dropped, so a column
                        // reached by two paths gets one drop script.
                        if (!columnToIncludeNames.ContainsKey(recursiveColumn)
                            && !currentUpdateDataInfo.IsSavedColumn(recursiveColumn, MetadataHelper)
                            && !currentUpdateDataInfo.IsDroppedColumn(recursiveColumn, MetadataHelper))
                        {
                            AddDropColumnScript(recursiveColumn, fkTable, currentUpdateDataInfo);
                        }
                    }
                }

                return;
            }

            // On a first visit, a fresh column name based on m_surrogateColumnName is generated
            // for fkTable.
            string addedColumnName = GenerateNewColumnName(fkTable, m_surrogateColumnName);
            SqlForeignKey constraint = RefactorHelper.FindForeignByReference(reference, MetadataHelper);

            List<string> referenceCustomNaturalColumns;
            ReplaceNaturalReferenceColumns(reference, constraint, referenceNaturalColumns, previousSurrogateName,
                addedColumnName, out referenceCustomNaturalColumns, refFkColumnList);

            // The surrogate foreign key mirrors the old natural columns: it is nullable if any of
            // them was, and only a NOT NULL column gets default 0 so it can be added to existing
            // rows.
            bool nullable = AreNullableNaturalColumns(fkTable, referenceCustomNaturalColumns);
            SqlColumn newColumn = CreateSurrogateColumn(addedColumnName, fkTable, nullable);
            if (!nullable)
            {
                AddDefaultConstraint(newColumn, NEW_COLUMN_DEFAULT_VALUE);
            }
            fkTable.AddColumn(newColumn);

            // saving surrogate key column name
            updateDataScriptStorage.AddSurrogateColumnName(fkTable, addedColumnName);

            // Re-keys the name map from the parent's column names to fkTable's foreign-key names
            // via refFkColumnList, which ReplaceNaturalReferenceColumns filled. Example: main
            // Customers(Code) and Orders.CustCode referencing Code give linked {Code → Code},
            // refFkColumnList {Code → CustCode}, and relinked {CustCode → Code}. Parent natural
            // columns this reference does not cover are left out.
            Dictionary<string, string> relinkedNaturalColumns = new Dictionary<string, string>(MetadataHelper);

            foreach (KeyValuePair<string, string> relink in linkedNaturalColumns)
            {
                string previousColumnName;

                if (refFkColumnList.TryGetValue(relink.Key, out previousColumnName))
                {
                    relinkedNaturalColumns.Add(previousColumnName, relink.Value);
                }
            }

            // Queues the select that reads fkTable's rows with natural values from MainTable,
            // joined through the surrogate columns.
            GenerateSelectScript(relinkedNaturalColumns, addedColumnName, fkTable);

            // Rewrites fkTable's own keys from its natural foreign-key columns to the new column,
            // without creating unique copies.
            ReplaceSubObjectsColumns(fkTable, referenceCustomNaturalColumns, addedColumnName, false);

            // The columns kept are those found in text definitions by
            // FindNotDropColumnsInTextDefinitions plus those targeted by references that are not
            // followed.
            var notDropColumns = FindNotDropColumnsInTextDefinitions(fkTable, true);

            List<string> notDropColumns2;

            // search on next level columns
            var nextLevelCandidates = FindForeignReferences(fkTable, referenceCustomNaturalColumns, out notDropColumns2);

            notDropColumns = notDropColumns.Concat(notDropColumns2).ToList();

            Dictionary<string, string> columnsToInclude = new Dictionary<string, string>(MetadataHelper);

            // natural columns used by foreign keys
            foreach (SqlForeignKey key in fkTable.ForeignKeys)
            {
                foreach (IColumn column in key.FKColumns)
                {
                    if (columnsToInclude.ContainsKey(column.Name))
                    {
                        continue;
                    }

                    // Natural columns still used by one of fkTable's foreign keys are stored as
                    // foreign-saved columns.
                    if (IsNaturalColumn(column.Name, referenceCustomNaturalColumns))
                    {
                        columnsToInclude.Add(column.Name, column.Name);
                    }
                }
            }

            updateDataScriptStorage.AddForeignSavedColumns(fkTable, columnsToInclude.Keys);

            updateDataScriptStorage.AddSavedColumns(fkTable, notDropColumns);

            // update script
            string escapeMainTableName = StringHelper.EscapeStringIfNeed(String.Format(CultureInfo.InvariantCulture,
                "tmp_alias_{0}", Math.Abs(fkTable.QualifiedName.GetHashCode())));
            // When the FK table is the main table, the join must compare the aliased copy with the
            // updated table itself, so the updated table is named in FROM without an alias.
            string updateScript = string.Format(CultureInfo.InvariantCulture,
                "UPDATE {0}\r\nSET {2} = {4}.{5}\r\nFROM {1} AS {4}\r\nINNER JOIN {0} ON {3};",
                fkTable.QualifiedName, MainTable.QualifiedName, StringHelper.EscapeStringIfNeed(addedColumnName),
                GenerateFilterExpression(escapeMainTableName, fkTable.QualifiedName, relinkedNaturalColumns), escapeMainTableName,
                m_escapeSurrogateColumnName);

            string updateScriptSummary = string.Format(CultureInfo.InvariantCulture, SelsaRen.Common.Formatting.Properties.Resource.SUMMARY_SET_DATA_FOR_COLUMN,
                m_escapeSurrogateColumnName, fkTable.QualifiedName);

            // The update fills the new column with MainTable's surrogate by matching natural
            // values, e.g. UPDATE Orders SET CustomerId = tmp_alias_N.Id FROM Customers AS
            // tmp_alias_N INNER JOIN Orders ON tmp_alias_N.Code = Orders.CustCode. Because the
            // map's values are MainTable names, deeper tables also join straight to MainTable.
            updateDataScriptStorage.AddScript(fkTable, updateScript, updateScriptSummary);

            // generate drop script for natural key
            UpdateDataScript item = updateDataScriptStorage.Find(fkTable);

            // Each natural column of fkTable gets a drop script unless it was recorded as saved by
            // one of the rules above.
            foreach (SqlColumn column in fkTable.Columns)
            {
                if (!IsNaturalColumn(column.Name, referenceCustomNaturalColumns))
                {
                    continue;
                }

                if (item == null || !item.IsAnySavedColumn(column.Name, MetadataHelper))
                {
                    AddDropColumnScript(column.Name, fkTable, item);
                }
            }

            // The table is registered before its subtree is processed, so a later visit reuses its
            // surrogate column.
            m_processedTables.Add(fkTableName, fkTable);

            // Recurses into tables that reference fkTable on its natural foreign-key columns,
            // passing fkTable's names and its new surrogate column as the parent level.
            foreach (SqlReference nextLevelReference in nextLevelCandidates)
            {
                RefactorTableRecursive(nextLevelReference, referenceCustomNaturalColumns, addedColumnName, relinkedNaturalColumns);
            }
        }

        /// <summary>
        /// Rewires both the reference object and its matching foreign key. Pairs whose referenced
        /// column is natural are removed and recorded: the FK name goes into customNaturalColumns
        /// and the ref → FK pair into refFkColumnList. The other pairs are kept, the parent
        /// surrogate → customSurrogateColumnName pair is added, and both objects are rebuilt from
        /// this list with positions starting at 1.
        /// </summary>
        private void ReplaceNaturalReferenceColumns(SqlReference previousReference, SqlForeignKey foreignOnPreviousTable
            , IEnumerable<string> referenceNaturalColumns, string previousSurrogateColumnName
            , string customSurrogateColumnName, out List<string> customNaturalColumns, IDictionary<string, string> refFkColumnList)
        {
            // Example: Orders(CustCode, Region) referencing Customers(Code, Region) with natural
            // {Code} gives customNaturalColumns [CustCode], refFkColumnList {Code → CustCode}, and
            // rebuilt pairs Region → Region and Id → CustomerId.
            customNaturalColumns = new List<string>();
            var copyColumnList = new Dictionary<string, string>(refFkColumnList);

            // migration through levels
            for (int i = 0; i < previousReference.RefColumns.Count; i++)
            {
                // RefColumns and FKColumns are parallel: position i of one pairs with position i
                // of the other.
                SqlReferenceColumn refColumn = (SqlReferenceColumn)previousReference.RefColumns[i];

                if (IsNaturalColumn(refColumn.Name, referenceNaturalColumns))
                {
                    customNaturalColumns.Add(previousReference.FKColumns[i].Name);
                    refFkColumnList.Add(refColumn.Name, previousReference.FKColumns[i].Name);
                }
                else
                {
                    // Dictionary.Add throws ArgumentException when a key repeats, including when a
                    // kept referenced column has the parent surrogate's name.
                    copyColumnList.Add(refColumn.Name, previousReference.FKColumns[i].Name);
                }
            }

            // add surrogate key
            copyColumnList.Add(previousSurrogateColumnName, customSurrogateColumnName);

            // refactoring previous table
            previousReference.RefColumns.Clear();
            previousReference.FKColumns.Clear();

            // The reference and the foreign key are cleared and refilled with the same pairs so
            // that both views agree.
            foreignOnPreviousTable.RefColumns.Clear();
            foreignOnPreviousTable.FKColumns.Clear();

            // refactoring table
            int j = 1;
            foreach (var pair in copyColumnList)
            {
                previousReference.AddRefColumn(j, pair.Key);
                previousReference.AddFKColumn(j, pair.Value);

                foreignOnPreviousTable.AddRefColumn(j, pair.Key);
                foreignOnPreviousTable.AddFKColumn(j, pair.Value);

                j++;
            }
        }

        /// <summary>
        /// Runs ProcessKey over the table's primary keys, uniques and unique indexes, in that
        /// order. When generateUniques is set, the unique copy each key produces is taken from the
        /// context after that key and collected.
        /// </summary>
        private void ReplaceSubObjectsColumns(SqlTable localTable, List<string> customNaturalColumns, string localSurrogateColumnName, bool generateUniques)
        {
            // This call also sorts customNaturalColumns in place (see GetObjectColumns).
            var objectColumns = GetObjectColumns(localTable, customNaturalColumns);

            var uniqueKeys = new List<SqlUnique>();
            // A null context turns off unique-copy creation in ProcessKey.
            var generatedUniqueContext = generateUniques ? new GeneratedUniqueContext(MetadataHelper) : null;

            #region Primary keys

            foreach (SqlIndexedConstraint sqlKey in localTable.PrimaryKeys)
            {
                ProcessKey(localTable, sqlKey, objectColumns, localSurrogateColumnName, generatedUniqueContext);

                if (generatedUniqueContext != null && generatedUniqueContext.Unique != null)
                {
                    uniqueKeys.Add(generatedUniqueContext.Unique);
                    generatedUniqueContext.Unique = null;
                }
            }

            #endregion
            #region Uniques

            foreach (SqlIndexedConstraint sqlKey in localTable.Uniques)
            {
                ProcessKey(localTable, sqlKey, objectColumns, localSurrogateColumnName, generatedUniqueContext);

                if (generatedUniqueContext != null && generatedUniqueContext.Unique != null)
                {
                    uniqueKeys.Add(generatedUniqueContext.Unique);
                    generatedUniqueContext.Unique = null;
                }
            }

            #endregion
            #region Unique indexes

            foreach (SqlIndexedConstraint index in localTable.Indexes)
            {
                if (index.IsUnique)
                {
                    ProcessKey(localTable, index, objectColumns, localSurrogateColumnName, generatedUniqueContext);

                    if (generatedUniqueContext != null && generatedUniqueContext.Unique != null)
                    {
                        uniqueKeys.Add(generatedUniqueContext.Unique);
                        generatedUniqueContext.Unique = null;
                    }
                }
            }

            #endregion

            // The generated uniques are added only after all loops, so localTable.Uniques is not
            // changed while it is being enumerated above.
            foreach (var unique in uniqueKeys)
            {
                localTable.AddUnique(unique);
            }
        }


        #endregion
    }
    #endregion
}
