using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Refactors.ExpandWildcards;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokenizer;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;


namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    /// <summary>
    /// The constructor is private and leaves the split-specific fields unset, so instances are
    /// built only through CreateSplitTableHelper.
    /// </summary>
    internal class SplitTableHelper : ChangeTableStructureHelper
    {
        /// <summary>
        /// Decides the fate of a sub-object of the primary table. None keeps it only on the primary
        /// table. Copy adds a clone to the secondary table and keeps the original. Move adds a
        /// clone and removes the original from the new primary table. Drop removes it from the new
        /// primary table without recreating it and logs a warning.
        /// </summary>
        private enum SubObjectAction
        {
            None,
            Copy,
            Move,
            Drop
        }

        /// <summary>
        /// Scripting of the source side. ProcessDmlTrigges looks up dropped triggers in it by id,
        /// and CreateSecondaryTable reads its server version to decide whether the primary key gets
        /// a script of its own.
        /// </summary>
        private readonly SelsaRen.Common.Scripting.Scripting m_sourceScripting;
        /// <summary>
        /// Copied (IsCopy) columns as they exist on the source table, kept in step with
        /// m_foreignColumnsOfSecondaryTable. Entry i of one list pairs with entry i of the other
        /// when CreateForeignKey links the tables. Only CreateSecondaryTable fills both lists.
        /// </summary>
        private readonly List<SqlColumn> m_foreignColumnsOfPrimaryTable = new List<SqlColumn>();
        private readonly List<SqlColumn> m_foreignColumnsOfSecondaryTable = new List<SqlColumn>();

        private bool m_allowProcessInsertStatement;
        /// <summary>
        /// Counterpart of the source table, found by name through MetadataHelper. Removals of moved
        /// columns, sub-objects and triggers are applied to this object, while m_primaryTable is
        /// only read. It is null if no object of that name is found.
        /// </summary>
        private SqlTable m_newPrimaryTable;
        private SqlTable m_primaryTable;
        private SecondaryTable m_secondaryTableInfo;
        /// <summary>
        /// Bracket-quoted schema.table name of the secondary table. PrepareSelectScript uses it as
        /// the join target.
        /// </summary>
        private string m_secondaryTableName;
        /// <summary>
        /// Names of every column in the split definition, copied and moved alike. An INSERT
        /// rewritten for the secondary table keeps only these columns.
        /// </summary>
        private readonly List<string> m_secondaryTableColumns = new List<string>();

        /// <summary>
        /// Receives only the foreign key scripted by CreateForeignKey. It is kept apart from
        /// DataManipulationItemsToStart, which holds the table, its sub-objects and the data copy.
        /// </summary>
        internal List<ScriptItem> DataManipulationItemsToEnd { get; } = new List<ScriptItem>();

        /// <summary>
        /// Gets the data manipulation items to start.
        /// </summary>
        public List<ScriptItem> DataManipulationItemsToStart { get; } = new List<ScriptItem>();

        /// <summary>
        /// Gets the dropped objects.
        /// </summary>
        internal List<SqlObject> DroppedObjects { get; } = new List<SqlObject>();

        /// <summary>
        /// Set by CreateSecondaryTable and null before that call. AddTransferDataScript,
        /// CreateForeignKey and the clone helpers all need that call to have happened first.
        /// </summary>
        internal SqlTable SecondaryTable { get; private set; }
        /// <summary>
        /// Starts as every source column name, and CreateSplitTableHelper removes each moved
        /// (non-copy) column. The list therefore holds what stays in the primary table, copied
        /// columns included. ProcessDmlTrigges and the INSERT rewrite test names against it.
        /// </summary>
        internal List<string> PrimaryTableColumns { get; } = new List<string>();

        /// <summary>
        /// Registers ProcessInsertStatement as the object-found callback of the base class, so
        /// INSERT rewriting hooks in without any further call.
        /// </summary>
        private SplitTableHelper(MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError, RefactorOutputOptions outputOption)
            : base(metadataHelper, progressInfo, logger, processError, outputOption)
        {
            m_sourceScripting = metadataHelper.Scripting;
            AddObjectFoundDelegate(ProcessInsertStatement);
        }

        /// <summary>
        /// Returns true for tokens whose symbol is one of a fixed set. Symbol 2330, which
        /// ProcessInsertStatement treats as the INSERT statement, counts only when rewriting is
        /// disallowed, because otherwise that statement is rewritten rather than flagged. A null
        /// token gives false.
        /// </summary>
        protected override bool NeedAddTodoForToken(Token token)
        {
            return token != null &&
                (token.Symbol.Index == 2713 ||
                token.Symbol.Index == 2370 ||
                token.Symbol.Index == 2131 ||
                token.Symbol.Index == 1821 ||
                (token.Symbol.Index == 2330 && !m_allowProcessInsertStatement));
        }

        /// <summary>
        /// Produces INSERT INTO secondary(cols) SELECT cols FROM primary. Computed columns are
        /// skipped because values cannot be inserted into them. DISTINCT is prefixed when
        /// IsUniqueness allows it, so identical rows collapse to one. Example on SQL Server 2005 or
        /// later with columns Id int and Notes text, and names needing no escaping: the column list
        /// is "Id, Notes" and the select list is "DISTINCT Id, CAST(Notes AS VARCHAR(MAX))".
        /// </summary>
        internal void AddTransferDataScript()
        {
            StringBuilder columnList = new StringBuilder();
            // comparableColList may already hold the DISTINCT prefix. The separator test below
            // therefore checks columnList, which is still empty before the first column.
            StringBuilder comparableColList = new StringBuilder(IsUniqueness() ? "DISTINCT " : string.Empty);
            foreach (SplitColumnItem column in m_secondaryTableInfo.Columns)
            {
                if (column.Column.IsComputed)
                    continue;

                if (columnList.Length > 0)
                {
                    columnList.Append(", ");
                    comparableColList.Append(", ");
                }

                string colName = StringHelper.EscapeStringIfNeed(column.Column.Name);
                columnList.Append(colName);
                comparableColList.Append(GetComparableValue(column.Column.NativeTypeName, colName));
            }

            // When every listed column is computed, or none is listed, no script is produced.
            if (columnList.Length == 0)
                return;

            Summary summaryObject = new Summary(string.Format(CultureInfo.InvariantCulture, Properties.SplitTableMessages.SUMMARY_COPY_DATA_FROM_TO, m_primaryTable.QualifiedName, SecondaryTable.QualifiedName),
                ScriptActionType.crt, SecondaryTable);

            string script = string.Format(CultureInfo.InvariantCulture, "INSERT INTO {2}({4}){0}SELECT {3}{0}FROM {1}", Environment.NewLine,
                m_primaryTable.QualifiedName, SecondaryTable.QualifiedName, comparableColList, columnList);

            // SQL Server accepts explicit values for an identity column only while IDENTITY_INSERT
            // is ON for the target, so the INSERT is wrapped in ON and OFF statements.
            if (HasIdentity())
            {
                script = string.Format(CultureInfo.InvariantCulture, "SET IDENTITY_INSERT {1} ON{0}{2}{0}SET IDENTITY_INSERT {1} OFF", Environment.NewLine, SecondaryTable.QualifiedName, script);
            }

            DataManipulationItemsToStart.Add(new ScriptItem(script, summaryObject));
        }

        /// <summary>
        /// Adds the foreign key that links the two tables. OnPrimaryTable puts the key on the new
        /// primary table, referencing the secondary table's copied columns, which
        /// CreateSecondaryTable made its primary key. OnSecondaryTable makes the secondary table
        /// reference the source primary-key column names, using the same names on both sides.
        /// Nothing is added when the source has no primary key or its key has no columns, nor for
        /// any other ForeignKeyType.
        /// </summary>
        internal void CreateForeignKey()
        {
            switch (m_secondaryTableInfo.ForeignKeyType)
            {
                case ForeignKeyType.OnPrimaryTable:
                    AddForeignKey(m_newPrimaryTable, SecondaryTable, m_foreignColumnsOfPrimaryTable, m_foreignColumnsOfSecondaryTable);
                    break;
                case ForeignKeyType.OnSecondaryTable:
                    if (m_primaryTable.PrimaryKey != null && m_primaryTable.PrimaryKey.Columns.Count > 0)
                    {
                        var pkColumnNames = GetPrimaryKeyColumnNames(m_primaryTable.PrimaryKey);
                        AddForeignKey(SecondaryTable, m_newPrimaryTable, pkColumnNames, pkColumnNames);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds SecondaryTable from the source table and the split definition. Each dependent
        /// sub-object's fate is decided through GetColumnAction or GetColumnGroupAction, and Move
        /// and Drop removals are applied to m_newPrimaryTable. Finally the table body and then one
        /// script per sub-object are appended to DataManipulationItemsToStart. This method also
        /// fills the paired key-column lists, so it must run before CreateForeignKey and
        /// AddTransferDataScript.
        /// </summary>
        internal void CreateSecondaryTable()
        {
            // The new table starts as a table object made from the source. It then takes the
            // split's name, along with the source owner and formatter.
            SecondaryTable = RefactorTextObjectHelper.CreateTable(m_primaryTable);
            SecondaryTable.Formater = m_primaryTable.Formater;
            SecondaryTable.Name = m_secondaryTableInfo.TableName;
            SecondaryTable.Owner = m_primaryTable.Owner;

            // Only 2005-style tables carry a schema. The schema is looked up by name and cast with
            // as, so a result that is not an ISql2005Schema leaves Schema null.
            Sql2005Table table2005 = SecondaryTable as Sql2005Table;
            if (table2005 != null)
            {
                table2005.SchemaName = m_secondaryTableInfo.SchemaName;
                table2005.Schema = MetadataHelper.FindObject(new ObjectName(m_secondaryTableInfo.SchemaName), SqlTypes.Schema).Obj as ISql2005Schema;
            }

            // RebuildKey runs only after name, owner and schema are set. The table then takes a
            // fresh id from MetadataHelper, so it does not share the source table's id.
            SecondaryTable.RebuildKey();
            SecondaryTable.Id = MetadataHelper.NextObjectId;

            // Column ids are renumbered 1..n in split-definition order, whatever they were on the
            // source. Example: split columns Id and Notes become ColumnId 1 and 2. Entries whose
            // Column is not a SqlColumn are skipped and use no number.
            int colNo = 0;
            foreach (SplitColumnItem column in m_secondaryTableInfo.Columns)
            {
                SqlColumn sourceColumn = column.Column as SqlColumn;
                if (sourceColumn != null)
                {
                    SqlColumn newColumn = CloneColumn(sourceColumn, m_primaryTable, SecondaryTable);

                    // Seed and increment are held on the table object, so they are taken from the
                    // source table when the cloned column is an identity column.
                    if (newColumn.IsIdentity)
                    {
                        SecondaryTable.IdentIncr = m_primaryTable.IdentIncr;
                        SecondaryTable.IdentSeed = m_primaryTable.IdentSeed;
                    }
                    colNo++;
                    newColumn.ColumnId = colNo;

                    // Copied columns make up the secondary table's primary key below, and
                    // primary-key columns cannot be nullable. They are therefore forced NOT NULL
                    // and non-computed.
                    if (column.IsCopy)
                    {
                        newColumn.IsNullable = false;
                        newColumn.IsComputed = false;
                    }

                    SecondaryTable.AddColumn(newColumn);

                    // Extended properties of the cloned column are cloned again against the table.
                    // Those whose Level0Type is neither SCHEMA nor USER are left out.
                    foreach (SqlExProperty extProp in newColumn.ExProperties)
                    {
                        SqlExProperty newProperty = new SqlExProperty();
                        CloneSubObject(extProp, newProperty, SecondaryTable);
                        if (ChangeParentObjectOfExtendedProperty(newProperty, SecondaryTable))
                            SecondaryTable.AddExtendedProperty(newProperty);
                    }

                    // Copied columns are recorded pairwise: the source column in one list and its
                    // clone in the other. The foreign key and the primary key built later depend
                    // on this pairing.
                    if (column.IsCopy)
                    {
                        m_foreignColumnsOfSecondaryTable.Add(newColumn);
                        m_foreignColumnsOfPrimaryTable.Add(column.Column);
                    }
                }
            }

            // Only properties with an empty Level2Type are taken here. These belong to the table
            // itself; properties on a column or other sub-object travel with that object.
            foreach (SqlExProperty extProp in m_primaryTable.ExProperties)
            {
                if (string.IsNullOrEmpty(extProp.Level2Type as string))
                {
                    SqlExProperty newProperty = new SqlExProperty();
                    CloneSubObject(extProp, newProperty, SecondaryTable);

                    if (ChangeParentObjectOfExtendedProperty(newProperty, SecondaryTable))
                        SecondaryTable.AddExtendedProperty(newProperty);
                }
            }

            // Partition settings are copied only when both tables are 2005-style.
            Sql2005Table primaryTable2005 = m_primaryTable as Sql2005Table;

            if (primaryTable2005 != null && table2005 != null)
            {
                table2005.PartitionColumn = primaryTable2005.PartitionColumn;
                table2005.PartitionScheme = primaryTable2005.PartitionScheme;
            }

            // Every source permission is cloned, but only added when ChangeParentOfPermission
            // keeps it. Table-wide grants are always kept. Column grants are kept only when at
            // least one of their columns exists on the secondary table.
            foreach (SqlPermission pr in m_primaryTable.Permissions)
            {
                SqlPermission permission = RefactorTextObjectHelper.CreatePermission(SecondaryTable);
                CloneSubObject(pr, permission, SecondaryTable);

                if (ChangeParentOfPermission(pr, m_primaryTable, permission, SecondaryTable))
                    SecondaryTable.Permissions.Add(permission.CollectionKey, permission);
            }

            // Only table-level checks (no ColumnName) are handled here, and their columns come
            // from parsing the constraint's script. A warning is raised for each moved column, but
            // only when the action is Drop. Example: a check over one moved column and one column
            // that stays only on the primary table is dropped.
            foreach (SqlCheckConstraint check in m_primaryTable.Checks)
            {
                if (string.IsNullOrEmpty(check.ColumnName))
                {
                    List<string> columnDependencies = GetColumnDependencyOfCheckConstraint(check);
                    SubObjectAction action = GetColumnGroupAction(columnDependencies);
                    if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                    {
                        SecondaryTable.AddCheck(CloneCheckConstraint(check));
                    }

                    if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                    {
                        m_newPrimaryTable.RemoveSubObject(check);

                        foreach (string columnName in GetMovedColumns(columnDependencies))
                        {
                            string checkName = StringHelper.QuoteString(check.Name, StringHelper.QuoteType.SquareBracket);
                            string columnNameQuote = StringHelper.QuoteString(columnName, StringHelper.QuoteType.SquareBracket);

                            if (action == SubObjectAction.Drop)
                            {
                                AddWarning(Properties.SplitTableMessages.WARNING_DROP_CHECK_CONSTRAINT, m_primaryTable, checkName, check.Parent.QualifiedName, columnNameQuote);
                            }
                        }
                    }
                }
            }

            // Default constraints without a ColumnName are skipped. The others follow their single
            // column: Copy clones the constraint, Move clones it and removes the original, and
            // Drop logs a warning.
            foreach (SqlDefaultConstraint constraint in m_primaryTable.Defaults)
            {
                if (!string.IsNullOrEmpty(constraint.ColumnName))
                {
                    SubObjectAction action = GetColumnAction(constraint.ColumnName);
                    if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                    {
                        SecondaryTable.AddDefault(CloneDefaultConstraint(constraint));
                    }

                    if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                    {
                        m_newPrimaryTable.RemoveSubObject(constraint);
                    }

                    if (action == SubObjectAction.Drop)
                    {
                        string constraintName = StringHelper.QuoteString(constraint.Name, StringHelper.QuoteType.SquareBracket);
                        AddWarning(Properties.SplitTableMessages.WARNING_DROP_DEFAULT_CONSTRAINT, m_primaryTable, constraintName, constraint.Parent.QualifiedName, constraint.ColumnName);
                    }
                }
            }

            // The secondary table's primary key is named PK_<table>, clustered and unique. It
            // covers the copied columns in the order they were recorded, with KeyNo counting from
            // 0. Example: copied columns Id and Code give KeyNo 0 and 1 and Rows 2. With no copied
            // columns the key has no columns.
            SqlPrimaryKey key = RefactorTextObjectHelper.CreatePrimaryKey(SecondaryTable);
            key.Id = 1;
            key.Name = string.Format(CultureInfo.InvariantCulture, "PK_{0}", SecondaryTable.Name);
            key.Formater = SecondaryTable.Formater;
            key.Parent = SecondaryTable;
            key.IsClustered = true;
            key.IsUnique = true;

            int colIndex = 0;
            foreach (SqlColumn column in m_foreignColumnsOfSecondaryTable)
            {
                SqlIndexColumn indexColumn = RefactorTextObjectHelper.CreateIndexColumn(SecondaryTable);
                indexColumn.ColumnId = column.ColumnId;
                indexColumn.KeyNo = (short)colIndex;
                indexColumn.Name = column.Name;
                indexColumn.Formater = key.Formater;
                indexColumn.IsDescending = false;

                key.AddColumn(indexColumn);
                colIndex++;
            }
            key.Rows = colIndex;

            SecondaryTable.AddPrimaryKey(key);

            SecondaryTable.FileGroup = m_primaryTable.FileGroup;
            SecondaryTable.FileGroupId = m_primaryTable.FileGroupId;
            SecondaryTable.FileGroupImage = m_primaryTable.FileGroupImage;
            SecondaryTable.FileGroupImageId = m_primaryTable.FileGroupImageId;
            SecondaryTable.FileGroupImageName = m_primaryTable.FileGroupImageName;
            SecondaryTable.FileGroupName = m_primaryTable.FileGroupName;

            // Foreign keys are judged by all their FK columns together. Example: a key over
            // CustomerId and Region, where CustomerId is copied and Region stays only on the
            // primary table, gives None, so the key stays only on the primary table. If Region
            // were moved instead, the result would be Move.
            foreach (SqlForeignKey foreignKey in m_primaryTable.ForeignKeys)
            {
                SubObjectAction action = GetColumnGroupAction(GetSqlReferenceColumnNames(foreignKey.FKColumns));

                if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                {
                    SecondaryTable.AddForeignKey(CloneForeignKey(foreignKey));
                }

                if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                {
                    m_newPrimaryTable.RemoveSubObject(foreignKey);
                }

                if (action == SubObjectAction.Drop)
                {
                    string constraint = StringHelper.QuoteString(foreignKey.Name, StringHelper.QuoteType.SquareBracket);
                    AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "foreign key", constraint);
                }
            }

            // Indexes, XML indexes, unique constraints and statistics are judged over key,
            // included and filter columns, gathered by GetIndexedConstraintColumnNames. The clone
            // receives a flag telling whether the original also stays on the primary table.
            foreach (SqlIndex index in m_primaryTable.Indexes)
            {
                SubObjectAction action = GetColumnGroupAction(GetIndexedConstraintColumnNames(index));

                if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                {
                    SecondaryTable.AddIndex(CloneIndex(index, action == SubObjectAction.Copy));
                }

                if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                {
                    m_newPrimaryTable.RemoveSubObject(index);
                }

                if (action == SubObjectAction.Drop)
                {
                    string constraint = StringHelper.QuoteString(index.Name, StringHelper.QuoteType.SquareBracket);
                    AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "index", constraint);
                }
            }

            // XML indexes exist only on 2005-style tables, so both tables must be of that kind.
            if (primaryTable2005 != null && table2005 != null)
            {
                foreach (Sql2005XmlIndex index in primaryTable2005.XmlIndexes)
                {
                    SubObjectAction action = GetColumnGroupAction(GetIndexedConstraintColumnNames(index));

                    if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                    {
                        table2005.AddXmlIndex(CloneXmlIndex(index, action == SubObjectAction.Copy));
                    }

                    if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                    {
                        m_newPrimaryTable.RemoveSubObject(index);
                    }

                    if (action == SubObjectAction.Drop)
                    {
                        string constraint = StringHelper.QuoteString(index.Name, StringHelper.QuoteType.SquareBracket);
                        AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "xml index", constraint);
                    }
                }
            }

            foreach (SqlUnique unique in m_primaryTable.Uniques)
            {
                SubObjectAction action = GetColumnGroupAction(GetIndexedConstraintColumnNames(unique));

                if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                {
                    SecondaryTable.AddUnique(CloneUnique(unique, action == SubObjectAction.Copy));
                }

                if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                {
                    m_newPrimaryTable.RemoveSubObject(unique);
                }

                if (action == SubObjectAction.Drop)
                {
                    string constraint = StringHelper.QuoteString(unique.Name, StringHelper.QuoteType.SquareBracket);
                    AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "unique constraint", constraint);
                }
            }

            foreach (SqlStatistics statistics in m_primaryTable.Statistics)
            {
                SubObjectAction action = GetColumnGroupAction(GetIndexedConstraintColumnNames(statistics));

                if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                {
                    SecondaryTable.AddStatistics(CloneStatisitcs(statistics, action == SubObjectAction.Copy));
                }

                if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                {
                    m_newPrimaryTable.RemoveSubObject(statistics);
                }

                if (action == SubObjectAction.Drop)
                {
                    string constraint = StringHelper.QuoteString(statistics.Name, StringHelper.QuoteType.SquareBracket);
                    AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "statistics", constraint);
                }
            }

            // Bound defaults and rules follow their single column in the same way as default
            // constraints do.
            foreach (SqlBoundDefault def in m_primaryTable.BoundDefaults)
            {
                SubObjectAction action = GetColumnAction(def.ColumnName);
                if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                {
                    SecondaryTable.AddBoundDefault(CloneBoundDefault(def));
                }

                if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                {
                    m_newPrimaryTable.RemoveSubObject(def);
                }

                if (action == SubObjectAction.Drop)
                {
                    string constraint = StringHelper.QuoteString(def.Name, StringHelper.QuoteType.SquareBracket);
                    AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "bound default", constraint);
                }
            }

            foreach (SqlBoundRule rule in m_primaryTable.BoundRules)
            {
                SubObjectAction action = GetColumnAction(rule.ColumnName);
                if (action == SubObjectAction.Copy || action == SubObjectAction.Move)
                {
                    SecondaryTable.AddBoundRule(CloneBoundRule(rule));
                }

                if (action == SubObjectAction.Drop || action == SubObjectAction.Move)
                {
                    m_newPrimaryTable.RemoveSubObject(rule);
                }

                if (action == SubObjectAction.Drop)
                {
                    string constraint = StringHelper.QuoteString(rule.Name, StringHelper.QuoteType.SquareBracket);
                    AddWarning(Properties.SplitTableMessages.WARNING_DROP_SUB_OBJECT, m_newPrimaryTable, "bound rule", constraint);
                }
            }

            Summary tableSummary = new Summary(SecondaryTable.Formater.GetSummaryForObject(ScriptActionType.crt, SecondaryTable), ScriptActionType.crt, SecondaryTable);
            // The table body is scripted before its sub-objects.
            string tableScript = SecondaryTable.ScriptTableBody();
            DataManipulationItemsToStart.Add(new ScriptItem(tableScript, tableSummary));

            // The primary key gets a script of its own only when the source server version is
            // below 120. Otherwise no separate item is added for it.
            foreach (SqlPrimaryKey pk in SecondaryTable.PrimaryKeys)
            {
                if (m_sourceScripting.Description.ServerVersion < 120)
                {
                    AddDataItemForSubObject(pk, ScriptActionType.ext);
                }
            }

            // Each remaining sub-object gets one ScriptItem built from its own ScriptCreate text.
            // The action type passed only changes the summary.
            foreach (SqlCheckConstraint check in SecondaryTable.Checks)
            {
                AddDataItemForSubObject(check, ScriptActionType.ext);
            }

            foreach (SqlDefaultConstraint constraint in SecondaryTable.Defaults)
            {
                AddDataItemForSubObject(constraint, ScriptActionType.ext);
            }

            // Unique constraints are scripted separately only when script compatibility is below
            // SQL Server 2005.
            if (SecondaryTable.Formater.Options.ScriptCompatibility < RefactoreSqlServerVersions.sql2005)
            {
                foreach (SqlUnique unique in SecondaryTable.Uniques)
                {
                    AddDataItemForSubObject(unique, ScriptActionType.ext);
                }
            }

            foreach (SqlIndex index in SecondaryTable.Indexes)
            {
                AddDataItemForSubObject(index, ScriptActionType.crt);
            }

            if (table2005 != null)
            {
                foreach (Sql2005XmlIndex index in table2005.XmlIndexes)
                {
                    AddDataItemForSubObject(index, ScriptActionType.crt);
                }
            }

            foreach (SqlStatistics stat in SecondaryTable.Statistics)
            {
                AddDataItemForSubObject(stat, ScriptActionType.crt);
            }

            foreach (SqlBoundDefault def in SecondaryTable.BoundDefaults)
            {
                AddDataItemForSubObject(def, ScriptActionType.del);
            }

            foreach (SqlBoundRule rule in SecondaryTable.BoundRules)
            {
                AddDataItemForSubObject(rule, ScriptActionType.del);
            }

            foreach (SqlForeignKey foreignKey in SecondaryTable.ForeignKeys)
            {
                AddDataItemForSubObject(foreignKey, ScriptActionType.crt);
            }

            foreach (SqlPermission permission in SecondaryTable.Permissions)
            {
                AddDataItemForSubObject(permission, ScriptActionType.ext);
            }

            foreach (SqlExProperty exProperty in SecondaryTable.ExProperties)
            {
                AddDataItemForSubObject(exProperty, ScriptActionType.crt);
            }
        }

        /// <summary>
        /// Factory, and the only way to create an instance. It captures the split definition, the
        /// source table and its counterpart in MetadataHelper. It then derives PrimaryTableColumns
        /// and m_secondaryTableColumns and decides whether INSERT rewriting is allowed. Example:
        /// source columns Id, Name and Photo, with Id copied and Photo moved, give
        /// PrimaryTableColumns Id and Name, and secondary columns Id and Photo.
        /// </summary>
        internal static SplitTableHelper CreateSplitTableHelper(SqlTable primaryTable, SecondaryTable secondaryTableInfo, MetadataHelper metadataHelper, IProgressInfo progressInfo, FormattingLogger logger, ProcessRefactoringError processError, RefactorOutputOptions outputOption)
        {
            var helper = new SplitTableHelper(metadataHelper, progressInfo, logger, processError, outputOption);

            helper.m_secondaryTableInfo = secondaryTableInfo;
            helper.m_primaryTable = primaryTable;
            helper.m_newPrimaryTable = helper.FindNewSqlObject(primaryTable, SqlTypes.Table) as SqlTable;

            foreach (SqlColumn column in primaryTable.Columns)
            {
                helper.PrimaryTableColumns.Add(column.Name);
            }
            // Rewriting starts out allowed. It is switched off below when a copied column is an
            // identity or computed column, because an ordinary INSERT cannot simply supply values
            // for such a column in both tables.
            helper.m_allowProcessInsertStatement = true;

            foreach (SplitColumnItem item in secondaryTableInfo.Columns)
            {
                helper.m_secondaryTableColumns.Add(item.Column.Name);

                // Moved columns leave the primary list, while copied columns remain in both lists.
                if (!item.IsCopy)
                {
                    helper.PrimaryTableColumns.Remove(item.Column.Name);
                }
                else if (item.Column.IsIdentity || item.Column.IsComputed)
                {
                    helper.m_allowProcessInsertStatement = false;
                }
            }

            // Both parts are quoted with square brackets, giving for example [dbo].[OrderNotes].
            helper.m_secondaryTableName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
                StringHelper.QuoteString(helper.m_secondaryTableInfo.SchemaName, StringHelper.QuoteType.SquareBracket), StringHelper.QuoteString(helper.m_secondaryTableInfo.TableName, StringHelper.QuoteType.SquareBracket));

            return helper;
        }

        /// <summary>
        /// Finds which columns each computed column of the table depends on. The table's CREATE
        /// script is parsed into the shared Parser, the dependency refactor runs over nodes of
        /// symbol 1895, and the context collects the result. A parse that yields no root token
        /// gives an empty dictionary. Each Parser.Run replaces the tree left by the previous run.
        /// </summary>
        internal Dictionary<string, List<string>> GetColumnDependecyOfComputedColumn(SqlTable table)
        {
            string sql;
            table.ScriptCreate(out sql);
            Parser.Run(sql, DataSource.SqlText);
            if (Parser.RootToken == null)
                return new Dictionary<string, List<string>>();

            RefactorEntryList refactors = new RefactorEntryList();
            refactors.Add(new RefactorEntry(1895,
                new ColumnDependencyOfComputedColumnsRefactor(Logger)));

            RefactorContext context = new RefactorContext() { MetadataHelper = MetadataHelper };
            ComputedColumnsDependenciesContext globalContext = new ComputedColumnsDependenciesContext(this, table);
            InternalProcessTextObject(Parser.RootToken, refactors, context, globalContext);
            return globalContext.ColumnsDependencies;
        }

        /// <summary>
        /// Collects the columns a check constraint uses by parsing its CREATE script. The
        /// dependency refactor is registered only when obj is a SqlCheckConstraint. The object's
        /// parent is handed to the collecting context.
        /// </summary>
        internal List<string> GetColumnDependencyOfCheckConstraint(ISqlSubObject obj)
        {
            string sql;
            obj.ScriptCreate(out sql);
            Parser.Run(sql, DataSource.SqlText);
            if (Parser.RootToken == null)
                return new List<string>();

            RefactorEntryList refactors = new RefactorEntryList();

            if (obj is SqlCheckConstraint)
            {
                refactors.Add(new RefactorEntry(1907, new CheckConstraintColumnDependenciesRefactor(Logger)));
            }

            RefactorContext context = new RefactorContext() { MetadataHelper = MetadataHelper };
            DmlTriggerColumnDependenciesContext globalContext = new DmlTriggerColumnDependenciesContext(this, obj.Parent as SqlObject);
            InternalProcessTextObject(Parser.RootToken, refactors, context, globalContext);
            return globalContext.ColumnsDependencies;
        }

        /// <summary>
        /// Collects the columns a DML trigger depends on. One shared
        /// SelectStatementDependenciesRefactor is registered for several statement symbols,
        /// including 2330, which ProcessInsertStatement treats as an INSERT. Wildcard expansion is
        /// also registered, for symbol 1942.
        /// </summary>
        internal List<string> GetColumnDependencyOfDmlTrigger(SqlTrigger triger)
        {
            string sql;
            triger.ScriptCreate(out sql);
            Parser.Run(sql, DataSource.SqlText);
            if (Parser.RootToken == null)
                return new List<string>();

            RefactorEntryList refactors = new RefactorEntryList();
            SelectStatementDependenciesRefactor trigerSelectRefactor = new SelectStatementDependenciesRefactor(Logger);
            refactors.Add(new RefactorEntry(2568, trigerSelectRefactor));
            refactors.Add(new RefactorEntry(2741, trigerSelectRefactor));
            refactors.Add(new RefactorEntry(2131, trigerSelectRefactor));
            refactors.Add(new RefactorEntry(2713, trigerSelectRefactor));
            refactors.Add(new RefactorEntry(2370, trigerSelectRefactor));
            refactors.Add(new RefactorEntry(2330, trigerSelectRefactor));

            ExpandWildcardsInTrigger expandTriggerWildcard = new ExpandWildcardsInTrigger(Logger);
            refactors.Add(new RefactorEntry(1942, expandTriggerWildcard));

            RefactorContext context = new RefactorContext() { MetadataHelper = MetadataHelper };
            DmlTriggerColumnDependenciesContext globalContext = new DmlTriggerColumnDependenciesContext(this, triger);
            InternalProcessTextObject(Parser.RootToken, refactors, context, globalContext);
            return globalContext.ColumnsDependencies;
        }

        /// <summary>
        /// Adds no entries of its own to the base list.
        /// </summary>
        internal override RefactorEntryList GetRefactorList()
        {
            return base.GetRefactorList();
        }

        /// <summary>
        /// False for xml, text, ntext and image, types that SQL Server cannot compare. Before 2005,
        /// IsUniqueness therefore omits DISTINCT when a copied column has one of these types.
        /// </summary>
        internal bool IsComparableType(string nativeTypeName)
        {
            return !MetadataHelper.EqualsString(nativeTypeName, "xml") &&
                !MetadataHelper.EqualsString(nativeTypeName, "text") &&
                !MetadataHelper.EqualsString(nativeTypeName, "ntext") &&
                !MetadataHelper.EqualsString(nativeTypeName, "image");
        }

        /// <summary>
        /// Builds a SELECT that rebuilds the original rows from the two tables after the split.
        /// Moved columns are read from the secondary table (alias source), and all others from the
        /// primary table (alias main_source), joined on the copied columns. Example: for table
        /// T(Id, A, B) with Id copied, B moved and an inner join, the result is "SELECT * FROM
        /// (SELECT main_source.Id, main_source.A, source.B FROM &lt;T&gt; AS main_source INNER JOIN
        /// [dbo].[S] AS source ON source.Id = main_source.Id) AS T". The parsed result is stored
        /// for the source table.
        /// </summary>
        internal void PrepareSelectScript()
        {
            StringBuilder fields = new StringBuilder();
            foreach (IColumn col in m_primaryTable.Columns)
            {
                bool isFound = false;
                foreach (SplitColumnItem item in m_secondaryTableInfo.Columns)
                {
                    if (!item.IsCopy && MetadataHelper.EqualsString(col.Name, item.Column.Name))
                    {
                        isFound = true;
                        break;
                    }
                }

                string columnText = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", isFound ? "source" : "main_source", StringHelper.EscapeStringIfNeed(col.Name));

                if (fields.Length > 0)
                    fields.Append(", ");
                fields.Append(columnText);
            }

            // Each copied column adds "source.c = main_source.c", joined by AND. Example: Id and
            // Code give " source.Id = main_source.Id AND source.Code = main_source.Code", with a
            // leading space.
            string onClause = string.Empty;
            foreach (SplitColumnItem column in m_secondaryTableInfo.Columns)
            {
                if (column.IsCopy)
                {
                    if (onClause.Length > 0)
                        onClause = string.Format(CultureInfo.InvariantCulture, "{0} {1}", onClause, "AND");
                    onClause = string.Format(CultureInfo.InvariantCulture, "{0} {1}.{2} = {3}.{4}",
                        onClause, "source", StringHelper.EscapeStringIfNeed(column.Column.Name), "main_source", StringHelper.EscapeStringIfNeed(column.Column.Name));
                }
            }

            string mainSource = StringHelper.EscapeStringIfNeed(m_primaryTable.Name);

            // A JoinType other than the three listed leaves the string null. Null formats as empty
            // text, which gives a plain JOIN.
            string joinTypeString = null;
            switch (m_secondaryTableInfo.JoinType)
            {
                case JoinType.Inner: joinTypeString = "INNER"; break;
                case JoinType.Left: joinTypeString = "LEFT OUTER"; break;
                case JoinType.Right: joinTypeString = "RIGHT OUTER"; break;
            }

            string selectString = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM (SELECT {0} FROM {1} AS {2} {7} JOIN {3} AS {4} ON {5}) AS {6} ", fields, m_primaryTable.QualifiedName, "main_source", m_secondaryTableName, "source", onClause, mainSource, joinTypeString);
            Parser.Run(selectString, DataSource.SqlText);
            // Parse errors are reported through InternalProcessError, and nothing is stored.
            if (Parser.Errors.Count > 0)
            {
                foreach (ParserError error in Parser.Errors)
                {
                    InternalProcessError(error.Message);
                }
                return;
            }

            // In the first token of symbol 2674, the direct child of symbol 1650 is what gets
            // stored in updateDataScriptStorage under the source table. ProcessInsertStatement
            // looks it up there. When that child is absent, nothing is stored.
            var topSelectStatement = Parser.RootToken.FindToken(new int[] { 2674 }, null, new int[] { 2674 });
            Token rigthMostTerminal = topSelectStatement.AsNonterminal.FindTokenNonRecursive(new int[] { 1650 });
            if (rigthMostTerminal != null)
                updateDataScriptStorage.Add(m_primaryTable, null, rigthMostTerminal.AsNonterminal);
        }

        /// <summary>
        /// Drops every trigger of the new primary table that uses a column missing from
        /// PrimaryTableColumns. Triggers are collected first and removed afterwards, so the
        /// collection is not changed while it is being enumerated. Each dropped trigger is recorded
        /// in DroppedObjects as the source-side object with the same id, warned about, and removed
        /// from the table and from the scripting collections. Nothing happens when the new primary
        /// table was not found.
        /// </summary>
        internal void ProcessDmlTrigges()
        {
            if (m_newPrimaryTable != null)
            {
                List<SqlObject> triggerForDelete = new List<SqlObject>();
                foreach (SqlTrigger trigger in m_newPrimaryTable.Triggers)
                {
                    // One missing column is enough: the break stops checking the rest of this
                    // trigger's columns.
                    foreach (string column in GetColumnDependencyOfDmlTrigger(trigger))
                    {
                        bool isFound = false;
                        foreach (string item in PrimaryTableColumns)
                        {
                            if (MetadataHelper.EqualsString(item, column))
                            {
                                isFound = true;
                                break;
                            }
                        }
                        if (!isFound)
                        {
                            triggerForDelete.Add(trigger);
                            break;
                        }
                    }
                }
                foreach (SqlTrigger trigger in triggerForDelete)
                {
                    DroppedObjects.Add(m_sourceScripting.GetTopObjectById(trigger.Id));

                    AddWarning(Properties.SplitTableMessages.WARNING_TRIGGER_WILL_BE_DROPPED, trigger, trigger.QualifiedName, trigger.ParentQualifiedName);
                    m_newPrimaryTable.Triggers.Remove(trigger.Id);
                    MetadataHelper.Scripting.RemoveObjFromCollections(trigger);
                }
            }
        }

        /// <summary>
        /// Removes moved (non-copy) columns from the new primary table, matching names through
        /// MetadataHelper.EqualsString. The columns are gathered first so the Columns collection is
        /// not modified while it is enumerated. Copied columns stay.
        /// </summary>
        internal void RemoveMovedColumns()
        {
            List<SqlColumn> columns = new List<SqlColumn>();
            foreach (SplitColumnItem item in m_secondaryTableInfo.Columns)
            {
                if (!item.IsCopy)
                {
                    foreach (SqlColumn newPrimary in m_newPrimaryTable.Columns)
                    {
                        if (MetadataHelper.EqualsString(newPrimary.Name, item.Column.Name))
                        {
                            columns.Add(newPrimary);
                            break;
                        }
                    }
                }
            }

            // Remove columns
            foreach (SqlColumn column in columns)
            {
                m_newPrimaryTable.RemoveColumn(column);
            }

            m_newPrimaryTable.Columns.ColList = null;
        }

        /// <summary>
        /// Scripts a sub-object of the secondary table with ScriptCreate and appends it to
        /// DataManipulationItemsToStart. actionType only selects the summary text and type.
        /// </summary>
        private void AddDataItemForSubObject(SqlSubObject subObject, ScriptActionType actionType)
        {
            string script;
            subObject.ScriptCreate(out script);
            Summary summary = new Summary(SecondaryTable.Formater.GetSummaryForObject(actionType, subObject), actionType, SecondaryTable);
            DataManipulationItemsToStart.Add(new ScriptItem(script, summary));
        }

        /// <summary>
        /// Builds the foreign key through CreateForeignKeyForSplitTable, with the name from
        /// GetForeignKeyName, and appends its CREATE script to DataManipulationItemsToEnd. The
        /// summary is attributed to SecondaryTable, whichever table holds the key.
        /// </summary>
        private void AddForeignKey(SqlTable fkTable, SqlTable refTable, IEnumerable<string> fkColumnNames, IEnumerable<string> refColumnNames)
        {
            SqlForeignKey foreignKey = CreateForeignKeyForSplitTable(fkTable, refTable, fkColumnNames, refColumnNames, GetForeignKeyName(fkTable, refTable));
            string script;
            foreignKey.ScriptCreate(out script);
            Summary foreignKeySummary = new Summary(foreignKey.Formater.GetSummaryForObject(ScriptActionType.crt, foreignKey), ScriptActionType.crt, SecondaryTable);
            DataManipulationItemsToEnd.Add(new ScriptItem(script, foreignKeySummary));
        }

        /// <summary>
        /// Converts both column lists to names, keeping their order so that position i in one pairs
        /// with position i in the other.
        /// </summary>
        private void AddForeignKey(SqlTable fkTable, SqlTable refTable, List<SqlColumn> fkColumns, List<SqlColumn> refColumns)
        {
            List<string> fkColumnNames = new List<string>();
            foreach (SqlColumn column in fkColumns)
            {
                fkColumnNames.Add(column.Name);
            }
            List<string> refColumnNames = new List<string>();
            foreach (SqlColumn column in refColumns)
            {
                refColumnNames.Add(column.Name);
            }

            AddForeignKey(fkTable, refTable, fkColumnNames, refColumnNames);
        }

        /// <summary>
        /// Re-points a cloned extended property at newParent when its level 0 type is SCHEMA or
        /// USER, compared without regard to case. Level 0 becomes the schema for schema-scoped
        /// objects, or the owner otherwise, and level 1 becomes the new table name. Any other level
        /// 0 type returns false, and callers then do not add the property.
        /// </summary>
        private static bool ChangeParentObjectOfExtendedProperty(SqlExProperty exProperty, SqlObject newParent)
        {
            ISql2005SchemaScopedObject schemaScopedObject = newParent as ISql2005SchemaScopedObject;
            if (string.Equals(exProperty.Level0Type as string, "SCHEMA", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(exProperty.Level0Type as string, "USER", StringComparison.OrdinalIgnoreCase))
            {
                exProperty.Level0Name = schemaScopedObject != null ? schemaScopedObject.SchemaName : newParent.Owner;
                exProperty.Level1Name = newParent.Name;
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps a cloned permission's column bitmap from the source table to the new one. A null or
        /// all-zero bitmap means no column-level grant, so the permission is kept unchanged.
        /// Otherwise the bitmap is cleared, and for each source column granted in oldPermission,
        /// the same-named column on newParent (exact, case-sensitive match) has its bit set by its
        /// new ColumnId. Example: Price with ColumnId 5 that becomes ColumnId 2 sets bit 2 of byte
        /// 0.
        /// </summary>
        private static bool ChangeParentOfPermission(SqlPermission oldPermission, ISecuredObject oldParent, SqlPermission permission, ISecuredObject newParent)
        {
            if (permission.ColumnsBitMap == null)
                return true;

            if (Array.TrueForAll(permission.ColumnsBitMap, delegate(byte value) { return value == 0; }))
                return true;

            Sql2005Permission permission2005 = permission as Sql2005Permission;

            for (int i = 0; i < permission.ColumnsBitMap.Length; i++)
            {
                permission.ColumnsBitMap[i] = 0;
            }

            bool result = false;

            foreach (SqlColumn oldColumn in oldParent.Columns)
            {
                if (oldPermission.CheckBit(oldColumn.ColumnId))
                {
                    SqlColumn newColumn = null;

                    foreach (SqlColumn column in newParent.Columns)
                    {
                        if (string.Equals(column.Name, oldColumn.Name, StringComparison.Ordinal))
                        {
                            newColumn = column;
                            break;
                        }
                    }

                    // A granted column that does not exist on the new table is simply left out. If
                    // no granted column maps, result stays false and the caller discards the
                    // permission.
                    if (newColumn != null)
                    {
                        result = true;

                        SetBit(permission.ColumnsBitMap, newColumn.ColumnId);

                        if (permission2005 != null)
                            permission2005.AddColumn(newColumn);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Clones the bound default onto SecondaryTable and keeps its name, unlike checks and
        /// default constraints.
        /// </summary>
        private SqlBoundDefault CloneBoundDefault(SqlBoundDefault boundDefault)
        {
            SqlBoundDefault newBoundDefault = new SqlBoundDefault();
            CloneSubObject(boundDefault, newBoundDefault, SecondaryTable);
            return newBoundDefault;
        }

        private SqlBoundRule CloneBoundRule(SqlBoundRule boundRule)
        {
            SqlBoundRule newBoundRule = new SqlBoundRule();
            CloneSubObject(boundRule, newBoundRule, SecondaryTable);
            return newBoundRule;
        }

        /// <summary>
        /// The clone's name gets "_&lt;secondary table name&gt;" appended. Example: CK_Price for
        /// table OrderLines2 becomes CK_Price_OrderLines2, which differs from the original that may
        /// stay on the primary table. The key is then rebuilt and the extended properties are
        /// renamed to match.
        /// </summary>
        private SqlCheckConstraint CloneCheckConstraint(SqlCheckConstraint checkConstraint)
        {
            SqlCheckConstraint newCheckConstraint = new SqlCheckConstraint();
            CloneSubObject(checkConstraint, newCheckConstraint, SecondaryTable);
            newCheckConstraint.Name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", checkConstraint.Name, SecondaryTable.Name);
            newCheckConstraint.RebuildKey();

            FixSubObjectNameInExtendedProperties(newCheckConstraint);

            return newCheckConstraint;
        }

        /// <summary>
        /// Renamed with the secondary table name as a suffix, like check clones, so the clone does
        /// not share a name with a constraint that may stay on the primary table.
        /// </summary>
        private SqlDefaultConstraint CloneDefaultConstraint(SqlDefaultConstraint defaultConstraint)
        {
            SqlDefaultConstraint newDefaultConstraint = new SqlDefaultConstraint();
            CloneSubObject(defaultConstraint, newDefaultConstraint, SecondaryTable);
            newDefaultConstraint.Name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", defaultConstraint.Name, SecondaryTable.Name);
            newDefaultConstraint.RebuildKey();

            FixSubObjectNameInExtendedProperties(newDefaultConstraint);

            return newDefaultConstraint;
        }

        /// <summary>
        /// Clones the key onto SecondaryTable and re-resolves the referenced table by name through
        /// MetadataHelper, which gives null if it is not found. It appends "_&lt;secondary table
        /// name&gt;" to the name and gives every FK and referenced column the key's formatter.
        /// </summary>
        private SqlForeignKey CloneForeignKey(SqlForeignKey foreignKey)
        {
            SqlForeignKey newForeignKey = new SqlForeignKey();
            CloneSubObject(foreignKey, newForeignKey, SecondaryTable);
            newForeignKey.RefTable = FindNewSqlObject(foreignKey.RefTable, SqlTypes.Table);
            newForeignKey.Name = foreignKey.Name + "_" + SecondaryTable.Name;

            foreach (SqlReferenceColumn column in newForeignKey.FKColumns)
            {
                column.Formater = newForeignKey.Formater;
            }

            foreach (SqlReferenceColumn column in newForeignKey.RefColumns)
            {
                column.Formater = newForeignKey.Formater;
            }

            FixSubObjectNameInExtendedProperties(newForeignKey);

            return newForeignKey;
        }

        /// <summary>
        /// Index, statistics, unique and XML index clones are all made the same way: created for
        /// SecondaryTable, filled by CloneSubObject, then passed with the copy flag to
        /// CloneIndexedConstraint.
        /// </summary>
        private SqlIndex CloneIndex(SqlIndex index, bool copy)
        {
            SqlIndex newIndex = RefactorTextObjectHelper.CreateIndex(SecondaryTable);
            CloneSubObject(index, newIndex, SecondaryTable);
            CloneIndexedConstraint(index, newIndex, copy);
            return newIndex;
        }

        private SqlStatistics CloneStatisitcs(SqlStatistics statistics, bool copy)
        {
            SqlStatistics newStatistics = RefactorTextObjectHelper.CreateStatistics(SecondaryTable);
            CloneSubObject(statistics, newStatistics, SecondaryTable);
            CloneIndexedConstraint(statistics, newStatistics, copy);
            return newStatistics;
        }

        /// <summary>
        /// Deep-copies a sub-object by writing it to XML in memory and reading it back into
        /// newSubObject. Parent and Formater are set before FromXml, so the XML is read in the new
        /// table's context. They are set again afterwards, so the clone is attached to parent
        /// whatever the XML held. Finally, every extended property of the clone is re-pointed at
        /// the parent's owner and name for levels 0 and 1.
        /// </summary>
        private static void CloneSubObject(SqlSubObject sqlSubObject, SqlSubObject newSubObject, SqlObject parent)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = false;
            XmlWriter writer = XmlWriter.Create(stream, settings);
            sqlSubObject.ToXml(writer);
            writer.Close();

            // Rewinds the stream so the reader starts at the beginning of the document just
            // written.
            stream.Seek(0, SeekOrigin.Begin);

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreComments = true;
            readerSettings.IgnoreWhitespace = true;
            XmlReader reader = XmlReader.Create(stream, readerSettings);
            reader.MoveToContent();

            newSubObject.Parent = parent;
            newSubObject.Formater = parent.Formater;
            newSubObject.FromXml(reader);
            reader.Close();
            newSubObject.Parent = parent;
            newSubObject.Formater = parent.Formater;

            string parentOwner = newSubObject.ParentOwnerName;
            string parentName = newSubObject.ParentName;

            foreach (SqlExProperty exProperty in newSubObject.ExProperties)
            {
                exProperty.Level0Name = parentOwner;
                exProperty.Level1Name = parentName;
            }
        }

        private SqlUnique CloneUnique(SqlUnique unique, bool copy)
        {
            SqlUnique newUnique = RefactorTextObjectHelper.CreateUnique(SecondaryTable);
            CloneSubObject(unique, newUnique, SecondaryTable);
            CloneIndexedConstraint(unique, newUnique, copy);
            return newUnique;
        }

        private Sql2005XmlIndex CloneXmlIndex(Sql2005XmlIndex index, bool copy)
        {
            Sql2005XmlIndex newIndex = RefactorTextObjectHelper.CreateXmlIndex(SecondaryTable);
            CloneSubObject(index, newIndex, SecondaryTable);
            CloneIndexedConstraint(index, newIndex, copy);
            return newIndex;
        }

        /// <summary>
        /// Builds an enabled, checked foreign key with no cascades and no NOT FOR REPLICATION, on
        /// fkTable and referencing refTable. RefKeyId is one more than the highest RefKeyId among
        /// fkTable's existing foreign keys, or 1 when there are none. Example: existing values 1
        /// and 3 give 4. Columns are numbered from 1 in the order given, so the two name sequences
        /// must align position by position.
        /// </summary>
        private SqlForeignKey CreateForeignKeyForSplitTable(SqlTable fkTable, SqlTable refTable, IEnumerable<string> fkColumnNames, IEnumerable<string> refColumnNames, string name)
        {
            SqlForeignKey foreignKey = new SqlForeignKey();
            foreignKey.WithNoCheck = false;
            foreignKey.NotForReplication = false;
            foreignKey.DeleteCascade = false;
            foreignKey.UpdateCascade = false;
            foreignKey.IsDisabled = false;
            foreignKey.Id = MetadataHelper.NextObjectId;
            foreignKey.Name = name;
            foreignKey.Parent = fkTable;
            foreignKey.RefTable = refTable;

            int refKeyId = 1;
            foreach (SqlForeignKey key in fkTable.ForeignKeys)
            {
                if (refKeyId <= key.RefKeyId)
                    refKeyId = key.RefKeyId + 1;
            }

            foreignKey.RefKeyId = refKeyId;
            foreignKey.Formater = refTable.Formater;

            int colIndex = 0;
            foreach (string colName in fkColumnNames)
            {
                colIndex++;
                foreignKey.AddFKColumn(colIndex, colName);
            }

            colIndex = 0;
            foreach (string colName in refColumnNames)
            {
                colIndex++;
                foreignKey.AddRefColumn(colIndex, colName);
            }

            return foreignKey;
        }

        /// <summary>
        /// Removes the tokens at the given indexes. Along with each token it removes a neighbouring
        /// terminal of symbol 20: the one before the token if it has that symbol, otherwise the one
        /// after, if that one does. The indexes refer to the tokens list, which this method never
        /// changes, so every index stays valid.
        /// </summary>
        private static void DeleteTokens(IEnumerable<int> deletedIndexes, List<Token> tokens)
        {
            foreach (int index in deletedIndexes)
            {
                Token token = tokens[index];
                TerminalToken terminalToken = GetPreviousTerminal(token);
                if (terminalToken == null || terminalToken.Symbol.Index != 20)
                    terminalToken = GetNextTerminal(token);

                ParsedTreeHelper.RemoveToken(token, false);
                if (terminalToken != null && terminalToken.Symbol.Index == 20)
                {
                    ParsedTreeHelper.RemoveToken(terminalToken, false);
                }
            }
        }

        /// <summary>
        /// Expands wildcards in statement. When a trigger's table is given, a data source for it is
        /// registered under the aliases inserted and deleted, so those trigger pseudo-tables
        /// resolve to that table's columns.
        /// </summary>
        private void ExpandWildcards(NonterminalToken statement, SqlObject insertedDeletedDs)
        {
            ExpandWildcardsInSelect expand = new ExpandWildcardsInSelect(Logger);
            GlobalRefactorContext globalContext = new GlobalRefactorContext();
            RefactorContext context = new RefactorContext { MetadataHelper = MetadataHelper };

            if (insertedDeletedDs != null)
            {
                SelsaRen.Common.Refactoring.Helpers.DataSource dataSource = new SelsaRen.Common.Refactoring.Helpers.DataSource(ObjectName.GetObjectName(insertedDeletedDs), MetadataHelper);
                dataSource.AddAlias("inserted");
                dataSource.AddAlias("deleted");

                RefactorHelper.AddDataSource(dataSource, globalContext, context);
            }

            expand.RunFormat(statement, context, globalContext);
        }

        /// <summary>
        /// Resolves the object with the same name and type in MetadataHelper, or returns null if
        /// there is none.
        /// </summary>
        private SqlObject FindNewSqlObject(ISqlObject sqlObject, SqlTypes types)
        {
            ObjectItem item = MetadataHelper.FindObject(ObjectName.GetObjectName(sqlObject), types);
            if (item != null)
                return item.Obj;
            return null;
        }

        /// <summary>
        /// Sets the level 2 name of each extended property to the sub-object's current name, so a
        /// renamed clone's properties follow the new name. A null sub-object is ignored.
        /// </summary>
        private static void FixSubObjectNameInExtendedProperties(SqlSubObject subObject)
        {
            if (subObject != null)
            {
                string name = subObject.Name;
                foreach (SqlExProperty extProp in subObject.ExProperties)
                {
                    extProp.Level2Name = name;
                }
            }
        }

        /// <summary>
        /// Builds a ";" terminal of symbol 25 wrapped in a nonterminal of symbol 2478.
        /// ProcessInsertStatement places it after a cloned statement.
        /// </summary>
        private NonterminalToken GenerateQueryTerminator()
        {
            TerminalToken eot = new TerminalToken(GrammarLoader.Grammar.GetSymbolTable()[25], ";", new Location(), new SelsaRen.Common.GrammarParser.Garbages.GarbageContainer());
            SimpleArray<Token> tokens = new SimpleArray<Token>(1);
            tokens.Add(eot);
            return new NonterminalToken(GrammarLoader.Grammar.GetSymbolTable()[2478], tokens, false);
        }

        /// <summary>
        /// Returns Copy or Move for a column in the split definition, according to its IsCopy flag,
        /// and None for a column that is not in it. Names are compared through
        /// MetadataHelper.EqualsString.
        /// </summary>
        private SubObjectAction GetColumnAction(string columnName)
        {
            foreach (SplitColumnItem column in m_secondaryTableInfo.Columns)
            {
                if (MetadataHelper.EqualsString(columnName, column.Column.Name))
                {
                    return column.IsCopy ? SubObjectAction.Copy : SubObjectAction.Move;
                }
            }
            return SubObjectAction.None;
        }

        /// <summary>
        /// Gets the column group action.
        /// </summary>
        /// <param name="columnNames">The column names.</param>
        private SubObjectAction GetColumnGroupAction(IEnumerable<string> columnNames)
        {
            // needMove stays true only when no column is moved. needCopy ends true only when some
            // column is copied or moved and none stays only on the primary table. Results: all
            // None gives None, all Copy gives Copy, all Move gives Move, Copy with Move gives
            // Move, Copy with None gives None, and Move with None gives Drop, in any order. An
            // empty list leaves both null and gives Drop.
            bool? needMove = null;
            bool? needCopy = null;
            foreach (string columnName in columnNames)
            {
                switch (GetColumnAction(columnName))
                {
                    case SubObjectAction.None:
                        if (needMove == null)
                            needMove = true;
                        needCopy = false;
                        break;
                    case SubObjectAction.Copy:
                        if (needMove == null)
                            needMove = true;
                        if (needCopy == null)
                        {
                            needCopy = true;
                        }
                        break;
                    case SubObjectAction.Move:
                        needMove = false;

                        if (needCopy == null)
                        {
                            needCopy = true;
                        }
                        break;
                    case SubObjectAction.Drop:
                        needMove = false;
                        needCopy = false;
                        break;
                }
            }

            if (needMove != true && needCopy != true)
            {
                return SubObjectAction.Drop;
            }
            else if (needMove != true && needCopy == true)
            {
                return SubObjectAction.Move;
            }
            else if (needMove == true && needCopy != true)
            {
                return SubObjectAction.None;
            }
            else
            {
                return SubObjectAction.Copy;
            }

        }

        /// <summary>
        /// On SQL Server 2005 or later, text is cast to VARCHAR(MAX), ntext and xml to
        /// NVARCHAR(MAX), and image to VARBINARY(MAX), so that SELECT DISTINCT can compare the
        /// values. Earlier versions lack MAX types and get the bare name. IsUniqueness then leaves
        /// out DISTINCT when such a type is present.
        /// </summary>
        private string GetComparableValue(string nativeTypeName, string columnName)
        {
            if (MetadataHelper.ServerVersion < MetadataHelper.ServerVersions.sql2005)
                return columnName;

            if (MetadataHelper.EqualsString(nativeTypeName, "text"))
            {
                return string.Format(CultureInfo.InvariantCulture, "CAST({0} AS VARCHAR(MAX))", columnName);
            }
            else if (MetadataHelper.EqualsString(nativeTypeName, "ntext") || MetadataHelper.EqualsString(nativeTypeName, "xml"))
            {
                return string.Format(CultureInfo.InvariantCulture, "CAST({0} AS NVARCHAR(MAX))", columnName);
            }
            else if (MetadataHelper.EqualsString(nativeTypeName, "image"))
            {
                return string.Format(CultureInfo.InvariantCulture, "CAST({0} AS VARBINARY(MAX))", columnName);
            }
            return columnName;
        }

        /// <summary>
        /// Gathers every column a sub-object depends on: key columns, the XML index's column,
        /// included columns, and columns used by a filter, found by scripting the object and
        /// parsing that script. A name may appear more than once. Repeats do not change the result
        /// of GetColumnGroupAction, since each action applies the same way again.
        /// </summary>
        private IEnumerable<string> GetIndexedConstraintColumnNames(ISqlIndexedConstraint index)
        {
            List<string> columnNames = new List<string>();
            foreach (IColumn column in index.Columns)
            {
                columnNames.Add(column.Name);
            }

            Sql2005XmlIndex xmlIndex = index as Sql2005XmlIndex;
            if (xmlIndex != null)
            {
                columnNames.Add(xmlIndex.ColumnName);
            }

            ISql2005IndexedConstraint constraint2005 = index as ISql2005IndexedConstraint;
            if (constraint2005 != null)
            {
                foreach (IColumn column in constraint2005.IncludedColumns)
                {
                    columnNames.Add(column.Name);
                }
            }

            ISql2008IndexedConstraint constraint2008 = index as ISql2008IndexedConstraint;
            if (constraint2008 != null && !string.IsNullOrEmpty(constraint2008.FilterDefinition))
            {
                string indexScript;
                constraint2008.ScriptCreate(out indexScript);
                foreach (string column in GetColumnDependenciesFromScript(indexScript))
                {
                    columnNames.Add(column);
                }
            }

            Sql2008Statistics statistics2008 = index as Sql2008Statistics;
            if (statistics2008 != null && !string.IsNullOrEmpty(statistics2008.FilterDefinition))
            {
                string statisticsScript;
                statistics2008.ScriptCreate(out statisticsScript);
                foreach (string column in GetColumnDependenciesFromScript(statisticsScript))
                {
                    columnNames.Add(column);
                }
            }

            return columnNames;
        }

        /// <summary>
        /// Keeps only the moved names. CreateSecondaryTable raises one warning per moved column of
        /// a dropped check.
        /// </summary>
        private IEnumerable<string> GetMovedColumns(IEnumerable<string> columnNames)
        {
            List<string> res = new List<string>();
            foreach (string columnName in columnNames)
            {
                if (GetColumnAction(columnName) == SubObjectAction.Move)
                    res.Add(columnName);
            }
            return res;
        }

        /// <summary>
        /// For a nonterminal, steps past its rightmost terminal. Comment tokens are skipped.
        /// </summary>
        private static TerminalToken GetNextTerminal(Token token)
        {
            NonterminalToken statement = token as NonterminalToken;
            if (statement != null)
                return statement.RightmostTerminal.NextTerminalNonComment;
            else
                return token.AsTerminal.NextTerminalNonComment;
        }

        /// <summary>
        /// For a nonterminal, steps back from its leftmost terminal. Comment tokens are skipped.
        /// </summary>
        private static TerminalToken GetPreviousTerminal(Token token)
        {
            NonterminalToken statement = token as NonterminalToken;
            if (statement != null)
                return statement.LeftmostTerminal.PreviousTerminalNonComment;
            else
                return token.AsTerminal.PreviousTerminalNonComment;
        }

        private static IEnumerable<string> GetPrimaryKeyColumnNames(SqlPrimaryKey primaryKey)
        {
            List<string> columnNames = new List<string>();
            foreach (IColumn column in primaryKey.Columns)
            {
                columnNames.Add(column.Name);
            }

            return columnNames;
        }

        private static IEnumerable<string> GetSqlReferenceColumnNames(ColumnsCollection columnsCollection)
        {
            List<string> columnNames = new List<string>();
            foreach (SqlReferenceColumn column in columnsCollection)
            {
                columnNames.Add(column.Name);
            }

            return columnNames;
        }

        /// <summary>
        /// Climbs from childToken, itself included, to the nearest node of symbol 2741. Returns
        /// childToken unchanged when there is none.
        /// </summary>
        private static NonterminalToken GetTopSelectStatement(NonterminalToken childToken)
        {
            for (NonterminalToken parent = childToken; parent != null; parent = parent.Parent)
            {
                if (parent.Symbol.Index == 2741)
                {
                    return parent;
                }
            }
            return childToken;
        }

        /// <summary>
        /// True if any column of the split definition, copied or moved, is an identity column.
        /// </summary>
        private bool HasIdentity()
        {
            foreach (SplitColumnItem column in m_secondaryTableInfo.Columns)
            {
                if (column.Column.IsIdentity)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Always true from SQL Server 2005 on, because GetComparableValue casts the non-comparable
        /// types. Before that, it is false as soon as a non-computed column has a type that
        /// IsComparableType rejects.
        /// </summary>
        private bool IsUniqueness()
        {
            if (MetadataHelper.ServerVersion >= MetadataHelper.ServerVersions.sql2005)
                return true;

            foreach (SplitColumnItem column in m_secondaryTableInfo.Columns)
            {
                if (!column.Column.IsComputed && !IsComparableType(column.Column.NativeTypeName))
                {
                    return false;
                }
            }

            return true;
        }

        private bool ProcessInsertStatement(RefactorTextObjectGlobalContext context, NonterminalToken statement, Token nameToken, SqlTypes objectType)
        {
            if (!m_allowProcessInsertStatement)
                return false;

            if (!IsValidTokenParent(nameToken))
                return false;

            if (!(context is ChangeTableStructureContext))
                return false;

            if (nameToken.FindParent(2328) == null)
                return false;

            ObjectName objectName = ObjectName.GetObjectName(nameToken);
            // The schema of the processed object goes to the lookup along with the name. It is
            // null when no processed object name is set.
            string ownerName = context.ProcessedObjectName != null ? context.ProcessedObjectName.SchemaName : null;
            NonterminalToken insertedDeletedDSScript = updateDataScriptStorage.GetDataSourceScript(objectName, ownerName);

            if (RefactorHelper.IsValidProcessObject(objectName, MetadataHelper) && insertedDeletedDSScript != null)
            {
                NonterminalToken iStat = nameToken.FindParent(2330) as NonterminalToken;
                if (iStat != null)
                {
                    string todoText = ProcessInsertStatement(iStat, context);
                    return string.IsNullOrEmpty(todoText) || AddToDoToStatement(todoText, todoText, context, iStat);
                }
            }

            return false;
        }

        private string ProcessInsertStatement(NonterminalToken insertStatement, RefactorTextObjectGlobalContext context)
        {

            if (insertStatement.FindTokenNonRecursive(new int[] { 257 }) != null)
            {
                return Properties.SplitTableMessages.TODO_INSERT_BULK;
            }

            NonterminalToken statementSecondary = insertStatement.FindTokenNonRecursive(new int[] { 2331 }) as NonterminalToken;
            if (statementSecondary != null)
            {
                if (statementSecondary.FindTokenNonRecursive(new int[] { 2435 }) != null)
                {
                    return Properties.SplitTableMessages.TODO_INSERT_WITH_OUTPUT;
                }

                if (statementSecondary.FindToken(new int[] { 2203 },
                    new int[] { 2332 }, null) != null)
                {
                    return Properties.SplitTableMessages.TODO_INSERT_WITH_EXECUTE;
                }

                var parentToken = insertStatement.FindParent(2741) as NonterminalToken ?? insertStatement;
                NonterminalToken targetStatement = parentToken.Clone() as NonterminalToken;

                // insertStatement1 is the INSERT inside the original and inserStatement2 the
                // matching INSERT inside the clone. Each equals its root when no 2741 node wraps
                // it.
                var insertStatement1 = parentToken.Symbol.Index == 2741 ?
                        (parentToken.FindToken(new int[] { 2330 }) as NonterminalToken) : parentToken;
                var inserStatement2 = targetStatement.Symbol.Index == 2741 ?
                        (targetStatement.FindToken(new int[] { 2330 }) as NonterminalToken) : targetStatement;

                if (!UpdateInsertStatementDestination(inserStatement2, m_secondaryTableInfo))
                {
                    return Properties.Resource.TODOMODIFYMANUALLY;
                }

                string todoText = UpdateInsertedValues(inserStatement2, m_secondaryTableColumns, context);
                if (!string.IsNullOrEmpty(todoText))
                {
                    return todoText;
                }

                todoText = UpdateInsertedValues(insertStatement1, PrimaryTableColumns, context);
                if (!string.IsNullOrEmpty(todoText))
                {
                    return todoText;
                }

                // When the original has a parent, the clone is inserted beside it. A cloned 2741
                // node also gets a ";" terminator. The clone, the terminator and the original are
                // then registered as generated tokens.
                NonterminalToken eot = null;
                if (parentToken.Parent != null)
                {
                    parentToken.Parent.InsertToken(parentToken, targetStatement, false);

                    if (parentToken.Symbol.Index == 2741)
                    {
                        eot = GenerateQueryTerminator();
                        parentToken.Parent.InsertToken(parentToken, eot, false);
                    }
                }
                AddGeneratedToken(targetStatement);
                if (eot != null)
                {
                    AddGeneratedToken(eot);
                }
                AddGeneratedToken(parentToken);

                return string.Empty;
            }

            return Properties.Resource.TODOMODIFYMANUALLY;
        }

        private bool ProcessSelectList(NonterminalToken selectStatement, IEnumerable<int> deletedIndexes)
        {
            NonterminalToken selectList = (selectStatement.FindTokenNonRecursive(new int[] { 2486 }) as NonterminalToken)?.
                FindToken(new int[] { 2566 }) as NonterminalToken;

            if (selectList == null)
                return false;

            List<Token> items = selectList.FindTokens(new int[] { 2565 }, new int[] { 2566 }, null);
            if (items.Count != m_primaryTable.Columns.Count)
            {
                return false;
            }

            DeleteTokens(deletedIndexes, items);
            return true;

        }

        /// <summary>
        /// Expands wildcards from the outermost query that contains the SELECT. When the processed
        /// object is a trigger, its table serves as the inserted and deleted source. It then trims
        /// the select list of each part of the query, meaning the nested symbol 2568 nodes plus the
        /// node itself, that has no symbol 2569 child. A single failing part fails the whole
        /// rewrite.
        /// </summary>
        private bool ProcessSelectStatement(NonterminalToken inSelectStatement, IEnumerable<int> deletedIndexes, RefactorTextObjectGlobalContext context)
        {
            NonterminalToken selectStatement = GetTopSelectStatement(inSelectStatement);
            SqlTrigger trigger = context.ProcessedObject as SqlTrigger;
            SqlObject parent = trigger != null ? trigger.Parent : null;
            ExpandWildcards(selectStatement, parent);

            List<Token> selectStatements = inSelectStatement.FindTokens(new int[] { 2568 }, new int[] { 2569, 2568 }, null);
            selectStatements.Add(inSelectStatement);

            foreach (NonterminalToken queryExpression in selectStatements)
            {
                if (queryExpression.FindToken(new int[] { 2569 }) == null)
                {
                    if (!ProcessSelectList(queryExpression, deletedIndexes))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets bit bitNum of the bitmap: byte bitNum / 8 is ORed with the mask at index bitNum %
        /// 8. Example: bitNum 10 selects byte 1, mask index 2. A bit beyond the end of the array is
        /// ignored.
        /// </summary>
        private static void SetBit(byte[] columnsBitMap, int bitNum)
        {
            byte[] masks = new byte[] { 0x1, 0x2, 0x4, 0x8, 0x10, 0x20, 0x40, 0x80 };
            int bitGroup = bitNum / 8;

            if (bitGroup >= columnsBitMap.Length)
                return;

            int bitInGroup = bitNum % 8;

            columnsBitMap[bitGroup] |= masks[bitInGroup];
        }

        /// <summary>
        /// Updates the inserted values.
        /// </summary>
        /// <param name="statement">The statement.</param>
        /// <param name="newColumns">The new columns.</param>
        private string UpdateInsertedValues(NonterminalToken statement, IEnumerable<string> newColumns, RefactorTextObjectGlobalContext context)
        {

            NonterminalToken insertOptionalValued = statement.FindTokenNonRecursive(new int[] { 2331 }) as NonterminalToken;
            if (insertOptionalValued == null)
            {
                return Properties.Resource.TODOMODIFYMANUALLY;
            }
            // Nested 2326 nodes are followed down to the innermost one, which holds the column
            // list.
            NonterminalToken insertList = insertOptionalValued.FindTokenNonRecursive(new int[] { 2326 }) as NonterminalToken;
            NonterminalToken nonIsert = null;
            while (insertList != null)
            {
                nonIsert = insertList;
                insertList = insertList.FindTokenNonRecursive(new int[] { 2326 }) as NonterminalToken;
            }

            // Positions come from the explicit column list. When there is none, they come from the
            // source table's columns minus identity and computed ones, which are the columns an
            // INSERT without a list fills.
            List<string> columns = new List<string>();
            if (nonIsert != null && !nonIsert.Empty)
            {
                List<Token> names = nonIsert.FindTokens(new int[] { 2398 }, new int[] { 2402 }, new int[] { 2398 });
                foreach (Token name in names)
                {
                    columns.Add(ObjectName.GetObjectName(name).Name);
                }
            }
            else
            {
                foreach (SqlColumn column in m_primaryTable.Columns)
                {
                    if (!column.IsIdentity && !column.IsComputed)
                    {
                        columns.Add(column.Name);
                    }
                }
            }
            // Positions whose column is not in newColumns are collected, then reversed into
            // descending order. Example: columns Id, A, B with newColumns Id and A give [2]. For
            // the secondary copy, with Id and B, they give [1].
            List<int> deleteColumns = new List<int>();
            for (int j = 0; j < columns.Count; j++)
            {
                bool isFound = false;
                foreach (string newColumn in newColumns)
                {
                    if (MetadataHelper.EqualsString(newColumn, columns[j]))
                    {
                        isFound = true;
                        break;
                    }
                }
                if (!isFound)
                {
                    deleteColumns.Add(j);
                }
            }
            deleteColumns.Reverse();

            if (nonIsert != null && !nonIsert.Empty)
            {
                List<Token> tokens = nonIsert.FindTokens(
                    new int[] { 2398 },
                    new int[] { 2402 },
                    new int[] { 2398 });

                DeleteTokens(deleteColumns, tokens);
            }

            NonterminalToken tableValues = insertOptionalValued.FindTokenNonRecursive(new int[] { 2332 }) as NonterminalToken;
            if (tableValues != null)
            {
                for (int i = 0; i < tableValues.Tokens.Length; i++)
                {
                    switch (tableValues.Tokens[i].Symbol.Index)
                    {
                        case 2335:
                            {
                                foreach (Token tokenInsertList in tableValues.Tokens[i].AsNonterminal.FindTokens(new int[] { 2334 }))
                                {
                                    List<Token> nodeList = ((NonterminalToken)tokenInsertList).FindTokens(
                                        new int[] { 547, 1650 }, new int[] { 2333 }, null);

                                    DeleteTokens(deleteColumns, nodeList);
                                }
                                return string.Empty;
                            }
                        case 2568:
                            {
                                if (!ProcessSelectStatement(tableValues.Tokens[i].AsNonterminal, deleteColumns, context))
                                    return Properties.Resource.TODOMODIFYMANUALLY;
                                else return string.Empty;
                            }
                        case 547:
                            {
                                return Properties.SplitTableMessages.TODO_INSERT_DEFAULT_VALUES;
                            }
                        case 2203:
                            {
                                return Properties.SplitTableMessages.TODO_INSERT_WITH_EXECUTE;
                            }
                    }
                }
            }
            return Properties.Resource.TODOMODIFYMANUALLY;
        }

        private static bool UpdateInsertStatementDestination(NonterminalToken statementSecondary, SecondaryTable secondaryTable)
        {

            int[] objectOrView = new int[] {
                2328,
                2403
            };

            NonterminalToken objectPart = statementSecondary.FindToken(
                    new int[] { 2398 }, objectOrView, null) as NonterminalToken;

            if (objectPart != null)
            {
                NonterminalToken newObject = ParsedTreeHelper.CreateObjectName(
                    new ObjectName() { Name = secondaryTable.TableName, SchemaName = secondaryTable.SchemaName }, objectPart, true);
                ParsedTreeHelper.ReplaceToken(objectPart, newObject);

                return true;
            }

            return false;
        }
    }
}
