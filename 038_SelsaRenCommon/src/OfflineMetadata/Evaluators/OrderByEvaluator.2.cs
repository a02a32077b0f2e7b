/*
 * Sorts the rows of another evaluator's result by one or more columns and returns them in a new
 * table with the same columns. GetResult builds an OrderByHelper from the configurator and the
 * source table. The helper resolves each expression to a column index and a comparer, wrapping the
 * comparer in InvertComparer for descending order. With one expression the sort key is that single
 * cell, otherwise an array of cells in expression order, compared element by element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class OrderByEvaluator : Evaluator
    {
        #region Classes

        /// <summary>
        /// Reverses a comparer by swapping its arguments, so a descending key reuses the ascending
        /// comparer.
        /// </summary>
        private class InvertComparer : IComparer
        {
            private readonly IComparer m_comparer;

            public InvertComparer(IComparer comparer)
            {
                m_comparer = comparer;
            }

            public int Compare(object x, object y)
            {
                return m_comparer.Compare(y, x);
            }
        }

        private class OrderByHelper : IComparer<object[]>, IComparer<object>
        {
            private readonly IComparer[] m_comparers;
            private readonly int[] m_indexes;

            /// <summary>
            /// Fills the parallel arrays m_indexes and m_comparers with one slot per order
            /// expression, in the configurator's order; slot i of a key array is compared with
            /// comparer i.
            /// </summary>
            internal OrderByHelper(OrderByConfigurator configurator, OfflineDataTable table)
            {
                m_indexes = new int[configurator.OrderByExpressions.Count];
                m_comparers = new IComparer[configurator.OrderByExpressions.Count];

                for (var i = 0; i < configurator.OrderByExpressions.Count; i++)
                {
                    m_indexes[i] = table.Columns.GetColumnIndexByName(configurator.OrderByExpressions[i].ColumnName);

                    IComparer comparer;
                    // Ordinal expressions get a string comparer built on StringComparer.Ordinal;
                    // the others get the comparer TypeHelper returns for the column's type, passed
                    // for all three type arguments.
                    if (!configurator.OrderByExpressions[i].OrdinalCompare)
                    {
                        comparer = TypeHelper.GetComparer(table.Columns[m_indexes[i]].Type,
                            table.Columns[m_indexes[i]].Type, table.Columns[m_indexes[i]].Type);
                    }
                    else
                    {
                        comparer = TypeHelper.GetStringComparer(table.Columns[m_indexes[i]].Type,
                            table.Columns[m_indexes[i]].Type, StringComparer.Ordinal);
                    }

                    if (!configurator.OrderByExpressions[i].IsAscending)
                    {
                        comparer = new InvertComparer(comparer);
                    }

                    m_comparers[i] = comparer;
                }
            }

            /// <summary>
            /// Used on the single-key path, where the key is one cell; it returns the first
            /// non-zero result of the comparers.
            /// </summary>
            public int Compare(object x, object y)
            {
                for (var i = 0; i < m_comparers.Length; i++)
                {
                    var result = m_comparers[i].Compare(x, y);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                return 0;
            }

            /// <summary>
            /// Compares key arrays lexicographically: for keys ["Ann", 30] and ["Ann", 25] with
            /// Name ascending and Age descending, the names tie, then the inverted Age comparer
            /// returns a negative value, so the 30 row sorts first.
            /// </summary>
            public int Compare(object[] x, object[] y)
            {
                for (var i = 0; i < m_comparers.Length; i++)
                {
                    var result = m_comparers[i].Compare(x[i], y[i]);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                return 0;
            }

            /// <summary>
            /// Single-key path: the key is just the cell in the first expression's column.
            /// </summary>
            internal object GetKey(SimpleDataRow row)
            {
                return row[m_indexes[0]];
            }

            /// <summary>
            /// Builds the key array in expression order, matching the order of m_comparers.
            /// </summary>
            internal object[] GetKeys(SimpleDataRow row)
            {
                var result = new object[m_indexes.Length];
                for (var i = 0; i < m_indexes.Length; i++)
                {
                    result[i] = row[m_indexes[i]];
                }

                return result;
            }
        }

        #endregion

        #region Fields

        private readonly OrderByConfigurator m_configurator;
        private readonly IEvaluate m_source;

        #endregion

        #region Methods
        public OrderByEvaluator(IEvaluate source, OrderByConfigurator configurator)
        {
            m_source = source;
            m_configurator = configurator;
        }

        public override OfflineDataTable GetResult()
        {
            var sourceTable = m_source.GetResult();

            var result = new OfflineDataTable();
            // The output has the source's columns; only the row order changes.
            result.Columns.AddRange(sourceTable.Columns);

            // The helper reads column indexes and types from the source table, so it is built only
            // after the source result has been fetched.
            var helper = new OrderByHelper(m_configurator, sourceTable);

            // Enumerable.OrderBy sorts stably, so rows with equal keys keep their source order;
            // the sort runs lazily, when AddRange enumerates it.
            var rows = m_configurator.OrderByExpressions.Count > 1
                ? sourceTable.Rows.OrderBy(helper.GetKeys, helper)
                : sourceTable.Rows.OrderBy(helper.GetKey, helper);
            result.Rows.Clear();
            result.Rows.AddRange(rows);

            return result;
        }

        #endregion
    }
}
