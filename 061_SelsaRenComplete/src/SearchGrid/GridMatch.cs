using System.Drawing;

namespace SelsaRen.Complete.SearchGrid
{
    /// <summary>
    /// Match found (or replaced) in the search results grid
    /// </summary>
    public class GridMatch
    {
        #region Fields

        /// <summary>
        /// Whether it is found or replaced
        /// </summary>
        private bool m_Found;
        /// <summary>
        /// Underlying value of the cell with match
        /// </summary>
        private object m_UnderlyingValue;

        #endregion

        #region Properties

        /// <summary>
        /// Index of the grid that has this match
        /// </summary>
        public int GridIndex { get; set; }
        /// <summary>
        /// Index of the row that has this match
        /// </summary>
        public int RowIndex { get; set; }
        /// <summary>
        /// Index of the column that has this match
        /// </summary>
        public int ColumnIndex { get; set; }
        /// <summary>
        /// Cell that contains this match
        /// </summary>
        public Point CellPoint
        {
            // Point takes X before Y, so the column goes first and the row second; row 3, column 5
            // gives Point(5, 3).
            get { return new Point(ColumnIndex, RowIndex); }
        }
        /// <summary>
        /// Value of the cell (converted to string)
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Underlying value of the cell (as it is stored in the dataset)
        /// </summary>
        public object UnderlyingValue
        {
            get { return m_UnderlyingValue; }
            set
            {
                // The raw value is always stored, even when it is null or DBNull.
                m_UnderlyingValue = value;
                // Value changes only for a non-null, non-DBNull value, so setting either of those
                // keeps the old string instead of clearing it.
                if (value != null &&
                    value != System.DBNull.Value)
                    Value = value.ToString();
            }
        }
        /// <summary>
        /// Whether a match is found or replaced
        /// </summary>
        public bool Found
        {
            // Found is a plain backing field with no side effects, unlike UnderlyingValue.
            get { return m_Found; }
            set { m_Found = value; }
        }

        #endregion
    }
}
