/*
 * Projects the rows of another evaluator's result into a new table shaped by a list of column
 * selectors. GetResult walks the selectors to build the output columns and, in step, a list of
 * OutputColumn entries telling where each value comes from: a source column index or an
 * expression. A RowProcessor then turns each source row into an output row by filling position i
 * from entry i, so both lists must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Properties;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class SelectEvaluator : Evaluator
    {
        #region Structs

        /// <summary>
        /// Tells where one output value comes from: when Expression is null the value is copied
        /// from the source column at SourceIndex, otherwise it is the expression's result for the
        /// source row.
        /// </summary>
        private struct OutputColumn
        {
            #region Fields

            private int m_sourceIndex;

            private Expression m_expression;

            #endregion

            #region Properties

            public int SourceIndex
            {
                get => m_sourceIndex;
                set => m_sourceIndex = value;
            }

            public Expression Expression
            {
                get => m_expression;
                set => m_expression = value;
            }

            #endregion
        }

        #endregion

        #region Classes

        private class RowProcessor
        {
            #region Fields

            private readonly List<OutputColumn> m_outputColumns;
            private readonly OfflineDataTable m_result;

            #endregion

            #region Constructors

            public RowProcessor(OfflineDataTable result, List<OutputColumn> outputColumns)
            {
                m_outputColumns = outputColumns;
                m_result = result;
            }

            #endregion

            #region Methods

            /// <summary>
            /// The new row comes from the result table, so it has the output columns; the counter i
            /// ties each entry to the result column that was added for it.
            /// </summary>
            internal SimpleDataRow GetRow(SimpleDataRow sourceRow)
            {
                SimpleDataRow newRow = m_result.NewRow();

                var i = 0;
                foreach (var outputColumn in m_outputColumns)
                {
                    if (outputColumn.Expression != null)
                    {
                        newRow[i] = outputColumn.Expression.Evaluate(sourceRow);
                    }
                    else
                    {
                        newRow[i] = sourceRow[outputColumn.SourceIndex];
                    }
                    i++;
                }
                return newRow;
            }

            #endregion
        }

        #endregion

        #region Fields

        private readonly IEvaluate m_source;
        private readonly IEnumerable<ColumnSelector> m_selectors;
        #endregion

        #region Methods

        public SelectEvaluator(IEvaluate source, IEnumerable<ColumnSelector> selectors)
        {
            m_source = source;
            m_selectors = selectors;
        }

        public override OfflineDataTable GetResult()
        {
            var sourceTable = m_source.GetResult();

            var result = new OfflineDataTable();
            var outputColumns = new List<OutputColumn>();
            // Handles three kinds of selector: "*" expands to every source column, a plain name
            // copies one column, perhaps under a new name, and an expression adds a computed
            // column.
            foreach (var selector in m_selectors)
            {
                var outputColumn = new OutputColumn();
                if (selector.Expression == null)
                {
                    var columnName = selector.ColumnName;

                    // For a source with columns A and B, "*" adds output columns A and B with
                    // source indexes 0 and 1; the continue skips the shared Add below because each
                    // expanded entry has already been added.
                    if (columnName == "*")
                    {
                        foreach (SimpleDataColumn column in sourceTable.Columns)
                        {
                            result.Columns.Add(new SimpleDataColumn(column.Name, column.Type));

                            outputColumn = new OutputColumn();
                            outputColumn.SourceIndex = sourceTable.Columns.GetColumnIndexByName(column.Name);

                            outputColumns.Add(outputColumn);
                        }
                        continue;
                    }

                    // An unknown name gives a negative index and stops the select with an
                    // ArgumentException before any rows are built.
                    outputColumn.SourceIndex = sourceTable.Columns.GetColumnIndexByName(columnName);
                    if (outputColumn.SourceIndex < 0)
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, Resources.ColumnNotFound,
                            columnName));

                    // A new name changes only the output column's name; the values and the type
                    // still come from the source column.
                    if (!string.IsNullOrEmpty(selector.NewColumnName))
                    {
                        columnName = selector.NewColumnName;
                    }
#pragma warning disable S1854 // Unused assignments should be removed
                    result.Columns.Add(new SimpleDataColumn(columnName,
                        sourceTable.Columns[outputColumn.SourceIndex].Type));
#pragma warning restore S1854 // Unused assignments should be removed
                }
                else
                {
                    // Computed columns take their name and type from the selector, not from the
                    // source table.
                    outputColumn.Expression = selector.Expression;
                    result.Columns.Add(new SimpleDataColumn(selector.ColumnName, selector.Type));
                }
                outputColumns.Add(outputColumn);
            }

            var processor = new RowProcessor(result, outputColumns);
            // Select is lazy, so rows are produced as AddRange enumerates them, each one
            // evaluating its expressions against its source row.
            var rows = sourceTable.Rows.Select(processor.GetRow);
            result.Rows.AddRange(rows);

            return result;
        }

        #endregion
    }
}
