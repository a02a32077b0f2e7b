/*
 * Builds Telerik report tables from a table model. ComputeCellValues turns the model's rows and
 * cells into strings by evaluating each cell with the report parameters. DistributeColumns
 * computes one width per column. Table checks that the cell grid and the sizes agree, creates one
 * row and column group per row and column, and places a styled text box in every cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Reporting.Expressions;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class TableGenerator
    {
        /// <summary>
        /// Shared base for both cell kinds: a wrapping text box of the given size. Callers then set
        /// the style name.
        /// </summary>
        private static TextBox TableCell(string value, SizeU size)
        {
            var cell = new TextBox{Value = value};
            cell.Size = size;
            cell.TextWrap = true;
            return cell;
        } 

        private static TextBox NormalCell(string value, SizeU size)
        {
            var cell = TableCell(value, size);
            cell.StyleName = Style.TableNormalCellStyle;
            return cell;
        }

        private static TextBox HeaderCell(string value, SizeU size)
        {
            var cell = TableCell(value, size);
            cell.StyleName = Style.TableHeaderCellStyle;
            return cell;
        }

        /// <summary>
        /// Evaluates every cell through PlainTextParameterHandler and returns one string array per
        /// row. The column count comes from the first row, so the table needs at least one row, and
        /// each row must have at least that many children. Any extra children in a row are ignored.
        /// </summary>
        public static IList<string[]> ComputeCellValues(TableNode table, Dictionary<string, object> parameters, out int nRows, out int nCols)
        {
            nRows = table.Children.Count;
            nCols = table.Children[0].Children.Count;
            var contents = new List<string[]>(nRows);
            for (int i = 0; i < nRows; i++)
            {
                var row = new string[nCols];
                for (int j = 0; j < nCols; j++)
                {
                    row[j] = PlainTextParameterHandler.EvalString(table.Children[i].Children[j].Value, parameters);
                }
                contents.Add(row);
            }
            return contents;
        }

        /// <summary>
        /// Keeps the given widths for the leading columns and splits the space that is left evenly
        /// over the remaining columns. For example, a 500pt content area, specified widths [100pt]
        /// and 3 columns give (500 − 100) / 2 = 200pt, which yields [100pt, 200pt, 200pt].
        /// </summary>
        public static Unit[] DistributeColumns(Unit[] specifiedWidths, Unit contentAreaWidth, int nCols)
        {
            // we start from specifiedWidths and continue to distribute evenly the remained space among other columns
            Unit totalSpecified = Unit.Pixel(0);
            var widths = new Unit[nCols];

            for (int i = 0; i < specifiedWidths.Length; i++)
            {
                widths[i] = specifiedWidths[i];
                totalSpecified += specifiedWidths[i];
            }
            // The divisor is the number of columns that have no specified width.
            var width = (contentAreaWidth - totalSpecified)/(nCols - specifiedWidths.Length);

            for (int i = specifiedWidths.Length; i < nCols; i++)
            {
                widths[i] = width;
            }

            return widths;
        }

        /// <summary>
        /// Row heights may hold one entry, which is applied to every row, or exactly one entry per
        /// row. Column widths must match the number of values in the first row. On violation an
        /// ApplicationException is thrown before any row or column is added.
        /// </summary>
        public static Table Table(TableType type, IList<string[]> cells, Unit[] rowHeights, Unit[] columnWidths)
        {
            var table = new Table();
            if (cells == null || cells.Count == 0 || cells.Count == 0 || rowHeights == null || columnWidths == null || rowHeights.Length == 0 ||
                columnWidths.Length == 0)
            {
                throw new ApplicationException("Table: empty or null arguments");
            }
            var nRows = cells.Count;
            var nCols = cells[0].Length;

            if (rowHeights.Length > 1 && rowHeights.Length != nRows)
            {
                throw new ApplicationException("Invalid number of entries in size specification");
            }

            if (columnWidths.Length != nCols)
            {
                throw new ApplicationException("Invalid number of entries in size specification");
            }

            var widths = columnWidths;
            // For example, a single [15pt] entry with 3 rows becomes [15pt, 15pt, 15pt].
            var heights = rowHeights.Length == 1 ? Enumerable.Repeat(rowHeights[0], nRows).ToArray() : rowHeights;

            for (int i = 0; i < nRows; i++)
            {
                table.Body.Rows.Add(new TableBodyRow());
                table.RowGroups.Add(new TableGroup());
            }
            for (int j = 0; j < nCols; j++)
            {
                table.Body.Columns.Add(new TableBodyColumn());
                table.ColumnGroups.Add(new TableGroup());
            }
            for (int i = 0; i < nRows; i++)
            {
                for (int j = 0; j < nCols; j++)
                {
                    var value = cells[i][j];
                    var innerSize = new SizeU(widths[j], heights[i]);
                    // The table type decides, by row and column index, whether a cell gets the
                    // header style or the normal style.
                    var textBox = type.IsHeaderCell(i, j) ? HeaderCell(value, innerSize) : NormalCell(value, innerSize);
                    // Each text box is both set as cell content and added to Items, so the table
                    // places it and also owns it as a child item.
                    table.Body.SetCellContent(i, j, textBox);
                    table.Items.Add(textBox);
                }
            }
            // Sums the raw numeric values and labels the total with the first entry's unit, so all
            // widths, and likewise all heights, must share one unit. Three 15pt rows give a height
            // of 45pt.
            var totalWidth = new Unit(widths.Sum(width => width.Value), widths[0].Type);
            var totalHeight = new Unit(heights.Sum(height => height.Value), heights[0].Type);
            table.Size = new SizeU(totalWidth, totalHeight);
            return table;
        }
    }
}
