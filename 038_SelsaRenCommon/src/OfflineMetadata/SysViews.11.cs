/*
 * Two methods build catalog views offline as OfflineDataTable results, by composing
 * WhereEvaluator, JoinEvaluator, SelectEvaluator and OrderByEvaluator objects over the raw tables
 * exposed by this partial class (SysObjects, SysIdxStats2005, SysSingleObjRefs2005,
 * SysObjectDefinitions2005). Each method filters its source tables, left-joins them on object ids,
 * projects and converts columns, and then calls GetResult on the outermost evaluator. Columns are
 * appended according to m_dataSource.Version, so a newer version yields the older column list
 * followed by extra columns. The modules method also reads UseDecry2005 to decide whether
 * encrypted definitions are hidden.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Builds the tables view. Each row of SysObjects whose type is "U " is left-joined to its
        /// index statistics row and its dependency reference row. Status bits are turned into
        /// boolean and text columns. The column set grows with the data source version.
        /// </summary>
        private OfflineDataTable LoadSysTables2005()
        {
            // The constant has a trailing space, so only rows whose type column holds exactly the
            // two-character padded value "U " pass the filter. A value of "U" without the space
            // would not match.
            var filterTablesEvaluator = new WhereEvaluator(
                SysObjects,
                new ComparisonPredicate(
                    ComparisonOperator.Equals,
                    new ColumnExpression(@"type"),
                    new ConstExpression("U ")));

            // Keeps only statistics rows with indid 0 or 1, so at most those rows can join to a
            // table. That is where lobds and intprop are read from.
            var filterIndIdEvaluator = new WhereEvaluator(
                SysIdxStats2005,
                new ComparisonPredicate(
                    ComparisonOperator.LessOrEquals,
                    new ColumnExpression(@"indid"),
                    new ConstExpression(1)));

            // Restricts references to class 42 with depsubid 0. The outer join matches these rows
            // on depid to supply the filestream_data_space_id value.
            var filterDependenciesEvaluator = new WhereEvaluator(
                SysSingleObjRefs2005,
                new LogicalBinaryOperator(
                    LogicalOperation.And,
                    new ComparisonPredicate(
                        ComparisonOperator.Equals,
                        new ColumnExpression(@"class"),
                        new ConstExpression(42)),
                    new ComparisonPredicate(
                        ComparisonOperator.Equals,
                        new ColumnExpression(@"depsubid"),
                        new ConstExpression(0))));

            // The inner join aliases its sides t1 and t2, so later selectors address columns as
            // ".t1.x" and ".t2.x". The outer join gives no aliases, so columns from the filtered
            // references arrive unprefixed, hence ".indepid". Both joins are Left, so every
            // filtered object row survives even without statistics or reference rows.
            var joinEvaluator = new JoinEvaluator(
                new JoinEvaluator(
                    filterTablesEvaluator,
                    filterIndIdEvaluator,
                    new JoinConfigurator(
                        JoinType.Left,
                        @"object_id",
                        @"id",
                        @"t1",
                        @"t2")),
                filterDependenciesEvaluator,
                new JoinConfigurator(JoinType.Left, @"t1.object_id", @"depid"));

            // Most flags are read from status with a bitwise AND typed as BoolColumn. For example,
            // status 4352 (4096 + 256) yields true for is_replicated and lock_on_bulk_load and
            // false for the other masks. lob_data_space_id is wrapped in IsNull with default 0
            // because the left join can leave t2 empty. text_in_row_limit and
            // filestream_data_space_id have no default, so they keep whatever the join yields for
            // unmatched rows. For lock_escalation_desc, status is masked with 805306368, which is
            // 536870912 plus 268435456. For example, status 536870913 masks to 536870912 and maps
            // to "AUTO", and a status with neither bit set maps to "TABLE".
            var columnSelectors = new List<ColumnSelector>
            {
                new ColumnSelector(@".t1.name", @"name"),
                new ColumnSelector(@".t1.object_id", @"object_id"),
                new ColumnSelector(@".t1.principal_id", @"principal_id"),
                new ColumnSelector(@".t1.schema_id", @"schema_id"),
                new ColumnSelector(@".t1.parent_object_id", @"parent_object_id"),
                new ColumnSelector(@".t1.type", @"type"),
                new ColumnSelector(@".t1.create_date", @"create_date"),
                new ColumnSelector(@".t1.modify_date", @"modify_date"),
                new ColumnSelector(
                    new ConvertExpression(
                        ColumnType.BoolColumn,
                        new ColumnExpression(@".t1.is_system_object")),
                    @"is_ms_shipped",
                    ColumnType.BoolColumn),
                new ColumnSelector(@".t1.is_published", @"is_published"),
                new ColumnSelector(@".t1.is_schema_published", @"is_schema_published"),
                new ColumnSelector(
                    new IsNullExpression(
                        new ColumnExpression(
                            @".t2.lobds"),
                        0),
                    @"lob_data_space_id",
                    ColumnType.IntColumn),
                new ColumnSelector(@".indepid", @"filestream_data_space_id"),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(256),
                        ColumnType.BoolColumn),
                    @"lock_on_bulk_load",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new ConvertExpression(
                        ColumnType.BoolColumn,
                        new ColumnExpression(
                            @".t1.is_ansi_nulls_on")),
                    @"uses_ansi_nulls",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(4096),
                        ColumnType.BoolColumn),
                    @"is_replicated",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(8192),
                        ColumnType.BoolColumn),
                    @"has_replication_filter",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(16384),
                        ColumnType.BoolColumn),
                    @"is_merge_published",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(32768),
                        ColumnType.BoolColumn),
                    @"is_sync_tran_subscribed",
                    ColumnType.BoolColumn),
                new ColumnSelector(@".t2.intprop", @"text_in_row_limit"),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(33554432),
                        ColumnType.BoolColumn),
                    @"large_value_types_out_of_row",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(
                            @".t1.status"),
                        new ConstExpression(16777216),
                        ColumnType.BoolColumn),
                    @"is_tracked_by_cdc",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new CaseExpression(
                        new BitwiseBinaryExpression(
                            BitwiseBinaryOperation.And,
                            new ColumnExpression(
                                @".t1.status"),
                            new ConstExpression(805306368),
                            ColumnType.LongColumn),
                        new WhenThenPair(
                            new ConstExpression(536870912),
                            new ConstExpression("AUTO")),
                        new WhenThenPair(
                            new ConstExpression(268435456),
                            new ConstExpression("DISABLE")),
                        new WhenThenPair(
                            new ConstExpression(0),
                            new ConstExpression("TABLE"))),
                    @"lock_escalation_desc",
                    ColumnType.StringColumn)
            };

            // Version checks are cumulative and only append, so existing column positions stay
            // stable across versions.
            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                columnSelectors.Add(new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(@".t1.status2"),
                        new ConstExpression(2),
                        ColumnType.BoolColumn),
                    @"is_filetable",
                    ColumnType.BoolColumn));
            }

            // Both columns read status2. Bit 8 gives is_memory_optimized, and bit 64 alone drives
            // durability.
            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                columnSelectors.Add(new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(@".t1.status2"),
                        new ConstExpression(8),
                        ColumnType.BoolColumn),
                    @"is_memory_optimized",
                    ColumnType.BoolColumn));

                // Masking with 64 leaves only 64 or 0, so the two WHEN branches cover every
                // outcome. For example, status2 72 masks to 64 and gives "SCHEMA_ONLY".
                columnSelectors.Add(new ColumnSelector(
                    new CaseExpression(
                        new BitwiseBinaryExpression(
                            BitwiseBinaryOperation.And,
                            new ColumnExpression(@".t1.status2"),
                            new ConstExpression(64),
                            ColumnType.LongColumn),
                        new WhenThenPair(
                            new ConstExpression(64),
                            new ConstExpression("SCHEMA_ONLY")),
                        new WhenThenPair(
                            new ConstExpression(0),
                            new ConstExpression("SCHEMA_AND_DATA"))),
                    @"durability",
                    ColumnType.StringColumn));
            }

            // These columns are copied from t1 as they are, so they must already exist in
            // SysObjects for this version. Only is_external is derived, from bit 128 of status2.
            if (m_dataSource.Version >= SqlServerVersion.Sql2016)
            {
                columnSelectors.Add(new ColumnSelector(@".t1.temporal_type", @"temporal_type"));
                columnSelectors.Add(new ColumnSelector(@".t1.temporal_type_desc", @"temporal_type_desc"));
                columnSelectors.Add(new ColumnSelector(@".t1.history_table_id", @"history_table_id"));
                columnSelectors.Add(new ColumnSelector(@".t1.is_remote_data_archive_enabled", @"is_remote_data_archive_enabled"));
                columnSelectors.Add(new ColumnSelector(@".t1.migration_direction", @"migration_direction"));
                columnSelectors.Add(new ColumnSelector(@".t1.filter_predicate", @"filter_predicate"));
                // Like the other flags, is_external is typed BoolColumn from the AND result rather
                // than compared against the mask.
                columnSelectors.Add(new ColumnSelector(
                    new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And,
                        new ColumnExpression(@".t1.status2"),
                        new ConstExpression(128),
                        ColumnType.BoolColumn),
                    @"is_external",
                    ColumnType.BoolColumn));
                columnSelectors.Add(new ColumnSelector(@".t1.is_migration_paused", @"is_migration_paused"));
            }

            // Node and edge flags are copied directly from t1 without conversion.
            if (m_dataSource.Version >= SqlServerVersion.Sql2017)
            {
                columnSelectors.Add(new ColumnSelector(@".t1.is_node", @"is_node"));
                columnSelectors.Add(new ColumnSelector(@".t1.is_edge", @"is_edge"));
            }

            // The projection is applied to the joined rows. Any column not listed in
            // columnSelectors is dropped from the result.
            var selectEvaluator = new SelectEvaluator(joinEvaluator, columnSelectors);

            // GetResult on the outermost evaluator produces the finished table from the whole
            // nested filter, join and select chain.
            return selectEvaluator.GetResult();
        }

        /// <summary>
        /// Builds the SQL modules view by joining module objects to an execute-as reference and to
        /// their definition text. Encrypted definitions are blanked unless UseDecry2005 is set, and
        /// the rows are sorted by object_id.
        /// </summary>
        private OfflineDataTable LoadSysSqlModules2005_2014()
        {
            // The module object rows come from a helper, and the join below expects them to carry
            // an id column.
            var sysSchObjsTable = ReadSysSchObjsTableForModules();

            // Only references with class 22 and depsubid 0 are kept. Their indepid becomes
            // execute_as_principal_id through the first join.
            var filterDependenciesEvaluator = new WhereEvaluator(
                SysSingleObjRefs2005,
                new LogicalBinaryOperator(
                    LogicalOperation.And,
                    new ComparisonPredicate(
                        ComparisonOperator.Equals,
                        new ColumnExpression(@"class"),
                        new ConstExpression(22)),
                    new ComparisonPredicate(
                        ComparisonOperator.Equals,
                        new ColumnExpression(@"depsubid"),
                        new ConstExpression(0))));

            // The left join keeps every module object. The selector list keeps all objs columns
            // and adds refs.indepid, so the output exposes execute_as_principal_id, which the next
            // join reads back under the objs alias.
            var joinEvaluator1 = new JoinEvaluator(
                sysSchObjsTable,
                filterDependenciesEvaluator,
                new JoinConfigurator(
                    JoinType.Left,
                    @"id",
                    @"depid",
                    @"objs",
                    @"refs",
                    new List<ColumnSelector>
                    {
                        new ColumnSelector(@"objs.*"),
                        new ColumnSelector(@"refs.indepid", @"execute_as_principal_id")
                    }));

            // Definition rows with subobject_id 0 or 1 pass. An object that has both would produce
            // two joined rows.
            var filterSubObjIdEvaluator = new WhereEvaluator(
                SysObjectDefinitions2005,
                new ComparisonPredicate(
                    ComparisonOperator.LessOrEquals,
                    new ColumnExpression(@"subobject_id"),
                    new ConstExpression(1)));

            // object_id is taken from objs.id rather than from the definitions side, so an object
            // with no matching definition still keeps its id while the definition columns are left
            // unmatched.
            var definitionsColumnSelectors = new List<ColumnSelector>
            {
                new ColumnSelector(@"objs.id", @"object_id"),
                new ColumnSelector(@"definitions.definition", @"definition"),
                new ColumnSelector(@"definitions.subobject_id", @"subobject_id"),
                new ColumnSelector(@"definitions.value_number", @"value_number"),
                new ColumnSelector(@"definitions.value", @"value"),
                new ColumnSelector(@"objs.uses_ansi_nulls", @"uses_ansi_nulls"),
                new ColumnSelector(@"objs.uses_quoted_identifier", @"uses_quoted_identifier"),
                new ColumnSelector(@"objs.is_schema_bound", @"is_schema_bound"),
                new ColumnSelector(@"objs.uses_database_collation", @"uses_database_collation"),
                new ColumnSelector(@"objs.is_recompiled", @"is_recompiled"),
                new ColumnSelector(@"objs.null_on_null_input", @"null_on_null_input"),
                new ColumnSelector(@"objs.execute_as_principal_id", @"execute_as_principal_id"),
                new ColumnSelector(@"objs.encrypted", @"encrypted")
            };

            // uses_native_compilation is added only from the Sql2014 version on, and the result
            // list below adds it under the same condition so both stay in step.
            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                definitionsColumnSelectors.Add(new ColumnSelector(@"objs.uses_native_compilation", @"uses_native_compilation"));
            }

            // The second left join attaches the definitions, and this selector list fixes the
            // unprefixed column names the final projection refers to.
            var joinEvaluator2 = new JoinEvaluator(
                joinEvaluator1,
                filterSubObjIdEvaluator,
                new JoinConfigurator(
                    JoinType.Left,
                    @"id",
                    @"object_id",
                    @"objs",
                    @"definitions",
                    definitionsColumnSelectors));

            // Unless UseDecry2005 is set, definition goes through a simple CASE. When encrypted
            // equals true the output is DBNull, and otherwise the joined definition text is
            // returned. When UseDecry2005 is set, the column is passed through unchanged.
            var resultColumnSelectors = new List<ColumnSelector>
            {
                new ColumnSelector(@"object_id"),
                !UseDecry2005
                    ? new ColumnSelector(
                        new SimpleCaseUnaryExpression(
                            new ComparisonPredicate(
                                ComparisonOperator.Equals,
                                new ColumnExpression(@"encrypted"),
                                new ConstExpression(true)),
                            new ConstExpression(DBNull.Value),
                            new ColumnExpression(@"definition")),
                        @"definition",
                        ColumnType.StringColumn)
                    : new ColumnSelector(@"definition"),
                new ColumnSelector(@"uses_ansi_nulls"),
                new ColumnSelector(@"uses_quoted_identifier"),
                new ColumnSelector(@"is_schema_bound"),
                new ColumnSelector(@"uses_database_collation"),
                new ColumnSelector(@"is_recompiled"),
                new ColumnSelector(@"null_on_null_input"),
                new ColumnSelector(@"execute_as_principal_id"),
                new ColumnSelector(@"encrypted")
            };

            // This mirrors the earlier version check, because selecting uses_native_compilation
            // here when it was not produced by the join would reference a missing column.
            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                resultColumnSelectors.Add(new ColumnSelector(@"uses_native_compilation"));
            }

            // The projection narrows the joined rows to the view's column list and drops the
            // subobject_id, value_number and value columns carried by the join.
            var prepareResultEvaluator = new SelectEvaluator(
                joinEvaluator2,
                resultColumnSelectors);

            // Rows are ordered by object_id, and the true argument to OrderByExpression sets the
            // sort direction used by the configurator.
            var orderByEvaluator = new OrderByEvaluator(
                prepareResultEvaluator,
                new OrderByConfigurator(new[] { new OrderByExpression(true, @"object_id") }));

            // The sorted table is returned as the final view result.
            return orderByEvaluator.GetResult();
        }
    }
}
