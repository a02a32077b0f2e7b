/*
 * Builds in-memory copies of catalog views from raw system tables reached through m_dataSource.
 * LoadSysReferences2000 reads the stored sysreferences rows directly and unpacks its two
 * byte-array columns into sixteen fkey and sixteen rkey short columns through GetInt16Value. The
 * other loaders do no reading of their own. They compose WhereEvaluator filters, JoinEvaluator
 * joins and OrderByEvaluator sorts over the SysObjects, SysIndexes, SysColumns, SysIndexColumns
 * and SysReferences2000 tables, and run the plan with GetResult. The fkeyN and rkeyN columns that
 * LoadForeignKeys2000 selects from SysReferences2000 match the names LoadSysReferences2000
 * defines.
 */
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using Evaluator = SelsaRen.Common.OfflineMetadata.Evaluators.Evaluator;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource: IOfflineDataSource
    {
        #region sysreferences2000

        /// <summary>
        /// Returns a table with a fixed schema of 39 columns. The schema is built before anything
        /// is read, so a source with no sysreferences table still yields an empty table with every
        /// column present.
        /// </summary>
        private OfflineDataTable LoadSysReferences2000()
        {
            OfflineDataTable sysreferences = new OfflineDataTable();
            sysreferences.Columns.Add(new SimpleDataColumn("constid", ColumnType.IntColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkeyid", ColumnType.IntColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkeyid", ColumnType.IntColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkeyindid", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("keycnt", ColumnType.IntColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("forkeys", ColumnType.BytesColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("refkeys", ColumnType.BytesColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey1", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey2", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey3", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey4", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey5", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey6", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey7", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey8", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey9", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey10", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey11", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey12", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey13", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey14", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey15", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("fkey16", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey1", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey2", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey3", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey4", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey5", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey6", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey7", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey8", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey9", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey10", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey11", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey12", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey13", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey14", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey15", ColumnType.ShortColumn));
            sysreferences.Columns.Add(new SimpleDataColumn("rkey16", ColumnType.ShortColumn));

            // A null result means the table was not found, and the loop is skipped.
            var dataTable = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[sysreferences]");
            if (dataTable != null)
            {
                using (var tableDataReader = m_dataSource.GetTableReader(dataTable))
                {
                    while (tableDataReader.Read())
                    {
                        var sysReferencesRow = sysreferences.NewRow();
                        // Fields are matched by ColumnId rather than by name. Ids outside 1 to 7
                        // are ignored, and a column whose field never appears keeps the row's
                        // default value.
                        foreach (var field in tableDataReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    sysReferencesRow["constid"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 2:
                                    sysReferencesRow["fkeyid"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 3:
                                    sysReferencesRow["rkeyid"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 4:
                                    // rkeyindid is stored as SqlInt16 and unwrapped to a short to
                                    // match its ShortColumn type.
                                    sysReferencesRow["rkeyindid"] = ((SqlInt16)field.GetValue()).Value;
                                    break;
                                case 5:
                                    sysReferencesRow["keycnt"] = ((SqlInt16)field.GetValue()).Value;
                                    break;
                                case 6:
                                    {
                                        // The array holds consecutive two-byte column ids, one per
                                        // key column.
                                        var bytes = OfflineDataReaderHelper.ReadSqlBytes(field);
                                        // Slot i reads offset 2*(i-1): fkey1 reads bytes 0 and 1,
                                        // and fkey16 reads bytes 30 and 31. An array of only 4
                                        // bytes fills fkey1 and fkey2, and fkey3 to fkey16 get the
                                        // default 0.
                                        for (var i = 1; i <= 16; i++)
                                        {
                                            sysReferencesRow[string.Format(CultureInfo.InvariantCulture, "fkey{0}", i)] = GetInt16Value(bytes, 2 * (i - 1), 0);
                                        }
                                        // The raw bytes are kept as well, so forkeys and the fkeyN
                                        // columns describe the same data.
                                        sysReferencesRow["forkeys"] = bytes;
                                        break;
                                    }
                                case 7:
                                    {
                                        // Decodes the referenced side the same way as case 6, into
                                        // rkey1 to rkey16 and refkeys.
                                        var bytes = OfflineDataReaderHelper.ReadSqlBytes(field);
                                        for (var i = 1; i <= 16; i++)
                                        {
                                            sysReferencesRow[string.Format(CultureInfo.InvariantCulture, "rkey{0}", i)] = GetInt16Value(bytes, 2 * (i - 1), 0);
                                        }
                                        sysReferencesRow["refkeys"] = bytes;
                                        break;
                                    }
                            }
                        }
                        // Each reader row adds exactly one output row, even when some of its
                        // fields were skipped.
                        sysreferences.Rows.Add(sysReferencesRow);
                    }
                }
            }
            return sysreferences;
        }

        /// <summary>
        /// Reads a 16-bit value at index with BitConverter, so the byte order is that of the
        /// running machine. Returns defaultValue when fewer than two bytes remain, which lets short
        /// key arrays fill the unused slots with a placeholder.
        /// </summary>
        private static short GetInt16Value(byte[] value, int index, short defaultValue)
        {
            // Rejects indexes this close to Int32.MaxValue so that index + 2 below cannot
            // overflow.
            if (index >= Int32.MaxValue - 2)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            
            // Example with a 6-byte array: index 4 gives 6 >= 6 and reads bytes 4 and 5, while
            // index 6 gives 6 >= 8, which is false, so defaultValue is returned.
            return value.Length >= index + 2 ? BitConverter.ToInt16(value, index) : defaultValue;
        }

        #endregion

        /// <summary>
        /// Produces one row per reference with its name, the table and key ids, five status flags
        /// and thirty-two column-id columns.
        /// </summary>
        private OfflineDataTable LoadForeignKeys2000()
        {
            var columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.constid", "foreign_key_id"));
            columns.Add(new ColumnSelector("t2.name", "foreign_key_name"));
            columns.Add(new ColumnSelector("t1.fkeyid", "referencing_table_id"));
            columns.Add(new ColumnSelector("t1.rkeyid", "referenced_table_id"));
            columns.Add(new ColumnSelector("t1.rkeyindid", "referenced_key_id"));
            // Each flag column is built from the right-side (SysObjects) status column and the
            // mask shown, so these flags come from the joined object row, not from the reference
            // row.
            columns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Right, "status", 0x00400, "is_not_for_replication", ColumnType.IntColumn));
            columns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Right, "status", 0x00800, "is_not_trusted", ColumnType.IntColumn));
            columns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Right, "status", 0x01000, "is_delete_cascade", ColumnType.IntColumn));
            columns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Right, "status", 0x02000, "is_update_cascade", ColumnType.IntColumn));
            columns.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Right, "status", 0x000100, "is_disabled ", ColumnType.IntColumn));
            // Renames fkey1..fkey16 to referencing_column_N_id and rkey1..rkey16 to
            // referenced_column_N_id. The count of 16 must stay equal to the columns
            // LoadSysReferences2000 creates.
            for (var i = 1; i <= 16; i++)
            {
                columns.Add(new ColumnSelector(string.Format(CultureInfo.InvariantCulture, "t1.fkey{0}", i), string.Format(CultureInfo.InvariantCulture, "referencing_column_{0}_id", i)));
            }
            for (var i = 1; i <= 16; i++)
            {
                columns.Add(new ColumnSelector(string.Format(CultureInfo.InvariantCulture, "t1.rkey{0}", i), string.Format(CultureInfo.InvariantCulture, "referenced_column_{0}_id", i)));
            }
            // Inner join on constid = id. A reference whose constid has no SysObjects row is
            // dropped from the result.
            return new JoinEvaluator(SysReferences2000, SysObjects, new JoinConfigurator(JoinType.Inner, "constid", "id", "t1", "t2", columns)).GetResult();
        }

        #region fulltext_index_columns2000

        /// <summary>
        /// Lists SysColumns rows whose colstat has bit 16 set. Each is paired with a column of the
        /// same table that has bit 64 set, if one exists.
        /// </summary>
        private OfflineDataTable LoadFulltextIndexColumns2000()
        {
            var objMan = new WhereEvaluator(SysColumns,
                new ComparisonPredicate(ComparisonOperator.NotEquals,
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("colstat"), new ConstExpression(16), ColumnType.IntColumn),
                    new ConstExpression(0)));
            // blobMan is a second, independent filter over the same SysColumns table. It keeps
            // only columns with colstat bit 64 set.
            var blobMan = new WhereEvaluator(SysColumns,
                new ComparisonPredicate(ComparisonOperator.NotEquals,
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("colstat"), new ConstExpression(64), ColumnType.IntColumn),
                    new ConstExpression(0)));
            var columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.id", "object_id"));
            columns.Add(new ColumnSelector("t1.colid", "column_id"));
            // With the left join, a bit-16 column whose table has no bit-64 column still appears,
            // and type_column_id becomes -1 instead of null.
            columns.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "colid", "type_column_id", (short)-1, ColumnType.ShortColumn));
            columns.Add(new ColumnSelector("t1.language", "language_id"));
            // The join matches on table id only. A table with two bit-64 columns therefore yields
            // two rows for each of its bit-16 columns.
            return new JoinEvaluator(objMan, blobMan, new JoinConfigurator(JoinType.Left, "id", "id", "t1", "t2", columns)).GetResult();
        }

        #endregion

        #region sys_index_keys

        /// <summary>
        /// Produces the key columns of each qualifying index, one row per column, ordered by table,
        /// index and key position.
        /// </summary>
        private OfflineDataTable LoadIndexKeys2000()
        {
            // All four predicates are ANDed together. Besides the indid test, only rows with the
            // hypothetical, statistics and auto-statistics columns all equal to 0 pass.
            var dataPredicates = new List<Predicate>();
            dataPredicates.Add(new InPredicate(new ColumnExpression("indid"), new Expression[] {new ConstExpression(0), new ConstExpression(255)}, true));
            dataPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_hypothetical"), new ConstExpression(0)));
            dataPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_statistics"), new ConstExpression(0)));
            dataPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_auto_statistics"), new ConstExpression(0)));

            var sysIndexes = new WhereEvaluator(SysIndexes,
                new LogicalBinaryOperator(LogicalOperation.And, dataPredicates)
            );
            // Keeps indexes only on objects whose xtype is one of the three listed values. Each
            // constant is two characters with a trailing space, and that space is part of the
            // value compared.
            var sysObjects = new WhereEvaluator(SysObjects,
                new InPredicate(
                    new ColumnExpression("xtype"),
                    new Expression[]
                    {
                        new ConstExpression("U "), new ConstExpression("V "), new ConstExpression("S ")
                    }
                )
            );

            // The first join projects only id and indid, so it acts as a filter that leaves the
            // list of qualifying indexes.
            var columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.id", "id"));
            columns.Add(new ColumnSelector("t1.indid", "indid"));
            var joinPlan = new JoinEvaluator(sysIndexes, sysObjects, new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t2", columns));

            columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t2.id", "parent_table_id"));
            columns.Add(new ColumnSelector("t2.indid", "index_id"));
            columns.Add(new ColumnSelector("t2.colid", "column_id"));
            columns.Add(new ColumnSelector("t2.keyno", "key_ordinal"));
            columns.Add(new ColumnSelector("t2.is_descending", "is_descending"));
            // Composite join on (id, indid) against SysIndexColumns. Here t1 is the output of the
            // previous join, and every returned value comes from the t2 side.
            joinPlan = new JoinEvaluator(joinPlan, SysIndexColumns, new JoinConfigurator(JoinType.Inner, new[] {"id", "indid"}, new[] {"id", "indid"}, "t1", "t2", columns));

            // Sorts on three keys in order, so rows of one index stay together and follow
            // key_ordinal within it.
            var sortPlan = new OrderByEvaluator(joinPlan, new OrderByConfigurator(new List<OrderByExpression>(3)
            {
                new OrderByExpression(true, "parent_table_id"),
                new OrderByExpression(true, "index_id"),
                new OrderByExpression(true, "key_ordinal")
            }));
            return sortPlan.GetResult();
        }

        #endregion

        /// <summary>
        /// Produces one row per column of each matching statistics entry, naming the object, the
        /// statistic and the column, in column order.
        /// </summary>
        private OfflineDataTable LoadStatistics2000()
        {
            // A SysIndexes row passes only when status bit 0x800000 is clear and bit 0x40 is set.
            // For example, status 0x40 passes and status 0x800040 does not.
            var indexPlan = new WhereEvaluator(SysIndexes, new LogicalBinaryOperator(LogicalOperation.And,
                new List<Predicate>
                {
                    new ComparisonPredicate(ComparisonOperator.Equals,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(0x800000), ColumnType.IntColumn),
                        new ConstExpression(0)),
                    new ComparisonPredicate(ComparisonOperator.NotEquals,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(0x40), ColumnType.IntColumn),
                        new ConstExpression(0))
                }));

            var objDef = new List<ColumnSelector>();
            objDef.Add(new ColumnSelector("t1.id", "object_id"));
            objDef.Add(new ColumnSelector("t1.name", "object_name"));
            objDef.Add(new ColumnSelector("t2.indid", "stat_id"));
            objDef.Add(new ColumnSelector("t2.name", "stat_name"));
            // no_recompute is taken from bit 0x1000000 of the right side, the filtered SysIndexes
            // row.
            objDef.Add(BitwiseBinaryExpression.CreateSimpleBitwiseExpressionForJoin(JoinDataSource.Right, "status", 0x1000000, "no_recompute", ColumnType.IntColumn));

            // SysObjects is the left input here, so t1 is the object and t2 is the index row, the
            // reverse of the aliasing used in the later joins.
            var joinPlan = new JoinEvaluator(SysObjects, indexPlan, new JoinConfigurator(JoinType.Inner, "id", "id", "t1", "t2", objDef));

            List<ColumnSelector> objStat = new List<ColumnSelector>();
            // "t1.*" carries all five columns of the previous join forward. keyno and colid are
            // added so the next join can find the column name.
            objStat.Add(new ColumnSelector("t1.*"));
            objStat.Add(new ColumnSelector("t2.keyno", "keyno"));
            objStat.Add(new ColumnSelector("t2.colid", "colid"));
            // Matches object_id and stat_id against id and indid. The key arrays pair up by
            // position, so their order must match.
            var joinPlanTemp = new JoinEvaluator(joinPlan, SysIndexColumns, new JoinConfigurator(JoinType.Inner, new[] {"object_id", "stat_id"}, new[] {"id", "indid"}, "t1", "t2", objStat));

            List<ColumnSelector> finalColumns = new List<ColumnSelector>();
            finalColumns.Add(new ColumnSelector("t1.object_id", "object_id"));
            finalColumns.Add(new ColumnSelector("t1.object_name", "object_name"));
            finalColumns.Add(new ColumnSelector("t1.stat_id", "stat_id"));
            finalColumns.Add(new ColumnSelector("t1.stat_name", "stat_name"));
            // The column name is found in SysColumns by the pair (table id, colid), so a key
            // column with no SysColumns row is dropped.
            finalColumns.Add(new ColumnSelector("t2.name", "column_name"));
            finalColumns.Add(new ColumnSelector("t1.keyno", "column_ordinal"));
            finalColumns.Add(new ColumnSelector("t1.no_recompute", "no_recompute"));

            var finalPlan = new JoinEvaluator(joinPlanTemp, SysColumns, new JoinConfigurator(JoinType.Inner, new[] {"object_id", "colid"}, new[] {"id", "colid"}, "t1", "t2", finalColumns));
            // Sort keys mirror LoadIndexKeys2000, with stat_id in place of the index id and
            // column_ordinal as the last key.
            var sortPlan = new OrderByEvaluator(finalPlan, new OrderByConfigurator(new List<OrderByExpression>(3)
            {
                new OrderByExpression(true, "object_id"),
                new OrderByExpression(true, "stat_id"),
                new OrderByExpression(true, "column_ordinal"),
            }));

            return sortPlan.GetResult();
        }
    }
}
