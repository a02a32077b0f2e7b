/*
 * Builds row comparers from an OrderByConfigurator and sorts an OfflineDataTable's rows in place.
 * A single ORDER BY expression gets one column comparer. Several expressions are chained, so each
 * later column only breaks ties left by the earlier ones. Each column comparer resolves its column
 * index and type once, when built, and swaps its arguments for descending order. Sort also returns
 * the comparer it used.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.Scripting.Types;
using System.Collections.Generic;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    internal static class SortHelper
    {
        /// <summary>
        /// With one expression or fewer, element 0 is used directly, so the configurator must hold
        /// at least one expression.
        /// </summary>
        internal static IComparer<SimpleDataRow> GetComparer(OrderByConfigurator configurator, OfflineDataTable dataSource)
        {
            IComparer<SimpleDataRow> comparer;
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
        internal static IComparer<SimpleDataRow> Sort(OfflineDataTable dataSource, OrderByConfigurator configurator)
        {
            IComparer<SimpleDataRow> comparer = GetComparer(configurator, dataSource);
            dataSource.Rows.Sort(comparer);
            return comparer;
        }

        /// <summary>
        /// Expressions flagged OrdinalCompare get the subclass that compares strings by code point;
        /// all others compare through TypeHelper.CompareValues.
        /// </summary>
        private static RowComparerByColumn CreateRowComparer(OfflineDataTable owner, OrderByExpression expression)
        {
            if (!expression.OrdinalCompare)
            {
                return new RowComparerByColumn(owner, expression);
            }

            return new OrdinalRowComparerByColumn(owner, expression);
        }

        private class OrdinalRowComparerByColumn : RowComparerByColumn
        {
            public OrdinalRowComparerByColumn(OfflineDataTable owner, OrderByExpression orderColumn)
                : base(owner, orderColumn)
            {
            }

            /// <summary>
            /// Only string columns are ordered here. DBNull sorts before any string, and two
            /// DBNulls are equal. Strings are compared by code point, so "B" (66) sorts before "a"
            /// (97). For any other column type every pair of rows compares equal on this column.
            /// </summary>
            protected override int InternalCompare(SimpleDataRow x, SimpleDataRow y)
            {
                if (m_columnType == Scripting.Types.ColumnType.StringColumn)
                {
                    if (x[m_columnIndex] == System.DBNull.Value && y[m_columnIndex] == System.DBNull.Value)
                    {
                        return 0;
                    }

                    if (x[m_columnIndex] == System.DBNull.Value)
                    {
                        return -1;
                    }

                    if (y[m_columnIndex] == System.DBNull.Value)
                    {
                        return 1;
                    }

                    string left = TypeHelper.GetStringValue(m_columnType, x[m_columnIndex]);
                    string right = TypeHelper.GetStringValue(m_columnType, y[m_columnIndex]);

                    return System.String.CompareOrdinal(left, right);
                }

                return 0;
            }
        }

        private class RowComparerByColumn : IComparer<SimpleDataRow>
        {
            protected readonly int m_columnIndex;
            protected readonly Scripting.Types.ColumnType m_columnType;
            private readonly bool m_isAsc;

            public RowComparerByColumn(OfflineDataTable owner, OrderByExpression orderColumn)
            {
                // The index and type are captured once, so the comparer is bound to this table's
                // column layout and must not be used on a table with different columns.
                m_columnIndex = owner.Columns.GetColumnIndexByName(orderColumn.ColumnName);
                m_columnType = owner.Columns[m_columnIndex].Type;
                m_isAsc = orderColumn.IsAscending;
            }

            #region IComparer<SimpleDataRow> Members

            /// <summary>
            /// Descending order swaps the arguments instead of negating the result, so subclasses
            /// only implement ascending comparison in InternalCompare.
            /// </summary>
            public int Compare(SimpleDataRow x, SimpleDataRow y)
            {
                if (!m_isAsc)
                {
                    return InternalCompare(y, x);
                }
                return InternalCompare(x, y);
            }

            #endregion

            protected virtual int InternalCompare(SimpleDataRow x, SimpleDataRow y)
            {
                return TypeHelper.CompareValues(m_columnType, x[m_columnIndex], y[m_columnIndex]);
            }
        }

        private class RowComparerByColumns : IComparer<SimpleDataRow>
        {
            private readonly List<IComparer<SimpleDataRow>> m_comparers = new List<IComparer<SimpleDataRow>>();

            public RowComparerByColumns(OfflineDataTable owner, OrderByConfigurator configurator)
            {
                foreach (OrderByExpression expression in configurator.OrderByExpressions)
                {
                    m_comparers.Add(CreateRowComparer(owner, expression));
                }
            }

            #region IComparer<SimpleDataRow> Members
            /// <summary>
            /// Returns the first non-zero result in expression order. For example, ordering by
            /// Country then City, rows ("FR", "Lyon") and ("FR", "Paris") tie on Country, so City
            /// decides.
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

            #endregion
        }
    }
}
