using System;
using System.Collections.Generic;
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
    /// <summary>
    /// Documents one Tableau workbook: its own page, a page listing its views when views are
    /// enabled, and a preview image page. Each view is created once in the constructor and
    /// documented under this workbook's tree node.
    /// </summary>
    internal class TableauProjectWorkbook : IDocumentableTableauSiteObject
    {
        #region File and reference vars

        /// <summary>
        /// Both formats take the result directory and an encoded reference, so the image and its
        /// page share one base name and differ only by extension.
        /// </summary>
        private const string HtmPathFull = "{0}\\{1}.htm";
        private const string ImgPathFull = "{0}\\{1}.png";

        #endregion

        // main image
        private const string ImgTag = "<IMG  ALIGN=\"middle\" BORDER=\"0\" VSPACE=\"0\" HSPACE=\"0\" SRC=\"{0}\">";

        // image title
        private const string Title = "Preview image";
        // collection name

        private const string WorkbooksCollectionName = "Workbooks";

        // the main content of the main image page
        private string m_imgPagePathUrl;

        /// <summary>
        /// Filled once in the constructor from the metadata; it is never reloaded, so views added
        /// to the metadata later will not appear.
        /// </summary>
        public List<TableauProjectWorkbookView> WorkbookViews { get; } = new List<TableauProjectWorkbookView>();

        // the path of the main image link on the main image page
        private string m_imgPathUrl;

        public TableauProjectWorkbook(TableauProject parent, Workbook metadata)
        {
            Parent = parent;
            Metadata = metadata;
            Name = Metadata.Name;

            // The key joins site, project and workbook names with fixed collection words, for
            // example "Site1.Projects.Sales.Workbooks.Q1". Two workbooks with the same name in the
            // same project would get the same key.
            DictKey = parent.Site.Name + ".Projects." + parent.Name + ".Workbooks." + Name;
            // The page name comes from the server using the key, so the key has to be built before
            // this call.
            PageName = parent.Site.Server.GetObjectPageName(DictKey, Name);

            // Metadata.Views is enumerated without a null check, so the loader must supply a
            // collection, which may be empty.
            foreach (View viewMeta in Metadata.Views)
            {
                WorkbookViews.Add(new TableauProjectWorkbookView(this, viewMeta));
            }
        }

        /// <summary>
        ///     Description of the workbook
        /// </summary>
        public string Description => Metadata.Description;

        /// <summary>
        ///     Id of the workbook
        /// </summary>
        public string Id => Metadata.Id;

        private Workbook Metadata { get; }

        public TableauProject Parent { get; set; }

        /// <summary>
        ///     Size of the workbook
        /// </summary>
        public string Size => Metadata.Size;

        public string ViewCount => Metadata.ViewCount;

        /// <summary>
        /// Static, so the counter is shared by every workbook in the process and keeps rising
        /// across sites and runs. That keeps preview file names distinct within one output
        /// directory.
        /// </summary>
        private static int WorkbookImageCount { get; set; }

        #region IDocumentableObject Members

        /// <summary>
        ///     Returns full unique dictionary key (identifier) for an object
        /// </summary>
        public string DictKey { get; }

        /// <summary>
        ///     Documents the workbook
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
            // Progress is advanced before the stop check, so a cancelled run still counts this
            // workbook as started.
            statusReporting.NextPartial(false, strings.TableauDocumentingWorkbook);

            if (statusReporting.StopProcess)
            {
                // Cancelling is signalled by this exception, which unwinds all enclosing Document
                // calls, so none of the later pages are written.
                throw new UserBrokenProcessException();
            }

            StringBuilder content = new StringBuilder(Templates.Instance["tableau_project_workbook.htm"]);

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

            // Each dump step fills its own placeholder in the same template, so their order only
            // matters when placeholders overlap.
            DumpProperties(content);

            // With views off, the views placeholders stay in the page as they are.
            if (docOptions.TableauOptions.Views)
            {
                DumpViews(content, files, statusReporting, docOptions, node, index);
            }

            // The preview image is written after the views, so views have already used their own
            // counter values by the time this one is read.
            DumpPreviewImage(content, files);

            TopBottomContent topBottomContent = new TopBottomContent(Parent.Site.Server.ServerName, Parent.Site.Name,
                TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Workbook), string.Empty, string.Empty);
            // The page is written to Path, the file form of the reference, while the tree and
            // index use the URL form from GetRefer(true).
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
            // The reference is "TABLEAU", then the server name, then the page name, joined by a
            // separator that depends on isUrl. Unlike the two-argument overload, this one always
            // adds both prefixes and separators, even when they are empty.
            StringBuilder userRef = new StringBuilder(string.Empty);

            string TableauName = "TABLEAU";

            userRef.Append(DocFiles.EncodeFileName(TableauName));
            userRef.Append(separator);

            userRef.Append(DocFiles.EncodeFileName(Parent.Site.Server.ServerName));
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

        /// <summary>
        /// Path and Url are rebuilt on every access, so they follow any change to Parent.
        /// </summary>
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
            // A prefix and its separator are skipped when it encodes to empty, so no leading
            // separator is left behind.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(TableauName)))
            {
                //user
                userRef.Append(DocFiles.EncodeFileName(TableauName));
                userRef.Append(separator);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Parent.Site.Server.ServerName)))
            {
                userRef.Append(DocFiles.EncodeFileName(Parent.Site.Server.ServerName));
                userRef.Append(separator);
            }

            userRef.Append(pageName);

            return userRef.ToString();
        }

        #endregion

        /// <summary>
        ///     Creates the preview image files describing the workbook
        /// </summary>
        /// <param name="rootDir">Location of the target file</param>
        /// <param name="imageRefer">Name of an image</param>
        /// <param name="contentPreviewImage">Target image</param>
        private void CreateImage(string rootDir, string imageRefer, StringBuilder contentPreviewImage)
        {
            // The image source in the page uses only the counter, for example "_pi_3.png". The
            // file saved below uses the full encoded reference, so the two names differ.
            m_imgPathUrl = string.Format("_pi_{0}.png", WorkbookImageCount);

            // Any failure while saving the image or writing the page is swallowed. The workbook
            // page still links to the preview page even when that page was never written.
            try
            {
                string fileNameImg = string.Format(ImgPathFull, rootDir, imageRefer);
                string fileNameHtm = string.Format(HtmPathFull, rootDir, imageRefer);

                string imgLink = string.Format(ImgTag, m_imgPathUrl);
                // A null PreviewImage throws here, and the empty catch below hides it, so no image
                // page is written.
                Metadata.PreviewImage.Save(fileNameImg, ImageFormat.Png);

                contentPreviewImage.Replace("<!--TITLE-->", Title);
                contentPreviewImage.Replace("<!--PREVIEW_IMAGE_IMG-->", imgLink);

                // The page is written as UTF-8 and overwrites any file of the same name.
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
        ///     reference: _pi_0
        ///     file name: _pi_0.htm
        /// </summary>
        /// <param name="content">Data for the file</param>
        /// <param name="files">The collection of document content used by the documenter</param>
        private void DumpPreviewImage(StringBuilder content, DocFiles files)
        {
            // This reads the counter before the increment below, so the reference and the page
            // link share one number. For example, counter 3 gives "_pi_3" and "_pi_3.htm".
            string imageRef = string.Format("_pi_{0}", WorkbookImageCount);
            m_imgPagePathUrl = string.Format("_pi_{0}.htm", WorkbookImageCount);
            // The file written on disk is named from the full reference with the TABLEAU and
            // server prefixes. The workbook page, however, links to the bare "_pi_N.htm".
            string _dataImgPageEnc = GetRefer(false, imageRef);
            StringBuilder previewImage = new StringBuilder(Templates.Instance["pi.htm"]);

            CreateImage(files.ResultPath, _dataImgPageEnc, previewImage);

            content.Replace("<!--PREVIEW_IMAGE_REF-->", m_imgPagePathUrl);
            // The counter is incremented even when CreateImage fails, so numbers keep moving
            // forward.
            WorkbookImageCount++;
        }

        private void DumpProperties(StringBuilder content)
        {
            StringBuilder propertyList = new StringBuilder();
            propertyList.Append(HtmlHelper.MakeRow("Name", Metadata.Name, true));
            propertyList.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            propertyList.Append(HtmlHelper.MakeRow("View count", Metadata.ViewCount, true));
            // This is the only property formatted here, so ConnectionCount is assumed not to be a
            // string.
            propertyList.Append(HtmlHelper.MakeRow("Connection count", Metadata.ConnectionCount.ToString(), true));
            propertyList.Append(HtmlHelper.MakeRow("Size", Metadata.Size, true));
            propertyList.Append(HtmlHelper.MakeRow("Content url", Metadata.ContentUrl, true));
            propertyList.Append(HtmlHelper.MakeRow("Owner id", Metadata.OwnerId, true));
            propertyList.Append(HtmlHelper.MakeRow("Owner name", Metadata.OwnerName, true));
            propertyList.Append(HtmlHelper.MakeRow("Project id", Metadata.ProjectId, true));
            propertyList.Append(HtmlHelper.MakeRow("Project name", Metadata.ProjectName, true));
            propertyList.Append(HtmlHelper.MakeRow("Show tabs", Metadata.ShowTabs, true));
            propertyList.Append(HtmlHelper.MakeRow("Tags", Metadata.Tags, true));
            propertyList.Append(HtmlHelper.MakeRow("Date created", Metadata.CreatedAt, true));
            propertyList.Append(HtmlHelper.MakeRow("Last update", Metadata.UpdatedAt, true));
            propertyList.Append(HtmlHelper.MakeRow("Id", Metadata.Id, true));

            content.Replace("<!--PROPERTY_LIST-->", propertyList.ToString());
        }

        private void DumpViews(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder views = new StringBuilder(Templates.Instance["tableau_project_workbook_view_index.htm"]);

            //fill the template with image directory names
            views.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            views.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The views page key is the workbook key plus ".Views", so each workbook gets its own
            // views page.
            string viewsPagename = Parent.Site.Server.GetObjectPageName(DictKey + ".Views", "Views");
            // init a new node for the workbook views
            ChmTocNode node = new ChmTocNode("Views", string.Empty);
            // set refer and cache it so we can get to it later during the project xml tree creation
            node.File = GetRefer(true, viewsPagename);
            index.AddElement("Views", node.File);
            // add views collection node to parent
            parentNode.AddChildNode(node);

            // list all views in workbook
            int workbookViewCount = 0;

            StringBuilder lists = new StringBuilder();


            // document every single view found in collection
            foreach (TableauProjectWorkbookView workbookView in WorkbookViews)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                // The row links to the view's PageName, while the view's page is written under its
                // full Path, which includes the prefixes.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(workbookView.PageName, workbookView.Name)));
                row.Append(HtmlHelper.TableCell(workbookView.DictKey));
                row.Append(HtmlHelper.TableCell(workbookView.Id));
                row.Append(HtmlHelper.TableCell(workbookView.Path));
                row.Append(HtmlHelper.TableCell(workbookView.Url));
                row.Append("</TR>\n");
                lists.Append(row);
                workbookViewCount++;

                // Each view is documented right after its row is added, so a cancelled run leaves
                // the list unwritten.
                workbookView.Document(files, docOptions, statusReporting, node, index);
            }

            // The flag tells SelectBlock whether the list of views is empty.
            HtmlHelper.SelectBlock(views, "VIEWS", workbookViewCount == 0);
            views.Replace("<!--VIEWS_LIST-->", lists.ToString());
            views.Replace("<!--TOTAL_ROWS-->", workbookViewCount.ToString());

            content.Replace("<!--HREF_VIEWS-->", viewsPagename);
            // The count only includes views from this loop, so it matches the rows on the page
            // rather than the metadata's ViewCount.
            content.Replace("<!--TOTAL_VIEWS-->", workbookViewCount.ToString());

            TopBottomContent topBottomContent = new TopBottomContent(Parent.Site.Server.ServerName,
                Parent.Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.View), string.Empty,
                string.Empty);
            files.WriteResultFile(GetRefer(false, viewsPagename), views.ToString(), topBottomContent);
        }
    }
}
