/*
 * Pairs a SqlColumn with the IsCopy flag that SecondaryTable.ColumnsIsPk uses to choose which
 * columns it matches against a primary key.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal class SplitColumnItem
    {
        internal SplitColumnItem(SqlColumn column, bool isCopy)
        {
            Column = column;
            IsCopy = isCopy;
        }

        internal SqlColumn Column { get; set; }
        internal bool IsCopy { get; set; }
    }
}
