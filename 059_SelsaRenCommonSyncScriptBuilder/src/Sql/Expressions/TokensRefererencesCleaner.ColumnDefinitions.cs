/*
 * Walks nodes of a T-SQL syntax tree built with the ScriptDom parser: insert sources, MERGE parts,
 * OUTPUT clauses, several table references, column and constraint definitions, and index options.
 * Each type has one CleanType overload, and each list type has one CleanEnumerable overload. An
 * overload returns at once on null, passes the node to its base type's overload with typeTest
 * false, then visits each child property with typeTest true. For a base type with typeTest true,
 * the runtime type is tested against known subclasses and the first match takes over, so a node
 * reached through a base-typed property still gets its most specific handling. Passing false on
 * the way up is what stops that dispatch from sending a node back down to itself.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    using System;
    using System.Collections.Generic;
    using Microsoft.SqlServer.TransactSql.ScriptDom;

    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Entry point for an InsertSource of any concrete kind. With typeTest true it routes the
        /// node to the values, select or execute overload by its runtime type. With false it treats
        /// the node as a plain fragment.
        /// </summary>
        private static void CleanType(InsertSource statement, bool typeTest)
        {
            if (statement == null) return;
            // Derived overloads call in here with false after casting up, so this branch is
            // skipped for them and the node is not dispatched a second time.
            if (typeTest)
            {
                // The equality-or-subclass test matches the class itself or anything derived from
                // it. The three tests are tried in order and the first hit returns, so a later
                // test never sees a node an earlier one took.
                if (statement.GetType() == typeof(ValuesInsertSource) ||
                    statement.GetType().IsSubclassOf(typeof(ValuesInsertSource)))
                {
                    CleanType((ValuesInsertSource)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(SelectInsertSource) ||
                    statement.GetType().IsSubclassOf(typeof(SelectInsertSource)))
                {
                    CleanType((SelectInsertSource)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ExecuteInsertSource) ||
                    statement.GetType().IsSubclassOf(typeof(ExecuteInsertSource)))
                {
                    CleanType((ExecuteInsertSource)statement, true);
                    return;
                }
            }
            // Reached when typeTest is false, or when the runtime type matches none of the three
            // subclasses; the node then goes to the TSqlFragment overload with false.
            CleanType((TSqlFragment)statement, false);
        }
        private static void CleanType(ValuesInsertSource statement, bool typeTest)
        {
            if (statement == null) return;
            // False is required here: with true, the InsertSource overload would find a
            // ValuesInsertSource again and call straight back into this method, recursing until
            // the stack overflows.
            CleanType((InsertSource)statement, false);
            // Each row in RowValues is visited with typeTest true, so every element gets the
            // overload for its own runtime type.
            CleanEnumerable(statement.RowValues, true);
        }
        /// <summary>
        /// A SELECT used as an insert source: the shared InsertSource part is handled first, then
        /// the Select query under it.
        /// </summary>
        private static void CleanType(SelectInsertSource statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((InsertSource)statement, false);
            CleanType(statement.Select, true);
        }
        /// <summary>
        /// An EXECUTE used as an insert source: the shared part is handled first, then the Execute
        /// specification.
        /// </summary>
        private static void CleanType(ExecuteInsertSource statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((InsertSource)statement, false);
            CleanType(statement.Execute, true);
        }
        /// <summary>
        /// Handles a MERGE: the shared DataModificationSpecification part, then alias, target table
        /// reference, the ON condition and every WHEN clause, in that order.
        /// </summary>
        private static void CleanType(MergeSpecification statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((DataModificationSpecification)statement, false);
            CleanType(statement.TableAlias, true);
            CleanType(statement.TableReference, true);
            CleanType(statement.SearchCondition, true);
            CleanEnumerable(statement.ActionClauses, true);
        }
        /// <summary>
        /// One WHEN clause of a MERGE: its optional extra condition, then its action, which is
        /// dispatched to update, delete or insert by runtime type.
        /// </summary>
        private static void CleanType(MergeActionClause statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.SearchCondition, true);
            CleanType(statement.Action, true);
        }
        /// <summary>
        /// Dispatches a MERGE action to its update, delete or insert overload. Each of these calls
        /// back here with false, ending in the TSqlFragment overload.
        /// </summary>
        private static void CleanType(MergeAction statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(UpdateMergeAction) ||
                    statement.GetType().IsSubclassOf(typeof(UpdateMergeAction)))
                {
                    CleanType((UpdateMergeAction)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DeleteMergeAction) ||
                    statement.GetType().IsSubclassOf(typeof(DeleteMergeAction)))
                {
                    CleanType((DeleteMergeAction)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(InsertMergeAction) ||
                    statement.GetType().IsSubclassOf(typeof(InsertMergeAction)))
                {
                    CleanType((InsertMergeAction)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// An UPDATE action adds only its SET clauses to what the base handling covers.
        /// </summary>
        private static void CleanType(UpdateMergeAction statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((MergeAction)statement, false);
            CleanEnumerable(statement.SetClauses, true);
        }
        /// <summary>
        /// A DELETE action carries no children of its own, so only the base chain runs.
        /// </summary>
        private static void CleanType(DeleteMergeAction statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((MergeAction)statement, false);
        }
        /// <summary>
        /// An INSERT action visits its target column list, then its Source through the overload
        /// picked by Source's declared type.
        /// </summary>
        private static void CleanType(InsertMergeAction statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((MergeAction)statement, false);
            CleanEnumerable(statement.Columns, true);
            CleanType(statement.Source, true);
        }
        /// <summary>
        /// A null list returns at once and an empty list does nothing. Each clause goes in with
        /// true so it reaches the MergeActionClause overload above.
        /// </summary>
        private static void CleanEnumerable(IList<MergeActionClause> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (MergeActionClause i in statement)
                CleanType((MergeActionClause)i, true);
        }
        /// <summary>
        /// OUTPUT ... INTO covers the output column list, the destination table and its optional
        /// column list; the two lists are visited independently, and no count match between them is
        /// checked here.
        /// </summary>
        private static void CleanType(OutputIntoClause statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.SelectColumns, true);
            CleanType(statement.IntoTable, true);
            CleanEnumerable(statement.IntoTableColumns, true);
        }
        /// <summary>
        /// A plain OUTPUT clause has only its select columns beyond the fragment itself.
        /// </summary>
        private static void CleanType(OutputClause statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.SelectColumns, true);
        }
        /// <summary>
        /// CHANGETABLE(CHANGES ...) covers the alias-and-columns base part, then the target table
        /// and the version expression.
        /// </summary>
        private static void CleanType(ChangeTableChangesTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAliasAndColumns)statement, false);
            CleanType(statement.Target, true);
            CleanType(statement.SinceVersion, true);
        }
        /// <summary>
        /// CHANGETABLE(VERSION ...) visits the key column list and the key value list separately;
        /// pairing them up is left to whoever reads the tree.
        /// </summary>
        private static void CleanType(ChangeTableVersionTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAliasAndColumns)statement, false);
            CleanType(statement.Target, true);
            CleanEnumerable(statement.PrimaryKeyColumns, true);
            CleanEnumerable(statement.PrimaryKeyValues, true);
        }
        /// <summary>
        /// A method call on a variable used as a table: variable, method name, then each argument.
        /// </summary>
        private static void CleanType(VariableMethodCallTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAliasAndColumns)statement, false);
            CleanType(statement.Variable, true);
            CleanType(statement.MethodName, true);
            CleanEnumerable(statement.Parameters, true);
        }
        /// <summary>
        /// Full-text table function: table, searched columns, search condition, then the optional
        /// top-N, language and property name, each visited even if absent since every visited
        /// overload here returns on null.
        /// </summary>
        private static void CleanType(FullTextTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.TableName, true);
            CleanEnumerable(statement.Columns, true);
            CleanType(statement.SearchCondition, true);
            CleanType(statement.TopN, true);
            CleanType(statement.Language, true);
            CleanType(statement.PropertyName, true);
        }
        /// <summary>
        /// Semantic table function: table, columns, source key, then the matched column and key.
        /// </summary>
        private static void CleanType(SemanticTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.TableName, true);
            CleanEnumerable(statement.Columns, true);
            CleanType(statement.SourceKey, true);
            CleanType(statement.MatchedColumn, true);
            CleanType(statement.MatchedKey, true);
        }
        /// <summary>
        /// OPENXML: the XML handle variable, row pattern, flags, the WITH schema items, then the
        /// optional table name used as schema.
        /// </summary>
        private static void CleanType(OpenXmlTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.Variable, true);
            CleanType(statement.RowPattern, true);
            CleanType(statement.Flags, true);
            CleanEnumerable(statement.SchemaDeclarationItems, true);
            CleanType(statement.TableName, true);
        }
        /// <summary>
        /// One column entry in an OPENXML WITH list: its column definition and its column-pattern
        /// mapping.
        /// </summary>
        private static void CleanType(SchemaDeclarationItem statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.ColumnDefinition, true);
            CleanType(statement.Mapping, true);
        }
        /// <summary>
        /// Only ColumnDefinition is tested as a subclass. For example, a ColumnDefinition arriving
        /// with true goes to its own overload. That overload calls back here with false, runs the
        /// three base fields below, then returns to visit its own extras. Each field is visited
        /// once.
        /// </summary>
        private static void CleanType(ColumnDefinitionBase statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(ColumnDefinition) ||
                    statement.GetType().IsSubclassOf(typeof(ColumnDefinition)))
                {
                    CleanType((ColumnDefinition)statement, true);
                    return;
                }
            }
            // A plain ColumnDefinitionBase, or a call with false, lands here: identifier, data
            // type and collation are the fields common to every column definition.
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.ColumnIdentifier, true);
            CleanType(statement.DataType, true);
            CleanType(statement.Collation, true);
        }
        /// <summary>
        /// A full column definition: the shared base fields first, then computed expression,
        /// default, identity, inline constraints, storage options and inline index.
        /// </summary>
        private static void CleanType(ColumnDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ColumnDefinitionBase)statement, false);
            CleanType(statement.ComputedColumnExpression, true);
            CleanType(statement.DefaultConstraint, true);
            CleanType(statement.IdentityOptions, true);
            CleanEnumerable(statement.Constraints, true);
            CleanType(statement.StorageOptions, true);
            CleanType(statement.Index, true);
        }
        /// <summary>
        /// DEFAULT constraint: the shared constraint part with its name, then the default
        /// expression and the column it applies to.
        /// </summary>
        private static void CleanType(DefaultConstraintDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ConstraintDefinition)statement, false);
            CleanType(statement.Expression, true);
            CleanType(statement.Column, true);
        }
        /// <summary>
        /// Dispatches a constraint to one of five subclass overloads by runtime type. Since each of
        /// them climbs back here with false, the constraint name below is visited for every kind of
        /// constraint.
        /// </summary>
        private static void CleanType(ConstraintDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(CheckConstraintDefinition) ||
                    statement.GetType().IsSubclassOf(typeof(CheckConstraintDefinition)))
                {
                    CleanType((CheckConstraintDefinition)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DefaultConstraintDefinition) ||
                    statement.GetType().IsSubclassOf(typeof(DefaultConstraintDefinition)))
                {
                    CleanType((DefaultConstraintDefinition)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(ForeignKeyConstraintDefinition) ||
                    statement.GetType().IsSubclassOf(typeof(ForeignKeyConstraintDefinition)))
                {
                    CleanType((ForeignKeyConstraintDefinition)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(NullableConstraintDefinition) ||
                    statement.GetType().IsSubclassOf(typeof(NullableConstraintDefinition)))
                {
                    CleanType((NullableConstraintDefinition)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(UniqueConstraintDefinition) ||
                    statement.GetType().IsSubclassOf(typeof(UniqueConstraintDefinition)))
                {
                    CleanType((UniqueConstraintDefinition)statement, true);
                    return;
                }
            }
            // Base handling for any constraint: the fragment itself, then its optional name.
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.ConstraintIdentifier, true);
        }
        /// <summary>
        /// CHECK constraint: base part, then its condition.
        /// </summary>
        private static void CleanType(CheckConstraintDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ConstraintDefinition)statement, false);
            CleanType(statement.CheckCondition, true);
        }
        /// <summary>
        /// FOREIGN KEY: local columns, the referenced table, then the referenced columns; the two
        /// column lists are visited separately.
        /// </summary>
        private static void CleanType(ForeignKeyConstraintDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ConstraintDefinition)statement, false);
            CleanEnumerable(statement.Columns, true);
            CleanType(statement.ReferenceTableName, true);
            CleanEnumerable(statement.ReferencedTableColumns, true);
        }
        /// <summary>
        /// NULL or NOT NULL has no children of its own; only the base chain runs.
        /// </summary>
        private static void CleanType(NullableConstraintDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ConstraintDefinition)statement, false);
        }
        /// <summary>
        /// PRIMARY KEY or UNIQUE: key columns, index options, filegroup or partition scheme, index
        /// type and FILESTREAM location.
        /// </summary>
        private static void CleanType(UniqueConstraintDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((ConstraintDefinition)statement, false);
            CleanEnumerable(statement.Columns, true);
            CleanEnumerable(statement.IndexOptions, true);
            CleanType(statement.OnFileGroupOrPartitionScheme, true);
            CleanType(statement.IndexType, true);
            CleanType(statement.FileStreamOn, true);
        }
        /// <summary>
        /// First dispatch level for index options, tried in order. An OnlineIndexOption matches
        /// IndexStateOption here, as it derives from it. IndexStateOption then dispatches again to
        /// the online overload, so handling reaches the most specific type in two hops.
        /// </summary>
        private static void CleanType(IndexOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(IndexStateOption) ||
                    statement.GetType().IsSubclassOf(typeof(IndexStateOption)))
                {
                    CleanType((IndexStateOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(IndexExpressionOption) ||
                    statement.GetType().IsSubclassOf(typeof(IndexExpressionOption)))
                {
                    CleanType((IndexExpressionOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(MoveToDropIndexOption) ||
                    statement.GetType().IsSubclassOf(typeof(MoveToDropIndexOption)))
                {
                    CleanType((MoveToDropIndexOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(FileStreamOnDropIndexOption) ||
                    statement.GetType().IsSubclassOf(typeof(FileStreamOnDropIndexOption)))
                {
                    CleanType((FileStreamOnDropIndexOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(DataCompressionOption) ||
                    statement.GetType().IsSubclassOf(typeof(DataCompressionOption)))
                {
                    CleanType((DataCompressionOption)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// Second dispatch level: only OnlineIndexOption is tested; any other state option falls
        /// through to the IndexOption overload with false.
        /// </summary>
        private static void CleanType(IndexStateOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(OnlineIndexOption) ||
                    statement.GetType().IsSubclassOf(typeof(OnlineIndexOption)))
                {
                    CleanType((OnlineIndexOption)statement, true);
                    return;
                }
            }
            CleanType((IndexOption)statement, false);
        }
        /// <summary>
        /// Climbs IndexStateOption with false, then IndexOption with false, then the fragment,
        /// before visiting its low-priority wait setting, so no level re-dispatches.
        /// </summary>
        private static void CleanType(OnlineIndexOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((IndexStateOption)statement, false);
            CleanType(statement.LowPriorityLockWaitOption, true);
        }
        /// <summary>
        /// The low-priority wait clause holds a list of wait options, each dispatched by runtime
        /// type.
        /// </summary>
        private static void CleanType(OnlineIndexLowPriorityLockWaitOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanEnumerable(statement.Options, true);
        }
        /// <summary>
        /// Routes a wait option to the max-duration or abort-after-wait overload; either climbs
        /// back here with false.
        /// </summary>
        private static void CleanType(LowPriorityLockWaitOption statement, bool typeTest)
        {
            if (statement == null) return;
            if (typeTest)
            {
                if (statement.GetType() == typeof(LowPriorityLockWaitMaxDurationOption) ||
                    statement.GetType().IsSubclassOf(typeof(LowPriorityLockWaitMaxDurationOption)))
                {
                    CleanType((LowPriorityLockWaitMaxDurationOption)statement, true);
                    return;
                }
                if (statement.GetType() == typeof(LowPriorityLockWaitAbortAfterWaitOption) ||
                    statement.GetType().IsSubclassOf(typeof(LowPriorityLockWaitAbortAfterWaitOption)))
                {
                    CleanType((LowPriorityLockWaitAbortAfterWaitOption)statement, true);
                    return;
                }
            }
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// MAX_DURATION adds its duration value after the base part.
        /// </summary>
        private static void CleanType(LowPriorityLockWaitMaxDurationOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((LowPriorityLockWaitOption)statement, false);
            CleanType(statement.MaxDuration, true);
        }
        /// <summary>
        /// ABORT_AFTER_WAIT has no child node of its own; only the base chain runs.
        /// </summary>
        private static void CleanType(LowPriorityLockWaitAbortAfterWaitOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((LowPriorityLockWaitOption)statement, false);
        }
        /// <summary>
        /// Null list returns, empty list does nothing; each element enters with true so it is
        /// dispatched.
        /// </summary>
        private static void CleanEnumerable(IList<LowPriorityLockWaitOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (LowPriorityLockWaitOption i in statement)
                CleanType((LowPriorityLockWaitOption)i, true);
        }
        /// <summary>
        /// An index option that holds an expression visits it after the IndexOption base part.
        /// </summary>
        private static void CleanType(IndexExpressionOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((IndexOption)statement, false);
            CleanType(statement.Expression, true);
        }
        /// <summary>
        /// MOVE TO for a dropped index visits its destination after the base part.
        /// </summary>
        private static void CleanType(MoveToDropIndexOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((IndexOption)statement, false);
            CleanType(statement.MoveTo, true);
        }
        /// <summary>
        /// Filegroup or partition scheme name, then the partitioning column list.
        /// </summary>
        private static void CleanType(FileGroupOrPartitionScheme statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Name, true);
            CleanEnumerable(statement.PartitionSchemeColumns, true);
        }
        /// <summary>
        /// FILESTREAM_ON for a dropped index visits its location after the base part.
        /// </summary>
        private static void CleanType(FileStreamOnDropIndexOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((IndexOption)statement, false);
            CleanType(statement.FileStreamOn, true);
        }
        /// <summary>
        /// Data compression visits each partition range after the base part.
        /// </summary>
        private static void CleanType(DataCompressionOption statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((IndexOption)statement, false);
            CleanEnumerable(statement.PartitionRanges, true);
        }
        /// <summary>
        /// A partition range visits its lower bound, then its upper bound.
        /// </summary>
        private static void CleanType(CompressionPartitionRange statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.From, true);
            CleanType(statement.To, true);
        }
        /// <summary>
        /// Null list returns; each range is passed with true like the other list overloads.
        /// </summary>
        private static void CleanEnumerable(IList<CompressionPartitionRange> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (CompressionPartitionRange i in statement)
                CleanType((CompressionPartitionRange)i, true);
        }
        /// <summary>
        /// Used by constraints and index definitions alike; each option enters with true so it goes
        /// through the two-level dispatch above.
        /// </summary>
        private static void CleanEnumerable(IList<IndexOption> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (IndexOption i in statement)
                CleanType((IndexOption)i, true);
        }
        /// <summary>
        /// Index type has no child nodes here; only the fragment itself is passed on.
        /// </summary>
        private static void CleanType(IndexType statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// IDENTITY visits seed, then increment.
        /// </summary>
        private static void CleanType(IdentityOptions statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.IdentitySeed, true);
            CleanType(statement.IdentityIncrement, true);
        }
        /// <summary>
        /// Each inline constraint is passed with true so it is routed to its specific constraint
        /// overload.
        /// </summary>
        private static void CleanEnumerable(IList<ConstraintDefinition> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (ConstraintDefinition i in statement)
                CleanType((ConstraintDefinition)i, true);
        }
        /// <summary>
        /// Column storage options have no child nodes here.
        /// </summary>
        private static void CleanType(ColumnStorageOptions statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
        }
        /// <summary>
        /// Inline index: the statement-level base part, then name, type, options, columns, storage
        /// placement and FILESTREAM location.
        /// </summary>
        private static void CleanType(IndexDefinition statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlStatement)statement, false);
            CleanType(statement.Name, true);
            CleanType(statement.IndexType, true);
            CleanEnumerable(statement.IndexOptions, true);
            CleanEnumerable(statement.Columns, true);
            CleanType(statement.OnFileGroupOrPartitionScheme, true);
            CleanType(statement.FileStreamOn, true);
        }
        /// <summary>
        /// Each WITH-schema item of OPENXML is visited in list order; a null list returns.
        /// </summary>
        private static void CleanEnumerable(IList<SchemaDeclarationItem> statement, bool typeTest)
        {
            if (statement == null) return;
            foreach (SchemaDeclarationItem i in statement)
                CleanType((SchemaDeclarationItem)i, true);
        }
        /// <summary>
        /// OPENROWSET with provider arguments: provider name, data source, user, password, provider
        /// string, then the query or object, each visited even when absent.
        /// </summary>
        private static void CleanType(OpenRowsetTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.ProviderName, true);
            CleanType(statement.DataSource, true);
            CleanType(statement.UserId, true);
            CleanType(statement.Password, true);
            CleanType(statement.ProviderString, true);
            CleanType(statement.Query, true);
            CleanType(statement.Object, true);
        }
        /// <summary>
        /// Internal OPENROWSET form: its identifier, then each variable argument.
        /// </summary>
        private static void CleanType(InternalOpenRowset statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.Identifier, true);
            CleanEnumerable(statement.VarArgs, true);
        }
        /// <summary>
        /// OPENQUERY: linked server name, then the query text.
        /// </summary>
        private static void CleanType(OpenQueryTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.LinkedServer, true);
            CleanType(statement.Query, true);
        }
        /// <summary>
        /// OPENDATASOURCE-style reference: the ad hoc data source, then the object taken from it.
        /// </summary>
        private static void CleanType(AdHocTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.DataSource, true);
            CleanType(statement.Object, true);
        }
        /// <summary>
        /// Ad hoc data source: provider name, then init string.
        /// </summary>
        private static void CleanType(AdHocDataSource statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.ProviderName, true);
            CleanType(statement.InitString, true);
        }
        /// <summary>
        /// Holds either a schema object name or a value expression; both are visited and the empty
        /// one stops at its own null check.
        /// </summary>
        private static void CleanType(SchemaObjectNameOrValueExpression statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.SchemaObjectName, true);
            CleanType(statement.ValueExpression, true);
        }
        /// <summary>
        /// Built-in table function: its name, then each parameter.
        /// </summary>
        private static void CleanType(BuiltInFunctionTableReference statement, bool typeTest)
        {
            if (statement == null) return;
            CleanType((TableReferenceWithAlias)statement, false);
            CleanType(statement.Name, true);
            CleanEnumerable(statement.Parameters, true);
        }
    }
}
