/*
 * Walks ALTER TABLE statements, table options, table-switch and drop-clustered-constraint options,
 * and CREATE TYPE, CREATE SYNONYM, route and queue statements from the top down. Each node and
 * each of its children goes to the cleaner overload for its declared type. Every overload returns
 * at once on null, so optional children are passed without checks. When typeTest is true, a
 * base-type overload tests the runtime type against its known subtypes in order and hands off to
 * the first match. That subtype overload calls back into the base overload with typeTest false, so
 * the base parts are visited once without dispatching again, and then visits its own children with
 * typeTest true.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Removes references to the TSqlFragment and ScriptTokenStream objects 
    /// in a top-down traverse(s).
    /// </summary>
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Public entry for any ALTER TABLE node. With typeTest true the runtime type is checked
        /// against ten subtypes, and the first match takes over. With typeTest false, or when no
        /// subtype matches, only the parts common to all ALTER TABLE statements are visited: the
        /// statement node itself and its table name. A subtype missing from the list therefore gets
        /// only those common parts visited, and its own children are not reached.
        /// </summary>
        public static void Clean(AlterTableStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                // The equality-or-IsSubclassOf test holds for the listed type and for anything
                // derived from it. The first true test wins, so the order matters only if one
                // listed type derives from another. For example, an AlterTableSetStatement fails
                // the three tests above the SET test and is handed off there.
                if (statement.GetType() == typeof (AlterTableRebuildStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableRebuildStatement)))
                {
                    // Return after handing off, because the subtype overload already visits the
                    // common parts by calling back into this method. Falling through would visit
                    // the statement and table name a second time.
                    TokensRefererencesCleaner.CleanType((AlterTableRebuildStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableChangeTrackingModificationStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableChangeTrackingModificationStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableChangeTrackingModificationStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableFileTableNamespaceStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableFileTableNamespaceStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableFileTableNamespaceStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableSetStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableSetStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableSetStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableAddTableElementStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableAddTableElementStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableAddTableElementStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableConstraintModificationStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableConstraintModificationStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableConstraintModificationStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableSwitchStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableSwitchStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableSwitchStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableDropTableElementStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableDropTableElementStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableDropTableElementStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableTriggerModificationStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableTriggerModificationStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableTriggerModificationStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof (AlterTableAlterColumnStatement) || statement.GetType().IsSubclassOf(typeof (AlterTableAlterColumnStatement)))
                {
                    TokensRefererencesCleaner.CleanType((AlterTableAlterColumnStatement) statement, true);
                    return;
                }
            }
            // Every subtype overload below reaches this point with typeTest false. That false flag
            // keeps the callback from matching the subtype again and recursing without end.
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.SchemaObjectName, true);
        }

        /// <summary>
        /// The shared ALTER TABLE parts come first, through the base method with the flag false.
        /// Then the partition specifier and the index options are visited, and either may be null.
        /// This overload does not read typeTest, as is true of every overload here that has no
        /// type-test block.
        /// </summary>
        private static void CleanType(AlterTableRebuildStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Partition, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.IndexOptions, true);
        }

        /// <summary>
        /// Visits the partition node at the fragment level with the flag false, then its Number
        /// child with typeTest true, so the child is dispatched on its own runtime type.
        /// </summary>
        private static void CleanType(PartitionSpecifier statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Number, true);
        }

        /// <summary>
        /// Change-tracking modification has no children of its own visited here, so only the common
        /// table parts are cleaned.
        /// </summary>
        private static void CleanType(AlterTableChangeTrackingModificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
        }

        /// <summary>
        /// Like change tracking, the FileTable namespace form has no extra children to visit here.
        /// </summary>
        private static void CleanType(AlterTableFileTableNamespaceStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
        }

        /// <summary>
        /// Worked path for ALTER TABLE ... SET with a lock-escalation option. The public Clean with
        /// true picks this overload, and this line cleans the statement and table name through the
        /// common path. The Options list then sends the option to the TableOption dispatcher, which
        /// picks the lock-escalation overload. That overload calls back to the dispatcher with
        /// false, which ends at the fragment level.
        /// </summary>
        private static void CleanType(AlterTableSetStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Dispatcher for table options, which tries eight subtypes in order. An option of any
        /// other type, or any call made with typeTest false, is visited only as a plain fragment,
        /// with no children.
        /// </summary>
        private static void CleanType(TableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                // Only one test body runs per call, and each returns right away. A matching option
                // is never also visited by the plain fragment call at the bottom.
                if (statement.GetType() == typeof(LockEscalationTableOption) || statement.GetType().IsSubclassOf(typeof(LockEscalationTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((LockEscalationTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileStreamOnTableOption) || statement.GetType().IsSubclassOf(typeof(FileStreamOnTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((FileStreamOnTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileTableDirectoryTableOption) || statement.GetType().IsSubclassOf(typeof(FileTableDirectoryTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((FileTableDirectoryTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileTableCollateFileNameTableOption) || statement.GetType().IsSubclassOf(typeof(FileTableCollateFileNameTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((FileTableCollateFileNameTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileTableConstraintNameTableOption) || statement.GetType().IsSubclassOf(typeof(FileTableConstraintNameTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((FileTableConstraintNameTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(MemoryOptimizedTableOption) || statement.GetType().IsSubclassOf(typeof(MemoryOptimizedTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((MemoryOptimizedTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DurabilityTableOption) || statement.GetType().IsSubclassOf(typeof(DurabilityTableOption)))
                {
                    TokensRefererencesCleaner.CleanType((DurabilityTableOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(TableDataCompressionOption) || statement.GetType().IsSubclassOf(typeof(TableDataCompressionOption)))
                {
                    TokensRefererencesCleaner.CleanType((TableDataCompressionOption) statement, true);
                    return;
                }
            }
            // Every subtype overload for table options arrives here with the flag false. It then
            // visits its own Value or compression child after this call returns.
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// Lock escalation has no child nodes visited here, so its whole visit is the base option
        /// path, ending at the fragment level.
        /// </summary>
        private static void CleanType(LockEscalationTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
        }

        /// <summary>
        /// Cleans the option node through the TableOption overload with the flag false, which skips
        /// the subtype tests, and then cleans its Value child with typeTest true.
        /// </summary>
        private static void CleanType(FileStreamOnTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        /// <summary>
        /// Same shape as the filestream option: the node through the base option path, then the
        /// Value child.
        /// </summary>
        private static void CleanType(FileTableDirectoryTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        /// <summary>
        /// Collate-file-name option: the node first, then its Value child, with null skipped.
        /// </summary>
        private static void CleanType(FileTableCollateFileNameTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        /// <summary>
        /// Constraint-name option: the node first, then its Value child, with null skipped.
        /// </summary>
        private static void CleanType(FileTableConstraintNameTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Value, true);
        }

        /// <summary>
        /// Memory-optimized option has no children visited here; only the base option path runs.
        /// </summary>
        private static void CleanType(MemoryOptimizedTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
        }

        /// <summary>
        /// Durability option has no children visited here; only the base option path runs.
        /// </summary>
        private static void CleanType(DurabilityTableOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
        }

        /// <summary>
        /// The compression option's nested DataCompressionOption node is passed with typeTest true,
        /// so it is dispatched on its own type.
        /// </summary>
        private static void CleanType(TableDataCompressionOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.DataCompressionOption, true);
        }

        /// <summary>
        /// A null list is skipped, and an empty list ends after the first MoveNext. Elements are
        /// visited in list order. Each one is passed with typeTest true, so a list that mixes kinds
        /// of option reaches the matching subtype overload one element at a time. The cast on
        /// Current only selects the TableOption overload at compile time.
        /// </summary>
        private static void CleanEnumerable(IList<TableOption> statement, bool typeTest)
        {
            if (statement == null)
                return;
            var enumerator = statement.GetEnumerator();
            while (((enumerator).MoveNext()))
            {
                TokensRefererencesCleaner.CleanType((TableOption)((enumerator).Current), true);
            }
        }

        /// <summary>
        /// Visits the common table parts, then the added table definition with typeTest true.
        /// </summary>
        private static void CleanType(AlterTableAddTableElementStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Definition, true);
        }

        /// <summary>
        /// The constraint name list goes to the CleanEnumerable overload for its element type. A
        /// null list is passed through unchecked because that overload handles null.
        /// </summary>
        private static void CleanType(AlterTableConstraintModificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.ConstraintNames, true);
        }

        /// <summary>
        /// Cleans the source partition number, the target partition number and the target table in
        /// that order, then the switch options. A null child is skipped by the null check in the
        /// overload it reaches.
        /// </summary>
        private static void CleanType(AlterTableSwitchStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.SourcePartitionNumber, true);
            TokensRefererencesCleaner.CleanType(statement.TargetPartitionNumber, true);
            TokensRefererencesCleaner.CleanType(statement.TargetTable, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Dispatcher for switch options with one known subtype. Any other option type, or a call
        /// with the flag false, is cleaned only at the fragment level.
        /// </summary>
        private static void CleanType(TableSwitchOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(LowPriorityLockWaitTableSwitchOption) || statement.GetType().IsSubclassOf(typeof(LowPriorityLockWaitTableSwitchOption)))
                {
                    TokensRefererencesCleaner.CleanType((LowPriorityLockWaitTableSwitchOption) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// Cleans the node through the switch-option dispatcher with the flag false, which avoids
        /// dispatching back here. It then cleans the option's own Options list, whose elements go
        /// through the list overload for their own element type.
        /// </summary>
        private static void CleanType(LowPriorityLockWaitTableSwitchOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TableSwitchOption) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Null lists are skipped. Each switch option is passed with typeTest true so that
        /// low-priority-lock-wait options reach their own overload.
        /// </summary>
        private static void CleanEnumerable(IList<TableSwitchOption> statement, bool typeTest)
        {
            if (statement == null)
                return;
            var enumerator = statement.GetEnumerator();
            while (((enumerator).MoveNext()))
            {
                TokensRefererencesCleaner.CleanType((TableSwitchOption)((enumerator).Current), true);
            }
        }

        /// <summary>
        /// Drop elements are cleaned one by one after the common table parts. A single ALTER TABLE
        /// ... DROP can list several columns or constraints.
        /// </summary>
        private static void CleanType(AlterTableDropTableElementStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.AlterTableDropTableElements, true);
        }

        /// <summary>
        /// A drop element has no subtype dispatch. Its node, its name and its list of
        /// drop-clustered-constraint options are cleaned in that order.
        /// </summary>
        private static void CleanType(AlterTableDropTableElement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.DropClusteredConstraintOptions, true);
        }

        /// <summary>
        /// Dispatcher for drop-clustered-constraint options, which tries three subtypes in order.
        /// An unmatched option, or a call with the flag false, is cleaned only as a plain fragment.
        /// </summary>
        private static void CleanType(DropClusteredConstraintOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(DropClusteredConstraintStateOption) || statement.GetType().IsSubclassOf(typeof(DropClusteredConstraintStateOption)))
                {
                    TokensRefererencesCleaner.CleanType((DropClusteredConstraintStateOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropClusteredConstraintValueOption) || statement.GetType().IsSubclassOf(typeof(DropClusteredConstraintValueOption)))
                {
                    TokensRefererencesCleaner.CleanType((DropClusteredConstraintValueOption) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DropClusteredConstraintMoveOption) || statement.GetType().IsSubclassOf(typeof(DropClusteredConstraintMoveOption)))
                {
                    TokensRefererencesCleaner.CleanType((DropClusteredConstraintMoveOption) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
        }

        /// <summary>
        /// The state option has no child visited here, so only the base option path runs.
        /// </summary>
        private static void CleanType(DropClusteredConstraintStateOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((DropClusteredConstraintOption) statement, false);
        }

        /// <summary>
        /// Cleans the node through the base option overload with the flag false, then its
        /// OptionValue child.
        /// </summary>
        private static void CleanType(DropClusteredConstraintValueOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((DropClusteredConstraintOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.OptionValue, true);
        }

        /// <summary>
        /// The move option has the same shape as the value option: the node first, then
        /// OptionValue, and a null value is skipped.
        /// </summary>
        private static void CleanType(DropClusteredConstraintMoveOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((DropClusteredConstraintOption) statement, false);
            TokensRefererencesCleaner.CleanType(statement.OptionValue, true);
        }

        /// <summary>
        /// Each option is sent through the dispatcher above with typeTest true, so its runtime type
        /// decides which overload runs.
        /// </summary>
        private static void CleanEnumerable(IList<DropClusteredConstraintOption> statement, bool typeTest)
        {
            if (statement == null)
                return;
            var enumerator = statement.GetEnumerator();
            while (((enumerator).MoveNext()))
            {
                TokensRefererencesCleaner.CleanType((DropClusteredConstraintOption)((enumerator).Current), true);
            }
        }

        /// <summary>
        /// Each drop element goes to its single overload; the flag is passed but not read there.
        /// </summary>
        private static void CleanEnumerable(IList<AlterTableDropTableElement> statement, bool typeTest)
        {
            if (statement == null)
                return;
            var enumerator = statement.GetEnumerator();
            while (((enumerator).MoveNext()))
            {
                TokensRefererencesCleaner.CleanType((AlterTableDropTableElement)((enumerator).Current), true);
            }
        }

        /// <summary>
        /// Visits the common table parts, then the trigger name list through the list overload for
        /// its element type.
        /// </summary>
        private static void CleanType(AlterTableTriggerModificationStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.TriggerNames, true);
        }

        /// <summary>
        /// Cleans the column identifier, the data type, the storage options and the collation in
        /// that order after the common parts. Each may be null and is then skipped, so an ALTER
        /// COLUMN that sets only some of these still works.
        /// </summary>
        private static void CleanType(AlterTableAlterColumnStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((AlterTableStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.ColumnIdentifier, true);
            TokensRefererencesCleaner.CleanType(statement.DataType, true);
            TokensRefererencesCleaner.CleanType(statement.StorageOptions, true);
            TokensRefererencesCleaner.CleanType(statement.Collation, true);
        }

        /// <summary>
        /// This statement is handled at the TSqlStatement level with no subtype tests. Its trigger
        /// names and trigger object are then cleaned, and either may be null.
        /// </summary>
        private static void CleanType(EnableDisableTriggerStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanEnumerable(statement.TriggerNames, true);
            TokensRefererencesCleaner.CleanType(statement.TriggerObject, true);
        }

        /// <summary>
        /// The try block's statements and the catch block's statements are cleaned as two separate
        /// children after the statement node itself.
        /// </summary>
        private static void CleanType(TryCatchStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.TryStatements, true);
            TokensRefererencesCleaner.CleanType(statement.CatchStatements, true);
        }

        /// <summary>
        /// Public entry for CREATE TYPE, with three subtypes tried in order. With typeTest false,
        /// or with no match, only the statement node and its type name are cleaned. Each subtype
        /// overload calls back here with false to get exactly those common parts.
        /// </summary>
        public static void Clean(CreateTypeStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(CreateTypeUdtStatement) || statement.GetType().IsSubclassOf(typeof(CreateTypeUdtStatement)))
                {
                    TokensRefererencesCleaner.CleanType((CreateTypeUdtStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateTypeUddtStatement) || statement.GetType().IsSubclassOf(typeof(CreateTypeUddtStatement)))
                {
                    TokensRefererencesCleaner.CleanType((CreateTypeUddtStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateTypeTableStatement) || statement.GetType().IsSubclassOf(typeof(CreateTypeTableStatement)))
                {
                    TokensRefererencesCleaner.CleanType((CreateTypeTableStatement) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
        }

        /// <summary>
        /// Cleans the common CREATE TYPE parts through the public method with the flag false, then
        /// the assembly reference.
        /// </summary>
        private static void CleanType(CreateTypeUdtStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((CreateTypeStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.AssemblyName, true);
        }

        /// <summary>
        /// Cleans the assembly reference node, then its Name and ClassName children; a null class
        /// name is skipped.
        /// </summary>
        private static void CleanType(AssemblyName statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
            TokensRefererencesCleaner.CleanType(statement.ClassName, true);
        }

        /// <summary>
        /// Cleans the common parts, then the base data type and the nullability constraint. The
        /// constraint is skipped when null.
        /// </summary>
        private static void CleanType(CreateTypeUddtStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((CreateTypeStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.DataType, true);
            TokensRefererencesCleaner.CleanType(statement.NullableConstraint, true);
        }

        /// <summary>
        /// Cleans the common parts, then the column/table definition and the table-type options.
        /// The options go through the same CleanEnumerable overload used for ALTER TABLE ... SET.
        /// </summary>
        private static void CleanType(CreateTypeTableStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.Clean((CreateTypeStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Definition, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Synonyms have no subtype dispatch, so typeTest is not read. The statement node, the
        /// synonym name and the target name are cleaned in that order.
        /// </summary>
        public static void Clean(CreateSynonymStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
            TokensRefererencesCleaner.CleanType(statement.ForName, true);
        }

        /// <summary>
        /// Private dispatcher that hands off to the two public route methods. Each of those calls
        /// back here with false, so the shared parts (statement node, route name and route options)
        /// are cleaned once. A route of any other type gets only those shared parts.
        /// </summary>
        private static void CleanType(RouteStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterRouteStatement) || statement.GetType().IsSubclassOf(typeof(AlterRouteStatement)))
                {
                    TokensRefererencesCleaner.Clean((AlterRouteStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateRouteStatement) || statement.GetType().IsSubclassOf(typeof(CreateRouteStatement)))
                {
                    TokensRefererencesCleaner.Clean((CreateRouteStatement) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.RouteOptions, true);
        }

        /// <summary>
        /// Whatever typeTest a direct caller passes, this goes straight to the route dispatcher
        /// with false. The result is the same either way: the shared route parts only.
        /// </summary>
        public static void Clean(AlterRouteStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((RouteStatement) statement, false);
        }

        /// <summary>
        /// Cleans the shared route parts first, then the Owner child, which may be null.
        /// </summary>
        public static void Clean(CreateRouteStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((RouteStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Owner, true);
        }

        /// <summary>
        /// Each route option cleans its own node, then its Literal child.
        /// </summary>
        private static void CleanType(RouteOption statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((TSqlFragment) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Literal, true);
        }

        /// <summary>
        /// Route options are cleaned in list order; a null list is skipped.
        /// </summary>
        private static void CleanEnumerable(IList<RouteOption> statement, bool typeTest)
        {
            if (statement == null)
                return;
            var enumerator = statement.GetEnumerator();
            while (((enumerator).MoveNext()))
            {
                TokensRefererencesCleaner.CleanType((RouteOption)((enumerator).Current), true);
            }
        }

        /// <summary>
        /// Queue dispatcher with the same shape as the route dispatcher. The shared parts are the
        /// statement node, the queue name and the queue options, and the subtypes reach them by
        /// calling back with false.
        /// </summary>
        private static void CleanType(QueueStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(AlterQueueStatement) || statement.GetType().IsSubclassOf(typeof(AlterQueueStatement)))
                {
                    TokensRefererencesCleaner.Clean((AlterQueueStatement) statement, true);
                    return;
                }
                if (statement.GetType() == typeof(CreateQueueStatement) || statement.GetType().IsSubclassOf(typeof(CreateQueueStatement)))
                {
                    TokensRefererencesCleaner.Clean((CreateQueueStatement) statement, true);
                    return;
                }
            }
            TokensRefererencesCleaner.CleanType((TSqlStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.Name, true);
            TokensRefererencesCleaner.CleanEnumerable(statement.QueueOptions, true);
        }

        /// <summary>
        /// Passes straight to the queue dispatcher with false, so the typeTest value given here has
        /// no effect.
        /// </summary>
        public static void Clean(AlterQueueStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((QueueStatement) statement, false);
        }

        /// <summary>
        /// Cleans the shared queue parts, then the OnFileGroup child, which the null check skips
        /// when it is null.
        /// </summary>
        public static void Clean(CreateQueueStatement statement, bool typeTest)
        {
            if (statement == null)
                return;
            TokensRefererencesCleaner.CleanType((QueueStatement) statement, false);
            TokensRefererencesCleaner.CleanType(statement.OnFileGroup, true);
        }
    }
}
