/*
 * Sorts an OfflineDataTable's rows by ORDER BY expressions and returns the comparer used, so the
 * same ordering can be applied again. One expression gives a single-column comparer, while several
 * are chained so that each later key is consulted only when all earlier keys tie. Each column
 * comparer looks up its column index and type once, when it is built, and reverses its operands
 * for descending order. It then delegates to TypeHelper.CompareValues, or, for ordinal
 * expressions, compares string columns by raw character codes.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    internal static class SortHelper
    {
        /// <summary>
        /// Sort data source by configurator
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="configurator"></param>
        /// <returns></returns>
        internal static IComparer<SimpleDataRow> Sort(OfflineDataTable dataSource, OrderByConfigurator configurator)
        {
            // The comparer is built against this table's columns, so it is valid only for rows
            // with the same column layout.
            IComparer<SimpleDataRow> comparer = GetComparer(configurator, dataSource);
            dataSource.Rows.Sort(comparer);
            return comparer;
        }

        internal static IComparer<SimpleDataRow> GetComparer(OrderByConfigurator configurator, OfflineDataTable dataSource)
        {
            IComparer<SimpleDataRow> comparer;
            // With exactly one expression the single comparer is used directly. The configurator
            // must hold at least one expression, because element 0 is read otherwise.
            if (configurator.OrderByExpressions.Count > 1)
            {
                comparer = new RowComparerByColumns(dataSource, configurator);
            }
            else
            {
                comparer = CreateRowComparer(dataSource, configurator.OrderByExpressions[0]);
            }
            return comparer;
        }

        private static RowComparerByColumn CreateRowComparer(OfflineDataTable owner, OrderByExpression expression)
        {
            // The expression's OrdinalCompare flag selects the ordinal subclass, which changes
            // only how values are compared, not the ascending or descending handling.
            if (!expression.OrdinalCompare)
            {
                return new RowComparerByColumn(owner, expression);
            }
            return new OrdinalRowComparerByColumn(owner, expression);
        }

        private class RowComparerByColumns : IComparer<SimpleDataRow>
        {
            private readonly List<IComparer<SimpleDataRow>> m_comparers = new List<IComparer<SimpleDataRow>>();

            public RowComparerByColumns(OfflineDataTable owner, OrderByConfigurator configurator)
            {
                foreach (OrderByExpression orderColumn in configurator.OrderByExpressions)
                {
                    m_comparers.Add(CreateRowComparer(owner, orderColumn));
                }
            }

            /// <summary>
            /// Keys are compared in the order of the expressions. For example, with ORDER BY A, B,
            /// two rows with equal A are ordered by B, and rows equal on every key return 0.
            /// </summary>
            public int Compare(SimpleDataRow x, SimpleDataRow y)
            {
                foreach (IComparer<SimpleDataRow> comparer in m_comparers)
                {
                    int result = comparer.Compare(x, y);
                    if (result != 0)
                    {
                        return result;
                    }
                }
                return 0;
            }
        }

        private class RowComparerByColumn : IComparer<SimpleDataRow>
        {
            /// <summary>
            /// Current compareble column index
            /// </summary>
            protected readonly int m_columnIndex;
            /// <summary>
            /// Current compareble column type
            /// </summary>
            protected readonly ColumnType m_columnType;
            private readonly bool m_isAsc;

            public RowComparerByColumn(OfflineDataTable owner, OrderByExpression orderColumn)
            {
                // Column index and type are looked up once at construction rather than on every
                // comparison during the sort.
                m_columnIndex = owner.Columns.GetColumnIndexByName(orderColumn.ColumnName);
                m_columnType = owner.Columns[m_columnIndex].Type;
                m_isAsc = orderColumn.IsAscending;
            }

            public int Compare(SimpleDataRow x, SimpleDataRow y)
            {
                if (m_isAsc)
                {
                    return InternalCompare(x, y);
                }
                // Descending order swaps the operands rather than negating the result, so the
                // placement of nulls flips as well.
                return InternalCompare(y, x);
            }

            protected virtual int InternalCompare(SimpleDataRow x, SimpleDataRow y)
            {
                return TypeHelper.CompareValues(m_columnType, x[m_columnIndex], y[m_columnIndex]);
            }
        }

        private class OrdinalRowComparerByColumn : RowComparerByColumn
        {
            public OrdinalRowComparerByColumn(OfflineDataTable owner, OrderByExpression orderColumn)
                : base(owner, orderColumn)
            {
            }

            protected override int InternalCompare(SimpleDataRow x, SimpleDataRow y)
            {
                switch (m_columnType)
                {
                    // Nulls sort before any string when ascending. For example, DBNull against "a"
                    // gives -1, and two nulls tie.
                    case ColumnType.String:
                        if (x[m_columnIndex] == DBNull.Value && y[m_columnIndex] == DBNull.Value)
                        {
                            return 0;
                        }
                        if (x[m_columnIndex] == DBNull.Value)
                        {
                            return -1;
                        }
                        if (y[m_columnIndex] == DBNull.Value)
                        {
                            return 1;
                        }
                        string sx = TypeHelper.GetStringValue(m_columnType, x[m_columnIndex]);
                        string sy = TypeHelper.GetStringValue(m_columnType, y[m_columnIndex]);
                        // Ordinal comparison uses character codes, so "B" sorts before "a" (66
                        // below 97) regardless of culture.
                        return string.CompareOrdinal(sx, sy);

                    default:
                        // Non-string columns always tie under ordinal comparison, which leaves
                        // their order to any later keys.
                        return 0;
                }
            }
        }
    }
}
