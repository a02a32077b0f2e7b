/*
 * Rebuilds several catalog views offline (trigger events, synonyms, service contract usages,
 * remote service bindings, check and default constraints, contract message usages) by chaining
 * evaluators over base tables. Each loader follows the same pattern: filter rows with a
 * WhereEvaluator, pick and rename columns with ColumnSelector lists, and join inputs with a
 * JoinConfigurator. The aliases passed to a JoinConfigurator must match the "x." prefixes used in
 * its selectors. Boolean flags are computed by AND-ing a status or value column with a bit mask.
 * The loaders don't call one another; they share m_dataSource, the SysObjects and SysEvents
 * members and the Read… helpers, and each ends with GetResult to produce a table.
 */
using SelsaRen.Common.OfflineMetadata;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Builds the trigger event table by combining two branches of the filtered object values
        /// with description rows read from an embedded resource, then sorts the result by object_id
        /// and type.
        /// </summary>
        private OfflineDataTable LoadSysTriggerEvents2008_2012_2014()
        {
            OfflineDataTable sysTriggerEvents = new OfflineDataTable();
            sysTriggerEvents.Columns.Add(new SimpleDataColumn("type", ColumnType.IntColumn));
            sysTriggerEvents.Columns.Add(new SimpleDataColumn("type_desc", ColumnType.StringColumn));

            // This resource is the default for any version that is neither Sql2012 nor at or above
            // Sql2014.
            string inputStreamName = "SelsaRen.Common.OfflineMetadata.SystemObjects.TriggerEventDescriptions2008";

            // Sql2012 gets its own resource, and the >= test sends Sql2014 and every later enum
            // value to the 2014 resource, so this relies on the enum being declared in release
            // order.
            if (m_dataSource.Version == SqlServerVersion.Sql2012)
            {
                inputStreamName = "SelsaRen.Common.OfflineMetadata.SystemObjects.TriggerEventDescriptions2012";
            }
            else if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                inputStreamName = "SelsaRen.Common.OfflineMetadata.SystemObjects.TriggerEventDescriptions2014";
            }
            #region Load sys triggers descriptions

            // If the resource is missing, the stream is null and the description table stays
            // empty; the later inner join on type then returns no rows.
            Stream loadedXmlStream = Assembly.GetAssembly(typeof(SysViews<TDataSource>)).GetManifestResourceStream(inputStreamName);
            if (null != loadedXmlStream)
            {
                StreamReader streamReader = new StreamReader(loadedXmlStream);

                while (!streamReader.EndOfStream)
                {
                    // Each line must hold an integer and a text field separated by a tab, and
                    // fields after the second are ignored. A line with no tab fails when it
                    // indexes lineData[1], and an empty line makes int.Parse throw.
                    string[] lineData = streamReader.ReadLine().Split('\t');
                    sysTriggerEvents.Rows.Add(int.Parse(lineData[0], CultureInfo.InvariantCulture), lineData[1]);
                }
                // Closing the reader also closes the resource stream it wraps.
                streamReader.Close();
            }
            #endregion

            // Both conditions must hold, so only class-70 rows whose value_number is not 100 reach
            // the trigger branches.
            List<Predicate> idPredicates = new List<Predicate>();
            idPredicates.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(70)));
            idPredicates.Add(new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("value_number"), new ConstExpression(100)));

            LogicalBinaryOperator finalPredicate = new LogicalBinaryOperator(LogicalOperation.And, idPredicates);
            // retrieve event classes values
            Evaluator eventOtherEsementsEvaluator = ReadSysObjValuesStringDefinition2005(finalPredicate);
            // trigger events names have subobject_id > 10000 in [sys].[sysobjvalues] table
            #region load system trigger names values

            WhereEvaluator filterTriggerColumns = new WhereEvaluator(SysEvents
                , new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_trigger_event")
                , new ConstExpression(true)));

            // The two filters split the same value rows by subobject_id. A row whose subobject_id
            // is exactly 10000 passes neither filter, so it drops out of the result.
            Evaluator filterSysTriggerValues = new WhereEvaluator(eventOtherEsementsEvaluator
                , new ComparisonPredicate(ComparisonOperator.Greater, new ColumnExpression("subobject_id")
                , new ConstExpression(10000)));

            // find object_id for each event
            WhereEvaluator filterSysTriggerValues2 = new WhereEvaluator(eventOtherEsementsEvaluator
                , new ComparisonPredicate(ComparisonOperator.Less, new ColumnExpression("subobject_id")
                , new ConstExpression(10000)));
            #region select tables withing join evaluator

            // Branch for subobject_id below 10000: subobject_id is renamed to type, which gives
            // the same object_id, type, value shape as the joined branch and lets the union line
            // up.
            List<ColumnSelector> tableSelector = new List<ColumnSelector>();
            tableSelector.Add(new ColumnSelector("object_id"));
            tableSelector.Add(new ColumnSelector("subobject_id", "type"));
            tableSelector.Add(new ColumnSelector("value"));
            // from values
            SelectEvaluator selectTriggerValues = new SelectEvaluator(filterSysTriggerValues2, tableSelector);

            // Branch for subobject_id above 10000: object_id and type come from the trigger-event
            // rows of SysEvents (alias e), and value comes from the value rows (alias t).
            List<ColumnSelector> sysTriggerSelector = new List<ColumnSelector>();
            // from join of values and triggers
            sysTriggerSelector.Add(new ColumnSelector("e.object_id", "object_id"));
            sysTriggerSelector.Add(new ColumnSelector("e.type", "type"));
            sysTriggerSelector.Add(new ColumnSelector("t.value", "value"));

            JoinConfigurator sysTriggersJoinEvents
                = new JoinConfigurator(JoinType.Inner, "object_id", "object_id", "t", "e"
                , sysTriggerSelector);

            // The variable is reused, so from here on it holds the joined branch rather than the
            // plain filter.
            filterSysTriggerValues = new JoinEvaluator(filterSysTriggerValues, filterTriggerColumns
                , sysTriggersJoinEvents);
            #endregion

            // Selectors for the final join, in which the union is aliased e and the description
            // table is aliased t.
            tableSelector = new List<ColumnSelector>();
            tableSelector.Add(new ColumnSelector("e.object_id", "object_id"));
            tableSelector.Add(new ColumnSelector("e.type", "type"));
            // from trigger event descriptions
            tableSelector.Add(new ColumnSelector("t.type_desc", "type_desc"));
            // The expression is evaluated on the left (union) row. Bit 1 of value becomes
            // is_first; for example, value 3 gives true, and value 2 gives false.
            tableSelector.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left
                , new ConvertExpression(ColumnType.BoolColumn, (new BitwiseBinaryExpression(BitwiseBinaryOperation.And
                , new ColumnExpression("value"), new ConstExpression(1), ColumnType.BoolColumn))))
                , "is_first", ColumnType.BoolColumn));

            // 1 << 1 is 2, so bit 2 of value becomes is_last; value 3 sets both flags, and value 2
            // sets only is_last.
            tableSelector.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left
                , new ConvertExpression(ColumnType.BoolColumn, (new BitwiseBinaryExpression(BitwiseBinaryOperation.And
                , new ColumnExpression("value"), new ConstExpression(1 << 1), ColumnType.BoolColumn))))
                , "is_last", ColumnType.BoolColumn));

            #region make join of variables and events descriptions
            // The inner join on type keeps only event types that appear in the loaded description
            // resource.
            JoinConfigurator nameJoin = new JoinConfigurator(JoinType.Inner, "type", "type", "e", "t", tableSelector);
            OfflineDataTable sysTriggerEventsFinal = new JoinEvaluator(new UnionEvaluator(selectTriggerValues, filterSysTriggerValues), sysTriggerEvents, nameJoin).GetResult();
            #endregion

            // at this point system event definition creation is done
            #endregion
            return new OrderByEvaluator(sysTriggerEventsFinal
                , new OrderByConfigurator(new OrderByExpression(true, "object_id"), new OrderByExpression(true, "type")))
                .GetResult();
        }

        /// <summary>
        /// Returns SN objects with their base object name taken from the object-value rows that
        /// ReadSysObjValuesStringDefinition2005(4) returns.
        /// </summary>
        private OfflineDataTable LoadSysSynonyms2005()
        {
            // The constant is two letters with no padding, unlike the "C " and "D " tests below.
            ComparisonPredicate cp = new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("SN"));
            //create column evaluators sys.sysobjects columns
            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("o.object_id", "object_id"));
            columns.Add(new ColumnSelector("o.name", "name"));
            columns.Add(new ColumnSelector("o.principal_id", "principal_id"));
            columns.Add(new ColumnSelector("o.schema_id", "schema_id"));
            columns.Add(new ColumnSelector("v.value", "base_object_name"));
            columns.Add(new ColumnSelector("o.create_date", "create_date"));

            // The left join keeps a synonym even when no value row matches its object_id.
            return new JoinEvaluator(new WhereEvaluator(SysObjects, cp), ReadSysObjValuesStringDefinition2005(4), new JoinConfigurator(JoinType.Left, "object_id", "object_id", "o", "v", columns)).GetResult();
        }

        /// <summary>
        /// Renames depid and indepid from the class-19 multi-object references into the two id
        /// columns of the view.
        /// </summary>
        private OfflineDataTable LoadSysServiceContractUsages2005() {
            ColumnSelector[] columns = new ColumnSelector[2];
            columns[0] = new ColumnSelector("depid", "service_id");
            columns[1] = new ColumnSelector("indepid", "service_contract_id");

            return new SelectEvaluator(ReadSysMultiObjRefs2005(19), columns).GetResult();
        }

        /// <summary>
        /// Builds remote service bindings in two left joins, so a binding row survives even when
        /// either reference is missing.
        /// </summary>
        private OfflineDataTable LoadSysRemoteServiceBindings2005() {
            List<ColumnSelector> selectors = new List<ColumnSelector>();

            selectors.Add(new ColumnSelector("r.name", "name"));
            selectors.Add(new ColumnSelector("r.id", "remote_service_binding_id"));
            selectors.Add(new ColumnSelector("p.indepid", "principal_id"));
            selectors.Add(new ColumnSelector("r.remsvc", "remote_service_name"));
            selectors.Add(new ColumnSelector("r.scid", "service_contract_id"));
            // Bit 1 of the binding's status is read from the left (sysremsvcbinds) row to give
            // is_anonymous_on.
            selectors.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConvertExpression(ColumnType.BoolColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn))), "is_anonymous_on", ColumnType.BoolColumn));
            // Joins on r.id = p.depid, so principal_id is the indepid of the class-48 reference
            // for that binding.
            JoinConfigurator methodJunc = new JoinConfigurator(JoinType.Left, "id", "depid", "r", "p", selectors);
            JoinEvaluator tempJunction = new JoinEvaluator(LoadTable(m_dataSource, "[sys].[sysremsvcbinds]"), ReadSysSingleObjRefsTable(48, -1, 0), methodJunc);

            selectors = new List<ColumnSelector>();
            // r.* carries every column produced by the first join, which lets the second join key
            // on its renamed remote_service_binding_id column.
            selectors.Add(new ColumnSelector("r.*"));
            selectors.Add(new ColumnSelector("m.indepid", "remote_principal_id"));
            methodJunc = new JoinConfigurator(JoinType.Left, "remote_service_binding_id", "depid", "r", "m", selectors);

            // remote_principal_id comes from the class-24 reference with a matching depid.
            return new JoinEvaluator(tempJunction, ReadSysSingleObjRefsTable(24, -1, 0), methodJunc).GetResult();
        }

        /// <summary>
        /// Returns check constraints with their definitions and flags taken from bits of the status
        /// column.
        /// </summary>
        private OfflineDataTable LoadSysCheckConstraints2005()
        {
            //get sysobjects where type is C for constraint
            WhereEvaluator tempFilter = new WhereEvaluator(SysObjects, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("C ")));
            //create column evaluators for two tables
            //sys.sysobjects
            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("o.object_id", "object_id"));
            columns.Add(new ColumnSelector("o.name", "name"));
            columns.Add(new ColumnSelector("o.parent_object_id", "parent_object_id"));
            columns.Add(new ColumnSelector("o.intprop", "parent_column_id"));
            columns.Add(new ColumnSelector("d.definition", "definition"));
            //sys.sysobjects
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(256), ColumnType.BoolColumn)), "is_disabled", ColumnType.BoolColumn));
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(512), ColumnType.BoolColumn)), "is_not_for_replication", ColumnType.BoolColumn));
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1024), ColumnType.BoolColumn)), "is_not_trusted", ColumnType.BoolColumn));
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(4), ColumnType.BoolColumn)), "is_system_named", ColumnType.BoolColumn));
            // For example, a status of 1048580 (1048576 + 4) sets is_system_named and
            // uses_database_collation and leaves the other three flags false.
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1048576), ColumnType.BoolColumn)), "uses_database_collation", ColumnType.BoolColumn));

            // The inner join drops any constraint that has no definition row for its object_id.
            return new JoinEvaluator(tempFilter, ReadSysObjValuesStringDefinition2005(null), new JoinConfigurator(JoinType.Inner, "object_id", "object_id", "o", "d", columns)).GetResult();
        }

        /// <summary>
        /// Returns default constraints that are bound to a parent object, with their definitions.
        /// </summary>
        private OfflineDataTable LoadSysDefaultConstraints2005()
        {
            //get sysobjects where type is D for default constraint and it has a parent
            LogicalBinaryOperator operators = new LogicalBinaryOperator(LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("D ")), new ComparisonPredicate(ComparisonOperator.Greater, new ColumnExpression("parent_object_id"), new ConstExpression(0)));
            // The parent_object_id > 0 test excludes both 0 and negative ids, so defaults with no
            // parent are not returned.
            WhereEvaluator tempFilter = new WhereEvaluator(SysObjects, operators);
            //create column evaluators
            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("o.object_id", "object_id"));
            columns.Add(new ColumnSelector("o.name", "name"));
            columns.Add(new ColumnSelector("o.parent_object_id", "parent_object_id"));
            columns.Add(new ColumnSelector("o.intprop", "parent_column_id"));
            columns.Add(new ColumnSelector("d.definition", "definition"));

            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(4), ColumnType.BoolColumn)), "is_system_named", ColumnType.BoolColumn));

            // As with check constraints, the inner join requires a definition row, and the
            // trailing space in "D " must match the stored type.
            return new JoinEvaluator(tempFilter, ReadSysObjValuesStringDefinition2005(null), new JoinConfigurator(JoinType.Inner, "object_id", "object_id", "o", "d", columns)).GetResult();
        }

        /// <summary>
        /// Maps class-20 multi-object references to contract and message type ids, and reads the
        /// direction flags from status.
        /// </summary>
        private OfflineDataTable LoadSysContractMessageUsages2005() {
            ColumnSelector[] columns = new ColumnSelector[4];
            columns[0] = new ColumnSelector("depid", "service_contract_id");
            columns[1] = new ColumnSelector("indepid", "message_type_id");
            // The two flags are independent bits: status 3 sets both, status 2 sets only
            // is_sent_by_target, and status 0 sets neither.
            columns[2] = new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(1), ColumnType.BoolColumn), "is_sent_by_initiator", ColumnType.BoolColumn);
            columns[3] = new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new ColumnExpression("status"), new ConstExpression(2), ColumnType.BoolColumn), "is_sent_by_target", ColumnType.BoolColumn);

            return new SelectEvaluator(ReadSysMultiObjRefs2005(20), columns).GetResult();
        }
    }
}
