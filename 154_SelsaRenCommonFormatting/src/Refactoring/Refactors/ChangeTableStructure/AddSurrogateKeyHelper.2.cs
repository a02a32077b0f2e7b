/*
 * Replaces a table's natural key with a new integer surrogate column and carries that change
 * through every table whose foreign keys point at the natural columns. CreateHelper resolves the
 * main table and its natural columns, and it is the only way to build an instance.
 * AddSurrogateIdColumn adds the new column, either as an identity column or as a column with a
 * default and generated load scripts. RefactorTable rewrites the main table's keys and then walks
 * the referencing tables recursively. For each one it adds a matching surrogate column, rewires
 * foreign key column pairs, and records SELECT, UPDATE and DROP scripts in updateDataScriptStorage
 * and dependency order in OrderHelper. m_processedTables is shared across the whole walk, so a
 * table reached by a second path is rewired to its existing surrogate column instead of getting
 * another one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class AddSurrogateKeyHelper : ChangeTableStructureHelper
    {
        /// <summary>
        /// column IDENTITY seed
        /// </summary>
        public const int IDENTITY_COLUMN_SEED = 1;

        /// <summary>
        /// column IDENTITY increment
        /// </summary>
        public const int IDENTITY_COLUMN_INCREMENT = 1;

        /// <summary>
        /// Surrogate column NEW DEFAULT VALUE
        /// </summary>
        private const string NEW_COLUMN_DEFAULT_VALUE = "0";

        /// <summary>
        /// Natural key column names in the caller's order, unescaped; compared through
        /// MetadataHelper. GetObjectColumns sorts this list in place, so after
        /// ProcessMainTableSubObjectsColumns runs its order follows the MetadataHelper comparer.
        /// </summary>
        private readonly List<string> m_naturalColumns;
        private readonly List<string> m_escapeNaturalColumns;

        private readonly string m_surrogateColumnName;
        /// <summary>
        /// Escaped form of the main surrogate column name, used wherever the name is written into
        /// generated SQL text.
        /// </summary>
        private readonly string m_escapeSurrogateColumnName;

        /// <summary>
        /// Referencing tables that have already been given a surrogate column during the recursive
        /// walk. The key comparer is MetadataHelper, so two names match under its rules rather than
        /// by plain string equality.
        /// </summary>
        private readonly Dictionary<ObjectName, SqlTable> m_processedTables;

        /// <summary>
        /// The main table's SqlColumn objects whose names appear in m_naturalColumns, kept in table
        /// column order; HasNaturalKey checks these against the primary key and unique constraints.
        /// </summary>
        private List<SqlColumn> m_naturalSqlColumns;

        private SqlTable m_mainTable;

        public SqlTable MainTable => m_mainTable;

        /// <summary>
        /// Reports only the main table as the processed object.
        /// </summary>
        internal override ISqlObject[] ProcessedObjects=> new ISqlObject[1] {m_mainTable};

        /// <summary>
        /// Private so that instances come only from CreateHelper, which fills m_mainTable and the
        /// natural column lists after construction.
        /// </summary>
        private AddSurrogateKeyHelper(string keyColumnName, MetadataHelper metadataHelper,
            IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError,
            RefactorOutputOptions outputOption)
            : base(metadataHelper, progressInfo, logger, processError, outputOption)
        {
            m_surrogateColumnName = keyColumnName;
            m_escapeSurrogateColumnName = StringHelper.EscapeStringIfNeed(m_surrogateColumnName);
            m_naturalColumns = new List<string>();
            m_escapeNaturalColumns = new List<string>();
            // MetadataHelper serves as the key comparer here, the same one used for every other
            // name lookup in this class.
            m_processedTables = new Dictionary<ObjectName, SqlTable>(metadataHelper);
        }

        internal static AddSurrogateKeyHelper CreateHelper(SqlTable table, IEnumerable<SqlColumn> naturalColumns,
            string keyColumnName, MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger,
            ProcessRefactoringError processError, RefactorOutputOptions outputOption)
        {
            AddSurrogateKeyHelper helper = new AddSurrogateKeyHelper(keyColumnName, metadataHelper,
               progressInfo, logger, processError, outputOption);

            // GetSynchronizeSqlObject supplies the table instance to be edited. If it yields
            // nothing, or something that is not a SqlTable, the error is reported and null is
            // returned, so callers must check the result.
            helper.m_mainTable = helper.GetSynchronizeSqlObject(table) as SqlTable;
            if (helper.m_mainTable == null)
            {
                helper.InternalProcessError(string.Format(CultureInfo.InvariantCulture,
                    Resource.ADDSURROGATENOTFOUNDSOURCETABLE, table.Key));
                return null;
            }

            foreach (SqlColumn column in naturalColumns)
            {
                helper.m_naturalColumns.Add(column.Name);
                helper.m_escapeNaturalColumns.Add(StringHelper.EscapeStringIfNeed(column.Name));
            }

            // The loop runs over the main table's columns rather than the caller's list, so the
            // result follows table column order. A natural name that the table does not contain is
            // simply skipped.
            helper.m_naturalSqlColumns = new List<SqlColumn>(helper.m_naturalColumns.Count);
            foreach (SqlColumn column in helper.m_mainTable.Columns)
            {
                if (helper.m_naturalColumns.Contains(column.Name))
                {
                    helper.m_naturalSqlColumns.Add(column);
                }
            }

            return helper;
        }

        internal void AddSurrogateIdColumn(bool areColumnsReferenced)
        {
            // Identity is chosen only when the table has no identity column yet, and the natural
            // columns either form a primary or unique key or are not referenced. For example, a
            // table that already has an identity gets a plain column, while an unreferenced
            // natural key gets an identity column.
            SqlColumn surrogateColumn = CreateSurrogateColumn(m_surrogateColumnName, m_mainTable, false);

            //tables have only natural key,
            // and when there are no references on natural columns
            // set identifying flags on surrogate column
            if ((!HasNaturalKey() && areColumnsReferenced) || m_mainTable.HasIdentity)
            {
                surrogateColumn.IsIdentity = false;
            }
            else
            {
                surrogateColumn.IsIdentity = true;
                // Seed and increment (both 1) are stored on the table as well as on the column.
                m_mainTable.IdentSeed = IDENTITY_COLUMN_SEED;
                m_mainTable.IdentIncr = IDENTITY_COLUMN_INCREMENT;
                surrogateColumn.IdentSeed = m_mainTable.IdentSeed;
                surrogateColumn.IdentIncr = m_mainTable.IdentIncr;
            }

            m_mainTable.AddColumn(surrogateColumn);

            // A non-identity surrogate column must still be filled. The default of "0" lets the
            // NOT NULL column be added to a table that already holds rows, and the scripts from
            // IdentityValuesLoadingHelper then write the real values, matched on the natural
            // columns.
            if (!surrogateColumn.IsIdentity)
            {
                AddDefaultConstraint(surrogateColumn, NEW_COLUMN_DEFAULT_VALUE);

                updateDataScriptStorage.Add(m_mainTable,
                    IdentityValuesLoadingHelper.GenerateScripts(m_mainTable, m_naturalColumns,
                        m_escapeSurrogateColumnName), null);
            }
        }

        /// <summary>
        /// Attaches a default constraint named with the "DF" prefix and the table name. It returns
        /// without changing anything when the column's parent is not a SqlTable or when no free
        /// constraint id remains.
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

            // A result of -1 means every positive id is already taken.
            int temporaryId = GenerateUniqueDefaultId(table.DefaultsById);
            if (temporaryId == -1) return;
            defaultConstraint.Id = temporaryId;

            UniqueSqlObjectNameGenerator generatorNewName =
                new UniqueSqlObjectNameGenerator(MetadataHelper);
            defaultConstraint.Name = generatorNewName.GetName("DF",
                table.Name);

            defaultConstraint.ColumnName = column.Name;

            column.DefaultConstraint = defaultConstraint;
            defaultConstraint.Body = defaultExpression;
            table.AddDefault(defaultConstraint);
        }

        /// <summary>
        /// Returns the smallest positive id not yet in the collection. For example, existing ids 1,
        /// 2 and 4 give 3. It returns -1 if Int32.MaxValue is reached while that id is still
        /// occupied.
        /// </summary>
        private static int GenerateUniqueDefaultId(SubObjectsByIdCollection defaultConstraints)
        {
            int id = 1;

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

        /// <summary>
        /// Builds a detached int column; the caller adds it to the table. ColumnId is one more than
        /// the highest existing id, so ids 1, 2 and 5 give 6, and a table with no columns gives 0.
        /// </summary>
        private SqlColumn CreateSurrogateColumn(string columnName, ITabledObject parentTable, bool isNullable)
        {
            // The column is created through the main table even when it belongs to a referencing
            // table; Parent and Formater are reassigned right after from parentTable.
            SqlColumn surrogateColumn = RefactorTextObjectHelper.CreateColumn(m_mainTable);
            surrogateColumn.Parent = parentTable;
            surrogateColumn.Formater = parentTable.Formater;

            int columnId = 0;
            foreach (SqlColumn column in parentTable.Columns)
            {
                if (column.ColumnId >= columnId)
                {
                    columnId = column.ColumnId + 1;
                }
            }

            surrogateColumn.ColumnId = columnId;
            surrogateColumn.Name = columnName;

            // The type ids come from the metadata entry for "int" when one exists. Otherwise the
            // fixed value 56 is used for both ids.
            ObjectItem objectType = MetadataHelper.FindObject(new ObjectName("int"), SqlTypes.DataType);
            ISqlObject obj = null;
            if (objectType != null)
            {
                surrogateColumn.UserTypeId = (short)objectType.Obj.Id;
                surrogateColumn.NativeTypeId = (byte)objectType.Obj.Id;
                obj = objectType.Obj;
            }
            else
            {
                surrogateColumn.UserTypeId = 56;
                surrogateColumn.NativeTypeId = 56;
            }

            surrogateColumn.UnqualifiedUserTypeName = surrogateColumn.Formater.SquareQuoted("int");
            // When the metadata object was found, its qualified name becomes the user type name.
            // Otherwise the square-quoted short name is used.
            if (obj != null && !string.Equals(surrogateColumn.UnqualifiedUserTypeName, "[sysname]", StringComparison.OrdinalIgnoreCase))
            {
                surrogateColumn.UserTypeName = obj.QualifiedName;
            }
            else
            {
                surrogateColumn.UserTypeName = surrogateColumn.UnqualifiedUserTypeName;
            }

            surrogateColumn.NativeTypeName = "int";
            // These are the fixed attributes of the int type: precision 10, scale 0 and a 4-byte
            // length.
            surrogateColumn.Precision = 10;
            surrogateColumn.Scale = 0;
            surrogateColumn.IsNullable = isNullable;
            // Every identity-related flag starts cleared; AddSurrogateIdColumn switches identity
            // on afterwards for the main table when it applies.
            surrogateColumn.IsIdentity = false;
            surrogateColumn.IsIdentityNotForReplication = false;
            surrogateColumn.IsRowGuidCol = false;
            surrogateColumn.Length = 4;

            return surrogateColumn;
        }

        /// <summary>
        /// Entry point for rewriting keys and references. It first rewrites the main table's own
        /// keys, then registers the main table as a parent in OrderHelper. Each reference whose
        /// referenced columns cover all the natural columns is then followed recursively.
        /// </summary>
        internal  void RefactorTable()
        {
            // Maps a column name in the table currently being visited to the main table's natural
            // column it carries. At the main table each name maps to itself; deeper levels
            // translate the keys.
            Dictionary<string, string> linkedNaturalColumns = new Dictionary<string, string>(m_naturalColumns.Count,
                MetadataHelper);
                foreach (string columnName in m_naturalColumns)
            {
                linkedNaturalColumns.Add(columnName, columnName);
            }

            ProcessMainTableSubObjectsColumns();

            ObjectName name = ObjectName.GetObjectName(m_mainTable);
            OrderHelper.AddParent(name, m_mainTable, true, null);
            foreach (SqlReference reference in FindForeignReferences(m_mainTable, m_naturalColumns))
            {
                // Each branch gets its own copy of the map, so a translation made while descending
                // one reference cannot leak into a sibling branch.
                RefactorTableRecursive(reference, m_naturalColumns, m_surrogateColumnName,
                    new Dictionary<string, string>(linkedNaturalColumns));
            }
        }

        internal  void ProcessMainTableSubObjectsColumns()
        {
            ReplaceSubObjectsColumns(m_mainTable, m_naturalColumns, m_surrogateColumnName, true);
        }

        /// <summary>
        /// reference.FKTable is the referencing (child) table and reference.RefTable is the table
        /// it points at. The dependency registered between them makes the child's scripts come
        /// after the parent's.
        /// </summary>
        private void RefactorTableRecursive(SqlReference reference, IEnumerable<string> referenceNaturalColumns,
            string previousSurrogateName, Dictionary<string, string> linkedNaturalColumns)
        {
            SqlTable table = (SqlTable)reference.FKTable;
            ObjectName previousName = ObjectName.GetObjectName(reference.RefTable);
            ObjectName name = ObjectName.GetObjectName(table);
            OrderHelper.AddParent(name, table, true, null);
            OrderHelper.AddDependency(previousName, name);

            Dictionary<string, string> refFkColumnList= new Dictionary<string, string>(MetadataHelper);
            // The table was already reached by another path, so it already has a surrogate column.
            // This reference is rewired to that existing column, and its natural foreign key
            // columns become drop candidates. Returning here also prevents the table's subtree
            // from being walked a second time.
            if (m_processedTables.ContainsKey(name))
            {
                SqlForeignKey previousForeign = RefactorHelper.FindForeignByReference(reference, MetadataHelper);
                string currentSurrogateName = updateDataScriptStorage.GetSurrogateColumnName(table);


                ReplaceNaturalReferenceColumns(reference, previousForeign, referenceNaturalColumns, previousSurrogateName, currentSurrogateName, out List<string> naturalColumns, refFkColumnList);

                // Collects every column still used by any foreign key of the table after the
                // rewiring above. A natural column in this set is not dropped.
                Dictionary<string, string> nonChangedColumns = new Dictionary<string, string>(MetadataHelper);
                foreach (SqlForeignKey foreignKey in table.ForeignKeys)
                {
                    foreach (IColumn column in foreignKey.FKColumns)
                    {
                        if (!nonChangedColumns.ContainsKey(column.Name))
                        {
                            nonChangedColumns.Add(column.Name, column.Name);
                        }
                    }
                }
            

                UpdateDataScript item = updateDataScriptStorage.Find(table);
                if (item != null)
                {
                    foreach (string column in naturalColumns)
                    {
                        if (!nonChangedColumns.ContainsKey(column) && !item.IsSavedColumn(column, MetadataHelper) &&
                            !item.IsDroppedColumn(column, MetadataHelper))
                        {
                            AddDropColumnScript(column, table, item);
                        }
                    }
                }
                return;
            }

            // GenerateNewColumnName picks the child's surrogate column name based on the main
            // surrogate name.
            string newColumnName = GenerateNewColumnName(table, m_surrogateColumnName);
            SqlForeignKey previousReferenceKey = RefactorHelper.FindForeignByReference(reference, MetadataHelper);
            ReplaceNaturalReferenceColumns(reference, previousReferenceKey, referenceNaturalColumns,
                previousSurrogateName, newColumnName, out List<string> outCustomNaturalColumns, refFkColumnList);
            // If any natural foreign key column in the child is nullable, the surrogate column is
            // nullable and gets no default. Otherwise it is NOT NULL with a default of 0 so it can
            // be added to a table that already has rows.
            bool areNullableColumns = AreNullableNaturalColumns(table, outCustomNaturalColumns);
            SqlColumn surrogateColumn = CreateSurrogateColumn(newColumnName, table, areNullableColumns);
            if (!areNullableColumns)
            {
                AddDefaultConstraint(surrogateColumn, NEW_COLUMN_DEFAULT_VALUE);
            }

            table.AddColumn(surrogateColumn);
            updateDataScriptStorage.AddSurrogateColumnName(table, newColumnName);

            // Re-keys the map from the parent's column names to the child's, using the ref-to-FK
            // pairs collected above; the values still name the main table's columns. For example,
            // {Code: Code} with the pair Code→ParentCode becomes {ParentCode: Code}. Entries with
            // no pair are dropped.
            Dictionary<string, string> correctLinkedNaturalColumns = new Dictionary<string, string>(MetadataHelper);
            foreach (KeyValuePair<string, string> linkedPair in linkedNaturalColumns)
            {
                if (refFkColumnList.TryGetValue(linkedPair.Key,out string column))
                {
                    correctLinkedNaturalColumns.Add(column, linkedPair.Value);
                }
            }
            // The SELECT script and the UPDATE join below both depend on this translated map.
            GenerateSelectScript(correctLinkedNaturalColumns, newColumnName, table);
            ReplaceSubObjectsColumns(table, outCustomNaturalColumns, newColumnName, false);
            // Columns that must survive: those reported from text definitions, plus the child's
            // columns used by references that are not being followed.
            List<string> savedColumns = FindNotDropColumnsInTextDefinitions(table, true);
            List<SqlReference> recursiveReferences =
                FindForeignReferences(table, outCustomNaturalColumns, out List<string> commonSavedColumns);
            savedColumns.AddRange(commonSavedColumns);

            // Natural columns of the child that also take part in one of the child's own foreign
            // keys are recorded separately as foreign-saved columns.
            Dictionary<string, string> foreignDictionary = new Dictionary<string, string>(MetadataHelper);
            foreach (SqlForeignKey foreignKey in table.ForeignKeys)
            {
                foreach (IColumn column in foreignKey.FKColumns)
                {
                    if (!foreignDictionary.ContainsKey(column.Name) && IsNaturalColumn(column.Name, outCustomNaturalColumns))
                    {
                        foreignDictionary.Add(column.Name, column.Name);
                    }
                }
            }

            updateDataScriptStorage.AddForeignSavedColumns(table,foreignDictionary.Keys);

            updateDataScriptStorage.AddSavedColumns(table, savedColumns);

            // The alias name is derived from the hash of the qualified name. When the table is the
            // main table itself, the join compares the aliased copy with the updated table, which
            // FROM names without an alias.
            string tableAliasName = StringHelper.EscapeStringIfNeed(string.Format(CultureInfo.InvariantCulture, "tmp_alias_{0}", Math.Abs(table.QualifiedName.GetHashCode())));

            //add script: UPDATE [Table] SET [Id] = [t].[Id] FROM [UpTable] AS [t] INNER JOIN [Table] ON [t].[pk 1] = [Table].[fk 1]
            string updateScript = string.Format(CultureInfo.InvariantCulture,
                    "UPDATE {0}\r\nSET {2} = {4}.{5}\r\nFROM {1} AS {4}\r\nINNER JOIN {0} ON {3};",
                    table.QualifiedName,
                    m_mainTable.QualifiedName,
                    StringHelper.EscapeStringIfNeed(newColumnName),
                    GenerateFilterExpression(tableAliasName, table.QualifiedName, correctLinkedNaturalColumns),
                    tableAliasName,
                    m_escapeSurrogateColumnName);
            // Human-readable summary stored next to the UPDATE script.
            string summaryScrirt = string.Format(CultureInfo.InvariantCulture,
                    Resource.SUMMARY_SET_DATA_FOR_COLUMN,
                    m_escapeSurrogateColumnName,
                    table.QualifiedName);
            updateDataScriptStorage.AddScript(table, updateScript,
                summaryScrirt);

            //Drop old natural columns
            UpdateDataScript otherItem = updateDataScriptStorage.Find(table);
            // Each natural column of the child is dropped unless the storage entry marks it as
            // saved for any reason.
            foreach (SqlColumn column in table.Columns)
            {
                if (IsNaturalColumn(column.Name, outCustomNaturalColumns))
                {
                    if (otherItem == null || !otherItem.IsAnySavedColumn(column.Name, MetadataHelper))
                    {
                        AddDropColumnScript(column.Name, table, otherItem);
                    }
                }
            }

            // The table is registered before its subtree is processed, so a later visit reuses its
            // surrogate column.
            m_processedTables.Add(name, table);

            // Grandchild tables that reference the child's natural columns continue the walk. This
            // table's surrogate name becomes their previous name, and the translated map is passed
            // down.
            foreach (SqlReference scheme in recursiveReferences)
            {
                RefactorTableRecursive(scheme, outCustomNaturalColumns, newColumnName, correctLinkedNaturalColumns);
            }
        }

        /// <summary>
        /// Returns true as soon as one natural column (matched through MetadataHelper) is nullable;
        /// returns false for an empty list.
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
        /// Overload for callers that do not need the list of columns that must be kept.
        /// </summary>
        private List<SqlReference> FindForeignReferences(SqlTable table, List<string> customNaturalColumns)
        {
            return FindForeignReferences(table, customNaturalColumns, out var notDropColumns);
        }

        /// <summary>
        /// find references on sql referred table
        /// </summary>
        /// <returns>finded references</returns>
        private List<SqlReference> FindForeignReferences(SqlTable table, List<string> customNaturalColumns,
            out List<string> notDropColumns)
        {
            List<SqlReference> findedReference = new List<SqlReference>();
            // Resolves the natural column names to the table's SqlColumn objects; this sorts
            // customNaturalColumns in place.
            List<SqlColumn> objectColumns = GetObjectColumns(table, customNaturalColumns);
            notDropColumns = new List<string>();

            Dictionary<string, string> uniqueAll = new Dictionary<string, string>(MetadataHelper);
            foreach (SqlReference refer in table.References)
            {
                // A reference is followed only when its referenced columns include every natural
                // column. An empty natural list therefore matches every reference.
                if (IncludeColumns(refer.RefColumns, objectColumns))
                {
                    findedReference.Add(refer);
                }
                else
                {
                    // Columns of references that are not followed are still pointed at by other
                    // tables, so each is collected once as a column that must not be dropped.
                    foreach (IColumn column in refer.RefColumns)
                    {
                        if (!uniqueAll.ContainsKey(column.Name))
                        {
                            uniqueAll.Add(column.Name, column.Name);
                        }
                    }
                }
            }

            notDropColumns.AddRange(uniqueAll.Keys);

            return findedReference;
        }

        /// <summary>
        /// Rebuilds both the reference and its matching foreign key so the natural column pairs
        /// collapse into a single surrogate-to-surrogate pair, while non-natural pairs are kept.
        /// For example, with RefColumns (Code, Region), FKColumns (PCode, PRegion) and natural
        /// {Code}, the new pairs are Region→PRegion and previousSurrogate→customSurrogate, and
        /// customNaturalColumns is [PCode].
        /// </summary>
        private void ReplaceNaturalReferenceColumns(SqlReference previousReference, SqlForeignKey foreignOnPreviousTable,
            IEnumerable<string> referenceNaturalColumns, string previousSurrogateColumnName,
            string customSurrogateColumnName, out List<string> customNaturalColumns, IDictionary<string, string> refFkColumnList)
        {
                customNaturalColumns = new List<string>();
            // A working copy of the map supplied by the caller. Dictionary.Add throws on a
            // duplicate key, so the surrogate name must not equal a non-natural referenced column
            // name.
            Dictionary<string, string> refFkColumnNameList =
                new Dictionary<string, string>(refFkColumnList);
            for (int i = 0; i < previousReference.RefColumns.Count; i++)
            {
                // The i-th RefColumn is paired with the i-th FKColumn; both lists are read by the
                // same index.
                SqlReferenceColumn refCol = (SqlReferenceColumn)previousReference.RefColumns[i];
                if (!IsNaturalColumn(refCol.Name, referenceNaturalColumns))
                {
                    refFkColumnNameList.Add(refCol.Name, previousReference.FKColumns[i].Name);
                    continue;
                }

                customNaturalColumns.Add(previousReference.FKColumns[i].Name);
                // Natural pairs are written into the caller's map, which RefactorTableRecursive
                // uses to translate its linked-column map.
                refFkColumnList.Add(refCol.Name, previousReference.FKColumns[i].Name);
            }

            refFkColumnNameList.Add(previousSurrogateColumnName, customSurrogateColumnName);
            previousReference.RefColumns.Clear();
            previousReference.FKColumns.Clear();
            foreignOnPreviousTable.RefColumns.Clear();
            foreignOnPreviousTable.FKColumns.Clear();
            // Pair ids are renumbered from 1 in the copy's enumeration order.
            int id = 1;
            foreach (var refKey in refFkColumnNameList)
            {
                previousReference.AddRefColumn(id, refKey.Key);
                previousReference.AddFKColumn(id, refKey.Value);

                foreignOnPreviousTable.AddRefColumn(id, refKey.Key);
                foreignOnPreviousTable.AddFKColumn(id, refKey.Value);

                id++;
            }
        }

        /// <summary>
        /// For the primary keys, unique constraints and unique indexes that contain all natural
        /// columns, the natural columns are replaced with the surrogate column. With
        /// generateUniques set, each rewritten key also yields a unique-constraint copy of its
        /// original columns, so the natural values stay unique.
        /// </summary>
        private void ReplaceSubObjectsColumns(SqlTable localTable, List<string> customNaturalColumns,
            string localSurrogateColumnName, bool generateUniques)
        {
            List<SqlColumn> objectColumns = GetObjectColumns(localTable, customNaturalColumns);
            List<SqlUnique> uniqueList = new List<SqlUnique>();
            // The context carries the generated unique constraint from ProcessKey back to these
            // loops and checks that generated names are unique.
            GeneratedUniqueContext context = generateUniques ? new GeneratedUniqueContext(MetadataHelper) : null;

            foreach (SqlIndexedConstraint tempPKey in localTable.PrimaryKeys)
            {
                ProcessKey(localTable, tempPKey, objectColumns, localSurrogateColumnName, context);
                if (context != null && context.Unique != null)
                {
                    uniqueList.Add(context.Unique);
                    context.Unique = null;
                }
            }

            foreach (SqlIndexedConstraint tempUnique in localTable.Uniques)
            {
                ProcessKey(localTable, tempUnique, objectColumns, localSurrogateColumnName, context);
                if (context != null && context.Unique != null)
                {
                    uniqueList.Add(context.Unique);
                    context.Unique = null;
                }
            }

            foreach (SqlIndexedConstraint tempIndex in localTable.Indexes)
            {
                if (!tempIndex.IsUnique)
                {
                    continue;
                }

                ProcessKey(localTable, tempIndex, objectColumns, localSurrogateColumnName, context);
                if (context != null && context.Unique != null)
                {
                    uniqueList.Add(context.Unique);
                    context.Unique = null;
                }
            }

            // The new constraints are added only after all loops, since adding them while
            // enumerating localTable.Uniques would change the collection being iterated.
            foreach (SqlUnique unique in uniqueList)
            {
                localTable.AddUnique(unique);
            }
        }

        /// <summary>
        /// A key changes only when it contains every natural column: those columns are removed and
        /// the surrogate column is appended. A key that covers the natural columns only in part
        /// keeps them, and those columns are marked saved. When none of the natural columns exist
        /// in the table, both counts are 0 and nothing changes.
        /// </summary>
        private void ProcessKey(SqlTable localTable, SqlIndexedConstraint sqlKey, ICollection<SqlColumn> tableColumns, string localSurrogateColumnName,
            GeneratedUniqueContext generatedUniqueContext)
        {
            List<SqlColumn> allColumnsFinded = GetCrossedColumns(sqlKey.Columns, tableColumns);
            if (allColumnsFinded.Count == tableColumns.Count)
            {
                if (allColumnsFinded.Count > 0)
                {
                    List<SqlIndexColumn> removeColumns = new List<SqlIndexColumn>();
                    foreach (SqlColumn findedColumn in tableColumns)
                    {
                        foreach (SqlIndexColumn indexColumn in sqlKey.Columns)
                        {
                            if (findedColumn.Name == indexColumn.Name)
                            {
                                removeColumns.Add(indexColumn);
                            }
                        }
                    }

                    // The copy is taken before the removal below, so it keeps the key's original
                    // column list.
                    if (sqlKey.Columns.Count > 0 && generatedUniqueContext != null)
                    {
                        generatedUniqueContext.Unique = CreateUniqueCopy(sqlKey, localTable, generatedUniqueContext);
                    }

                    foreach (SqlIndexColumn indexColumn in removeColumns)
                    {
                        sqlKey.RemoveColumn(indexColumn);
                    }

                    // The new index column takes its id, name and formatter from the table column
                    // whose name equals the surrogate name.
                    SqlIndexColumn newColumn = RefactorTextObjectHelper.CreateIndexColumn(m_mainTable);
                    foreach (SqlColumn column in localTable.Columns)
                    {
                        if (column.Name == localSurrogateColumnName)
                        {
                            newColumn.ColumnId = column.ColumnId;
                            newColumn.Name = column.Name;
                            newColumn.Formater = column.Formater;
                        }
                    }

                    // The new KeyNo is one more than the highest remaining one. For example, key
                    // (Code 1, Region 2) with Code removed leaves Region at 2, so the surrogate
                    // column gets 3.
                    int keyNumber = 0;
                    foreach (SqlIndexColumn column in sqlKey.Columns)
                    {
                        if (column.KeyNo >= keyNumber)
                        {
                            keyNumber = column.KeyNo + 1;
                        }
                    }

                    newColumn.KeyNo = keyNumber;
                    sqlKey.AddColumn(newColumn);
                }
            }
            else
            {
                // The natural columns this key does use must survive, so they are registered as
                // saved columns.
                updateDataScriptStorage.AddSavedColumns(localTable, GetColumnNames(allColumnsFinded));
            }
        }

        /// <summary>
        /// Builds a non-clustered unique constraint with the original key's columns, named with the
        /// "UQ" prefix and the key's name. It returns null when no free id is left.
        /// </summary>
        private SqlUnique CreateUniqueCopy(SqlIndexedConstraint sqlKey, SqlTable localTable,
            GeneratedUniqueContext generatedUniqueContext)
        {
            SqlUnique duplicateUnique = CreateUniqueConstraint(m_mainTable);

            int lastId = GetUniqueId(localTable, generatedUniqueContext.LastUniqueId);
            if (lastId == -1)
            {
                return null;
            }

            duplicateUnique.Id = lastId;
            UniqueSqlObjectNameGenerator generatorNewName =
                new UniqueSqlObjectNameGenerator(MetadataHelper);
            generatorNewName.CheckIfNameIsUnique += generatedUniqueContext.IsNameUnique;

            duplicateUnique.Name = generatorNewName.GetName("UQ", sqlKey.Name);
            duplicateUnique.IsClustered = false;
            duplicateUnique.Formater = localTable.Formater;
            duplicateUnique.Parent = localTable;

            foreach (SqlIndexColumn column in sqlKey.Columns)
            {
                duplicateUnique.AddColumn(column);
            }

            return duplicateUnique;
        }

        /// <summary>
        /// Returns the first id above lastUqId that no unique constraint or index uses. For
        /// example, lastUqId 0 with ids 1 and 2 taken gives 3. It returns -1 at Int32.MaxValue.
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
        /// Picks the unique-constraint class matching the table's class, testing Sql2008Table
        /// before Sql2005Table and falling back to SqlUnique.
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
        /// True when the primary key or any unique constraint contains all natural columns. Unique
        /// indexes are not considered here.
        /// </summary>
        private bool HasNaturalKey()
        {
            return ArePrimaryKeyColumns(m_naturalSqlColumns) || AreUniqueColumns(m_naturalSqlColumns);
        }

        private bool ArePrimaryKeyColumns(ICollection<SqlColumn> columns)
        {
            return m_mainTable.PrimaryKey != null && ContainColumns(m_mainTable.PrimaryKey.Columns, columns);
        }

        private bool AreUniqueColumns(ICollection<SqlColumn> columns)
        {
            if (m_mainTable.Uniques == null)
            {
                return false;
            }

            foreach (SqlUnique key in m_mainTable.Uniques)
            {
                if (ContainColumns(key.Columns, columns))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when every checking column appears by name in columns, so an empty checking list
        /// gives true.
        /// </summary>
        private bool ContainColumns(ICollection columns, ICollection<SqlColumn> checkingColumns)
        {
            List<SqlColumn> crossedColumns = GetCrossedColumns(columns, checkingColumns);
            return crossedColumns != null && crossedColumns.Count == checkingColumns.Count;
        }

            /// <summary>
            /// Copy data from [table] into [surrogate table]
            /// </summary>
            private void GenerateSelectScript(IDictionary<string, string> linkedNaturalColumns, string localSurrogateName,
            SqlTable localTable)
        {
            // Builds a SELECT over every child column except the surrogate column. Linked natural
            // columns are read from main_source (the main table) under the child's column name;
            // all other columns come from source (the child). The join is on the child surrogate
            // equal to the main surrogate. With map {ParentCode: Code} this yields
            // "main_source.Code AS ParentCode" alongside "source.Note".
            StringBuilder selectScript = new StringBuilder();

            foreach (IColumn currentColumn in localTable.Columns)
            {
                if (MetadataHelper.EqualsString(currentColumn.Name, localSurrogateName))
                {
                    continue;
                }

                string columnName;
                if (linkedNaturalColumns.TryGetValue(currentColumn.Name, out columnName))
                {
                    columnName = string.Format(CultureInfo.InvariantCulture,
                        "{0}.{1} AS {2}",
                        "main_source", StringHelper.EscapeStringIfNeed(columnName),
                        StringHelper.EscapeStringIfNeed(currentColumn.Name));
                }
                else
                {
                    columnName = string.Format(CultureInfo.InvariantCulture,
                        "{0}.{1}",
                        "source", StringHelper.EscapeStringIfNeed(currentColumn.Name));
                }

                if (selectScript.Length > 0)
                {
                    selectScript.Append(", ");
                }

                selectScript.Append(columnName);
            }

            string escapeLocalName = StringHelper.EscapeStringIfNeed(localTable.Name);
            string scriptText = string.Format(CultureInfo.InvariantCulture,
                "SELECT * FROM ( SELECT {0} FROM {1} AS {2} INNER JOIN {4} AS {5} ON {2}.{3} = {5}.{6} ) AS {7} ",
                selectScript, localTable.QualifiedName, "source",
                StringHelper.EscapeStringIfNeed(localSurrogateName), m_mainTable.QualifiedName, "main_source",
                m_escapeSurrogateColumnName, escapeLocalName);
            // The text is parsed so that its column list can be stored as a token tree; on parse
            // errors each message is reported and nothing is stored.
            Parser.Run(scriptText, DataSource.SqlDatabase);

            if (Parser.Errors.Count > 0)
            {
                foreach (ParserError error in Parser.Errors)
                {
                    InternalProcessError(error.Message);
                }

                return;
            }

            //Parsing with error incorrect on table attributes. Now like workaround we search columns.
            Token columnsListToken = Parser.RootToken.FindToken(TokenId.SelectStatement)
                .AsNonterminal.FindTokenNonRecursive(TokenId.ColumnsList);
            if (columnsListToken != null)
            {
                updateDataScriptStorage.Add(localTable, null, columnsListToken.AsNonterminal);
            }
        }
        /// <summary>
        /// Registers up to two scripts under the column name: dropping the column's default
        /// constraint first, because SQL Server refuses to drop a column that still has a default,
        /// and then dropping the column itself.
        /// </summary>
        private void AddDropColumnScript(string column, SqlTable localTable, UpdateDataScript item)
        {
            SqlColumn removedColumn = null;
            foreach (SqlColumn findedColumn in localTable.Columns)
            {
                if (findedColumn.Name == column)
                {
                    removedColumn = findedColumn;
                    break;
                }
            }

            List<KeyValuePair<string, string>> scriptsForDelete = new List<KeyValuePair<string, string>>();
            if (removedColumn?.DefaultConstraint != null)
            {
                //add script: ALTER TABLE table DROP CONSTRAINT constraint
                string dropConstraintScript = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP CONSTRAINT {1}",
                    localTable.QualifiedName, StringHelper.EscapeStringIfNeed(removedColumn.DefaultConstraint.Name));
                string dropConstraintSummaryScrirt = string.Format(CultureInfo.InvariantCulture,
                    Resource.SUMMARY_DROP_COLUMN_CONSTRAINT,
                    removedColumn.DefaultConstraint.Name,
                    localTable.Name);
                scriptsForDelete.Add(new KeyValuePair<string, string>(dropConstraintScript, dropConstraintSummaryScrirt));
            }

            //add script: ALTER TABLE table DROP COLUMN column
            string dropColumnScript = string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} DROP COLUMN {1};",
                localTable.QualifiedName, StringHelper.EscapeStringIfNeed(column));
            string dropColumnSummaryScrirt = string.Format(CultureInfo.InvariantCulture, Resource.SUMMARY_DROP_COLUMN,
                column, localTable.Name);
            scriptsForDelete.Add(new KeyValuePair<string, string>(dropColumnScript, dropColumnSummaryScrirt));
            item.AddScript(column, scriptsForDelete, MetadataHelper);
        }

        /// <summary>
        /// Linear scan comparing names through MetadataHelper.EqualsString.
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
        /// Same test as ContainColumns: every including column must be found, so an empty list
        /// gives true.
        /// </summary>
        private bool IncludeColumns(ICollection columns, ICollection<SqlColumn> includingColumns)
        {
            List<SqlColumn> crossedColumns = GetCrossedColumns(columns, includingColumns);
            return crossedColumns != null && crossedColumns.Count == includingColumns.Count;
        }

        private List<SqlColumn> GetCrossedColumns(ICollection columns, IEnumerable<SqlColumn> checkingColumns)
        {
            return GetCrossedColumns(columns, checkingColumns, MetadataHelper);
        }

        /// <summary>
        /// Returns the checking columns whose name occurs in columns, in checkingColumns order,
        /// each at most once. The result is never null, only possibly empty.
        /// </summary>
        private static List<SqlColumn> GetCrossedColumns(ICollection columns, IEnumerable<SqlColumn> checkingColumns,
            MetadataHelper metadataHelper)
        {
            List<SqlColumn> findedColumns = new List<SqlColumn>();

            foreach (SqlColumn column in checkingColumns)
            {
                foreach (IColumn indexColumn in columns)
                {
                    if (metadataHelper.EqualsString(indexColumn.Name, column.Name))
                    {
                        findedColumns.Add(column);
                        break;
                    }
                }
            }

            return findedColumns;
        }

        private static List<string> GetColumnNames(IEnumerable<SqlColumn> removeColumns)
        {
            List<string> scriptList = new List<string>();

            foreach (SqlColumn column in removeColumns)
            {
                scriptList.Add(column.Name);
            }

            return scriptList;
        }

        /// <summary>
        /// Joins one equality per map entry with AND, in the form "alias.mainColumn =
        /// table.childColumn". For example, {ParentCode: Code} gives "tmp_alias_N.Code =
        /// dbo.Child.ParentCode".
        /// </summary>
        private static string GenerateFilterExpression(string mainTableAlias, string localTableAlias,
            Dictionary<string, string> linkedNaturalColumns)
        {
            StringBuilder filterExpression = new StringBuilder();
            foreach (KeyValuePair<string, string> columns in linkedNaturalColumns)
            {
                if (filterExpression.Length > 0)
                {
                    filterExpression.Append(" AND ");
                }

                filterExpression.Append(string.Format(CultureInfo.InvariantCulture, "{0}.{1} = {2}.{3}",
                    mainTableAlias, StringHelper.EscapeStringIfNeed(columns.Value),
                    localTableAlias, StringHelper.EscapeStringIfNeed(columns.Key)));
            }

            return filterExpression.ToString();
        }

        /// <summary>
        /// Sorts columnsNames in place with the MetadataHelper comparer so that BinarySearch with
        /// the same comparer is valid; the caller's list is reordered. The result follows the
        /// table's column order.
        /// </summary>
        private List<SqlColumn> GetObjectColumns(ITabledObject tabledObject, List<string> columnsNames)
        {
            List<SqlColumn> findColumns = new List<SqlColumn>();
            columnsNames.Sort(MetadataHelper);

            foreach (SqlColumn column in tabledObject.Columns)
            {
                if (columnsNames.BinarySearch(column.Name, MetadataHelper) >= 0)
                {
                    findColumns.Add(column);
                }
            }

            return findColumns;
        }

        /// <summary>
        /// Static check usable before a helper exists: true when some reference's referenced
        /// columns include every natural column. With an empty natural list, any reference at all
        /// gives true.
        /// </summary>
        internal static bool AreNaturalColumnsReferenced(SqlTable table, List<SqlColumn> naturalColumns, MetadataHelper metadataHelper)
        {
            foreach (SqlReference reference in table.References)
            {
                List<SqlColumn> columnList = GetCrossedColumns(reference.RefColumns, naturalColumns, metadataHelper);
                if (columnList.Count == naturalColumns.Count)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when a primary key, unique constraint or unique index contains every column to
        /// check; the key may have extra columns. Non-unique indexes are skipped.
        /// </summary>
        internal static bool AreNaturalColumns(SqlTable table, List<SqlColumn> columnsToCheck, MetadataHelper metadataHelper)
        {
            foreach (SqlIndexedConstraint primaryKey in table.PrimaryKeys)
            {
                List<SqlColumn> columnList = GetCrossedColumns(primaryKey.Columns, columnsToCheck, metadataHelper);
                if (columnList.Count == columnsToCheck.Count)
                {
                    return true;
                }
            }

            foreach (SqlIndexedConstraint unique in table.Uniques)
            {
                List<SqlColumn> columnList = GetCrossedColumns(unique.Columns, columnsToCheck, metadataHelper);
                if (columnList.Count == columnsToCheck.Count)
                {
                    return true;
                }
            }

            foreach (SqlIndexedConstraint index in table.Indexes)
            {
                if (!index.IsUnique)
                {
                    continue;
                }

                List<SqlColumn> columnList = GetCrossedColumns(index.Columns, columnsToCheck, metadataHelper);
                if (columnList.Count == columnsToCheck.Count)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
