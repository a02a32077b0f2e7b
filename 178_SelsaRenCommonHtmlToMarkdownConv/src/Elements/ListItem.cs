/*
 * Formats a linked list entry as a Markdown bullet indented by one Html.Tabulator per nesting
 * level.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class ListItem
    {
        private string m_link;
        private string m_tabulators;

        public ListItem(HtmlNode node, int depth)
        {
            m_link = new Link(node).ToString();
            SetTabulators(depth);
        }

        public override string ToString()
        {
            return string.Format(Markdown.ListItem, m_tabulators, m_link) + Markdown.NewLine;
        }

        private void SetTabulators(int depth)
        {
            // Depth 0 gives no indent; depth 2 gives two Html.Tabulator copies, so ToString yields
            // those, then "* ", the link and Markdown.NewLine.
            m_tabulators = string.Concat(Enumerable.Repeat(Html.Tabulator, depth));
        }
    }
}
