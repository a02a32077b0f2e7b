using SelsaRen.Common.HtmlToMarkdownConverter.Elements;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;

namespace SelsaRen.Common.HtmlToMarkdownConverter
{
    /// <summary>
    /// Reads the title from the span inside the section's h2; a header without both throws.
    /// </summary>
    public class SectionHeader
    {
        private string m_title;

        public SectionHeader(HtmlNode node)
        {
            // first retrieve section header element, and build it's stuff
            // to acquire section header text
            m_title = new Text(node.ChildNodes[Html.H2].ChildNodes[Html.Span].ChildNodes).ToString();
        }

        public override string ToString()
        {
            return m_title;
        }
    }
}
