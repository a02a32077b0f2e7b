/*
 * Flattens a node list mixing text, links and line breaks into one Markdown string, converting
 * each kind in document order; nodes of any other kind are dropped.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class NestedLink
    {
        private string m_converted;

        public NestedLink(HtmlNodeCollection nodes)
        {
            m_converted = string.Empty;
            foreach (var node in nodes)
            {
                if (Helper.IsText(node))
                {
                    m_converted += new Text(node)?.ToString();
                }
                else if (Helper.IsLink(node))
                {
                    m_converted += new Link(node)?.ToString();
                }
                else if (Helper.IsBr(node))
                {
                    // A br becomes Markdown.NewLine, two trailing spaces plus a newline, which
                    // Markdown renders as a hard line break instead of joining the lines.
                    m_converted += Markdown.NewLine;
                }
            }
        }

        public override string ToString()
        {
            return m_converted;
        }
    }
}
