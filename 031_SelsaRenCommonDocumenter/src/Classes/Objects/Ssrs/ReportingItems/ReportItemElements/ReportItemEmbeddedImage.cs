/*
 * Renders one image embedded in a report as an HTML help page and writes the decoded image to disk
 * so the page can show it. Document registers the page in the CHM table of contents and index.
 * DumpImage then saves the bitmap under a name built from the report and image names and inserts
 * an IMG tag pointing at it, and DumpProperties lists the name, size and type. If the image cannot
 * be decoded or saved, the error is logged and only the image block is flagged; the page is still
 * written.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements
{
    public class ReportItemEmbeddedImage : IDocumentableSsrsItem
    {
        public ReportItemEmbeddedImage(IEmbeddedImage metadata, ReportItem parent)
        {
            Metadata = metadata;
            ParentReport = parent;
        }

        #region Properties

        private IEmbeddedImage Metadata { get; }

        public ReportItem ParentReport { get; set; }

        /// <summary>
        /// Formatted as "width x height", e.g. 120 and 40 give "120 x 40", and empty when reaching
        /// the image throws.
        /// </summary>
        public string Size
        {
            get
            {
                try
                {
                    return string.Format("{0} x {1}", Metadata.Image.Width, Metadata.Image.Height);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string Type
        {
            get
            {
                try
                {
                    return Metadata.Type;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        #region IDocumentableSsrsItem

        public string DictKey
        {
            // For example, parent key "Folder.Report" and image "Logo" give
            // "Folder.Report.EmbeddedImage.Logo".
            get { return ParentReport.DictKey + ".EmbeddedImage." + Name; }
        }

        public void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder report = new StringBuilder(Templates.Instance["ssrs_embeded_image.htm"]);

            report.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            report.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            report.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // The image file is written under the result root before the page itself is written.
            DumpImage(report, files.ResultPath);
            DumpProperties(report);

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
            get { return Metadata.Name; }
        }

        private string m_pageName = string.Empty;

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
        /// Format strings used by DumpImage: the file path under the root directory, the URL one
        /// level above the page, and the IMG tag around that URL.
        /// </summary>
        private const string ImgPathFull = "{0}\\{1}.png";
        private const string ImgPathUrl = "../{0}.png";
        private const string ImgTag = "<IMG  ALIGN=\"middle\" BORDER=\"0\" VSPACE=\"0\" HSPACE=\"0\" SRC=\"{0}\">";

        /// <summary>
        /// Saves the embedded image in PNG format and adds a reference for it at the bottom of the current page
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        /// <param name="rootDir">The HTML root directory</param>
        private void DumpImage(StringBuilder content, string rootDir)
        {
            // For example, report "Sales" and image "Logo" give "Sales_Logo", which GetRefer then
            // turns into both a file reference and a URL.
            string embeddedImageName = ParentReport.Name + "_" + Metadata.Name;
            string embeddedImageRelativePath = SsrsItemUtil.GetRefer(false, embeddedImageName);
            string embeddedImageUrl = SsrsItemUtil.GetRefer(true, embeddedImageName);

            // If GetRefer gives R for the file form and U for the URL form, the file goes to
            // rootDir\R.png and the tag's source is ../U.png.
            string embeddedImageFullPath = string.Format(ImgPathFull, rootDir, embeddedImageRelativePath);
            string embeddedImagePath = string.Format(ImgPathUrl, embeddedImageUrl);
            string embeddedImageReference = string.Format(ImgTag, embeddedImagePath);

            bool success = true;
            try
            {
                // The raw image bytes are decoded into a GDI+ bitmap and saved to the full path;
                // the using blocks release the stream and the bitmap even when the save throws.
                using (MemoryStream ms = new MemoryStream(Metadata.BodyAsBytes))
                {
                    using (Image bitmapImage = new Bitmap(ms))
                    {
                        bitmapImage.Save(embeddedImageFullPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Decode and save errors are logged and not rethrown, so a bad image does not stop
                // the rest of the page.
                success = false;
                Logger.Error("Following exception occured saving the embedded image: {0}", ex.Message);
            }

            // The IMG tag is inserted whether or not the save worked; only the flag passed to
            // SelectBlock records the failure.
            HtmlHelper.SelectBlock(content, "IMAGE", !success);
            content.Replace("<!--EMBEDDED_IMG-->", embeddedImageReference);
        }

        /// <summary>
        /// Adds the embedded image properties
        /// </summary>
        /// <param name="content">Reference to a string builder containing HTML markup</param>
        private void DumpProperties(StringBuilder content)
        {
            // Size and Type show empty values when reading the image metadata threw.
            StringBuilder properties = new StringBuilder();
            properties.Append(HtmlHelper.MakeRow("Name", Name, true));
            properties.Append(HtmlHelper.MakeRow("Size (width x height)", Size, true));
            properties.Append(HtmlHelper.MakeRow("Type", Type, true));

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
    }
}
