/*
 * Documents the body of one report page. The constructor wraps each textbox, rectangle, tablix and
 * chart of the body in a page item object. Document writes a single body page with property,
 * style, background image and border tables plus a list of those items, and it documents each item
 * under the body's table-of-contents node. The page name is looked up once through the parent
 * report's SSRS item and cached, and both Path and Url are derived from it. The property getters
 * turn any failure reading the metadata into an empty string.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems;
using SelsaRen.Common.Documenter.Classes.Options;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using System.Collections.Generic;
using System.Text;
using SSRSLoaderDocItems =
    SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    /// <summary>
    /// Both constructor arguments must be non-null and the metadata's Items collection must exist,
    /// because InitItems reads them at once.
    /// </summary>
    public class ReportItemBody : IDocumentableSsrsItem
    {
        public ReportItemBody(IPageBody metadata, ReportItem parent)
        {
            Metadata = metadata;
            ParentReport = parent;

            InitItems();
        }

        public string BackgroundImageBackgroundRepeat
        {
            // A body without a background image makes this throw inside the try, so the row shows
            // an empty value; the next three getters behave the same way.
            get { try { return Metadata.BackgroundImage.BackgroundRepeat; } catch { return string.Empty; } }
        }

        public string BackgroundImageMIMEType
        {
            get { try { return Metadata.BackgroundImage.MIMEType; } catch { return string.Empty; } }
        }

        public string BackgroundImageSource
        {
            get { try { return Metadata.BackgroundImage.Source; } catch { return string.Empty; } }
        }

        public string BackgroundImageValue
        {
            get { try { return Metadata.BackgroundImage.Value; } catch { return string.Empty; } }
        }

        public string BorderColor
        {
            // Only the Default value of each border setting is shown.
            get { try { return Metadata.Border.Color.Default; } catch { return string.Empty; } }
        }

        public string BorderStyle
        {
            get { try { return Metadata.Border.Style.Default; } catch { return string.Empty; } }
        }

        public string BorderWidth
        {
            get { try { return Metadata.Border.Width.Default; } catch { return string.Empty; } }
        }

        public string Heigth
        {
            get { try { return Metadata.Height; } catch { return string.Empty; } }
        }

        public List<IPageItem> Items { get; set; }
        public IPageBody Metadata { get; set; }
        public ReportItem ParentReport { get; set; }

        public string StyleBackgroundColor
        {
            get { try { return Metadata.BackgroundColor; } catch { return string.Empty; } }
        }

        #region Private fields

        private const string BodyName = "PageBody";
        /// <summary>
        /// Cache for PageName; an empty value means it has not been looked up yet.
        /// </summary>
        private string m_pageName = string.Empty;

        #endregion

        #region IDocumentableSsrsItem interface members

        public string DictKey
        {
            // Uses the same text as BodyName. For example, a report key "R" gives "R.PageBody",
            // the key under which the body's page name is looked up.
            get { return ParentReport.DictKey + "." + "PageBody"; }
        }

        /// <summary>
        /// The body's node is added to the TOC and index before DumpItems runs, so every page
        /// item's node nests under it.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder content = new StringBuilder(Templates.Instance["ssrs_report_page_body.htm"]);

            //images folder
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var currentChmNode = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };

            index.AddElement(Name, currentChmNode.File);
            parentNode.AddChildNode(currentChmNode);

            //dump properties
            DumpProperties(content);

            //dump style
            DumpStyle(content);

            //dump background image
            DumpBackgroundImage(content);

            //dump border
            DumpBorder(content);

            //dump items
            DumpItems(content, files, docOptions, statusReporting, currentChmNode, index);

            var topbottomcontent = new TopBottomContent(string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty);
            // Written to the file form of the page name. ReportItem links to a segment of the url
            // form of the same name.
            files.WriteResultFile(Path, content.ToString(), topbottomcontent);
        }

        public string GetRefer(bool isUrl)
        {
            return SsrsItemUtil.GetRefer(isUrl, PageName);
        }

        public SsrsItemType ItemType { get; private set; }

        public string Name
        {
            get
            {
                return BodyName;
            }
        }

        /// <summary>
        /// Looked up through the report's SSRS item on first use and cached. An empty result is not
        /// cached, so the lookup repeats on the next read.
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
            get { return GetRefer(false); }
        }

        public string Url
        {
            get { return GetRefer(true); }
        }

        #endregion

        /// <summary>
        /// Each row links to the item's page and shows its type, with the last two cells left
        /// empty. The item's own page is written right after its row.
        /// </summary>
        public void DumpItems(StringBuilder content, DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var count = 0;
            var itemRows = new StringBuilder();

            foreach (var item in Items)
            {
                var itemRow = new StringBuilder();
                itemRow.Append("<TR>\n");
                itemRow.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                itemRow.Append(HtmlHelper.TableCell(item.PageItemType.ToString()));
                itemRow.Append(HtmlHelper.TableCell(string.Empty));
                itemRow.Append(HtmlHelper.TableCell(string.Empty));
                itemRow.Append("</TR>\n");

                itemRows.Append(itemRow.ToString());
                count++;

                // parentNode here is the body's node passed in from Document, so items appear
                // under PageBody in the TOC.
                item.Document(files, docOptions, statusReporting, parentNode, index);

            }

            // The flag is true when the body has no items, which lets the helper pick the template
            // block for an empty list.
            HtmlHelper.SelectBlock(content, "CONTENT", count == 0);
            content.Replace("<!--CONTENT_LIST-->", itemRows.ToString());

            content.Replace("<!--TOTAL_CONTENT-->", count.ToString());
        }

        private void DumpBackgroundImage(StringBuilder content)
        {
            var tableContent = new StringBuilder();

            tableContent.Append(HtmlHelper.MakeRow("Background repeat",
                BackgroundImageBackgroundRepeat, true));
            tableContent.Append(HtmlHelper.MakeRow("MIME type", BackgroundImageMIMEType, true));
            tableContent.Append(HtmlHelper.MakeRow("Source", BackgroundImageSource, true));
            tableContent.Append(HtmlHelper.MakeRow("Value", BackgroundImageValue, true));

            content.Replace("<!--BACKGROUNDIMAGE_LIST-->", tableContent.ToString());
        }

        private void DumpBorder(StringBuilder content)
        {
            var tableContent = new StringBuilder();
            tableContent.Append(HtmlHelper.MakeRow("Color", BorderColor, true));
            tableContent.Append(HtmlHelper.MakeRow("Style", BorderStyle, true));
            tableContent.Append(HtmlHelper.MakeRow("Width", BorderWidth, true));

            content.Replace("<!--BORDER_LIST-->", tableContent.ToString());
        }

        private void DumpProperties(StringBuilder content)
        {
            var tableContent = new StringBuilder();
            tableContent.Append(HtmlHelper.MakeRow("Heigth", Heigth, true));

            content.Replace("<!--PROPERTY_LIST-->", tableContent.ToString());
        }

        private void DumpStyle(StringBuilder content)
        {
            var tableContent = new StringBuilder();
            tableContent.Append(HtmlHelper.MakeRow("Background color", StyleBackgroundColor, true));

            content.Replace("<!--STYLE_LIST-->", tableContent.ToString());

        }

        /// <summary>
        /// The checks are separate ifs, so an item matching more than one interface is wrapped once
        /// per match, and an item of any other kind is left out.
        /// </summary>
        private void InitItems()
        {
            Items = new List<IPageItem>();

            foreach (var item in Metadata.Items)
            {
                if (item is SSRSLoaderDocItems.ITextbox text)
                {
                    // Each wrapper gets the report, not the body, as its parent, and null as its
                    // third argument.
                    Items.Add(new Textbox(text, ParentReport, null));
                }

                if (item is SSRSLoaderDocItems.IRectangle rectangle)
                {
                    Items.Add(new Rectangle(rectangle, ParentReport, null));
                }

                if (item is SSRSLoaderDocItems.ITablix tablix)
                {
                    Items.Add(new Tablix(tablix, ParentReport, null));
                }

                if (item is SSRSLoaderDocItems.IChart chart)
                {
                    Items.Add(new Chart(chart, ParentReport, null));
                }
            }
        }
    }
}
