/*
 * Builds two offline metadata tables by chaining evaluator pipelines over the data source's
 * system-view tables, with no live server query. The table loader filters, joins and groups system
 * tables into one row per table. It then adds joins and output columns step by step according to
 * m_dataSource.Version, so each later column exists only where the join that supplies it was added
 * under the same version test. The index-key loader inner-joins index rows to index-column rows on
 * table and index id, then sorts the result. Both return the OfflineDataTable that GetResult
 * yields from the outermost evaluator.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Produces one row per table with identity, storage, row count and version-dependent
        /// properties; below Sql2008 the result holds only the base column set.
        /// </summary>
        private OfflineDataTable LoadTables2005_2008_2012_2014_2016()
        {
            //Table info
            /*
             * Evaluators: 
             *   Where type in (0,1)
             *   Join object_id = object_id
             * Columns:  
             *   tables.*
             *   columns.identity_seed
             *   columns.identity_increment
             *   data_space_id
             *   indexes.data_space_id
             */
            WhereEvaluator indexTableFilter = new WhereEvaluator(SysIndexes, new LogicalBinaryOperator(
                LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, new ColumnExpression("type"), new ConstExpression(0)),
                new ComparisonPredicate(ComparisonOperator.LessOrEquals, new ColumnExpression("type"), new ConstExpression(1))));
            // Keeps only identity columns, so the left join below fills identity_seed and
            // identity_increment for tables that have one and leaves them null for the rest; the
            // filter above passes index rows whose type is between 0 and 1 inclusive.
            Evaluator identityQuery = new WhereEvaluator(SysColumns, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_identity"), new ConstExpression(true)));

            // The left join keeps every row of SysTables2005 even without an identity column;
            // tables.* carries all table columns forward under their own names, which later
            // selectors such as lob_data_space_id rely on.
            JoinEvaluator joinEvaluator = new JoinEvaluator(
                SysTables2005, identityQuery,
                new JoinConfigurator(JoinType.Left, "object_id", "object_id", "tables", "columns",
                    new ColumnSelector("tables.*"),
                    new ColumnSelector("columns.identity_seed", "identity_seed"),
                    new ColumnSelector("columns.identity_increment", "identity_increment")));
            // This inner join against the filtered indexes supplies data_space_id; a table with no
            // index row of type 0 or 1 drops out of the result entirely here.
            joinEvaluator = new JoinEvaluator(joinEvaluator, indexTableFilter,
                new JoinConfigurator(JoinType.Inner, "object_id", "object_id", "tables", "indexes",
                    new ColumnSelector("tables.*"),
                    new ColumnSelector("indexes.data_space_id", "data_space_id")));

            // Only partitions with index_id 0 or 1 pass, so partitions with any other index_id are
            // left out of the row count.
            WhereEvaluator indexFilter = new WhereEvaluator(SysPartitions, new LogicalBinaryOperator(LogicalOperation.Or,
                                                                                                     new ComparisonPredicate(
                                                                                                         ComparisonOperator.Equals, new ColumnExpression("index_id"),
                                                                                                         new ConstExpression(0)), new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("index_id"),
                                                                                                                                                          new ConstExpression(1))));
            // The sum keeps the output name rows, which the join below reads as partitions.rows.
            AggregateExpression aggregateExpression = new AggregateExpression(AggregateExpression.AggregateType.Sum, "rows", "rows");
            // Sums rows per object_id: a table with two passing partitions of 100 and 250 rows
            // yields one row with rows = 350, which the next join exposes as table_rows.
            GroupByEvaluator groupByEvaluator = new GroupByEvaluator(indexFilter, "object_id", aggregateExpression);
            // Inner join again: a table with no grouped partition row is dropped from the result.
            joinEvaluator = new JoinEvaluator(joinEvaluator, groupByEvaluator,
                new JoinConfigurator(JoinType.Inner, "object_id", "object_id", "tables", "partitions",
                    new ColumnSelector("tables.*"),
                    new ColumnSelector("partitions.rows", "table_rows")));

            // Change-tracking columns exist only from Sql2008; the result selectors under the
            // matching version test below read object_id_c and is_track_columns_updated_on, so
            // both blocks must change together.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                // The three arguments are passed through as given; the rows are then joined on
                // indepid to SysObjects to reach the referenced object's status.
                var extitionsIndexes = ReadSysSingleObjRefsTable(40, -1, 209);

                Evaluator depQuery = new JoinEvaluator(extitionsIndexes, SysObjects, new JoinConfigurator(JoinType.Inner, "indepid", "object_id", "t1", "t2",
                                                                                                           new ColumnSelector("t2.object_id", "object_id"),
                                                                                                           new ColumnSelector("t2.status", "status")));

                // Reduces each row to object_id plus a bool is_track_columns_updated_on, derived
                // by testing the status column against the fixed mask.
                depQuery = new SelectEvaluator(depQuery, new ColumnSelector("object_id"),
                                               BitwiseBinaryExpression.CreateSimpleBitwiseExpression("status", 134217728, "is_track_columns_updated_on", ColumnType.BoolColumn));

                // Left join, so tables without a dependency row keep all their columns; the right
                // object_id is renamed object_id_c because the left side already has object_id,
                // and whether it is null later decides change_tracking_enabled.
                joinEvaluator = new JoinEvaluator(joinEvaluator, depQuery,
                    new JoinConfigurator(JoinType.Left, "object_id", "object_id", "t1", "t2",
                        new ColumnSelector("t1.*"),
                        new ColumnSelector("t2.object_id", "object_id_c"),
                        new ColumnSelector("t2.is_track_columns_updated_on", "is_track_columns_updated_on")));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                // FileTable columns get the filetable_ prefix so they do not clash with the
                // table's own columns; tables with no match in SysFileTables get null in all four
                // through the left join.
                joinEvaluator = new JoinEvaluator(joinEvaluator, this.SysFileTables,
                    new JoinConfigurator(JoinType.Left, "object_id", "object_id", "t1", "t2",
                        new ColumnSelector("t1.*"),
                        new ColumnSelector("t2.object_id", "filetable_object_id"),
                        new ColumnSelector("t2.is_enabled", "filetable_is_enabled"),
                        new ColumnSelector("t2.directory_name", "filetable_directory"),
                        new ColumnSelector("t2.filename_collation_name", "filetable_collation")));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2016)
            {
                // External-table columns arrive by left join, null for tables without a match, and
                // are selected under the same names in the Sql2016 result block.
                joinEvaluator = new JoinEvaluator(joinEvaluator, this.SysExternalTables,
                                                  new JoinConfigurator(JoinType.Left, "object_id", "object_id", "t1", "t2",
                                                                       new ColumnSelector("t1.*"),
                                                                       new ColumnSelector("t2.data_source_id", "data_source_id"),
                                                                       new ColumnSelector("t2.file_format_id", "file_format_id"),
                                                                       new ColumnSelector("t2.location", "location"),
                                                                       new ColumnSelector("t2.reject_type", "reject_type"),
                                                                       new ColumnSelector("t2.reject_value", "reject_value"),
                                                                       new ColumnSelector("t2.reject_sample_value", "reject_sample_value"),
                                                                       new ColumnSelector("t2.distribution_desc", "distribution_desc"),
                                                                       new ColumnSelector("t2.sharding_col_id", "sharding_col_id"),
                                                                       new ColumnSelector("t2.remote_schema_name", "remote_schema_name"),
                    new ColumnSelector("t2.remote_object_name", "remote_object_name")));
            }

            // Output columns are added in a fixed order and looked up by name, so every name must
            // exist in the joined rows for this version; object_id is published as table_id.
            List<ColumnSelector> resultSet = new List<ColumnSelector>();
            resultSet.Add(new ColumnSelector("object_id", "table_id"));
            resultSet.Add(new ColumnSelector("data_space_id"));
            resultSet.Add(new ColumnSelector("lob_data_space_id"));
            // Null identity values from the first left join become 0.0 decimal, so a table without
            // an identity column reports seed 0 and increment 0.
            resultSet.Add(IsNullExpression.CreateColumnSelector("identity_seed", 0.0M, ColumnType.DecimalColumn));
            resultSet.Add(IsNullExpression.CreateColumnSelector("identity_increment", 0.0M, ColumnType.DecimalColumn));
            // filestream_data_space_id falls back to 0 when null.
            resultSet.Add(IsNullExpression.CreateColumnSelector("filestream_data_space_id", 0, ColumnType.IntColumn));
            resultSet.Add(new ColumnSelector("lock_on_bulk_load"));
            resultSet.Add(new ColumnSelector("is_replicated"));
            resultSet.Add(new ColumnSelector("has_replication_filter"));
            resultSet.Add(new ColumnSelector("is_merge_published"));
            resultSet.Add(new ColumnSelector("is_sync_tran_subscribed"));
            resultSet.Add(new ColumnSelector("text_in_row_limit"));
            // is_ansi_padding_on is the constant 0 for every table; it is not read from any source
            // column.
            resultSet.Add(new ColumnSelector(new ConstExpression(0), "is_ansi_padding_on", ColumnType.IntColumn));
            resultSet.Add(new ColumnSelector("large_value_types_out_of_row"));
            // table_rows is the summed partition row count from the grouping step.
            resultSet.Add(new ColumnSelector("table_rows"));

            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                resultSet.Add(new ColumnSelector("lock_escalation_desc", "lock_escalation"));
                // Evaluates to false when object_id_c is DBNull, that is when the left join found
                // no dependency row, and true otherwise; a table with a matching row gets true
                // whatever its status bits are.
                resultSet.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals,
                                                                                                       new ColumnExpression("object_id_c"), new ConstExpression(DBNull.Value)), new ConstExpression(false),
                                                                               new ConstExpression(true)), "change_tracking_enabled", ColumnType.BoolColumn));
                // Falls back to false when no dependency row supplied the flag.
                resultSet.Add(new ColumnSelector(
                                  new IsNullExpression(new ColumnExpression("is_track_columns_updated_on"), false), "track_columns_updated_enabled", ColumnType.BoolColumn));
                resultSet.Add(new ColumnSelector("is_tracked_by_cdc"));
            }

            // data_space_name is always an empty string here; the joins supply only the data space
            // id.
            resultSet.Add(new ColumnSelector(new ConstExpression(string.Empty), "data_space_name", ColumnType.StringColumn));

            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                // data_space_is_default is the constant false for every row and is added only at
                // Sql2008 and later.
                resultSet.Add(new ColumnSelector(new ConstExpression(false), "data_space_is_default", ColumnType.BoolColumn));
            }

            // has_partition_scheme and the two name columns below hold fixed values, false and
            // empty strings, for every table.
            resultSet.Add(new ColumnSelector(new ConstExpression(false), "has_partition_scheme", ColumnType.BoolColumn));
            resultSet.Add(new ColumnSelector(new ConstExpression(string.Empty), "file_group_image_name", ColumnType.StringColumn));
            resultSet.Add(new ColumnSelector(new ConstExpression(string.Empty), "filesteam_data_space_name", ColumnType.StringColumn));

            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                // is_filetable is true exactly when the left join to SysFileTables matched, judged
                // by filetable_object_id not being DBNull.
                resultSet.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals,
                                                                                                       new ColumnExpression("filetable_object_id"),
                                                                                                       new ConstExpression(DBNull.Value)), new ConstExpression(false), new ConstExpression(true)), "is_filetable", ColumnType.BoolColumn));
                resultSet.Add(new ColumnSelector("filetable_directory"));
                resultSet.Add(new ColumnSelector("filetable_collation"));
                resultSet.Add(new ColumnSelector("filetable_is_enabled"));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                // is_memory_optimized and durability are read from the table columns carried
                // through tables.*.
                resultSet.Add(new ColumnSelector("is_memory_optimized"));
                resultSet.Add(new ColumnSelector("durability"));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2016)
            {
                // These table columns also come through tables.*; the group starting at
                // data_source_id comes from the Sql2016 external-table join above.
                resultSet.Add(new ColumnSelector("temporal_type"));
                resultSet.Add(new ColumnSelector("temporal_type_desc"));
                resultSet.Add(new ColumnSelector("history_table_id"));
                resultSet.Add(new ColumnSelector("is_remote_data_archive_enabled"));
                resultSet.Add(new ColumnSelector("migration_direction"));
                resultSet.Add(new ColumnSelector("filter_predicate"));
                resultSet.Add(new ColumnSelector("is_external"));

                resultSet.Add(new ColumnSelector("data_source_id"));
                resultSet.Add(new ColumnSelector("file_format_id"));
                resultSet.Add(new ColumnSelector("location"));
                resultSet.Add(new ColumnSelector("reject_type"));
                resultSet.Add(new ColumnSelector("reject_value"));
                resultSet.Add(new ColumnSelector("reject_sample_value"));
                resultSet.Add(new ColumnSelector("distribution_desc"));
                resultSet.Add(new ColumnSelector("sharding_col_id"));
                resultSet.Add(new ColumnSelector("remote_schema_name"));
                resultSet.Add(new ColumnSelector("remote_object_name"));

                resultSet.Add(new ColumnSelector("is_migration_paused"));
            }

            // is_node and is_edge are added for Sql2017 and later and read from the table columns;
            // no join in this method depends on this test.
            if (this.m_dataSource.Version >= SqlServerVersion.Sql2017)
            {
                resultSet.Add(new ColumnSelector("is_node"));
                resultSet.Add(new ColumnSelector("is_edge"));
            }

            // Wraps the joined chain in a select of exactly the collected columns and runs it with
            // GetResult.
            return new SelectEvaluator(joinEvaluator, resultSet.ToArray()).GetResult();
        }

        /// <summary>
        /// Returns one row per column of each index found in Indexes, carrying key ordinal,
        /// direction, partition ordinal and included-column flags.
        /// </summary>
        private OfflineDataTable LoadIndexKeys2005()
        {

            //Index key info
            /*
             * Evaluators: 
             *   JoinCondition Inner: indexes.parent_table_id = icolumns.object_id and indexes.index_id = icolumns.index_id
             *   OrderBy: parent_table_id, index_id, column_id
             * Columns:  
             *   icolumns.object_id -> parent_table_id
             *   icolumns.index_id -> index_id
             *   icolumns.column_id -> column_id
             *   icolumns.key_ordinal -> key_ordinal
             *   icolumns.is_descending_key -> is_descending_key
             *   icolumns.partition_ordinal -> partition_ordinal
             *   icolumns.is_included_column -> is_included_column
             *   icolumns.index_column_id -> index_column_id
             */
            JoinEvaluator joinEvaluator = new JoinEvaluator(Indexes, SysIndexColumns,
                new JoinConfigurator(JoinType.Inner, new[] { "parent_table_id", "index_id" }, new[] { "object_id", "index_id" }, "indexes", "icolumns",
                    new ColumnSelector("icolumns.object_id", "parent_table_id"),
                    new ColumnSelector("icolumns.index_id", "index_id"),
                    new ColumnSelector("icolumns.column_id", "column_id"),
                    new ColumnSelector("icolumns.key_ordinal", "key_ordinal"),
                    new ColumnSelector("icolumns.is_descending_key", "is_descending_key"),
                    new ColumnSelector("icolumns.partition_ordinal", "partition_ordinal"),
                    new ColumnSelector("icolumns.is_included_column", "is_included_column"),
                    new ColumnSelector("icolumns.index_column_id", "index_column_id")
                ));

            // Rows are sorted by table, then index, then column; list order sets the sort
            // priority, and each key passes true.
            List<OrderByExpression> orderByList = new List<OrderByExpression>();
            orderByList.Add(new OrderByExpression(true, "parent_table_id"));
            orderByList.Add(new OrderByExpression(true, "index_id"));
            orderByList.Add(new OrderByExpression(true, "column_id"));

            // The sort runs over the join's output, so the order keys must be among the names the
            // join selectors produced.
            OrderByEvaluator orderByEvaluator = new OrderByEvaluator(joinEvaluator, new OrderByConfigurator(orderByList));
            // Index-column rows without a matching row in Indexes on both parent_table_id and
            // index_id are dropped by the inner join before sorting.
            return orderByEvaluator.GetResult();
        }
    }
}
