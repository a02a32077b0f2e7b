/*
 * Builds offline copies of several catalog-style tables (services, contracts, message types,
 * symmetric keys, event notifications, remote service bindings, contract usages, synonyms and
 * assemblies) by nesting where, select and join evaluators over base tables held by the partial
 * class, such as SysBinObjs and SysSymmetricKeys2005. Each method builds its chain of evaluators,
 * adds name columns through the shared helpers AddPrincipalName2005, AddSchemaName2005 or
 * AddParentNameAndSchema2005, and ends by calling GetResult on the outermost evaluator. Some
 * methods read m_dataSource.Version to decide which columns or filters apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using Internal = SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
        where TDataSource: IOfflineDataSource
    {
        /// <summary>
        /// Keeps the SysBinObjs rows whose class is 23, then left-joins them to two
        /// object-reference tables in turn: the first adds principal_id, and the second adds
        /// service_queue_id. Because both joins are left joins, a filtered row stays in the result
        /// even when a reference table has no matching depid.
        /// </summary>
        private OfflineDataTable LoadSysServices2005()
        {
            var siSrv =
                new WhereEvaluator(
                    SysBinObjs,
                    new ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(23))
                );

            // In the join, t1 is the filtered object rows and t2 is the reference table. Renaming
            // id to service_id here matters, because the second join below matches on service_id.
            var cSelectors = new[]
            {
                new ColumnSelector("t1.name", "name"),
                new ColumnSelector("t1.id", "service_id"),
                new ColumnSelector("t2.indepid", "principal_id")
            };

            var srvservrefs =
                new JoinEvaluator(
                    siSrv,
                    ReadSysSingleObjRefsTable(55, 0, 0),
                    new JoinConfigurator(
                        JoinType.Left,
                        "id",
                        "depid",
                        "t1",
                        "t2",
                        cSelectors
                    )
                );

            // The array is replaced only after the first JoinConfigurator has received the old
            // one. "t1.*" carries name, service_id and principal_id forward unchanged, next to the
            // new queue column.
            cSelectors = new[]
            {
                new ColumnSelector("t1.*"),
                new ColumnSelector("t2.indepid", "service_queue_id")
            };

            // The left key must be service_id, the name given in the first join. The original id
            // column is no longer present under that name.
            return new JoinEvaluator(
                srvservrefs,
                ReadSysSingleObjRefsTable(21 /* QUEUE */, 0, 0),
                new JoinConfigurator(
                    JoinType.Left,
                    "service_id",
                    "depid",
                    "t1",
                    "t2",
                    cSelectors
                )
            ).GetResult();
        }

        /// <summary>
        /// Follows the same pattern as LoadSysServices2005 with one join: SysBinObjs rows with
        /// class 22 are left-joined on id = depid to add principal_id.
        /// </summary>
        private OfflineDataTable LoadSysContracts2005()
        {
            var siSrv =
                new WhereEvaluator(
                    SysBinObjs,
                    new ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(22))
                );

            var cSelectors = new[]
            {
                new ColumnSelector("t1.name", "name"),
                new ColumnSelector("t1.id", "service_contract_id"),
                new ColumnSelector("t2.indepid", "principal_id")
            };

            return new JoinEvaluator(
                siSrv,
                ReadSysSingleObjRefsTable(54 /* CONTRACT */, 0, 0),
                new JoinConfigurator(
                    JoinType.Left,
                    "id",
                    "depid",
                    "t1",
                    "t2",
                    cSelectors
                )
            ).GetResult();
        }

        /// <summary>
        /// Keeps SysBinObjs rows with class 21 and left-joins two reference tables. The first join
        /// adds principal_id and copies the row's type column into validation. The second join adds
        /// xml_collection_id.
        /// </summary>
        private OfflineDataTable LoadSysMessageTypes2005()
        {
            var siSrv =
                new WhereEvaluator(
                    SysBinObjs,
                    new ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(21))
                );

            var cSelectors = new[]
            {
                new ColumnSelector("t1.name", "name"),
                new ColumnSelector("t1.id", "message_type_id"),
                new ColumnSelector("t2.indepid", "principal_id"),
                new ColumnSelector("t1.type", "validation"),
            };

            var srvservrefs =
                new JoinEvaluator(
                    siSrv,
                    ReadSysSingleObjRefsTable(53 /* MESSAGE TYPE */, 0, 0),
                    new JoinConfigurator(
                        JoinType.Left,
                        "id",
                        "depid",
                        "t1",
                        "t2",
                        cSelectors
                    )
                );

            // "t1.*" keeps every column of the first join, including validation and the renamed
            // message_type_id used as the next join key.
            cSelectors = new[]
            {
                new ColumnSelector("t1.*"),
                new ColumnSelector("t2.indepid", "xml_collection_id")
            };

            // The join matches message_type_id, not id, because the first join renamed that
            // column.
            return new JoinEvaluator(
                srvservrefs,
                ReadSysSingleObjRefsTable(92 /* XML COLLECTION */, 0, 0),
                new JoinConfigurator(
                    JoinType.Left,
                    "message_type_id",
                    "depid",
                    "t1",
                    "t2",
                    cSelectors
                )
            ).GetResult();
        }

        /// <summary>
        /// Projects the symmetric key columns, adds a provider column for some server versions,
        /// drops the row named ##MS_DatabaseMasterKey##, and then attaches principal_name.
        /// </summary>
        private OfflineDataTable LoadSymmetricKeys2005()
        {
            // Built as a List rather than an array so that the version check below can append a
            // selector.
            var cSelectors = new[]
            {
                new ColumnSelector("name"), 
                new ColumnSelector("principal_id"), 
                new ColumnSelector("symmetric_key_id"), 
                new ColumnSelector("key_length"),
                new ColumnSelector("key_algorithm"),
                new ColumnSelector("algorithm_desc"), 
                new ColumnSelector("create_date"), 
                new ColumnSelector("modify_date"), 
                new ColumnSelector("key_guid"),
            }.ToList();

            // The check uses equality, so only Sql2008 and Sql2008R2 get the extra string column.
            // Any other version value produces a table without it.
            if (m_dataSource.Version == SqlServerVersion.Sql2008 ||
                m_dataSource.Version == SqlServerVersion.Sql2008R2)
                cSelectors.Add(
                    IsNullExpression.CreateColumnSelector(
                        "provider_type",
                        "provider_name",
                        string.Empty,
                        ColumnType.StringColumn
                    )
                );


            // The name filter runs after the projection. It works because name is among the
            // selected columns; removing that selector would leave the predicate without its
            // column.
            var evalSymmetricKeys = new WhereEvaluator(
                new SelectEvaluator(
                    SysSymmetricKeys2005,
                    cSelectors
                ),
                new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("name"), new ConstExpression("##MS_DatabaseMasterKey##"))
            );

            // The lookup reads principal_id from the filtered rows and adds the result as
            // principal_name.
            return AddPrincipalName2005(
                evalSymmetricKeys,
                "principal_id",
                "principal_name"
            ).GetResult();
        }

        //SELECT
        //    --1
        //    t1.object_id AS notification_id, t1.name AS notification_name,
        //    t1.parent_class AS parent_class, t1.parent_id AS parent_id,
        //    (CASE WHEN (t1.service_name IS NULL) THEN '' ELSE t1.service_name END) AS service_name,
        //    (CASE WHEN (t1.broker_instance IS NULL) THEN '' ELSE t1.broker_instance END) AS broker_instance,
        //    (CASE WHEN (t1.principal_id IS NULL) THEN 0 ELSE t1.principal_id END) AS principal_id,
        //    t1.create_date AS create_date,
        //    ISNULL(CASE WHEN t1.creator_sid = NULL THEN 0 ELSE 1 END, 0) AS is_fan_in,
        //    --2
        //    user_os.name AS principal_name,
        //    --3
        //    object_schema_os.name AS parent_schema_name
        //FROM
        //    (sys.event_notifications AS t1 WITH(NOLOCK)
        //LEFT OUTER JOIN
        //    sys.database_principals user_os ON t1.principal_id = user_os.principal_id)
        //LEFT OUTER JOIN
        //    (sys.objects object_os
        //LEFT OUTER JOIN sys.schemas AS object_schema_os
        //    ON object_os.schema_id = object_schema_os.schema_id) ON t1.parent_id = object_os.object_id

        private OfflineDataTable LoadEventNotifications2005()
        {
            // Replaces nulls with defaults: service_name and broker_instance become empty strings
            // and principal_id becomes 0. is_fan_in is 0 when the predicate comparing creator_sid
            // with DBNull.Value holds, and 1 otherwise.
            var cSelectors = new[] {
                new ColumnSelector("object_id", "notification_id"),
                new ColumnSelector("name", "notification_name"),
                new ColumnSelector("parent_class"),
                new ColumnSelector("parent_id"),
                new ColumnSelector(new IsNullExpression(new ColumnExpression("service_name"), String.Empty), "service_name", ColumnType.StringColumn),
                new ColumnSelector(new IsNullExpression(new ColumnExpression("broker_instance"), string.Empty), "broker_instance", ColumnType.StringColumn),
                new ColumnSelector(new IsNullExpression(new ColumnExpression("principal_id"), 0), "principal_id", ColumnType.IntColumn),
                new ColumnSelector("create_date"),
                new ColumnSelector(
                    new SimpleCaseUnaryExpression(
                        new ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals, new ColumnExpression("creator_sid"), new ConstExpression(DBNull.Value)),
                        new ConstExpression(0),
                        new ConstExpression(1)
                    ), "is_fan_in", ColumnType.IntColumn
                )
            };

            // The projection above also gives the later lookups their key columns: parent_id for
            // the parent lookup and principal_id for the principal lookup.
            var table = new SelectEvaluator(SysEventNotifications2005, cSelectors);

            // Uses parent_id to add parent_schema_name and parent_name. The columns selected above
            // stay in the result, so principal_id is still available for the next step.
            Evaluator result = AddParentNameAndSchema2005(table, "parent_id", "parent_schema_name", "parent_name");
            result = AddPrincipalName2005(result, "principal_id", "principal_name");
            return result.GetResult();
        }

        /// <summary>
        /// Lists event types that are not trigger events, each with an optional name taken from
        /// SysEventNotificationEventTypes.
        /// </summary>
        private OfflineDataTable LoadEventTypesForNotifications2005()
        {
            // Keeps only the SysEvents rows where is_trigger_event equals false.
            var ev = new WhereEvaluator(
                SysEvents,
                new ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals, new ColumnExpression("is_trigger_event"), new ConstExpression(false)));

            // The first two selectors keep the names ".object_id" and ".type" as written, and
            // output them as event_notification_id and event_type. The third reads type_name from
            // the right-hand table through JoinExpression, so a null type_name comes out as an
            // empty string.
            var cSelectors = new[]
            {
                new ColumnSelector(".object_id", "event_notification_id"),
                new ColumnSelector(".type", "event_type"),
                //Select [.type_name] not null
                new ColumnSelector(new JoinExpression(JoinDataSource.Right, new IsNullExpression(new ColumnExpression("type_name"), string.Empty)), "event_type_name", ColumnType.StringColumn)
            };

            // A left join on type = type, with no table aliases, keeps every non-trigger event
            // even when it has no entry in the type table.
            return new JoinEvaluator(
                ev,
                SysEventNotificationEventTypes,
                new JoinConfigurator(
                        JoinType.Left, "type", "type",
                        cSelectors
                    )
            ).GetResult();
        }

        /// <summary>
        /// Turns null principal_id and remote_principal_id into -1. It then runs the principal
        /// lookup once for each column, so the result holds both principal_name and
        /// remote_principal_name.
        /// </summary>
        private OfflineDataTable LoadRemoteServiceBindings2005()
        {
            var cSelectors = new[] {
                new ColumnSelector("name", "remote_service_binding_name"),
                new ColumnSelector("remote_service_binding_id"),
                new ColumnSelector(new IsNullExpression(new ColumnExpression("principal_id"), -1), "principal_id", ColumnType.IntColumn),
                new ColumnSelector("remote_service_name"),
                new ColumnSelector("service_contract_id"),
                new ColumnSelector(new IsNullExpression(new ColumnExpression("remote_principal_id"), -1), "remote_principal_id", ColumnType.IntColumn),
                new ColumnSelector("is_anonymous_on")
            };

            Evaluator result = new SelectEvaluator(SysRemoteServiceBindings2005, cSelectors);

            // The two lookups must use different output names. Otherwise the second would produce
            // a second principal_name column instead of a separate remote_principal_name.
            result = AddPrincipalName2005(result, "principal_id", "principal_name");
            result = AddPrincipalName2005(result, "remote_principal_id", "remote_principal_name");
            return result.GetResult();
        }

        //SELECT 
        //   --1
        //   t1.service_id AS service_id, 
        //   t1.service_contract_id AS contract_id,
        //   '' AS contract_name
        //FROM 
        //   sys.service_contract_usages t1
        private OfflineDataTable LoadServiceContractUsages2005()
        {
            // contract_name is filled with a constant empty string and typed as a string column.
            // service_contract_id is only renamed to contract_id.
            var cSelectors = new[] {
                new ColumnSelector("service_id"),
                new ColumnSelector("service_contract_id", "contract_id"),
                new ColumnSelector(new ConstExpression(string.Empty), "contract_name", ColumnType.StringColumn)
            };

            return new SelectEvaluator(SysServiceContractUsages2005, cSelectors).GetResult();
        }

        //SELECT 
        //   --1
        //   t1.object_id AS synonym_id, t1.name AS synonym_name, 
        //   ISNULL(t1.principal_id, -1) AS principal_id, 
        //   t1.schema_id AS schema_id, t1.base_object_name AS base_object_name, 
        //   t1.create_date AS create_date,
        //   --2
        //   t2.name AS principal_name,
        //   --3
        //   t3.name AS schema_name
        //FROM 
        //   sys.synonyms t1
        //LEFT OUTER JOIN 
        //   sys.database_principals AS t2 ON t1.principal_id = t2.principal_id
        //LEFT OUTER JOIN 
        //   sys.schemas AS t3 ON t1.schema_id = t3.schema_id

        private OfflineDataTable LoadSynonyms2005()
        {
            // A null principal_id becomes -1 before the lookup. The other columns are copied, and
            // object_id and name are renamed to synonym_id and synonym_name.
            Evaluator result = new SelectEvaluator(SysSynonyms2005, new[]
            {
                new ColumnSelector("object_id", "synonym_id"),
                new ColumnSelector("name", "synonym_name"),
                new ColumnSelector(new IsNullExpression(new ColumnExpression("principal_id"), -1), "principal_id", ColumnType.IntColumn),
                new ColumnSelector("schema_id"),
                new ColumnSelector("base_object_name"),
                new ColumnSelector("create_date")
            });

            // The principal lookup runs first and the schema lookup second. Both keep earlier
            // columns, so the final table has principal_name and schema_name next to the projected
            // fields.
            result = AddPrincipalName2005(result, "principal_id", "principal_name");
            result = AddSchemaName2005(result, "schema_id", "schema_name");
            return result.GetResult();
        }

        /// <summary>
        /// Projects the assembly file table, renaming name to file_name and content to
        /// file_content. No filtering or joins are applied.
        /// </summary>
        private OfflineDataTable LoadAssemblyFiles2005()
        {
            return new SelectEvaluator(SysAssemblyFiles2005, new[] {
                new ColumnSelector("assembly_id"),
                new ColumnSelector("name", "file_name"),
                new ColumnSelector("file_id"),
                new ColumnSelector("content", "file_content")
            }).GetResult();
        }

        //SELECT 
        //   --1
        //   a.assembly_id AS assemblyid, a.name AS assembly_name, a.principal_id AS principal_id,
        //   a.permission_set AS permission_set, --SQLServer > 2005 only: a.is_user_defined AS is_user_defined,
        //   a.is_visible AS is_visible, a.clr_name AS clr_name, a.create_date AS create_date, 
        //   --2
        //   l.name AS assembly_file_name, user_os.name AS principal_name
        //FROM 
        //   (sys.assemblies AS a WITH(NOLOCK) 
        //INNER JOIN 
        //   (SELECT * FROM sys.assembly_files WHERE file_id = 1) l ON a.assembly_id = l.assembly_id
        //LEFT OUTER JOIN 
        //   sys.database_principals user_os ON a.principal_id = user_os.principal_id)

        private OfflineDataTable LoadAssemblies2005()
        {
            // The "a." and "f." prefixes must match the aliases passed to the JoinConfigurator
            // below. "a" is SysAssemblies2005 and "f" is the filtered file table.
            ColumnSelector[] cSelectors =
            {
                new ColumnSelector("a.assembly_id", "assemblyid"),
                new ColumnSelector("a.name", "assembly_name"),
                new ColumnSelector("a.principal_id", "principal_id"),
                new ColumnSelector("a.permission_set", "permission_set"),
                new ColumnSelector("a.is_visible", "is_visible"),
                new ColumnSelector("a.clr_name", "clr_name"),
                new ColumnSelector("a.create_date", "create_date"),
                new ColumnSelector("f.name", "assembly_file_name"),
            };

            // An array cannot grow, so it is copied into a list, the is_user_defined selector is
            // appended, and the list becomes an array again. Only versions at or above Sql2008 get
            // this column.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                cSelectors = new List<ColumnSelector>(cSelectors)
                {
                    new ColumnSelector("a.is_user_defined", "is_user_defined")
                }.ToArray();
            }

            // An inner join against the file rows with file_id equal to 1. An assembly without
            // such a file row is left out of the result, and each kept row gains
            // assembly_file_name from that file.
            Evaluator assemblies = new JoinEvaluator(
                SysAssemblies2005,
                new WhereEvaluator(SysAssemblyFiles2005,
                    new ComparisonPredicate(Internal.Enums.ComparisonOperator.Equals, new ColumnExpression("file_id"), new ConstExpression(1))),
                new JoinConfigurator(JoinType.Inner, "assembly_id", "assembly_id", "a", "f", cSelectors));

            // The lookup uses principal_id from the join output to add principal_name.
            assemblies = AddPrincipalName2005(assemblies, "principal_id", "principal_name");

            // The filter relies on the is_user_defined column that only the matching version check
            // above adds. Both checks must stay the same, or the predicate would refer to a column
            // that does not exist. On these versions, only rows where is_user_defined equals true
            // are returned.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                assemblies = new WhereEvaluator(assemblies, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_user_defined"), new ConstExpression(true)));
            }

            return assemblies.GetResult();
        }
    }
}
