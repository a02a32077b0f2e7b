using SelsaRen.Common.HtmlToMarkdownConverter.Elements;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using SelsaRen.Common.HtmlToMarkdownConverter.NavigationEngine;
using HtmlAgilityPack;
using System;

namespace SelsaRen.Common.HtmlToMarkdownConverter
{
    /// <summary>
    /// Converts one HTML help page into Markdown once, at construction; the result is held and
    /// returned by ToString.
    /// </summary>
    public class Document
    {
        private string m_converted;
        private string m_navigationPath;

        public Document(string path, string directory, Navigation navigation)
        {
            // The breadcrumb is looked up before conversion because the page header step inserts
            // it right after the title; a page missing from the navigation gets an empty
            // breadcrumb.
            m_navigationPath = navigation.GetNavigationPath(NormalizePath(path, directory));
            // A page without a body node converts to an empty string rather than failing.
            m_converted = ConvertElements(GetBodyNode(path));
        }

        public override string ToString()
        {
            return m_converted;
        }

        /// <summary>
        /// Walks the tree depth first; the first matching rule wins and stops descent, so a node
        /// matched as header, section or image never has its children visited again.
        /// </summary>
        private string ConvertElements(HtmlNode node)
        {
            // input: Html node
            // output: node converted to markdown

            // first, check if a node is null
            if (node == null)
            {
                return string.Empty;
            }

            // if a node is a page image
            if (node.IsImagePage())
            {
                // A page image returns immediately, without the trailing new line the plain image
                // case adds.
                return new Image(node.Attributes).ToString();
            }

            // declare converted markdown
            string markdown = string.Empty;

            // if a node is a header of atual page
            if (node.IsPageHeader())
            {
                // The page header replaces anything accumulated so far and is followed by the
                // breadcrumb and a blank line.
                markdown = $"{new PageHeader(node)}{Environment.NewLine}{m_navigationPath}{Environment.NewLine}{Environment.NewLine}";                
            }

            // next, check if a node is a section header
            else if (node.IsSectionHeader())
            {
                markdown += $"{Markdown.HorizontalRule}{Environment.NewLine}" +
                            $"{Markdown.Heading3}{new SectionHeader(node)}{Environment.NewLine}";
            }

            // if a node is a section body 
            else if (node.IsSectionBody())
            {
                markdown += new SectionBody(node.ChildNodes);
            }

            // else if a node is image that is not accompanied by any descriptional text
            else if (node.IsValidImage())
            {
                markdown += $"{new Image(node.Attributes)}{Environment.NewLine}";
            }

            // and finally: recursively chcek if child nodes are passed through previous
            // conditions 
            else
            {
                foreach (HtmlNode childNode in node.ChildNodes)
                {
                    markdown += ConvertElements(childNode);
                }
            }

            // output: markdown
            return markdown;
        }

        private HtmlNode GetBodyNode(string path)
        {
            // create html document and load it from the passed in path
            HtmlDocument htmlDocument = new HtmlDocument { OptionFixNestedTags = true };
            htmlDocument.Load(path);

            // grab a body node
            return htmlDocument.DocumentNode.SelectSingleNode(Html.Body);
        }

        /// <summary>
        /// Assumes the path starts with the directory plus one separator, e.g. "C:\doc" and
        /// "C:\doc\a\b.htm" give "a/b.htm"; this must match the navigation keys, which use forward
        /// slashes.
        /// </summary>
        private string NormalizePath(string path, string directory)
        {
            // extract only file name from passed in path and replace windows path separator
            // with the one from Unix based systems
            return path.Substring(directory.Length + 1).Replace(Html.Backslash, Markdown.Slash);
        }
    }
}
