using SelsaRen.Common.HtmlToMarkdownConverter.Elements;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;

namespace SelsaRen.Common.HtmlToMarkdownConverter
{
    /// <summary>
    /// Level two heading built from the page header paragraph, with an optional image before the
    /// title.
    /// </summary>
    public class PageHeader
    {
        private string m_image;
        private string m_title;

        public PageHeader(HtmlNode node)
        {
            // retrieve page header paragraph
            HtmlNode paragraph = node.GetNode(Html.Paragraph, Html.Class, Html.PageHeaderClass);

            // retrieve page header title
            m_title = new Text(paragraph.ChildNodes).ToString();

            // retrieve page header image
            HtmlNode image = paragraph.GetNode(Html.Image, Html.Class, Html.ImageClass);
            m_image = image == null ? string.Empty : new Image(image.Attributes).ToString();
        }

        public override string ToString()
        {
            // first get page header image in H2 format if there is any
            string header = Markdown.Heading2;
            if (!m_image.Equals(string.Empty))
            {
                header += $"{m_image}{Markdown.Space}";
            }

            // return formated page header element
            return $"{header}{m_title}";
        }
    }
}
