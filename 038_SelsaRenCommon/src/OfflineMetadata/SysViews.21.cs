namespace SelsaRen.Common.OfflineMetadata
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.Common.OfflineMetadata.Evaluators;
    using SelsaRen.Common.OfflineMetadata.Expressions;
    using SelsaRen.Common.OfflineMetadata.Internal;
    using SelsaRen.Common.OfflineMetadata.Internal.Enums;
    using SelsaRen.Common.OfflineMetadata.Predicates;
    using SelsaRen.Common.Scripting.Types;
    using SelsaRen.Engine;

    /// <summary>
    /// This is a partial class. Object views must be defined in separate code files, and be *EXACTLY* same as corresponding object views in the database
    /// </summary>
    /// <typeparam name="TDataSource">Type of data source</typeparam>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "There is a lot of sys.*, INFORMATION_SCHEMA.* and compatibility views referenced, and the partial class is the cleanest implementation.")]
    public partial class SysViews<TDataSource>
        where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Rebuilds sys.database_principals-style user rows as a union of three branches: ordinary
        /// principals, certificate users (type C) and asymmetric-key users (type K). All three
        /// branches must yield the same columns in the same order.
        /// </summary>
        private OfflineDataTable LoadUsers2005_2008_2012_2016()
        {
            // select principal_id, 
            //   name as name, 
            //   type as type, 
            //   sid,    
            //   s.name as login_name, 
            //   owning_principal_id, 
            //   owning_principal_name, 
            //   default_schema_name, 
            //   create_date,
            //   authentication_type,
            //   default_language_name
            // from ( 
            //    select dp.principal_id, 
            //           dp.name, 
            //           dp.type, 
            //           dp.sid, 
            //           dp.owning_principal_id,  
            //           dp.default_schema_name
            //           dp.create_date, ...
            //    from
            //           sys.database_principals as dp left outer join 
            //           sys.database_principals as own on dp.owning_principal_id = own.principal_id  left outer join 
            //           sys.server_principals as s on dp.sid = s.sid 
            //    where dp.principal_id <> 0) as p 
            // where [type] not in ('C', 'K')
            // union all
            // select principal_id, 
            //   name as name, 
            //   type as type, 
            //   sid,    
            //   login_name, 
            //   owning_principal_id, 
            //   owning_principal_name, 
            //   default_schema_name,  
            //   create_date,
            //   authentication_type,
            //   default_language_name
            // from ( 
            //    select principal_id, 
            //           name, 
            //           type, 
            //           null as sid, 
            //           '' as login_name, 
            //           owning_principal_id, 
            //           null as owning_principal_name, 
            //           null as default_schema_name, 
            //           create_date,
            //           authentication_type,
            //           default_language_name
            //    from sys.database_principals 
            //    where [type] = 'C'
            //  )   
            // union all
            // select principal_id, 
            //   name as name, 
            //   type as type, 
            //   sid,    
            //   login_name, 
            //   owning_principal_id, 
            //   owning_principal_name, 
            //   default_schema_name,   
            //    create_date,
            //    authentication_type,
            //    default_language_name
            // from ( 
            //    select principal_id, 
            //           name, 
            //           type, 
            //           null as sid, '' as login_name, 
            //           owning_principal_id, 
            //           null as owning_principal_name, 
            //           null as default_schema_name,
            //           create_date,
            //           authentication_type,
            //           default_language_name
            //    from sys.database_principals 
            //    where [type] = 'K' )
            Evaluator principals = new JoinEvaluator(
                new WhereEvaluator(SysDatabasePrincipals, new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("principal_id"), new ConstExpression(0))),
                SysDatabasePrincipals,
                new JoinConfigurator(
                    JoinType.Left,
                    "owning_principal_id",
                    "principal_id",
                    "p1",
                    "p2",
                    new ColumnSelector[]
                    {
                        new ColumnSelector("p1.*"),
                        new ColumnSelector("p2.name", "owning_principal_name")
                    }));
            // Left join, so users without a matching server login survive with a null login_name,
            // which is replaced by an empty string below.
            principals = new JoinEvaluator(
                principals,
                SysServerPrincipals2005,
                new JoinConfigurator(
                    JoinType.Left,
                    "sid",
                    "sid",
                    "t1",
                    "t2",
                    new ColumnSelector[]
                    {
                        new ColumnSelector("t1.*"),
                        new ColumnSelector("t2.name", "login_name")
                    }));

            var usedColumns = new List<ColumnSelector>();
            usedColumns.Add(new ColumnSelector("principal_id"));
            usedColumns.Add(new ColumnSelector("name", "principal_name"));
            usedColumns.Add(new ColumnSelector("type", "principal_type"));
            // Null becomes defaults so these columns are never null. A missing sid becomes a
            // 4-byte zeroed array, a missing owner id becomes 0, and missing names become empty
            // strings.
            usedColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("sid"), new byte[4]), "sid", ColumnType.BytesColumn));
            usedColumns.Add(IsNullExpression.CreateColumnSelector("login_name", string.Empty, ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("owning_principal_id"), 0), "owning_principal_id", ColumnType.IntColumn));
            usedColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("owning_principal_name"), string.Empty), "owning_principal_name", ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("default_schema_name"), string.Empty), "default_schema_name", ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector("create_date"));
            // These columns are only requested on 2012+ and 2014+ sources. Adding one here without
            // the same change in the second list breaks the union.
            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                usedColumns.Add(new ColumnSelector("authentication_type"));
                usedColumns.Add(new ColumnSelector("default_language_name"));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                usedColumns.Add(new ColumnSelector("allow_encrypted_value_modifications"));
            }

            Expression[] types = new Expression[]
            {
                new ConstExpression("C"),
                new ConstExpression("K")
            };

            // Drops C and K rows, which the two branches below produce instead. Without this they
            // would appear twice.
            Evaluator result = new SelectEvaluator(
                new WhereEvaluator(principals, new InPredicate(new ColumnExpression("type"), types, true)),
                usedColumns);

            // One list serves both the certificate and the asymmetric-key joins. That works only
            // because both configurators alias the principal side as "p", so "p." selectors
            // resolve in each.
            usedColumns = new List<ColumnSelector>();
            usedColumns.Add(new ColumnSelector("p.principal_id"));
            usedColumns.Add(new ColumnSelector("p.name", "principal_name"));
            usedColumns.Add(new ColumnSelector("p.type", "principal_type"));
            // Both join sides carry a sid column, so the left (principal) side is picked
            // explicitly.
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Left, new IsNullExpression(new ColumnExpression("sid"), new byte[4])),
                "sid",
                ColumnType.BytesColumn));
            // For certificate and key users, login_name is the name of the certificate or key
            // matched on sid (the right side), not a server login. It becomes empty when nothing
            // matches.
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Right, new IsNullExpression(new ColumnExpression("name"), string.Empty)),
                "login_name",
                ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Left, new IsNullExpression(new ColumnExpression("owning_principal_id"), 0)),
                "owning_principal_id",
                ColumnType.IntColumn));
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Left, new IsNullExpression(new ColumnExpression("owning_principal_name"), string.Empty)),
                "owning_principal_name",
                ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Left, new IsNullExpression(new ColumnExpression("default_schema_name"), string.Empty)),
                "default_schema_name",
                ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector("p.create_date", "create_date"));
            // Must mirror the version checks on the first column list. Otherwise the branches
            // differ in width on 2012+ sources.
            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                usedColumns.Add(new ColumnSelector("p.authentication_type", "authentication_type"));
                usedColumns.Add(new ColumnSelector("p.default_language_name", "default_language_name"));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2014)
            {
                usedColumns.Add(new ColumnSelector("p.allow_encrypted_value_modifications", "allow_encrypted_value_modifications"));
            }

            // Filters the already-joined principals, so owner and login columns are available to
            // the certificate and key branches. The left join keeps a C or K user even when no
            // certificate or key shares its sid.
            Evaluator certificateUsers = new JoinEvaluator(
                new WhereEvaluator(principals, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("C"))),
                SysCertificates2005,
                new JoinConfigurator(JoinType.Left, "sid", "sid", "p", "c", usedColumns));
            Evaluator asymmetricKeyUsers = new JoinEvaluator(
                new WhereEvaluator(principals, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("K"))),
                SysAsymmetricKeys2005,
                new JoinConfigurator(JoinType.Left, "sid", "sid", "p", "a", usedColumns));

            // The union lines columns up by position, so the first column list and the shared
            // certificate/key list must stay equal in count and order, including the version-gated
            // columns.
            return new UnionEvaluator(result, new UnionEvaluator(certificateUsers, asymmetricKeyUsers)).GetResult();
        }

        /// <summary>
        /// One row per CLR module, with its assembly name and execute-as principal name.
        /// </summary>
        private OfflineDataTable LoadAssemblyModules2005()
        {
            // select am.object_id as object_id, 
            //    am.assembly_id as assembly_id, 
            //    a.name as assembly_name, 
            //    am.assembly_class as assembly_class, 
            //    am.assembly_method as assembly_method, 
            //    am.null_on_null_input as null_on_null_input, 
            // am.execute_as_principal_id as execute_as_principal_id 
            // from 
            //    sys.assembly_modules as am left outer join 
            //    sys.assemblies as a on am.assembly_id = a.assembly_id 

            List<ColumnSelector> usedColumns = new List<ColumnSelector>();
            usedColumns.Add(new ColumnSelector("am.object_id", "object_id"));
            usedColumns.Add(new ColumnSelector("am.assembly_id", "assembly_id"));
            usedColumns.Add(new ColumnSelector("am.assembly_class", "assembly_class"));
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Left, new IsNullExpression(new ColumnExpression("assembly_method"), string.Empty)),
                "assembly_method",
                ColumnType.StringColumn));
            usedColumns.Add(new ColumnSelector("am.null_on_null_input", "null_on_null_input"));
            // A null execute_as_principal_id becomes -1 here, unlike owning_principal_id, which
            // defaults to 0. AddPrincipalName2005 sees this substituted value, not the null.
            usedColumns.Add(new ColumnSelector(
                new JoinExpression(JoinDataSource.Left, new IsNullExpression(new ColumnExpression("execute_as_principal_id"), -1)),
                "execute_as_principal_id",
                ColumnType.IntColumn));
            // Left join, so a module whose assembly row is absent still appears, with a null
            // assembly_name.
            usedColumns.Add(new ColumnSelector("a.name", "assembly_name"));

            Evaluator result = new JoinEvaluator(SysAssemblyModules2005, SysAssemblies2005, new JoinConfigurator(JoinType.Left, "assembly_id", "assembly_id", "am", "a", usedColumns));
            // Must run after the join, because it reads the execute_as_principal_id column
            // produced by the selector list.
            result = AddPrincipalName2005(result, "execute_as_principal_id", "execute_as_principal_name");

            return result.GetResult();
        }

        /// <summary>
        /// Renames the trigger_events columns: object_id becomes trigger_id and type becomes
        /// event_type, to match the consuming view.
        /// </summary>
        private OfflineDataTable LoadTriggerEvents2005()
        {
            // select [object_id] as [trigger_id], [type] as [event_type], [type_desc] as [event_description], [is_first], [is_last] from sys.trigger_events
            return new SelectEvaluator(
                    SysTriggerEvents,
                    new ColumnSelector("object_id", "trigger_id"),
                    new ColumnSelector("type", "event_type"),
                    new ColumnSelector("type_desc", "event_description"),
                    new ColumnSelector("is_first"),
                    new ColumnSelector("is_last"))
                .GetResult();
        }

        /// <summary>
        /// One row per Service Broker service, with its owner name and queue name and schema.
        /// </summary>
        private OfflineDataTable LoadServices2005()
        {
            // select 
            //   s.service_id as service_id, 
            //   s.name as service_name, 
            //   s.principal_id as principal_id,
            //   p.name as principal_name, 
            //   s.service_queue_id as service_queue_id,
            //   q.name as service_queue_name,
            //   schema_name(q.schema_id) as service_queue_schema_name
            // from sys.services as s left outer join 
            //      sys.database_principals as p on s.principal_id = p.principal_id left outer join 
            //      sys.service_queues as q on s.service_queue_id = q.object_id and q.is_ms_shipped = 0
            var usedColumns = new List<ColumnSelector>();
            usedColumns.Add(new ColumnSelector("service_id"));
            usedColumns.Add(new ColumnSelector("name", "service_name"));
            usedColumns.Add(new ColumnSelector("principal_id"));
            usedColumns.Add(new ColumnSelector("service_queue_id"));
            Evaluator result = new SelectEvaluator(SysServices2005, usedColumns);
            result = AddPrincipalName2005(result, "principal_id", "principal_name");
            // Service queues are matched by service_queue_id against the queue's object_id, adding
            // the queue name and its schema name. This runs after the principal lookup, on the
            // already-selected service columns.
            result = AddParentNameAndSchema2005(result, SysServiceQueues, "service_queue_id", "object_id", "service_queue_schema_name", "service_queue_name", true);
            return result.GetResult();
        }

        /// <summary>
        /// One row per Service Broker contract, with its owner name. service_contract_id is exposed
        /// as contract_id.
        /// </summary>
        private OfflineDataTable LoadContracts2005()
        {
            // select 
            //   service_contract_id as contract_id, 
            //   c.name as contract_name, 
            //   c.principal_id as principal_id,
            //   p.name as principal_name, 
            // from sys.service_contracts as c left outer join sys.database_principals as p on c.principal_id = p.principal_id
            var usedColumns = new List<ColumnSelector>();
            usedColumns.Add(new ColumnSelector("service_contract_id", "contract_id"));
            usedColumns.Add(new ColumnSelector("name", "contract_name"));
            usedColumns.Add(new ColumnSelector("principal_id"));
            Evaluator result = new SelectEvaluator(SysContracts2005, usedColumns);
            return AddPrincipalName2005(result, "principal_id", "principal_name").GetResult();
        }

        /// <summary>
        /// Only database-level DDL triggers (parent_class 0) are kept. Left join to sql_modules, so
        /// a trigger without a module row has null definition and option columns.
        /// </summary>
        private OfflineDataTable LoadDdlTriggers2005()
        {
            // select
            //    t.object_id as [trigger_id],
            //    t.name as [trigger_name],
            //    t.is_disabled as [is_disabled],
            //    t.type as [type],
            //    m.definition as [definition],
            //    m.uses_ansi_nulls as [uses_ansi_nulls_on],
            //    m.uses_quoted_identifier as [is_quoted_identifiers_on],
            //    t.is_ms_shipped as [is_system_object]
            // from sys.triggers as t left outer join
            //      sys.sql_modules as m on t.object_id = m.object_id
            // where t.parent_class = 0 -- DATABASE
            var result = new JoinEvaluator(
                    new WhereEvaluator(SysTriggers2005, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("parent_class"), new ConstExpression(0))),
                    SysSqlModules,
                    new JoinConfigurator(
                        JoinType.Left,
                        "object_id",
                        "object_id",
                        "t",
                        "m",
                        new ColumnSelector[]
                        {
                            new ColumnSelector("t.object_id", "trigger_id"),
                            new ColumnSelector("t.name", "trigger_name"),
                            new ColumnSelector("t.is_disabled", "is_disabled"),
                            new ColumnSelector("t.type", "type"),
                            new ColumnSelector("m.definition", "definition"),
                            new ColumnSelector("m.uses_ansi_nulls", "uses_ansi_nulls_on"),
                            new ColumnSelector("m.uses_quoted_identifier", "is_quoted_identifiers_on"),
                            new ColumnSelector("t.is_ms_shipped", "is_system_object")
                        }))
                .GetResult();
            return result;
        }
    }
}
