/*
 * Builds ScriptDom statements that take a database from an older ALTER TABLE statement to a newer
 * one, and records which columns a change depends on. CreateAlterStatements picks a builder by the
 * concrete ALTER TABLE form. Each builder diffs the old statement against the new one. All
 * builders except the ADD builder return null when nothing differs. For ADD, column lists and
 * table constraints are run through ColumnsHandler, whose lists set both the content and the order
 * of the emitted statements. EvalAdditionalDependencies reuses that same ADD diff to register the
 * columns named by added or dropped constraints as dependencies. DropElementsHandler does the
 * matching job for DROP elements, and the ValuesEqual overloads give the per-option comparisons
 * the builders rely on.
 */
using System.Linq;
using System.Collections.Generic;
using System;

using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions.ValuesHandlers;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// ALTER TABLE expression
    /// </summary>
    internal class AlterTableExpression : BaseAlterExpression
    {
        /// <summary>
        /// Alter table statement
        /// </summary>
        private readonly AlterTableStatement m_statement;

        /// <summary>
        /// Name
        /// </summary>
        private readonly SchemaLevelName m_name;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="statement">Statement</param>
        /// <param name="name">Name</param>
        public AlterTableExpression(AlterTableStatement statement, SchemaLevelName name)
            : base(statement, name, ObjectType.Table)
        {
            // The base constructor gets the same statement and name; these typed copies let the
            // builders read ALTER TABLE members and build column names without casting from the
            // base types.
            m_statement = statement;
            m_name = name;
        }

        /// <summary>
        /// Evaluates additional dependencies
        /// </summary>
        /// <param name="resolver">Names resolver</param>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="type">Statement type</param>
        /// <param name="oldExpression">Old expression to compare</param>
        internal override void EvalAdditionalDependencies(INamesResolver resolver, ISqlGenerator sqlGenerator,
            StatementType type, BaseExpression oldExpression = null)
        {
            // Both lists stay null unless an ALTER of an ADD element is compared with an older ADD
            // element. That is the only case in which this method registers any dependencies.
            List<ConstraintDefinition> addConstraints = null;
            List<ConstraintDefinition> dropConstraints = null;

            // Create and Drop add no extra dependencies here, and any other statement type throws
            // NotSupportedException.
            switch (type)
            {
                case StatementType.Alter:
                    // Without an older expression there is nothing to diff against, so no extra
                    // dependencies are added.
                    if (oldExpression == null)
                        return;

                    // Only ADD compared with ADD is diffed. If either side is another ALTER TABLE
                    // form, for example ALTER COLUMN, both lists stay null and nothing is added.
                    if (OriginalStatement is AlterTableAddTableElementStatement &&
                        oldExpression.OriginalStatement is AlterTableAddTableElementStatement)
                    {
                        var oldStatement = (AlterTableAddTableElementStatement)oldExpression.OriginalStatement;
                        var newStatement = (AlterTableAddTableElementStatement)OriginalStatement;
                        // This is the same diff that CreateAddElementStatements uses, so the
                        // dependencies match the constraints that are actually scripted for this
                        // change.
                        ColumnsHandler columnHandler = EvalDifference(sqlGenerator, oldStatement, newStatement);
                        // ToList makes new lists, so the foreign keys appended next do not change
                        // the handler's own constraint lists.
                        addConstraints = columnHandler.AddConstraints.ToList();
                        dropConstraints = columnHandler.DropConstraints.ToList();

                        // Column-level foreign keys are stored inside each ColumnDefinition, not
                        // in TableConstraints, so they are collected separately. A new column
                        // declared with REFERENCES makes both its own column and the referenced
                        // columns dependencies of the Create side, and a dropped column does the
                        // same for the Drop side.
                        addConstraints.AddRange(SelectForeignKeyConstraints(columnHandler.AddColumns));
                        dropConstraints.AddRange(SelectForeignKeyConstraints(columnHandler.DropColumns));
                    }
                    break;
                case StatementType.Create:
                case StatementType.Drop:
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Added constraints are named with StatementType.Create and dropped ones with
            // StatementType.Drop. That type is passed down into every column and referenced-table
            // name built for them.
            if (addConstraints != null)
                AddConstrainsColumnsAsDependencies(resolver, this, m_name, addConstraints,
                    StatementType.Create);
            if (dropConstraints != null)
                AddConstrainsColumnsAsDependencies(resolver, this, m_name, dropConstraints,
                    StatementType.Drop);
        }

        /// <summary>
        /// Creates alter statements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldExpression">Old expression to compare</param>
        /// <param name="options">Building ptions</param>
        /// <returns>Fragment, if nothing has to be done - <c>null</c></returns>
        protected override TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression,
            BuildOptions options)
        {
            // The old expression must wrap an AlterTableStatement, or this cast throws
            // InvalidCastException.
            var oldAlter = (AlterTableStatement)oldExpression.OriginalStatement;
            // When the two statements are different ALTER TABLE forms, for example ADD before and
            // SWITCH now, they cannot be diffed, so the new statement is emitted unchanged.
            if (oldAlter.GetType() != m_statement.GetType())
                return new AlterTableStatement[] { m_statement };
            // After the type check both statements have the same concrete type, so each builder
            // below can cast both sides to that type without checking again.
            if (m_statement is AlterTableAddTableElementStatement)
                return CreateAddElementStatements(sqlGenerator, oldAlter, m_statement, options);
            if (m_statement is AlterTableAlterColumnStatement)
                return CreateAlterColumnStatements(sqlGenerator, oldAlter, m_statement);
            if (m_statement is AlterTableDropTableElementStatement)
                return CreateDropElementStatements(oldAlter, m_statement);
            if (m_statement is AlterTableSetStatement)
                return CreateSetStatements(sqlGenerator, oldAlter, m_statement);
            if (m_statement is AlterTableFileTableNamespaceStatement)
                return CreateFileTableStatements(oldAlter, m_statement);
            if (m_statement is AlterTableConstraintModificationStatement)
                return CreateConstraintStatements(oldAlter, m_statement);
            if (m_statement is AlterTableTriggerModificationStatement)
                return CreateTriggerStatements(oldAlter, m_statement);
            if (m_statement is AlterTableChangeTrackingModificationStatement)
                return CreateChangeTrackingStatements(oldAlter, m_statement);
            if (m_statement is AlterTableSwitchStatement)
                return CreateSwitchStatements(sqlGenerator, oldAlter, m_statement);
            if (m_statement is AlterTableRebuildStatement)
                return CreateRebuildStatements(sqlGenerator, oldAlter, m_statement);

            // Any ALTER TABLE form without a builder above produces no statement.
            return null;
        }

        /// <summary>
        /// Creates drop statements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="options">Building options</param>
        /// <returns>Fragments</returns>
        protected override TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            // Statements are built here only for the ADD form, and only for constraints. The added
            // columns themselves are not dropped by this method.
            if (m_statement is AlterTableAddTableElementStatement)
            {
                var addTableElement = (AlterTableAddTableElementStatement)m_statement;
                // An ADD with no Definition has no columns or constraints to undo.
                if (addTableElement.Definition == null)
                    return null;

                // The added columns go in as the old side against an empty new array, so they
                // appear only on the old side of the comparison handled by ColumnsHandler.
                var columnHandler = new ColumnsHandler(sqlGenerator);
                SelectChanges<string, ColumnDefinition>(addTableElement.Definition.ColumnDefinitions,
                    new ColumnDefinition[0], columnHandler);
                // Table-level constraints go in the same way, as the old side against an empty new
                // list, so any of them the handler collects land in DropConstraints next to the
                // column ones.
                CreateTableExpression.AppendConstraintsChanges(sqlGenerator, null,
                    addTableElement.Definition.TableConstraints, new List<ConstraintDefinition>(),
                    columnHandler.DropConstraints, columnHandler.AddConstraints);

                // When neither pass produced a constraint to drop, there is nothing to undo and
                // null is returned.
                if (columnHandler.DropConstraints.Count > 0)
                    return CreateTableExpression.BuildDropConstraintStatement(addTableElement.SchemaObjectName,
                        columnHandler.DropConstraints, options).ToArray();
            }

            return null;
        }

        /// <summary>
        /// Creates add element statements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <param name="options">Building options</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateAddElementStatements(ISqlGenerator sqlGenerator,
            AlterTableStatement oldStatement, AlterTableStatement newStatement, BuildOptions options)
        {
            // The order of the blocks below matters. Constraints are dropped first, then column
            // properties are removed, then columns are dropped, added and altered, and finally
            // constraints and properties are added. A column can then be changed only after the
            // constraints that reference it are gone, and new constraints can refer to columns
            // that now exist.
            var result = new List<TSqlFragment>();
            var oldAdd = (AlterTableAddTableElementStatement)oldStatement;
            var newAdd = (AlterTableAddTableElementStatement)newStatement;
            // The handler's lists, filled by EvalDifference, decide which statement groups are
            // emitted. Each non-empty list produces its group, in the order below.
            ColumnsHandler handler = EvalDifference(sqlGenerator, oldAdd, newAdd);
            // SQL Server will not drop or alter a column that a constraint still references, so
            // DROP CONSTRAINT goes first. This list also holds the constraints of dropped columns,
            // which AddDropValues put here.
            if (handler.DropConstraints.Count > 0)
            {
                List<TSqlStatement> statements = CreateTableExpression.BuildDropConstraintStatement(newStatement.SchemaObjectName,
                    handler.DropConstraints, options);
                result.AddRange(statements);
            }
            // Property removals for NOT FOR REPLICATION, PERSISTED, ROWGUIDCOL and SPARSE each
            // become separate statements built from column identifiers. They run before any column
            // is dropped, added or altered.
            if (handler.DropNotForReplication.Count > 0)
            {
                var statements = CreateTableExpression.BuildDropNotForReplicationStatements(newStatement.SchemaObjectName,
                    handler.DropNotForReplication.ToArray());
                result.AddRange(statements);
            }
            if (handler.DropPersisted.Count > 0)
            {
                var statements = CreateTableExpression.BuildDropPersistedStatements(newStatement.SchemaObjectName,
                    handler.DropPersisted.ToArray());
                result.AddRange(statements);
            }
            if (handler.DropRowGuidCol.Count > 0)
            {
                var statements = CreateTableExpression.BuildDropRowGuidColStatements(newStatement.SchemaObjectName,
                    handler.DropRowGuidCol.ToArray());
                result.AddRange(statements);
            }
            if (handler.DropSparse.Count > 0)
            {
                var statements = CreateTableExpression.BuildDropSparseStatements(newStatement.SchemaObjectName,
                    handler.DropSparse.ToArray());
                result.AddRange(statements);
            }
            // An empty constraint list is passed because the constraints of these columns already
            // went out in the DROP CONSTRAINT group at the top.
            if (handler.DropColumns.Count > 0)
            {
                List<TSqlStatement> statements = CreateTableExpression.BuildDropColumnStatements(newStatement.SchemaObjectName,
                    handler.DropColumns, new List<ConstraintDefinition>(), options);
                result.AddRange(statements);
            }
            // All new columns go into one ADD statement rather than one statement per column.
            if (handler.AddColumns.Count > 0)
            {
                AlterTableAddTableElementStatement addStatement =
                    CreateTableExpression.BuildAddColumnStatement(newStatement.SchemaObjectName,
                        handler.AddColumns);
                // The builder returns a fresh statement, so the WITH CHECK or WITH NOCHECK choice
                // of the new source statement is copied onto it.
                addStatement.ExistingRowsCheckEnforcement = newAdd.ExistingRowsCheckEnforcement;
                result.Add(addStatement);
            }
            // T-SQL allows one ALTER COLUMN per ALTER TABLE statement, so each altered column gets
            // its own statement.
            if (handler.AlterColumns.Count > 0)
            {
                foreach (ColumnDefinition column in handler.AlterColumns)
                {
                    result.Add(CreateTableExpression.BuildAlterColumnStatement(newStatement.SchemaObjectName, column));
                }
            }
            // Constraints are added after columns are added and altered, so they can refer to new
            // columns and new data types. The source statement's CHECK or NOCHECK setting is again
            // copied.
            if (handler.AddConstraints.Count > 0)
            {
                AlterTableAddTableElementStatement addConstStatement = CreateTableExpression.BuildAddConstraintStatement(newStatement.SchemaObjectName,
                    handler.AddConstraints);
                addConstStatement.ExistingRowsCheckEnforcement = newAdd.ExistingRowsCheckEnforcement;
                result.Add(addConstStatement);
            }
            // Property additions come last, after the columns they mark have been added or
            // altered.
            if (handler.AddNotForReplication.Count > 0)
            {
                var statements = CreateTableExpression.BuildAddNotForReplicationStatements(newStatement.SchemaObjectName,
                    handler.AddNotForReplication.ToArray());
                result.AddRange(statements);
            }
            if (handler.AddPersisted.Count > 0)
            {
                var statements = CreateTableExpression.BuildAddPersistedStatements(newStatement.SchemaObjectName,
                    handler.AddPersisted.ToArray());
                result.AddRange(statements);
            }
            if (handler.AddRowGuidCol.Count > 0)
            {
                var statements = CreateTableExpression.BuildAddRowGuidColStatements(newStatement.SchemaObjectName,
                    handler.AddRowGuidCol.ToArray());
                result.AddRange(statements);
            }
            if (handler.AddSparse.Count > 0)
            {
                var statements = CreateTableExpression.BuildAddSparseStatements(newStatement.SchemaObjectName,
                    handler.AddSparse.ToArray());
                result.AddRange(statements);
            }

            // When the two ADD statements match, this is an empty array rather than null.
            return result.ToArray();
        }

        /// <summary>
        /// Compares two alter add elements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldAddStatement">Old element statement</param>
        /// <param name="newAddStatement">New element statement</param>
        /// <returns>Differences</returns>
        private static ColumnsHandler EvalDifference(ISqlGenerator sqlGenerator,
            AlterTableAddTableElementStatement oldAddStatement,
            AlterTableAddTableElementStatement newAddStatement)
        {
            // Column definitions are compared by string key in SelectChanges, with the handler
            // splitting the outcome into column lists and per-property flag lists. Table
            // constraints then go through AppendConstraintsChanges into the same handler's
            // DropConstraints and AddConstraints. Column-level and table-level constraint changes
            // therefore end up in one pair of lists, which both the statement builder and
            // EvalAdditionalDependencies read.
            var columnHandler = new ColumnsHandler(sqlGenerator);
            SelectChanges<string, ColumnDefinition>(oldAddStatement.Definition.ColumnDefinitions,
                newAddStatement.Definition.ColumnDefinitions, columnHandler);
            CreateTableExpression.AppendConstraintsChanges(sqlGenerator, null,
                oldAddStatement.Definition.TableConstraints, newAddStatement.Definition.TableConstraints,
                columnHandler.DropConstraints, columnHandler.AddConstraints);

            return columnHandler;
        }

        /// <summary>
        /// Adds dependencies for columns that are used in constraints definitions
        /// </summary>
        /// <param name="resolver">Names resolver</param>
        /// <param name="expression">Expression to add values to</param>
        /// <param name="name">Table name</param>
        /// <param name="constraints">Constraints</param>
        /// <param name="statementType">Statement type</param>
        private static void AddConstrainsColumnsAsDependencies(INamesResolver resolver, BaseExpression expression,
            SchemaLevelName name, List<ConstraintDefinition> constraints, StatementType statementType)
        {
            // For every column named by each constraint, a dependency is added unless this
            // expression already has a Provided entry with an equal name. This keeps the
            // expression from depending on a name it supplies itself.
            foreach (ConstraintDefinition constraint in constraints)
            {
                foreach (TableLevelName column in SelectColumns(resolver, constraint, statementType, name))
                {
                    if (!expression.Provided.Any(d => d.Name.Equals(column)))
                        expression.AddDependency(new DependentExpression(column));
                }
            }
        }

        /// <summary>
        /// Selects columns that are used in the constraint
        /// </summary>
        /// <param name="resolver">Names resolver</param>
        /// <param name="constraint">Constraint to seelect from</param>
        /// <param name="statementType">Statement type</param>
        /// <param name="name">Table name</param>
        /// <returns>Names</returns>
        private static IEnumerable<TableLevelName> SelectColumns(INamesResolver resolver, ConstraintDefinition constraint,
            StatementType statementType, SchemaLevelName name)
        {
            // A CHECK condition is an expression, so the resolver pulls its identifiers out, and
            // each one is treated as a column of this table. For example, if the resolver returns
            // Price and Cost for Price > Cost, both become columns of this table.
            if (constraint is CheckConstraintDefinition)
            {
                var checkConst = (CheckConstraintDefinition)constraint;
                IList<Identifier> identifiers = resolver.SelectIdentifiers(checkConst.CheckCondition);
                return CreateColumnsNames(statementType, name, identifiers);
            }
            // A DEFAULT constraint contributes the single column held in its Column identifier.
            if (constraint is DefaultConstraintDefinition)
            {
                var defConstraint = (DefaultConstraintDefinition)constraint;
                var colName = CreateTableElementName(statementType, name, ObjectType.TableColumn, 
                    defConstraint.Column.Value);
                return new TableLevelName[] { colName };
            }
            // A foreign key depends on its own columns in this table and also on the referenced
            // columns. The referenced columns are named under the referenced table, which is
            // resolved with the same statement type.
            if (constraint is ForeignKeyConstraintDefinition)
            {
                var fkConstraint = (ForeignKeyConstraintDefinition)constraint;
                var result = CreateColumnsNames(statementType, name, fkConstraint.Columns);
                SchemaLevelName refName = resolver.CreateSchemaLevelName(ObjectType.Table, fkConstraint.ReferenceTableName, statementType);
                foreach (Identifier identifier in fkConstraint.ReferencedTableColumns)
                {
                    TableLevelName colName = CreateTableElementName(statementType, refName, ObjectType.TableColumn, identifier.Value);
                    result.Add(colName);
                }
                return result;
            }
            // ScriptDom uses UniqueConstraintDefinition for both UNIQUE and PRIMARY KEY. Its
            // columns are multi-part identifiers, so the resolver builds each name against this
            // table.
            if (constraint is UniqueConstraintDefinition)
            {
                var unConstraint = (UniqueConstraintDefinition)constraint;
                return unConstraint.Columns.Select(c => resolver.CreateTableLevelName(ObjectType.TableColumn, 
                    name, c.Column.MultiPartIdentifier, statementType)).ToList();
            }

            // Other constraint kinds, such as NULL or NOT NULL, name no columns here, so they add
            // no dependencies.
            return new List<TableLevelName>();
        }

        /// <summary>
        /// Creates names for columns
        /// </summary>
        /// <param name="statementType">Statement type</param>
        /// <param name="name">Table name</param>
        /// <param name="columns">Column source</param>
        /// <returns>Names</returns>
        private static List<TableLevelName> CreateColumnsNames(StatementType statementType, SchemaLevelName name,
            IList<Identifier> columns)
        {
            // Only each identifier's text is used. One name is produced per identifier, in the
            // same order, with no duplicate removal.
            var result = new List<TableLevelName>();
            foreach (Identifier identifier in columns)
            {
                TableLevelName colName = CreateTableElementName(statementType, name, ObjectType.TableColumn, identifier.Value);
                result.Add(colName);
            }
            return result;
        }

        /// <summary>
        /// Selects foreign key constraints from the column definitions
        /// </summary>
        /// <param name="columnDefinitions">Column definitions</param>
        /// <returns>FK constraints</returns>
        private static List<ForeignKeyConstraintDefinition> SelectForeignKeyConstraints(
            List<ColumnDefinition> columnDefinitions)
        {
            // Scans each column's own constraint list. A column contributes an entry only when
            // SelectByType returns a FOREIGN KEY for it, so a column without one is skipped.
            var result = new List<ForeignKeyConstraintDefinition>();
            foreach (ColumnDefinition column in columnDefinitions)
            {
                var fkDefinition = SelectByType<ConstraintDefinition, ForeignKeyConstraintDefinition>(column.Constraints);
                if (fkDefinition != null)
                    result.Add(fkDefinition);
            }

            return result;
        }

        /// <summary>
        /// Creates alter statements fragments
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateAlterColumnStatements(ISqlGenerator sqlGenerator, AlterTableStatement oldStatement,
            AlterTableStatement newStatement)
        {
            // ALTER COLUMN is treated as all or nothing. If any compared part differs, the whole
            // new statement is emitted as it is; otherwise nothing is emitted.
            var oldAlter = (AlterTableAlterColumnStatement)oldStatement;
            var newAlter = (AlterTableAlterColumnStatement)newStatement;
            if (!ValuesEqual(sqlGenerator, oldAlter, newAlter))
                return new AlterTableStatement[] { newStatement };

            return null;
        }

        /// <summary>
        /// Creates drop element statements
        /// </summary>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateDropElementStatements(AlterTableStatement oldStatement, AlterTableStatement newStatement)
        {
            // DropElementsHandler keeps whatever SelectChanges hands it as new or changed. Its
            // IsValueChanged always returns false and its AddDropValues does nothing, so elements
            // dropped only by the old statement produce no output.
            var oldDrop = (AlterTableDropTableElementStatement)oldStatement;
            var newDrop = (AlterTableDropTableElementStatement)newStatement;
            DropElementsHandler handler = EvalDifference(oldDrop, newDrop);
            if (handler.NewElements.Count > 0)
            {
                // A fresh DROP statement for the same table holds only the collected elements. For
                // example, if old is DROP COLUMN A and new is DROP COLUMN A, B, and only B is
                // reported as new, the result is DROP COLUMN B.
                var dropStatement = CreateTableExpression.CreateAlterTableDropTableElementStatement(newStatement.SchemaObjectName);
                AddToList(dropStatement.AlterTableDropTableElements, handler.NewElements);
                return new AlterTableDropTableElementStatement[] { dropStatement };
            }

            return null;
        }

        /// <summary>
        /// Compares two statements
        /// </summary>
        /// <param name="oldAlterStatement">Old statement</param>
        /// <param name="newAlterStatement">New statement</param>
        /// <returns>Differences</returns>
        private static DropElementsHandler EvalDifference(AlterTableDropTableElementStatement oldAlterStatement,
            AlterTableDropTableElementStatement newAlterStatement)
        {
            // Elements on both sides are matched by the name-and-type key from
            // DropElementsHandler.GetKey.
            var handler = new DropElementsHandler();
            SelectChanges<string, AlterTableDropTableElement>(oldAlterStatement.AlterTableDropTableElements,
                newAlterStatement.AlterTableDropTableElements, handler);

            return handler;
        }

        /// <summary>
        /// Creates set statements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateSetStatements(ISqlGenerator sqlGenerator, AlterTableStatement oldStatement,
            AlterTableStatement newStatement)
        {
            // The fresh SET statement holds only options whose kind is new, or whose value differs
            // under the TableOption overload of ValuesEqual. Options are matched by OptionKind.
            var oldSet = (AlterTableSetStatement)oldStatement;
            var newSet = (AlterTableSetStatement)newStatement;
            var result = new AlterTableSetStatement
            {
                SchemaObjectName = newStatement.SchemaObjectName
            };

            AddChangedOrNewToList(oldSet.Options, newSet.Options, result.Options, (ind, v) => v.OptionKind,
                (vals, v) => vals.Where(val => ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null, null);
            // An empty option list means the new SET brings nothing new, so null is returned.
            if (result.Options.Count > 0)
                return new AlterTableSetStatement[] { result };

            return null;
        }

        /// <summary>
        /// Creates FileTable statements
        /// </summary>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateFileTableStatements(AlterTableStatement oldStatement,
            AlterTableStatement newStatement)
        {
            var oldTable = (AlterTableFileTableNamespaceStatement)oldStatement;
            var newTable = (AlterTableFileTableNamespaceStatement)newStatement;
            // ENABLE or DISABLE FILETABLE_NAMESPACE is a single flag, so the new statement is
            // emitted only when that flag flips.
            if (oldTable.IsEnable != newTable.IsEnable)
                return new AlterTableStatement[] { newStatement };

            return null;
        }

        /// <summary>
        /// Creates constraint statements
        /// </summary>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateConstraintStatements(AlterTableStatement oldStatement, AlterTableStatement newStatement)
        {
            // Both enforcement settings are always copied from the new statement. They are
            // compared with the old ones only at the end, when deciding whether to emit.
            var oldConstraint = (AlterTableConstraintModificationStatement)oldStatement;
            var newConstraint = (AlterTableConstraintModificationStatement)newStatement;
            var result = new AlterTableConstraintModificationStatement
            {
                SchemaObjectName = newStatement.SchemaObjectName,
                ConstraintEnforcement = newConstraint.ConstraintEnforcement,
                ExistingRowsCheckEnforcement = newConstraint.ExistingRowsCheckEnforcement
            };

            // When both sides agree on ALL and it is true, ALL is kept. When both sides list
            // names, only names that are new against the old list are kept. For example, old
            // NOCHECK CONSTRAINT FK_A and new NOCHECK CONSTRAINT FK_A, FK_B give the names [FK_B].
            if (oldConstraint.All == newConstraint.All)
            {
                if (newConstraint.All)
                    result.All = newConstraint.All;
                else
                    AddChangedOrNewToList(oldConstraint.ConstraintNames, newConstraint.ConstraintNames,
                        result.ConstraintNames, (ind, v) => v.Value, (vals, v) => vals.Where(val => ValuesEqual(val.Entry,
                        v.Entry, false)).FirstOrDefault() != null, null);
            }
            else
            {
                // When ALL was switched on or off, the new side is taken whole: either ALL itself
                // or every name it lists.
                if (newConstraint.All)
                    result.All = newConstraint.All;
                else
                    AddToList(result.ConstraintNames, newConstraint.ConstraintNames);
            }

            // The statement is emitted if ALL differs from the old statement, if either
            // enforcement setting differs, or if at least one name was collected. For example, old
            // and new both NOCHECK CONSTRAINT ALL give All true on both sides, equal enforcement
            // and no names, so null.
            if (oldConstraint.All != result.All ||
                oldConstraint.ConstraintEnforcement != result.ConstraintEnforcement ||
                oldConstraint.ExistingRowsCheckEnforcement != result.ExistingRowsCheckEnforcement ||
                result.ConstraintNames.Count > 0)
                return new AlterTableConstraintModificationStatement[] { result };

            return null;
        }

        /// <summary>
        /// Creates trigger statements
        /// </summary>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateTriggerStatements(AlterTableStatement oldStatement, AlterTableStatement newStatement)
        {
            // Follows the same scheme as the constraint builder, with TriggerEnforcement as the
            // only enforcement setting.
            var oldConstraint = (AlterTableTriggerModificationStatement)oldStatement;
            var newConstraint = (AlterTableTriggerModificationStatement)newStatement;
            var result = new AlterTableTriggerModificationStatement
            {
                SchemaObjectName = newStatement.SchemaObjectName,
                TriggerEnforcement = newConstraint.TriggerEnforcement
            };

            // Both ALL: ALL is kept. Both name lists: only trigger names new against the old list
            // are kept.
            if (oldConstraint.All == newConstraint.All)
            {
                if (newConstraint.All)
                    result.All = newConstraint.All;
                else
                    AddChangedOrNewToList(oldConstraint.TriggerNames, newConstraint.TriggerNames,
                        result.TriggerNames, (ind, v) => v.Value, (vals, v) => vals.Where(val => ValuesEqual(val.Entry,
                        v.Entry, false)).FirstOrDefault() != null, null);
            }
            else
            {
                // When ALL flipped, the new side is taken whole: ALL or all of its trigger names.
                if (newConstraint.All)
                    result.All = newConstraint.All;
                else
                    AddToList(result.TriggerNames, newConstraint.TriggerNames);
            }

            // For example, old DISABLE TRIGGER ALL and new ENABLE TRIGGER ALL: All matches, but
            // TriggerEnforcement differs, so ENABLE TRIGGER ALL is emitted.
            if (oldConstraint.All != result.All || oldConstraint.TriggerEnforcement != result.TriggerEnforcement ||
                result.TriggerNames.Count > 0)
                return new AlterTableTriggerModificationStatement[] { result };

            return null;
        }

        /// <summary>
        /// Creates change tracking statements
        /// </summary>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateChangeTrackingStatements(AlterTableStatement oldStatement,
            AlterTableStatement newStatement)
        {
            var oldTracking = (AlterTableChangeTrackingModificationStatement)oldStatement;
            var newTracking = (AlterTableChangeTrackingModificationStatement)newStatement;
            var result = new AlterTableChangeTrackingModificationStatement
            {
                SchemaObjectName = newStatement.SchemaObjectName
            };

            // hasValue records whether either setting produced something worth emitting; the
            // result object alone cannot tell.
            bool hasValue = false;
            if (oldTracking.IsEnable != newTracking.IsEnable)
            {
                result.IsEnable = newTracking.IsEnable;
                hasValue = true;
            }
            // NotSet means the new statement does not mention TRACK_COLUMNS_UPDATED, so it is not
            // taken as a change. When it does change, IsEnable is copied as well, so the emitted
            // statement carries the ENABLE or DISABLE of the new one.
            if (oldTracking.TrackColumnsUpdated != newTracking.TrackColumnsUpdated &&
                newTracking.TrackColumnsUpdated != OptionState.NotSet)
            {
                result.IsEnable = newTracking.IsEnable;
                result.TrackColumnsUpdated = newTracking.TrackColumnsUpdated;
                hasValue = true;
            }

            if (hasValue)
                return new AlterTableChangeTrackingModificationStatement[] { result };

            return null;
        }

        /// <summary>
        /// Creates switch statements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateSwitchStatements(ISqlGenerator sqlGenerator, AlterTableStatement oldStatement,
            AlterTableStatement newStatement)
        {
            var oldSwitch = (AlterTableSwitchStatement)oldStatement;
            var newSwitch = (AlterTableSwitchStatement)newStatement;
            // A SWITCH always needs a target, so TargetTable is copied in every case. It counts as
            // a change only when it differs from the old target.
            var result = new AlterTableSwitchStatement
            {
                SchemaObjectName = newStatement.SchemaObjectName,
                TargetTable = newSwitch.TargetTable
            };

            bool isValue = !ValuesEqual(oldSwitch.TargetTable, newSwitch.TargetTable);
            // Partition numbers are expressions, so they are compared through the SQL generator
            // and copied only when they differ.
            if (!ValuesEqual(sqlGenerator, oldSwitch.SourcePartitionNumber, newSwitch.SourcePartitionNumber))
            {
                result.SourcePartitionNumber = newSwitch.SourcePartitionNumber;
                isValue = true;
            }
            if (!ValuesEqual(sqlGenerator, oldSwitch.TargetPartitionNumber, newSwitch.TargetPartitionNumber))
            {
                result.TargetPartitionNumber = newSwitch.TargetPartitionNumber;
                isValue = true;
            }
            // Options are matched by OptionKind. The switch-option overload of ValuesEqual handles
            // only LOW_PRIORITY_LOCK_WAIT and throws NotSupportedException for any other kind.
            AddChangedOrNewToList(oldSwitch.Options, newSwitch.Options, result.Options, (ind, v) => v.OptionKind,
                (vals, v) => vals.Where(val => ValuesEqual(val.Entry, v.Entry)).FirstOrDefault() != null, null);

            // For example, the same target, the same partition numbers and equal options give
            // isValue false and no options, so null.
            if (isValue || result.Options.Count > 0)
                return new AlterTableSwitchStatement[] { result };
            
            return null;
        }

        /// <summary>
        /// Creates rebuild statements
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="oldStatement">Old statement</param>
        /// <param name="newStatement">New statement</param>
        /// <returns>Fragments</returns>
        private static TSqlFragment[] CreateRebuildStatements(ISqlGenerator sqlGenerator, AlterTableStatement oldStatement,
            AlterTableStatement newStatement)
        {
            var oldRebuild = (AlterTableRebuildStatement)oldStatement;
            var newRebuild = (AlterTableRebuildStatement)newStatement;
            var result = new AlterTableRebuildStatement
            {
                SchemaObjectName = newStatement.SchemaObjectName,
            };

            // hasPartion is true when the partition specifiers differ in presence, in ALL or in
            // number. The new specifier is then copied field by field into a fresh
            // PartitionSpecifier rather than shared with the source statement.
            bool hasPartion = !ValuesEqual(sqlGenerator, oldRebuild.Partition, newRebuild.Partition);
            if (hasPartion)
            {
                result.Partition = new PartitionSpecifier
                {
                    All = newRebuild.Partition.All,
                    Number = newRebuild.Partition.Number
                };
            }
            // Index options are matched by OptionKind and compared through the SQL generator. Only
            // new or changed options are kept.
            AddChangedOrNewToList(oldRebuild.IndexOptions, newRebuild.IndexOptions,
                result.IndexOptions, (ind, v) => v.OptionKind,
                (vals, v) => vals.Where(val => ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null, null);

            if (!hasPartion)
            {
                // When DATA_COMPRESSION changed but the partition did not, the new partition is
                // still written so the compression applies to the same partitions as before. When
                // the new statement has no partition, none is written.
                if (newRebuild.Partition != null &&
                    result.IndexOptions.Any(o => o.OptionKind == IndexOptionKind.DataCompression))
                {
                    result.Partition = new PartitionSpecifier
                    {
                        All = newRebuild.Partition.All,
                        Number = newRebuild.Partition.Number
                    };
                }
            }

            // For example, identical partitions and identical index options leave hasPartion false
            // and no options, so null is returned.
            if (hasPartion || result.IndexOptions.Count > 0)
                return new AlterTableRebuildStatement[] { result };

            return null;
        }

        /// <summary>
        /// Compares two filestream options for equality
        /// </summary>
        /// <param name="option1">First option</param>
        /// <param name="option2">Second option</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(FileStreamOnTableOption option1, FileStreamOnTableOption option2)
        {
            // Two null options count as equal and a single null as different. Otherwise the stored
            // values are compared with the ValuesEqual overload for their Value type.
            if (option1 == null || option2 == null)
                return ReferenceEquals(option1, option2);

            return ValuesEqual(option1.Value, option2.Value);
        }

        /// <summary>
        /// Compares two FileTable directory names for equality
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="option1">First option</param>
        /// <param name="option2">Second option</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, FileTableDirectoryTableOption option1,
            FileTableDirectoryTableOption option2)
        {
            // The same null rule applies. The directory values are compared through the SQL
            // generator.
            if (option1 == null || option2 == null)
                return ReferenceEquals(option1, option2);

            return ValuesEqual(sqlGenerator, option1.Value, option2.Value);
        }

        /// <summary>
        /// Compares two options for equality
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="option1">First option</param>
        /// <param name="option2">Second option</param>
        /// <returns>Comparison result</returns>
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, TableOption option1, TableOption option2)
        {
            // A single null differs, and two nulls are equal. Options of different kinds are never
            // equal.
            if (option1 == null || option2 == null)
                return ReferenceEquals(option1, option2);

            if (option1.OptionKind != option2.OptionKind)
                return false;

            // The cast is valid because both options share the kind just checked.
            if (option1.OptionKind == TableOptionKind.FileStreamOn)
                return ValuesEqual((FileStreamOnTableOption)option1, (FileStreamOnTableOption)option2);

            if (option1.OptionKind == TableOptionKind.FileTableDirectory)
                return ValuesEqual(sqlGenerator, (FileTableDirectoryTableOption)option1,
                    (FileTableDirectoryTableOption)option2);

            // LOCK_ESCALATION values are enum members, so they are compared directly.
            if (option1.OptionKind == TableOptionKind.LockEscalation)
                return ((LockEscalationTableOption)option1).Value == ((LockEscalationTableOption)option2).Value;

            // Any other kind is reported equal once the kinds match.
            return true;
        }

        /// <summary>
        /// Compares two switch options for equality
        /// </summary>
        /// <param name="option1">First option</param>
        /// <param name="option2">Second option</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(TableSwitchOption option1, TableSwitchOption option2)
        {
            // option2 is cast on the strength of option1's kind. Only LOW_PRIORITY_LOCK_WAIT is
            // handled; every other kind throws NotSupportedException.
            if (option1.OptionKind == TableSwitchOptionKind.LowPriorityLockWait)
                return ValuesEqual(((LowPriorityLockWaitTableSwitchOption)option1).Options,
                    ((LowPriorityLockWaitTableSwitchOption)option2).Options);

            throw new NotSupportedException();
        }

        /// <summary>
        /// Compares two lists for equality
        /// </summary>
        /// <param name="list1">First list</param>
        /// <param name="list2">Second list</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(IList<LowPriorityLockWaitOption> list1, IList<LowPriorityLockWaitOption> list2)
        {
            // The lists count as equal when no option of list2 is new or changed against list1,
            // matched by OptionKind. For example, the same MAX_DURATION on both sides with
            // ABORT_AFTER_WAIT changed from NONE to SELF gives one difference, so false.
            var differentList = new List<LowPriorityLockWaitOption>();
            AddChangedOrNewToList(list1, list2, differentList, (ind, v) => v.OptionKind,
                (vals, v) => vals.Where(val => ValuesEqual(val.Entry, v.Entry)).FirstOrDefault() != null, null);

            return differentList.Count == 0;
        }

        /// <summary>
        /// Compares two low priority options
        /// </summary>
        /// <param name="option1">First option</param>
        /// <param name="option2">Second option</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(LowPriorityLockWaitOption option1, LowPriorityLockWaitOption option2)
        {
            // Options of different kinds are never equal. ABORT_AFTER_WAIT compares its enum
            // value.
            if (option1.OptionKind != option2.OptionKind)
                return false;
            if (option1.OptionKind == LowPriorityLockWaitOptionKind.AbortAfterWait)
            {
                var alawt1 = (LowPriorityLockWaitAbortAfterWaitOption)option1;
                var alawt2 = (LowPriorityLockWaitAbortAfterWaitOption)option2;

                return alawt1.AbortAfterWait == alawt2.AbortAfterWait;
            }
            if (option1.OptionKind == LowPriorityLockWaitOptionKind.MaxDuration)
            {
                var maxDur1 = (LowPriorityLockWaitMaxDurationOption)option1;
                var maxDur2 = (LowPriorityLockWaitMaxDurationOption)option2;

                // MAX_DURATION compares the literal's text and then the unit, so the texts 5 and
                // 05 would count as different.
                if (maxDur1.MaxDuration.Value != maxDur2.MaxDuration.Value)
                    return false;
                return maxDur1.Unit == maxDur2.Unit;
            }

            // Any other kind is equal once the kinds match.
            return true;
        }

        /// <summary>
        /// Compares two alter table alter column definitions for equality
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="statement1">First statement</param>
        /// <param name="statement2">Second statement</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, AlterTableAlterColumnStatement statement1,
            AlterTableAlterColumnStatement statement2)
        {
            // Parts are compared in order: the ALTER COLUMN option, collation, column name, data
            // type and storage options. The first mismatch returns false.
            if (statement1.AlterTableAlterColumnOption != statement2.AlterTableAlterColumnOption)
                return false;
            if (!ValuesEqual(statement1.Collation, statement2.Collation, false))
                return false;
            if (!ValuesEqual(statement1.ColumnIdentifier, statement2.ColumnIdentifier, false))
                return false;
            if (!ValuesEqual(sqlGenerator, statement1.DataType, statement2.DataType))
                return false;
            if (!ValuesEqual(statement1.StorageOptions, statement2.StorageOptions))
                return false;

            return true;
        }

        /// <summary>
        /// Compares two partiotions
        /// </summary>
        /// <param name="sqlGenerator">SQL generator</param>
        /// <param name="value1">First partition specification</param>
        /// <param name="value2">Second partition specification</param>
        /// <returns>Comparison result</returns>
        private static bool ValuesEqual(ISqlGenerator sqlGenerator, PartitionSpecifier value1, PartitionSpecifier value2)
        {
            // Null handling is the same as in the option overloads. Otherwise both ALL and the
            // partition number expression must match.
            if (value1 == null || value2 == null)
                return ReferenceEquals(value1, value2);

            return value1.All == value2.All && ValuesEqual(sqlGenerator, value1.Number, value2.Number);
        }

        /// <summary>
        /// Handler class for columns
        /// </summary>
        private class ColumnsHandler : BaseColumnsHandler
        {
            /// <summary>
            /// Column definitions to add
            /// </summary>
            public List<ColumnDefinition> AddColumns { get; private set; }

            /// <summary>
            /// Column definitions to alter
            /// </summary>
            public List<ColumnDefinition> AlterColumns { get; private set; }

            /// <summary>
            /// Column definitions to drop
            /// </summary>
            public List<ColumnDefinition> DropColumns { get; private set; }

            /// <summary>
            /// Constraints to add
            /// </summary>
            public List<ConstraintDefinition> AddConstraints { get; private set; }

            /// <summary>
            /// Constraints to drop
            /// </summary>
            public List<ConstraintDefinition> DropConstraints { get; private set; }

            /// <summary>
            /// Columns to add not for replication
            /// </summary>
            public List<Identifier> AddNotForReplication { get; private set; }

            /// <summary>
            /// Columns to add persisted
            /// </summary>
            public List<Identifier> AddPersisted { get; private set; }

            /// <summary>
            /// Columns to add rowguidcol
            /// </summary>
            public List<Identifier> AddRowGuidCol { get; private set; }

            /// <summary>
            /// Columns to add sparse
            /// </summary>
            public List<Identifier> AddSparse { get; private set; }

            /// <summary>
            /// Columns to drop not for replication
            /// </summary>
            public List<Identifier> DropNotForReplication { get; private set; }

            /// <summary>
            /// Columns to drop persisted
            /// </summary>
            public List<Identifier> DropPersisted { get; private set; }

            /// <summary>
            /// Columns to drop rowguidcol
            /// </summary>
            public List<Identifier> DropRowGuidCol { get; private set; }

            /// <summary>
            /// Columns to drop sparse
            /// </summary>
            public List<Identifier> DropSparse { get; private set; }

            /// <summary>
            /// Creates a new instance
            /// </summary>
            /// <param name="sqlGenerator">SQL generator</param>
            public ColumnsHandler(ISqlGenerator sqlGenerator):
                base(sqlGenerator)
            {
                // Every list starts empty and is only appended to, so one handler instance serves
                // one comparison. CreateAddElementStatements emits a statement group for each list
                // that is not empty.
                AddColumns = new List<ColumnDefinition>();
                AlterColumns = new List<ColumnDefinition>();
                DropColumns = new List<ColumnDefinition>();
                AddConstraints = new List<ConstraintDefinition>();
                DropConstraints = new List<ConstraintDefinition>();
                AddNotForReplication = new List<Identifier>();
                AddPersisted = new List<Identifier>();
                AddRowGuidCol = new List<Identifier>();
                AddSparse = new List<Identifier>();
                DropNotForReplication = new List<Identifier>();
                DropPersisted = new List<Identifier>();
                DropRowGuidCol = new List<Identifier>();
                DropSparse = new List<Identifier>();
            }

            /// <summary>
            /// Should the not alterable properties be compared
            /// </summary>
            public override bool CompareNotAlterableProperties
            {
                // Returns false for the base handler's switch of the same name.
                get { return false; }
            }

            /// <summary>
            /// Adds a new value
            /// </summary>
            /// <param name="newValue">New value</param>
            public override void AddNewValue(ColumnDefinition newValue)
            {
                // New columns are kept whole; they all go into the single ADD statement.
                AddColumns.Add(newValue);
            }

            /// <summary>
            /// Adds a changed value
            /// </summary>
            /// <param name="oldValue">Old value</param>
            /// <param name="newValue">New value</param>
            public override void AddValueChange(ColumnDefinition oldValue, ColumnDefinition newValue)
            {
                // m_evaluatedColumnValue is a column definition provided by the base handler. When
                // it is null, only the pending constraint lists at the end are moved.
                if (m_evaluatedColumnValue != null)
                {
                    // Each flag set on the evaluated value moves into its Add list and is then
                    // cleared, because these properties are scripted as separate statements and
                    // must not make the column look altered in IsNotEmpty. When the flag is not
                    // set but the old column had it, the column goes to the matching Drop list
                    // instead.
                    if (m_evaluatedColumnValue.IdentityOptions != null &&
                        m_evaluatedColumnValue.IdentityOptions.IsIdentityNotForReplication)
                    {
                        AddNotForReplication.Add(newValue.ColumnIdentifier);
                        m_evaluatedColumnValue.IdentityOptions.IsIdentityNotForReplication = false;
                    }
                    else if (oldValue.IdentityOptions != null &&
                             oldValue.IdentityOptions.IsIdentityNotForReplication)
                    {
                        DropNotForReplication.Add(oldValue.ColumnIdentifier);
                    }
                    // PERSISTED follows the same move-and-clear rule.
                    if (m_evaluatedColumnValue.IsPersisted)
                    {
                        AddPersisted.Add(newValue.ColumnIdentifier);
                        m_evaluatedColumnValue.IsPersisted = false;
                    }
                    else if (oldValue.IsPersisted)
                        DropPersisted.Add(oldValue.ColumnIdentifier);
                    // ROWGUIDCOL follows the same move-and-clear rule.
                    if (m_evaluatedColumnValue.IsRowGuidCol)
                    {
                        AddRowGuidCol.Add(newValue.ColumnIdentifier);
                        m_evaluatedColumnValue.IsRowGuidCol = false;
                    }
                    else if (oldValue.IsRowGuidCol)
                        DropRowGuidCol.Add(oldValue.ColumnIdentifier);
                    // SPARSE is reset to SparseColumnOption.None, the value that both IsNotEmpty
                    // and the drop branch test for.
                    if (m_evaluatedColumnValue.StorageOptions != null &&
                        m_evaluatedColumnValue.StorageOptions.SparseOption != SparseColumnOption.None)
                    {
                        AddSparse.Add(newValue.ColumnIdentifier);
                        m_evaluatedColumnValue.StorageOptions.SparseOption = SparseColumnOption.None;
                    }
                    else if (oldValue.StorageOptions != null && 
                        oldValue.StorageOptions.SparseOption != SparseColumnOption.None)
                        DropSparse.Add(oldValue.ColumnIdentifier);

                    // An ALTER COLUMN is queued only when something remains after the flags are
                    // moved. For example, a change that only adds ROWGUIDCOL leaves the value
                    // empty, assuming no other differing property, and yields just the ROWGUIDCOL
                    // statement.
                    if (IsNotEmpty(m_evaluatedColumnValue))
                        AlterColumns.Add(m_evaluatedColumnValue);
                }
                // Pending constraint changes for this column are moved into the handler-wide lists
                // and then cleared, so the next column does not carry them again.
                AddConstraints.AddRange(m_constraintsToAdd);
                m_constraintsToAdd.Clear();
                DropConstraints.AddRange(m_constraintsToDrop);
                m_constraintsToDrop.Clear();
            }

            /// <summary>
            /// Adds a dropped value
            /// </summary>
            /// <param name="oldValue">Old value</param>
            public override void AddDropValues(ColumnDefinition oldValue)
            {
                // A dropped column's own constraints are dropped with it. They land in
                // DropConstraints, which CreateAddElementStatements emits before the column drops.
                DropColumns.Add(oldValue);
                DropConstraints.AddRange(oldValue.Constraints);
            }

            /// <summary>
            /// Is column property definition not empty
            /// </summary>
            /// <returns>Non-emptyness state</returns>
            private static bool IsNotEmpty(ColumnDefinition column)
            {
                // The column is non-empty if any remaining property or constraint is set. For
                // example, only Index being non-null is already enough.
                return column.DataType != null || column.Collation != null || 
                    (column.IdentityOptions != null && column.IdentityOptions.IsIdentityNotForReplication) ||
                    column.Index != null || column.IsPersisted || column.IsRowGuidCol || 
                    column.Constraints.Count > 0 || 
                    (column.StorageOptions != null && column.StorageOptions.SparseOption != SparseColumnOption.None);
            }
        }

        /// <summary>
        /// Handler class for drop elements
        /// </summary>
        private class DropElementsHandler : IValuesHandler<string, AlterTableDropTableElement>
        {
            /// <summary>
            /// New values to add
            /// </summary>
            public List<AlterTableDropTableElement> NewElements { get; private set; }

            /// <summary>
            /// Creates a new instance
            /// </summary>
            public DropElementsHandler()
            {
                // The list starts empty and collects both new and changed elements in the order
                // they are handed in.
                NewElements = new List<AlterTableDropTableElement>();
            }

            /// <summary>
            /// Gets the key from a value
            /// </summary>
            /// <param name="value">Value</param>
            /// <returns>Key</returns>
            public string GetKey(ValueEntry<AlterTableDropTableElement> value)
            {
                // The key combines the element name with its TableElementType, so a column and a
                // constraint with the same name stay apart. For example, a column named Price keys
                // as Price[Column].
                return String.Format("{0}[{1}]", value.Entry.Name.Value, value.Entry.TableElementType);
            }

            /// <summary>
            /// Gets a value matching the key
            /// </summary>
            /// <param name="values">Values to search</param>
            /// <param name="searchedValue">Value to search</param>
            /// <returns>Result or <c>null</c></returns>
            public AlterTableDropTableElement GetMatchingValue(IList<ValueEntry<AlterTableDropTableElement>> values,
                ValueEntry<AlterTableDropTableElement> searchedValue)
            {
                // This is a linear search that recomputes each candidate's key; the first equal
                // key wins and no match gives null. string.Equals is ordinal and case-sensitive
                // here, so PRICE and Price do not match.
                string searchedKey = GetKey(searchedValue);
                return values.Where(v => GetKey(v).Equals(searchedKey)).Select(v => v.Entry).FirstOrDefault();
            }

            /// <summary>
            /// Compares two values to see they differ
            /// </summary>
            /// <param name="oldValue">Old value</param>
            /// <param name="newValue">New value</param>
            /// <returns>Difference state</returns>
            public bool IsValueChanged(AlterTableDropTableElement oldValue, AlterTableDropTableElement newValue)
            {
                // Matched elements are never reported as changed; only the key decides whether an
                // element counts.
                return false;
            }

            /// <summary>
            /// Handles new values
            /// </summary>
            /// <param name="newValue">New value</param>
            public void AddNewValue(AlterTableDropTableElement newValue)
            {
                NewElements.Add(newValue);
            }

            /// <summary>
            /// Handles changed values
            /// </summary>
            /// <param name="oldValue">Old value</param>
            /// <param name="newValue">New value</param>
            public void AddValueChange(AlterTableDropTableElement oldValue, AlterTableDropTableElement newValue)
            {
                // A change, if one is reported, is kept just like a new element.
                NewElements.Add(newValue);
            }

            /// <summary>
            /// Handles drop values
            /// </summary>
            /// <param name="oldValue">Old value</param>
            public void AddDropValues(AlterTableDropTableElement oldValue)
            {
            }
        }
    }
}
