/*
 * Builds in-memory copies of system catalog views from an offline data source in two ways. Some
 * methods scan a raw system table row by row and map numeric column ids to named output columns.
 * Others chain evaluators (where, select, join, union, order by) over other catalog tables, such
 * as SysClsObjs, and finish with GetResult. LoadSysDataSpaces2005 reads the
 * SysPartitionSchemas2005 and SysFilegroups members of this class. ReadSysBinSubObjects2008 loads
 * its raw table into a shared field on the first call, and later calls filter that same table.
 */
namespace SelsaRen.Common.OfflineMetadata
{
    using System;
    using System.Collections.Generic;
    using Engine;
    using Evaluators;
    using Expressions;
    using Helpers;
    using Internal;
    using Internal.Enums;
    using Predicates;
    using SelsaRen.Common.Scripting.Types;

    public partial class SysViews<TDataSource>
        where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/ms187055.aspx
        /// </summary>
        OfflineDataTable LoadSysDatabaseFiles2012()
        {
            // The schema is declared before any reading, so NewRow gives rows with every column.
            // If the source table cannot be read, the caller still gets an empty table with this
            // shape.
            OfflineDataTable result = new OfflineDataTable();
            result.Columns.Add(new SimpleDataColumn("file_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("type", ColumnType.ByteColumn));
            result.Columns.Add(new SimpleDataColumn("data_space_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            result.Columns.Add(new SimpleDataColumn("physical_name", ColumnType.StringColumn));
            result.Columns.Add(new SimpleDataColumn("state", ColumnType.ByteColumn));
            result.Columns.Add(new SimpleDataColumn("size", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("max_size", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("growth", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("is_media_read_only", ColumnType.BoolColumn));
            result.Columns.Add(new SimpleDataColumn("is_read_only", ColumnType.BoolColumn));
            result.Columns.Add(new SimpleDataColumn("is_sparse", ColumnType.BoolColumn));
            result.Columns.Add(new SimpleDataColumn("is_percent_growth", ColumnType.BoolColumn));
            result.Columns.Add(new SimpleDataColumn("is_name_reserved", ColumnType.BoolColumn));

            // When GetTable yields null, the whole scan is skipped and the empty schema is
            // returned.
            var table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysprufiles]");
            if (table != null)
            {
                // The reader is disposed by the using block even if a cast inside the loop throws.
                using (var reader = m_dataSource.GetTableReader(table))
                {
                    while (reader.Read())
                    {
                        var row = result.NewRow();
                        // The row is kept only if isValid is still true after the scan. Column 1
                        // and column 6 are the only places that change it.
                        bool isValid = true;

                        // Source columns are matched by ColumnId, not by position. Ids missing
                        // from the switch are ignored, and their output fields stay unset.
                        foreach (var column in reader.CurrentRow)
                        {
                            switch (column.ColumnId)
                            {
                                // This value goes into no output column. It only decides whether
                                // the row is kept, which needs a value of exactly 1.
                                case 1: isValid = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value == 1; //fileid
                                    break;
                                case 2: row["file_id"] = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value;
                                    break;
                                case 5: row["type"] = ((System.Data.SqlTypes.SqlByte) column.GetValue()).Value; //ft
                                    break;
                                case 3: row["data_space_id"] = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value; // ps
                                    break;
                                case 10: row["name"] = OfflineDataReaderHelper.GetValue(column); //fname
                                    break;
                                case 11: row["physical_name"] = OfflineDataReaderHelper.GetValue(column); //foffset
                                    break;
                                case 6: //lstate
                                    // The raw lstate value is read once here and used for three
                                    // outputs: the reserved flag, the validity test and the
                                    // remapped state.
                                    byte state = ((System.Data.SqlTypes.SqlByte) column.GetValue()).Value;
                                    // This is tested against the raw value before the remapping
                                    // below changes state. So only a raw 3 sets is_name_reserved.
                                    row["is_name_reserved"] = (state == 3);
                                    // A raw state of 1 or 2 drops the row. Because of the && it
                                    // also cannot turn a row that column 1 already rejected back
                                    // into a valid one.
                                    isValid = isValid && ((state != 1) && (state != 2));
                                    // The raw value is remapped to the output state code. For
                                    // example, raw 4 becomes 7, raw 10 becomes 0 and raw 12
                                    // becomes 4. Raw 3 and 6, and any value not listed, fall to
                                    // the default and become 6.
                                    switch (state)
                                    {
                                        case 0: //Normal
                                        case 10: //WaitContStripe
                                            state = 0;
                                            break;
                                        case 4: //Suspect
                                            state = 7;
                                            break;
                                        case 5: //Recvry_Pending
                                        case 9: //StartSwitch
                                            state = 3;
                                            break;
                                        case 7: //Dead
                                        case 8: //Creating
                                        case 11: //NoDevice
                                            state = 1;
                                            break;
                                        case 12: //RestoreRedoStart
                                            state = 4;
                                            break;
                                        default: //None = 1, Active
                                            state = 6;
                                            break;
                                    }

                                    // The remapped byte is stored, not the raw one, so raw 0 and
                                    // raw 10 both come out as 0.
                                    row["state"] = state;
                                    break;
                                case 7: //loff
                                    row["size"] = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value;
                                    break;
                                case 8: //hioff
                                    row["max_size"] = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value;
                                    break;
                                case 9: //growthpages
                                    row["growth"] = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value;
                                    break;
                                case 4: //status
                                    // Each flag is an independent bit test on status. For example,
                                    // status 0x28 gives is_media_read_only and is_percent_growth
                                    // true, and is_read_only and is_sparse false.
                                    int status = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value;
                                    row["is_media_read_only"] = (status & 0x00000008) > 0;
                                    row["is_read_only"] = (status & 0x00000010) > 0;
                                    row["is_sparse"] = (status & 0x00000100) > 0;
                                    row["is_percent_growth"] = (status & 0x00000020) > 0;
                                    break;
                            }
                        }


                        // A row made by NewRow is only attached when it passed both checks. A
                        // rejected row is simply dropped.
                        if (isValid)
                            result.Rows.Add(row);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/ms174406.aspx
        /// </summary>
        OfflineDataTable LoadSysPartitionSchemas2005()
        {
            // Both conditions are joined with And, so a row of SysClsObjs must have class 31 and
            // type "PS" at the same time.
            var predicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(31)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("PS"))
            };

            var evaluator =
                new WhereEvaluator(SysClsObjs,
                    new LogicalBinaryOperator(LogicalOperation.And, predicates));

            // id is renamed to data_space_id so the later join can match on it. is_default is the
            // lowest status bit: status 3 gives true, status 2 gives false.
            var columns = new List<ColumnSelector>
            {
                new ColumnSelector("name"),
                new ColumnSelector("id", "data_space_id"),
                new ColumnSelector("type"),
                new ColumnSelector(
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn),
                    "is_default", ColumnType.BoolColumn)
            };

            var selectEvaluator = new SelectEvaluator(evaluator, columns);

            // The left join keeps every partition scheme, even one without a matching depid in the
            // reference rows. In that case function_id has no matched value from t2.
            var functionsData = ReadSysSingleObjRefsTable(31, 0, 0);//SDerivedTable
            var joinEvaluator = new JoinEvaluator(selectEvaluator, functionsData, new JoinConfigurator(JoinType.Left, "data_space_id", "depid", "t1", "t2",
                new[]
                {
                    new ColumnSelector("t1.*"),
                    new ColumnSelector("t2.indepid", "function_id") //PartitionFunction
                }));

            return joinEvaluator.GetResult();
        }

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/bb934043.aspx
        /// https://msdn.microsoft.com/en-us/library/ms179544.aspx
        /// https://msdn.microsoft.com/en-us/library/ms187254.aspx
        /// https://msdn.microsoft.com/en-us/library/ms188783.aspx
        /// </summary>
        OfflineDataTable LoadSysFileGroup2005()
        {
            // Filegroup rows are class 31 with a type in the set FD, FG or FL. Any other type is
            // excluded.
            var predicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(31)),
                new InPredicate(new ColumnExpression("type"), new List<Expression>
                {
                    new ConstExpression("FD"),
                    new ConstExpression("FG"),
                    new ConstExpression("FL")
                })
            };

            var evaluator =
                new WhereEvaluator(SysClsObjs,
                    new LogicalBinaryOperator(LogicalOperation.And, predicates));

            // Two status bits become two flags. For example, status 3 gives is_default and
            // is_read_only both true, while status 2 gives is_default false and is_read_only true.
            var columns = new List<ColumnSelector>
            {
                new ColumnSelector("name"),
                new ColumnSelector("id", "data_space_id"),
                new ColumnSelector("type"),
                new ColumnSelector(
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn),
                    "is_default", ColumnType.BoolColumn),
                new ColumnSelector(
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(2), ColumnType.BoolColumn),
                    "is_read_only", ColumnType.BoolColumn)
            };

            var selectEvaluator = new SelectEvaluator(evaluator, columns);

            return selectEvaluator.GetResult();
        }

        OfflineDataTable LoadSysDataSpaces2005()
        {
            // Partition schemes have no is_read_only column, so a constant false is added. The
            // columns follow the same order as the filegroup selection, so both inputs of the
            // union have matching columns.
            var columns = new List<ColumnSelector>
            {
                new ColumnSelector("name", "name"),
                new ColumnSelector("data_space_id", "data_space_id"),
                new ColumnSelector("type", "type"),
                new ColumnSelector("is_default", "is_default"),
                new ColumnSelector(new ConstExpression(false), "is_read_only", ColumnType.BoolColumn),
            };
            // Partition scheme rows and filegroup rows are combined into one data-space list.
            var compoundEvaluator = 
                new UnionEvaluator(new SelectEvaluator(SysPartitionSchemas2005, columns), SysFilegroups);
            // The combined rows are sorted by name before the table is produced.
            var orderByEvaluator =
                new OrderByEvaluator(compoundEvaluator, new OrderByConfigurator(new List<OrderByExpression> { new OrderByExpression(true, "name") }));

            return orderByEvaluator.GetResult();
        }
        
        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/ms190484.aspx
        /// </summary>
        OfflineDataTable LoadSysXmlSchemaCollections2005()
        {
            // Name is set on this intermediate table, and its columns are then read back through
            // the t1 alias in the join below.
            var result = new OfflineDataTable() {Name = "sys.xml_schema_collections"};
            result.Columns.Add(new SimpleDataColumn("xml_collection_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("schema_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            result.Columns.Add(new SimpleDataColumn("create_date", ColumnType.DateTimeColumn));
            result.Columns.Add(new SimpleDataColumn("modify_date", ColumnType.DateTimeColumn));

            var table = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysnsobjs]");

            if (table != null)
            {
                using (var reader = m_dataSource.GetTableReader(table))
                {
                    while (reader.Read())
                    {
                        var row = result.NewRow();
                        // A row is kept only when both flags end up true. That needs a class byte
                        // of 27 and a column 4 present in the row.
                        bool isClassValid = false;
                        bool isSchemaValid = false;

                        foreach (var column in reader.CurrentRow)
                        {
                            switch (column.ColumnId)
                            {
                                // The SqlDateTime values are unwrapped to plain date values
                                // through .Value.
                                case 7:  row["create_date"] = ((System.Data.SqlTypes.SqlDateTime) column.GetValue()).Value; //utdate
                                    break;
                                case 8:  row["modify_date"] = ((System.Data.SqlTypes.SqlDateTime) column.GetValue()).Value; //mdate
                                    break;
                                // isSchemaValid only records that column 4 was seen. The schema id
                                // value itself is not checked.
                                case 4:  int schemaID = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value; //nsid
                                    row["schema_id"] = schemaID;
                                    isSchemaValid = true;
                                    break;
                                case 2:  row["xml_collection_id"] = ((System.Data.SqlTypes.SqlInt32) column.GetValue()).Value; //id
                                    break;
                                case 1: //class ? XmlSchemaCollection 27
                                    // Any class other than 27 leaves isClassValid false, so the
                                    // row is discarded even if all other columns were filled.
                                    if (((System.Data.SqlTypes.SqlByte)column.GetValue()).Value == 27)
                                        isClassValid = true;
                                    break;
                                case 3: //Namespace
                                    row["name"] = OfflineDataReaderHelper.GetValue(column);
                                    break;
                            }
                        }

                        if(isClassValid && isSchemaValid)
                            result.Rows.Add(row);
                    }
                }
            }


            // This join runs even when sysnsobjs was missing, in which case it joins an empty
            // table. The left join attaches principal_id from indepid and leaves it unmatched for
            // collections with no reference row.
            var functionsData = ReadSysSingleObjRefsTable(59, -1, 0);//XML Schema Collection
            var joinEvaluator = new JoinEvaluator(result, functionsData, new JoinConfigurator(JoinType.Left, "xml_collection_id", "depid", "t1", "t2",
                new[]
                {
                             new ColumnSelector("t1.xml_collection_id", "xml_collection_id"),
                             new ColumnSelector("t1.schema_id", "schema_id"),
                             new ColumnSelector("t2.indepid", "principal_id"),
                             new ColumnSelector("t1.name", "name"),
                             new ColumnSelector("t1.create_date", "create_date"),
                             new ColumnSelector("t1.modify_date", "modify_date") 
                }));
            // The output columns are listed explicitly, which places principal_id between
            // schema_id and name. result is replaced by the join output.
            result = joinEvaluator.GetResult();

            return result;
        }

        Evaluators.Evaluator ReadSysBinSubObjects2008(Predicate filterPredicate)
        {
            // The raw sysbinsubobjs table is loaded only on the first call and kept in
            // m_sysBinSubObjs2008. Later calls with different predicates reuse that loaded table.
            if(m_sysBinSubObjs2008 == null)
                m_sysBinSubObjs2008 = LoadTable(m_dataSource, "[sys].[sysbinsubobjs]");
            // An evaluator is returned rather than a table, so filterPredicate is applied by the
            // returned WhereEvaluator when its result is requested.
            return 
            
                new WhereEvaluator(m_sysBinSubObjs2008, filterPredicate);
        }
    }
}
