using SelsaRen.Common.HtmlToMarkdownConverter.Elements;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.NavigationEngine
{
    /// <summary>
    /// Parses the navigation page into a breadcrumb per page and the index page text.
    /// </summary>
    public class Navigation
    {
        private string m_indexItems;
        private Dictionary<string, string> m_items = new Dictionary<string, string>();

        public Navigation(string path)
        {
            // grab navigation file
            HtmlNode rootList = GetRootList(path);

            // reconstruce index markdown page
            HtmlNodeCollection nodes = rootList.ChildNodes;
            // The breadcrumb root links to the index page through a home folder placeholder that
            // each item replaces with its own relative prefix.
            SetItems(nodes, string.Format(Markdown.Link, Html.TableOfContents, $"{Markdown.HomeFolderPathComment}{Markdown.IndexFile}"));
            SetIndexItems(nodes, true);
        }

        public string Index => $"{Markdown.Heading2}{Html.TableOfContents}{Environment.NewLine}" +
                               $"{string.Format(Markdown.Bold, Html.TableOfContents)}{Environment.NewLine}{Environment.NewLine}" +
                               $"{Markdown.HorizontalRule}{Environment.NewLine}{m_indexItems}";

        public string GetNavigationPath(string path)
        {
            // Unknown pages yield an empty breadcrumb instead of throwing.
            if (!m_items.ContainsKey(path))
            {
                return string.Empty;
            }

            return m_items[path];
        }

        private HtmlNode GetRootList(string path)
        {
            // open doc from passed in file path
            HtmlDocument htmlDocument = new HtmlDocument { OptionFixNestedTags = true };
            htmlDocument.Load(path);

            // return root list
            return htmlDocument.DocumentNode
                               .SelectSingleNode(Html.Body)
                               .ChildNodes
                               .First(node => node.IsPageBody()).ChildNodes[Html.List];
        }

        /// <summary>
        /// Top level items get indent 0; only the first nested list is descended, with indent 1,
        /// and deeper lists are skipped.
        /// </summary>
        private void SetIndexItems(HtmlNodeCollection nodes, bool goDeeper)
        {
            int nestedListIndent = goDeeper ? 0 : 1;
            foreach (HtmlNode node in nodes)
            {
                if (node.IsListItem())
                {
                    // if a node is a list item create index item
                    m_indexItems += new ListItem(node.ChildNodes[Html.Link], nestedListIndent);
                }

                else if (node.IsList() & goDeeper)
                {
                    // if a node is a list go recursively just for first list
                    // passed in nodes have no intend. However, all of nested items in the index
                    // need an intention
                    goDeeper = false;
                    SetIndexItems(node.ChildNodes, goDeeper);
                }
            }
        }

        /// <summary>
        /// Nested lists inherit the path of the list item just before them, so breadcrumbs follow
        /// the tree; a page listed twice keeps its first path.
        /// </summary>
        private void SetItems(HtmlNodeCollection nodes, string path)
        {
            NavigationItem navigationItem = null;

            foreach (HtmlNode node in nodes)
            {
                if (node.IsListItem())
                {
                    // create navigation item, which at it's core has a path
                    // absolute path is created step by step as recursion goes
                    navigationItem = new NavigationItem(node.ChildNodes[Html.Link], path);

                    if (!m_items.ContainsKey(navigationItem.Key))
                    {
                        m_items.Add(navigationItem.Key, navigationItem.Value);
                    }
                }

                else if (node.IsList())
                {
                    // if a child node is a list: append it's name to the previous
                    // structure
                    SetItems(node.ChildNodes, navigationItem == null ? path : navigationItem.Path);
                }
            }
        }
    }
}
