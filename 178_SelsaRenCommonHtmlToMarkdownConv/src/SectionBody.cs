using SelsaRen.Common.HtmlToMarkdownConverter.Elements;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System;

namespace SelsaRen.Common.HtmlToMarkdownConverter
{
    /// <summary>
    /// Converts section contents; nested sections recurse with a longer indent prefix so their text
    /// lines up deeper.
    /// </summary>
    public class SectionBody
    {
        private string m_nestedTabulator;
        private HtmlNodeCollection m_nodes;

        public SectionBody(HtmlNodeCollection nodes) : this(nodes, string.Empty)
        {
        }

        public SectionBody(HtmlNodeCollection nodes, string nestedTabulator)
        {
            m_nestedTabulator = nestedTabulator;
            m_nodes = nodes;
        }

        public override string ToString()
        {
            // declare one section
            string markdown = string.Empty;

            foreach (HtmlNode node in m_nodes)
            {
                // if a node is a table
                if (node.IsTable())
                {
                    // if table is a ddl
                    if (node.IsDdl())
                    {
                        markdown += new Ddl(node);
                    }

                    // else if table is a property value table
                    else
                    {
                        markdown += new Table(node.ChildNodes);
                    }
                }

                // if a node is a paragraph
                else if (node.IsValidText())
                {
                    // if a paragraph has hypertext reference
                    if (node.IsNestedLink())
                    {
                        // Paragraphs containing a link become nested links, others plain text;
                        // each is followed by a blank line.
                        markdown += $"{m_nestedTabulator}{new NestedLink(node.ChildNodes)}";
                    }

                    // else a paragraph has just text
                    else
                    {
                        markdown += $"{m_nestedTabulator}{new Text(node.ChildNodes, true)}";
                    }

                    // append new line
                    markdown += $"{Environment.NewLine}{Environment.NewLine}";
                }

                // if a node is a nested section
                else if (node.IsNestedSection())
                {
                    // A nested section adds one indent step to the current prefix, so depth
                    // accumulates across recursion.
                    markdown += new SectionBody(node.ChildNodes, $"{m_nestedTabulator}{Markdown.HeadEmptySpace}");
                }

                // if a node is a section header
                else if (node.IsSectionHeader())
                {
                    markdown += $"{Markdown.HorizontalRule}{Environment.NewLine}" +
                                $"{Markdown.Heading3}{m_nestedTabulator}{new SectionHeader(node)}{Environment.NewLine}";
                }

                // if a node is a section body 
                else if (node.IsSectionBody())
                {
                    // A section body inside a section keeps the current indent rather than adding
                    // to it.
                    markdown += new SectionBody(node.ChildNodes, m_nestedTabulator);
                }
            }

            // return complete section
            return markdown;
        }
    }
}
