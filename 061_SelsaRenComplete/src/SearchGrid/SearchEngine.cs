using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SelsaRen.Complete.SearchGrid
{
    /// <summary>
    /// Finds the cells of the results grids whose values match the filter. Rows and columns are
    /// those of the result tables; the grids show the row number in an extra first column, so
    /// FindAll gives grid columns (table column + 1), and Find starts after a grid position and
    /// gives the table column, which its caller shifts.
    /// </summary>
    public class SearchEngine
    {
        private Regex m_pattern;

        public string Filter { get; set; }

        public bool MatchCase { get; set; }

        public bool MatchWholeCell { get; set; }

        public MatchingTypes MatchType { get; set; }

        public SearchTarget Target { get; set; }

        public MatchDirection Direction { get; set; }

        /// <summary>
        /// The DataSet of all grids, or the DataTable of one grid
        /// </summary>
        public object DataSource { get; set; }

        public string FilterInvalidMessage { get; private set; }

        public bool ValidateFilter()
        {
            FilterInvalidMessage = null;
            if (string.IsNullOrEmpty(Filter))
            {
                FilterInvalidMessage = "Enter the text to search for";
                return false;
            }

            try
            {
                m_pattern = CreatePattern();
            }
            catch (ArgumentException ex)
            {
                FilterInvalidMessage = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every match, one list per grid in grid order
        /// </summary>
        public List<List<GridMatch>> FindAll()
        {
            var result = new List<List<GridMatch>>();
            foreach (var grid in GetGrids())
            {
                var matches = new List<GridMatch>();
                for (int row = 0; row < grid.Value.Rows.Count; row++)
                {
                    for (int column = 0; column < grid.Value.Columns.Count; column++)
                    {
                        var value = grid.Value.Rows[row][column];
                        if (IsMatch(value))
                            matches.Add(CreateMatch(grid.Key, row, column + 1, value));
                    }
                }
                result.Add(matches);
            }
            return result;
        }

        /// <summary>
        /// The next match in Direction after the cell at the grid position given, row by row;
        /// null when there is none
        /// </summary>
        public GridMatch Find(int gridIndex, int rowIndex, int columnIndex)
        {
            DataTable table = null;
            foreach (var grid in GetGrids())
            {
                if (grid.Key == gridIndex || DataSource is DataTable)
                    table = grid.Value;
            }
            if (table == null || table.Columns.Count == 0)
                return null;

            int columns = table.Columns.Count;
            long cells = (long)table.Rows.Count * columns;
            int step = Direction == MatchDirection.Previous ? -1 : 1;
            for (long cell = (long)rowIndex * columns + columnIndex - 1 + step; cell >= 0 && cell < cells; cell += step)
            {
                int row = (int)(cell / columns);
                int column = (int)(cell % columns);
                var value = table.Rows[row][column];
                if (IsMatch(value))
                    return CreateMatch(gridIndex, row, column, value);
            }
            return null;
        }

        private IEnumerable<KeyValuePair<int, DataTable>> GetGrids()
        {
            var table = DataSource as DataTable;
            if (table != null)
            {
                yield return new KeyValuePair<int, DataTable>(table.DataSet != null ? table.DataSet.Tables.IndexOf(table) : 0, table);
                yield break;
            }

            var dataSet = DataSource as DataSet;
            if (dataSet == null)
                yield break;
            for (int i = 0; i < dataSet.Tables.Count; i++)
                yield return new KeyValuePair<int, DataTable>(i, dataSet.Tables[i]);
        }

        private bool IsMatch(object value)
        {
            if (value == null || value == DBNull.Value)
                return false;

            var text = Convert.ToString(value, CultureInfo.CurrentCulture);
            if (MatchType == MatchingTypes.Text)
            {
                var comparison = MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                return MatchWholeCell ? string.Equals(text, Filter, comparison) : text.IndexOf(Filter, comparison) >= 0;
            }

            if (m_pattern == null)
                m_pattern = CreatePattern();
            return m_pattern.IsMatch(text);
        }

        private Regex CreatePattern()
        {
            if (MatchType == MatchingTypes.WildCards)
                return new Regex("^" + Regex.Escape(Filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
                    RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (MatchType == MatchingTypes.Regex)
                return new Regex(Filter);
            return null;
        }

        private static GridMatch CreateMatch(int gridIndex, int rowIndex, int columnIndex, object value)
        {
            return new GridMatch
            {
                GridIndex = gridIndex,
                RowIndex = rowIndex,
                ColumnIndex = columnIndex,
                UnderlyingValue = value,
                Found = true
            };
        }
    }
}
