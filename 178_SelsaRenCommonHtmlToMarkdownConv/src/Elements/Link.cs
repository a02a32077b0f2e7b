/*
 * Converts an anchor node to a Markdown link whose text comes from Text and whose target is
 * rewritten by AdjustLink.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class Link
    {
        private string m_link;
        private string m_text;

        public Link(HtmlNode node)
        {
            m_text = new Text(node).ToString();
            m_link = AdjustLink(node.Attributes[Html.HypertextReference].Value);
        }

        public override string ToString()
        {
            return string.Format(Markdown.Link, m_text, m_link);
        }

        private string AdjustLink(string link)
        {
            // In this order, Html.Extension becomes .md, each backslash becomes a forward slash,
            // then every plain space is replaced by Html.Space.
            return link.Replace(Html.Extension, Markdown.Extension).Replace(Html.Backslash, Markdown.Slash).Replace(Markdown.Space, Html.Space);
        }
    }
}
