/*
 * Builds a Markdown table from a table's child nodes. The first tr becomes the header row and is
 * followed by a separator row sized to its cell count; later tr elements and runs of bare cells
 * outside any tr become plain rows. Each row starts with a pipe, and Cell supplies each cell with
 * its closing pipe.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class Table
    {
        private HtmlNodeCollection m_nodes;

        public Table(HtmlNodeCollection nodes)
        {
            m_nodes = nodes;
        }

        public override string ToString()
        {
            // Stays true until the first tr is written, so bare cells appearing before it are
            // emitted as ordinary rows and that tr still gets the separator.
            bool header = true;
            string rows = string.Empty;
            for (int i = 0; i < m_nodes.Count; ++i)
            {
                if (Helper.IsTableRow(m_nodes[i]))
                {
                    rows += GetRow(m_nodes[i].ChildNodes, header);
                    if (header)
                    {
                        rows += GetHeader(m_nodes[i]);
                        header = false;
                    }
                    continue;
                }
                if (Helper.IsTableCell(m_nodes[i]))
                {
                    // Advances i past every bare cell up to the next tr; i is stepped back so the
                    // loop's ++i lands on that tr and it is converted too.
                    rows += GetRow(ref i);
                    --i;
                    continue;
                }
            }
            return rows + Environment.NewLine;
        }

        private int GetCellsCount(HtmlNode row)
        {
            return row.ChildNodes.Count(cell => Helper.IsTableCell(cell));
        }

        private string GetHeader(HtmlNode node)
        {
            // A header with three cells yields |-|-|-| plus a newline, one EmptyCell per column
            // after the leading pipe.
            return Markdown.TableCellDelimiter + string.Concat(Enumerable.Repeat(Markdown.EmptyCell, GetCellsCount(node))) + Environment.NewLine;
        }

        private string GetRow(HtmlNodeCollection nodes, bool header)
        {
            string row = Markdown.TableCellDelimiter;
            nodes.Where(node => Helper.IsTableCell(node)).ToList().ForEach(cell => 
            {
                row += new Cell(cell.ChildNodes, header)?.ToString();
            });
            return row + Environment.NewLine;
        }

        private string GetRow(ref int i)
        {
            string row = Markdown.TableCellDelimiter;
            // Stops at the next tr or the end of the list, skipping non-cell nodes such as
            // whitespace text, so all consecutive bare cells share one row.
            while (i < m_nodes.Count && !Helper.IsTableRow(m_nodes[i]))
            {
                if (Helper.IsTableCell(m_nodes[i]))
                {
                    row += new Cell(m_nodes[i].ChildNodes, false)?.ToString();
                }
                ++i;
            }
            return row + Environment.NewLine;
        }
    }
}
