/*
 * Builds in-memory tables that mirror catalog data from an offline data source. Two loaders read
 * the raw sysindexes and syscolumns tables row by row through m_dataSource. They map each physical
 * field by its ColumnId and then compute flag columns from the bit masks in each row. The other
 * two loaders read no rows themselves: they chain WhereEvaluator and JoinEvaluator over the
 * SysDatabasePrincipals, SysXLogins2000 and SysObjects tables and return the evaluator result.
 * Each loader creates a fresh table per call, and m_dataSource is the only state they share.
 */
namespace SelsaRen.Common.OfflineMetadata
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlTypes;
    using SelsaRen.Common.OfflineMetadata.Evaluators;
    using SelsaRen.Common.OfflineMetadata.Expressions;
    using SelsaRen.Common.OfflineMetadata.Helpers;
    using SelsaRen.Common.OfflineMetadata.Internal;
    using SelsaRen.Common.OfflineMetadata.Internal.Enums;
    using SelsaRen.Common.OfflineMetadata.Predicates;
    using SelsaRen.Common.Scripting.Types;
    using SelsaRen.Engine;

    /// <summary>
    /// Class contains methods for loading metadata information
    /// </summary>
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Imports system indexes information
        /// </summary>
        /// <returns>Data table with necessary system tables information</returns>
        private OfflineDataTable LoadSysIndexes2000()
        {
            // The schema is defined before the source table is looked up, so when sysindexes is
            // absent the caller still gets an empty table with every expected column.
            OfflineDataTable dataTable = new OfflineDataTable();
            dataTable.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("status", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("indid", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("rowcnt", ColumnType.LongColumn));
            dataTable.Columns.Add(new SimpleDataColumn("OrigFillFactor", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            dataTable.Columns.Add(new SimpleDataColumn("groupid", ColumnType.ShortColumn));
            // need to add more calculated columns,
            // since it is needed to save this mapping cause it is slow
            dataTable.Columns.Add(new SimpleDataColumn("is_unique", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_clustered", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_padded", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_hypothetical", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_statistics", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_auto_statistics", ColumnType.IntColumn));

            // When GetTable returns null, the reading block is skipped and the schema-only table
            // is returned.
            ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[sysindexes]");

            if (table != null)
            {
                // The using block disposes the reader even if a cast inside the loop throws.
                using (ITableDataReader tr = m_dataSource.GetTableReader(table))
                {
                    while (tr.Read())
                    {
                        SimpleDataRow dataRow = dataTable.NewRow();
                        // status is reset for every row, so a row that supplies no field 2 gets 0
                        // in all six derived flag columns.
                        int status = 0;

                        // Fields are matched by physical ColumnId, not by position, so the case
                        // order does not matter. Ids without a case are skipped, and each case
                        // writes a different column.
                        foreach (IField field in tr.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                // id
                                case 1:
                                    dataRow["id"] = ((SqlInt32) field.GetValue()).Value;
                                    break;
                                // status
                                case 2:
                                    status = ((SqlInt32) field.GetValue()).Value;
                                    dataRow["status"] = status;
                                    break;
                                // indid
                                case 4:
                                    dataRow["indid"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                                // rowcnt
                                case 12:
                                    // rowcnt is the only field here checked for NULL, which
                                    // becomes DBNull. The (object) cast lets both branches of the
                                    // conditional share one type.
                                    dataRow["rowcnt"] = field.IsNull ? DBNull.Value : (object) ((SqlInt64) field.GetValue()).Value;
                                    break;
                                // name
                                case 26:
                                    // name is read through the helper rather than cast to a
                                    // specific Sql type.
                                    dataRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                // OrigFillFactor
                                case 18:
                                    dataRow["OrigFillFactor"] = ((SqlByte) field.GetValue()).Value;
                                    break;
                                // groupid
                                case 8:
                                    dataRow["groupid"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                            }
                        }

                        // Each flag is 1 when its bit is set in status. For example, status 18 (2
                        // + 16) gives is_unique 1 and is_clustered 1, while is_padded stays 0.
                        dataRow["is_unique"] = (status & 2) > 0 ? 1 : 0;
                        dataRow["is_clustered"] = (status & 16) > 0 ? 1 : 0;
                        dataRow["is_padded"] = (status & 256) > 0 ? 1 : 0;
                        // Bit 0x800000 sets is_auto_statistics and, on the next line, also
                        // is_statistics.
                        dataRow["is_auto_statistics"] = (status & 8388608) > 0 ? 1 : 0;
                        // is_statistics is also 1 when bits 32 and 64 are both set (status & 96 ==
                        // 96); a single one of them is not enough.
                        dataRow["is_statistics"] = (status & 8388608) > 0 || (status & 96) == 96 ? 1 : 0;
                        // This line reads back the is_statistics value set just above, so the two
                        // lines must stay in this order. For example, status 32 gives
                        // is_statistics 0 and is_hypothetical 1, while status 96 gives 1 and 0.
                        dataRow["is_hypothetical"] = ((int) dataRow["is_statistics"] == 0 && (status & 32) > 0) ? 1 : 0;

                        dataTable.Rows.Add(dataRow);
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Imports system columns information
        /// </summary>
        /// <returns>Data table with necessary system tables information</returns>
        private OfflineDataTable LoadSysColumns2000()
        {
            // Raw syscolumns fields come first, and the calculated columns follow. The calculated
            // ones are filled after all of a row's fields have been read.
            OfflineDataTable dataTable = new OfflineDataTable();
            dataTable.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            dataTable.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("xtype", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("typestat", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("xusertype", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("length", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("xprec", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("xscale", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("colid", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("xoffset", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("bitpos", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("reserved", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("colstat", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("cdefault", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("domain", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("number", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("colorder", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("offset", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("language", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("collation_name", ColumnType.StringColumn));
            // calculated properties
            dataTable.Columns.Add(new SimpleDataColumn("status", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("prec", ColumnType.ShortColumn));
            dataTable.Columns.Add(new SimpleDataColumn("scale", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_computed", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_outparam", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_nullable", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_identity", ColumnType.ByteColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_identity_not_for_replication", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_rowguid_column", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("is_ansi_padding_on", ColumnType.IntColumn));
            dataTable.Columns.Add(new SimpleDataColumn("identity_seed", ColumnType.DecimalColumn));
            dataTable.Columns.Add(new SimpleDataColumn("identity_increment", ColumnType.DecimalColumn));

            // As with sysindexes, a missing source table yields an empty table that keeps this
            // full schema.
            ITable table = OfflineDataReaderHelper.GetTable(m_dataSource, "[dbo].[syscolumns]");

            if (table != null)
            {
                using (ITableDataReader tr = m_dataSource.GetTableReader(table))
                {
                    // local variables are cached for faster calculation
                    short colstatValue = 0;
                    byte xtypeValue = 0;
                    byte typestatValue = 0;
                    byte bitposValue = 0;
                    byte xscaleValue = 0;
                    byte xprecValue = 0;
                    short lengthValue = 0;

                    // The cached locals are declared outside this loop and are not reset per row.
                    // Each one holds the current row's value only when the row supplies that
                    // field; otherwise it keeps the value from an earlier row.
                    while (tr.Read())
                    {
                        SimpleDataRow dataRow = dataTable.NewRow();

                        // Each case both stores the raw value and, where a later calculation needs
                        // it, copies it into a cached local.
                        foreach (IField field in tr.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                // name
                                case 1:
                                    dataRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                // id
                                case 2:
                                    dataRow["id"] = ((SqlInt32) field.GetValue()).Value;
                                    break;
                                // xtype
                                case 3:
                                    // xtype is used later by the status, ansi padding, scale and
                                    // precision calculations.
                                    xtypeValue = ((SqlByte) field.GetValue()).Value;
                                    dataRow["xtype"] = xtypeValue;
                                    break;
                                // typestat
                                case 4:
                                    // Bit 1 of typestat drives nullability (status bit 8,
                                    // is_nullable), and bit 2 drives status bit 16.
                                    typestatValue = ((SqlByte) field.GetValue()).Value;
                                    dataRow["typestat"] = typestatValue;
                                    break;
                                // xusertype
                                case 5:
                                    dataRow["xusertype"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                                // length
                                case 6:
                                    lengthValue = ((SqlInt16) field.GetValue()).Value;
                                    dataRow["length"] = lengthValue;
                                    break;
                                // xprec
                                case 7:
                                    xprecValue = ((SqlByte) field.GetValue()).Value;
                                    dataRow["xprec"] = xprecValue;
                                    break;
                                // xscale
                                case 8:
                                    xscaleValue = ((SqlByte) field.GetValue()).Value;
                                    dataRow["xscale"] = xscaleValue;
                                    break;
                                // colid
                                case 9:
                                    dataRow["colid"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                                // xoffset
                                case 10:
                                    dataRow["xoffset"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                                // bitpos
                                case 11:
                                    bitposValue = ((SqlByte) field.GetValue()).Value;
                                    dataRow["bitpos"] = bitposValue;
                                    break;
                                // reserved
                                case 12:
                                    dataRow["reserved"] = ((SqlByte) field.GetValue()).Value;
                                    break;
                                // colstat
                                case 13:
                                    // colstat supplies the computed, identity, rowguid,
                                    // replication and status bits used after the field loop.
                                    colstatValue = ((SqlInt16) field.GetValue()).Value;
                                    dataRow["colstat"] = colstatValue;
                                    break;
                                // cdefault
                                case 14:
                                    dataRow["cdefault"] = ((SqlInt32) field.GetValue()).Value;
                                    break;
                                // domain
                                case 15:
                                    dataRow["domain"] = ((SqlInt32) field.GetValue()).Value;
                                    break;
                                // number
                                case 16:
                                    dataRow["number"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                                // colorder
                                case 17:
                                    dataRow["colorder"] = ((SqlInt16) field.GetValue()).Value;
                                    break;
                                // language
                                case 21:
                                    dataRow["language"] = ((SqlInt32) field.GetValue()).Value;
                                    break;
                                // collation_name
                                case 20:
                                    // A NULL field or a value of 0 both give DBNull. Any other
                                    // value is resolved to a name through
                                    // SystemProperties.GetCollationName.
                                    if (!field.IsNull)
                                    {
                                        int uAlloc = ((SqlInt32) field.GetValue()).Value;
                                        dataRow["collation_name"] = uAlloc == 0 ? DBNull.Value : (object) m_dataSource.SystemProperties.GetCollationName(uAlloc);
                                    }
                                    else
                                        dataRow["collation_name"] = DBNull.Value;
                                    break;
                                // identity_value
                                case 18:
                                    if (!field.IsNull)
                                    {
                                        // GetIdentityValue splits one field into seed and
                                        // increment. A NULL field sets both columns to DBNull, and
                                        // a row without field 18 leaves both unset.
                                        IdentityParameters value = GetIdentityValue(field);
                                        dataRow["identity_seed"] = value.Seed;
                                        dataRow["identity_increment"] = value.Increment;
                                    }
                                    else
                                    {
                                        dataRow["identity_seed"] = DBNull.Value;
                                        dataRow["identity_increment"] = DBNull.Value;
                                    }
                                    break;
                            }
                        }

                        // status is assembled as a byte: bits 0–2 come from bitpos, and flags 8,
                        // 16, 32, 64 and 128 are each added at most once, so the sum never exceeds
                        // 255. For example, bitpos 5, typestat 0, colstat 0 and xtype 56 gives 5 +
                        // 8 + 32 = 45.
                        byte statusValue = (byte) (bitposValue & 7);

                        // Bit 8 is added when typestat bit 1 is clear. This is the same condition
                        // that sets is_nullable to 1 below.
                        if ((typestatValue & 1) == 0)
                            statusValue += 8;
                        // Bit 16 comes from typestat bit 2. For xtype 34 or 35 only, colstat bit
                        // 4096 can set it instead.
                        if ((typestatValue & 2) != 0)
                            statusValue += 16;
                        else if (xtypeValue == 34 || xtypeValue == 35)
                        {
                            if ((colstatValue & 4096) != 0)
                                statusValue += 16;
                        }
                        // The if/else-if pair adds 32 at most once. The first branch checks
                        // colstat bit 8192 or xtype 34/35; the second checks a clear typestat bit
                        // 1 or xtype 189, 173 or 175.
                        if ((colstatValue & 8192) != 0 || xtypeValue == 34 || xtypeValue == 35)
                            statusValue += 32;
                        else if ((typestatValue & 1) == 0 || xtypeValue == 189 || xtypeValue == 173 || xtypeValue == 175)
                            statusValue += 32;
                        // colstat bit 4 sets status bit 64 and is also the source of both
                        // is_computed and is_outparam below.
                        if ((colstatValue & 4) != 0)
                            statusValue += 64;
                        if ((colstatValue & 1) != 0)
                            statusValue += 128;

                        dataRow["status"] = statusValue;
                        dataRow["is_computed"] = (colstatValue & 4) > 0 ? 1 : 0;
                        dataRow["is_outparam"] = (colstatValue & 4) > 0 ? 1 : 0;
                        // The & operator binds tighter than ^, so this computes (typestat & 1) ^
                        // 1. typestat 1 gives 0 and typestat 0 gives 1, stored as an int.
                        dataRow["is_nullable"] = typestatValue & (byte) 1 ^ 1;
                        // is_identity is stored as a byte to match its ByteColumn. The (byte)
                        // unboxing on the next check requires that exact type.
                        dataRow["is_identity"] = (statusValue & 0x80) > 0 ? (byte) 1 : (byte) 0;
                        dataRow["is_rowguid_column"] = (colstatValue & 2) > 0 ? 1 : 0;
                        // is_identity_not_for_replication is forced to 0 for non-identity columns.
                        // For identity columns it copies colstat bit 8.
                        if ((byte) dataRow["is_identity"] == 0)
                            dataRow["is_identity_not_for_replication"] = 0;
                        else
                            dataRow["is_identity_not_for_replication"] = (colstatValue & 8) > 0 ? 1 : 0;
                        int ansiPadding = 0;
                        // Padding is computed only when colorder is non-zero. xtype 165, 167, 173
                        // and 175 read status bit 16, xtype 98 reads status bit 8, and every other
                        // type gets 0.
                        if ((short) dataRow["colorder"] != 0)
                        {
                            switch (xtypeValue)
                            {
                                case 165:
                                case 167:
                                case 173:
                                case 175:
                                    ansiPadding = (statusValue & 16) > 0 ? 1 : 0;
                                    break;
                                case 98:
                                    ansiPadding = (statusValue & 8) > 0 ? 1 : 0;
                                    break;
                            }
                        }
                        dataRow["is_ansi_padding_on"] = ansiPadding;
                        // GetScaleValue returns either DBNull or a boxed value. The (byte)
                        // unboxing requires that value to be exactly a byte, and it is then
                        // widened to int for the IntColumn.
                        object scaleValue = GetScaleValue(xtypeValue, xscaleValue);
                        dataRow["scale"] = scaleValue == DBNull.Value ? DBNull.Value : (object) (int) (byte) scaleValue;
                        // Precision is derived from xtype, the cached length and xprec, with true
                        // passed as the final argument.
                        dataRow["prec"] = GetPrecisionValue(xtypeValue, lengthValue, xprecValue, true);

                        // The row is added only after all raw and calculated columns are set.
                        dataTable.Rows.Add(dataRow);
                    }
                }
            }

            return dataTable;
        }

        /// <summary>
        /// Builds a user listing with two left joins. The first filters the principals and attaches
        /// a login name; the second joins the result back to the principals on altuid to find an
        /// owner name.
        /// </summary>
        private OfflineDataTable LoadUsers2000()
        {
            // The OR removes only rows that have hasdbaccess equal to 0 and the name "guest".
            // Every other principal passes the filter.
            LogicalBinaryOperator predicate = new LogicalBinaryOperator(LogicalOperation.Or,
                new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("hasdbaccess"), new ConstExpression(0)),
                new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("name"), new ConstExpression("guest")));
            WhereEvaluator where = new WhereEvaluator(SysDatabasePrincipals, predicate);
            // "t1.*" carries every column of the filtered principals into the first join's output.
            // The second join relies on this when it selects t1.uid, t1.name and the t1.is* flags.
            List<ColumnSelector> columnSelectors = new List<ColumnSelector> {new ColumnSelector("t1.*")};
            // login_name takes the matched login's name from the right side, or string.Empty when
            // the left join finds no login with the same sid.
            columnSelectors.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "login_name", string.Empty, ColumnType.StringColumn));
            JoinEvaluator joinEval = new JoinEvaluator(where, SysXLogins2000,
                new JoinConfigurator(JoinType.Left, "sid", "sid", "t1", "t2", columnSelectors));

            // In the second join, t1 is the first join's output, which is why login_name can be
            // selected as a t1 column.
            columnSelectors = new List<ColumnSelector>
                                  {
                                      new ColumnSelector("t1.uid", "id_of_user"),
                                      new ColumnSelector("t1.name", "name_of_user"),
                                      new ColumnSelector("t1.login_name", "login_name"),
                                      IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "owner_of_user", "dbo", ColumnType.StringColumn),
                                      new ColumnSelector("t1.issqluser", "is_sql_server_user"),
                                      new ColumnSelector("t1.issqlrole", "is_sql_server_role"),
                                      new ColumnSelector("t1.isapprole", "is_sql_server_application_role"),
                                      new ColumnSelector("t1.isntuser", "is_windows_user"),
                                      new ColumnSelector("t1.isntgroup", "is_windows_group")
                                  };
            // The left join on altuid = uid keeps users with no matching principal; their
            // owner_of_user falls back to "dbo".
            var eval = new JoinEvaluator(joinEval, SysDatabasePrincipals,
                new JoinConfigurator(JoinType.Left, "altuid", "uid", "t1", "t2", columnSelectors));

            // GetResult produces the final table from the nested evaluator chain.
            return eval.GetResult();
        }

        /// <summary>
        /// Imports system objects information
        /// </summary>
        /// <returns>Data table with necessary system tables information</returns>
        private OfflineDataTable LoadObjects2000()
        {
            // Rows whose type is not the two-character value "D " pass, and so do "D " rows with
            // parent_obj 0. The trailing space is part of the compared constant.
            LogicalBinaryOperator predicate = new LogicalBinaryOperator(LogicalOperation.Or,
                new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("type"), new ConstExpression("D ")),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("parent_obj"), new ConstExpression(0)));
            WhereEvaluator where = new WhereEvaluator(SysObjects, predicate);
            List<ColumnSelector> columnSelectors = new List<ColumnSelector> {new ColumnSelector("t1.id", "obj_id")};
            columnSelectors.Add(new ColumnSelector("t1.name", "obj_name"));
            // owner_id converts the left-side uid to int, and a NULL uid becomes -1.
            columnSelectors.Add(
                new ColumnSelector(new JoinExpression(JoinDataSource.Left,
                                                      new IsNullExpression(new ConvertExpression(ColumnType.IntColumn, new ColumnExpression("uid")), -1)), "owner_id",
                                   ColumnType.IntColumn));
            // owner_name is the matched principal's name, or "dbo" when the left join finds no
            // principal for the uid.
            columnSelectors.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "name", "owner_name", "dbo",
                                                                          ColumnType.StringColumn));
            columnSelectors.Add(new ColumnSelector("t1.type", "object_type"));
            // is_system_object is 1 when the object name is "dtproperties" or its status is
            // negative, and 0 otherwise.
            columnSelectors.Add(
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left, new SimpleCaseUnaryExpression(
                                                                new LogicalBinaryOperator(LogicalOperation.Or,
                                                                                          new ComparisonPredicate(
                                                                                              ComparisonOperator.Equals, new ColumnExpression("name"),
                                                                                              new ConstExpression("dtproperties")),
                                                                                          new ComparisonPredicate(ComparisonOperator.Less, new ColumnExpression("status"),
                                                                                                                  new ConstExpression(0))),
                                                                new ConstExpression(1), new ConstExpression(0))),
                    "is_system_object",
                    ColumnType.IntColumn));
            // The left join on uid keeps every filtered object, including those without a matching
            // principal, which get the fallback owner values above.
            return new JoinEvaluator(where, SysDatabasePrincipals,
                new JoinConfigurator(JoinType.Left, "uid", "uid", "t1", "t2", columnSelectors)).GetResult();
        }
    }
}
