/*
 * Renders a report's page footer as an HTML help page and documents each item placed in it as a
 * child page. The constructor turns the footer metadata's item list into Textbox, Rectangle,
 * Tablix and Chart wrappers. Document then fills the footer template with property, style,
 * background image and border rows. Through DumpItems it writes a linked row for each item and
 * calls that item's own Document under the footer's TOC node. Every property getter returns an
 * empty string when its metadata path throws. The footer has the fixed name "PageFooter", so its
 * key and page name depend only on the parent report.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    /// <summary>
    /// Items is filled once at construction and can be replaced through its setter before Document
    /// runs.
    /// </summary>
    public class ReportItemFooter : IDocumentableSsrsItem
    {
        public ReportItemFooter(IPageFooter metadata, ReportItem parent)
        {
            Metadata = metadata;
            ParentReport = parent;
            // InitItems reads Metadata and passes ParentReport to each item wrapper, so both must
            // be assigned before it runs.
            InitItems();
        }

        #region Properties

        /// <summary>
        /// Each background image getter reads Metadata.BackgroundImage and returns empty when
        /// reaching the image throws.
        /// </summary>
        public string BackgroundImageBackgroundRepeat
        {
            get
            {
                try
                {
                    return Metadata.BackgroundImage.BackgroundRepeat;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string BackgroundImageMIMEType
        {
            get
            {
                try
                {
                    return Metadata.BackgroundImage.MIMEType;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string BackgroundImageSource
        {
            get
            {
                try
                {
                    return Metadata.BackgroundImage.Source;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string BackgroundImageValue
        {
            get
            {
                try
                {
                    return Metadata.BackgroundImage.Value;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The border getters take the Default entry of the colour, style and width, and return
        /// empty when reaching the border or the entry throws.
        /// </summary>
        public string BorderColor
        {
            get
            {
                try
                {
                    return Metadata.Border.Color.Default;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string BorderStyle
        {
            get
            {
                try
                {
                    return Metadata.Border.Style.Default;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string BorderWidth
        {
            get
            {
                try
                {
                    return Metadata.Border.Width.Default;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the height string as stored in the metadata; it is shown under the label
        /// "Heigth".
        /// </summary>
        public string Heigth
        {
            get
            {
                try
                {
                    return Metadata.Height;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public List<IPageItem> Items { get; set; }

        public IPageFooter Metadata { get; set; }

        public ReportItem ParentReport { get; set; }

        /// <summary>
        /// The three print flags are rendered with bool.ToString as "True" or "False", and are
        /// empty only when reading the metadata throws.
        /// </summary>
        public string PrintBetweenSections
        {
            get
            {
                try
                {
                    bool value = Metadata.PrintBetweenSections;
                    return value.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string PrintOnFirstPage
        {
            get
            {
                try
                {
                    bool value = Metadata.PrintOnFirstPage;
                    return value.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string PrintOnLastPage
        {
            get
            {
                try
                {
                    bool value = Metadata.PrintOnLastPage;
                    return value.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string StyleBackgroundColor
        {
            get
            {
                try
                {
                    return Metadata.BackgroundColor;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        #region IDocumentableSsrsItem
        /// <summary>
        /// Every footer instance shares this value; it serves as Name and as the last segment of
        /// DictKey.
        /// </summary>
        private static readonly string FooterName = "PageFooter";

        public string DictKey
        {
            // For example, parent key "Folder.Report" gives "Folder.Report.PageFooter", so each
            // report has a single footer key.
            get { return ParentReport.DictKey + "." + FooterName; }
        }

        /// <summary>
        /// The footer's TOC node is created and added before DumpItems so the item pages can nest
        /// under it; the footer page itself is written only after every item's Document call has
        /// returned.
        /// </summary>
        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder report = new StringBuilder(Templates.Instance["ssrs_report_page_footer.htm"]);

            report.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            report.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode node = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(report);
            DumpStyle(report);
            DumpBackgroundImage(report);
            DumpBorder(report);
            // The footer's own node, not parentNode, is passed so that each item attaches its TOC
            // entry below the footer.
            DumpItems(report, files, docOptions, statusReporting, node, index);

            TopBottomContent topBottom = new TopBottomContent(String.Empty, String.Empty, String.Empty, String.Empty, String.Empty);

            files.WriteResultFile(Path, report.ToString(), topBottom);
        }

        public string GetRefer(bool isUrl)
        {
            return SsrsItemUtil.GetRefer(isUrl, PageName);
        }

        public SsrsItemType ItemType { get; private set; }

        public string Name
        {
            get { return FooterName; }
        }

        private string m_pageName = string.Empty;

        public string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    // Looked up once by DictKey and the fixed name, then cached; an empty result
                    // counts as not fetched and is looked up again.
                    m_pageName = ParentReport.ParentSsrsItem.Parent.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }

        public string Path
        {
            get { return GetRefer(false); }
        }

        public string Url
        {
            get { return GetRefer(true); }
        }

        #endregion

        /// <summary>
        /// Adds the report item page items
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        /// <param name="files">Configuration target object</param>
        /// <param name="docOptions">Configuration object that contains all documentation preferences</param>
        /// <param name="statusReporting">Logging object</param>
        /// <param name="parentNode">Reference to the parent node</param>
        /// <param name="index">Reference to a CHM index object</param>
        public void DumpItems(StringBuilder content, DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Each item gets a row whose first cell links item.PageName under the item name,
            // followed by three empty cells. The item's Document is called right after its row is
            // built, in list order.
            int totalItems = 0;
            StringBuilder itemsSb = new StringBuilder();
            foreach (IPageItem item in Items)
            {
                StringBuilder itemSb = new StringBuilder();
                itemSb.Append("<TR>\n");
                itemSb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                itemSb.Append(HtmlHelper.TableCell(string.Empty));
                itemSb.Append(HtmlHelper.TableCell(string.Empty));
                itemSb.Append(HtmlHelper.TableCell(string.Empty));
                itemSb.Append("</TR>\n");

                itemsSb.Append(itemSb);
                totalItems++;
                // Called with the TOC node passed in, which Document sets to the footer's own
                // node, so item entries appear as children of the footer.
                item.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // The flag is true when the footer holds no items; the count, e.g. "2" for a textbox
            // and a chart, fills TOTAL_CONTENT.
            HtmlHelper.SelectBlock(content, "CONTENT", totalItems == 0);
            content.Replace("<!--CONTENT_LIST-->", itemsSb.ToString());
            content.Replace("<!--TOTAL_CONTENT-->", totalItems.ToString());
        }

        /// <summary>
        /// Dump report item background image to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpBackgroundImage(StringBuilder content)
        {
            StringBuilder backgroundImage = new StringBuilder();
            backgroundImage.Append(HtmlHelper.MakeRow("Background repeat", BackgroundImageBackgroundRepeat, true));
            backgroundImage.Append(HtmlHelper.MakeRow("MIME type", BackgroundImageMIMEType, true));
            backgroundImage.Append(HtmlHelper.MakeRow("Source", BackgroundImageSource, true));
            backgroundImage.Append(HtmlHelper.MakeRow("Value", BackgroundImageValue, true));

            content.Replace("<!--BACKGROUNDIMAGE_LIST-->", backgroundImage.ToString());
        }

        /// <summary>
        /// Dump report item border to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpBorder(StringBuilder content)
        {
            StringBuilder border = new StringBuilder();
            border.Append(HtmlHelper.MakeRow("Color", BorderColor, true));
            border.Append(HtmlHelper.MakeRow("Style", BorderStyle, true));
            border.Append(HtmlHelper.MakeRow("Width", BorderWidth, true));

            content.Replace("<!--BORDER_LIST-->", border.ToString());
        }

        /// <summary>
        /// Dump report item properties to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            // A row shows an empty value when the matching getter caught an exception.
            properties.Append(HtmlHelper.MakeRow("Heigth", Heigth, true));
            properties.Append(HtmlHelper.MakeRow("Print between sections", PrintBetweenSections, true));
            properties.Append(HtmlHelper.MakeRow("Print on first page", PrintOnFirstPage, true));
            properties.Append(HtmlHelper.MakeRow("Print on last page", PrintOnLastPage, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }

        /// <summary>
        /// Dump report item style to a string builder
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpStyle(StringBuilder content)
        {
            StringBuilder style = new StringBuilder();
            // The style list reports only the background colour.
            style.Append(HtmlHelper.MakeRow("Background color", StyleBackgroundColor, true));

            content.Replace("<!--STYLE_LIST-->", style.ToString());
        }

        /// <summary>
        /// Populates the report item's items list based on the available metadata values
        /// </summary>
        private void InitItems()
        {
            // Because the constructor calls this, Items is never null after construction; each
            // call replaces the previous list.
            Items = new List<IPageItem>();

            // The direct cast throws InvalidCastException when the footer metadata does not
            // implement IItemContainer, and the constructor fails with it.
            foreach (IItem item in ((IItemContainer)Metadata).Items)
            {
                // Items that match none of the textbox, rectangle, tablix or chart interfaces are
                // left out of the list.
                ITextbox textbox = item as ITextbox;

                if (textbox != null)
                {
                    // All four wrappers receive null as their third argument here.
                    Items.Add(new Textbox(textbox, ParentReport, null));
                }

                IRectangle rectangle = item as IRectangle;
                if (rectangle != null)
                {
                    Items.Add(new Rectangle(rectangle, ParentReport, null));
                }

                ITablix tablix = item as ITablix;
                if (tablix != null)
                {
                    Items.Add(new Tablix(tablix, ParentReport, null));
                }

                IChart chart = item as IChart;
                if (chart != null)
                {
                    Items.Add(new Chart(chart, ParentReport, null));
                }
            }
        }
    }
}
