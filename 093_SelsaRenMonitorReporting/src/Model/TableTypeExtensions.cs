/*
 * Maps a table type to its header layout. ColumnHeader marks the first column, RowHeader the first
 * row, and ColumnRowHeaders both. Cell (0,0) is therefore a header under any of them.
 */
namespace SelsaRen.Monitor.Reporting.Model
{
    public static class TableTypeExtensions
    {
        public static bool IsFirstColumnHeader(this TableType type)
        {
            return type == TableType.ColumnHeader || type == TableType.ColumnRowHeaders;
        }

        public static bool IsFirstRowHeader(this TableType type)
        {
            return type == TableType.RowHeader || type == TableType.ColumnRowHeaders;
        }

        public static bool IsHeaderCell(this TableType type, int row, int col)
        {
            return (type.IsFirstColumnHeader() && col == 0) ||
                   (type.IsFirstRowHeader() && row == 0);
        }
    }
}
