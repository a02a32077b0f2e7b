/*
 * Builds SQL Server 2000 style metadata tables (objects, types, sub-objects and a raw systypes
 * copy) from an offline data source. The object, type and sub-object loaders do this by nesting
 * evaluators: a WhereEvaluator filters a source view such as SysObjects, JoinEvaluator stages add
 * columns from SysDatabasePrincipals or other views, and an optional SelectEvaluator projects the
 * result. Each JoinEvaluator wraps the previous stage, and calling GetResult on the outermost
 * stage yields the table. LoadSysTypes2000 instead reads the stored systypes table field by field.
 * It derives each row's prec and scale through GetPrecisionValue and GetScaleValue.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region 2000

        /// <summary>
        /// Returns one row per SysObjects entry, except defaults with a nonzero parent, left-joined
        /// to SysDatabasePrincipals on uid. The listObject flag picks the column set. True gives
        /// obj_id, obj_name, owner_id, owner_name, object_type and is_system_object. False gives
        /// obj_id, the ANSI_NULLS and QUOTED_IDENTIFIER flags, object_create_date, parent_id,
        /// is_trigger_disabled and then parent_name.
        /// </summary>
        private OfflineDataTable LoadObjectsMetadata2000(bool listObject)
        {
            // Keeps a row when its type is not "D " or its parent_obj is 0. Example: a "D " row
            // with parent_obj 5 fails both tests and is dropped, while "D " with parent_obj 0 is
            // kept.
            LogicalBinaryOperator predicate = new LogicalBinaryOperator(LogicalOperation.Or, 
                new ComparisonPredicate(ComparisonOperator.NotEquals, 
                new ColumnExpression(@"type"), new ConstExpression(@"D ")), 
                new ComparisonPredicate(ComparisonOperator.Equals, 
                new ColumnExpression(@"parent_obj"), new ConstExpression(0)));

            Evaluator evaluator = new WhereEvaluator(SysObjects, predicate);

            // The order in which selectors are added is the column order of the result, so obj_id
            // is always first.
            List<ColumnSelector> columnSelectors = new List<ColumnSelector>();

            columnSelectors.Add(new ColumnSelector(@"t1.id", @"obj_id"));
            if (listObject)
            {              
                columnSelectors.Add(new ColumnSelector(@"t1.name", @"obj_name"));
                // Takes uid from the left (object) row, converted to int, with -1 given to
                // IsNullExpression as the value to use when uid is null.
                columnSelectors.Add(new ColumnSelector(new JoinExpression(
                    JoinDataSource.Left, new IsNullExpression(
                        new ConvertExpression(ColumnType.IntColumn, 
                            new ColumnExpression(@"uid")), -1)), 
                            @"owner_id", ColumnType.IntColumn));
                // Reads name from the right (principal) side of the left join, with "dbo" passed
                // as the fallback value for objects whose uid has no matching principal.
                columnSelectors.Add(SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression
                    .CreateJoinColumnSelector(JoinDataSource.Right, @"name", @"owner_name",
                        @"dbo", ColumnType.StringColumn));
                columnSelectors.Add(new ColumnSelector(@"t1.type", @"object_type"));
            }

            if (!listObject)
            { 
                // For the seven listed xtypes, the value is status masked with 0x20000000 (bit
                // 29); any other xtype gets 0.
                columnSelectors.Add(new ColumnSelector(new JoinExpression(
                        JoinDataSource.Left, 
                    new SimpleCaseUnaryExpression(new InPredicate(
                        new ColumnExpression(@"xtype"), 
                        new Expression[]
                        {
                            new ConstExpression(@"FN"), 
                            new ConstExpression(@"IF"),
                            new ConstExpression(@"P "), 
                            new ConstExpression(@"U "), 
                            new ConstExpression(@"S "),
                            new ConstExpression(@"TR"), 
                            new ConstExpression(@"V ")
                        }),
                        BitwiseBinaryExpression.GetSimpleBitwiseExpression(ColumnType.IntColumn, 
                        @"status", 536870912),
                        new ConstExpression(0))), 
                    @"is_ansi_nulls_on", ColumnType.IntColumn));

                // Works like the previous column, but uses the status bit 0x40000000 (bit 30). The
                // xtype list also includes "C " and "D ".
                columnSelectors.Add(new ColumnSelector(new JoinExpression(
                    JoinDataSource.Left,
                    new SimpleCaseUnaryExpression(
                    new InPredicate(new ColumnExpression(@"xtype"),
                    new Expression[]
                    {
                        new ConstExpression(@"FN"),
                        new ConstExpression(@"IF"),
                        new ConstExpression(@"P "), new ConstExpression(@"U "),
                        new ConstExpression(@"S "),
                        new ConstExpression(@"TR"),
                        new ConstExpression(@"V "),
                        new ConstExpression(@"C "),
                        new ConstExpression(@"D ")
                    }),
                    BitwiseBinaryExpression.GetSimpleBitwiseExpression(ColumnType.IntColumn, 
                    @"status", 1073741824), 
                    new ConstExpression(0))), 
                    @"is_quoted_identifiers_on", ColumnType.IntColumn));

                columnSelectors.Add(new ColumnSelector(@"t1.crdate", @"object_create_date"));
            }

            if (listObject)
            {
                // Gives 1 when the name is "dtproperties" or status is negative, that is, when its
                // sign bit is set. Otherwise it gives 0. Example: status -2147483648 gives 1.
                columnSelectors.Add(new ColumnSelector(new JoinExpression(
                        JoinDataSource.Left,
                    new SimpleCaseUnaryExpression(
                        new LogicalBinaryOperator(LogicalOperation.Or,
                        new ComparisonPredicate(ComparisonOperator.Equals, 
                        new ColumnExpression(@"name"), 
                        new ConstExpression("dtproperties")),
                        new ComparisonPredicate(ComparisonOperator.Less,
                        new ColumnExpression(@"status"), 
                        new ConstExpression(0))), 
                        new ConstExpression(1), 
                        new ConstExpression(0))), 
                        @"is_system_object", ColumnType.IntColumn));
            }
            if (!listObject)
            {
                // parent_id must be selected here because AddParentName2000 later looks up parent
                // names by this column.
                columnSelectors.Add(new ColumnSelector(@"t1.parent_obj", @"parent_id"));

                // Gives 1 only for a "TR" row whose status has bit 2048 set, computed as a bool.
                // Every other type gives 0 whatever its status.
                columnSelectors.Add(new ColumnSelector(new JoinExpression(
                    JoinDataSource.Left,
                    new SimpleCaseUnaryExpression(
                        new LogicalBinaryOperator(LogicalOperation.And,
                        new ComparisonPredicate(ComparisonOperator.Equals, 
                        new ColumnExpression(@"type"),
                        new ConstExpression(@"TR")),
                        new ComparisonPredicate(ComparisonOperator.Equals, 
                        new BitwiseBinaryExpression(
                        BitwiseBinaryOperation.And, new ColumnExpression(@"status"), 
                        new ConstExpression(2048), ColumnType.BoolColumn), 
                        new ConstExpression(true))),
                        new ConstExpression(1), new ConstExpression(0))),
                        @"is_trigger_disabled", ColumnType.IntColumn));
            }

            // Left join, so objects whose uid has no principal row are still returned; only the
            // columns in columnSelectors come out of it.
            evaluator = new JoinEvaluator(evaluator, SysDatabasePrincipals, 
                new JoinConfigurator(JoinType.Left, @"uid", @"uid", @"t1", @"t2", columnSelectors));

            // The parent name is added after the join, because it needs the parent_id column that
            // the join produces.
            if (!listObject)
            {
                evaluator = AddParentName2000(evaluator, @"parent_id", @"parent_name");
            }

            return evaluator.GetResult();
        }

        /// <summary>
        /// Produces one row per SysTypes entry, resolving names through a chain of left joins.
        /// These add the native type name (self-join on xtype to xusertype), the owner, the bound
        /// default and its owner, and the bound rule and its owner. A final projection renames the
        /// columns and replaces missing names with "" and missing precision or scale with 0.
        /// </summary>
        private OfflineDataTable LoadTypes2000()
        {
            IEvaluate evaluator = SysTypes;

            ColumnSelector[] columnSelectors = 
            {
                new ColumnSelector(@"t1.*"),
                new ColumnSelector(@"t2.name", @"native_type_name")
            };

            // Self-join: each type's xtype is matched to the xusertype of another SysTypes row, so
            // its base type's name becomes native_type_name.
            JoinConfigurator configurator = new JoinConfigurator(JoinType.Left,
                                    @"xtype", @"xusertype", @"t1", @"t2", columnSelectors);

            evaluator = new JoinEvaluator(evaluator, SysTypes, configurator);

            // Every join keeps "t1.*", so columns added by earlier joins reach later stages and
            // the final projection.
            columnSelectors = new ColumnSelector[]
            {
                new ColumnSelector(@"t1.*"),
                new ColumnSelector(@"t2.name", @"owner_name")
            };

            configurator = new JoinConfigurator(JoinType.Left,
                                            @"uid", @"uid", @"t1", @"t2", columnSelectors);

            evaluator = new JoinEvaluator(evaluator, SysDatabasePrincipals, configurator);

            // Only standalone defaults (type "D " with parent_obj 0) can match a type's tdefault.
            WhereEvaluator where = new WhereEvaluator(SysObjects,
                                    new LogicalBinaryOperator(LogicalOperation.And,
                                        new ComparisonPredicate(ComparisonOperator.Equals, new
                                            ColumnExpression(@"type"), new ConstExpression(@"D ")),
                                        new ComparisonPredicate(ComparisonOperator.Equals,
                                            new ColumnExpression(@"parent_obj"), new ConstExpression(0))));

            columnSelectors = new ColumnSelector[]
            {
                new ColumnSelector(@"t1.*"),
                new ColumnSelector(@"t2.name", @"bound_default_name"),
                new ColumnSelector(@"t2.uid", @"default_owner_id")
            };

            // The t2.uid taken here as default_owner_id is the key for the next join, so this join
            // must come before it.
            configurator = new JoinConfigurator(JoinType.Left, @"tdefault", @"id", @"t1", @"t2", columnSelectors);

            evaluator = new JoinEvaluator(evaluator, where, configurator);

            columnSelectors = new ColumnSelector[]
            {
                new ColumnSelector(@"t1.*"),
                new ColumnSelector(@"t2.name", @"bound_default_owner_name")
            };

            // A type without a bound default has a null default_owner_id, which leaves
            // bound_default_owner_name null until the final projection.
            configurator = new JoinConfigurator(JoinType.Left, @"default_owner_id", @"uid", @"t1", @"t2", columnSelectors);

            evaluator = new JoinEvaluator(evaluator, SysDatabasePrincipals, configurator);

            where = new WhereEvaluator(SysObjects,
               new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"type"), new ConstExpression(@"R ")));

            columnSelectors = new ColumnSelector[]
            {
                new ColumnSelector(@"t1.*"),
                new ColumnSelector(@"t2.name", @"bound_rule_name"),
                new ColumnSelector(@"t2.uid", @"rule_owner_id")
            };

            // Rules (type "R ") are matched on the type's domain column, in the same way defaults
            // are matched on tdefault.
            configurator = new JoinConfigurator(JoinType.Left, @"domain", @"id", @"t1", @"t2", columnSelectors);

            evaluator = new JoinEvaluator(evaluator, where, configurator);

            columnSelectors = new ColumnSelector[]
            {
                new ColumnSelector(@"t1.*"),
                new ColumnSelector(@"t2.name", @"bound_rule_owner_name")
            };

            configurator = new JoinConfigurator(JoinType.Left, @"rule_owner_id", @"uid", @"t1", @"t2", columnSelectors);

            evaluator = new JoinEvaluator(evaluator, SysDatabasePrincipals, configurator);

            // Null owner, native type and bound object names become "". A null prec becomes
            // (short)0 and a null scale becomes (byte)0, matching the ShortColumn and ByteColumn
            // types.
            List<ColumnSelector> selectColumns = new List<ColumnSelector>
            {
                new ColumnSelector(@"xusertype", @"type_id"),
                new ColumnSelector(@"name", @"name_of_type"),
                new ColumnSelector(@"is_user_defined"),
                new ColumnSelector(@"xtype", @"native_type_id"),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"owner_name", "", ColumnType.StringColumn),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"native_type_name", "", ColumnType.StringColumn),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"prec", @"type_precision", (short)0, ColumnType.ShortColumn),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"scale", @"type_scale", (byte)0, ColumnType.ByteColumn),
                new ColumnSelector(@"allownulls", @"is_nullable"),
                new ColumnSelector(@"tdefault", @"bound_default_id"),
                new ColumnSelector(@"domain", @"bound_rule_id"),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"bound_default_name", "", ColumnType.StringColumn),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"bound_default_owner_name", "", ColumnType.StringColumn),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"bound_rule_name", "", ColumnType.StringColumn),
                SelsaRen.Common.OfflineMetadata.Expressions.IsNullExpression.CreateColumnSelector(@"bound_rule_owner_name", "", ColumnType.StringColumn),
            };

            evaluator = new SelectEvaluator(evaluator, selectColumns);

            return evaluator.GetResult();
        }

        /// <summary>
        /// Lists every SysObjects row with a nonzero parent_obj as a sub-object. parent_name is set
        /// to "", is_parent_table to 0 and parent_owner_name to "dbo" as constants rather than
        /// looked up.
        /// </summary>
        private OfflineDataTable LoadSubObjects2000For2000()
        {
            Evaluator initialData = new WhereEvaluator(SysObjects, 
                new ComparisonPredicate(ComparisonOperator.NotEquals,
                    new ColumnExpression(@"parent_obj"), new ConstExpression(0)));

            ColumnSelector[] selectFieldsFor20001Evaluator =
            {
                new ColumnSelector(@"id", @"subobject_id"),
                new ColumnSelector(@"name", @"subobject_name"),
                new ColumnSelector(@"xtype", @"subobject_type"),
                new ColumnSelector(@"parent_obj", @"parent_id"),
                new ColumnSelector(new ConstExpression(string.Empty), @"parent_name", ColumnType.StringColumn),
                new ColumnSelector(new ConstExpression(0), @"is_parent_table", ColumnType.IntColumn),
                new ColumnSelector(new ConstExpression(@"dbo"), @"parent_owner_name", ColumnType.StringColumn)
            };

            initialData = new SelectEvaluator(initialData, selectFieldsFor20001Evaluator);

            return initialData.GetResult();
        }

        /// <summary>
        /// Copies the stored [dbo].[systypes] table into an in-memory table of fifteen columns. The
        /// copy adds a derived allownulls, is_user_defined, prec and scale, and resolves collation
        /// ids to names. If the source table is not found, an empty table with the full schema is
        /// returned.
        /// </summary>
        private OfflineDataTable LoadSysTypes2000()
        {
            OfflineDataTable systypes = new OfflineDataTable
            {
                Name = "systypes",
                Columns =
                {
                    new SimpleDataColumn("name", ColumnType.StringColumn),//0
                    new SimpleDataColumn("xtype", ColumnType.ByteColumn),//1
                    new SimpleDataColumn("status", ColumnType.ByteColumn),//2
                    new SimpleDataColumn("xusertype", ColumnType.ShortColumn),//3
                    new SimpleDataColumn("length", ColumnType.ShortColumn),//4
                    new SimpleDataColumn("xprec", ColumnType.ByteColumn),//5
                    new SimpleDataColumn("xscale", ColumnType.ByteColumn),//6
                    new SimpleDataColumn("tdefault", ColumnType.IntColumn),//7
                    new SimpleDataColumn("domain", ColumnType.IntColumn),//8
                    new SimpleDataColumn("uid", ColumnType.ShortColumn), //9
                    new SimpleDataColumn("allownulls", ColumnType.BoolColumn),//10
                    new SimpleDataColumn("is_user_defined", ColumnType.IntColumn),//11
                    new SimpleDataColumn("prec", ColumnType.ShortColumn), //12
                    new SimpleDataColumn("scale", ColumnType.ByteColumn) ,//13
                    new SimpleDataColumn("collation_name", ColumnType.StringColumn)//14
                }
            };

            // A null result means the source has no systypes table; the loop is then skipped and
            // no rows are added.
            ITable sourceTable = OfflineDataReaderHelper.GetTable(m_dataSource, @"[dbo].[systypes]");
            if (sourceTable != null)
            {
                using (ITableDataReader tableReader = m_dataSource.GetTableReader(sourceTable))
                {
                    while (tableReader.Read())
                    {
                        SimpleDataRow row = systypes.NewRow();
                        // These locals hold the raw values needed after the field loop. A field
                        // that never appears leaves its local at 0.
                        byte precValue = 0, scaleValue = 0, xTypeValue = 0 , shortPrecValue = 0;
                        short length = 0;
                        // Fields are matched by the source ColumnId, not by position in
                        // CurrentRow. Ids 11 and above 12 are ignored.
                        foreach (IField field in tableReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    row["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 2:
                                    xTypeValue = ((SqlByte)field.GetValue()).Value;
                                    row["xtype"] = xTypeValue;
                                    break;
                                case 3:
                                    // The byte status is widened to int so that it can be masked.
                                    int status = ((SqlByte)field.GetValue()).Value;
                                    row["status"] = status;
                                    // The 1 bit of status inverts allownulls. Example: status 1
                                    // gives false and status 0 gives true.
                                    row["allownulls"] = ((status & 1) > 0 ? false : true);
                                    break;
                                case 4:
                                    row["xusertype"] = ((SqlInt16)field.GetValue()).Value;
                                    break;
                                case 5:
                                    length = ((SqlInt16)field.GetValue()).Value;
                                    row["length"] = length;
                                    break;
                                case 6:
                                    precValue = ((SqlByte)field.GetValue()).Value;
                                    row["xprec"] = precValue;
                                    break;
                                case 7:
                                    scaleValue = ((SqlByte)field.GetValue()).Value;
                                    row["xscale"] = scaleValue;
                                    break;
                                case 8:
                                    row["tdefault"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 9:
                                    row["domain"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 10:
                                    row["uid"] = ((SqlInt16)field.GetValue()).Value;
                                    break;
                                // A null collation id and a zero collation id both store DBNull.
                                // Any other id is turned into a name by the data source's
                                // SystemProperties.
                                case 12:
                                    if (!field.IsNull)
                                    {
                                        int collationId = ((SqlInt32)field.GetValue()).Value;
                                        row["collation_name"] = collationId == 0
                                            ? DBNull.Value
                                            : (object)m_dataSource.SystemProperties.GetCollationName(collationId);
                                    }
                                    else
                                    {
                                        row["collation_name"] = DBNull.Value;
                                    }
                                    break;
                            }
                        }
                        // Uses integer division on the stored xtype and xusertype. Example: xtype
                        // 56 with xusertype 56 gives 1 - 1 = 0. xtype 167 with xusertype 257 gives
                        // 1 - 0 = 1.
                        row["is_user_defined"] = 1 - (byte)row["xtype"] / (short)row["xusertype"];

                        // The byte precision is passed to GetPrecisionValue as it is; isColumn
                        // false means a uniqueidentifier type reports its length.
                        shortPrecValue = precValue;
                        row["prec"] = GetPrecisionValue(xTypeValue, length, shortPrecValue, false);
                        row["scale"] = GetScaleValue(xTypeValue, scaleValue);

                        systypes.Rows.Add(row);
                    }
                }
            }

            return systypes;
        }

        /// <summary>
        /// Gives the stored scale for the numeric, money, date-time, bit and sql_variant ids
        /// listed, boxed as a byte. Any other id, such as a string type, gets DBNull.
        /// </summary>
        private static object GetScaleValue(byte typeId, byte scale)
        {
            switch (typeId)
            {
                case 48://TypeId.Tinyint:
                case 52://  TypeId.Smallint:
                case 56://  TypeId.Int:
                case 58://  TypeId.Smalldatetime:
                case 60://  TypeId.Money:
                case 61://  TypeId.Datetime:
                case 98://  TypeId.Sql_variant:
                case 104://   TypeId.Bit:
                case 106://   TypeId.Decimal:
                case 108://   TypeId.Numeric:
                case 122://   TypeId.Smallmoney:
                case 127://   TypeId.Bigint:
                    return scale;
                default:
                    return DBNull.Value;
            }
        }

        /// <summary>
        /// Maps a type id to the precision to report, returned as a boxed short or as DBNull.
        /// Large-object types get DBNull. Fixed and variable byte or char types report their
        /// length. Unicode types report their length in characters. Everything else reports the
        /// stored precision.
        /// </summary>
        private static object GetPrecisionValue(byte typeId, short length, byte precision, bool isColumn)
        {
            switch (typeId)
            {
                case 34://TypeId.Image:
                case 35://TypeId.Text:
                case 99://TypeId.Ntext:
                    return DBNull.Value;
                case 36://TypeId.Uniqueidentifier:
                    // With isColumn true the value is zero, made a short so that the boxed result
                    // has the same type as the other branches.
                    return isColumn ? Convert.ToInt16(0) : length;
                case 165://TypeId.Varbinary:
                case 167://TypeId.Varchar:
                case 173://TypeId.Binary:
                case 175://TypeId.Char:
                case 189://TypeId.Timestamp:
                    return length;
                case 231://TypeId.Nvarchar:
                case 239://TypeId.Nchar:
                    // Unicode lengths are stored in bytes at two bytes per character. Example:
                    // length 100 gives 50.
                    return (short)(length / 2);
                // Cast to short so that the boxed value fits the ShortColumn prec column.
                default:
                    return (short)precision;
            }
        }
        #endregion
    }
}
