using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;


namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    using View = SelsaRen.Common.TableauLoader.DataModels.View;
    using User = SelsaRen.Common.TableauLoader.DataModels.User;
    using Table = SelsaRen.Common.TableauLoader.DataModels.Table;
    /// <summary>
    /// Documents one view of a workbook on its own page with its properties and a preview image.
    /// Its structure mirrors TableauProjectWorkbook.
    /// </summary>
    internal class TableauProjectWorkbookView : IDocumentableTableauSiteObject
    {
        #region File and reference vars

        private const string ImgPagePathUrl = "_pi_view.htm";
        private const string ImgPathUrl = "_pi_view.png";
        private const string HtmPathFull = "{0}\\{1}.htm";
        private const string ImgPathFull = "{0}\\{1}.png";

        #endregion

        // main image
        private const string ImgTag = "<IMG  ALIGN=\"middle\" BORDER=\"0\" VSPACE=\"0\" HSPACE=\"0\" SRC=\"{0}\">";

        // image title
        private const string Title = "Preview image";

        private const string ViewsCollectionName = "Views";

        // the main content of the main image page
        private string m_imgPagePathUrl;

        // the path of the main image link on the main image page
        private string m_imgPathUrl;

        public TableauProjectWorkbookView(TableauProjectWorkbook parent, View metadata)
        {
            Parent = parent;
            Metadata = metadata;
            Name = Metadata.Name;

            // The key holds the project and the workbook, for example
            // "Site1.Projects.Sales.Workbooks.Q1.Views.Map".
            DictKey = parent.Parent.Site.Name + ".Projects." + parent.Parent.Name + ".Workbooks." + parent.Name + ".Views." + Name;
            PageName = parent.Parent.Site.Server.GetObjectPageName(DictKey, Name);
        }

        /// <summary>
        ///     Id of the view
        /// </summary>
        public string Id => Metadata.Id;

        private View Metadata { get; }

        public TableauProjectWorkbook Parent { get; set; }

        /// <summary>
        /// This is a static counter separate from the workbook one, and the "_pi_view" prefix keeps
        /// view images from clashing with workbook images.
        /// </summary>
        private static int WorkbookViewImageCount { get; set; }

        #region IDocumentableObject Members

        /// <summary>
        ///     Returns full unique dictionary key (identifier) for an object
        /// </summary>
        public string DictKey { get; }

        /// <summary>
        ///     Documents the view
        /// </summary>
        /// <param name="files">The collection of document content used by the documenter</param>
        /// <param name="docOptions">Options based on user selections in the UI</param>
        /// <param name="statusReporting">
        ///     If the caller asked for status reporting
        ///     gets the status reporting object that holds all the startus reporting data
        /// </param>
        /// <param name="parentNode">The parent node in the XML data tree</param>
        /// <param name="index">The index listing the HTML document pages from the HTMLHelp file</param>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            // Progress is advanced before the cancellation check, just as for workbooks.
            statusReporting.NextPartial(false, strings.TableauDocumentingView);

            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            StringBuilder content = new StringBuilder(Templates.Instance["tableau_project_workbook_view.htm"]);

            // fill the template with image directory names
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            //add this node to the chm file 
            ChmTocNode node = new ChmTocNode(Name, string.Empty);
            // set refer and cache it so we can get to it later during the project xml tree creation
            node.File = GetRefer(true);
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(content);

            DumpPreviewImage(content, files);

            TopBottomContent topBottomContent = new TopBottomContent(Parent.Parent.Site.Server.ServerName,
                Parent.Parent.Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.View),
                string.Empty, string.Empty);
            // The page goes to the file form of the reference, while the tree uses the URL form.
            files.WriteResultFile(Path, content.ToString(), topBottomContent);
        }

        /// <summary>
        ///     Returns UrlRefer depending on what option user selected to have when he clicks on a link
        ///     1-Should stay on the same page
        ///     2-Should open in a new page
        ///     3-Should expand the tree
        ///     4-Should select it in the tree
        /// </summary>
        /// <param name="isUrl">If user wants to open the link in a new page</param>
        /// <returns>UrlRefer. If we have a new item should be 'TABLEAU.ServerName.Collection.ObjectType itemName'</returns>
        public string GetRefer(bool isUrl)
        {
            //isUrl -----separator for open file and url
            char separator = SqlObject.GetDelimiter(isUrl);
            StringBuilder userRef = new StringBuilder(string.Empty);

            string TableauName = "TABLEAU";

            // Both prefixes are always appended here, even if they encode to empty.
            userRef.Append(DocFiles.EncodeFileName(TableauName));
            userRef.Append(separator);

            userRef.Append(DocFiles.EncodeFileName(Parent.Parent.Site.Server.ServerName));
            userRef.Append(separator);

            userRef.Append(PageName);

            return userRef.ToString();
        }

        /// <summary>
        ///     Name of an object
        /// </summary>
        public string Name { get; }

        /// <summary>
        ///     Type of a server object
        /// </summary>
        public TableauObjectType ObjectType { get; private set; }

        /// <summary>
        ///     page name of an object with correct extension
        /// </summary>
        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);


        /// <summary>
        ///     Returns UrlRefer depending on what option user selected to have when he clicks on a link
        ///     1-Should stay on the same page
        ///     2-Should open in a new page
        ///     3-Should expand the tree
        ///     4-Should select it in the tree
        /// </summary>
        /// <param name="isUrl">If user wants to open the link in a new page</param>
        /// <param name="pageName">Short Page name</param>
        /// <returns>UrlRefer. If we have a new item should be 'TABLEAU.ServerName.Collection.ObjectType itemName'</returns>
        public string GetRefer(bool isUrl, string pageName)
        {
            //isUrl -----separator for open file and url
            char separator = SqlObject.GetDelimiter(isUrl);
            StringBuilder userRef = new StringBuilder(string.Empty);

            string TableauName = "TABLEAU";
            // A prefix and its separator are left out when it encodes to empty.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(TableauName)))
            {
                //user
                userRef.Append(DocFiles.EncodeFileName(TableauName));
                userRef.Append(separator);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Parent.Parent.Site.Server.ServerName)))
            {
                userRef.Append(DocFiles.EncodeFileName(Parent.Parent.Site.Server.ServerName));
                userRef.Append(separator);
            }

            userRef.Append(pageName);

            return userRef.ToString();
        }

        #endregion

        /// <summary>
        ///     Creates the preview image files describing the view
        /// </summary>
        /// <param name="rootDir">Location of the target file</param>
        /// <param name="imageRefer">Name of an image</param>
        /// <param name="contentPreviewImage">Target image</param>
        private void CreateImage(string rootDir, string imageRefer, StringBuilder contentPreviewImage)
        {
            // The image source is "_pi_view" plus the counter, while the file saved below carries
            // the full prefixed reference name.
            m_imgPathUrl = string.Format("_pi_view{0}.png", WorkbookViewImageCount);

            // Errors from a missing image or a failed write are swallowed, and the view page still
            // links to the preview page.
            try
            {
                string fileNameImg = string.Format(ImgPathFull, rootDir, imageRefer);
                string fileNameHtm = string.Format(HtmPathFull, rootDir, imageRefer);

                string imgLink = string.Format(ImgTag, m_imgPathUrl);
                Metadata.PreviewImage.Save(fileNameImg, ImageFormat.Png);

                contentPreviewImage.Replace("<!--TITLE-->", Title);
                contentPreviewImage.Replace("<!--PREVIEW_IMAGE_IMG-->", imgLink);

                using (StreamWriter sw = new StreamWriter(fileNameHtm, false, Encoding.UTF8))
                {
                    sw.Write(contentPreviewImage.ToString());
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///     Dump the main image that user sees on the main image page
        ///     reference: _pi_view0
        ///     file name: _pi_view0.htm
        /// </summary>
        /// <param name="content">Data for the file</param>
        /// <param name="files">The collection of document content used by the documenter</param>
        private void DumpPreviewImage(StringBuilder content, DocFiles files)
        {
            // The counter is read once, so the reference and the link share a number. For example,
            // 0 gives "_pi_view0" and "_pi_view0.htm".
            string imageRef = string.Format("_pi_view{0}", WorkbookViewImageCount);
            m_imgPagePathUrl = string.Format("_pi_view{0}.htm", WorkbookViewImageCount);
            StringBuilder previewImage = new StringBuilder(Templates.Instance["pi.htm"]);

            CreateImage(files.ResultPath, GetRefer(false, imageRef), previewImage);

            content.Replace("<!--PREVIEW_IMAGE_REF-->", m_imgPagePathUrl);
            // The counter advances even when the image could not be written.
            WorkbookViewImageCount++;
        }

        private void DumpProperties(StringBuilder content)
        {
            StringBuilder propertyList = new StringBuilder();
            propertyList.Append(HtmlHelper.MakeRow("Name", Metadata.Name, true));
            propertyList.Append(HtmlHelper.MakeRow("Id", Metadata.Id, true));
            propertyList.Append(HtmlHelper.MakeRow("Total view count", Metadata.TotalViewCount, true));
            propertyList.Append(HtmlHelper.MakeRow("Workbook id", Metadata.WorkbookId, true));
            propertyList.Append(HtmlHelper.MakeRow("Workbook name", Metadata.WorkbookName, true));
            propertyList.Append(HtmlHelper.MakeRow("Project id", Metadata.ProjectId, true));
            propertyList.Append(HtmlHelper.MakeRow("Project name", Metadata.ProjectName, true));
            propertyList.Append(HtmlHelper.MakeRow("Owner id", Metadata.OwnerId, true));
            propertyList.Append(HtmlHelper.MakeRow("Owner name", Metadata.OwnerName, true));
            propertyList.Append(HtmlHelper.MakeRow("Content url", Metadata.ContentUrl, true));
            propertyList.Append(HtmlHelper.MakeRow("Tags", Metadata.Tags, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());
        }
    }
}
