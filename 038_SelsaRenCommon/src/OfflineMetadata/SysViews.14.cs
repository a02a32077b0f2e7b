/*
 * Builds offline copies of several SQL Server catalog views (full-text stopwords and index
 * columns, XML indexes, numbered procedures, parameters, server principals) from base system
 * tables read through m_dataSource. Two loaders walk a table reader row by row into a hand-built
 * OfflineDataTable. The rest compose evaluators: WhereEvaluator filters, JoinEvaluator joins and
 * SelectEvaluator projects and renames, and GetResult turns the chain into a table. Some loaders
 * change their filter or column list by m_dataSource.Version, and each call builds a new result
 * table.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using SelsaRen.Common.OfflineMetadata.Helpers;

namespace SelsaRen.Common.OfflineMetadata
{
    /// <summary>
    /// For internal use only (may cause breaking changes).
    /// </summary>
    public partial class SysViews<TDataSource> where TDataSource : IOfflineDataSource
    {
        private OfflineDataTable LoadSysFulltextStopwords2008()
        {
            // The three columns are declared before any row is read, because each NewRow below is
            // shaped by these columns and is filled by column name.
            OfflineDataTable fulltextStopwordsTable = new OfflineDataTable();
            fulltextStopwordsTable.Name = "sys.fulltext_stopwords";

            fulltextStopwordsTable.Columns.Add(new SimpleDataColumn("stoplist_id", ColumnType.IntColumn));
            fulltextStopwordsTable.Columns.Add(new SimpleDataColumn("stopword", ColumnType.StringColumn));
            fulltextStopwordsTable.Columns.Add(new SimpleDataColumn("language_id", ColumnType.IntColumn));

            // If sysftstops cannot be found, no rows are added, but the join below still runs on
            // the empty table.
            ITable ftStopTable = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysftstops]");
            if (ftStopTable != null)
            {
                using (var reader = m_dataSource.GetTableReader(ftStopTable))
                {
                    while (reader.Read())
                    {
                        IRow currentRow = reader.CurrentRow;

                        SimpleDataRow simpleDataRow = fulltextStopwordsTable.NewRow();

                        // The casts expect non-null SqlInt32 values in stoplist_id and
                        // language_id, since SqlInt32.Value throws on a null.
                        simpleDataRow["stoplist_id"] =
                            ((SqlInt32)currentRow[(int)SysFulltextStopwords2008.stoplist_id].GetValue())
                            .Value;
                        simpleDataRow["stopword"] =
                            currentRow[(int)SysFulltextStopwords2008.stopword].GetValue().ToString();
                        simpleDataRow["language_id"] =
                            ((SqlInt32)currentRow[(int)SysFulltextStopwords2008.language_id].GetValue())
                            .Value;

                        fulltextStopwordsTable.Rows.Add(simpleDataRow);
                    }
                }
            }

            // "f.*" keeps only the stopword table's own columns in the output, so nothing from the
            // language table is added.
            ColumnSelector[] columnSelectors =
            {
                new ColumnSelector("f.*")
            };

            // The inner join on language_id drops any stopword whose language_id has no matching
            // row in the language table; the right side gets an empty alias.
            JoinEvaluator evaluator = new JoinEvaluator(fulltextStopwordsTable, LoadFulltextLanguages2008_2012(),
                new JoinConfigurator(JoinType.Inner, "language_id", "language_id", "f", string.Empty, columnSelectors));

            return evaluator.GetResult();
        }

        private OfflineDataTable LoadSysFulltextIndexColumns2005()
        {
            // Renames subobject_id to column_id and value_number to language_id, and converts
            // value to an int column named type_column_id.
            ColumnSelector[] columnSelectors =
            {
                new ColumnSelector("object_id"),
                new ColumnSelector("subobject_id", "column_id"),
                new ColumnSelector(
                    new ConvertExpression(ColumnType.IntColumn,
                        new ColumnExpression(nameof(SysFulltextIndexColumns2005.value))),
                    nameof(SysFulltextIndexColumns2008_2012.type_column_id), ColumnType.IntColumn),
                new ColumnSelector(nameof(SysFulltextIndexColumns2005.value_number), nameof(SysFulltextIndexColumns2005.language_id))
            };

            // The rows come from the shared object-values reader called with 42, the same call the
            // 2012 loader makes.
            Evaluator returnRecords = ReadSysObjValuesStringDefinition2005(42);

            return new SelectEvaluator(returnRecords, columnSelectors).GetResult();
        }

        private OfflineDataTable LoadSysFulltextIndexColumns2012()
        {
            // Same projection as the 2005 loader, except that type_column_id and a new
            // statistical_semantics column are both taken from different bits of value.
            ColumnSelector[] columnSelectors =
            {
                new ColumnSelector("object_id"),
                new ColumnSelector("subobject_id", "column_id"),
                new ColumnSelector(
                    new NullIfExpression(
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression(nameof(SysFulltextIndexColumns2008_2012.value)),
                            new ConstExpression(4294967295L), ColumnType.IntColumn), -1),
                    nameof(SysFulltextIndexColumns2008_2012.type_column_id), ColumnType.IntColumn),
                new ColumnSelector(nameof(SysFulltextIndexColumns2008_2012.value_number), nameof(SysFulltextIndexColumns2008_2012.language_id)),
                BitwiseBinaryExpression.CreateSimpleBitwiseExpression(nameof(SysFulltextIndexColumns2008_2012.value), 4294967296L,
                    nameof(SysFulltextIndexColumns2008_2012.statistical_semantics), ColumnType.IntColumn)
            };

            Evaluator returnRecords = ReadSysObjValuesStringDefinition2005(42);

            return new SelectEvaluator(returnRecords, columnSelectors).GetResult();
        }

        private OfflineDataTable LoadSysXmlIndexes2005()
        {
            SimpleCaseUnaryExpression caseExpr = new SimpleCaseUnaryExpression(
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("tinyprop"),
                    new ConstExpression(0)), new ConstExpression(DBNull.Value),
                new ConvertExpression(ColumnType.FloatColumn, new ColumnExpression("tinyprop")));

            Expression isSecondaryExpr = new ConvertExpression(ColumnType.StringColumn, caseExpr);

            // The 2005 filter: any index whose indid is 32000 or more counts as an XML index.
            Predicate secondaryXMLIndexPredicate =
                new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, new ColumnExpression("indid"),
                    new ConstExpression(32000));

            // Later versions use a half-open range instead: 256000 <= indid < 257000, so indid
            // 256001 passes, while 32001 passes only under the 2005 filter.
            List<Predicate> isXmlIndexPredicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.GreaterOrEquals, new ColumnExpression("indid"),
                    new ConstExpression(256000)),
                new ComparisonPredicate(ComparisonOperator.Less, new ColumnExpression("indid"),
                    new ConstExpression(257000))
            };

            Predicate isXMLIndexFilterPredicate =
                new LogicalBinaryOperator(LogicalOperation.And, isXmlIndexPredicates);

            // The two key arrays pair up by position: id matches depid and indid matches depsubid.
            string[] sysIdxStatsPKColumnNames = {"id", "indid"};
            string[] sysIdxStatsFKColumnNames = {"depid", "depsubid"};

            // Columns prefixed "i." come from the filtered index rows and "ui." from the object
            // reference rows; the computed columns are wrapped in JoinExpression tagged
            // JoinDataSource.Left.
            ColumnSelector[] columnSelectors =
            {
                new ColumnSelector("i.id", "object_id"),
                new ColumnSelector("i.name", "name"),
                new ColumnSelector("i.indid", "index_id"),
                new ColumnSelector("i.type", "type"),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left, isSecondaryExpr),
                    "secondary_type", ColumnType.StringColumn),
                new ColumnSelector("ui.indepsubid", "using_xml_index_id"),
                new ColumnSelector("i.fillfact", "fill_factor"),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(16), ColumnType.BoolColumn)),
                    "is_padded", ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(4), ColumnType.BoolColumn)),
                    "ignore_dup_key", ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(128), ColumnType.BoolColumn)),
                    "is_disabled", ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new ConvertExpression(ColumnType.BoolColumn, new ArithmeticBinaryExpression(ArithmeticBinaryOperation.Subtraction,
                            new ConstExpression(1),
                            new ArithmeticBinaryExpression(ArithmeticBinaryOperation.Division,
                                new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                                    new ColumnExpression("status"),
                                    new ConstExpression(512), ColumnType.IntColumn),
                                new ConstExpression(512))))), "allow_row_locks",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new ConvertExpression(ColumnType.BoolColumn, new ArithmeticBinaryExpression(ArithmeticBinaryOperation.Subtraction,
                            new ConstExpression(1),
                            new ArithmeticBinaryExpression(ArithmeticBinaryOperation.Division,
                                new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                                    new ColumnExpression("status"),
                                    new ConstExpression(1024), ColumnType.IntColumn),
                                new ConstExpression(1024))))), "allow_page_locks",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(256), ColumnType.BoolColumn)), "is_hypothetical",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(64), ColumnType.BoolColumn)), "is_unique_constraint",
                    ColumnType.BoolColumn),
                new ColumnSelector(
                    new JoinExpression(JoinDataSource.Left,
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(32), ColumnType.BoolColumn)),
                    "is_primary_key", ColumnType.BoolColumn),
                new ColumnSelector("i.tinyprop", "tinyprop")
            };

            // Filters SysIdxStats2005 by the version-specific predicate first, then left-joins to
            // the object references read with 100, -1, -1, so filtered indexes with no matching
            // reference still appear.
            return new JoinEvaluator(new WhereEvaluator(SysIdxStats2005,
                    m_dataSource.Version == SqlServerVersion.Sql2005 ? secondaryXMLIndexPredicate : isXMLIndexFilterPredicate),
                    ReadSysSingleObjRefsTable(100, -1, -1), new JoinConfigurator(JoinType.Left,
                    sysIdxStatsPKColumnNames, sysIdxStatsFKColumnNames, "i", "ui", columnSelectors)).GetResult();
        }

        private OfflineDataTable LoadSysNumberedProcedures2005()
        {
            // All three conditions must hold: class = 1, subobject_id > 1 and value_number = 0, so
            // subobject_id 1 is left out and 2 is kept.
            List<Predicate> predicates = new List<Predicate>
            {
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"),
                    new ConstExpression(1)),
                new ComparisonPredicate(ComparisonOperator.Greater,
                    new ColumnExpression("subobject_id"), new ConstExpression(1)),
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("value_number"),
                    new ConstExpression(0))
            };

            // subobject_id is narrowed to a short column for procedure_number, and definition is
            // passed through unchanged.
            ColumnSelector[] columnSelectors =
            {
                new ColumnSelector("object_id"),
                new ColumnSelector(
                    new ConvertExpression(ColumnType.ShortColumn,
                        new ColumnExpression("subobject_id")),
                    "procedure_number", ColumnType.ShortColumn),
                new ColumnSelector("definition")
            };

            // The predicate is passed into the object-values reader itself, so rows are filtered
            // before the projection sees them.
            Predicate predicate = new LogicalBinaryOperator(LogicalOperation.And, predicates);

            return new SelectEvaluator(
                ReadSysObjValuesStringDefinition2005(predicate),
                columnSelectors).GetResult();
        }

        /// <summary>
        /// One loader serves three versions; the only difference is the is_readonly column added
        /// for 2008 and later.
        /// </summary>
        private OfflineDataTable LoadSysParameters2005_2008_2012()
        {
            string isXmlDocumentName = "is_xml_document";

            ColumnSelector[] columnSelectors =
            {
                new ColumnSelector("id", nameof(SysParameters2012.object_id)),
                new ColumnSelector("colid", nameof(SysParameters2012.parameter_id)),
                IsNullExpression.CreateColumnSelector("name", string.Empty, ColumnType.StringColumn),
                new ColumnSelector("xtype", nameof(SysParameters2012.system_type_id)),
                new ColumnSelector("prec", nameof(SysParameters2012.precision)),
                new ColumnSelector("scale"),
                new ColumnSelector("utype", nameof(SysParameters2012.user_type_id)),
                new ColumnSelector("length", nameof(SysParameters2012.max_length)),
                new ColumnSelector(
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                        new ColumnExpression("status"),
                        new ConstExpression(2048), ColumnType.BoolColumn), isXmlDocumentName, ColumnType.BoolColumn),
                new ColumnSelector("xmlns", "xml_collection_id"),
                new ColumnSelector(
                    new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                        new ColumnExpression("status"),
                        new ConstExpression(512), ColumnType.BoolColumn), "is_output", ColumnType.BoolColumn)
            };

            // The test depends on the SqlServerVersion values being ordered, so that every version
            // from Sql2008 onward passes.
            if (m_dataSource.Version >= SqlServerVersion.Sql2008)
            {
                ColumnSelector readOnlySelector =
                    new ColumnSelector(
                        new BitwiseBinaryExpression(BitwiseBinaryOperation.And,
                            new ColumnExpression("status"),
                            new ConstExpression(4194304), ColumnType.BoolColumn), "is_readonly", ColumnType.BoolColumn);

                // Resizing and writing the last slot appends is_readonly, taken from status bit
                // 4194304, as the final output column.
                Array.Resize(ref columnSelectors, columnSelectors.Length + 1);
                columnSelectors[columnSelectors.Length - 1] = readOnlySelector;
            }

            // Only syscolpars rows with number = 1 are loaded; the constant is cast to short
            // before the comparison.
            return new SelectEvaluator(
                LoadTable(m_dataSource, "[sys].[syscolpars]",
                    new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("number"),
                        new ConstExpression((short) 1))),
                columnSelectors).GetResult();
        }

        /// <summary>
        /// Copies login rows from sysxlgns into a three-column table; unlike the stopword loader it
        /// sets no table name and runs no join.
        /// </summary>
        private OfflineDataTable LoadSysServerPrincipals2005()
        {
            OfflineDataTable serverPrincipalsTable = new OfflineDataTable();

            serverPrincipalsTable.Columns.Add(
                new SimpleDataColumn("principal_id", ColumnType.IntColumn));
            serverPrincipalsTable.Columns.Add(
                new SimpleDataColumn("name", ColumnType.StringColumn));
            serverPrincipalsTable.Columns.Add(
                new SimpleDataColumn("sid", ColumnType.BytesColumn));

            ITable sysServerPrincipalTable = OfflineDataReaderHelper.GetTable(m_dataSource, "[sys].[sysxlgns]");

            // When sysxlgns cannot be found, the method returns the empty three-column table.
            if (sysServerPrincipalTable != null)
            {
                using (var reader = m_dataSource.GetTableReader(sysServerPrincipalTable))
                {
                    while (reader.Read())
                    {
                        IRow currentRow = reader.CurrentRow;

                        // Rows whose type reads "M" are skipped; every other row is copied.
                        if (currentRow[(int)SysServerPrincipalsColumn2005.type].GetValue().ToString() != "M")
                        {
                            SimpleDataRow simpleDataRow = serverPrincipalsTable.NewRow();

                            // principal_id expects a non-null SqlInt32 id, since SqlInt32.Value
                            // throws on a null.
                            simpleDataRow["principal_id"] =
                                ((SqlInt32)currentRow[(int)SysServerPrincipalsColumn2005.id].GetValue()).Value;
                            simpleDataRow["name"] =
                                currentRow[(int)SysServerPrincipalsColumn2005.name].GetValue().ToString();
                            // sid is read through ReadSqlBytes into the bytes column.
                            simpleDataRow["sid"] =
                                OfflineDataReaderHelper.ReadSqlBytes(
                                    currentRow[(int)SysServerPrincipalsColumn2005.sid]);

                            serverPrincipalsTable.Rows.Add(simpleDataRow);
                        }
                    }
                }
            }

            return serverPrincipalsTable;
        }
    }
}
