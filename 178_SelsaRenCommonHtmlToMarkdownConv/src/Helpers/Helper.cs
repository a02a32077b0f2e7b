/*
 * Extension predicates that classify HtmlAgilityPack nodes for the converters by element name, id
 * or class, using the strings held in Html. Name and value comparisons use string.Equals, so they
 * are exact and case-sensitive; only the non-strict HasAttribute overload matches by substring.
 */
using HtmlAgilityPack;
using System;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Helpers
{
    public static class Helper
    {
        /// <summary>
        /// Searches direct children only and returns the first whose name and attribute value both
        /// match exactly, or null when none does.
        /// </summary>
        public static HtmlNode GetNode(this HtmlNode parent, string name, string attributeName, string attributeValue)
        {
            return parent.ChildNodes.FirstOrDefault(node => node.Name.Equals(name) && node.HasAttribute(attributeName, attributeValue));
        }

        public static bool HasAttribute(this HtmlNode node, string name, string value)
        {
            return node.HasAttribute(name, value, true);
        }

        /// <summary>
        /// A missing attribute gives false in both modes. Strict mode needs the whole value to
        /// match, so class="section wide" fails for "section", while non-strict mode accepts it
        /// through Contains.
        /// </summary>
        public static bool HasAttribute(this HtmlNode node, string name, string value, bool strictly)
        {
            HtmlAttribute htmlAttribute = node.Attributes[name];
            if (strictly)
            {
                return htmlAttribute != null && htmlAttribute.Value.Equals(value);
            }

            return htmlAttribute != null && htmlAttribute.Value.Contains(value);
        }

        public static bool HasClassName(this HtmlNode node, string className)
        {
            return node.HasAttribute(Html.Class, className);
        }

        public static bool HasId(this HtmlNode node, string id)
        {
            return node.Id.Equals(id);
        }

        public static bool IsBr(this HtmlNode node)
        {
            return node.Name.Equals(Html.Br);
        }

        public static bool IsDdl(this HtmlNode node)
        {
            return node.HasClassName(Html.DdlClass);
        }

        public static bool IsDiv(this HtmlNode node)
        {
            return node.Name.Equals(Html.Div);
        }

        public static bool IsImage(this HtmlNode node)
        {
            return node.Name.Equals(Html.Image);
        }

        /// <summary>
        /// The first clause needs an img aligned center; the second accepts any element aligned
        /// middle, whatever its name. Document tests this before every other case and returns only
        /// the image markdown, so such a node's children are not visited.
        /// </summary>
        public static bool IsImagePage(this HtmlNode node)
        {
            return (node.IsImage() && node.HasAttribute(Html.Align, Html.Center)) ||
                   (node.HasAttribute(Html.Align, Html.Middle));
        }

        public static bool IsLink(this HtmlNode node)
        {
            return node.Name.Equals(Html.Link);
        }

        public static bool IsList(this HtmlNode node)
        {
            return node.Name.Equals(Html.List);
        }

        public static bool IsListItem(this HtmlNode node)
        {
            return node.Name.Equals(Html.ListItem);
        }

        /// <summary>
        /// Looks only at direct children; a link nested deeper, for example inside a span, does not
        /// count.
        /// </summary>
        public static bool IsNestedLink(this HtmlNode node)
        {
            return node.ChildNodes[Html.Link] != null;
        }

        public static bool IsNestedSection(this HtmlNode node)
        {
            return node.IsDiv() && node.HasAttribute(Html.Class, Html.NestedSectionClass, false);
        }

        public static bool IsPageBody(this HtmlNode node)
        {
            return node.Id.Equals(Html.PageBodyId);
        }

        public static bool IsPageHeader(this HtmlNode node)
        {
            return node.IsDiv() && node.HasId(Html.PageHeaderId);
        }

        public static bool IsParagraph(this HtmlNode node)
        {
            return node.Name.Equals(Html.Paragraph);
        }

        public static bool IsSectionBody(this HtmlNode node)
        {
            return node.IsDiv() && node.HasClassName(Html.SectionBodyClass);
        }

        public static bool IsSectionHeader(this HtmlNode node)
        {
            // Section headers are matched by id, not by class.
            return node.IsDiv() && node.HasId(Html.SectionHeader);
        }

        public static bool IsSpan(this HtmlNode node)
        {
            return node.Name.Equals(Html.Span);
        }

        public static bool IsTable(this HtmlNode node)
        {
            return node.Name.Equals(Html.Table);
        }

        public static bool IsTableCell(this HtmlNode node)
        {
            return node.Name.Equals(Html.TableCell);
        }

        public static bool IsTableRow(this HtmlNode node)
        {
            return node.Name.Equals(Html.TableRow);
        }

        public static bool IsText(this HtmlNode node)
        {
            return node.Name.Equals(Markdown.Text);
        }

        /// <summary>
        /// True only for an img with exactly one attribute: &lt;img src="a.png"&gt; qualifies,
        /// while adding alt or class makes it fail.
        /// </summary>
        public static bool IsValidImage(this HtmlNode node)
        {
            return node.Name.Equals(Html.Image) && node.Attributes.Count == 1;
        }

        /// <summary>
        /// Any p qualifies; a div qualifies only when its whole class value is the text class.
        /// </summary>
        public static bool IsValidText(this HtmlNode node)
        {
            return node.IsParagraph() || (node.IsDiv() && node.HasClassName(Html.TextClass));
        }
    }
}
