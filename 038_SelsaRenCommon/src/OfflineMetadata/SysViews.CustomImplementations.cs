/*
 * Builds offline copies of catalog views for statistics, partitions, partition function
 * boundaries, role members, full-text stop lists and function order columns, using tables read
 * from the offline data source. Each method chains Where, Join, OrderBy and Select evaluators,
 * each wrapping the one before, and calls GetResult once at the end to produce an
 * OfflineDataTable. The output columns depend on the source's SqlServerVersion, so one method can
 * return different shapes for different versions. Some methods build on others:
 * LoadSysStatistics2008_2014 starts from LoadSysStatistics2005, and the Load* methods read shared
 * tables such as SysStatistics, SysColumns or SysPartitions.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Returns one row per column of each statistic that is user-created and not auto-created,
        /// with its object name and column name, sorted by object, statistic and column ordinal.
        /// </summary>
        private OfflineDataTable LoadStatistics2005_2014()
        {
            // SQL2005 is true only for exactly Sql2005, while SQL2014 is true for Sql2014 and
            // every later version. A later source therefore gets both filter_definition and
            // is_incremental.
            bool SQL2005 = this.m_dataSource.Version == SqlServerVersion.Sql2005;
            bool SQL2014 = this.m_dataSource.Version >= SqlServerVersion.Sql2014;

            // Both conditions must hold: auto_created false and user_created true.
            Evaluator evaluator = new WhereEvaluator(SysStatistics, new LogicalBinaryOperator(LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("auto_created"), new ConstExpression(false)), new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("user_created"), new ConstExpression(true))));

            List<ColumnSelector> columnSelectors = new List<ColumnSelector>();
            // The first join renames object_id and stats_id to id_of_object and statistics_id, so
            // the next join can expose sysiscols.idmajor as object_id without a name clash.
            columnSelectors.AddRange(new ColumnSelector[]{
                new ColumnSelector("t1.object_id", "id_of_object"),
                new ColumnSelector("t2.name", "name_of_object"),
                new ColumnSelector("t1.name", "statistics_name"),
                new ColumnSelector("t1.stats_id", "statistics_id"),
                new ColumnSelector("t1.no_recompute", "no_recompute")
            });

            // The second join repeats this version check on filter_definition. The two checks must
            // stay in step, or the second join would select a column the first one never produced.
            if (SQL2005 == false)
            {
                columnSelectors.Add(new ColumnSelector("t1.filter_definition", "filter_definition"));
            }

            if (SQL2014 == true)
            {
                columnSelectors.Add(new ColumnSelector("t1.is_incremental", "is_incremental"));
            }

            // This is a left join, so a statistic whose object_id has no match in SysSchOjs2005 is
            // kept without a name_of_object value.
            evaluator = new JoinEvaluator(evaluator, SysSchOjs2005, new JoinConfigurator(JoinType.Left, "object_id", "id", "t1", "t2", columnSelectors));

            // Only sysiscols rows with bit 1 set in status are loaded. For example, status 3
            // passes (3 & 1 = 1) and status 2 is dropped.
            OfflineDataTable sysiscolsTable = LoadTable(this.m_dataSource, "[sys].[sysiscols]", new ComparisonPredicate(ComparisonOperator.NotEquals, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.IntColumn), new ConstExpression(0)));
            // This inner join on (id_of_object, statistics_id) = (idmajor, idminor) gives one row
            // per member column of each statistic, and drops statistics that have no matching
            // sysiscols row. t1.* carries every earlier column forward, and intprop becomes
            // column_id, a key for the next join.
            evaluator = new JoinEvaluator(evaluator, sysiscolsTable, new JoinConfigurator(JoinType.Inner, new string[] { "id_of_object", "statistics_id" }, new string[] { "idmajor", "idminor" }, "t1", "t2",
                new ColumnSelector[] {
                    new ColumnSelector("t1.*"),
                    new ColumnSelector("t2.subid", "column_ordinal"),
                    new ColumnSelector("t2.idmajor", "object_id"),
                    new ColumnSelector("t2.intprop", "column_id")
                }
                ));

            // Only syscolpars rows whose number is 0 take part in the column-name lookup.
            OfflineDataTable syscolparsTable = LoadTable(this.m_dataSource, "[sys].[syscolpars]", new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("number"), new ConstExpression(0)));
            // This final projection leaves out object_id and column_id, which served only as join
            // keys.
            List<ColumnSelector> selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector("t1.id_of_object", "id_of_object"));
            selectors.Add(new ColumnSelector("t1.name_of_object", "name_of_object"));
            selectors.Add(new ColumnSelector("t1.statistics_name", "statistics_name"));
            selectors.Add(new ColumnSelector("t1.statistics_id", "statistics_id"));
            selectors.Add(new ColumnSelector("t2.name", "column_name"));
            selectors.Add(new ColumnSelector("t1.column_ordinal", "column_ordinal"));
            selectors.Add(new ColumnSelector("t1.no_recompute", "no_recompute"));

            if (SQL2005 == false)
            {
                // filter_definition is built from the left side through IsNullExpression with a
                // string column type, not copied directly like the other columns.
                selectors.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "filter_definition", "filter", string.Empty, ColumnType.StringColumn));
            }

            if (SQL2014 == true)
            {
                selectors.Add(new ColumnSelector("t1.is_incremental", "is_incremental"));
            }

            // This is a left join, so a column id with no syscolpars match still gives a row, with
            // no column_name value.
            evaluator = new JoinEvaluator(evaluator, syscolparsTable, new JoinConfigurator(JoinType.Left, new string[] { "object_id", "column_id" }, new string[] { "id", "colid" }, "t1", "t2", selectors));

            // Sorting comes last so it covers the fully joined rows. column_ordinal keeps each
            // statistic's columns in their subid order.
            var orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "id_of_object"));
            orderExpressions.Add(new OrderByExpression(true, "statistics_id"));
            orderExpressions.Add(new OrderByExpression(true, "column_ordinal"));

            evaluator = new OrderByEvaluator(evaluator, new OrderByConfigurator(orderExpressions));

            return evaluator.GetResult();
        }

        /// <summary>
        /// Reads sysidxstats field by field instead of through LoadTable, because four output
        /// columns and the row filter all come from bits of the single status field.
        /// </summary>
        private OfflineDataTable LoadSysStatistics2005(bool includeIsIncremental)
        {
            // The schema is fixed before any row is read. is_incremental is added only when
            // requested, and the status case writes it under the same condition, so a row never
            // refers to a column that is not there.
            OfflineDataTable rv = new OfflineDataTable();
            rv.Name = "sys.stats";
            rv.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            rv.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            rv.Columns.Add(new SimpleDataColumn("stats_id", ColumnType.IntColumn));
            rv.Columns.Add(new SimpleDataColumn("auto_created", ColumnType.BoolColumn));
            rv.Columns.Add(new SimpleDataColumn("user_created", ColumnType.BoolColumn));
            rv.Columns.Add(new SimpleDataColumn("no_recompute", ColumnType.BoolColumn));
            if (includeIsIncremental == true)
            {
                rv.Columns.Add(new SimpleDataColumn("is_incremental", ColumnType.BoolColumn));
            }

            ITable table = OfflineDataReaderHelper.GetTable(this.m_dataSource, "[sys].[sysidxstats]");
            // If sysidxstats is not found, the result is an empty table that still has the full
            // column layout and is still passed through the sort.
            if (table != null)
            {
                using (ITableDataReader dataReader = this.m_dataSource.GetTableReader(table))
                {
                    while (dataReader.Read())
                    {
                        SimpleDataRow row = rv.NewRow();
                        bool addRow = true;
                        // Fields are matched by ColumnId, and any id other than 1 to 4 is ignored.
                        // addRow starts as true, so a row with no status field is kept.
                        foreach (IField f in dataReader.CurrentRow)
                        {
                            switch (f.ColumnId)
                            {
                                case 1:
                                    // Reading SqlInt32.Value requires a non-null value; a SQL NULL
                                    // here throws.
                                    row["object_id"] = ((SqlInt32)f.GetValue()).Value;
                                    break;
                                case 2:
                                    row["stats_id"] = ((SqlInt32)f.GetValue()).Value;
                                    break;
                                case 3:
                                    row["name"] = OfflineDataReaderHelper.GetValue(f);
                                    break;
                                case 4:
                                    int status = ((SqlInt32)f.GetValue()).Value;
                                    // For example, status 2 gives addRow true, auto_created false,
                                    // user_created true (2 & 8193 = 0) and no_recompute false.
                                    // Status 8194 gives auto_created true and user_created false.
                                    // Status 0 drops the row, because bit 2 is clear.
                                    addRow = (status & 2) != 0;
                                    row["auto_created"] = (status & 8192) > 0;
                                    row["user_created"] = (status & 8193) == 0;
                                    row["no_recompute"] = (status & 16384) > 0;
                                    if (includeIsIncremental == true)
                                    {
                                        row["is_incremental"] = (status & 8388608) > 0;
                                    }
                                    break;
                            }
                        }

                        if (addRow == true)
                        {
                            rv.Rows.Add(row);
                        }
                    }
                }
            }

            // Rows are added in reader order, so this sort by object_id, then stats_id, sets the
            // final order.
            OrderByConfigurator configurator = new OrderByConfigurator(new OrderByExpression(true, "object_id"), new OrderByExpression(true, "stats_id"));
            return new OrderByEvaluator(rv, configurator).GetResult();
        }

        /// <summary>
        /// Adds filter_definition to the 2005 statistics table with a left join. Each (object_id,
        /// stats_id) pair is matched against (object_id, subobject_id) in the string definitions,
        /// and statistics without a match keep their row with no definition.
        /// </summary>
        private OfflineDataTable LoadSysStatistics2008_2014(bool includeIsIncremental)
        {
            string[] objectIDColumns = { "object_id", "stats_id" };
            string[] stringPropertyTable = { "object_id", "subobject_id" };

            List<ColumnSelector> selectors = new List<ColumnSelector>(new ColumnSelector[] {
                new ColumnSelector("s.object_id", "object_id"),
                new ColumnSelector("s.name", "name"),
                new ColumnSelector("s.stats_id", "stats_id"),
                new ColumnSelector("s.auto_created", "auto_created"),
                new ColumnSelector("s.user_created", "user_created"),
                new ColumnSelector("s.no_recompute", "no_recompute"),
                new ColumnSelector("d.definition", "filter_definition")});

            if (includeIsIncremental == true)
            {
                selectors.Add(new ColumnSelector("s.is_incremental", "is_incremental"));
            }

            JoinConfigurator configurator = new JoinConfigurator(JoinType.Left, objectIDColumns, stringPropertyTable, "s", "d", selectors);

            // includeIsIncremental is passed to LoadSysStatistics2005 so that s.is_incremental
            // exists whenever the selector above asks for it.
            return new JoinEvaluator(LoadSysStatistics2005(includeIsIncremental), ReadSysObjValuesStringDefinition2005(66), configurator).GetResult();
        }

        /// <summary>
        /// Keeps partitioning columns (partition_ordinal above 0) whose index_id is 0 or 1, sorts
        /// them, then projects four columns.
        /// </summary>
        private OfflineDataTable LoadPartitionColumns2005()
        {
            ComparisonPredicate predicate1 = new ComparisonPredicate(ComparisonOperator.Greater, new ColumnExpression("partition_ordinal"), new ConstExpression(0));
            ComparisonPredicate predicate2 = new ComparisonPredicate(ComparisonOperator.Less, new ColumnExpression("index_id"), new ConstExpression(2));

            Evaluator evaluator = new WhereEvaluator(SysPartitionColumns2005, new LogicalBinaryOperator(LogicalOperation.And, predicate1, predicate2));
            OrderByExpression[] expressions = { new OrderByExpression(true, "object_id"), new OrderByExpression(true, "index_id"), new OrderByExpression(true, "partition_ordinal") };
            evaluator = new OrderByEvaluator(evaluator, new OrderByConfigurator(expressions));

            // The projection runs after the sort, and every sort column is among the columns it
            // keeps.
            SelectEvaluator projectionEvaluator = new SelectEvaluator(evaluator, new ColumnSelector("object_id"), new ColumnSelector("index_id"), new ColumnSelector("column_id"), new ColumnSelector("partition_ordinal"));
            return projectionEvaluator.GetResult();
        }

        private OfflineDataTable LoadRoleMembers2005()
        {
            // Only the two principal ids are kept from SysRoleMembers.
            ColumnSelector[] columns = { new ColumnSelector("member_principal_id"), new ColumnSelector("role_principal_id") };
            return new SelectEvaluator(SysRoleMembers, columns).GetResult();
        }

        private OfflineDataTable LoadPartitionFunctionsValues2005()
        {
            // Sorts by function_id, then boundary_id, before the projection renames value to
            // boundary_value.
            OrderByConfigurator orderByConfigurator = new OrderByConfigurator(new OrderByExpression(true, "function_id"), new OrderByExpression(true, "boundary_id"));
            Evaluator orderByEvaluator = new OrderByEvaluator(SysPartitionFunctionsValues2005, orderByConfigurator);

            ColumnSelector[] columns = { new ColumnSelector("function_id"), new ColumnSelector("boundary_id"), new ColumnSelector("parameter_id"), new ColumnSelector("value", "boundary_value") };
            SelectEvaluator selectEvaluator = new SelectEvaluator(orderByEvaluator, columns);

            return selectEvaluator.GetResult();
        }

        private OfflineDataTable LoadSysPartitionFunctionsValues2005()
        {
            // Renames the generic object-value columns: object_id to function_id, subobject_id to
            // boundary_id and value_number to parameter_id. value is kept as it is.
            ColumnSelector[] columns = { new ColumnSelector("object_id", "function_id"), new ColumnSelector("subobject_id", "boundary_id"), new ColumnSelector("value_number", "parameter_id"), new ColumnSelector("value") };
            return new SelectEvaluator(ReadSysObjValuesStringDefinition2005(30), columns).GetResult();
        }

        private OfflineDataTable LoadFulltextStopList2008()
        {
            // modify_date from the underlying table is not selected here. stoplist_id is exposed
            // as id.
            ColumnSelector[] columns = { new ColumnSelector("stoplist_id", "id"), new ColumnSelector("name"), new ColumnSelector("create_date"), new ColumnSelector("principal_id") };

            Evaluator evaluator = new SelectEvaluator(SysFulltextStopList2008, columns);
            // AddPrincipalName2005 wraps the select and adds principal_name, looked up from
            // principal_id.
            return AddPrincipalName2005(evaluator, "principal_id", "principal_name").GetResult();
        }

        private OfflineDataTable LoadSysFulltextStopList2008()
        {
            ColumnSelector[] columns = {new ColumnSelector("t1.id", "stoplist_id"),
                    new ColumnSelector("t1.name", "name"),
                    new ColumnSelector("t1.created", "create_date"),
                    new ColumnSelector("t1.modified", "modify_date"),
                    new ColumnSelector("t2.indepid", "principal_id")};

            // This left join on id = depid keeps stop lists that have no matching reference row;
            // their principal_id has no value.
            return new JoinEvaluator(ReadSysClsObjsTable(33), ReadSysSingleObjRefsTable(101, -1, 0), new JoinConfigurator(JoinType.Left, "id", "depid", "t1", "t2", columns)).GetResult();
        }

        private OfflineDataTable LoadPartitions2008()
        {
            ColumnSelector[] columns = {
                new ColumnSelector("partition_id"),
                new ColumnSelector("object_id"),
                new ColumnSelector("index_id"),
                new ColumnSelector("partition_number"),
                new ColumnSelector("data_compression_desc")
            };

            return new SelectEvaluator(SysPartitions, columns).GetResult();
        }

        private OfflineDataTable LoadFunctionOrderColumns2008()
        {
            // This inner join on (object_id, column_id) adds the column name from SysColumns and
            // exposes object_id as parent_id. Order columns whose column is not found in
            // SysColumns are dropped.
            JoinConfigurator configurator = new JoinConfigurator(
                JoinType.Inner, new string[] { "object_id", "column_id" },
                new string[] { "object_id", "column_id" }, "t1", "t2", new ColumnSelector[]{
                    new ColumnSelector("t1.order_column_id", "order_column_id"),
                    new ColumnSelector("t2.name", "name"),
                    new ColumnSelector("t1.is_descending", "descending"),
                    new ColumnSelector("t1.object_id", "parent_id") });

            return new JoinEvaluator(SysFunctionOrderColumns2008, SysColumns, configurator).GetResult();
        }

        private OfflineDataTable LoadSysFunctionOrderColumns2008()
        {
            // Keeps sysiscols rows with bit 64 set in status. For example, status 68 passes (68 &
            // 64 = 64), while status 4 is filtered out.
            Evaluator evaluator = new WhereEvaluator(LoadTable(this.m_dataSource, "[sys].[sysiscols]"), new ComparisonPredicate(ComparisonOperator.NotEquals, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(64), ColumnType.IntColumn), new ConstExpression(0)));
            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("idmajor", "object_id"));
            columns.Add(new ColumnSelector("subid", "order_column_id"));
            columns.Add(new ColumnSelector("intprop", "column_id"));
            // is_descending comes from bit 4 of the same status. For status 68 the expression is
            // 68 & 4 = 4, typed as a bool column.
            columns.Add(new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(4), ColumnType.BoolColumn), "is_descending", ColumnType.BoolColumn));
            return new SelectEvaluator(evaluator, columns).GetResult();
        }

        private OfflineDataTable LoadSysPartitions2008()
        {
            List<ColumnSelector> columns = new List<ColumnSelector>();
            // rowsetid is used for both partition_id and hobt_id, so the two columns always hold
            // the same value in this table.
            columns.Add(new ColumnSelector("rowsetid", "partition_id"));
            columns.Add(new ColumnSelector("idmajor", "object_id"));
            columns.Add(new ColumnSelector("idminor", "index_id"));
            columns.Add(new ColumnSelector("numpart", "partition_number"));
            columns.Add(new ColumnSelector("rowsetid", "hobt_id"));
            columns.Add(new ColumnSelector("rcrows", "rows"));
            columns.Add(new ColumnSelector("fgidfs", "filestream_filegroup_id"));
            columns.Add(new ColumnSelector("cmprlevel", "data_compression"));

            // The array length follows the version: three WHEN pairs before Sql2012 and four from
            // Sql2012 on. The same comparison guards index 3, so every slot is filled.
            WhenThenPair[] caseExpressionPair = new WhenThenPair[this.m_dataSource.Version < SqlServerVersion.Sql2012 ? 3 : 4];
            caseExpressionPair[0] = new WhenThenPair(new ConstExpression(0), new ConstExpression("NONE"));
            caseExpressionPair[1] = new WhenThenPair(new ConstExpression(1), new ConstExpression("ROW"));
            caseExpressionPair[2] = new WhenThenPair(new ConstExpression(2), new ConstExpression("PAGE"));
            if (this.m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                caseExpressionPair[3] = new WhenThenPair(new ConstExpression(3), new ConstExpression("COLUMNSTORE"));
            }

            // The CASE maps cmprlevel to text. For example, 2 gives PAGE. 3 gives COLUMNSTORE on
            // Sql2012 and later, but falls to the ELSE value NONE on earlier versions, as any
            // unlisted level does.
            columns.Add(new ColumnSelector(new CaseExpression(new ColumnExpression("cmprlevel"), caseExpressionPair, new ConstExpression("NONE")), "data_compression_desc", ColumnType.StringColumn));

            return new SelectEvaluator(LoadTable(m_dataSource, "[sys].[sysrowsets]"), columns).GetResult();
        }
    }
}
