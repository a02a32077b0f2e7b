/*
 * Chaining helpers for building report node trees in code. Each method either appends a child to
 * the given node or sets one of its properties, then returns that same node, so calls can be
 * strung together. RowSizes, ColumnSizes and DataSourceQuery are stored as the raw strings given.
 */
using SelsaRen.Monitor.Reporting.Model;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class FluentExtensions
    {
        public static ReportNode With( this ReportNode node, NodeBase child )
        {
            node.Children.Add( child );
            return node;
        }

        public static ChartNode WithDataSource( this ChartNode node, string sql )
        {
            node.DataSourceQuery = sql;
            return node;
        }

        public static TableNode With( this TableNode node, RowNode row )
        {
            node.Children.Add( row );
            return node;
        }

        public static TableNode SizeRows( this TableNode node, string rowsSizes )
        {
            node.RowSizes = rowsSizes;
            return node;
        }

        public static TableNode SizeColumns( this TableNode node, string columnSizes )
        {
            node.ColumnSizes = columnSizes;
            return node;
        }

        public static RowNode With( this RowNode node, ColumnNode column )
        {
            node.Children.Add( column );
            return node;
        }
    }
}
