/*
 * Builds in-memory OfflineDataTable copies of several system catalog views from the offline data
 * source held in m_dataSource, which is the only state these loaders share. The views are built in
 * two ways. One is to chain evaluators (where, select, order by, join) over a table returned by
 * LoadTable and call GetResult on the outermost evaluator. The other is to read raw rows through
 * an ITableDataReader and copy chosen fields into a table whose columns are declared by hand. Only
 * LoadCdcColumns2008 depends on other data, by joining its rows with CDCTables.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
        where TDataSource : IOfflineDataSource

    {
        /// <summary>
        /// Projects the rowset catalog into partition-style columns and keeps only the rows whose
        /// ownertype equals the ownerType argument. The select runs inside the where, so the filter
        /// tests the renamed output columns.
        /// </summary>
        private OfflineDataTable LoadSysPartitions2008(int ownerType)
        {
            List<ColumnSelector> list = new List<ColumnSelector>();
            // rowsetid is selected twice, so partition_id and hobt_id always carry the same value
            // in each row.
            list.Add(new ColumnSelector("rowsetid", "partition_id"));
            list.Add(new ColumnSelector("idmajor", "object_id"));
            list.Add(new ColumnSelector("idminor", "index_id"));
            list.Add(new ColumnSelector("numpart", "partition_number"));
            list.Add(new ColumnSelector("rowsetid", "hobt_id"));
            list.Add(new ColumnSelector("rcrows", "rows"));
            // The where predicate below names "ownertype" on the select's output, so this column
            // must stay in the list or the filter would have no column to test.
            list.Add(new ColumnSelector("ownertype", "ownertype"));
            list.Add(new ColumnSelector("fgidfs", "filestream_filegroup_id"));
            list.Add(new ColumnSelector("cmprlevel", "data_compression"));
            // Evaluation order from the inside out: LoadTable supplies the raw table,
            // SelectEvaluator renames and narrows it, WhereEvaluator filters it, and GetResult
            // produces the final table.
            return new WhereEvaluator(new SelectEvaluator(LoadTable(m_dataSource, "[sys].[sysrowsets]"), list), new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("ownertype"), new ConstExpression(ownerType))).GetResult();
        }

        /// <summary>
        /// Derives role membership pairs from the multi-object reference table and returns them
        /// sorted by role and then by member.
        /// </summary>
        private OfflineDataTable LoadSysRoleMembers2005()
        {
            // All three conditions are joined with And below, so a row must have class 25 and a
            // zero value in both sub-id columns to be kept.
            List<Predicate> predicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(25)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("depsubid"), new ConstExpression(0)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("indepsubid"), new ConstExpression(0))
            };
            Evaluator evaluator = new WhereEvaluator(LoadTable(m_dataSource, "[sys].[sysmultiobjrefs]"), new LogicalBinaryOperator(LogicalOperation.And, predicates));
            // The select is applied after the where, so the predicates above test the raw column
            // names class, depsubid and indepsubid, and those columns do not appear in the output.
            evaluator = new SelectEvaluator(evaluator, new ColumnSelector[] { new ColumnSelector("indepid", "role_principal_id"), new ColumnSelector("depid", "member_principal_id") });
            // Sorting uses the renamed columns, so rows (role 7, member 3), (role 5, member 9) and
            // (role 7, member 1) come out as (5,9), (7,1), (7,3).
            return new OrderByEvaluator(evaluator, new OrderByConfigurator(new OrderByExpression[] { new OrderByExpression(isAscending: true, "role_principal_id"), new OrderByExpression(isAscending: true, "member_principal_id") })).GetResult();
        }

        /// <summary>
        /// Reads the index column catalog row by row and maps fields by column position rather than
        /// by name. It decodes flag bits from field 4, drops rows that fail the bit test, and sorts
        /// the rest.
        /// </summary>
        private OfflineDataTable LoadSysIndexColumns2005()
        {
            OfflineDataTable source = new OfflineDataTable
            {
                Name = "sys.index_columns",
                Columns = 
                {
                    new SimpleDataColumn("object_id", ColumnType.IntColumn),
                    new SimpleDataColumn("index_id", ColumnType.IntColumn),
                    new SimpleDataColumn("index_column_id", ColumnType.IntColumn),
                    new SimpleDataColumn("column_id", ColumnType.IntColumn),
                    new SimpleDataColumn("key_ordinal", ColumnType.ShortColumn),
                    new SimpleDataColumn("partition_ordinal", ColumnType.ShortColumn),
                    new SimpleDataColumn("is_descending_key", ColumnType.BoolColumn),
                    new SimpleDataColumn("is_included_column", ColumnType.BoolColumn)
                }
            };
            // When the helper finds no such table, the reader block is skipped and the method
            // still returns the declared columns with zero rows, sorted.
            ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysiscols]");
            if (table != null)
            {
                using (ITableDataReader tableDataReader = m_dataSource.GetTableReader(table))
                {
                    while (tableDataReader.Read())
                    {
                        SimpleDataRow simpleDataRow = source.NewRow();
                        bool keepRow = true;
                        foreach (IField item in tableDataReader.CurrentRow)
                        {
                            // Fields are matched by ColumnId. Any id other than 1 to 7 is ignored,
                            // and because keepRow is only set in case 4, it does not matter where
                            // field 4 falls in the row.
                            switch (item.ColumnId)
                            {
                                case 1:
                                    // SqlInt32.Value throws SqlNullValueException when the value
                                    // is null, so a null in any of the SqlInt32 fields below would
                                    // stop the whole load.
                                    simpleDataRow["object_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case 2:
                                    simpleDataRow["index_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case 3:
                                    simpleDataRow["index_column_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case 5:
                                    simpleDataRow["column_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case 6:
                                    // The stored SqlByte is widened into a column declared as
                                    // ShortColumn. Partition_ordinal below is handled the same
                                    // way.
                                    simpleDataRow["key_ordinal"] = ((SqlByte)item.GetValue()).Value;
                                    break;
                                case 7:
                                    simpleDataRow["partition_ordinal"] = ((SqlByte)item.GetValue()).Value;
                                    break;
                                case 4:
                                    {
                                        int value = ((SqlInt32)item.GetValue()).Value;
                                        // Only rows whose status value at field 4 has bit 0x2 set
                                        // are kept. For example, 0x16 (22) is kept with
                                        // is_descending_key and is_included_column both true, and
                                        // 0x04 is dropped. keepRow starts true, so a row with no
                                        // field 4 is kept.
                                        keepRow = (value & 2) != 0;
                                        // Bit 0x4 gives is_descending_key and bit 0x10 gives
                                        // is_included_column. The test uses > 0 because the masked
                                        // int is never negative.
                                        simpleDataRow["is_descending_key"] = (value & 4) > 0;
                                        simpleDataRow["is_included_column"] = (value & 0x10) > 0;
                                        break;
                                    }
                            }
                        }
                        if (keepRow)
                        {
                            source.Rows.Add(simpleDataRow);
                        }
                    }
                }
            }
            // Rows are ordered by object, then index, then position within the index, so (5,1,2),
            // (5,1,1) and (3,2,1) become (3,2,1), (5,1,1), (5,1,2).
            return new OrderByEvaluator(source, new OrderByConfigurator(new OrderByExpression[] { new OrderByExpression(isAscending: true, "object_id"), new OrderByExpression(isAscending: true, "index_id"), new OrderByExpression(isAscending: true, "index_column_id") })).GetResult();
        }

        /// <summary>
        /// Copies the change-data-capture table list into a hand-built table. Fields are matched by
        /// name, and rows are returned unsorted and unfiltered.
        /// </summary>
        private OfflineDataTable LoadCdcTables2008()
        {
            OfflineDataTable offlineDataTable = new OfflineDataTable
            {
                Name = "cdc.change_tables"
            };
            offlineDataTable.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("source_object_id", ColumnType.IntColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("capture_instance", ColumnType.StringColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("supports_net_changes", ColumnType.BoolColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("role_name", ColumnType.StringColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("index_name", ColumnType.StringColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("filegroup_name", ColumnType.StringColumn));
            ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[cdc].[change_tables]");
            if (table != null)
            {
                using (ITableDataReader tableDataReader = m_dataSource.GetTableReader(table))
                {
                    while (tableDataReader.Read())
                    {
                        SimpleDataRow simpleDataRow = offlineDataTable.NewRow();
                        foreach (IField item in tableDataReader.CurrentRow)
                        {
                            // Matching is by field name, so the source's column order does not
                            // matter and any field without a case here is left out of the row.
                            switch (item.Name)
                            {
                                case "object_id":
                                    simpleDataRow["object_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case "source_object_id":
                                    simpleDataRow["source_object_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case "capture_instance":
                                    simpleDataRow["capture_instance"] = OfflineDataReaderHelper.GetValue(item, string.Empty);
                                    break;
                                case "supports_net_changes":
                                    // A null flag is stored as false. Otherwise the object from
                                    // GetValue is stored as it is, without being unwrapped the way
                                    // the int fields are.
                                    simpleDataRow["supports_net_changes"] = (item.IsNull ? false : item.GetValue());
                                    break;
                                case "role_name":
                                    simpleDataRow["role_name"] = OfflineDataReaderHelper.GetValue(item, string.Empty);
                                    break;
                                case "index_name":
                                    simpleDataRow["index_name"] = OfflineDataReaderHelper.GetValue(item, string.Empty);
                                    break;
                                case "filegroup_name":
                                    simpleDataRow["filegroup_name"] = OfflineDataReaderHelper.GetValue(item, string.Empty);
                                    break;
                            }
                        }
                        // Every row read is added. When the source table is absent, the result
                        // keeps its seven columns and has no rows.
                        offlineDataTable.Rows.Add(simpleDataRow);
                    }
                }
            }
            return offlineDataTable;
        }

        /// <summary>
        /// Reads captured CDC columns, then left-joins them with CDCTables on object_id to add
        /// source_object_id, and orders the result by object and by column ordinal.
        /// </summary>
        private OfflineDataTable LoadCdcColumns2008()
        {
            OfflineDataTable offlineDataTable = new OfflineDataTable
            {
                Name = "cdc.change_tables"
            };
            offlineDataTable.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("column_id", ColumnType.IntColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("column_name", ColumnType.StringColumn));
            offlineDataTable.Columns.Add(new SimpleDataColumn("column_ordinal", ColumnType.IntColumn));
            ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[cdc].[captured_columns]");
            if (table != null)
            {
                using (ITableDataReader tableDataReader = m_dataSource.GetTableReader(table))
                {
                    while (tableDataReader.Read())
                    {
                        SimpleDataRow simpleDataRow = offlineDataTable.NewRow();
                        foreach (IField item in tableDataReader.CurrentRow)
                        {
                            switch (item.Name)
                            {
                                case "object_id":
                                    simpleDataRow["object_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case "column_id":
                                    simpleDataRow["column_id"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                                case "column_name":
                                    simpleDataRow["column_name"] = OfflineDataReaderHelper.GetValue(item, string.Empty);
                                    break;
                                case "column_ordinal":
                                    simpleDataRow["column_ordinal"] = ((SqlInt32)item.GetValue()).Value;
                                    break;
                            }
                        }
                        offlineDataTable.Rows.Add(simpleDataRow);
                    }
                }
            }
            // t1 is the captured-columns table built above and t2 is CDCTables, as set by the
            // aliases in the JoinConfigurator. object_id and source_object_id are taken from t2,
            // and the column details from t1.
            List<ColumnSelector> selectors = new List<ColumnSelector>
            {
                new ColumnSelector("t2.object_id", "object_id"),
                new ColumnSelector("t2.source_object_id", "source_object_id"),
                new ColumnSelector("t1.column_id", "column_id"),
                new ColumnSelector("t1.column_name", "column_name"),
                new ColumnSelector("t1.column_ordinal", "column_ordinal")
            };
            // Left join keeps every captured-column row from t1, whether or not CDCTables has a
            // row with the same object_id.
            Evaluator evaluator = new JoinEvaluator(offlineDataTable, CDCTables, new JoinConfigurator(JoinType.Left, "object_id", "object_id", "t1", "t2", selectors));
            // Sorting by object_id and then column_ordinal turns rows (object 9, ordinal 2),
            // (object 9, ordinal 1) and (object 4, ordinal 3) into (4,3), (9,1), (9,2).
            evaluator = new OrderByEvaluator(evaluator, new OrderByConfigurator(new OrderByExpression[] { new OrderByExpression(isAscending: true, "object_id"), new OrderByExpression(isAscending: true, "column_ordinal") }));
            return evaluator.GetResult();
        }
    }
}
