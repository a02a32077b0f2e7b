namespace SelsaRen.Complete.SearchGrid
{
    /// <summary>
    /// Representation of cell(s) position within the grid
    /// </summary>
    public class CellPosition
    {
        /// <summary>
        /// Index of the grid
        /// </summary>
        public int GridIndex { get; set; }
        /// <summary>
        /// Index of the row
        /// </summary>
        public long RowIndex { get; set; }
        /// <summary>
        /// Index of the column
        /// </summary>
        public long ColumnIndex { get; set; }
        /// <summary>
        /// Number of selected cells at the horizontal axis (starting at the size of one)
        /// </summary>
        public long SelectionWidth { get; set; }
        /// <summary>
        /// Number of selected cells at the vertical axis (starting at the size of one)
        /// </summary>
        public long SelectionHeight { get; set; }
    }
}
