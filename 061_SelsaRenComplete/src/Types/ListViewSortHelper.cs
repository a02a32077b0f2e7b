/*
 * Orders error list entries by the columns the user has chosen to sort on. m_sortedColumns holds
 * those columns in priority order. Compare walks that list, returns the first nonzero result with
 * the column's direction applied, and falls back to the entry Number. ChangeSort replaces the sort
 * with a single column and AddSort appends one at the lowest priority; both toggle that column's
 * direction and return the columns whose header state changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Complete.Types
{
    /// <summary>
    /// Class used for comparing list items
    /// </summary>
    internal class ListViewSortHelper : IComparer<BaseErrorDescription>
    {
        readonly List<SortedColumn> m_sortedColumns = new List<SortedColumn>(3);

        #region IComparer<BaseErrorDescription> Members


        /// <summary>
        /// Columns whose order is None, and column indexes other than description, line and column,
        /// contribute 0 and are skipped. For instance, two entries on the same line under a line
        /// sort fall through to the number comparison, which stays ascending whatever the chosen
        /// direction.
        /// </summary>
        public int Compare(BaseErrorDescription x, BaseErrorDescription y)
        {
            int result;
            foreach (SortedColumn sortedColumn in m_sortedColumns)
            {
                if (sortedColumn.SortOrder != SortOrder.None)
                {
                    result = 0
                             ;
                    switch (sortedColumn.ColumnIndex)
                    {
                        case ((int)ErrorDescription.ListViewSubItemsIndexes.Description):
                            // Ordinal comparison, so case matters and uppercase letters sort
                            // before lowercase ones.
                            result = StringComparer.Ordinal.Compare(x.Description, y.Description);
                            break;
                        case ((int)ErrorDescription.ListViewSubItemsIndexes.Line):
                            result = (x.Line).CompareTo(y.Line);
                            break;
                        case ((int)ErrorDescription.ListViewSubItemsIndexes.Column):
                            result = (x.DisplayColumn).CompareTo(y.DisplayColumn);
                            break;
                    }
                    if (result != 0)
                    {
                        // Descending flips the sign, so a result of 1 becomes -1.
                        return sortedColumn.SortOrder == SortOrder.Ascending ? result : -result;
                    }
                }
            }
            return (x.Number).CompareTo(y.Number);
        }

        #endregion

        /// <summary>
        /// Clear sorted columns
        /// </summary>
        /// <returns>List contains all sorted columns before sort columns cleard</returns>
        internal List<SortedColumn> Clear()
        {
            // The columns are copied and reset to None before the list is emptied, so the caller
            // gets them back to clear their header indicators.
            List<SortedColumn> returnSortedColumns = new List<SortedColumn>(m_sortedColumns);
            foreach (SortedColumn sortedColumn in returnSortedColumns)
            {
                sortedColumn.SortOrder = SortOrder.None;
            }
            m_sortedColumns.Clear();

            return returnSortedColumns;
        }

        /// <summary>
        /// Clears sorted columns besides the column with index columnIndex
        /// </summary>
        /// <param name="columnIndex">List view column order index</param>
        /// <returns>List contains all sorted columns before sort is changed</returns>
        internal List<SortedColumn> ChangeSort(int columnIndex)
        {
            // The column is taken out of the list before Clear runs, so its current direction
            // survives the reset; a column already ascending becomes descending, so two clicks
            // give ascending and then descending.
            SortedColumn newSortedColumn = FindSortedColumn(columnIndex);
            List<SortedColumn> sortedColumnReturn = Clear();
            ChangeSortDirection(newSortedColumn);
            m_sortedColumns.Add(newSortedColumn);
            sortedColumnReturn.Add(newSortedColumn);
            return sortedColumnReturn;
        }

        /// <summary>
        /// Adds column with columnIndex index to sorted list by priority
        /// </summary>
        /// <param name="columnIndex">List view column order index</param>
        /// <returns>List of columns was sorted: first one added</returns>
        internal List<SortedColumn> AddSort(int columnIndex)
        {
            // A column that was already sorted is removed and re-added at the end, which drops it
            // to the lowest priority while toggling its direction.
            SortedColumn newSortedColumn = FindSortedColumn(columnIndex);
            List<SortedColumn> sortedColumnsReturn = new List<SortedColumn>();
            ChangeSortDirection(newSortedColumn);
            m_sortedColumns.Add(newSortedColumn);
            sortedColumnsReturn.Add(newSortedColumn);
            return sortedColumnsReturn;
        }

        private static void ChangeSortDirection(SortedColumn sortedColumn)
        {
            switch (sortedColumn.SortOrder)
            {
                // None and Descending both become Ascending, and Ascending becomes Descending, so
                // repeated clicks alternate.
                case SortOrder.None:
                case SortOrder.Descending:
                    sortedColumn.SortOrder = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    sortedColumn.SortOrder = SortOrder.Descending;
                    break;
            }
        }

        private SortedColumn FindSortedColumn(int columnIndex)
        {
            foreach (SortedColumn sortedColumn in m_sortedColumns)
            {
                if (sortedColumn.ColumnIndex == columnIndex)
                {
                    // Removing inside the foreach works only because the method returns at once,
                    // without advancing the enumerator again.
                    m_sortedColumns.Remove(sortedColumn);
                    return sortedColumn;
                }
            }
            // A column not yet sorted starts as None, which ChangeSortDirection turns into
            // Ascending.
            return new SortedColumn(columnIndex) { SortOrder = SortOrder.None };
        }

    }

    /// <summary>
    /// A column index plus its current direction; the same instance is shared between the helper's
    /// list and the lists it returns.
    /// </summary>
    internal class SortedColumn
    {
        readonly int m_columnIndex;

        internal SortedColumn(int columnIndex)
        {
            m_columnIndex = columnIndex;
        }

        internal int ColumnIndex  
        {
            get { return m_columnIndex; }
        }

        internal SortOrder SortOrder { get; set; }
    }
}
