/*
 * Builds offline copies of index catalog views (sys.indexes in two shapes, sys.hash_indexes,
 * sys.spatial_indexes and sys.spatial_index_tessellations) from the rows of [sys].[sysidxstats]
 * and from the value rows given by ReadSysObjValuesStringDefinition2005. The hand-built loaders
 * read each sysidxstats row through m_dataSource, decode the packed status integer into boolean
 * columns, and drop rows that fail a per-view test. Derived views are then built from these tables
 * with the evaluator classes: a left join adds filter text, a select reshapes the columns, and an
 * order-by sorts by object_id and then index_id. The tessellation view groups value rows per index
 * and unpacks numbered slots into typed columns, so AddTessellationValuesToTable must agree with
 * the slot layout of each scheme.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Properties;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using ComparisonOperator = SelsaRen.Common.OfflineMetadata.Internal.Enums.ComparisonOperator;
using ComparisonPredicate = SelsaRen.Common.OfflineMetadata.Predicates.ComparisonPredicate;
using SimpleCaseUnaryExpression = SelsaRen.Common.OfflineMetadata.Expressions.SimpleCaseUnaryExpression;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region table sys.indexes
        /// <summary>
        /// Builds sys.indexes with one row per sysidxstats row whose status has bit 1 set, sorted
        /// by object_id and then index_id. When keepIntProp is true, an extra intprop column
        /// carries raw column 5. LoadSysIndexes2008 relies on the status column always being
        /// present here, whatever its own flags are.
        /// </summary>
        private OfflineDataTable LoadSysIndexes2005(bool keepIntProp)
        {
            var table = new OfflineDataTable();
            table.Name = "sys.indexes";
            table.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            table.Columns.Add(new SimpleDataColumn("index_id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("type", ColumnType.ByteColumn));
            table.Columns.Add(new SimpleDataColumn("is_unique", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("data_space_id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("ignore_dup_key", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_primary_key", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_unique_constraint", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("fill_factor", ColumnType.ByteColumn));
            table.Columns.Add(new SimpleDataColumn("is_padded", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_disabled", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_hypothetical", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("allow_row_locks", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("allow_page_locks", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("status", ColumnType.IntColumn));

            // intprop is added after status, so this flag changes the column count and order of
            // the returned table but not the names of the other columns.
            if (keepIntProp)
                table.Columns.Add(new SimpleDataColumn("intprop", ColumnType.IntColumn));

            // When GetTable yields null, reading is skipped and an empty table with the full
            // column set is still sorted and returned.
            var sysIdxStats = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysidxstats]");
            if (sysIdxStats != null)
            {
                using (var dataReader = m_dataSource.GetTableReader(sysIdxStats))
                {
                    while (dataReader.Read())
                    {
                        var newRow = table.NewRow();

                        // A row is kept unless the status field clears this flag, so a row that
                        // carries no column 4 at all is still added.
                        bool addResultRow = true;
                        // Fields are matched by source ColumnId, not by position, so their order
                        // in CurrentRow does not matter. Ids with no case, such as 8, are ignored.
                        foreach (var field in dataReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    // Reading Value on a null SqlInt32 or SqlByte throws
                                    // SqlNullValueException, so every column read with these casts
                                    // must be non-null in the source.
                                    newRow["object_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value; ;
                                    break;
                                case 2:
                                    newRow["index_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                                case 3:
                                    newRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                // Each flag is one bit of status. For example, status 41 is
                                // 1+8+32: the row is kept, is_unique and is_primary_key are true,
                                // and ignore_dup_key and is_padded are false. allow_row_locks and
                                // allow_page_locks are true because bits 512 and 1024 are clear;
                                // these two flags are inverted, so a set bit means false.
                                case 4: // status
                                    int statusValue = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    // Only bit 1 decides whether the row survives. Status 40
                                    // (8+32) still fills every flag, but the row is discarded at
                                    // the end.
                                    addResultRow = (statusValue & 1) != 0;
                                    newRow["status"] = statusValue;
                                    newRow["is_unique"] = (statusValue & 8) > 0;
                                    newRow["ignore_dup_key"] = (statusValue & 4) > 0;
                                    newRow["is_primary_key"] = (statusValue & 32) > 0;
                                    newRow["is_unique_constraint"] = (statusValue & 64) > 0;
                                    newRow["is_padded"] = (statusValue & 16) > 0;
                                    newRow["is_disabled"] = (statusValue & 128) > 0;
                                    newRow["is_hypothetical"] = (statusValue & 256) > 0;
                                    newRow["allow_row_locks"] = (statusValue & 512) == 0;
                                    newRow["allow_page_locks"] = (statusValue & 1024) == 0;
                                    break;
                                case 6:
                                    // fill_factor and type are read as SqlByte, matching their
                                    // ByteColumn type; all other numeric fields are read as
                                    // SqlInt32.
                                    newRow["fill_factor"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                case 7:
                                    newRow["type"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                case 9:
                                    newRow["data_space_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                                // Column 5 is read only on request; without keepIntProp the table
                                // has no intprop column to write to, so the field is skipped.
                                case 5:
                                    if (keepIntProp)
                                        newRow["intprop"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                            }
                        }

                        // The row is added only after all its fields have been seen, because the
                        // status field that sets addResultRow may come after the other fields.
                        if (addResultRow)
                            table.Rows.Add(newRow);
                    }
                }
            }

            // Every caller, including LoadSysIndexes2008, receives the rows sorted by object_id
            // and then index_id.
            return new OrderByEvaluator(table,
                new OrderByConfigurator(
                    new OrderByExpression[2] {
                        new OrderByExpression(true, "object_id"),
                        new OrderByExpression(true, "index_id") })).GetResult().GetResult();
        }
        #endregion table sys.indexes

        #region table sys.indexes 2008
        /// <summary>
        /// Adds a filter_definition column to sys.indexes. The 2005 table (alias i) is left-joined
        /// to the definition rows read for 66 (alias d), matching object_id and index_id against
        /// object_id and subobject_id, and the result is projected to a fixed column list.
        /// keepStatus and keepIntProp only decide whether those raw columns appear at the end of
        /// the output.
        /// </summary>
        private OfflineDataTable LoadSysIndexes2008(bool keepStatus, bool keepIntProp)
        {
            var selectors = new List<ColumnSelector>() { new ColumnSelector("i.*") };
            selectors.Add(new ColumnSelector("d.definition", "filter_definition"));
            // Because this is a left join, every index row is kept whether or not a definition row
            // matches it.
            var resultTable = new JoinEvaluator(LoadSysIndexes2005(keepIntProp),
                ReadSysObjValuesStringDefinition2005(66),
                new JoinConfigurator(JoinType.Left,
                    new[] { "object_id", "index_id" },
                    new[] { "object_id", "subobject_id" }, "i", "d", selectors));

            // The second selector list replaces the first and sets the final output order, so a
            // new sys.indexes column must also be added here.
            selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector("object_id"));
            selectors.Add(new ColumnSelector("name"));
            selectors.Add(new ColumnSelector("index_id"));
            selectors.Add(new ColumnSelector("type"));
            selectors.Add(new ColumnSelector("is_unique"));
            selectors.Add(new ColumnSelector("data_space_id"));
            selectors.Add(new ColumnSelector("ignore_dup_key"));
            selectors.Add(new ColumnSelector("is_primary_key"));
            selectors.Add(new ColumnSelector("is_unique_constraint"));
            selectors.Add(new ColumnSelector("fill_factor"));
            selectors.Add(new ColumnSelector("is_padded"));
            selectors.Add(new ColumnSelector("is_disabled"));
            selectors.Add(new ColumnSelector("is_hypothetical"));
            selectors.Add(new ColumnSelector("allow_row_locks"));
            selectors.Add(new ColumnSelector("allow_page_locks"));
            // filter_definition is kept only when status has the 131072 bit set; otherwise it
            // becomes DBNull. For example, status 131073 keeps the joined text, while status 1
            // yields null even if a definition row matched. status is read from the joined table,
            // so the test works even when keepStatus is false.
            selectors.Add(new ColumnSelector(
                new SimpleCaseUnaryExpression(
                    new ComparisonPredicate(ComparisonOperator.NotEquals,
                        new Expressions.BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new Expressions.ColumnExpression("status"),
                             new Expressions.ConstExpression(131072), ColumnType.IntColumn),
                        new Expressions.ConstExpression(0)),
                    new Expressions.ColumnExpression("filter_definition"),
                    new Expressions.ConstExpression(DBNull.Value)), "filter_definition", ColumnType.StringColumn));

            // These selectors come after filter_definition, so enabling the flags adds trailing
            // columns without moving the standard ones.
            if (keepStatus)
                selectors.Add(new ColumnSelector("status"));

            if (keepIntProp)
                selectors.Add(new ColumnSelector("intprop"));

            // resultTable is the JoinEvaluator itself, not its result; SelectEvaluator takes it as
            // input and GetResult produces the final table.
            return new SelectEvaluator(resultTable, selectors).GetResult();
        }
        #endregion table sys.indexes 2008

        #region table sys.hash_indexes
        /// <summary>
        /// Reuses the 2012 sys.indexes table built with intprop and exposes that column as
        /// bucket_count, so it depends on LoadSysIndexes2012(true) returning a column named
        /// intprop. No rows are filtered here.
        /// </summary>
        private OfflineDataTable LoadSysHashIndexes2014()
        {
            var resultTable = LoadSysIndexes2012(true);
            resultTable.Name = "sys.hash_indexes";
            resultTable.Columns.RenameColumn("intprop", "bucket_count");
            return resultTable;
        }
        #endregion table sys.hash_indexes

        #region table sys.indexes 2008 spatial
        /// <summary>
        /// Builds sys.spatial_indexes from sysidxstats with the same field decoding as
        /// LoadSysIndexes2005. It selects rows by index_id instead of status bit 1 and adds
        /// spatial_index_type_desc from column 5. The rows are then left-joined to the definition
        /// rows read for 7 to gain filter_definition, and sorted by object_id and index_id.
        /// </summary>
        private OfflineDataTable LoadSysSpatialIndexes2008()
        {
            var table = new OfflineDataTable();
            table.Name = "sys.spatial_indexes";
            table.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            table.Columns.Add(new SimpleDataColumn("index_id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("type", ColumnType.ByteColumn));
            table.Columns.Add(new SimpleDataColumn("is_unique", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("data_space_id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("ignore_dup_key", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_primary_key", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_unique_constraint", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("fill_factor", ColumnType.ByteColumn));
            table.Columns.Add(new SimpleDataColumn("is_padded", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_disabled", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("is_hypothetical", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("allow_row_locks", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("allow_page_locks", ColumnType.BoolColumn));
            table.Columns.Add(new SimpleDataColumn("spatial_index_type_desc", ColumnType.StringColumn));

            var sysIdxStats = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysidxstats]");
            if (sysIdxStats != null)
            {
                using (var dataReader = m_dataSource.GetTableReader(sysIdxStats))
                {
                    while (dataReader.Read())
                    {
                        var newRow = table.NewRow();

                        // Only the index_id field changes this flag; status bit 1 is not consulted
                        // in this view.
                        bool addResultRow = true;
                        foreach (var field in dataReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    newRow["object_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value; ;
                                    break;
                                case 2:
                                    newRow["index_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    // Rows whose index_id is below 384000 are dropped, and 384000
                                    // itself is kept. The cast reads back the int that was just
                                    // stored.
                                    addResultRow = ((int)newRow["index_id"]) >= 384000;
                                    break;
                                case 3:
                                    newRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                // Odd values give GEOMETRY and even values give GEOGRAPHY; for
                                // example, 1 maps to GEOMETRY and 2 to GEOGRAPHY.
                                case 5: // spatial_index_type_desc
                                    newRow["spatial_index_type_desc"] =
                                        (((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value % 2) == 1 ? "GEOMETRY" : "GEOGRAPHY";;
                                    break;
                                // The bit layout is the same as in LoadSysIndexes2005, but the raw
                                // status is not stored because this table has no status column.
                                case 4: // status
                                    int statusValue = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    newRow["ignore_dup_key"] = (statusValue & 4) > 0;
                                    newRow["is_unique"] = (statusValue & 8) > 0;
                                    newRow["is_padded"] = (statusValue & 16) > 0;
                                    newRow["is_primary_key"] = (statusValue & 32) > 0;
                                    newRow["is_unique_constraint"] = (statusValue & 64) > 0;
                                    newRow["is_disabled"] = (statusValue & 128) > 0;
                                    newRow["is_hypothetical"] = (statusValue & 256) > 0;
                                    newRow["allow_row_locks"] = (statusValue & 512) == 0;
                                    newRow["allow_page_locks"] = (statusValue & 1024) == 0;
                                    break;
                                case 6:
                                    newRow["fill_factor"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                case 7:
                                    newRow["type"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                case 9:
                                    newRow["data_space_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                            }
                        }

                        if (addResultRow)
                            table.Rows.Add(newRow);
                    }
                }
            }

            // The i.* and d.definition selectors carry every spatial column plus
            // filter_definition. Unlike LoadSysIndexes2008, the text is not masked by any status
            // bit.
            var joinedResult = new JoinEvaluator(table, ReadSysObjValuesStringDefinition2005(7), new JoinConfigurator(JoinType.Left,
                new[] { "object_id", "index_id" },
                new[] { "object_id", "subobject_id" },
                "i", "d",
                new[] {new ColumnSelector("i.*"), new ColumnSelector("d.definition", "filter_definition")})).GetResult();

            // The sort is applied after the join, so the output order is object_id then index_id
            // whatever order the join produces.
            return new OrderByEvaluator(joinedResult,
                new OrderByConfigurator(new []{new OrderByExpression(true, "object_id"), new OrderByExpression(true, "index_id")})).GetResult();
        }
        #endregion table sys.indexes 2008 spatial

        #region table sys.spatial_index_tessellations/internal table
        /// <summary>
        /// For one tessellation scheme, returns the smallest value per object_id, index_id,
        /// scheme_id and value_number. It keeps definition rows whose subobject_id lies between
        /// 384000 and 385000 inclusive. It left-joins them to SysIdxStats2005 (matching object_id
        /// and subobject_id against id and indid) to take intprop as scheme_id, then keeps only
        /// rows whose scheme_id equals indexType.
        /// </summary>
        private OfflineDataTable SpatialIndexTessellations2008Source(int indexType)
        {
            var predicate = new Predicates.LogicalBinaryOperator(Internal.Enums.LogicalOperation.And,
                new ComparisonPredicate(ComparisonOperator.GreaterOrEquals,
                    new Expressions.ColumnExpression("subobject_id"),
                    new Expressions.ConstExpression(384000)),
                new ComparisonPredicate(ComparisonOperator.LessOrEquals,
                    new Expressions.ColumnExpression("subobject_id"),
                    new Expressions.ConstExpression(385000)));

            var selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector("v.object_id", "object_id"));
            // subobject_id is renamed to index_id here, so the caller compares and reports it
            // under the sys.indexes name.
            selectors.Add(new ColumnSelector("v.subobject_id", "index_id"));
            selectors.Add(new ColumnSelector("i.intprop", "scheme_id"));
            selectors.Add(new ColumnSelector("v.value_number", "value_number"));
            selectors.Add(new ColumnSelector("v.value", "value"));

            var joinedResult = new JoinEvaluator(ReadSysObjValuesStringDefinition2005(predicate), SysIdxStats2005,
                new JoinConfigurator(JoinType.Left,
                    new[] { "object_id", "subobject_id" },
                    new[] { "id", "indid" },
                    "v", "i", selectors));


            // scheme_id comes from the joined intprop, so value rows belonging to an index of a
            // different scheme are removed before grouping.
            IEvaluate resultTable = new WhereEvaluator(joinedResult, new ComparisonPredicate(ComparisonOperator.Equals,
                new Expressions.ColumnExpression("scheme_id"),
                new Expressions.ConstExpression(indexType)));

            // Grouping collapses repeated value_number rows into one row, whose value_min is the
            // minimum value; the caller then uses value_number as a slot index.
            var resultRows = new GroupByEvaluator(resultTable,
                new string[] {
                    "object_id",
                    "index_id",
                    "scheme_id",
                    "value_number"},
                new AggregateExpression[] {
                    new AggregateExpression(AggregateExpression.AggregateType.Min, "value","value_min") }).GetResult();
            return resultRows;
        }

        /// <summary>
        /// Maps a stored grid level to its text: 1 and 2 both give LOW, 3 gives MEDIUM and 4 gives
        /// HIGH. Any other value, such as 0 or 5, throws ArgumentException with the UnknowGridLevel
        /// resource message.
        /// </summary>
        private static string GetGridLevelDescription(int gridLevel)
        {
            switch (gridLevel)
            {
                case 1:
                case 2:
                    return "LOW";
                case 3:
                    return "MEDIUM";
                case 4:
                    return "HIGH";
                default:
                    throw new ArgumentException(Resources.UnknowGridLevel);
            }
        }

        /// <summary>
        /// Builds sys.spatial_index_tessellations. For each scheme it walks the grouped rows and
        /// collects value_min into a slot array indexed by value_number. Each run of rows sharing
        /// object_id, index_id and scheme_id becomes one output row through
        /// AddTessellationValuesToTable.
        /// </summary>
        private OfflineDataTable LoadSysSpatialIndexTessellations2008_2012()
        {
            var resultTable = new OfflineDataTable();
            resultTable.Name = "sys.spatial_index_tessellations";
            resultTable.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            resultTable.Columns.Add(new SimpleDataColumn("index_id", ColumnType.IntColumn));
            resultTable.Columns.Add(new SimpleDataColumn("bounding_box_xmin", ColumnType.FloatColumn));
            resultTable.Columns.Add(new SimpleDataColumn("bounding_box_ymin", ColumnType.FloatColumn));
            resultTable.Columns.Add(new SimpleDataColumn("bounding_box_xmax", ColumnType.FloatColumn));
            resultTable.Columns.Add(new SimpleDataColumn("bounding_box_ymax", ColumnType.FloatColumn));
            resultTable.Columns.Add(new SimpleDataColumn("level_1_grid_desc", ColumnType.StringColumn));
            resultTable.Columns.Add(new SimpleDataColumn("level_2_grid_desc", ColumnType.StringColumn));
            resultTable.Columns.Add(new SimpleDataColumn("level_3_grid_desc", ColumnType.StringColumn));
            resultTable.Columns.Add(new SimpleDataColumn("level_4_grid_desc", ColumnType.StringColumn));
            resultTable.Columns.Add(new SimpleDataColumn("cells_per_object", ColumnType.IntColumn));

            // Slots 0 to 10; the highest slot AddTessellationValuesToTable reads is 10, for scheme
            // 1.
            object[] tessellationDescriptions = new object[11];

            // Sources from Sql2012 onward also scan schemes 3 and 4; older sources scan only
            // schemes 1 and 2.
            foreach (var indexType in m_dataSource.Version >= SqlServerVersion.Sql2012
                ? new[] {1, 2, 3, 4}
                : new[] {1, 2})
            {
                SimpleDataRow lastTessellationDescriptionRow = null;

                var tessellationValues = SpatialIndexTessellations2008Source(indexType);
                for (int i = 0; i < tessellationValues.Rows.Count; i++)
                {
                    var tessellationValuesRow = tessellationValues.Rows[i];

                    // A change in any of the three keys closes the previous run, whose slots are
                    // written as one row before the current value is stored. Runs are found by
                    // adjacency, so rows of one index must arrive together; a key that reappears
                    // later produces a second output row.
                    if (lastTessellationDescriptionRow != null &&
                        (!(lastTessellationDescriptionRow["object_id"]).Equals(tessellationValuesRow["object_id"]) ||
                        !(lastTessellationDescriptionRow["index_id"]).Equals(tessellationValuesRow["index_id"]) ||
                        !(lastTessellationDescriptionRow["scheme_id"]).Equals(tessellationValuesRow["scheme_id"])))
                    {
                        AddTessellationValuesToTable(resultTable, (int)lastTessellationDescriptionRow["object_id"],
                            (int)lastTessellationDescriptionRow["index_id"], tessellationDescriptions, indexType);

                        // A fresh array is allocated after each flush caused by a key change, so
                        // the next run does not start from the slots just written.
                        tessellationDescriptions = new object[11];
                    }

                    // A value_number of 11 or more is ignored. For example, value_number 6 with
                    // value_min 3 stores 3 in slot 6, which scheme 1 reads as the level 1 grid and
                    // reports as MEDIUM.
                    int valueNumber = (int) tessellationValuesRow["value_number"];
                    if (valueNumber < 11)
                        tessellationDescriptions[valueNumber] = tessellationValuesRow["value_min"];
                    
                    lastTessellationDescriptionRow = tessellationValuesRow;
                }

                // The last run has no following row to trigger its flush, so it is written here. A
                // null row means the scheme had no rows, and nothing is added.
                if (lastTessellationDescriptionRow != null)
                    AddTessellationValuesToTable(resultTable, (int) lastTessellationDescriptionRow["object_id"],
                        (int) lastTessellationDescriptionRow["index_id"], tessellationDescriptions, indexType);
            }

            return resultTable;
        }

        /// <summary>
        /// Writes one row for an index, reading slots in the layout chosen by indexType. Scheme 1
        /// reads the box from slots 2 to 5, grid levels from 6 to 9 and cells_per_object from 10.
        /// Scheme 2 has no box, grids in 2 to 5 and cells in 6. Scheme 3 has the box in 2 to 5, no
        /// grids and cells in 6. Scheme 4 has only cells, in slot 2. Columns a scheme does not use
        /// are set to DBNull.
        /// </summary>
        private static void AddTessellationValuesToTable(OfflineDataTable resultTable, int objectId, int indexId, object[] tessellationDescriptions, int indexType)
        {
            var newRow = resultTable.NewRow();
            newRow["object_id"] = objectId;
            newRow["index_id"] = indexId;
            switch (indexType)
            {
                case 1:
                    // These casts unbox, so each slot a scheme reads must hold exactly a double or
                    // an int. A slot its value rows never filled holds null, and the cast fails.
                    newRow["bounding_box_xmin"] = (double) tessellationDescriptions[2];
                    newRow["bounding_box_ymin"] = (double) tessellationDescriptions[3];
                    newRow["bounding_box_xmax"] = (double) tessellationDescriptions[4];
                    newRow["bounding_box_ymax"] = (double) tessellationDescriptions[5];
                    newRow["level_1_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[6]);
                    newRow["level_2_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[7]);
                    newRow["level_3_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[8]);
                    newRow["level_4_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[9]);
                    newRow["cells_per_object"] = (int) tessellationDescriptions[10];
                    break;
                case 2:
                    newRow["bounding_box_xmin"] = DBNull.Value;
                    newRow["bounding_box_ymin"] = DBNull.Value;
                    newRow["bounding_box_xmax"] = DBNull.Value;
                    newRow["bounding_box_ymax"] = DBNull.Value;
                    newRow["level_1_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[2]);
                    newRow["level_2_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[3]);
                    newRow["level_3_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[4]);
                    newRow["level_4_grid_desc"] = GetGridLevelDescription((int) tessellationDescriptions[5]);
                    newRow["cells_per_object"] = (int) tessellationDescriptions[6];
                    break;
                case 3:
                    newRow["bounding_box_xmin"] = (double) tessellationDescriptions[2];
                    newRow["bounding_box_ymin"] = (double) tessellationDescriptions[3];
                    newRow["bounding_box_xmax"] = (double) tessellationDescriptions[4];
                    newRow["bounding_box_ymax"] = (double) tessellationDescriptions[5];
                    newRow["level_1_grid_desc"] = DBNull.Value;
                    newRow["level_2_grid_desc"] = DBNull.Value;
                    newRow["level_3_grid_desc"] = DBNull.Value;
                    newRow["level_4_grid_desc"] = DBNull.Value;
                    newRow["cells_per_object"] = (int) tessellationDescriptions[6];
                    break;
                case 4:
                    newRow["bounding_box_xmin"] = DBNull.Value;
                    newRow["bounding_box_ymin"] = DBNull.Value;
                    newRow["bounding_box_xmax"] = DBNull.Value;
                    newRow["bounding_box_ymax"] = DBNull.Value;
                    newRow["level_1_grid_desc"] = DBNull.Value;
                    newRow["level_2_grid_desc"] = DBNull.Value;
                    newRow["level_3_grid_desc"] = DBNull.Value;
                    newRow["level_4_grid_desc"] = DBNull.Value;
                    newRow["cells_per_object"] = (int) tessellationDescriptions[2];
                    // Any other indexType leaves every column except the two ids unset; the caller
                    // here passes only 1 to 4.
                    break;
            }

            resultTable.Rows.Add(newRow);
        }
        #endregion
    }
}
