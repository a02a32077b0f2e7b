/*
 * Produces catalog-view tables for types, schemas, principals and object definitions by composing
 * evaluators over raw system tables read from the data source. Each method wraps one evaluator in
 * the next (where filters, selects and left joins), so data flows from the innermost source
 * outward. Only the final GetResult call yields an OfflineDataTable. Columns added by one join are
 * the keys of later joins, so the order of the steps matters. The version recorded on m_dataSource
 * decides which extra columns appear, from Sql2008, Sql2012 and Sql2014 onward.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource> where TDataSource : Engine.IOfflineDataSource
    {
        /// <summary>
        /// Assembles the types view in stages. It starts from SysTypes and adds the native type,
        /// the bound default and rule names with their owners, the assembly details and, on newer
        /// versions, the table-type data. It then projects and renames everything to the final
        /// column set. Every join is a left join, so a type with no match keeps its row with nulls,
        /// which the final projection replaces with empty strings, 0 or -1.
        /// </summary>
        private OfflineDataTable LoadTypes2005()
        {
            // True from Sql2008 onward. It selects the table-type projection, the binary
            // sub-object lookup for assembly_class and the type_table_object_id columns.
            var sql = m_dataSource.Version >= Engine.SqlServerVersion.Sql2008;
            // True from Sql2014 onward, and only used to append the constant is_memory_optimized
            // column at the end.
            var sqlDw = m_dataSource.Version >= Engine.SqlServerVersion.Sql2014;

            IEvaluate generator;
            generator = SysTypes;
            // Self-join of SysTypes that matches each row's system_type_id against another row's
            // user_type_id. Each type thereby picks up, as native_type_name, the name of the row
            // whose user_type_id equals its own system_type_id.
            generator = new JoinEvaluator(generator, SysTypes, new JoinConfigurator(JoinType.Left, "system_type_id", "user_type_id", "t1", "t2", new List<ColumnSelector>
            {
                new ColumnSelector("t1.*"),
                new ColumnSelector("t2.name", "native_type_name")
            }));
            if (sql)
            {
                // A row with is_table_type true gets the native type name "table type"; any other
                // row keeps the name produced by the self-join.
                Expression expr = new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_table_type"), new ConstExpression(true)), new ConstExpression("table type"), new ColumnExpression("native_type_name"));

                var columns = new List<ColumnSelector>();
                columns.Add(new ColumnSelector("name"));
                columns.Add(new ColumnSelector("system_type_id"));
                columns.Add(new ColumnSelector("user_type_id"));
                columns.Add(new ColumnSelector("schema_id"));
                columns.Add(new ColumnSelector("principal_id"));
                columns.Add(new ColumnSelector("max_length"));
                columns.Add(new ColumnSelector("precision"));
                columns.Add(new ColumnSelector("scale"));
                columns.Add(new ColumnSelector("collation_name"));
                columns.Add(new ColumnSelector("is_nullable"));
                columns.Add(new ColumnSelector("is_user_defined"));
                columns.Add(new ColumnSelector("is_assembly_type"));
                columns.Add(new ColumnSelector("default_object_id"));
                columns.Add(new ColumnSelector("rule_object_id"));
                columns.Add(new ColumnSelector("is_table_type"));
                columns.Add(new ColumnSelector(expr, "native_type_name", ColumnType.StringColumn));

                // Replaces native_type_name with the computed one. It keeps is_table_type,
                // default_object_id, rule_object_id, schema_id and principal_id, which later joins
                // and the final select read, so dropping any of them breaks those steps. Before
                // Sql2008 this projection is skipped and all t1.* columns flow on unchanged.
                generator = new SelectEvaluator(generator, columns);

            }
            // Only rows of type "D " (the constant carries a trailing space) with parent_object_id
            // 0 qualify. Defaults attached to a parent object, and objects of other types,
            // therefore never supply bound_default_name.
            Predicate predicate = new LogicalBinaryOperator(LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("D ")), new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("parent_object_id"), new ConstExpression(0)));

            // Join sys.objects on default_object_id to get bound_default_name
            Evaluator sysObjects = new WhereEvaluator(SysObjects, predicate);
            // default_schema_id is carried along only so the following schema join can resolve the
            // owner name. It is not part of the final projection.
            JoinConfigurator join = new JoinConfigurator(JoinType.Left, "default_object_id", "object_id", "t1", "t2", new[]
                                        {
                                            new ColumnSelector("t1.*"),
                                            new ColumnSelector("t2.name", "bound_default_name"),
                                            new ColumnSelector("t2.schema_id", "default_schema_id")
                                        });
            generator = new JoinEvaluator(generator, sysObjects, join);

            // Join sys.schemas on default_schema_id to get bound_default_owner_name
            join = new JoinConfigurator(JoinType.Left, "default_schema_id", "schema_id", "t1", "t2", new[]
                                        {
                                            new ColumnSelector("t1.*"),
                                            new ColumnSelector("t2.name", "bound_default_owner_name"), 
                                        });
            // Must follow the default join, because default_schema_id exists only after it. A type
            // with no bound default gets a null here, which becomes an empty
            // bound_default_owner_name in the final select.
            generator = new JoinEvaluator(generator, SysSchemas2005, join);

            // Join sys.objects on rule_object_id to get bound_rule_name and bound_rule_schema_id
            predicate = new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression("R "));
            // Rules are filtered by type "R " alone, without the parent_object_id condition used
            // for defaults.
            sysObjects = new WhereEvaluator(SysObjects, predicate);
            join = new JoinConfigurator(JoinType.Left, "rule_object_id", "object_id", "t1", "t2", new[]
                                        {
                                            new ColumnSelector("t1.*"),
                                            new ColumnSelector("t2.name", "bound_rule_name"),
                                            new ColumnSelector("t2.schema_id", "rule_schema_id")
                                        });
            // rule_schema_id feeds the next schema join, the same way default_schema_id fed the
            // earlier one.
            generator = new JoinEvaluator(generator, sysObjects, join);

            // Join sys.schemas on rule_schema_id to get bound_rule_owner_name
            join = new JoinConfigurator(JoinType.Left, "rule_schema_id", "schema_id", "t1", "t2", new[]
                                        {
                                            new ColumnSelector("t1.*"),
                                            new ColumnSelector("t2.name", "bound_rule_owner_name")
                                        });
            generator = new JoinEvaluator(generator, SysSchemas2005, join);


            // Generate sub-query for enumerating assemblies
            var tableRefs = ReadSysSingleObjRefsTable(38);

            // Join sys_assemblies to sys_types on user_type_id/depid to get assembly_id (named as assembly_id)
            join = new JoinConfigurator(JoinType.Left, "user_type_id", "depid", "t1", "t2", new[]
                                        {
                                            new ColumnSelector("t1.*"),
                                            new ColumnSelector("t2.indepid", "assembly_id")
                                        });
            // Matches user_type_id to depid in the references read for 38 and takes indepid as
            // assembly_id. Types with no reference get a null assembly_id, which becomes 0 in the
            // final projection.
            generator = new JoinEvaluator(generator, tableRefs, join);

            // Before Sql2008, the assembly class comes from object values read for 36, keyed by
            // the type id as object_id. From Sql2008 on, it comes from binary sub-objects of class
            // 11, matched on both the type id and the assembly id.
            if (!sql)
            {
                // sys.sysobjvalues sub-query for defnitions 
                // Join sys_sysobjvalues with depid user_type_id to get assembly_class (named as assembly_class)
                join = new JoinConfigurator(JoinType.Left, "user_type_id", "object_id", "t1", "t2", new[]
                                            {
                                                new ColumnSelector("t1.*"),
                                                new ColumnSelector("t2.value", "assembly_class")
                                            });
                generator = new JoinEvaluator(generator, ReadSysObjValuesStringDefinition2005(36), join);
            }
            else
            {
                // Generate sub-query for assembly/assembly_class
                join = new JoinConfigurator(JoinType.Left, new List<string> { "user_type_id", "assembly_id" }, new List<string> { "subid", "idmajor" }, "t1", "t2", new[]
                                            {
                                                new ColumnSelector("t1.*"),
                                                new ColumnSelector("t2.name", "assembly_class")
                                            });
                // Composite key: user_type_id pairs with subid and assembly_id with idmajor. This
                // join therefore depends on the assembly_id column created by the earlier
                // reference join.
                generator = new JoinEvaluator(generator, ReadSysBinSubObjects2008(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(11))), join);
            }

            // Join sys_assemblies to get assembly_name (named as assembly_name)
            join = new JoinConfigurator(JoinType.Left, "assembly_id", "assembly_id", "t1", "t2", new[]
                                        {
                                            new ColumnSelector("t1.*"),
                                            new ColumnSelector("t2.name", "assembly_name")
                                        });
            // Also keyed on assembly_id, so it has to stay after the reference join that creates
            // that column.
            generator = new JoinEvaluator(generator, SysAssemblies2005, join);

            // Join sys_sysobjvalues with depid user_type_id to get type_table_object_id
            if (sql)
            {
                join = new JoinConfigurator(JoinType.Left, "user_type_id", "depid", "t1", "t2", new[]
                                            {
                                                new ColumnSelector("t1.*"),
                                                new ColumnSelector("t2.indepid", "type_table_object_id")
                                            });
                // From Sql2008, the references read for 36 with valuean -1 supply
                // type_table_object_id through indepid. Unmatched types end up with -1 after the
                // final projection.
                generator = new JoinEvaluator(generator, ReadSysSingleObjRefsTable(36, valuean: -1), join);
            }


            // Select on sys.sysscalartypes table to get displayed columns
            var resultColumns = new List<ColumnSelector>(new[]
                                            {
                                                new ColumnSelector("user_type_id", "type_id"), 
                                                new ColumnSelector("name", "name_of_type"), 
                                                new ColumnSelector("is_user_defined"), 
                                                new ColumnSelector("precision", "type_precision"), 
                                                new ColumnSelector("scale", "type_scale"), 
                                                new ColumnSelector("is_nullable"), 
                                                new ColumnSelector("system_type_id", "native_type_id"),

                                      new ColumnSelector(new IsNullExpression(new ColumnExpression("native_type_name"), string.Empty), "native_type_name", ColumnType.StringColumn),
                                                new ColumnSelector("default_object_id", "bound_default_id"),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("bound_default_name"), string.Empty), 
                                                    "bound_default_name",  ColumnType.StringColumn),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("bound_default_owner_name"),string.Empty), "bound_default_owner_name",  ColumnType.StringColumn),
                                                new ColumnSelector("rule_object_id", "bound_rule_id"), 
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("bound_rule_name"), string.Empty), 
                                                    "bound_rule_name",  ColumnType.StringColumn),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("bound_rule_owner_name"),string.Empty), "bound_rule_owner_name",  ColumnType.StringColumn),
                                                new ColumnSelector("max_length"), 
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("collation_name"), string.Empty), "collation_name", ColumnType.StringColumn),
                                                new ColumnSelector("is_assembly_type"),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("assembly_class"),string.Empty), "assembly_class", ColumnType.StringColumn),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("assembly_id"), 0), "assembly_id", ColumnType.IntColumn),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("schema_id"), 0), "schema_id", ColumnType.IntColumn),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("principal_id"), -1), "principal_id", ColumnType.IntColumn),
                                                new ColumnSelector(new IsNullExpression(new ColumnExpression("assembly_name"), string.Empty), "assembly_name", ColumnType.StringColumn)
                                            });

            // Select depending on version
            if (sql)
            {
                // is_table_type exists only when the Sql2008 projection above ran, so these
                // columns are added only in that version range.
                resultColumns.Add(new ColumnSelector("is_table_type"));
                resultColumns.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("type_table_object_id"), -1), "type_table_object_id", ColumnType.IntColumn));
            }

            // Fixes the output column names and order, for example renaming user_type_id to
            // type_id and name to name_of_type. It drops working columns such as default_schema_id
            // and rule_schema_id. IsNull fills the gaps left by the left joins: a type with no
            // bound rule keeps bound_rule_id from rule_object_id but gets an empty bound_rule_name
            // and bound_rule_owner_name, a null schema_id becomes 0 and a null principal_id
            // becomes -1.
            generator = new SelectEvaluator(generator, resultColumns);

            // Each helper receives the column holding the id and the name of the column to
            // produce, and its result replaces the chain. Both run after the final projection, so
            // they see the defaulted schema_id and principal_id values.
            generator = AddSchemaName2005(generator, "schema_id", "schema_name");
            generator = AddPrincipalName2005(generator, "principal_id", "principal_name");

            if (sqlDw)
            {
                // "*" keeps every column built so far and appends is_memory_optimized as a bool
                // column that is always false.
                generator = new SelectEvaluator(generator, new[]
                                     {
                                         new ColumnSelector("*"),
                                         new ColumnSelector(new ConstExpression(false), "is_memory_optimized",
                                                            ColumnType.BoolColumn)
                                     });
            }

            // Evaluates the composed chain and returns its table.
            return generator.GetResult();
        }

        /// <summary>
        /// Builds schemas from class-object rows of class 50, renaming id to schema_id. It then
        /// left-joins the references read for 50 on schema_id = depid, so indepid becomes
        /// principal_id. A schema with no reference keeps its row with a null principal_id.
        /// </summary>
        private OfflineDataTable LoadSysSchemas2005()
        {
            Evaluator data = new WhereEvaluator(SysClsObjs, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(50)));

            var columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("name"));
            columns.Add(new ColumnSelector("id", "schema_id"));
            data = new SelectEvaluator(data, columns);

            Evaluator indepids = ReadSysSingleObjRefsTable(50);

            columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.*"));
            columns.Add(new ColumnSelector("t2.indepid", "principal_id"));
            
            var join = new JoinConfigurator(JoinType.Left, "schema_id", "depid", "t1", "t2", columns);
            return new JoinEvaluator(data, indepids, join).GetResult();
        }

        /// <summary>
        /// Builds principals from [sys].[sysowners] rows whose type is not "L". They are
        /// left-joined on id = depid to the references read for 51 with valuean -1, which supply
        /// owning_principal_id. The aliases principal and singleRef given to the join configurator
        /// are the prefixes used by the column selectors.
        /// </summary>
        private OfflineDataTable LoadSysPrincipals2005_2008_2012_2016()
        {
            var assemblies = ReadSysSingleObjRefsTable(51, valuean: -1);
            var sysowners = LoadTable(m_dataSource, "[sys].[sysowners]"); 
            ComparisonPredicate predicate = new ComparisonPredicate(ComparisonOperator.NotEquals, new ColumnExpression("type"), new ConstExpression("L"));
            var data = new WhereEvaluator(sysowners, predicate);

            var columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("principal.name", "name"));
            columns.Add(new ColumnSelector("principal.id", "principal_id"));
            columns.Add(new ColumnSelector("principal.type", "type"));
            columns.Add(new ColumnSelector("principal.dfltsch", "default_schema_name"));
            columns.Add(new ColumnSelector("principal.created", "create_date"));
            columns.Add(new ColumnSelector("principal.modified", "modify_date"));
            columns.Add(new ColumnSelector("singleRef.indepid", "owning_principal_id"));
            columns.Add(new ColumnSelector("principal.sid", "sid"));
            // Evaluated on the principal side of the join. It is true when 16384 <= id < 16400, so
            // id 16384 or 16399 gives true, while 16400 or 1 gives false.
            columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new SimpleCaseUnaryExpression(new LogicalBinaryOperator(LogicalOperation.And, new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, new ColumnExpression("id"), new ConstExpression(16384)), new ComparisonPredicate(ComparisonOperator.Less, new ColumnExpression("id"), new ConstExpression(16400))), new ConstExpression(true), new ConstExpression(false))), "is_fixed_role", ColumnType.BoolColumn));
    
            
            // From Sql2012, adds authentication_type, computed per principal row by
            // GetAuthenticationTypeOfUser2012 through a delegate typed as int, and
            // default_language_name from deflanguage.
            if(m_dataSource.Version >= Engine.SqlServerVersion.Sql2012)
            {
                columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new DelegateExpression(GetAuthenticationTypeOfUser2012, ColumnType.IntColumn)), "authentication_type", ColumnType.IntColumn));
                columns.Add(new ColumnSelector("principal.deflanguage", "default_language_name"));
                
            }

            if(m_dataSource.Version >= Engine.SqlServerVersion.Sql2014)
            {
                // Only a status of exactly 32 yields true. Any other value, such as 33, yields
                // false, because the test is an equality comparison.
                columns.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("status"), new ConstExpression(32)), new ConstExpression(true), new ConstExpression(false))), "allow_encrypted_value_modifications", ColumnType.BoolColumn));
            }

            // A left join, so principals without a matching reference still appear, with a null
            // owning_principal_id.
            var join = new JoinConfigurator(JoinType.Left, "id", "depid", "principal", "singleRef", columns);
            return new JoinEvaluator(data, assemblies, join).GetResult();
        }

        /// <summary>
        /// Reads the object values for 1 as string definitions and evaluates them at once. It then
        /// renames the resulting table to sys.object_definitions before returning it.
        /// </summary>
        private OfflineDataTable LoadSysObjectDefinitions2005()
        {
            var loadSysObjectDefinitions = ReadSysObjValuesStringDefinition2005(1).GetResult();
            loadSysObjectDefinitions.Name = "sys.object_definitions";

            return loadSysObjectDefinitions;                        
        }
    }
}
