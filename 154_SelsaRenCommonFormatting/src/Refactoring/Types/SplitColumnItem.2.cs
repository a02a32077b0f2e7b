/*
 * Pairs a column with a copy flag: SecondaryTable.AddColumn builds these, FindColumnByName matches
 * them on Column.Name, and ColumnsIsPk checks flagged items against the parent primary key.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Represents split column item
    /// </summary>
    internal class SplitColumnItem
    {
        private SqlColumn column;
        private bool isCopy;

        internal SqlColumn Column
        {
            get { return column; }
            set { column = value; }
        }

        /// <summary>
        /// ColumnsIsPk counts and matches only items with this set and skips the rest.
        /// </summary>
        internal bool IsCopy
        {
            get { return isCopy; }
            set { isCopy = value; }
        }

        internal SplitColumnItem(SqlColumn column, bool isCopy)
        {
            this.column = column;
            this.isCopy = isCopy;
        }
    }
}
