/*
 * Builds in-memory tables that mirror SQL Server 2000 catalog data, read from the offline data
 * source held in m_dataSource. LoadSysObjects2000 reads the raw sysobjects table directly with a
 * row reader and maps each field by its column position. The other loaders build a chain of
 * evaluators over other SysViews members and call GetResult once on the outermost evaluator. The
 * chains use where filters, inner and left joins, projections and sorts, and tables such as
 * SysObjects, SysColumns, SysTypes and SysSqlModules. Each method returns a new OfflineDataTable
 * and keeps no state of its own between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{ 
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region Methods (SQL Server 2000)

        /// <summary>
        /// Produces a sysobjects table with a fixed twelve-column schema. When the source table
        /// cannot be found, it returns the schema with no rows.
        /// </summary>
        private OfflineDataTable LoadSysObjects2000()
        {
            var table = new OfflineDataTable();
            table.Name = "sysobjects";

            #region Columns schema

            // The schema is declared before any reading, so an empty result still has every
            // column. "type" has no source field of its own and is filled from xtype.
            table.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            table.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("xtype", ColumnType.StringColumn));
            table.Columns.Add(new SimpleDataColumn("uid", ColumnType.ShortColumn));
            table.Columns.Add(new SimpleDataColumn("info", ColumnType.ShortColumn));
            table.Columns.Add(new SimpleDataColumn("status", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("base_schema_ver", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("replinfo", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("parent_obj", ColumnType.IntColumn));
            table.Columns.Add(new SimpleDataColumn("crdate", ColumnType.DateTimeColumn));
            table.Columns.Add(new SimpleDataColumn("ftcatid", ColumnType.ShortColumn));
            table.Columns.Add(new SimpleDataColumn("type", ColumnType.StringColumn));

            #endregion

            // A null lookup result skips the whole reading block, and the empty table is returned.
            var tSqlModules = OfflineDataReaderHelper.GetTable(m_dataSource, @"[dbo].[sysobjects]");

            if (tSqlModules != null)
            {
                using (var dataReader = m_dataSource.GetTableReader(tSqlModules))
                {
                    while (dataReader.Read())
                    {
                        // Each reader row becomes exactly one output row. Its fields are matched
                        // by ColumnId; only ids 1 to 11 are copied and any other id is ignored.
                        var newRow = table.NewRow();

                        foreach (var field in dataReader.CurrentRow)
                        {
                            switch (field.ColumnId)
                            {
                                case 1:
                                    {
                                        // Only "name" goes through the helper's GetValue. Every
                                        // other field is cast directly to its Sql type and
                                        // unwrapped with Value, which throws SqlNullValueException
                                        // when the field is null.
                                        newRow["name"] = OfflineDataReaderHelper.GetValue(field);
                                    }
                                    break;
                                case 2:
                                    {
                                        newRow["id"] = ((SqlInt32)field.GetValue()).Value;
                                    }
                                    break;
                                case 3:
                                    {
                                        // xtype is stored unchanged, and "type" is derived from
                                        // it. For example, xtype "PK" or "UQ" gives type "K ",
                                        // while xtype "U " gives type "U ". The two-character
                                        // codes keep their trailing space.
                                        var type = ((SqlString)field.GetValue()).Value;
                                        newRow["xtype"] = type;

                                        if (type == "UQ" || type == "PK")
                                            newRow["type"] = @"K ";
                                        else
                                            newRow["type"] = type;
                                    }
                                    break;
                                case 4:
                                    {
                                        newRow["uid"] = ((SqlInt16)field.GetValue()).Value;
                                    }
                                    break;
                                case 5:
                                    {
                                        newRow["info"] = ((SqlInt16)field.GetValue()).Value;
                                    }
                                    break;
                                case 6:
                                    {
                                        newRow["status"] = ((SqlInt32)field.GetValue()).Value;
                                    }
                                    break;
                                case 7:
                                    {
                                        newRow["base_schema_ver"] = ((SqlInt32)field.GetValue()).Value;
                                    }
                                    break;
                                case 8:
                                    {
                                        newRow["replinfo"] = ((SqlInt32)field.GetValue()).Value;
                                    }
                                    break;
                                case 9:
                                    {
                                        newRow["parent_obj"] = ((SqlInt32)field.GetValue()).Value;
                                    }
                                    break;
                                case 10:
                                    {
                                        newRow["crdate"] = ((SqlDateTime)field.GetValue()).Value;
                                    }
                                    break;
                                case 11:
                                    {
                                        newRow["ftcatid"] = ((SqlInt16)field.GetValue()).Value;
                                    }
                                    break;                                
                            }
                        }

                        // The row is added only after every field of the reader row has been
                        // processed.
                        table.Rows.Add(newRow);
                    }
                }
            }

            return table;
        }


        /// <summary>
        /// Returns the module text rows that belong to procedures, views, functions, defaults,
        /// rules and triggers. Only rows whose encrypted flag equals loadEncrypted are kept.
        /// </summary>
        private OfflineDataTable LoadBodies2000(bool loadEncrypted)
        {
            // The filter compares the encrypted column with the boolean argument itself, so each
            // call returns either the encrypted modules or the plain ones, never both.
            Evaluator evalSysSqlModules = new WhereEvaluator(SysSqlModules, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("encrypted"), new ConstExpression(loadEncrypted)));
            // The type codes carry a trailing space where the code is one letter ("P ", "V "), so
            // they must match the stored two-character xtype exactly.
            Evaluator evalSysObjects = new WhereEvaluator(SysObjects, new InPredicate(new ColumnExpression("xtype"), new ConstExpression(@"P "), new ConstExpression(@"V "), new ConstExpression(@"IF"), new ConstExpression(@"FN"), new ConstExpression(@"TF"), new ConstExpression(@"D "), new ConstExpression(@"R "), new ConstExpression(@"TR")));

            List<ColumnSelector> selectors = new List<ColumnSelector>();
            // Every selector takes its column from t1, the module side. The inner join on id
            // therefore only drops modules whose id has no qualifying object, and it adds no
            // object columns.
            selectors.Add(new ColumnSelector(@"t1.id", @"object_id"));
            selectors.Add(new ColumnSelector(@"t1.number", @"number"));
            selectors.Add(new ColumnSelector(@"t1.colid", @"colid"));
            selectors.Add(new ColumnSelector(@"t1.encrypted", @"encrypted"));

            // The output holds either ctext (encrypted) or text (plain), so callers must read the
            // column that matches the flag they passed.
            if (loadEncrypted)
                selectors.Add(new ColumnSelector(@"t1.ctext", @"ctext"));
            else
                selectors.Add(new ColumnSelector(@"t1.text", @"text"));

            JoinConfigurator configJoinModulesToObjects = new JoinConfigurator(JoinType.Inner, @"id", @"id", @"t1", @"t2", selectors);
            Evaluator resultEval = new JoinEvaluator(evalSysSqlModules, evalSysObjects, configJoinModulesToObjects);

            // Sorting on object_id, then number, then colid keeps the text chunks of one object
            // and number next to each other, in colid sequence.
            OrderByConfigurator orderConfigTSqlModules = new OrderByConfigurator(new List<OrderByExpression>()
			{
                new OrderByExpression(true, @"object_id"),
				new OrderByExpression(true, @"number"),
				new OrderByExpression(true, @"colid")
			});

            resultEval = new OrderByEvaluator(resultEval, orderConfigTSqlModules);

            return resultEval.GetResult();
        }

        /// <summary>
        /// Yields one row per column of user tables, views, system tables and inline functions,
        /// excluding dtproperties. Each row adds type names, bound default and rule names with
        /// their owners, and computed-column text.
        /// </summary>
        private OfflineDataTable LoadTableColumns2000()
        {
            LogicalBinaryOperator objectsPredicate = new LogicalBinaryOperator(
                LogicalOperation.And,   
                new InPredicate(new ColumnExpression(@"xtype"), 
                                new ConstExpression(@"U "), new ConstExpression(@"V "), new ConstExpression(@"S "), new ConstExpression(@"IF")),
                new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression(@"name"), new ConstExpression(@"dtproperties")));

            Evaluator evalSysObjects = new WhereEvaluator(SysObjects, objectsPredicate);
            // Only SysColumns rows with number equal to a short 0 take part.
            Predicate columnsPredicate = new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"number"), new ConstExpression((short)0));
            Evaluator evalSysColumns = new WhereEvaluator(SysColumns, columnsPredicate);

            // This inner join selects only t2.*, so the filtered objects act purely as a filter on
            // the columns. Every later t1.* therefore means column fields.
            JoinEvaluator evalJonObjAndCols = new JoinEvaluator(
                evalSysObjects,
                evalSysColumns,
                new JoinConfigurator(JoinType.Inner, @"id", @"id", @"t1", @"t2", new ColumnSelector(@"t2.*")));

            List<ColumnSelector> selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector(@"t1.*"));
            // On this left join, a column whose xusertype has no SysTypes match gets an empty
            // user_type_name instead of null.
            selectors.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, @"name", @"user_type_name", string.Empty, ColumnType.StringColumn));

            JoinEvaluator evalJoinWithAppliedTypes = new JoinEvaluator(
                evalJonObjAndCols,
                SysTypes,
                new JoinConfigurator(JoinType.Left, @"xusertype", @"xusertype", @"t1", @"t2", selectors));

            selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector(@"t1.*"));
            selectors.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, @"name", @"native_type_name", string.Empty, ColumnType.StringColumn));

            // The second SysTypes join matches the column's xtype against xusertype to get the
            // native type name. A column whose xtype equals its xusertype therefore gets the same
            // name in both fields.
            JoinEvaluator evalJoinWithNativeTypes = new JoinEvaluator(
                evalJoinWithAppliedTypes,
                SysTypes,
                new JoinConfigurator(JoinType.Left, @"xtype", @"xusertype", @"t1", @"t2", selectors));

            // These objects are standalone defaults: type "D " with parent_obj 0. They are reached
            // through the column's cdefault value.
            LogicalBinaryOperator joinPredicate = new LogicalBinaryOperator(
                LogicalOperation.And,
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"type"), new ConstExpression(@"D ")),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"parent_obj"), new ConstExpression(0)));

            Evaluator whereCond = new WhereEvaluator(SysObjects, joinPredicate);

            // The default's uid is renamed default_owner_id so that the next join can resolve it
            // against SysDatabasePrincipals.uid.
            JoinEvaluator evalJoinWithDefault = new JoinEvaluator(
                evalJoinWithNativeTypes,
                whereCond,
                new JoinConfigurator(JoinType.Left, @"cdefault", @"id", @"t1", @"t2", new ColumnSelector(@"t1.*"), new ColumnSelector(@"t2.name", @"bound_default_name"), new ColumnSelector(@"t2.uid", @"default_owner_id")));

            JoinEvaluator evalJoinWithDefaultOwner = new JoinEvaluator(
                evalJoinWithDefault,
                SysDatabasePrincipals,
                new JoinConfigurator(JoinType.Left, @"default_owner_id", @"uid", @"t1", @"t2", new ColumnSelector(@"t1.*"), new ColumnSelector(@"t2.name", @"bound_default_owner_name")));

            // whereCond is reused here for rule objects (type "R "), which are joined through the
            // column's domain value.
            whereCond = new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"type"), new ConstExpression(@"R ")));

            JoinEvaluator evalJoinWithRule = new JoinEvaluator(
                evalJoinWithDefaultOwner,
                whereCond,
                new JoinConfigurator(JoinType.Left, @"domain", @"id", @"t1", @"t2", new ColumnSelector(@"t1.*"), new ColumnSelector(@"t2.name", @"bound_rule_name"), new ColumnSelector(@"t2.uid", @"rule_owner_id")));

            // The rule owner is resolved the same way as the default owner, producing
            // bound_rule_owner_name.
            JoinEvaluator evalJoinWithRuleOwner = new JoinEvaluator(
                evalJoinWithRule,
                SysDatabasePrincipals,
                new JoinConfigurator(JoinType.Left, @"rule_owner_id", @"uid", @"t1", @"t2", new ColumnSelector(@"t1.*"), new ColumnSelector(@"t2.name", @"bound_rule_owner_name")));

            // Only the first text chunk (colid 1) of each module is kept. The join then matches
            // the column's id and colid against the module's id and number, so a column gets at
            // most that one chunk as its computed text.
            whereCond = new WhereEvaluator(SysSqlModules, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"colid"), new ConstExpression(1)));

            selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector(@"t1.*"));
            selectors.Add(new ColumnSelector(@"t2.text", @"text"));

            JoinEvaluator evalJoinWithModules = new JoinEvaluator(
                evalJoinWithRuleOwner,
                whereCond,
                new JoinConfigurator(JoinType.Left, new[] { @"id", @"colid" }, new[] { @"id", @"number" }, @"t1", @"t2", selectors));

            // The final projection renames the joined fields to their output names. Nullable
            // fields are wrapped so that a missing match becomes an empty string or 0.
            selectors = new List<ColumnSelector>();
            selectors.Add(new ColumnSelector(@"id", @"table_id"));
            selectors.Add(new ColumnSelector(@"colid", @"column_id"));
            selectors.Add(new ColumnSelector(@"colorder", @"column_order"));
            selectors.Add(new ColumnSelector(@"name", @"column_name"));
            selectors.Add(new ColumnSelector(@"xusertype", @"type_id"));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"user_type_name", string.Empty, ColumnType.StringColumn));
            // has_uddt is an int derived from whether xtype equals xusertype, meaning whether the
            // declared type differs from the native one.
            selectors.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression(@"xtype"), new ColumnExpression(@"xusertype")), new ConstExpression(0), new ConstExpression(1)), @"has_uddt", ColumnType.IntColumn));
            selectors.Add(new ColumnSelector(@"xtype", @"native_type_id"));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"native_type_name", string.Empty, ColumnType.StringColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"collation_name", @"column_collation", string.Empty, ColumnType.StringColumn));
            // A null precision becomes a short 0 and a null scale becomes an int 0, matching the
            // declared column types.
            selectors.Add(IsNullExpression.CreateColumnSelector(@"prec", @"column_precision", (short)0, ColumnType.ShortColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"scale", @"column_scale", 0, ColumnType.IntColumn));
            selectors.Add(new ColumnSelector(@"length", @"column_length"));
            selectors.Add(new ColumnSelector(@"is_nullable"));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"text", @"computed_text_part", string.Empty, ColumnType.StringColumn));
            selectors.Add(new ColumnSelector(@"is_identity"));
            selectors.Add(new ColumnSelector(@"is_identity_not_for_replication"));
            selectors.Add(new ColumnSelector(@"is_rowguid_column"));
            // Columns with no bound default or rule get 0 as the bound id and empty strings for
            // the names and owners below.
            selectors.Add(IsNullExpression.CreateColumnSelector(@"cdefault", @"bound_default_id", 0, ColumnType.IntColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"domain", @"bound_rule_id", 0, ColumnType.IntColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"bound_default_name", string.Empty, ColumnType.StringColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"bound_default_owner_name", string.Empty, ColumnType.StringColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"bound_rule_name", string.Empty, ColumnType.StringColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector(@"bound_rule_owner_name", string.Empty, ColumnType.StringColumn));
            selectors.Add(new ColumnSelector(@"is_ansi_padding_on"));

            Evaluator evalResult = new SelectEvaluator(evalJoinWithModules, selectors);

            // The rows are grouped by table_id and then ordered by column_id within each table.
            OrderByConfigurator orderBy = new OrderByConfigurator(new List<OrderByExpression> { new OrderByExpression(true, @"table_id"), new OrderByExpression(true, @"column_id") });
            evalResult = new OrderByEvaluator(evalResult, orderBy);

            return evalResult.GetResult();
        }

        /// <summary>
        /// Projects SysFilegroups with renamed id and name columns. It derives two bool columns
        /// from status by applying masks 16 and 8. For example, status 24 contains both mask bits.
        /// </summary>
        private OfflineDataTable LoadFileGroups2000()
        {
            List<ColumnSelector> selectors = new List<ColumnSelector>()
			{
			    new ColumnSelector(@"groupid", @"file_group_id"),
				new ColumnSelector(@"groupname", @"file_group_name"),
                BitwiseBinaryExpression.CreateSimpleBitwiseExpression(@"status", 16, @"is_default", ColumnType.BoolColumn),
                BitwiseBinaryExpression.CreateSimpleBitwiseExpression(@"status", 8, @"is_readonly", ColumnType.BoolColumn)
			};

            Evaluator evalResult = new SelectEvaluator(SysFilegroups, selectors);
            return evalResult.GetResult();
        }

        /// <summary>
        /// Projects SysFulltextCatalogs under new column names. A null path becomes an empty
        /// string, and status is copied unchanged.
        /// </summary>
        private OfflineDataTable LoadFulltextCatalogs2000()
        {
            List<ColumnSelector> selectors = new List<ColumnSelector>()
			{
			    new ColumnSelector(@"ftcatid", @"fulltext_catalog_id"),
				new ColumnSelector(@"name", @"fulltext_catalog_name"),
                IsNullExpression.CreateColumnSelector(@"path", @"fulltext_catalog_path", string.Empty, ColumnType.StringColumn),
                new ColumnSelector(@"status", @"fulltext_catalog_status")
			};

            Evaluator evalResult = new SelectEvaluator(SysFulltextCatalogs, selectors);
            return evalResult.GetResult();
        }

        /// <summary>
        /// Renames the SysExtendedProperties columns one to one, with no filter, no null handling
        /// and no sorting.
        /// </summary>
        private OfflineDataTable LoadExtendedProperties2000()
        {
            var selectors = new List<ColumnSelector>
			{
			    new ColumnSelector(@"id", @"parent_id"),
				new ColumnSelector(@"smallid", @"parent_smallid"),
				new ColumnSelector(@"type", @"property_type"),
				new ColumnSelector(@"name", @"property_name"),
				new ColumnSelector(@"value", @"property_value")
			};

            Evaluator evalResult = new SelectEvaluator(SysExtendedProperties, selectors);
            return evalResult.GetResult();
        }

        #endregion
    }
}
