/*
 * Renders an img node's attributes as a Markdown image, ![alt](src "title"), with a missing alt or
 * title becoming an empty string.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class Image
    {
        private string m_alternateText;
        private string m_source;
        private string m_title;

        public Image(HtmlAttributeCollection attributes)
        {
            m_alternateText = attributes[Html.AlternateText] != null ? attributes[Html.AlternateText].Value : string.Empty;
            // The source attribute is required: if it is absent the indexer yields null and
            // reading Value throws.
            m_source = attributes[Html.Source].Value;
            m_title = attributes[Html.Title] != null ? attributes[Html.Title].Value : string.Empty;
        }

        public override string ToString()
        {
            return string.Format(Markdown.Image, m_alternateText, m_source, m_title);
        }
    }
}
