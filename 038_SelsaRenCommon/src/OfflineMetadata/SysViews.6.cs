/*
 * Builds in-memory versions of the catalog views sys.columns, sys.masked_columns,
 * sys.identity_columns and sys.computed_columns from system tables read through m_dataSource. The
 * column and identity loaders stream [sys].[syscolpars] row by row, map each field by its
 * ColumnId, unpack status bits into booleans, and decode the packed identity seed and increment
 * through GetIdentityValue and GetDecimalIdentityValue. The masking loader groups
 * [sys].[sysobjvalues] rows by table column and rebuilds the masking function text. The
 * computed-column loader reads no raw rows: it filters, joins and projects the SysColumns table
 * with the evaluator classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata
{
    /// <summary>
    /// Sys views wrapper
    /// </summary>
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region Private methods

        /// <summary>
        /// Load sys.columns wrapper
        /// </summary>
        private OfflineDataTable LoadSysColumns2005()
        {
            // The result schema is declared first. Rows read later fill cells by column name, so
            // every name written in the switch below must match a column added here.
            OfflineDataTable sysColumnsResult = new OfflineDataTable();
            sysColumnsResult.Name = "sys.columns";
            sysColumnsResult.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("column_id", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("system_type_id", ColumnType.ByteColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("user_type_id", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("max_length", ColumnType.ShortColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("precision", ColumnType.ByteColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("scale", ColumnType.ByteColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("collation_name", ColumnType.StringColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_nullable", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_ansi_padded", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_rowguidcol", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_identity", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_computed", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_filestream", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_replicated", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_non_sql_subscribed", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_merge_published", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_dts_replicated", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_xml_document", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("xml_collection_id", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("default_object_id", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("rule_object_id", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("status", ColumnType.IntColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("identity_seed", ColumnType.DecimalColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("identity_increment", ColumnType.DecimalColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("is_masked", ColumnType.BoolColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("generated_always_type", ColumnType.ByteColumn));
            sysColumnsResult.Columns.Add(new SimpleDataColumn("generated_always_type_desc", ColumnType.StringColumn));
            
            // If the source table is not found, reading is skipped and the method still returns
            // the empty, sorted schema rather than null.
            ITable dataTable = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[syscolpars]");
            if (dataTable != null)
            {
                using (ITableDataReader dataReader = m_dataSource.GetTableReader(dataTable))
                {
                    // addRow is declared once for the whole read, not once per row. It is
                    // rewritten each time a row supplies column 2, and that value decides whether
                    // the row is kept.
                    bool addRow = true;
                    while (dataReader.Read())
                    {
                        SimpleDataRow resultRow = sysColumnsResult.NewRow();

                        // Fields are matched by their ordinal ColumnId, not by name, and the cases
                        // are not in ordinal order. This switch is the only place that ties source
                        // ordinals to result columns.
                        foreach (IField field in dataReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    // Each cell is unwrapped from its SqlTypes wrapper with
                                    // .Value, which throws SqlNullValueException on a null field.
                                    // Only columns 10 and 16 check IsNull first.
                                    resultRow["object_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                                
                                case 4:
                                    resultRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                
                                case 3:
                                    resultRow["column_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                                
                                case 5:
                                    resultRow["system_type_id"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                
                                case 6:
                                    resultRow["user_type_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;
                                
                                case 7:
                                    resultRow["max_length"] = ((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value;
                                    break;
                                
                                case 8:
                                    resultRow["precision"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                
                                case 9:
                                    resultRow["scale"] = ((System.Data.SqlTypes.SqlByte)field.GetValue()).Value;
                                    break;
                                
                                case 10:
                                    if (!field.IsNull)
                                    {
                                        // A collation id of 0 is stored as DBNull, the same as a
                                        // null field. Any other id is turned into a name by the
                                        // data source's system properties.
                                        int collationId = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                        resultRow["collation_name"] =
                                            collationId != 0 ? (object)m_dataSource.SystemProperties.GetCollationName(collationId) : DBNull.Value;
                                    }
                                    else
                                        resultRow["collation_name"] = DBNull.Value;
                                    break;
                                
                                case 11:
                                    // One status integer feeds a dozen flags. is_nullable is
                                    // inverted: it is true only when bit 0x1 is clear. Example:
                                    // status 0x5 gives is_nullable false (0x1 set), is_identity
                                    // true (0x4 set), and all other flags false.
                                    int status = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    resultRow["is_nullable"] = ((1 - (status & 0x1)) > 0 ? true : false);
                                    resultRow["is_ansi_padded"] = ((status & 0x2) > 0 ? true : false);
                                    resultRow["is_rowguidcol"] = ((status & 0x8) > 0 ? true : false);
                                    resultRow["is_identity"] = ((status & 0x4) > 0 ? true : false);
                                    resultRow["is_computed"] = ((status & 0x10) > 0 ? true : false);
                                    resultRow["is_filestream"] = ((status & 0x20) > 0 ? true : false);
                                    resultRow["is_replicated"] = ((status & 0x20000) > 0 ? true : false);
                                    resultRow["is_non_sql_subscribed"] = ((status & 0x40000) > 0 ? true : false);
                                    resultRow["is_merge_published"] = ((status & 0x80000) > 0 ? true : false);
                                    resultRow["is_dts_replicated"] = ((status & 0x100000) > 0 ? true : false);
                                    resultRow["is_xml_document"] = ((status & 0x800) > 0 ? true : false);
                                    resultRow["is_masked"] = ((status & 0x40000000) > 0 ? true : false);

                                    // The two generated-always bits are tested in order, so when
                                    // both 0x10000000 and 0x20000000 are set the type is 1. The
                                    // description column is always written as an empty string.
                                    if ((status & 0x10000000) > 0)
                                        resultRow["generated_always_type"] = (byte)1;
                                    else if ((status & 0x20000000) > 0)
                                        resultRow["generated_always_type"] = (byte)2;
                                    else
                                        resultRow["generated_always_type"] = (byte)0;
                                    resultRow["generated_always_type_desc"] = string.Empty;
                                    // The raw status is kept because LoadSysComputedColumns2005
                                    // derives uses_database_collation and is_persisted from it
                                    // with bit masks.
                                    resultRow["status"] = status;

                                    break;

                                case 13:
                                    resultRow["xml_collection_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;

                                case 14:
                                    resultRow["default_object_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;

                                case 15:
                                    resultRow["rule_object_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;

                                case 2:
                                    // Only rows whose column 2 holds 0 are added to the result;
                                    // any non-zero value drops the row.
                                    addRow = (((System.Data.SqlTypes.SqlInt16)field.GetValue()).Value) == 0;
                                    break;

                                case 16:
                                    if (!field.IsNull)
                                    {
                                        // Seed and increment are decoded from the packed binary in
                                        // column 16. A null field gives 0 for both.
                                        IdentityParameters parameters = GetIdentityValue(field);
                                        resultRow["identity_seed"] = parameters.Seed;
                                        resultRow["identity_increment"] = parameters.Increment;
                                    }
                                    else
                                    {
                                        resultRow["identity_seed"] = 0m;
                                        resultRow["identity_increment"] = 0m;
                                    }
                                    break;
                            }
                        }

                        if (addRow)
                            sysColumnsResult.Rows.Add(resultRow);
                    }
                }
            }

            // The rows are returned sorted by object_id, then column_id. The value returned is the
            // evaluator's result, not the table filled above.
            OrderByEvaluator orderByEvaluator = new OrderByEvaluator(sysColumnsResult,
                new OrderByConfigurator(new OrderByExpression(true, "object_id"), new OrderByExpression(true, "column_id")));

            return orderByEvaluator.GetResult();
        }

        /// <summary>
        /// Load sys.masked_columns wrapper view for SQL 2016+
        /// </summary>
        private OfflineDataTable LoadSysMaskedColumns2016()
        {
            // collect dynamic data masking info
            //		key defines table and column : [object_id]-[modified_column_id]
            //		value contains function parameters parsed for column
            Dictionary<string, string[]> dynamicDataMaskingInfo = new Dictionary<string, string[]>();
            // Unlike the other loaders here, this one returns null rather than an empty table when
            // [sys].[sysobjvalues] is missing, so callers must handle null.
            ITable dataTable = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysobjvalues]");
            if (dataTable == null)
                return null;

            using (ITableDataReader dataReader = m_dataSource.GetTableReader(dataTable))
            {
                while (dataReader.Read())
                {
                    /* dynamic data masking
                            - functions:
                                    1-default()
                                    2-email()
                                    3-partial(prefix, padding string, suffix)
                    */

                    bool isMaskingEntry = false;
                    // These values are reset for every source row, so a missing field cannot carry
                    // over a previous row's value. imageValue stays empty when column 5 is null.
                    int objectId = 0;
                    int columnId = 0;
                    int valueSequenceNumber = 0;
                    string imageValue = "";

                    foreach (IField field in dataReader.CurrentRow)
                    {
                        switch (field.ColumnId)
                        {
                            case 1:
                                if (!field.IsNull)
                                {
                                    // Only rows whose first column equals 120 are collected. A
                                    // null first column leaves the row ignored.
                                    if (((System.Data.SqlTypes.SqlByte)field.GetValue()).Value == 120)
                                        isMaskingEntry = true;
                                }
                                break;

                            case 2:
                                objectId = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;                    //[obj_id]
                                break;

                            case 3:
                                columnId = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;                    //[subobj_id]
                                break;

                            case 4:
                                valueSequenceNumber = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;         //[valnum]
                                break;

                            case 5:
                                if (field.GetValue() != DBNull.Value)
                                    imageValue = field.GetValue().ToString();
                                break;
                        }
                    }

                    if (isMaskingEntry)
                    {
                        string[] dynamicDataMaskingInfoRecord = null;
                        // One masked column is described by several source rows, one per value
                        // number, so they are merged under a key built from the object id and
                        // column id. Example: rows (5, 2, valnum 0, "3"), (5, 2, 1, "1"), (5, 2,
                        // 2, "XXX") and (5, 2, 3, "2") all land under key "5-2" as {"3", "1",
                        // "XXX", "2"}.
                        string key = string.Format("{0}-{1}", objectId, columnId);
                        if (dynamicDataMaskingInfo.ContainsKey(key))
                            dynamicDataMaskingInfoRecord = dynamicDataMaskingInfo[key];
                        else
                            dynamicDataMaskingInfoRecord = new string[4];

                        // Slot 0 holds the function code and slots 1 to 3 hold the partial()
                        // arguments. Value numbers above 3 are dropped because the record has only
                        // four slots.
                        if (valueSequenceNumber <= 3)
                            dynamicDataMaskingInfoRecord[valueSequenceNumber] = imageValue;

                        // The write-back matters only for a newly created record; for an existing
                        // key it stores the same array again.
                        dynamicDataMaskingInfo[key] = dynamicDataMaskingInfoRecord;
                    }
                }
            }

            OfflineDataTable maskedColumnsResult = new OfflineDataTable();
            maskedColumnsResult.Name = "sys.masked_columns";
            maskedColumnsResult.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            maskedColumnsResult.Columns.Add(new SimpleDataColumn("column_id", ColumnType.IntColumn));
            maskedColumnsResult.Columns.Add(new SimpleDataColumn("masking_function", ColumnType.StringColumn));

            foreach (KeyValuePair<string, string[]> kvp in dynamicDataMaskingInfo)
            {
                // The key is split back into its two ids. Output rows follow the dictionary's
                // enumeration order and are not sorted.
                string[] datakey = kvp.Key.Split('-');
                object[] row = new object[3];
                row[0] = int.Parse(datakey[0]);
                row[1] = int.Parse(datakey[1]);
                string maskFce = "";
                // Code "1" maps to default(), "2" to email(), and "3" to partial() with its middle
                // argument quoted; any other code leaves an empty string. The record {"3", "1",
                // "XXX", "2"} gives partial(1, "XXX", 2). A slot that was never filled is null and
                // concatenates as empty text.
                if (String.Compare(kvp.Value[0], "1") == 0)
                    maskFce = "default()";
                else if (String.Compare(kvp.Value[0], "2") == 0)
                    maskFce = "email()";
                else if (String.Compare(kvp.Value[0], "3") == 0)
                    maskFce = "partial(" + kvp.Value[1] + ", \"" +
                               kvp.Value[2] + "\", " + kvp.Value[3] + ")";
                row[2] = maskFce;

                maskedColumnsResult.AddRow(row);
            }

            return maskedColumnsResult;
        }

        /// <summary>
        /// Get decimal value from field
        /// </summary>
        /// <param name="fieldValue">field value (varbinary)</param>
        /// <param name="index">start index</param>
        /// <returns>decimal value</returns>
        private static decimal GetDecimalIdentityValue(byte[] fieldValue, int index)
        {
            // The guard keeps index + 17 from overflowing int before the loop computes it. The
            // exception is thrown outside the try, so it reaches the caller.
            if (index >= int.MaxValue - 17)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            decimal result;

            try
            {
                result = 0;
                // Bytes index+4 through index+17 form a 14-byte little-endian magnitude. The loop
                // starts at the highest byte, so each step shifts the running value left by one
                // byte. Example: byte index+4 = 0x05 with the rest zero gives 5.
                for (int i = index + 17; i >= index + 4; i--)
                {
                    result = result * 256 + fieldValue[i];
                }

                // Bit 0 of the byte at index+3 is the sign, and clear means negative. With a sign
                // byte of 0, the example above gives -5.
                if ((fieldValue[index + 3] & 1) == 0)
                    result = -result;
            }
            catch (OverflowException)
            {
                // Fourteen bytes can exceed decimal's 96-bit range. On overflow the result is
                // decimal.MinValue, built from all mantissa bits set with the negative flag.
                result = new decimal(-1, -1, -1, true, 0);
            }
            catch (ArgumentException)
            {
                result = new decimal(-1, -1, -1, true, 0);
            }

            return result;
        }

        /// <summary>
        /// Get seed and increment value of identity column
        /// </summary>
        /// <param name="field">field</param>
        private static IdentityParameters GetIdentityValue(IField field)
        {
            // The value's length decides the integer width. counter is (Length - 1) / 3, the
            // increment starts at offset counter, the seed starts at 2 * counter, and byte 0 is
            // never read.
            IdentityParameters result = new IdentityParameters();
            if (!field.IsNull)
            {
                byte[] fieldValue = (byte[])OfflineDataReaderHelper.GetValue(field);
                int counter = (fieldValue.Length - 1)/3;

                // Example: a 13-byte value gives counter 4, so the increment is the Int32 at bytes
                // 4 to 7 and the seed is the Int32 at bytes 8 to 11, both read in the machine's
                // byte order by BitConverter. A length whose counter matches no case leaves the
                // result as constructed.
                switch (counter)
                {
                    case 1:
                        result.Increment = fieldValue[counter];
                        result.Seed = fieldValue[2*counter];
                        break;
                    case 4:
                        result.Increment = BitConverter.ToInt32(fieldValue, counter);
                        result.Seed = BitConverter.ToInt32(fieldValue, 2*counter);
                        break;
                    case 2:
                        result.Increment = BitConverter.ToInt16(fieldValue, counter);
                        result.Seed = BitConverter.ToInt16(fieldValue, 2*counter);
                        break;
                    case 8:
                        result.Increment = BitConverter.ToInt64(fieldValue, counter);
                        result.Seed = BitConverter.ToInt64(fieldValue, 2*counter);
                        break;
                    case 20:
                        // For counter 20, each decimal is a sign byte followed by 14 magnitude
                        // bytes, starting three bytes past its offset. The increment uses bytes 23
                        // to 37 and the seed uses bytes 43 to 57.
                        result.Increment = GetDecimalIdentityValue(fieldValue, counter);
                        result.Seed = GetDecimalIdentityValue(fieldValue, counter*2);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Load sys.identity_columns 2008 wrapper
        /// </summary>
        private OfflineDataTable LoadSysIdentityColumns2008()
        {
            // Reads the same source table with the same field ordinals as LoadSysColumns2005, but
            // keeps only object_id and the identity pair, one row per identity column.
            OfflineDataTable sysIdentityColumnsResult = new OfflineDataTable();
            sysIdentityColumnsResult.Name = "sys.identity_columns2008";
            sysIdentityColumnsResult.Columns.Add(new SimpleDataColumn("object_id", ColumnType.IntColumn));
            sysIdentityColumnsResult.Columns.Add(new SimpleDataColumn("identity_seed", ColumnType.DecimalColumn));
            sysIdentityColumnsResult.Columns.Add(new SimpleDataColumn("identity_increment", ColumnType.DecimalColumn));

            ITable dataTable = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[syscolpars]");

            if (dataTable != null)
            {
                using (ITableDataReader dataReader = m_dataSource.GetTableReader(dataTable))
                {
                    // Whether a row is kept is decided by the status field: only rows with bit 0x4
                    // set are kept, the same bit that yields is_identity in LoadSysColumns2005.
                    bool addRow = true;
                    while (dataReader.Read())
                    {
                        SimpleDataRow resultRow = sysIdentityColumnsResult.NewRow();

                        foreach (IField field in dataReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    resultRow["object_id"] = ((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value;
                                    break;

                                case 11:
                                    addRow = (((System.Data.SqlTypes.SqlInt32)field.GetValue()).Value & 0x4) > 0;
                                    break;

                                case 16:
                                    if (!field.IsNull)
                                    {
                                        IdentityParameters parameters = GetIdentityValue(field);
                                        resultRow["identity_seed"] = parameters.Seed;
                                        resultRow["identity_increment"] = parameters.Increment;
                                    }
                                    else
                                    {
                                        resultRow["identity_seed"] = 0m;
                                        resultRow["identity_increment"] = 0m;
                                    }
                                    break;
                            }
                        }

                        if (addRow)
                            sysIdentityColumnsResult.Rows.Add(resultRow);
                    }
                }
            }
            // The rows are sorted by object_id alone, since this result carries no column id.
            List<OrderByExpression> orderByExpressions = new List<OrderByExpression>
            {
                new OrderByExpression(true, "object_id")
            };
            var configuration = new OrderByConfigurator(orderByExpressions);
            OrderByEvaluator orderByEvaluator = new OrderByEvaluator(sysIdentityColumnsResult, configuration);

            return orderByEvaluator.GetResult();
        }

        /// <summary>
        /// load sys.computed_columns wrapper
        /// </summary>
        private OfflineDataTable LoadSysComputedColumns2005()
        {
            // Starts from SysColumns and keeps only rows whose is_computed cell equals true.
            ComparisonPredicate predicate =
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_computed"),
                                        new ConstExpression(true));

            WhereEvaluator whereEvaluator = new WhereEvaluator(SysColumns, predicate);

            var columnSelectorSyscolumns = new List<ColumnSelector>
                {
                    new ColumnSelector("t1.*"),
                    new ColumnSelector("t2.definition", "definition")
                };

            var colsSyscolumns = new List<string>
            {
                "object_id",
                "column_id"
            };

            var colsSysobjvalues = new List<string>
            {
                "object_id",
                "subobject_id"
            };

            // The inner join matches the sys.columns object_id and column_id against the
            // definition rows' object_id and subobject_id, so a computed column with no definition
            // row is dropped. t1.* keeps every sys.columns field and t2.definition adds the text.
            JoinConfigurator joinConfiguratorSyscolumns = new JoinConfigurator(JoinType.Inner, colsSyscolumns,
                                                                               colsSysobjvalues, "t1", "t2",
                                                                               columnSelectorSyscolumns);


            // The filtered rows are the join's left input. The right input comes from
            // ReadSysObjValuesStringDefinition2005 called with 2.
            JoinEvaluator joinEvaluatorSyscolumns =
                new JoinEvaluator(whereEvaluator, ReadSysObjValuesStringDefinition2005(2), joinConfiguratorSyscolumns);

            // The projection adds two booleans taken from status: bit 0x80 gives
            // uses_database_collation and bit 0x40 gives is_persisted, so status 0xC0 sets both
            // true. is_computed, is_masked and the generated-always columns are not carried into
            // the output.
            var columnSelector = new List<ColumnSelector>
                {
                    new ColumnSelector("object_id"),
                    new ColumnSelector("name"),
                    new ColumnSelector("column_id"),
                    new ColumnSelector("system_type_id"),
                    new ColumnSelector("user_type_id"),
                    new ColumnSelector("max_length"),
                    new ColumnSelector("precision"),
                    new ColumnSelector("scale"),
                    new ColumnSelector("collation_name"),
                    new ColumnSelector("is_nullable"),
                    new ColumnSelector("is_ansi_padded"),
                    new ColumnSelector("is_rowguidcol"),
                    new ColumnSelector("is_identity"),
                    new ColumnSelector("is_filestream"),
                    new ColumnSelector("is_replicated"),
                    new ColumnSelector("is_non_sql_subscribed"),
                    new ColumnSelector("is_merge_published"),
                    new ColumnSelector("is_dts_replicated"),
                    new ColumnSelector("is_xml_document"),
                    new ColumnSelector("xml_collection_id"),
                    new ColumnSelector("default_object_id"),
                    new ColumnSelector("rule_object_id"),
                    new ColumnSelector("definition"),
                    new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(0x80), ColumnType.BoolColumn), "uses_database_collation", ColumnType.BoolColumn),
                    new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(0x40), ColumnType.BoolColumn), "is_persisted", ColumnType.BoolColumn),
                    new ColumnSelector("status"),
                    new ColumnSelector("identity_seed"),
                    new ColumnSelector("identity_increment")
                };

            // The where, join and select evaluators are chained, and only the outermost
            // evaluator's GetResult is called.
            IEvaluate selectEvaluator = new SelectEvaluator(joinEvaluatorSyscolumns, columnSelector);
            return selectEvaluator.GetResult();
        }
        #endregion Private methods
    }
}
