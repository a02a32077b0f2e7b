/*
 * Builds offline copies of several catalog views by composing filter, select and join evaluators
 * over raw system tables read from the offline data source. Most methods chain evaluators: a
 * WhereEvaluator narrows a base table, JoinEvaluators attach related rows, and one GetResult call
 * at the end produces the table. Several paths check m_dataSource.Version and add columns or joins
 * for newer server versions only. Two kinds of helper read rows directly: the modules reader
 * decodes a bit field per row, and the LoadTable pair copies a whole table and can then filter it.
 * Both return null when the source table is not found.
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

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region Sql2k - 2k5 Specific

        private OfflineDataTable LoadSysCredentials2005()
        {
            // The three conditions are ANDed, so only value rows with class 28, subobject_id 0 and
            // value_number 1 reach the value read that supplies credential_identity.
            var predicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
                    new ConstExpression(28)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("subobject_id"),
                    new ConstExpression(0)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"),
                    new ConstExpression(1))
            };

            var readSysObjValuesForCredentials =
                ReadSysObjValuesStringDefinition2005(new LogicalBinaryOperator(LogicalOperation.And, predicates));

            // Declared as the base Evaluator because it is replaced by a join below on 2008 and
            // later.
            Evaluator whereEval = new WhereEvaluator(SysClsObjs,
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
                    new ConstExpression(57)));

            // Names prefixed "co." refer to the left input and "ov." to the right input of the
            // final join, matching the aliases given to its JoinConfigurator.
            var columns = new List<ColumnSelector>
            {
                new ColumnSelector("co.id", "credential_id"),
                new ColumnSelector("co.name", "name"),
                new ColumnSelector("ov.value", "credential_identity"),
                new ColumnSelector("co.created", "create_date"),
                new ColumnSelector("co.modified", "modify_date")
            };

            // On 2008 and later, a join is placed between the class filter and the final join, and
            // the output gains target_id. Earlier versions have no target_id column at all.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                // Left join that lists id and intprop against depid and class. It keeps every
                // column of the filtered rows and adds r.indepid as target_id. Rows with no match
                // are still kept, as a left join does.
                Evaluator readVwSingleClassRef = new JoinEvaluator(whereEval, SysSingleObjRefs2005,
                    new JoinConfigurator(JoinType.Left, new[] {"id", "intprop"},
                        new[] {"depid", "class"}, "co", "r",
                        new[] {new ColumnSelector("co.*"), new ColumnSelector("r.indepid", "target_id")}));
                whereEval = readVwSingleClassRef;
                // target_id is reached through alias co because the intermediate result already
                // carries it under that name.
                columns.Add(new ColumnSelector("co.target_id", "target_id"));
            }

            // Left join on id = object_id, so a credential with no matching value row still
            // appears in the result.
            var joinEvaluatorCredentials = new JoinEvaluator(whereEval, readSysObjValuesForCredentials,
                new JoinConfigurator(JoinType.Left, "id", "object_id", "co", "ov", columns));

            return joinEvaluatorCredentials.GetResult();
        }

        #endregion

        #region Sql2k8 Specific

        /// <summary>
        /// Keeps class 63 rows of SysClsObjs and returns only their id, renamed provider_id, and
        /// name.
        /// </summary>
        private OfflineDataTable LoadSysCryptographicProviders2008()
        {

            var whereClassEval = new WhereEvaluator(SysClsObjs, new ComparisonPredicate(ComparisonOperator.Equals,
                new ColumnExpression("class"), new ConstExpression(63)));

            var evalSelect = new SelectEvaluator(whereClassEval, new ColumnSelector("id", "provider_id"),
                new ColumnSelector("name"));

            return evalSelect.GetResult();
        }

        #endregion

        #region 2k-2k12 Specific

        /// <summary>
        /// Read sys schobj data table in order to create data table for modules
        /// </summary>
        private OfflineDataTable ReadSysSchObjsTableForModules()
        {
            // A null return here means the table is absent, and the method then returns null
            // instead of an empty table.
            var tableSchObj = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysschobjs]");
            if (tableSchObj != null)
            {
                var dataTable = new OfflineDataTable();
                dataTable.Columns.Add(new SimpleDataColumn("id", ColumnType.IntColumn));
                dataTable.Columns.Add(new SimpleDataColumn("uses_ansi_nulls", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("uses_quoted_identifier", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("is_schema_bound", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("uses_database_collation", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("is_recompiled", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("null_on_null_input", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("encrypted", ColumnType.BoolColumn));
                dataTable.Columns.Add(new SimpleDataColumn("type", ColumnType.StringColumn));

                // The schema depends on version. uses_native_compilation exists only from 2014, so
                // callers on older versions must not read it.
                if (m_dataSource.Version >= SqlServerVersion.Sql2014)
                {
                    dataTable.Columns.Add(new SimpleDataColumn("uses_native_compilation", ColumnType.BoolColumn));
                }

                using (var schObjDataReader = m_dataSource.GetTableReader(tableSchObj))
                {
                    while (schObjDataReader.Read())
                    {
                        var schObjRow = schObjDataReader.CurrentRow;
                        // Fields are read by ordinal: 6 is the type string, 8 a byte, 7 a sub id,
                        // and later 1 the id and 5 the bit field. The casts throw if a field has
                        // another SQL type, and .Value throws on a SQL null.
                        var typeField = ((System.Data.SqlTypes.SqlString) schObjRow[6].GetValue()).Value;
                        var subTypeField = ((System.Data.SqlTypes.SqlByte) schObjRow[8].GetValue()).Value;
                        var subId = ((System.Data.SqlTypes.SqlInt32) schObjRow[7].GetValue()).Value;

                        // Rows whose byte at ordinal 8 equals 100 are skipped entirely.
                        if (subTypeField != 100)
                        {
                            // Array.BinarySearch only works if sqlModulesTypes is sorted. A row
                            // also qualifies when its type is "R " or "D " with sub id 0, so "D "
                            // with sub id 5 is dropped unless it is in the array.
                            if (Array.BinarySearch(sqlModulesTypes, typeField) >= 0 ||
                                ((typeField == "R " || typeField == "D ") && subId == 0))
                            {
                                var dataRow = dataTable.NewRow();
                                dataRow["id"] = ((System.Data.SqlTypes.SqlInt32) schObjRow[1].GetValue()).Value;
                                dataRow["type"] = typeField;

                                // Each flag tests one bit. For example, info 196608 is 65536 +
                                // 131072, so encrypted and is_schema_bound are true and the rest
                                // are false.
                                var infoField = ((System.Data.SqlTypes.SqlInt32) schObjRow[5].GetValue()).Value;
                                dataRow["encrypted"] = ((infoField & 65536) > 0);
                                dataRow["is_schema_bound"] = ((infoField & 131072) > 0);
                                dataRow["uses_ansi_nulls"] = ((infoField & 262144) > 0);
                                dataRow["uses_quoted_identifier"] = ((infoField & 524288) > 0);
                                dataRow["uses_database_collation"] = ((infoField & 1048576) > 0);
                                dataRow["null_on_null_input"] = ((infoField & 2097152) > 0);
                                dataRow["is_recompiled"] = ((infoField & 4194304) > 0);

                                if (m_dataSource.Version >= SqlServerVersion.Sql2014)
                                {
                                    // Bit 512 is decoded only when the matching column was added
                                    // above, keeping row and schema in step.
                                    dataRow["uses_native_compilation"] = ((infoField & 512) > 0);
                                }

                                dataTable.Rows.Add(dataRow);
                            }
                        }
                    }
                }
                return dataTable;
            }
            return null;
        }

        #endregion

        #region SQL2K-SQL2K12

        private static OfflineDataTable LoadTable(TDataSource database, string tableName, Predicate predicate)
        {
            // Copies the whole table first and then filters the copy in memory.
            return new WhereEvaluator(LoadTable(database, tableName), predicate).GetResult();
        }

        /// <summary>
        /// Column metadata is converted from the source table, so the ordinal i used below lines up
        /// with the field order of each row.
        /// </summary>
        private static OfflineDataTable LoadTable(TDataSource database, string tableName)
        {
            var table = OfflineDataReaderHelper.GetTable(database, tableName);
            if (table != null)
            {
                var offlineDataTable = new OfflineDataTable();
                offlineDataTable.Columns.AddRange(OfflineDataReaderHelper.ConvertColumns(table.Columns));
                using (var tableReader = database.GetTableReader(table))
                {
                    while (tableReader.Read())
                    {
                        var row = tableReader.CurrentRow;
                        var dataRow = offlineDataTable.NewRow();
                        // The row is enumerated with foreach, so i tracks the current field's
                        // ordinal by hand.
                        var i = 0;
                        foreach (var field in row)
                        {
                            dataRow[i] = OfflineDataReaderHelper.GetValue(field);
                            i++;
                        }
                        offlineDataTable.Rows.Add(dataRow);
                    }
                }
                return offlineDataTable;
            }
            return null;
        }

        #endregion

        #region Sql2000 - Sql2005/2008 specific

        private OfflineDataTable LoadObjectsMetadata2005(bool listOnly)
        {
            // Keeps every object except type "D " with a nonzero parent_object_id, because the Or
            // passes a row if either test holds.
            var whereExpressionSys = new WhereEvaluator(SysObjects,
                new LogicalBinaryOperator(LogicalOperation.Or,
                    new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("type"),
                        new ConstExpression("D ")),
                    new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("parent_object_id"),
                        new ConstExpression(0))));

            // Selects class 1, minor_id 0 extended properties named
            // microsoft_database_tools_support. These mark objects that the next join flags.
            var predicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
                    new ConstExpression(1)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("minor_id"),
                    new ConstExpression(0)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("name"),
                    new ConstExpression("microsoft_database_tools_support")),
            };

            var whereExpressionExtendedProps = new WhereEvaluator(SysExtendedProperties,
                new LogicalBinaryOperator(LogicalOperation.And, predicates));

            var columns = new List<ColumnSelector> { new ColumnSelector("objects.*") };


            // ext_system_prop is computed from the right side of the join: 0 when major_id is
            // null, meaning no matching property after the left join, and 1 otherwise.
            columns.Add(
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Right,
                        new SimpleCaseUnaryExpression(
                            new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("major_id"),
                                new ConstExpression(DBNull.Value)), new ConstExpression(0), new ConstExpression(1))),
                    "ext_system_prop", ColumnType.IntColumn));

            // The left join keeps all filtered objects. Its output is every object column plus
            // ext_system_prop.
            var joinEvaluatorSys = new JoinEvaluator(whereExpressionSys, whereExpressionExtendedProps,
                new JoinConfigurator(JoinType.Left, "object_id", "major_id", "objects", "extprops", columns));

            // The list is rebuilt for the schema join, where "objects." now names the output of
            // the first join.
            columns = new List<ColumnSelector>
            {
                new ColumnSelector("objects.object_id", "id_of_object")
            };

            if (listOnly)
            {
                columns.Add(new ColumnSelector("objects.name", "name_of_object"));
                columns.Add(new ColumnSelector("objects.schema_id", "schema_id"));
                columns.Add(new ColumnSelector("schemas.name", "schema_name"));
                columns.Add(new ColumnSelector("objects.type", "object_type"));
            }
            else
            {
                columns.Add(new ColumnSelector("objects.is_ansi_nulls_on", "is_ansi_nulls_on"));
                columns.Add(new ColumnSelector("objects.is_quoted_identifiers_on", "is_quoted_identifiers_on"));
                columns.Add(new ColumnSelector("objects.is_published", "is_published"));
                columns.Add(new ColumnSelector("objects.is_schema_published", "is_schema_published"));
                columns.Add(new ColumnSelector("objects.principal_id", "principal_id"));
                columns.Add(new ColumnSelector("objects.create_date", "create_date"));
            }

            if (listOnly)
            {
                // For types other than "SQ", is_system_object becomes 1 when ext_system_prop
                // exceeds it, and otherwise keeps its value. Type "SQ" always keeps its value.
                // Example: ext_system_prop 1 with is_system_object 0 gives 1.
                columns.Add(new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new SimpleCaseUnaryExpression(
                            new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("type"),
                                new ConstExpression("SQ")),
                            new SimpleCaseUnaryExpression(
                                new ComparisonPredicate(ComparisonOperator.Greater,
                                    new ColumnExpression("ext_system_prop"),
                                    new ColumnExpression("is_system_object")),
                                new ConstExpression(1), new ColumnExpression("is_system_object")),
                            new ColumnExpression("is_system_object"))), "is_system_object", ColumnType.IntColumn));
            }
            else
            {
                columns.Add(new ColumnSelector("objects.parent_object_id", "parent_id"));
                columns.Add(new ColumnSelector("objects.is_trigger_disabled", "is_trigger_disabled"));
            }

            // The inner join drops any object whose schema_id has no row in SysSchemas2005.
            var joinEvaluatorSchemas = new JoinEvaluator(joinEvaluatorSys, SysSchemas2005,
                new JoinConfigurator(JoinType.Inner, "schema_id", "schema_id", "objects", "schemas", columns));

            // List mode returns the schema join directly. Otherwise the evaluator is wrapped
            // twice, adding parent_name from parent_id and then principal_name from principal_id,
            // and GetResult runs once on the outermost wrapper.
            return listOnly
                ? joinEvaluatorSchemas.GetResult()
                : AddPrincipalName2005(AddParentName2005(joinEvaluatorSchemas, "parent_id", "parent_name"), "principal_id",
                    "principal_name").GetResult();
        }

        #endregion
    }
}
