/*
 * Builds a column-metadata table from either the regular column rows, keeping only non-computed
 * ones, or the computed-column rows. The rows pass through a chain of join evaluators, each taking
 * the previous result under the alias c and adding columns: type names, bound default and rule
 * names with their schema names, the masking function and, from Sql2008 on, identity seed and
 * increment. A final select evaluator renames columns, turns nulls left by the left joins into
 * empty strings or zero, and fills columns that don't apply to the chosen source with constants.
 * Later joins read columns added by earlier ones, so the order of the chain matters.
 */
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

namespace SelsaRen.Common.OfflineMetadata
{
    /// <summary>
    /// Contains in-memory tables created from offline data for specified sys views
    /// </summary>
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        #region Private functions
        
        /// <summary>
        /// Partial load of sys.columns as well as sys.computed_columns
        /// </summary>
        /// <param name="isLoadComputed"><c>true</c> if we should use sys.computed_columns</param>
        /// <returns>Loaded and wrapped columns (sys.columns or sys.computed columns)</returns>
        private OfflineDataTable PartialLoadTableColumns2005(bool isLoadComputed)
        {
            // The flag picks the source table here and also decides, further down, whether the
            // definition, collation, persisted, sparse and masking columns are read from the rows
            // or filled with constants.
            OfflineDataTable offlineDataTable = isLoadComputed ? SysComputedColumns2005 : SysColumns;

            // Only the regular column source is filtered, dropping rows with is_computed set; the
            // computed source is used as it is.
            if (!isLoadComputed)
            {
                // This keeps the two loads apart: computed columns come only from the computed
                // source, so they don't appear twice across the two calls.
                ComparisonPredicate condition = new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("is_computed"), new Expressions.ConstExpression(false));
                WhereEvaluator whereEvaluator = new WhereEvaluator(offlineDataTable, condition);

                offlineDataTable = whereEvaluator.GetResult();
            }

            // Each join below selects c.* plus a few aliased columns from the joined side, so
            // every step passes on all columns gathered so far.
            List<ColumnSelector> columnSelectors = new List<ColumnSelector>();
            columnSelectors.Add(new ColumnSelector("c.*"));
            columnSelectors.Add(new ColumnSelector("t.name_of_type", "name_of_type"));
            columnSelectors.Add(new ColumnSelector("t.native_type_name", "native_type_name"));

            // This is an inner join, so a column whose user_type_id finds no type_id in Types is
            // dropped from the result, unlike the left joins that follow.
            JoinConfigurator joinConfiguratorColumnType = new JoinConfigurator(JoinType.Inner, "user_type_id", "type_id", "c", "t", columnSelectors);
            // From here on localEvaluator is reassigned to wrap the previous evaluator, so the
            // final select sits on top of the whole join chain.
            Evaluator localEvaluator = new Evaluators.JoinEvaluator(offlineDataTable, Types, joinConfiguratorColumnType);

            // create local in-memory table for object_id, parent_object_id, name and default_object_id columns of system object sys.objects

            ComparisonPredicate comparisonPredicateDefault = new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("type"), new Expressions.ConstExpression("D "));
            // Together with the type filter above, this keeps only objects whose type equals the
            // first constant and whose parent_object_id is 0; the object_id of those rows is then
            // matched against each column's default_object_id.
            ComparisonPredicate ComparisonPredicateRule = new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("parent_object_id"), new Expressions.ConstExpression(0));
            Predicates.LogicalBinaryOperator logicalBinaryOperatorRule = new Predicates.LogicalBinaryOperator(LogicalOperation.And, comparisonPredicateDefault, ComparisonPredicateRule);
            // The filtered objects act as the right side d of the next join, so only name and
            // schema_id of the matching object reach the column rows.
            WhereEvaluator localEvaluatorObject = new WhereEvaluator(SysObjects, logicalBinaryOperatorRule);

            // A fresh selector list is needed for each join because every configurator gets its
            // own projection of c.* plus the new aliased columns.
            columnSelectors = new List<ColumnSelector>();
            columnSelectors.Add(new ColumnSelector("c.*"));
            columnSelectors.Add(new ColumnSelector("d.name", "default_name"));
            columnSelectors.Add(new ColumnSelector("d.schema_id", "default_schema_id"));
            // A left join keeps every column; where default_object_id matches no filtered object,
            // default_name and default_schema_id are null and are turned into empty strings in the
            // final select.
            JoinConfigurator joinConfiguratorDefault = new JoinConfigurator(JoinType.Left, "default_object_id", "object_id", "c", "d", columnSelectors);

            // localEvaluator AS c left join localEvaluatorObject AS d ON c.default_object_id = d.object_id

            localEvaluator = new Evaluators.JoinEvaluator(localEvaluator, localEvaluatorObject, joinConfiguratorDefault);

            // default_schema_id only exists after the previous join, so this step can't be moved
            // before it.
            columnSelectors = new List<ColumnSelector>();
            columnSelectors.Add(new ColumnSelector("c.*"));
            columnSelectors.Add(new ColumnSelector("s.name", "default_schema_name"));
            // A column with no bound default has a null default_schema_id, matches no schema row
            // and ends with a null default_schema_name.
            JoinConfigurator joinConfiguratorDefaultSchema = new JoinConfigurator(JoinType.Left, "default_schema_id", "schema_id", "c", "s", columnSelectors);

            // localEvaluator left join SysSchemas2005 ON c.default_schema_id = s.schema_id

            localEvaluator = new Evaluators.JoinEvaluator(localEvaluator, SysSchemas2005, joinConfiguratorDefaultSchema);

            // create local in-memory table for rule objects of system object sys.objects

            ComparisonPredicate ComparisonPredicateRule2 = new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("type"), new Expressions.ConstExpression("R "));
            // The same parent_object_id = 0 condition as for defaults, paired here with the second
            // type constant, selects the objects matched against rule_object_id.
            ComparisonPredicate ComparisonPredicateRule3 = new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("parent_object_id"), new Expressions.ConstExpression(0));
            Predicates.LogicalBinaryOperator logicalBinaryOperatorRule2 = new Predicates.LogicalBinaryOperator(LogicalOperation.And, ComparisonPredicateRule2, ComparisonPredicateRule3);
            WhereEvaluator localEvaluatorRuleObject = new WhereEvaluator(SysObjects, logicalBinaryOperatorRule2);

            columnSelectors = new List<ColumnSelector>();
            columnSelectors.Add(new ColumnSelector("c.*"));
            columnSelectors.Add(new ColumnSelector("r.name", "rule_name"));
            columnSelectors.Add(new ColumnSelector("r.schema_id", "rule_schema_id"));
            // As with defaults, a left join keeps columns with no matching rule and leaves
            // rule_name and rule_schema_id null.
            JoinConfigurator joinConfiguratorRule = new JoinConfigurator(JoinType.Left, "rule_object_id", "object_id", "c", "r", columnSelectors);

            // localEvaluator left join localEvaluatorRuleObject AS r ON c.rule_object_id = r.object_id

            localEvaluator = new Evaluators.JoinEvaluator(localEvaluator, localEvaluatorRuleObject, joinConfiguratorRule);

            columnSelectors = new List<ColumnSelector>();
            columnSelectors.Add(new ColumnSelector("c.*"));
            columnSelectors.Add(new ColumnSelector("s.name", "rule_schema_name"));
            // Despite the variable name this is a left join; it resolves rule_schema_id, added by
            // the rule join just above, to rule_schema_name.
            JoinConfigurator rightJoinConfiguratorRuleSchema = new JoinConfigurator(JoinType.Left, "rule_schema_id", "schema_id", "c", "s", columnSelectors);

            // localEvaluator left join SysSchemas2005 ON c.rule_schema_id = s.schema_id

            localEvaluator = new Evaluators.JoinEvaluator(localEvaluator, SysSchemas2005, rightJoinConfiguratorRuleSchema);

            columnSelectors = new List<ColumnSelector>();
            columnSelectors.Add(new ColumnSelector("c.*"));
            columnSelectors.Add(new ColumnSelector("mc.masking_function", "masking_function"));
            // The match uses both object_id and column_id, so each column row finds at most its
            // own masking entry; columns without one get a null masking_function.
            JoinConfigurator joinConfiguratorMask = new JoinConfigurator(JoinType.Left, new string[] { "object_id", "column_id" }, new string[] { "object_id", "column_id" }, "c", "mc", columnSelectors);

            // localEvaluator left join SysMaskedColumns2016 AS mc ON c.object_id = mc.object_id AND c.column_id = mc.column_id

            localEvaluator = new Evaluators.JoinEvaluator(localEvaluator, SysMaskedColumns2016, joinConfiguratorMask);

            ColumnSelector selectExpressionDefinition;
            ColumnSelector selectExpressionUsers;
            ColumnSelector selectExpressionPersisted;

            // The three selectors below keep the same output names and types for both sources, so
            // the final table has the same columns whichever flag is passed.
            if (isLoadComputed)
            {
                // A computed column with a null definition reads as an empty string rather than
                // null.
                selectExpressionDefinition = new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("definition"), string.Empty), "computed_definition", ColumnType.StringColumn);
                selectExpressionUsers = new ColumnSelector("uses_database_collation");
                selectExpressionPersisted = new ColumnSelector("is_persisted");
            }
            else
            {
                // (do not use definition from sys.columns - available only for some types of columns: computed, check or default constraint)

                selectExpressionDefinition = new ColumnSelector(new Expressions.ConstExpression(""), "computed_definition", ColumnType.StringColumn);
                // Regular columns get a fixed false for uses_database_collation and is_persisted,
                // built by converting the constant 0 to a bool column.
                selectExpressionUsers = new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new Expressions.ConstExpression(0)), "uses_database_collation", ColumnType.BoolColumn);
                selectExpressionPersisted = new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new Expressions.ConstExpression(0)), "is_persisted", ColumnType.BoolColumn);
            }

            // This list is the final projection: it fixes the output column names, their order
            // and, for expressions, their column types.
            List<ColumnSelector> columnSelectorsTemp = new List<ColumnSelector>();
            columnSelectorsTemp.Add(new ColumnSelector("object_id", "table_id"));
            columnSelectorsTemp.Add(new ColumnSelector("column_id", "column_id"));
            columnSelectorsTemp.Add(new ColumnSelector("name", "column_name"));
            columnSelectorsTemp.Add(new ColumnSelector("user_type_id"));
            // The IsNull wrappers here and below turn nulls into empty strings, so readers of
            // these string columns can skip null checks.
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("name_of_type"), string.Empty), "user_type_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector("system_type_id", "native_type_id"));
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("native_type_name"), string.Empty), "native_type_name", ColumnType.StringColumn));
            // Non-character columns with a null collation_name read as an empty string.
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("collation_name"), string.Empty), "collation_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector("precision", "column_precision"));
            columnSelectorsTemp.Add(new ColumnSelector("scale", "column_scale"));
            columnSelectorsTemp.Add(new ColumnSelector("is_nullable", "is_nullable"));
            columnSelectorsTemp.Add(new ColumnSelector("is_identity", "is_identity"));
            // is_identity is kept as a bool and repeated as an int; a true value is converted to
            // the int column.
            columnSelectorsTemp.Add(new ColumnSelector(new ConvertExpression(ColumnType.IntColumn, new Expressions.ColumnExpression("is_identity")), "is_identity_column", ColumnType.IntColumn));
            // The masked status bit is turned into a bool and then into an int: status 65537 has
            // that bit set and gives a non-zero AND, so the column holds the converted true value,
            // while status 1 gives 0 and false.
            columnSelectorsTemp.Add(new ColumnSelector(new ConvertExpression(ColumnType.IntColumn, new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new Expressions.ColumnExpression("status"), new Expressions.ConstExpression(65536), ColumnType.BoolColumn)), "is_identity_not_for_replication", ColumnType.IntColumn));
   
            // Both version checks decide which columns exist, so the output for an older data
            // source has fewer columns than for a newer one.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                // Left outer join with sys.identity_columns that are meaningful only for identity column in particular column has the data in sys.columns

                columnSelectors = new List<ColumnSelector>();
                columnSelectors.Add(new ColumnSelector("c.*"));
                columnSelectors.Add(new ColumnSelector("i.identity_seed", "identity_seed2008"));
                columnSelectors.Add(new ColumnSelector("i.identity_increment", "identity_increment2008"));

                // The join matches only on object_id, which is why the select below has to check
                // is_identity before taking the seed and increment.
                JoinConfigurator joinConfigurator2008Ident = new JoinConfigurator(JoinType.Left, "object_id", "object_id", "c", "i", columnSelectors);

                localEvaluator = new Evaluators.JoinEvaluator(localEvaluator, SysIdentityColumns2008, joinConfigurator2008Ident);

                // The identity row is matched on the table alone, so only the identity column takes
                // its seed and increment; every other column, and one with no identity row, reads
                // as seed 0, increment 0.
                columnSelectorsTemp.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("is_identity"), new Expressions.ConstExpression(true)), new IsNullExpression(new Expressions.ColumnExpression("identity_seed2008"), decimal.Zero), new Expressions.ConstExpression(decimal.Zero)), "identity_seed", ColumnType.DecimalColumn));
                columnSelectorsTemp.Add(new ColumnSelector(new SimpleCaseUnaryExpression(new ComparisonPredicate(ComparisonOperator.Equals, new Expressions.ColumnExpression("is_identity"), new Expressions.ConstExpression(true)), new IsNullExpression(new Expressions.ColumnExpression("identity_increment2008"), decimal.Zero), new Expressions.ConstExpression(decimal.Zero)), "identity_increment", ColumnType.DecimalColumn));
            }

            // Bound default and rule ids are passed through as they are; only their names are
            // null-checked, because they come from left joins.
            columnSelectorsTemp.Add(new ColumnSelector("default_object_id", "bound_default_id"));
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("default_name"), string.Empty), "bound_default_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("default_schema_name"), string.Empty), "bound_default_owner_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector("rule_object_id", "bound_rule_id"));
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("rule_name"), string.Empty), "bound_rule_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector(new IsNullExpression(new Expressions.ColumnExpression("rule_schema_name"), string.Empty), "bound_rule_owner_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector("max_length", "max_length"));
            columnSelectorsTemp.Add(new ColumnSelector("is_rowguidcol", "is_rowguidcol"));
            columnSelectorsTemp.Add(new ColumnSelector("is_filestream", "is_filestream"));
            columnSelectorsTemp.Add(new ColumnSelector("is_replicated", "is_replicated"));
            columnSelectorsTemp.Add(new ColumnSelector("is_non_sql_subscribed", "is_non_sql_subscribed"));
            columnSelectorsTemp.Add(new ColumnSelector("is_merge_published", "is_merge_published"));
            columnSelectorsTemp.Add(new ColumnSelector("is_dts_replicated", "is_dts_replicated"));
            columnSelectorsTemp.Add(new ColumnSelector("is_xml_document", "is_xml_document"));
            columnSelectorsTemp.Add(new ColumnSelector("xml_collection_id", "xml_collection_id"));
            columnSelectorsTemp.Add(selectExpressionDefinition);
            columnSelectorsTemp.Add(selectExpressionUsers);
            columnSelectorsTemp.Add(selectExpressionPersisted);
            // A null is_ansi_padded becomes 0 before the int conversion, so the output column is
            // never null.
            columnSelectorsTemp.Add(new ColumnSelector(new ConvertExpression(ColumnType.IntColumn, new IsNullExpression(new Expressions.ColumnExpression("is_ansi_padded"), 0)), "is_ansi_padding_on", ColumnType.IntColumn));

            // Sparse and column-set flags come from status bits only for regular columns; the
            // computed source gets false for both so the column list stays the same.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                if (isLoadComputed == false)
                {
                    // Each flag is the status value ANDed with one mask and typed as bool, so any
                    // non-zero result reads as set.
                    columnSelectorsTemp.Add(new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new Expressions.ColumnExpression("status"), new Expressions.ConstExpression(16777216), ColumnType.BoolColumn), "is_sparse", ColumnType.BoolColumn));
                    columnSelectorsTemp.Add(new ColumnSelector(new BitwiseBinaryExpression(BitwiseBinaryOperation.And, new Expressions.ColumnExpression("status"), new Expressions.ConstExpression(33554432), ColumnType.BoolColumn), "is_column_set", ColumnType.BoolColumn));
                }
                else
                {
                    // Constant false keeps is_sparse and is_column_set present with the same type
                    // for computed-column loads.
                    columnSelectorsTemp.Add(new ColumnSelector(new Expressions.ConstExpression(false), "is_sparse", ColumnType.BoolColumn));
                    columnSelectorsTemp.Add(new ColumnSelector(new Expressions.ConstExpression(false), "is_column_set", ColumnType.BoolColumn));
                }
            }

            // These schema and collection name columns are always filled with empty strings here,
            // whatever the source or version.
            columnSelectorsTemp.Add(new ColumnSelector(new ConstExpression(string.Empty), "user_type_schema_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector(new ConstExpression(string.Empty), "xml_collection_schema_name", ColumnType.StringColumn));
            columnSelectorsTemp.Add(new ColumnSelector(new ConstExpression(string.Empty), "xml_collection_name", ColumnType.StringColumn));

            // The masking and generated-always columns exist only when the data source version is
            // Sql2016 or later.
            if (m_dataSource.Version >= SqlServerVersion.Sql2016)
            {
                if (isLoadComputed == false)
                {
                    // masking_function was added by the masked-columns join, so for columns
                    // without a masking entry it is null here, not an empty string.
                    columnSelectorsTemp.Add(new ColumnSelector("is_masked", "is_masked"));
                    columnSelectorsTemp.Add(new ColumnSelector("masking_function", "masking_function"));
                    columnSelectorsTemp.Add(new ColumnSelector("generated_always_type", "generated_always_type"));
                    columnSelectorsTemp.Add(new ColumnSelector("generated_always_type_desc", "generated_always_type_desc"));
                }
                else
                {
                    // For computed columns the four values are constants whose types match the
                    // ones read for regular columns: false, empty string, byte 0 and empty string.
                    columnSelectorsTemp.Add(new ColumnSelector(new Expressions.ConstExpression(false), "is_masked", ColumnType.BoolColumn));
                    columnSelectorsTemp.Add(new ColumnSelector(new Expressions.ConstExpression(string.Empty), "masking_function", ColumnType.StringColumn));
                    columnSelectorsTemp.Add(new ColumnSelector(new Expressions.ConstExpression((byte)0), "generated_always_type", ColumnType.ByteColumn));
                    columnSelectorsTemp.Add(new ColumnSelector(new Expressions.ConstExpression(string.Empty), "generated_always_type_desc", ColumnType.StringColumn));
                }
            }

            // The select takes the whole join chain as input and keeps only the columns listed in
            // columnSelectorsTemp, dropping helper columns such as name_of_type or default_name.
            SelectEvaluator selectEvaluatorColumn = new SelectEvaluator(localEvaluator, columnSelectorsTemp);

            // GetResult on the outermost evaluator returns the finished in-memory table; the
            // caller gets a new table, not one of the cached sys view tables.
            return selectEvaluatorColumn.GetResult();
        }
        
        #endregion
    }
}
