/*
 * Builds SQL 2005-style results for several catalog views (module bodies, service queues, routes
 * and a queue summary) by chaining evaluators over base tables. Each method fills a list of column
 * selectors, joins or filters its sources with JoinEvaluator and WhereEvaluator, and calls
 * GetResult to produce an OfflineDataTable. Checks on m_dataSource.Version add columns that exist
 * only on newer servers. LoadSysRoutes2005 alone reads raw rows from a table reader into a
 * hand-built table before joining. The other methods read from properties such as SysSqlModules,
 * SysObjects, SysServiceQueues, SysRoutes2005 and SysIndexes, and add name columns through the
 * AddSchemaName2005, AddPrincipalName2005 and AddFilegroupName2005 helpers.
 */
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
using ColumnType = SelsaRen.Common.Scripting.Types.ColumnType;

namespace SelsaRen.Common.OfflineMetadata
{
    /// <summary>
    /// Handles sys views retrieval and unifying from different SQL versions
    /// </summary>
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// With inverted false the predicate is "type in the list OR (type = 'D ' AND
        /// parent_object_id &lt;&gt; 0)". With inverted true it passes inverted to the InPredicate,
        /// adds 'D ' to the list and uses the parent_object_id = 0 branch instead. Adding 'D ' only
        /// in the inverted case means a negated list test cannot admit type D rows, so whether a D
        /// row passes depends only on the parent_object_id branch.
        /// </summary>
        private static Predicate GetIsConstraintOrTriggerPredicate(bool inverted)
        {
            var bypass = new List<Expression>();

            // Single-letter codes carry a trailing space because the type column is two characters
            // wide, so "C" alone would never compare equal.
            bypass.Add(new ConstExpression("C "));
            bypass.Add(new ConstExpression("F "));
            bypass.Add(new ConstExpression("PK"));
            bypass.Add(new ConstExpression("TA"));
            bypass.Add(new ConstExpression("TR"));

            if (inverted)
                bypass.Add(new ConstExpression("D "));

            Predicate result = new InPredicate(new ColumnExpression("type"), bypass, inverted);

            // Matches D rows that have no parent object (parent_object_id of 0).
            var p0 = new LogicalBinaryOperator(LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("D ")),
                    new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("parent_object_id"), new ConstExpression(0)));

            // Matches D rows that are attached to a parent object; this is the branch used when
            // inverted is false.
            var p1 = new LogicalBinaryOperator(LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("D ")),
                    new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("parent_object_id"), new ConstExpression(0)));

            var primary = inverted ? p0 : p1;

            result = new LogicalBinaryOperator(LogicalOperation.Or, result, primary);

            return result;
        }

        #region sysschobjs equivalent

        /* sys.bodies compatibility views for SQL 2005
         */
        OfflineDataTable LoadBodies2005()
        {
            var cs = new List<ColumnSelector>();

            cs.Add(new ColumnSelector("object_id", "id_of_object"));

            // Maps encrypted = true to 1 and any other value, including null, to 0, and the
            // selector stores the result as a bool column.
            var caseExpression = new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("encrypted"), new ConstExpression(true)), new ConstExpression(1),
                new ConstExpression(0));

            cs.Add(new ColumnSelector(caseExpression, "is_encrypted", ColumnType.BoolColumn));
            cs.Add(new ColumnSelector("definition", "definition"));
            cs.Add(new ColumnSelector("uses_ansi_nulls", "uses_ansi_nulls"));
            cs.Add(new ColumnSelector("uses_quoted_identifier", "uses_quoted_identifier"));
            cs.Add(new ColumnSelector("is_schema_bound", "is_schema_bound"));
            cs.Add(new ColumnSelector("uses_database_collation", "uses_database_collation"));
            cs.Add(new ColumnSelector("is_recompiled", "is_recompiled"));
            cs.Add(new ColumnSelector("null_on_null_input", "null_on_null_input"));
            // A null execute_as_principal_id becomes -1, so callers can test for -1 instead of
            // handling nulls.
            cs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("execute_as_principal_id"), -1), "execute_as_principal_id", ColumnType.IntColumn));

            // uses_native_compilation is selected only on SQL 2014 or later. On older servers the
            // result has no such column.
            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                cs.Add(new ColumnSelector("uses_native_compilation", "uses_native_compilation"));
            }

            return new SelectEvaluator(SysSqlModules, cs).GetResult();
        }

        /* sys.service_queues compatibility views for SQL 2005
         */
        private OfflineDataTable LoadSysServiceQueues2005()
        {
            // Keeps only SysObjects rows of type SQ and left-joins the string values from
            // ReadSysObjValuesStringDefinition2005(12) on object_id. The left join keeps every
            // queue, so a queue with no matching value gets a null activation_procedure.
            Evaluator t1 = new JoinEvaluator(new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("SQ"))),
                ReadSysObjValuesStringDefinition2005(12), new JoinConfigurator(JoinType.Left, "object_id", "object_id", "t1", "t2",
                    new ColumnSelector("t1.*"),
                    new ColumnSelector("t2.value", "activation_procedure")));

            List<ColumnSelector> cs = new List<ColumnSelector>();

            cs.Add(new ColumnSelector("t1.name", "name"));
            cs.Add(new ColumnSelector("t1.object_id", "object_id"));
            cs.Add(new ColumnSelector("t1.principal_id", "principal_id"));
            cs.Add(new ColumnSelector("t1.schema_id", "schema_id"));
            cs.Add(new ColumnSelector("t1.parent_object_id", "parent_object_id"));
            cs.Add(new ColumnSelector("t1.type", "type"));
            cs.Add(new ColumnSelector("t1.create_date", "create_date"));
            cs.Add(new ColumnSelector("t1.modify_date", "modify_date"));
            cs.Add(new ColumnSelector("t1.is_system_object", "is_system_object"));
            cs.Add(new ColumnSelector("t1.is_published", "is_published"));
            cs.Add(new ColumnSelector("t1.is_schema_published", "is_schema_published"));
            // Left in this join is t1, the queue rows built above, so intprop comes from that side
            // and is converted to int as max_readers.
            cs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.IntColumn, new ColumnExpression("intprop"))), "max_readers",
                ColumnType.IntColumn));
            cs.Add(new ColumnSelector("t1.activation_procedure", "activation_procedure"));
            // indepid comes from the object-reference rows joined below on object_id = depid.
            // Queues without a matching reference get null here.
            cs.Add(new ColumnSelector("t2.indepid", "execute_as_principal_id"));

            // Each flag is one bit of t1.status, ANDed with a mask and typed as bool. For example,
            // status 768 (256 + 512) sets is_activation_enabled and is_receive_enabled and clears
            // the enqueue and retention flags.
            cs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(256),
                ColumnType.BoolColumn)), "is_activation_enabled", ColumnType.BoolColumn));

            cs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(512),
                ColumnType.BoolColumn)), "is_receive_enabled", ColumnType.BoolColumn));

            cs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1024),
                ColumnType.BoolColumn)), "is_enqueue_enabled", ColumnType.BoolColumn));

            cs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(2048),
                ColumnType.BoolColumn)), "is_retention_enabled", ColumnType.BoolColumn));

            // Bit 67108864 (2^26) is read as is_poison_message_handling_enabled only on SQL 2012
            // or later, which matches the versions where the output includes that column.
            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                cs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(67108864), ColumnType.BoolColumn)),
                    "is_poison_message_handling_enabled", ColumnType.BoolColumn));
            }

            var oi = ReadSysSingleObjRefsTable(22, -1, 0);

            // Left join from the queues to the reference rows, matching object_id to depid. Every
            // queue stays in the result even when no reference exists.
            Evaluator t3 = new JoinEvaluator(t1, oi, new JoinConfigurator(JoinType.Left, "object_id", "depid", "t1", "t2", cs));

            return t3.GetResult();
        }

        #endregion

        /* sys.routes compatibility views for SQL 2005
         */
        private OfflineDataTable LoadSysRoutes2005()
        {
            // The table schema is built first so that the method still returns a correctly shaped,
            // empty table when the source table is absent.
            var r = new OfflineDataTable();

            r.Name = "sys.partitions";
            r.Columns.Add(new SimpleDataColumn("name", ColumnType.StringColumn));
            r.Columns.Add(new SimpleDataColumn("route_id", ColumnType.IntColumn));
            r.Columns.Add(new SimpleDataColumn("remote_service_name", ColumnType.StringColumn));
            r.Columns.Add(new SimpleDataColumn("broker_instance", ColumnType.StringColumn));
            r.Columns.Add(new SimpleDataColumn("lifetime", ColumnType.DateTimeColumn));
            r.Columns.Add(new SimpleDataColumn("address", ColumnType.StringColumn));
            r.Columns.Add(new SimpleDataColumn("mirror_address", ColumnType.StringColumn));

            // GetTable may return null. In that case the empty r is returned unchanged at the end,
            // with no principal_id column because the join is skipped.
            var t = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysrts]");

            if (t != null)
            {
                using (var dr = m_dataSource.GetTableReader(t))
                {
                    while (dr.Read())
                    {
                        // The row is added to r before its fields are filled. Columns that never
                        // appear in the reader keep their default values.
                        var row = r.NewRow();

                        r.Rows.Add(row);

                        foreach (var field in dr.CurrentRow)
                        {
                            // Raw column ids are mapped to named columns. The ids are not in
                            // column order (id 2 is the name, 1 is route_id), and ids outside 1 to
                            // 7 are ignored.
                            switch (field.ColumnId)
                            {
                                case 2:
                                    row["name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 1:
                                    row["route_id"] = ((SqlInt32)field.GetValue()).Value;
                                    break;
                                case 3:
                                    row["remote_service_name"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 4:
                                    row["broker_instance"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 7:
                                    // A null lifetime is stored as DBNull; otherwise the
                                    // SqlDateTime is unwrapped to its DateTime value.
                                    row["lifetime"] = field.IsNull ? DBNull.Value : (object)((SqlDateTime)field.GetValue()).Value;
                                    break;
                                case 5:
                                    row["address"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                                case 6:
                                    row["mirror_address"] = OfflineDataReaderHelper.GetValue(field);
                                    break;
                            }
                        }
                    }
                }

                // The output adds principal_id, taken from indepid in the reference rows, between
                // remote_service_name and broker_instance.
                var cs0 = new List<ColumnSelector>();

                cs0.Add(new ColumnSelector("t1.name", "name"));
                cs0.Add(new ColumnSelector("t1.route_id", "route_id"));
                cs0.Add(new ColumnSelector("t1.remote_service_name", "remote_service_name"));
                cs0.Add(new ColumnSelector("t2.indepid", "principal_id"));
                cs0.Add(new ColumnSelector("t1.broker_instance", "broker_instance"));
                cs0.Add(new ColumnSelector("t1.lifetime", "lifetime"));
                cs0.Add(new ColumnSelector("t1.address", "address"));
                cs0.Add(new ColumnSelector("t1.mirror_address", "mirror_address"));

                // Left join matching route_id to depid in the reference rows, so routes without a
                // reference keep a null principal_id.
                var t0 = new JoinEvaluator(r, ReadSysSingleObjRefsTable(49, -1, 0), new JoinConfigurator(JoinType.Left, "route_id", "depid", "t1", "t2", cs0));

                return t0.GetResult();
            }

            return r;
        }

        OfflineDataTable LoadRoutes2005()
        {
            var selectors = new List<ColumnSelector>();

            selectors.Add(new ColumnSelector("route_id"));
            selectors.Add(new ColumnSelector("name", "route_name"));
            // Nulls are replaced with -1 for integer ids and with an empty string for text
            // columns. lifetime and route_id are passed through without null replacement.
            selectors.Add(IsNullExpression.CreateColumnSelector("principal_id", -1, ColumnType.IntColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector("remote_service_name", "", ColumnType.StringColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector("broker_instance", "", ColumnType.StringColumn));
            selectors.Add(new ColumnSelector("lifetime"));
            selectors.Add(IsNullExpression.CreateColumnSelector("address", "", ColumnType.StringColumn));
            selectors.Add(IsNullExpression.CreateColumnSelector("mirror_address", "", ColumnType.StringColumn));

            Evaluator t0 = new SelectEvaluator(SysRoutes2005, selectors);

            // Appends a principal_name column that AddPrincipalName2005 derives from principal_id.
            t0 = AddPrincipalName2005(t0, "principal_id", "principal_name");

            return t0.GetResult();
        }

        #region sys.service_queues/sys.service_message_types compatibility views for SQL 2005

        /* sys.service_queue compatibility view for SQL 2005
         */
        private OfflineDataTable LoadQueues2005_2008_2012()
        {
            // Inner join of the queues with SysObjects rows of type IT whose parent_object_id
            // equals the queue's object_id. A queue with no such row is dropped. table_id holds
            // that IT row's object_id for the index join below.
            Evaluator t0 = new JoinEvaluator(SysServiceQueues, new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("IT"))),
                new JoinConfigurator(JoinType.Inner, "object_id", "parent_object_id", "t1", "t2", new ColumnSelector("t1.*"),
                    new ColumnSelector("t2.object_id", "table_id")));

            var cs0 = new List<ColumnSelector>();

            cs0.Add(new ColumnSelector("t1.object_id", "queue_id"));
            cs0.Add(new ColumnSelector("t1.name", "queue_name"));
            cs0.Add(new ColumnSelector("t1.schema_id", "schema_id"));

            // Reads principal_id from the left (queue) side and replaces a null with -1. The same
            // pattern maps a null activation_procedure to an empty string and a null
            // execute_as_principal_id to -1.
            cs0.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "principal_id", -1, ColumnType.IntColumn));
            cs0.Add(new ColumnSelector("t1.max_readers", "max_readers"));

            cs0.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "activation_procedure", "", ColumnType.StringColumn));

            cs0.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "execute_as_principal_id", -1, ColumnType.IntColumn));
            cs0.Add(new ColumnSelector("t1.is_activation_enabled", "is_activation_enabled"));
            cs0.Add(new ColumnSelector("t1.is_receive_enabled", "is_receive_enabled"));
            cs0.Add(new ColumnSelector("t1.is_enqueue_enabled", "is_enqueue_enabled"));
            cs0.Add(new ColumnSelector("t1.is_retention_enabled", "is_retention_enabled"));

            cs0.Add(new ColumnSelector("t1.create_date", "create_date"));
            // data_space_id comes from the right side of the index join below and stays null when
            // no index row matches.
            cs0.Add(new ColumnSelector("t2.data_space_id", "data_space_id"));

            // is_system_object from the queue side is converted to bool.
            cs0.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.BoolColumn, new ColumnExpression("is_system_object"))), "is_system_object", ColumnType.BoolColumn));

            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                cs0.Add(new ColumnSelector("t1.is_poison_message_handling_enabled", "is_poison_message_handling_enabled"));
            }

            // Left join from table_id to SysIndexes rows with index_id below 2, which are the heap
            // (0) and clustered (1) entries. Each table should have at most one of these, so rows
            // are not expected to multiply.
            Evaluator t1 = new JoinEvaluator(t0, new WhereEvaluator(SysIndexes, new ComparisonPredicate(ComparisonOperator.Less, new ColumnExpression("index_id"), new ConstExpression(2))),
                new JoinConfigurator(JoinType.Left, "table_id", "object_id", "t1", "t2", cs0));

            // The name columns are added in order. Each call wraps the previous evaluator and
            // needs its id column to be present already.
            t1 = AddSchemaName2005(t1, "schema_id", "schema_name");
            t1 = AddPrincipalName2005(t1, "principal_id", "principal_name");
            t1 = AddPrincipalName2005(t1, "execute_as_principal_id", "execute_as_principal_name");

            // A fresh selector list holding only "*" is used so that the final select keeps every
            // column, including those added by the name helpers.
            cs0 = new List<ColumnSelector>();

            cs0.Add(new ColumnSelector("*"));

            // The filegroup name is added before the final select-all, so data_space_name appears
            // in the result.
            t1 = AddFilegroupName2005(t1, "data_space_id", "data_space_name");
            t1 = new SelectEvaluator(t1, cs0);

            return t1.GetResult();
        }

        #endregion
    }
}
