/*
 * Cleans HTML text for Markdown output, either from one node's inner text or by joining the
 * qualifying text nodes of a collection, with Validate as the filter.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class Text
    {
        private string m_text;

        public Text(HtmlNode node)
        {
            m_text = AdjustText(node.InnerText, false);
        }

        public Text(HtmlNodeCollection nodes) : this(nodes, false) { }

        public Text(HtmlNodeCollection nodes, bool newLineSpace)
        {
            m_text = string.Join(string.Empty, nodes.Where(node => Validate(node)).Select(item => AdjustText(item.InnerText, newLineSpace)));
        }

        public override string ToString()
        {
            return m_text;
        }

        public static bool Validate(HtmlNode node)
        {
            // A node qualifies only if it is text and still has a non-space character after
            // cleaning, so whitespace-only text is dropped.
            return Helper.IsText(node) && !AdjustText(node.InnerText, false).Replace(Markdown.Space, string.Empty).Equals(string.Empty);
        }

        private static string AdjustText(string text, bool newLineSpace)
        {
            // Non-breaking spaces become spaces; tabs, four-space runs and Html.Null are removed;
            // square brackets are backslash-escaped so they cannot open a link; newlines become a
            // space or vanish depending on newLineSpace.
            return text.Replace(Html.NonBreakingSpace, Markdown.Space).Replace(Html.Http,
                 Markdown.Http).Replace(Html.Tabulator, string.Empty).Replace(Html.FourSpaces, string.Empty).Replace(Html.Null, string.Empty).Replace(
                 Html.SquareBracketOpen, Markdown.SquareBracketOpen).Replace(Html.SquareBracketClosed, Markdown.SquareBracketClosed).Replace(
                 Html.NewLine, newLineSpace ? Markdown.Space : string.Empty);
        }
    }
}
