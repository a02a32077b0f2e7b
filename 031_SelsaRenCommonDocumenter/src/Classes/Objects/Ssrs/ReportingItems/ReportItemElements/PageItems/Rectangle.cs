/*
 * Documents a report rectangle as an HTML page and recurses into the items it contains. Document
 * fills the ssrs_item_rect.htm template and registers a table-of-contents node and an index entry
 * at this item's Url. It then fills the property rows and the child table, and writes the result
 * to Path. DumpItems adds one table row per child and calls each child's Document under this
 * rectangle's node, so the whole subtree is written in one pass. The property getters handle the
 * four report-definition versions, 2005, 2008, 2010 and 2016, and return an empty string for any
 * other metadata type or when reading a value throws.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base;
using System;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    public class Rectangle : PageItemBase
    {
        #region Properties

        /// <summary>
        /// Reads Border.Style.Default from whichever versioned rectangle type the metadata is. A
        /// missing border or style throws inside the try block and yields an empty string instead
        /// of failing the page.
        /// </summary>
        public string BorderStyleDefault
        {
            get
            {
                try
                {
                    if (Metadata is Rectangle2005 r2005)
                    {
                        return r2005.Border.Style.Default;
                    }
                    if (Metadata is Rectangle2008 r2008)
                    {
                        return r2008.Border.Style.Default;
                    }
                    if (Metadata is Rectangle2010 r2010)
                    {
                        return r2010.Border.Style.Default;
                    }
                    if (Metadata is Rectangle2016 r2016)
                    {
                        return r2016.Border.Style.Default;
                    }
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The 2005 rectangle type is checked first and returns an empty string without reading any
        /// KeepTogether value. The other versions return the bool-like value as text.
        /// </summary>
        public string KeepTogether
        {
            get
            {
                try
                {
                    if (Metadata is Rectangle2005)
                    {
                        return string.Empty;
                    }
                    if (Metadata is Rectangle2008 r2008)
                    {
                        return r2008.KeepTogether.ToString();
                    }
                    if (Metadata is Rectangle2010 r2010)
                    {
                        return r2010.KeepTogether.ToString();
                    }
                    if (Metadata is Rectangle2016 r2016)
                    {
                        return r2016.KeepTogether.ToString();
                    }
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Joins the string forms of Top and Left with ", ", matching the "Location (top, left)"
        /// row label. For example, a Top of 1in and a Left of 2in give "1in, 2in".
        /// </summary>
        public string Location
        {
            get
            {
                try
                {
                    if (Metadata is Rectangle2005 r2005)
                    {
                        return r2005.Top + ", " + r2005.Left;
                    }
                    if (Metadata is Rectangle2008 r2008)
                    {
                        return r2008.Top + ", " + r2008.Left;
                    }
                    if (Metadata is Rectangle2010 r2010)
                    {
                        return r2010.Top + ", " + r2010.Left;
                    }
                    if (Metadata is Rectangle2016 r2016)
                    {
                        return r2016.Top + ", " + r2016.Left;
                    }
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Joins Width and Height with ", " in that order, matching the "Size (width, height)" row
        /// label.
        /// </summary>
        public string Size
        {
            get
            {
                try
                {
                    if (Metadata is Rectangle2005 r2005)
                    {
                        return r2005.Width + ", " + r2005.Height;
                    }
                    if (Metadata is Rectangle2008 r2008)
                    {
                        return r2008.Width + ", " + r2008.Height;
                    }
                    if (Metadata is Rectangle2010 r2010)
                    {
                        return r2010.Width + ", " + r2010.Height;
                    }
                    if (Metadata is Rectangle2016 r2016)
                    {
                        return r2016.Width + ", " + r2016.Height;
                    }
                    return string.Empty;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Reads ZIndex through the IItem interface, so it works without a version check. Any
        /// exception while reading it gives an empty string.
        /// </summary>
        public string ZIndex
        {
            get
            {
                try
                {
                    int zIndex = Metadata.ZIndex;
                    return zIndex.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        #endregion Properties

        #region CTOR
        /// <summary>
        /// PageItemType is set only after the base constructor has already built the child items.
        /// </summary>
        public Rectangle(IRectangle metadata, ReportItem parentReport, IPageItem parentItem)
           : base(metadata, parentReport, parentItem)
        {
            PageItemType = PageItemType.Rectangle;
        }
        #endregion CTOR

        #region IPageItem interface
        /// <summary>
        /// The order matters here. The node must exist before DumpItems runs, so that each child's
        /// Document attaches its own node under this rectangle rather than under the parent. The
        /// file is written last, after every placeholder has been replaced.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            System.Text.StringBuilder content = new System.Text.StringBuilder(Templates.Instance["ssrs_item_rect.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The node's file is the Url form of the reference, while the page is written to Path,
            // the non-URL form, on the last line of this method.
            ChmTocNode node = new ChmTocNode(Name, String.Empty)
            {
                File = Url
            };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);
            DumpProperties(content);
            DumpItems(content, files, docOptions, statusReporting, node, index);
            // The wrapper content is built from five empty strings, so no extra top or bottom
            // content is written around the page.
            TopBottomContent savedSimpleDataTopBottomContent = new TopBottomContent(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);
            files.WriteResultFile(Path, content.ToString(), savedSimpleDataTopBottomContent);
        }
        #endregion IPageItem interface
        #region Methods


        /// <summary>
        /// Each child gets a row with a link to its page, its type, its child count and this
        /// rectangle's ZIndex. The child is then documented right away, so pages are written
        /// depth-first. Afterwards totalContent equals ChildrenItems.Count.
        /// </summary>
        public void DumpItems(System.Text.StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            int totalContent = 0;

            System.Text.StringBuilder itemsList = new System.Text.StringBuilder();

            foreach (IPageItem item in ChildrenItems)
            {
                System.Text.StringBuilder itemContent = new System.Text.StringBuilder();
                itemContent.Append("<TR>\n");
                itemContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                itemContent.Append(HtmlHelper.TableCell(item.PageItemType.ToString()));
                itemContent.Append(HtmlHelper.TableCell(item.ChildrenItemsCount));
                itemContent.Append(HtmlHelper.TableCell(this.ZIndex));
                itemContent.Append("</TR>\n");
                itemsList.Append(itemContent);
                totalContent += 1;

                // Passes along the node it was given, which Document sets to this rectangle's own
                // node.
                item.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // Passes whether the list is empty to HtmlHelper.SelectBlock for the template's
            // CONTENT block. This happens before the list placeholders are replaced.
            HtmlHelper.SelectBlock(content, "CONTENT", totalContent == 0);

            content.Replace("<!--CONTENT_LIST-->", itemsList.ToString());
            content.Replace("<!--TOTAL_CONTENT-->", totalContent.ToString());
        }
        /// <summary>
        /// Builds four rows from the property getters. Each getter returns an empty string rather
        /// than throwing, so one unreadable value cannot stop the page from being written.
        /// </summary>
        private void DumpProperties(System.Text.StringBuilder content)
        {
            System.Text.StringBuilder properties = new System.Text.StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Border style default", BorderStyleDefault, true));
            properties.Append(HtmlHelper.MakeRow("Location (top, left)", Location, true));
            properties.Append(HtmlHelper.MakeRow("Size (width, height)", Size, true));
            properties.Append(HtmlHelper.MakeRow("ZIndex", ZIndex, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
        #endregion Methods
    }
}
