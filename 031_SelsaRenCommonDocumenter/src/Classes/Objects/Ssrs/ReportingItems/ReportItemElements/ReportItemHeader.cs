/*
 * Wraps one SSRS page header definition and renders it as an HTML page in the CHM help output,
 * along with a page for each child item it contains. The constructor stores the header metadata
 * and the parent report, then builds Items from the header's child items. Document loads the page
 * template and registers a TOC node and an index entry for the header. It then fills the property,
 * style, background image, border and item placeholders, documenting each child under the header's
 * TOC node, and writes the page at the path derived from PageName. The string properties read the
 * metadata and fall back to an empty string on any exception, so a missing sub-object produces a
 * blank row instead of a failure.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    public class ReportItemHeader : IDocumentableSsrsItem
    {
        /// <summary>
        /// Returned by Name, so every header gets the same TOC title, index entry and page name
        /// hint; DictKey repeats the same text as a literal instead of using this constant.
        /// </summary>
        private const string HeaderName = "PageHeader";

        /// <summary>
        /// Cache for PageName; empty means the page name has not been resolved yet.
        /// </summary>
        private string m_pageName = string.Empty;

        /// <summary>
        /// Both properties must be set before InitItems runs, because it enumerates Metadata.Items
        /// and passes ParentReport to every child item it creates.
        /// </summary>
        public ReportItemHeader(IPageHeader metadata, ReportItem parent)
        {
            Metadata = metadata;
            ParentReport = parent;
            InitItems();
        }

        public string BackgroundImageBackgroundRepeat
        {
            get
            {
                // Any exception, such as a null BackgroundImage, is swallowed and turned into an
                // empty string, which then shows as an empty value row in the page.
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

        public string BorderColor
        {
            get
            {
                try
                {
                    // The value sits three levels deep, so a null Border or Color anywhere along
                    // the chain also ends in an empty string.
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
        /// Returns the metadata Height string unchanged; the spelling of the property is carried
        /// into the row label in DumpProperties.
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

        /// <summary>
        /// Filled once by InitItems in the constructor; DumpItems enumerates it, so replacing it
        /// through the setter changes which children get documented.
        /// </summary>
        public List<IPageItem> Items
        {
            get;
            set;
        }

        public IPageHeader Metadata
        {
            get;
            set;
        }

        public ReportItem ParentReport
        {
            get;
            set;
        }

        public string PrintBetweenSections
        {
            get
            {
                try
                {
                    // Converted with ToString, so the page shows the value's default text form; an
                    // exception gives an empty string.
                    return Metadata.PrintBetweenSections.ToString();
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
                    return Metadata.PrintOnFirstPage.ToString();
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
                    return Metadata.PrintOnLastPage.ToString();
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

        #region IDocumentableSsrsItem
        /// <summary>
        /// Derived from the parent's key, e.g. a parent key "R1" gives "R1.PageHeader"; PageName
        /// passes it to the page name lookup.
        /// </summary>
        public string DictKey
        {
            get
            {
                return (ParentReport.DictKey + ".PageHeader");
            }
        }

        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Each placeholder in the template is replaced below; any placeholder not named here
            // stays in the output as an HTML comment.
            StringBuilder pageContent = new StringBuilder(Templates.Instance["ssrs_report_page_header.htm"]);

            pageContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            pageContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The node is created before DumpItems so that it can be passed as the parent node,
            // nesting every child item's TOC entry under the header.
            ChmTocNode toc = new ChmTocNode(Name, string.Empty) { File = Url };
            index.AddElement(Name, toc.File);
            parentNode.AddChildNode(toc);

            // Each Dump method replaces only its own placeholder, so their order does not matter
            // for the text; DumpItems also writes the child pages as a side effect.
            this.DumpProperties(pageContent);
            this.DumpStyle(pageContent);
            this.DumpBackgroundImage(pageContent);
            this.DumpBorder(pageContent);
            this.DumpItems(pageContent, files, docOptions, statusReporting, toc, index);

            // The header page is written with empty top and bottom content.
            TopBottomContent topBottomContent = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

            // Path and Url both come from GetRefer over the same PageName, so the file written
            // here is the one the TOC node and index entry point to.
            files.WriteResultFile(Path, pageContent.ToString(), topBottomContent);
        }

        public SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums.SsrsItemType ItemType
        {
            get;
            private set;
        }

        public string Name
        {
            get
            {
                return HeaderName;
            }
        }

        /// <summary>
        /// Resolved lazily through the owning item's GetObjectPageName using DictKey and Name, then
        /// cached; if the lookup returns an empty string, it is asked again on the next read.
        /// </summary>
        public string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = ParentReport.ParentSsrsItem.Parent.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }

        public string Path
        {
            get
            {
                return GetRefer(false);
            }
        }

        public string Url
        {
            get
            {
                return GetRefer(true);
            }
        }

        /// <summary>
        /// Delegates to SsrsItemUtil with the cached page name; isUrl chooses between the link form
        /// (Url) and the file path form (Path).
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            return SsrsItemUtil.GetRefer(isUrl, PageName);
        }
        #endregion

        #region Dump methods

        /// <summary>
        /// Builds one table row per child item: a link to the child's page followed by three empty
        /// cells. The counter always ends equal to Items.Count, e.g. three items give TOTAL_CONTENT
        /// "3".
        /// </summary>
        public void DumpItems(StringBuilder content, DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            int iCounter = 0;
            StringBuilder tableRow = new StringBuilder();

            foreach (var item in Items)
            {
                StringBuilder line = new StringBuilder();

                // item name + link
                line.Append("<TR>\n");
                line.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));

                line.Append(HtmlHelper.TableCell(string.Empty));

                line.Append(HtmlHelper.TableCell(string.Empty));

                line.Append(HtmlHelper.TableCell(string.Empty));

                line.Append("</TR>\n");

                tableRow.Append(line);
                ++iCounter;

                // Each child writes its own page and attaches its TOC entry to parentNode, which
                // is the header's node passed in from Document.
                item.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // remove sections
            HtmlHelper.SelectBlock(content, "CONTENT", (iCounter == 0));
            // The list and the total are filled after the block selection; with no items the list
            // is empty and the total is "0".
            content.Replace("<!--CONTENT_LIST-->", tableRow.ToString());
            content.Replace("<!--TOTAL_CONTENT-->", iCounter.ToString());
        }

        /// <summary>
        /// Four fixed rows are always emitted, even when there is no background image, since each
        /// getter then returns an empty string.
        /// </summary>
        private void DumpBackgroundImage(StringBuilder content)
        {
            StringBuilder backgroundImage = new StringBuilder();
            backgroundImage.Append(HtmlHelper.MakeRow("Background repeat", this.BackgroundImageBackgroundRepeat, true));
            backgroundImage.Append(HtmlHelper.MakeRow("MIME type", this.BackgroundImageMIMEType, true));
            backgroundImage.Append(HtmlHelper.MakeRow("Source", this.BackgroundImageSource, true));
            backgroundImage.Append(HtmlHelper.MakeRow("Value", this.BackgroundImageValue, true));
            content.Replace("<!--BACKGROUNDIMAGE_LIST-->", backgroundImage.ToString());
        }

        /// <summary>
        /// Three fixed rows built from the default border values only.
        /// </summary>
        private void DumpBorder(StringBuilder content)
        {
            StringBuilder border = new StringBuilder();
            border.Append(HtmlHelper.MakeRow("Color", this.BorderColor, true));
            border.Append(HtmlHelper.MakeRow("Style", this.BorderStyle, true));
            border.Append(HtmlHelper.MakeRow("Width", this.BorderWidth, true));
            content.Replace("<!--BORDER_LIST-->", border.ToString());
        }

        /// <summary>
        /// The row label keeps the property's own spelling.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Heigth", this.Heigth, true));
            properties.Append(HtmlHelper.MakeRow("Print between sections", this.PrintBetweenSections, true));
            properties.Append(HtmlHelper.MakeRow("Print on first page", this.PrintOnFirstPage, true));
            properties.Append(HtmlHelper.MakeRow("Print on last page", this.PrintOnLastPage, true));
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }

        private void DumpStyle(StringBuilder content)
        {
            StringBuilder styles = new StringBuilder();
            styles.Append(HtmlHelper.MakeRow("Background color", this.StyleBackgroundColor, true));

            content.Replace("<!--STYLE_LIST-->", styles.ToString());
        }
        #endregion

        #region Init methods
        /// <summary>
        /// Each metadata item is tested against four interfaces in separate ifs, so an object
        /// matching more than one is added once per match, and an item matching none is left out
        /// with no page. Every child is created with null as its third constructor argument.
        /// </summary>
        private void InitItems()
        {
            Items = new List<IPageItem>();

            // A null Metadata or Items collection makes the constructor throw, unlike the property
            // getters, which swallow exceptions.
            foreach (var item in Metadata.Items)
            {
                var textbox = item as SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.ITextbox;
                if (textbox != null)
                {
                    Items.Add(new PageItems.Textbox(textbox, ParentReport, null));
                }

                var rectangle = item as SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.IRectangle;
                if (rectangle != null)
                {
                    Items.Add(new PageItems.Rectangle(rectangle, ParentReport, null));
                }

                var tablix = item as SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.ITablix;
                if (tablix != null)
                {
                    Items.Add(new PageItems.Tablix(tablix, ParentReport, null));
                }

                var chart = item as SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.IChart;
                if (chart != null)
                {
                    Items.Add(new PageItems.Chart(chart, ParentReport, null));
                }
            }
        }
        #endregion Init methods
    }
}
