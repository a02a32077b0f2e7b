/*
 * Converts a table cell's child nodes to Markdown by concatenating the output of Text, Image and
 * Link for matching children, dropping all other nodes, and closes the cell with its delimiter.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class Cell
    {
        private string m_content;
        private bool m_header;

        public Cell(HtmlNodeCollection nodes, bool header)
        {
            m_content = GetContent(nodes);
            m_header = header;
        }

        public override string ToString()
        {
            // An empty cell gets HeadEmptySpace in the header row and EmptySpace elsewhere, so it
            // still holds visible content between its pipes.
            return m_content.Equals(string.Empty) ? (m_header ? Markdown.HeadEmptySpace : Markdown.EmptySpace) + Markdown.TableCellDelimiter : m_content + Markdown.TableCellDelimiter;
        }

        private string GetContent(HtmlNodeCollection nodes)
        {
            string content = string.Empty;
            foreach (var node in nodes)
            {
                if (Helper.IsText(node))
                {
                    content += new Text(node)?.ToString();
                }
                else if (Helper.IsImage(node))
                {
                    content += new Image(node.Attributes).ToString();
                }
                else if (Helper.IsLink(node))
                {
                    content += new Link(node).ToString();
                }
            }
            return content;
        }
    }
}
