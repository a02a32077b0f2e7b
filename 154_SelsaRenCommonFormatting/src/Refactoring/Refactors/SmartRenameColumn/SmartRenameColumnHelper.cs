using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRename;
using SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn;
using SelsaRen.Common.Formatting.Refactoring.Tokens;
using SelsaRen.Common.Formatting.Refactoring.Tokens.Expressions;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using static SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Refactoring.Types.Results;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Refactoring.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
    using FormattingLogger = SelsaRen.Common.Formatting.Formatting.FormattingLogger;

    /// <summary>
    /// This helper is used to rename the given column in all of the database object found in one database
    /// </summary>
    internal class SmartRenameColumnHelper: RefactorTextObjectHelper
    {
        #region Data Members

        /// <summary>
        /// The column resolved against current metadata in the constructor; null when the given
        /// column's parent is not a tabled object, cannot be synchronized, or has no column of that
        /// name.
        /// </summary>
        private readonly SqlColumn m_column;
        private readonly string m_newColumnName;
        /// <summary>
        /// The synchronized parent table or view; null when synchronization fails, in which case
        /// sub object processing and the source rename do nothing.
        /// </summary>
        private readonly ITabledObject m_parent;
        private readonly ObjectName m_parentName;
        private readonly string m_unquotedNewColumnName;
        /// <summary>
        /// Set once in the constructor; when false, RenameSourceColumn skips re-scripting and
        /// re-parsing the table for computed column expressions.
        /// </summary>
        private bool m_hasComputedColumn;

        #endregion

         #region Properties
        /// <summary>
        /// Gets the processed objects
        /// </summary>
        internal override ISqlObject[] ProcessedObjects
        {
            get
            {
                // Only the parent is reported, even though its sub objects and text objects are
                // modified as well.
                return new ISqlObject[] { m_parent };
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartRenameColumnHelper"/> class
        /// </summary>
        /// <param name="column">The column that should be renamed</param>
        /// <param name="newColumnName">The new column name</param>
        /// <param name="unquotedNewColumnName">The new column name without brackets</param>
        /// <param name="metadataHelper">The helper for retrieving objects from metadata</param>
        /// <param name="progressInfo">The interface implementation which is used to process and retrieve information about the current file and the processing file position</param>
        /// <param name="logger">The formatting logger</param>
        /// <param name="outputOptions">The output options for modified file result</param>
        internal SmartRenameColumnHelper(ISqlColumn column, string newColumnName, string unquotedNewColumnName, MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, RefactorOutputOptions outputOptions)
            : base(metadataHelper, progressInfo, logger, outputOptions)
        {
            m_newColumnName = newColumnName;
            m_unquotedNewColumnName = unquotedNewColumnName;
            // Must run before InitialColumnOptions and before building the parent name, because
            // both read m_parent, which this call assigns through the out parameter.
            m_column = GetSynchronizeColumn(column as ISqlSubObject, out m_parent);
            InitialColumnOptions();

            m_parentName = ObjectName.GetObjectName(m_parent);
            FillObjectNameList(m_parentName);
            OrderHelper.AddParent(m_parentName, m_parent as SqlObject, true, null);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Gets the refactor list
        /// </summary>
        /// <returns>The data structure which stores the refactors</returns>
        internal override RefactorEntryList GetRefactorList()
        {
            var refactorList = base.GetRefactorList();
            var selectRefactor = new SmartRenameColumnSelectStatement(Logger);
            // One SmartRenameColumnSelectStatement instance is shared across all DML productions,
            // so it must keep no per-statement state between calls.
            refactorList.Add(new RefactorEntry((int)ProductionConstants.SELECT_STATEMENT, selectRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.INSERT_STATEMENT, selectRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.UPDATE_STATEMENT, selectRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.DELETE_STATEMENT, selectRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.TRUNCATE_STATEMENT, selectRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.MERGE_STATEMENT, selectRefactor));

            // Registered after the smart rename entries for the same productions, so each
            // statement is visited by both refactors in this order.
            var objectFoundRefactor = new ObjectFoundSelectObjectRefactor(Logger);
            refactorList.Add(new RefactorEntry((int)ProductionConstants.SELECT_STATEMENT, objectFoundRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.INSERT_STATEMENT, objectFoundRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.UPDATE_STATEMENT, objectFoundRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.DELETE_STATEMENT, objectFoundRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.TRUNCATE_STATEMENT, objectFoundRefactor));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.MERGE_STATEMENT, objectFoundRefactor));

            var expandWildcardsTrigger = new ExpandWildcardsInTrigger(Logger);
            refactorList.Add(new RefactorEntry((int)ProductionConstants.TRIGGER_START, expandWildcardsTrigger));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.SIMPLE_TRIGGER_START, expandWildcardsTrigger));

            var expandWildcardsTableVariable = new ExpandWildcardsInDeclareTableVariable(Logger);
            refactorList.Add(new RefactorEntry((int)ProductionConstants.DECLARE_TABLE_VARIABLE_STATEMENT, expandWildcardsTableVariable));
            refactorList.Add(new RefactorEntry((int)ProductionConstants.TABLE_ALIAS_VARIABLE_EXPRESSION, expandWildcardsTableVariable));

            // ExPropertyFound decides per call whether the level 2 name token gets rewritten.
            var renameExProperty = new RenameExPropertyRefactor(Logger, ExPropertyFound);
            refactorList.Add(new RefactorEntry((int)ProductionConstants.EXTENDED_PROPERTY_FUNCTION, renameExProperty));

            var viewDeclaration = new SmartRenameColumnViewDeclaration(Logger);
            refactorList.Add(new RefactorEntry((int)ProductionConstants.VIEW_DECLARATION, viewDeclaration));

            return refactorList;
        }

        /// <summary>
        /// Gets sub objects of the given table
        /// </summary>
        /// <param name="table">The given table</param>
        /// <returns>List of sub objects</returns>
        internal static List<object> GetTableSubObjects(SqlTable table)
        {
            // PrimaryKey and FulltextIndex may be null; RenameColumnInSubObject ignores null
            // entries, so they are added unconditionally.
            var sqlSubObjects = new List<object> { table.PrimaryKey, table.FulltextIndex };
            foreach (var collection in new SubObjectsCollection[] { table.Uniques, table.Defaults, table.ForeignKeys, table.References,
                table.Indexes, table.BoundRules, table.BoundDefaults, table.ExProperties, table.Permissions, table.Statistics, table.Checks })
            {
                foreach (SqlSubObject subObject in collection)
                {
                    sqlSubObjects.Add(subObject);
                }
            }
            // XML indexes exist only on the 2005 table type, so other table versions contribute
            // nothing here.
            var table2005 = table as Sql2005Table;
            if (table2005 != null)
            {
                foreach (SqlSubObject sqlXMLIndex in table2005.XmlIndexes)
                {
                    sqlSubObjects.Add(sqlXMLIndex);
                }
            }
            return sqlSubObjects;
        }

        /// <summary>
        /// Gets sub objects of the given view
        /// </summary>
        /// <param name="view">The given view</param>
        /// <returns>List of sub objects</returns>
        internal static List<object> GetViewSubObjects(SqlView view)
        {
            var sqlSubObjects = new List<object>();
            foreach (SqlSubObject subObject in view.Indexes)
            {
                sqlSubObjects.Add(subObject);
            }
            foreach (SqlSubObject subObject in view.Statistics)
            {
                sqlSubObjects.Add(subObject);
            }
            foreach (SqlSubObject subObject in view.ExProperties)
            {
                sqlSubObjects.Add(subObject);
            }
            var view2005 = view as Sql2005View;
            // The full text index is only available on the 2005 view type and may be absent, hence
            // the null-conditional check.
            if (view2005?.FulltextIndex != null)
            {
                var fullText2005 = view2005.FulltextIndex;
                sqlSubObjects.Add(fullText2005);
            }
            return sqlSubObjects;
        }

        /// <summary>
        /// Processes the sub objects of the currently processing database object
        /// </summary>
        internal void ProcessSubObjects()
        {
            // Not an else-if: both checks run, so an object that is both table and view would be
            // processed twice.
            if (m_parent is SqlTable)
            {
                var table = m_parent as SqlTable;
                ProcessSubObjectsForTable(table);
            }
            if (m_parent is SqlView)
            {
                var view = m_parent as SqlView;
                ProcessSubObjectsForView(view);
            }
        }

        /// <summary>
        /// Processes the text for the database object
        /// </summary>
        /// <param name="obj">The database object that should be processed</param>
        /// <param name="parser">The parser used to run the refactor</param>
        /// <param name="refactorList">The refactor list</param>
        internal void ProcessTextObject(SqlCommentedObject obj, Parser parser, RefactorEntryList refactorList)
        {
            // Only the view that owns the renamed column is treated as schema bound; other views
            // referencing it are not.
            bool isSchemaBinding = obj is SqlView && obj.Id == m_parent.Id;
            ProcessTextObject(obj, refactorList, new SmartRenameGlobalContextGenerator(m_column.Name,
                m_newColumnName, this, obj, isSchemaBinding), parser);
        }

        /// <summary>
        /// Renames the column in source sql object of which we get the sub object
        /// </summary>
        internal void RenameSourceColumn()
        {
            var table = m_parent as SqlTable;
            // Computed expressions are rewritten from a script of the table, so this must run
            // while the column still has its old name.
            if (m_hasComputedColumn && table != null)
            {
                ProcessComputedColumnsOfTable(table);
            }
            if (table != null)
            {
                // The column is removed and re-added so the collection re-keys it under the new
                // name; clearing ColList drops the cached list built from the old name.
                table.RemoveColumn(m_column);
                m_column.Name = m_unquotedNewColumnName;
                table.AddColumn(m_column);
                table.Columns.ColList = null;
                return;
            }
            var view = m_parent as SqlView;
            if (view != null)
            {
                view.RemoveColumn(m_column);
                m_column.Name = m_unquotedNewColumnName;
                view.AddColumn(m_column);
                view.Columns.ColList = null;
            }
        }

        /// <summary>
        /// The delegate which is called when the extended property was found
        /// </summary>
        /// <param name="level0Type">The level 0 type</param>
        /// <param name="level0Name">The level 0 name</param>
        /// <param name="level1Type">The level 1 type</param>
        /// <param name="level1Name">The level 1 name</param>
        /// <param name="level2Type">The level 2 type</param>
        /// <param name="level2Name">The level 2 name</param>
        /// <returns><see langword="true" /> if extended property should be renamed, otherwise <see langword="false" /></returns>
        private bool ExPropertyFound(Token level0Type, Token level0Name, Token level1Type, Token level1Name, Token level2Type, Token level2Name)
        {
            // All five levels must match the column's schema, parent class, parent name, column
            // class and old column name; any mismatch leaves the property untouched.
            if (!IsValidExPropertySchema(level0Type, level0Name, m_column.Parent) ||
                !CheckExPropertyLevelValue(level1Type, m_column.Parent.ObjectClassName) ||
                !CheckExPropertyLevelValue(level1Name, m_column.Parent.Name) ||
                !CheckExPropertyLevelValue(level2Type, m_column.ObjectClassName) ||
                !CheckExPropertyLevelValue(level2Name, m_column.Name))
            {
                return false;
            }
            RenameToken(level2Name, m_newColumnName);
            return true;
        }

        /// <summary>
        /// Gets the foreign key for the given reference
        /// </summary>
        /// <param name="reference">The given reference</param>
        /// <returns>The found foreign key</returns>
        private static SqlForeignKey GetForeignKeyByReference(SqlReference reference)
        {
            // Casts assume the referencing table is a SqlTable and that its foreign key shares the
            // reference's key; otherwise the cast or lookup fails.
            return (SqlForeignKey)((SqlTable)reference.FKTable).ForeignKeys[reference.Key];
        }

        /// <summary>
        /// Gets the reference for the given foreign key
        /// </summary>
        /// <param name="foreignKey">The given foreign key</param>
        /// <returns>The found reference</returns>
        private static SqlReference GetReferenceByForeignKey(SqlForeignKey foreignKey)
        {
            // Mirror of GetForeignKeyByReference: both sides of a relationship are stored under
            // the same key, so renaming one side can update the other.
            return (SqlReference)((SqlTable)foreignKey.RefTable).References[foreignKey.Key];
        }

        /// <summary>
        /// Gets the column object of the given object from metadata
        /// </summary>
        /// <param name="inColumn">The given database object</param>
        /// <param name="outParent">The parent as ITabledObject</param>
        /// <returns>The column object of the given object</returns>
        private SqlColumn GetSynchronizeColumn(ISqlSubObject inColumn, out ITabledObject outParent)
        {
            outParent = null;
            if (!(inColumn.Parent is ITabledObject))
            {
                return null;
            }
            outParent = GetSynchronizeSqlObject(inColumn.Parent as SqlObject) as ITabledObject;
            if (outParent == null)
            {
                return null;
            }

            foreach (SqlColumn column in outParent.Columns)
            {
                // Matching uses MetadataHelper's string comparison rather than ordinal equality,
                // so case rules follow the metadata.
                if (MetadataHelper.EqualsString(column.Name, inColumn.Name))
                {
                    return column;
                }
            }
            return null;
        }

        /// <summary>
        /// Initializes the column options for the given object
        /// </summary>
        private void InitialColumnOptions()
        {
            m_hasComputedColumn = false;
            if (m_parent != null)
            {
                foreach (SqlColumn column in m_parent.Columns)
                {
                    // No break: the loop just records whether any computed column exists.
                    if (column.IsComputed)
                    {
                        m_hasComputedColumn = true;
                    }
                }
            }
        }

        /// <summary>
        /// Modifies the check expressions of the given sub object
        /// </summary>
        /// <param name="obj">The database object</param>
        /// <returns>The modified expression</returns>
        private string ModifyCheckExpression(ISqlSubObject obj)
        {
            // The object is scripted to text and re-parsed so the shared refactor pipeline can
            // rewrite the column inside the expression.
            obj.ScriptCreate(out string str);
            Parser.Run(str, DataSource.String);
            if (Parser.RootToken == null)
            {
                // Empty string means "no change"; callers only assign the result when it is
                // non-empty.
                return string.Empty;
            }
            var refactorList = new RefactorEntryList();
            if (obj is SqlCheckConstraint)
            {
                refactorList.Add(new RefactorEntry((int)ProductionConstants.TABLE_CHECK, new SmartRenameColumnCheckConstraint(Logger)));
            }
            var context = new RefactorContext { MetadataHelper = MetadataHelper };
            var contextResult = new SmartRenameGlobalContext(m_column.Name, m_newColumnName, this, null);
            InternalProcessTextObject(Parser.RootToken, refactorList, context, contextResult);
            if (contextResult.Modified && contextResult.FilterDefinition != null)
            {
                // The rewritten expression travels back through FilterDefinition; trailing
                // whitespace is trimmed before it becomes the constraint body.
                return contextResult.FilterDefinition.TextWithGarbage.TrimEnd();
            }
            return string.Empty;
        }

        /// <summary>
        /// Modifies the filter definitions of the given sub object
        /// </summary>
        /// <param name="obj">The database object</param>
        /// <returns>The modified filter definition</returns>
        private string ModifyFilterSubObject(ISqlSubObject obj)
        {
            obj.ScriptCreate(out string str);
            Parser.Run(str, DataSource.String);
            if (Parser.RootToken == null)
            {
                return string.Empty;
            }

            var refactorList = new RefactorEntryList();
            // Only statistics and index class names get a refactor; any other sub object parses
            // but never modifies, so it yields an empty string.
            switch (obj.ObjectClassName)
            {
                case "Statistics":
                    refactorList.Add(new RefactorEntry((int)ProductionConstants.CREATE_STATISTICS, new SmartRenameColumnStatistics(Logger)));
                    break;
                case "Index":
                    refactorList.Add(new RefactorEntry((int)ProductionConstants.TABLE_INDEX_END, new SmartRenameColumnIndexes2008(Logger)));
                    break;
            }

            var context = new RefactorContext { MetadataHelper = MetadataHelper };
            var contextResult = new SmartRenameGlobalContext(m_column.Name, m_newColumnName, this, null);
            InternalProcessTextObject(Parser.RootToken, refactorList, context, contextResult);
            if (contextResult.Modified && contextResult.FilterDefinition != null)
            {
                return contextResult.FilterDefinition.TextWithGarbage.TrimEnd();
            }
            return string.Empty;
        }

        /// <summary>
        /// Processes the computed columns of the given table
        /// </summary>
        /// <param name="table">The given table</param>
        private void ProcessComputedColumnsOfTable(SqlTable table)
        {
            table.ScriptCreate(out string str);
            Parser.Run(str, DataSource.String);
            if (Parser.RootToken == null)
            {
                return;
            }
            var refactorList = new RefactorEntryList();
            refactorList.Add(new RefactorEntry((int)ProductionConstants.COLUMN_DEFINITION, new SmartRenameColumnComputedColumns(Logger)));
            var context = new RefactorContext { MetadataHelper = MetadataHelper };
            var contextResult = new SmartRenameGlobalContext(m_column.Name, m_newColumnName, this, null);
            InternalProcessTextObject(Parser.RootToken, refactorList, context, contextResult);
            if (contextResult.Modified)
            {
                // RenamedComputerColumns maps a computed column name to its rewritten expression
                // text.
                UpdateComputedColumnsExpressions(table, contextResult.RenamedComputerColumns);
            }
        }

        /// <summary>
        /// Processes sub objects for the given table
        /// </summary>
        /// <param name="table">The given table</param>
        private void ProcessSubObjectsForTable(SqlTable table)
        {
            List<object> sqlSubObjects = GetTableSubObjects(table);
            RenameColumnInSubObjects(sqlSubObjects, m_column, m_unquotedNewColumnName);
        }

        /// <summary>
        /// Processes sub objects for the given view
        /// </summary>
        /// <param name="view">The given view</param>
        private void ProcessSubObjectsForView(SqlView view)
        {
            if (view == null)
            {
                return;
            }

            var viewSubs = GetViewSubObjects(view);
            RenameColumnInSubObjects(viewSubs, m_column, m_unquotedNewColumnName);
        }

        /// <summary>
        /// Renames the column in the given index
        /// </summary>
        /// <param name="index">The given index</param>
        /// <param name="column">The column which should be renamed</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameColumnInIndex(SqlIndexedConstraint index, SqlIndexColumn column, string newColumnName)
        {
            index.RemoveColumn(column);
            column.Name = newColumnName;
            index.AddColumn(column);
            index.Columns.ColList = null;
        }

        /// <summary>
        /// Renams the column in the given statistics
        /// </summary>
        /// <param name="statistics">The given statistics</param>
        /// <param name="column">The column whcih should be renamed</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameColumnInStatistics(SqlStatistics statistics, SqlReferenceColumn column, string newColumnName)
        {
            statistics.RemoveColumn(column);
            column.Name = newColumnName;
            statistics.AddColumn(column);
            statistics.Columns.ColList = null;
        }

        /// <summary>
        /// Renames the column in the given sub object
        /// </summary>
        /// <param name="subObject">The given sub object</param>
        /// <param name="sqlColumn">The column that should be renamed</param>
        /// <param name="newName">New column name</param>
        private void RenameColumnInSubObject(object subObject, ITopObjectColumn sqlColumn, string newName)
        {
            if (subObject == null)
            {
                return;
            }

            // Unique and primary key constraints match by ColumnId and stop at the first hit; if
            // none matches, control falls through to the checks below.
            if ((subObject is SqlUnique || subObject is SqlPrimaryKey) && subObject is SqlIndexedConstraint)
            {
                var primaryKeySub = (SqlIndexedConstraint)subObject;
                SqlIndexColumn primaryKeyColum = null;

                foreach (SqlIndexColumn column in primaryKeySub.Columns)
                {
                    if (sqlColumn.ColumnId.Equals(column.ColumnId))
                    {
                        primaryKeyColum = column;
                        break;
                    }
                }

                if (primaryKeyColum != null)
                {
                    RenameColumnInIndex(primaryKeySub, primaryKeyColum, newName);
                    return;
                }
            }

            if (subObject is SqlFulltextIndex)
            {
                var primaryKeySub = (SqlFulltextIndex)subObject;
                // Matches are collected first and renamed afterwards, because renaming removes and
                // re-adds items in the collection being enumerated.
                List<SqlFulltextIndexColumn> columns = new List<SqlFulltextIndexColumn>();
                foreach (SqlFulltextIndexColumn column in primaryKeySub.Columns)
                {
                    if (sqlColumn.ColumnId.Equals(column.ColumnId))
                    {
                        columns.Add(column);
                    }
                    // A full text column may also name this column as its type column; only that
                    // name reference is updated, without re-keying.
                    if (sqlColumn.ColumnId.Equals(column.TypeColumnId))
                    {
                        column.TypeColumnName = newName;
                    }
                }

                foreach (SqlFulltextIndexColumn column in columns)
                {
                    RenameColumnInIndex(primaryKeySub, column, newName);
                }
                return;
            }

            if (subObject is SqlDefaultConstraint)
            {
                var defaultSub = (SqlDefaultConstraint)subObject;
                if (MetadataHelper.EqualsString(defaultSub.ColumnName, sqlColumn.Name))
                {
                    defaultSub.ColumnName = newName;
                }
                return;
            }

            if (subObject is SqlForeignKey)
            {
                var foreignKey = (SqlForeignKey)subObject;
                foreach (SqlReferenceColumn column in foreignKey.FKColumns)
                {
                    if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
                    {
                        RenameForeignKeyColumnInForeignKey(foreignKey, column, newName);
                        break;
                    }
                }
                // Renaming on the referencing side must also update the twin reference held by the
                // referenced table, or both descriptions diverge.
                var referenceByForeignKey = GetReferenceByForeignKey(foreignKey);
                foreach (SqlReferenceColumn column in referenceByForeignKey.FKColumns)
                {
                    if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
                    {
                        RenameForeignKeyColumnInReference(referenceByForeignKey, column, newName);
                        break;
                    }
                }
                return;
            }

            if (subObject is SqlReference)
            {
                var reference = (SqlReference)subObject;
                foreach (SqlReferenceColumn column in reference.RefColumns)
                {
                    if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
                    {
                        RenameReferencedColumnInReference(reference, column, newName);
                        break;
                    }
                }
                // The referenced side mirrors the foreign key side: the matching foreign key on
                // the referencing table is updated as well.
                var foreignKeyByReference = GetForeignKeyByReference(reference);
                foreach (SqlReferenceColumn column in foreignKeyByReference.RefColumns)
                {
                    if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
                    {
                        RenameReferencedColumnInForeignKey(foreignKeyByReference, column, newName);
                        break;
                    }
                }
                return;
            }

            if (subObject is Sql2005XmlIndex)
            {
                var xmlIndex = (Sql2005XmlIndex)subObject;
                int id = xmlIndex.ColumnId;
                if (sqlColumn.ColumnId.Equals(id))
                {
                    xmlIndex.ColumnName = newName;
                    return;
                }
            }

            // No return after filter handling: a filtered index or statistics object continues to
            // the column checks below so its key columns are also renamed.
            if (subObject is Sql2008Index && ((Sql2008Index)subObject).HasFilter)
            {
                string filter = ModifyFilterSubObject((Sql2008Index)subObject);
                if (!string.IsNullOrEmpty(filter))
                {
                    ((Sql2008Index)subObject).FilterDefinition = filter;
                }
            }

            if (subObject is Sql2008Statistics && ((Sql2008Statistics)subObject).HasFilter)
            {
                string filter = ModifyFilterSubObject((Sql2008Statistics)subObject);
                if (!string.IsNullOrEmpty(filter))
                {
                    ((Sql2008Statistics)subObject).FilterDefinition = filter;
                }
            }

            if (subObject is SqlStatistics)
            {
                var statistics = (SqlStatistics)subObject;
                List<SqlReferenceColumn> columns = new List<SqlReferenceColumn>();
                foreach (SqlReferenceColumn column in statistics.Columns)
                {
                    if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
                    {
                        columns.Add(column);
                    }
                }

                foreach (SqlReferenceColumn column in columns)
                {
                    RenameColumnInStatistics(statistics, column, newName);
                }
                return;
            }

            // No return: a 2005 index also falls through to the SqlIndex branch, which renames its
            // key columns after the included ones.
            if (subObject is Sql2005Index)
            {
                var index = (Sql2005Index)subObject;
                List<SqlIndexColumn> columns = new List<SqlIndexColumn>();
                foreach (SqlIndexColumn column in index.IncludedColumns)
                {
                    if (MetadataHelper.EqualsString(column.Name, sqlColumn.Name))
                    {
                        columns.Add(column);
                    }
                }

                foreach (SqlIndexColumn column in columns)
                {
                    RenameIncludedColumnInIndex(index, column, newName);
                }
            }

            if (subObject is SqlIndex && subObject is SqlIndexedConstraint)
            {
                var index = (SqlIndexedConstraint)subObject;
                List<SqlIndexColumn> columns = new List<SqlIndexColumn>();
                foreach (SqlIndexColumn column in index.Columns)
                {
                    int id = column.ColumnId;
                    if (sqlColumn.ColumnId.Equals(id))
                    {
                        columns.Add(column);
                    }
                }

                foreach (SqlIndexColumn column in columns)
                {
                    RenameColumnInIndex(index, column, newName);
                }
                return;
            }

            if (subObject is SqlCheckConstraint)
            {
                string exp = ModifyCheckExpression((ISqlSubObject)subObject);
                if (!string.IsNullOrEmpty(exp))
                {
                    ((SqlCheckConstraint)subObject).Body = string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0})", exp);
                }
            }

            if (subObject is SqlBoundObject && MetadataHelper.EqualsString(((SqlBoundObject)subObject).ColumnName, m_column.Name))
            {
                ((SqlBoundObject)subObject).ColumnName = m_newColumnName;
                return;
            }

            var exProperty = subObject as SqlExProperty;
            // Level2Type is compared case-insensitively against COLUMN, and the match uses MinorId
            // as the column id.
            if (exProperty?.Level2Type != null && ((string)exProperty.Level2Type).ToUpper(System.Globalization.CultureInfo.InvariantCulture).Equals("COLUMN"))
            {
                int id = exProperty.MinorId;
                if (sqlColumn.ColumnId.Equals(id))
                {
                    exProperty.Level2Name = newName;
                    return;
                }
            }

            var permission = subObject as SqlPermission;
            // Permissions record columns in a bitmap indexed by column id.
            if (permission?.ColumnsBitMap != null && permission.CheckBit(sqlColumn.ColumnId))
            {
                ((SqlSubObject)sqlColumn).Name = newName;
            }
        }

        /// <summary>
        /// Renames the column in the given list of sub objects
        /// </summary>
        /// <param name="subObjects">The list of sub objects</param>
        /// <param name="sqlColumn">The column that should be renamed</param>
        /// <param name="newName">New column name</param>
        private void RenameColumnInSubObjects(List<object> subObjects, SqlColumn sqlColumn, string newName)
        {
            foreach (object subObject in subObjects)
            {
                RenameColumnInSubObject(subObject, sqlColumn, newName);
            }
        }

        /// <summary>
        /// Renames the column in the given foreign key
        /// </summary>
        /// <param name="foreignKey">The foreign key that we want to rename the column in</param>
        /// <param name="foreignColumn">The foreign column that we want to rename</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameForeignKeyColumnInForeignKey(SqlForeignKey foreignKey, SqlReferenceColumn foreignColumn, string newColumnName)
        {
            foreignKey.RemoveFKColumn(foreignColumn);
            foreignColumn.Name = newColumnName;
            foreignKey.AddFKColumn(foreignColumn.KeyNo, foreignColumn.Name);
            foreignKey.FKColumns.ColList = null;
        }

        /// <summary>
        /// Renames the column in the given reference
        /// </summary>
        /// <param name="reference">The reference that we want to rename the column in</param>
        /// <param name="foreignColumn">The foreign column that we want to rename</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameForeignKeyColumnInReference(SqlReference reference, SqlReferenceColumn foreignColumn, string newColumnName)
        {
            reference.RemoveFKColumn(foreignColumn);
            foreignColumn.Name = newColumnName;
            reference.AddFKColumn(foreignColumn.KeyNo, foreignColumn.Name);
            reference.FKColumns.ColList = null;
        }

        /// <summary>
        /// Renames the column in the given index
        /// </summary>
        /// <param name="index">The index that we want to rename the column in</param>
        /// <param name="column">The index column that we want to rename</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameIncludedColumnInIndex(Sql2005Index index, SqlIndexColumn column, string newColumnName)
        {
            index.RemoveIncludedColumn(column);
            column.Name = newColumnName;
            index.AddIncludedColumn(column);
            index.IncludedColumns.ColList = null;
        }

        /// <summary>
        /// Renames the column in the given foreign key
        /// </summary>
        /// <param name="foreignKey">The foreign key that we want to rename the column in</param>
        /// <param name="referenceColumn">The foreign column that we want to rename</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameReferencedColumnInForeignKey(SqlForeignKey foreignKey, SqlReferenceColumn referenceColumn, string newColumnName)
        {
            foreignKey.RemoveRefColumn(referenceColumn);
            referenceColumn.Name = newColumnName;
            foreignKey.AddRefColumn(referenceColumn.KeyNo, referenceColumn.Name);
            foreignKey.RefColumns.ColList = null;
        }

        /// <summary>
        /// Renames the column in the given reference
        /// </summary>
        /// <param name="reference">The reference that we want to rename the column in</param>
        /// <param name="referenceColumn">The foreign column that we want to rename</param>
        /// <param name="newColumnName">New column name</param>
        private static void RenameReferencedColumnInReference(SqlReference reference, SqlReferenceColumn referenceColumn, string newColumnName)
        {
            reference.RemoveRefColumn(referenceColumn);
            referenceColumn.Name = newColumnName;
            reference.AddRefColumn(referenceColumn.KeyNo, referenceColumn.Name);
            reference.RefColumns.ColList = null;
        }

        /// <summary>
        /// Modify renamed computed columns expressions for the all columns in table
        /// after rename column have been preformed
        /// </summary>
        /// <param name="table">The given table object</param>
        /// <param name="renamedComputerColumns">The dictionary the old columns name as key, and the new expressions as value</param>
        private static void UpdateComputedColumnsExpressions(ITabledObject table, IDictionary<string, string> renamedComputerColumns)
        {
            // Lookup uses each column's current name, so it must match the names used as keys when
            // the expressions were collected.
            foreach (SqlColumn col in table.Columns)
            {
                if (col.IsComputed && renamedComputerColumns.TryGetValue(col.Name, out var text))
                {
                    col.ComputedText = text;
                }
            }
        }
        #endregion
    }
}
