/*
 * Reproduces the rows of table and trigger-event catalog views from offline metadata by nesting
 * evaluators: filters, joins, a group-by and a final projection, each wrapping the one before,
 * with GetResult evaluating the whole tree. LoadTables2005_2008_2012_2014_2016 starts from the
 * tables source and attaches identity settings, the data space of the heap or clustered index, and
 * summed partition row counts. It then adds further left joins and output columns only when
 * m_dataSource.Version reaches the matching release. LoadTriggerEvents2005 is a single renaming
 * projection over the trigger-events source.
 */
using System;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using Enums = SelsaRen.Common.OfflineMetadata.Internal.Enums;
namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
        where TDataSource : Engine.IOfflineDataSource
    {
        /// <summary>
        /// Builds the evaluator tree lazily and evaluates it only once, in GetResult at the end.
        /// The inner joins drop any table lacking an index row of type 0 or 1 or a partition row
        /// for index 0 or 1. The left joins never drop rows; they only add columns that are null
        /// when nothing matched.
        /// </summary>
        private OfflineDataTable LoadTables2005_2008_2012_2014_2016()
        {
            // WHERE (type >= 0) AND (type <= 1)
            Evaluator indexes = new WhereEvaluator(
                SysIndexes,
                new LogicalBinaryOperator(
                    Enums.LogicalOperation.And,
                    new ComparisonPredicate(
                        Enums.ComparisonOperator.GreaterOrEquals,
                        new ColumnExpression("type"),
                        new ConstExpression(0)),
                    new ComparisonPredicate(
                        Enums.ComparisonOperator.LessOrEquals,
                        new ColumnExpression("type"),
                        new ConstExpression(1))));

            // WHERE columns.is_identity = 1
            Evaluator columns = new WhereEvaluator(
                SysColumns,
                new ComparisonPredicate(
                    Enums.ComparisonOperator.Equals,
                    new ColumnExpression("is_identity"),
                    new ConstExpression(true)));

            // FROM sys.tables t1 LEFT OUTER JOIN sys.columns t2 ON t2.object_id = t1.object_id
            // INNER JOIN (SELECT i.data_space_id AS data_space_id,i.object_id AS object_id FROM sys.indexes i WHERE (i.type = 0) OR (i.type = 1)) t3 ON t3.object_id = t1.object_id
            Evaluator root_left = new JoinEvaluator(
                SysTables2005,
                columns,
                new JoinConfigurator(
                    Enums.JoinType.Left,
                    "object_id",
                    "object_id",
                    "tables",
                    "columns",
                    new ColumnSelector[]
                    {
                        new ColumnSelector("tables.*"),
                        new ColumnSelector("columns.identity_seed", "identity_seed"),
                        new ColumnSelector("columns.identity_increment", "identity_increment")
                    }));

            // Reusing the 'tables' prefix lets 'tables.*' carry forward every column gathered so
            // far, including identity_seed and identity_increment. Because this join is inner, a
            // table with no index row of type 0 or 1 disappears from the result here.
            root_left = new JoinEvaluator(
                root_left,
                indexes,
                new JoinConfigurator(
                    Enums.JoinType.Inner,
                    "object_id",
                    "object_id",
                    "tables",
                    "indexes",
                    new ColumnSelector[]
                    {
                        new ColumnSelector("tables.*"),
                        new ColumnSelector("indexes.data_space_id", "data_space_id")
                    }));

            // WHERE part.index_id = 0 OR part.index_id = 1
            Evaluator partitions = new WhereEvaluator(
                SysPartitions,
                new LogicalBinaryOperator(
                    Enums.LogicalOperation.Or,
                    new ComparisonPredicate(
                        Enums.ComparisonOperator.Equals,
                        new ColumnExpression("index_id"),
                        new ConstExpression(0)),
                    new ComparisonPredicate(
                        Enums.ComparisonOperator.Equals,
                        new ColumnExpression("index_id"),
                        new ConstExpression(1))));

            // Sums the rows column per group and keeps the name 'rows' for the output. For
            // example, a table whose index 0 or 1 has partitions holding 10, 20 and 5 rows yields
            // rows = 35, which the next join renames table_rows.
            AggregateExpression sum = new AggregateExpression(
                 AggregateExpression.AggregateType.Sum,
                 "rows",
                 "rows");

            // SELECT part.object_id AS object_id,SUM(part.rows) AS rows FROM part WHERE part.index_id = 0 OR part.index_id = 1 GROUP BY part.object_id
            Evaluator par_gb = new GroupByEvaluator(
                partitions,
                "object_id",
                new AggregateExpression[] { sum });

            // ... INNER JOIN (SELECT part.object_id AS object_id,SUM(part.rows) AS rows FROM part WHERE part.index_id = 0 OR part.index_id = 1 GROUP BY part.object_id) t4 ON t4.object_id = t1.object_id
            root_left = new JoinEvaluator(
                root_left,
                par_gb,
                new JoinConfigurator(
                    Enums.JoinType.Inner,
                    "object_id",
                    "object_id",
                    "tables",
                    "partitions",
                    new ColumnSelector[]
                    {
                        new ColumnSelector("tables.*"),
                        new ColumnSelector("partitions.rows", "table_rows")
                    }));

            // For 2008 and later, builds per-object change-tracking data. It inner-joins the
            // single-object reference rows read with these arguments to the objects source on
            // indepid = object_id. It then projects object_id and a boolean from testing bit
            // 134217728 of status. The 2008 projection block below reads the two columns this join
            // adds, so both version checks must stay in step.
            if(m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2008)
            {
                // sys.change_tracking_tables and sys.tables 2008
                Evaluator sct = new SelectEvaluator(
                    new JoinEvaluator(
                        ReadSysSingleObjRefsTable(
                            40,
                            -1,
                            209),
                        SysObjects,
                        new JoinConfigurator(
                            Enums.JoinType.Inner,
                            "indepid",
                            "object_id",
                            "t1",
                            "t2",
                            new ColumnSelector[]
                            {
                                new ColumnSelector("t2.object_id", "object_id"),
                                new ColumnSelector("t2.status", "status")
                            })),
                    new ColumnSelector("object_id"),
                    BitwiseBinaryExpression.CreateSimpleBitwiseExpression(
                        "status",
                        134217728,
                        "is_track_columns_updated_on",
                        ColumnType.BoolColumn));

                // A left join, so tables without a match keep their row with null object_id_c and
                // is_track_columns_updated_on. Renaming the matched id to object_id_c avoids a
                // clash with object_id from t1.*, and its nullness later decides
                // change_tracking_enabled.
                root_left = new JoinEvaluator(
                    root_left,
                    sct,
                    new JoinConfigurator(
                        Enums.JoinType.Left,
                        "object_id",
                        "object_id",
                        "t1",
                        "t2",
                        new ColumnSelector[]
                        {
                            new ColumnSelector("t1.*"),
                            new ColumnSelector("t2.object_id", "object_id_c"),
                            new ColumnSelector("t2.is_track_columns_updated_on", "is_track_columns_updated_on")
                        }));
            }

            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2012)
            {
                // From 2012, attaches FileTable details with a left join. Tables that are not
                // FileTables get null in every filetable_* column, and a null filetable_object_id
                // later makes is_filetable false.
                root_left = new JoinEvaluator(
                    root_left,
                    SysFileTables,
                    new JoinConfigurator(
                        Enums.JoinType.Left,
                        "object_id",
                        "object_id",
                        "t1",
                        "t2",
                        new ColumnSelector[]
                        {
                            new ColumnSelector("t1.*"),
                            new ColumnSelector("t2.object_id", "filetable_object_id"),
                            new ColumnSelector("t2.is_enabled", "filetable_is_enabled"),
                            new ColumnSelector("t2.directory_name", "filetable_directory"),
                            new ColumnSelector("t2.filename_collation_name", "filetable_collation")
                        }));
            }

            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2016)
            {
                // From 2016, attaches external-table details with a left join. Tables without a
                // matching row get null in these ten columns, which the projection passes through
                // unchanged.
                root_left = new JoinEvaluator(
                    root_left,
                    SysExternalTables,
                    new JoinConfigurator(
                        Enums.JoinType.Left,
                        "object_id",
                        "object_id",
                        "t1",
                        "t2",
                        new ColumnSelector[]
                        {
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
                            new ColumnSelector("t2.remote_object_name", "remote_object_name")
                        }));
            }

            // Collects the final output columns in the order they are passed to the
            // SelectEvaluator. The version blocks insert their columns between the unconditional
            // ones, so moving a block or a selector changes the column layout of the result.
            System.Collections.Generic.List<ColumnSelector> columnSelectors = new System.Collections.Generic.List<ColumnSelector>();

            // Exposes object_id as table_id; data_space_id is the value the index join added from
            // the filtered index row.
            columnSelectors.Add(new ColumnSelector("object_id", "table_id"));
            columnSelectors.Add(new ColumnSelector("data_space_id"));
            columnSelectors.Add(new ColumnSelector("lob_data_space_id"));
            // identity_seed is null when the left join found no identity column for a table;
            // IsNull turns it into decimal zero. A table without an identity column therefore
            // reports seed 0 and, by the next selector, increment 0.
            columnSelectors.Add(
                IsNullExpression.CreateColumnSelector(
                    "identity_seed",
                    decimal.Zero,
                    ColumnType.DecimalColumn));
            columnSelectors.Add(
                IsNullExpression.CreateColumnSelector(
                    "identity_increment",
                    decimal.Zero,
                    ColumnType.DecimalColumn));
            // filestream_data_space_id arrives through the tables.* and t1.* selectors; a null
            // becomes integer 0.
            columnSelectors.Add(
                IsNullExpression.CreateColumnSelector(
                    "filestream_data_space_id",
                    0,
                    ColumnType.IntColumn));
            columnSelectors.Add(new ColumnSelector("lock_on_bulk_load"));
            columnSelectors.Add(new ColumnSelector("is_replicated"));
            columnSelectors.Add(new ColumnSelector("has_replication_filter"));
            columnSelectors.Add(new ColumnSelector("is_merge_published"));
            columnSelectors.Add(new ColumnSelector("is_sync_tran_subscribed"));
            columnSelectors.Add(new ColumnSelector("text_in_row_limit"));
            // is_ansi_padding_on is not read from any source: every row gets the constant integer
            // 0.
            columnSelectors.Add(
                new ColumnSelector(
                    new ConstExpression(0),
                    "is_ansi_padding_on",
                    ColumnType.IntColumn));
            columnSelectors.Add(new ColumnSelector("large_value_types_out_of_row"));
            // table_rows is the per-table sum produced by the partition group-by and renamed in
            // the third join.
            columnSelectors.Add(new ColumnSelector("table_rows"));

            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2008)
            {
                // Adds the 2008-only columns in a fixed order; the source column
                // lock_escalation_desc is published under the name lock_escalation.
                columnSelectors.Add(
                    new ColumnSelector(
                        "lock_escalation_desc",
                        "lock_escalation"));
                // When object_id_c equals DBNull, meaning the change-tracking left join found no
                // match, the value is false; otherwise it is true.
                columnSelectors.Add(
                    new ColumnSelector(
                        new SimpleCaseUnaryExpression(
                            new ComparisonPredicate(
                                Enums.ComparisonOperator.Equals,
                                new ColumnExpression("object_id_c"),
                                new ConstExpression(DBNull.Value)),
                            new ConstExpression(false),
                            new ConstExpression(true)),
                        "change_tracking_enabled",
                        ColumnType.BoolColumn));
                // Rows with no change-tracking match carry null here, and IsNull maps them to
                // false.
                columnSelectors.Add(
                    new ColumnSelector(
                        new IsNullExpression(
                            new ColumnExpression("is_track_columns_updated_on"),
                            false),
                        "track_columns_updated_enabled",
                        ColumnType.BoolColumn));
                columnSelectors.Add(
                    new ColumnSelector(
                        "is_tracked_by_cdc"));
            }

            // data_space_name, file_group_image_name and filesteam_data_space_name are fixed empty
            // strings, and has_partition_scheme is a fixed false. data_space_is_default, also a
            // fixed false, exists only from 2008. None of these is looked up per table.
            columnSelectors.Add(new ColumnSelector(new ConstExpression(string.Empty), "data_space_name", ColumnType.StringColumn));

            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2008)
            {
                columnSelectors.Add(
                    new ColumnSelector(
                        new ConstExpression(false),
                        "data_space_is_default",
                        ColumnType.BoolColumn));
            }

            columnSelectors.Add(
                new ColumnSelector(
                    new ConstExpression(false),
                    "has_partition_scheme",
                    ColumnType.BoolColumn));
            columnSelectors.Add(new ColumnSelector(new ConstExpression(string.Empty), "file_group_image_name", ColumnType.StringColumn));
            columnSelectors.Add(new ColumnSelector(new ConstExpression(string.Empty), "filesteam_data_space_name", ColumnType.StringColumn));

            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2012)
            {
                // Mirrors the change-tracking flag: a null filetable_object_id from the FileTable
                // left join gives false, and any matched id gives true.
                columnSelectors.Add(
                    new ColumnSelector(
                        new SimpleCaseUnaryExpression(
                            new ComparisonPredicate(
                                Enums.ComparisonOperator.Equals,
                                new ColumnExpression("filetable_object_id"),
                                new ConstExpression(DBNull.Value)),
                            new ConstExpression(false),
                            new ConstExpression(true)),
                        "is_filetable",
                        ColumnType.BoolColumn));
                columnSelectors.Add(new ColumnSelector("filetable_directory"));
                columnSelectors.Add(new ColumnSelector("filetable_collation"));
                columnSelectors.Add(new ColumnSelector("filetable_is_enabled"));
            }

            // No join in this method adds these columns, so they must already be present in the
            // tables source and carried through the tables.* and t1.* selectors.
            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2014)
            {
                columnSelectors.Add(new ColumnSelector("is_memory_optimized"));
                columnSelectors.Add(new ColumnSelector("durability"));
            }

            // Apart from the external-table columns added by the 2016 join, these 2016 columns
            // also depend on the tables source carrying them through the wildcard selectors.
            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2016)
            {
                columnSelectors.Add(new ColumnSelector("temporal_type"));
                columnSelectors.Add(new ColumnSelector("temporal_type_desc"));
                columnSelectors.Add(new ColumnSelector("history_table_id"));
                columnSelectors.Add(new ColumnSelector("is_remote_data_archive_enabled"));
                columnSelectors.Add(new ColumnSelector("migration_direction"));
                columnSelectors.Add(new ColumnSelector("filter_predicate"));

                columnSelectors.Add(new ColumnSelector("is_external"));
                columnSelectors.Add(new ColumnSelector("data_source_id"));
                columnSelectors.Add(new ColumnSelector("file_format_id"));
                columnSelectors.Add(new ColumnSelector("location"));
                columnSelectors.Add(new ColumnSelector("reject_type"));
                columnSelectors.Add(new ColumnSelector("reject_value"));
                columnSelectors.Add(new ColumnSelector("reject_sample_value"));
                columnSelectors.Add(new ColumnSelector("distribution_desc"));
                columnSelectors.Add(new ColumnSelector("sharding_col_id"));
                columnSelectors.Add(new ColumnSelector("remote_schema_name"));
                columnSelectors.Add(new ColumnSelector("remote_object_name"));
                columnSelectors.Add(new ColumnSelector("is_migration_paused"));
            }

            // The 2017 columns come only from the tables source through the wildcard selectors; no
            // join in this method adds them.
            if (m_dataSource.Version >= Engine.OfflineDataSourceVersion.SQLServer2017)
            {
                columnSelectors.Add(new ColumnSelector("is_node"));
                columnSelectors.Add(new ColumnSelector("is_edge"));
                columnSelectors.Add(new ColumnSelector("history_retention_period"));
                columnSelectors.Add(new ColumnSelector("history_retention_period_unit"));
                columnSelectors.Add(new ColumnSelector("history_retention_period_unit_desc"));
            }

            // Evaluates the whole evaluator tree built above and returns the projected table.
            return new SelectEvaluator(root_left, columnSelectors).GetResult();
        }

        /// <summary>
        /// Republishes trigger events under trigger-specific column names: object_id becomes
        /// trigger_id, type becomes event_type and type_desc becomes event_description, while
        /// is_first and is_last keep their names.
        /// </summary>
        private OfflineDataTable LoadTriggerEvents2005()
        {
            return
                new SelectEvaluator(
                    SysTriggerEvents,
                    new ColumnSelector("object_id", "trigger_id"),
                    new ColumnSelector("type", "event_type"),
                    new ColumnSelector("type_desc", "event_description"),
                    new ColumnSelector("is_first"),
                    new ColumnSelector("is_last")).GetResult();
        }
    }
}
