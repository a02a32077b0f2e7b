/*
 * Builds one table-of-contents entry from a navigation link and the breadcrumb path of its
 * parents. Key identifies the page, Path extends the breadcrumb for children, and Value is the
 * breadcrumb shown on the page itself, with a home-folder placeholder swapped for relative ../
 * steps.
 */
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.NavigationEngine
{
    public class NavigationItem
    {
        private string m_path;
        private string m_text;

        public NavigationItem(HtmlNode node, string path)
        {
            m_text = node.InnerText.Replace(Html.Http, Markdown.Http);
            Key = node.Attributes[Html.HypertextReference].Value.Replace(Html.Backslash, Markdown.Slash);
            m_path = path;
        }

        public string Key { get; }

        public string Path => $"{m_path}{Markdown.PathDelimiter}{GetConvertedLink()}";

        /// <summary>
        /// Example: a Key with two separators yields ../../ in place of the placeholder, so links
        /// resolve from a page two folders deep.
        /// </summary>
        public string Value => $"{m_path.Replace(Markdown.HomeFolderPathComment, GetHomeFolderPath())}{Markdown.PathDelimiter}" +
                               $"{string.Format(Markdown.Bold, m_text)}";

        private string AdjustLink()
        {
            // Replace touches every .htm occurrence and every markdown space, so the link target
            // points at the converted file.
            return $"{Markdown.HomeFolderPathComment}{Key.Replace(Html.Extension, Markdown.Extension)
                                                         .Replace(Markdown.Space, Html.Space)}";
        }

        private string GetConvertedLink()
        {
            return $"{string.Format(Markdown.Link, m_text, AdjustLink())}";
        }

        private int GetFoldersCount()
        {
            return Key.Count(slash => slash.Equals(Html.Backslash)) +
                   Key.Count(slash => slash.Equals(Markdown.Slash));
        }

        private string GetHomeFolderPath()
        {
            // calculate number of folders and return list of back folders in accordance with them
            return string.Concat(Enumerable.Repeat(Html.BackFolder, GetFoldersCount()));
        }
    }
}
