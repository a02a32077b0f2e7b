/*
 * Builds in-memory catalog tables for foreign keys and their columns, full-text catalogs, indexes
 * and index columns, XML indexes, contract message usages, numbered procedures, parameters and
 * certificates from the offline data source's system view tables. Each loader composes evaluators:
 * a SelectEvaluator picks, renames or derives columns from a source table, and WhereEvaluator,
 * JoinEvaluator, OrderByEvaluator or the name-lookup helpers wrap it. Calling GetResult on the
 * outermost evaluator produces the table. Several loaders read m_dataSource.Version to add columns
 * only for 2008 or 2012 and later, and some add constant empty-string name columns next to the
 * matching id columns.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;

namespace SelsaRen.Common.OfflineMetadata
{
    public partial class SysViews<TDataSource>
        where TDataSource : IOfflineDataSource
    {
        /// <summary>
        /// Projects eleven columns from SysForeignKeys2005, renaming identifiers such as object_id
        /// to foreign_key_id and parent_object_id to referencing_table_id, and returns them ordered
        /// by referencing table and then by foreign key id.
        /// </summary>
        private OfflineDataTable LoadForeignKeys2005()
        {
            var eqs = new[]
            {
                new ColumnSelector("object_id", "foreign_key_id"),
                new ColumnSelector("name", "foreign_key_name"),
                new ColumnSelector("parent_object_id", "referencing_table_id"),
                new ColumnSelector("referenced_object_id", "referenced_table_id"),
                new ColumnSelector("key_index_id", "referenced_key_id"),
                new ColumnSelector("is_not_for_replication"),
                new ColumnSelector("is_not_trusted"),
                new ColumnSelector("delete_referential_action"),
                new ColumnSelector("update_referential_action"),
                new ColumnSelector("is_disabled"),
                new ColumnSelector("is_system_named")
            };
            var selectEvaluator    = new SelectEvaluator(SysForeignKeys2005, eqs);
            var orderByExpressions = new[] {new OrderByExpression(true, "referencing_table_id"), new OrderByExpression(true, "foreign_key_id")};
            // The sort keys use the output aliases rather than the source names, so the order-by
            // evaluator has to wrap the select evaluator and not the raw source table.
            var orderByEvaluator   = new OrderByEvaluator(selectEvaluator, new OrderByConfigurator(orderByExpressions));

            return orderByEvaluator.GetResult();
        }

        private OfflineDataTable LoadForeignKeyColumns2005()
        {
            // Six columns per foreign key column; constraint_object_id and constraint_column_id
            // are renamed, while the parent and referenced ids keep their source names.
            var selectEvaluator =
                new SelectEvaluator(
                                    SysForeignKeyColumns2005,
                                    new[]
                                    {
                                        new ColumnSelector("constraint_object_id", "foreign_key_id"),
                                        new ColumnSelector("constraint_column_id", "foreign_key_column_id"),
                                        new ColumnSelector("parent_object_id"),
                                        new ColumnSelector("parent_column_id"),
                                        new ColumnSelector("referenced_object_id"),
                                        new ColumnSelector("referenced_column_id"),
                                    });

            // Sorting by parent_object_id, then foreign_key_id, then foreign_key_column_id keeps
            // all columns of one key together, in key column order, within each referencing table.
            var orderByEvaluator =
                new OrderByEvaluator(selectEvaluator, new OrderByConfigurator(new OrderByExpression[] {new OrderByExpression(true, "parent_object_id"), new OrderByExpression(true, "foreign_key_id"), new OrderByExpression(true, "foreign_key_column_id")}));

            return orderByEvaluator.GetResult();
        }

        private OfflineDataTable LoadFulltextCatalogs2005()
        {
            var eqs = new List<ColumnSelector>();
            eqs.Add(new ColumnSelector("fulltext_catalog_id"));
            eqs.Add(new ColumnSelector("name", "fulltext_catalog_name"));
            // A null path becomes an empty string, so fulltext_catalog_path is always a non-null
            // string column.
            eqs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("path"), string.Empty), "fulltext_catalog_path", ColumnType.StringColumn));
            eqs.Add(new ColumnSelector("is_default"));
            eqs.Add(new ColumnSelector("is_accent_sensitivity_on"));
            // Null data_space_id, file_id and principal_id become 0, so these three columns are
            // always integers.
            eqs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("data_space_id"), 0), "data_space_id", ColumnType.IntColumn));
            eqs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("file_id"), 0), "fulltext_file_id", ColumnType.IntColumn));
            eqs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("principal_id"), 0), "principal_id", ColumnType.IntColumn));

            var evaluator     = new SelectEvaluator(SysFulltextCatalogs, eqs);
            // The filegroup name lookup reads data_space_id after the null replacement, so a
            // catalog without a data space passes 0 rather than null.
            var filegroupEval = AddFilegroupName2005(evaluator, filegroupIdColumn: "data_space_id", columnName: "data_space_name");
            // The principal lookup wraps the filegroup result, so the returned table has both
            // added name columns. Swapping the two calls would only change which helper wraps the
            // other.
            var principalEval = AddPrincipalName2005(filegroupEval, principalIdColumn: "principal_id", columnName: "principal_name");

            return principalEval.GetResult();
        }

        /// <summary>
        /// One method serves 2005, 2008 and 2012 sources: the base columns are always selected, and
        /// later columns are appended depending on the source version.
        /// </summary>
        private OfflineDataTable LoadFulltextIndexes2005_2008_2012()
        {
            var eqs = new List<ColumnSelector>();
            eqs.Add(new ColumnSelector("object_id", "table_id"));
            eqs.Add(new ColumnSelector("unique_index_id"));
            eqs.Add(new ColumnSelector("fulltext_catalog_id"));
            eqs.Add(new ColumnSelector("is_enabled"));

            // A null change_tracking_state is reported as the string "A".
            eqs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("change_tracking_state"), "A"), "change_tracking_state", ColumnType.StringColumn));
            eqs.Add(new ColumnSelector("crawl_type"));

            // From 2008, data_space_id is exposed as filegroup_id with null mapped to 0, and
            // stoplist_id is added with null mapped to -1.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                eqs.Add(IsNullExpression.CreateColumnSelector("data_space_id", "filegroup_id", 0, ColumnType.IntColumn));
                eqs.Add(IsNullExpression.CreateColumnSelector("stoplist_id", -1, ColumnType.IntColumn));
            }

            // From 2012, property_list_id is added, with null mapped to -1.
            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                eqs.Add(IsNullExpression.CreateColumnSelector("property_list_id", -1, ColumnType.IntColumn));
            }

            // The name columns are constant empty strings and follow the same version checks as
            // their id columns. For example, a 2008 source gets filegroup and stoplist ids and
            // names, but no property list id or name.
            eqs.Add(new ColumnSelector(new ConstExpression(string.Empty), "fulltext_catalog_name", ColumnType.StringColumn));

            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                eqs.Add(new ColumnSelector(new ConstExpression(string.Empty), "filegroup_name", ColumnType.StringColumn));
                eqs.Add(new ColumnSelector(new ConstExpression(string.Empty), "stoplist_name", ColumnType.StringColumn));
            }

            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                eqs.Add(new ColumnSelector(new ConstExpression(string.Empty), "property_list_name", ColumnType.StringColumn));
            }

            // No ordering is applied here, unlike the foreign key and parameter loaders.
            var evaluator = new SelectEvaluator(SysFulltextIndexes, eqs);

            return evaluator.GetResult();
        }

        private OfflineDataTable LoadFulltextIndexColumns2005_2008_2012()
        {
            var eqs = new List<ColumnSelector>();
            eqs.Add(new ColumnSelector("object_id"));
            eqs.Add(new ColumnSelector("column_id"));
            // A null type_column_id becomes -1.
            eqs.Add(new ColumnSelector(new IsNullExpression(new ColumnExpression("type_column_id"), -1), "type_column_id", ColumnType.IntColumn));
            eqs.Add(new ColumnSelector("language_id"));

            if (m_dataSource.Version >= SqlServerVersion.Sql2012)
            {
                // From 2012, statistical_semantics is converted to a bool column instead of being
                // passed through as stored.
                eqs.Add(new ColumnSelector(new ConvertExpression(ColumnType.BoolColumn, new ColumnExpression("statistical_semantics")), "statistical_semantics", ColumnType.BoolColumn));
            }

            var evaluator = new SelectEvaluator(SysFulltextIndexColumns, eqs);

            return evaluator.GetResult();
        }

        private OfflineDataTable LoadXmlIndexes2005()
        {
            // The three predicates are combined with And below. Only rows that are neither unique
            // constraints nor primary keys and whose type equals 3 are kept.
            var whereComparisons = new List<Predicate>();
            whereComparisons.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_unique_constraint"), new ConstExpression(false)));
            whereComparisons.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_primary_key"), new ConstExpression(false)));
            whereComparisons.Add(new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("type"), new ConstExpression(3)));

            Evaluator whereEval = new WhereEvaluator(SysXmlIndexes2005, new LogicalBinaryOperator(LogicalOperation.And, whereComparisons));

            // Both sides join on object_id and index_id. The result keeps every filtered index
            // column under alias t1 plus column_id from the index column table (t7). Because this
            // is an inner join, an index with no matching index column row is dropped.
            var usingColumns       = new[] {"object_id", "index_id"};
            var sysIndexColumnsEqs = new[] {new ColumnSelector("t1.*"), new ColumnSelector("t7.column_id", "column_id")};
            var joinEval           = new JoinEvaluator(whereEval, SysIndexColumns, new JoinConfigurator(JoinType.Inner, usingColumns, usingColumns, "t1", "t7", sysIndexColumnsEqs));

            // This list is the projection of the second join below. Its t1 columns refer to the
            // output of the first join, including the column_id that join added.
            var constExpressions = new List<ColumnSelector>();
            constExpressions.Add(new ColumnSelector("t1.object_id", "parent_object_id"));
            constExpressions.Add(new ColumnSelector("t1.index_id", "index_id"));
            constExpressions.Add(new ColumnSelector("t1.name", "index_name"));
            // secondary_type and using_xml_index_id come from the left side, and nulls become a
            // single space and 0.
            constExpressions.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "secondary_type", " ", ColumnType.StringColumn));
            constExpressions.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Left, "using_xml_index_id", 0, ColumnType.IntColumn));
            constExpressions.Add(new ColumnSelector("t1.fill_factor", "fill_factor"));
            constExpressions.Add(new ColumnSelector("t1.is_padded", "is_padded"));
            constExpressions.Add(new ColumnSelector("t1.ignore_dup_key", "ignore_dup_key"));
            // no_recompute comes from the statistics side. Since the second join is a left join,
            // an index without a matching statistics row gets false instead of null.
            constExpressions.Add(IsNullExpression.CreateJoinColumnSelector(JoinDataSource.Right, "no_recompute", false, ColumnType.BoolColumn));
            constExpressions.Add(new ColumnSelector("t1.allow_row_locks", "allow_row_locks"));
            constExpressions.Add(new ColumnSelector("t1.allow_page_locks", "allow_page_locks"));
            constExpressions.Add(new ColumnSelector("t1.column_id", "column_id"));
            constExpressions.Add(new ColumnSelector("t1.is_disabled", "is_disabled"));

            // Maps tinyprop codes to xml_index_type: 0 gives 0, 'L' gives 2, 'P', 'R' and 'V' give
            // 1, and 'S' gives 3. The characters are compared by their integer codes, so 'L' is
            // compared as 76.
            var caseConditions = new List<WhenThenPair>();
            caseConditions.Add(new WhenThenPair(new ConstExpression(0), new ConstExpression((byte) 0)));
            caseConditions.Add(new WhenThenPair(new ConstExpression((int) 'L'), new ConstExpression((byte) 2)));
            caseConditions.Add(new WhenThenPair(new ConstExpression((int) 'P'), new ConstExpression((byte) 1)));
            caseConditions.Add(new WhenThenPair(new ConstExpression((int) 'R'), new ConstExpression((byte) 1)));
            caseConditions.Add(new WhenThenPair(new ConstExpression((int) 'V'), new ConstExpression((byte) 1)));
            caseConditions.Add(new WhenThenPair(new ConstExpression((int) 'S'), new ConstExpression((byte) 3)));

            // Any tinyprop value not listed, including a value that matches no pair, falls to the
            // default of byte 0. The expression is evaluated against the left side of the join.
            Expression caseExpr = new CaseExpression(new ColumnExpression("tinyprop"), caseConditions, new ConstExpression((byte) 0));
            constExpressions.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, caseExpr), "xml_index_type", ColumnType.ByteColumn));

            // Rows where is_hypothetical is true are removed after the first join and before the
            // statistics join, so they never reach the final projection.
            var notHypotheticalEval = new WhereEvaluator(joinEval, new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_hypothetical"), new ConstExpression(false)));
            var statisticsColumns   = new[] {"object_id", "stats_id"};
            // The left join matches the index's object_id and index_id against the statistics
            // table's object_id and stats_id, which uses different key names on each side.
            var constJoinEval       = new JoinEvaluator(notHypotheticalEval, SysStatistics, new JoinConfigurator(JoinType.Left, usingColumns, statisticsColumns, "t1", "t2", constExpressions));

            return constJoinEval.GetResult();
        }

        private OfflineDataTable LoadContractMessageUsages2005()
        {
            // Four columns are taken from the source, with service_contract_id renamed to
            // contract_id. message_type_name is always an empty string here.
            var eqs = new[]
            {
                new ColumnSelector("service_contract_id", "contract_id"),
                new ColumnSelector("message_type_id"),
                new ColumnSelector("is_sent_by_initiator"),
                new ColumnSelector("is_sent_by_target"),
                new ColumnSelector(new ConstExpression(string.Empty), "message_type_name", ColumnType.StringColumn)
            };

            var evaluator = new SelectEvaluator(SysContractMessageUsages2005, eqs);

            return evaluator.GetResult();
        }

        private OfflineDataTable LoadNumberedProcedures2005()
        {
            // Passes through object_id and definition and renames procedure_number to number, with
            // no filtering or ordering.
            var eqs = new[]
            {
                new ColumnSelector("object_id"),
                new ColumnSelector("procedure_number", "number"),
                new ColumnSelector("definition")
            };

            var evaluator = new SelectEvaluator(SysNumberedProcedures2005, eqs);

            return evaluator.GetResult();
        }

        private OfflineDataTable LoadParameters2005_2008_2012()
        {
            var eqs = new List<ColumnSelector>();
            // Eleven base columns present in every supported version. object_id becomes parent_id,
            // and the name, precision and scale columns get parameter_ prefixes.
            eqs.AddRange(new[]
            {
                new ColumnSelector("object_id", "parent_id"),
                new ColumnSelector("parameter_id"),
                new ColumnSelector("name", "parameter_name"),
                new ColumnSelector("system_type_id"),
                new ColumnSelector("precision", "parameter_precision"),
                new ColumnSelector("scale", "parameter_scale"),
                new ColumnSelector("user_type_id"),
                new ColumnSelector("max_length"),
                new ColumnSelector("is_xml_document"),
                new ColumnSelector("xml_collection_id"),
                new ColumnSelector("is_output")
            });

            // is_readonly is added only for 2008 and later, so earlier sources produce a table
            // without that column.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                eqs.Add(new ColumnSelector("is_readonly"));
            }

            // The three type name columns are constant empty strings, each wrapped in a
            // JoinExpression for the left side and typed as string columns.
            eqs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "native_type_name", ColumnType.StringColumn));
            eqs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "user_type_schema_name", ColumnType.StringColumn));
            eqs.Add(new ColumnSelector(new JoinExpression(JoinDataSource.Left, new ConstExpression(string.Empty)), "user_type_name", ColumnType.StringColumn));

            var selectEvaluator  = new SelectEvaluator(SysParameters2005, eqs);
            // Parameters are ordered by parent_id and then parameter_id. Both are aliases, so the
            // sort again wraps the select.
            var orderByEvaluator = new OrderByEvaluator(selectEvaluator, new OrderByConfigurator(new OrderByExpression[] {new OrderByExpression(true, "parent_id"), new OrderByExpression(true, "parameter_id")}));

            return orderByEvaluator.GetResult();
        }

        private OfflineDataTable LoadCertificates2005()
        {
            // Ten certificate columns pass through unchanged, apart from name becoming
            // certificate_name. A null attested_by becomes an empty string.
            var eqs = new[]
            {
                new ColumnSelector("certificate_id"), new ColumnSelector("name", "certificate_name"), new ColumnSelector("principal_id"), new ColumnSelector("pvt_key_encryption_type"), new ColumnSelector("is_active_for_begin_dialog"),
                new ColumnSelector("issuer_name"), new ColumnSelector("cert_serial_number"), new ColumnSelector("subject"), new ColumnSelector("expiry_date"), new ColumnSelector("start_date"),
                IsNullExpression.CreateColumnSelector("attested_by", string.Empty, ColumnType.StringColumn)
            };

            var selectEvaluator = new SelectEvaluator(SysCertificates2005, eqs);

            // The principal name lookup wraps the select and keys on principal_id, producing
            // principal_name in the returned table.
            return AddPrincipalName2005(selectEvaluator, principalIdColumn: "principal_id", columnName: "principal_name").GetResult();
        }
    }
}
