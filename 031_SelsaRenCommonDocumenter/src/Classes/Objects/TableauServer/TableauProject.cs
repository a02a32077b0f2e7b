/*
 * Builds the HTML help pages for the projects of a Tableau site: a collection page listing the
 * projects, one page per project and, when the options allow it, an index page of each project's
 * data sources and one of its workbooks. TableauProjectCollection fills itself from the site
 * metadata when it is constructed, wrapping each project record in a TableauProject, which in turn
 * wraps its data source and workbook records. Document on the collection writes a row per project
 * and calls that project's Document, which passes the TOC node it created down to its children, so
 * the help tree nests collection, project, data sources or workbooks, then each item. Every page
 * starts from a named template whose placeholder comments are replaced one by one before the page
 * is written. Status reporting is checked for each object, and a stop request aborts the run with
 * UserBrokenProcessException.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using SelsaRen.Common.TableauLoader.DataModels;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    /// <summary>
    /// Tableau project
    /// </summary>
    internal class TableauProject : TableauSiteObject<Project>
    {
        #region properties

        /// <summary>
        /// List of related data sources
        /// </summary>
        public List<TableauProjectDataSource> DataSources { get; } = new List<TableauProjectDataSource>();

        /// <summary>
        /// List of workbooks
        /// </summary>
        public List<TableauProjectWorkbook> Workbooks { get; } = new List<TableauProjectWorkbook>();

        #endregion
        #region constructor

        /// <summary>
        /// Child wrappers are built once, here, from the metadata record. Each child receives this
        /// project as its parent and reads its site and Name to build its own key.
        /// </summary>
        public TableauProject(Project meta, TableauSites site) : base(meta, site)
        {
            // Name must be set before the loops below, because TableauProjectDataSource builds its
            // DictKey from parent.Name in its constructor.
            Name = meta.Name;

            // data sources
            foreach (var item in Metadata.DataSources)
                DataSources.Add(new TableauProjectDataSource(this, item));

            // workbooks
            foreach (var item in Metadata.Workbooks)
                Workbooks.Add(new TableauProjectWorkbook(this, item));
        }

        #endregion
        #region properties

        /// <summary>
        /// Reported as the metadata string, not counted from DataSources, so it can differ from the
        /// TOTAL_DATASOURCES value that DumpDataSources writes.
        /// </summary>
        public string DataSourceCount => Metadata.DataSourceCount;

        public string Description => Metadata.Description;

        /// <summary>
        /// The key uses the segment "Projects", as data sources build their keys from it and a
        /// project name, so a schedule of the same name keeps its own key and page.
        /// </summary>
        public override string DictKey => $"{Site.Name}.Projects.{Name}";

        public override TableauObjectType ObjectType => TableauObjectType.Project;

        /// <summary>
        /// Looked up through the server's page name lookup for DictKey and cached in m_pageName; a
        /// null or empty result is looked up again on the next read.
        /// </summary>
        public override string PageName => string.IsNullOrEmpty(m_pageName) ? m_pageName = Site.Server.GetObjectPageName(DictKey, Name) : m_pageName;

        public string WorkbookCount => Metadata.WorkbookCount;

        #endregion
        #region methods

        /// <summary>
        /// Document
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Advances partial progress by one step for this project; data sources and tables
            // advance it again inside the same range.
            statusReporting.NextPartial(false, strings.TableauDocumentingProject);

            // The stop check comes before any page content is built, so a cancelled run writes no
            // page for this project.
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            // documenting of projects
            var content = new StringBuilder(Templates.Instance["tableau_project.htm"]);

            content.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace(@"<!--NAMEHEADER-->", Name);

            // The node stores the URL form from GetRefer(true), while the page itself is written
            // to Path. It is attached to the parent before the children are documented, so their
            // nodes nest under it.
            var node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Details come first; the data source and workbook steps also fill the HREF and TOTAL
            // placeholders of this page, and when an option is off its placeholders are left as
            // they are.
            DumpProjectDetails(content);

            // When this option is off, no data source pages or data source index are written for
            // the project.
            if (docOptions.TableauOptions.DataSources)
                DumpDataSources(content, files, statusReporting, docOptions, node, index);

            if (docOptions.TableauOptions.Workbooks)
                DumpWorkbooks(content, files, statusReporting, docOptions, node, index);

            // top & bottom
            var topBottom = new TopBottomContent(Site.Server.ServerName, Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Project), string.Empty, string.Empty);
            // Written last, after all child and index pages, because the child steps above still
            // edit content.
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Get project data source
        /// </summary>
        /// <param name="dataSourceId">data source id</param>
        public TableauProjectDataSource GetprojectDataSourceById(string dataSourceId)
        {
            // string.Equals with two strings compares them ordinally and case-sensitively. The
            // first match wins when ids repeat, and null is returned when none matches.
            return DataSources.FirstOrDefault(x => string.Equals(x.Id, dataSourceId));
        }

        /// <summary>
        /// Get project workbook
        /// </summary>
        /// <param name="workbookId">workbook id</param>
        public TableauProjectWorkbook GetProjectWorkbookById(string workbookId)
        {
            // Same lookup rule as GetprojectDataSourceById: ordinal, first match, null if absent.
            return Workbooks.FirstOrDefault(x => string.Equals(x.Id, workbookId));
        }

        /// <summary>
        /// Dump project data sources
        /// </summary>
        void DumpDataSources(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            // Writes the project's data source index page and every data source page, then fills
            // the project page's link to the index and its total.
            var docContent = new StringBuilder(Templates.Instance["tableau_project_datasource_index.htm"]);

            docContent.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            docContent.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The index key extends the project key, for example "Main.Projects.Sales" becomes
            // "Main.Projects.Sales.Data sources". Data source keys continue this prefix with
            // ".{Name}".
            var collectionPageName = Site.Server.GetObjectPageName(DictKey + ".Data sources", "Data sources");
            // Created and attached before the loop, so each data source hangs its own node under
            // "Data sources" in the TOC.
            var chmNode = new ChmTocNode("Data sources", string.Empty) { File = GetRefer(true, collectionPageName) };
            index.AddElement("Data sources", chmNode.File);
            parentNode.AddChildNode(chmNode);

            var dataSourceCount = 0;
            var collectionContent = new StringBuilder();

            // documenting of data sources
            foreach (var item in DataSources)
            {
                var rowContent = new StringBuilder();

                rowContent.Append("<TR>\n");
                // The first cell links to the data source's own page by PageName and shows its
                // name.
                rowContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                rowContent.Append(HtmlHelper.TableCell(item.Type));
                rowContent.Append(HtmlHelper.TableCell(item.Owner));
                rowContent.Append("</TR>\n");

                collectionContent.Append(rowContent);

                dataSourceCount++;
                // Each data source page is written right after its row is built, so a stop request
                // thrown there leaves this index page unwritten.
                item.Document(files, docOptions, statusReporting, chmNode, index);
            }

            // documenting of data sources
            HtmlHelper.SelectBlock(docContent, "DATA_SOURCES", dataSourceCount == 0);
            // With no data sources, SelectBlock receives true, this list becomes empty and
            // TOTAL_ROWS becomes 0.
            docContent.Replace("<!--DATA_SOURCES_LIST-->", collectionContent.ToString());
            docContent.Replace("<!--TOTAL_ROWS-->", dataSourceCount.ToString());

            // project data sources content file
            content.Replace("<!--HREF_DATASOURCES-->", collectionPageName);
            // These replacements go into the project page content, which Document writes only
            // after this method returns.
            content.Replace("<!--TOTAL_DATASOURCES-->", dataSourceCount.ToString());

            // top & bottom content
            var topBottom = new TopBottomContent(Site.Server.ServerName, Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.DataSource), string.Empty, string.Empty);
            // The index page goes to the path form of the collection page, while the TOC node
            // above uses the URL form.
            files.WriteResultFile(GetRefer(false, collectionPageName), docContent.ToString(), topBottom);
        }

        /// <summary>
        /// Dump project details
        /// </summary>
        void DumpProjectDetails(StringBuilder content)
        {
            // Fills PROJECTDETAILS with four rows taken directly from the project metadata.
            var details = new StringBuilder();

            details.Append(HtmlHelper.MakeRow("Project name", Metadata.Name, true));
            details.Append(HtmlHelper.MakeRow("Owner", Metadata.Owner, true));
            details.Append(HtmlHelper.MakeRow("Id", Metadata.Id, true));
            details.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));

            content.Replace(@"<!--PROJECTDETAILS-->", details.ToString());
        }

        /// <summary>
        /// Dump project workbooks
        /// </summary>
        void DumpWorkbooks(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            // Mirrors DumpDataSources for workbooks: it writes the index page and each workbook
            // page, then fills the project page's link and total.
            var docContent = new StringBuilder(Templates.Instance["tableau_project_workbook_index.htm"]);

            docContent.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            docContent.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // Key example: "Main.Projects.Sales.Workbooks", kept apart from the data source index
            // key by its last segment.
            var collectionPageName = Site.Server.GetObjectPageName(DictKey + ".Workbooks", "Workbooks");
            // Attached before the loop so each workbook's node nests under "Workbooks".
            var chmNode = new ChmTocNode("Workbooks", string.Empty) { File = GetRefer(true, collectionPageName) };
            index.AddElement("Workbooks", chmNode.File);
            parentNode.AddChildNode(chmNode);

            var workbookCount = 0;
            var collectionContent = new StringBuilder();

            // documenting of workbooks
            foreach (var item in Workbooks)
            {
                var rowContent = new StringBuilder();

                rowContent.Append("<TR>\n");
                // The row shows a link, description, id, size and view count, each as the workbook
                // wrapper exposes it.
                rowContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                rowContent.Append(HtmlHelper.TableCell(item.Description));
                rowContent.Append(HtmlHelper.TableCell(item.Id));
                rowContent.Append(HtmlHelper.TableCell(item.Size));
                rowContent.Append(HtmlHelper.TableCell(item.ViewCount));
                rowContent.Append("</TR>\n");

                collectionContent.Append(rowContent);

                workbookCount++;
                // Each workbook page is written within the loop, right after its row, with the
                // same stop behaviour as data sources.
                item.Document(files, docOptions, statusReporting, chmNode, index);
            }

            // documenting of workbooks
            HtmlHelper.SelectBlock(docContent, "WORKBOOKS", workbookCount == 0);
            // With no workbooks the list is empty and TOTAL_ROWS becomes 0.
            docContent.Replace("<!--WORKBOOKS_LIST-->", collectionContent.ToString());
            docContent.Replace("<!--TOTAL_ROWS-->", workbookCount.ToString());

            // project workbooks content file
            content.Replace("<!--HREF_WORKBOOKS-->", collectionPageName);
            // These placeholders belong to the project page written later by Document.
            content.Replace("<!--TOTAL_WORKBOOKS-->", workbookCount.ToString());

            // top & bottom content
            var topBottom = new TopBottomContent(Site.Server.ServerName, Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Workbook), string.Empty, string.Empty);
            // The workbook index is written to the path form of its page name.
            files.WriteResultFile(GetRefer(false, collectionPageName), docContent.ToString(), topBottom);
        }

        #endregion
    }

    /// <summary>
    /// Tableau objects project collection
    /// </summary>
    internal class TableauProjectCollection : TableauBaseCollection<TableauProject>
    {
        #region constant

        /// <summary>
        /// Used as the collection's page name, its TOC label and its index entry.
        /// </summary>
        public const string COLLECTION_NAME = "Projects";
        public const string NODE_NAME = "Projects";

        #endregion
        #region fields

        /// <summary>
        /// Cache for PageName, filled on first read.
        /// </summary>
        string m_pageName;

        #endregion
        #region constructor

        /// <summary>
        /// The collection loads its projects as soon as it is constructed, so it is complete before
        /// Document is called.
        /// </summary>
        public TableauProjectCollection(TableauSite site) : base(site) => ReloadMetadata();

        #endregion
        #region properties

        /// <summary>
        /// Project keys extend this one with ".{Name}", for example "Main.Projects" becomes
        /// "Main.Projects.Sales".
        /// </summary>
        public override string DictKey => Site.Name + ".Projects";

        public override string DocumentingString => strings.TableauDocumentingProjects;

        /// <summary>
        /// Looked up once and cached the same way as TableauProject.PageName.
        /// </summary>
        public override string PageName => string.IsNullOrEmpty(m_pageName) ? m_pageName = Site.Server.GetObjectPageName(DictKey, COLLECTION_NAME) : m_pageName;

        public override TableauObjectType Type => TableauObjectType.Project;

        #endregion
        #region methods

        /// <summary>
        /// Document all projects
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The partial range is sized to the number of projects before the overall step is
            // announced.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            // A stop request here aborts before any project page is written.
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            // set a data collection
            var content = new StringBuilder(Templates.Instance["tableau_projects.htm"]);

            content.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The collection node uses Url, unlike project nodes, which call GetRefer(true)
            // themselves.
            var node = new ChmTocNode(COLLECTION_NAME, string.Empty) { File = Url };
            index.AddElement(COLLECTION_NAME, node.File);
            parentNode.AddChildNode(node);

            var rows = new StringBuilder();
            var projectCount = 0;

            // documenting of projects
            foreach (var project in this)
            {
                var rowContent = new StringBuilder();
                rowContent.Append("<TR>\n");
                // The first cell links to the project's page by PageName; the counts come from the
                // metadata strings.
                rowContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(project.PageName, project.Name)));
                rowContent.Append(HtmlHelper.TableCell(project.Description));
                rowContent.Append(HtmlHelper.TableCell(project.DataSourceCount));
                rowContent.Append(HtmlHelper.TableCell(project.WorkbookCount));
                rowContent.Append("</TR>\n");

                rows.Append(rowContent);

                // The whole subtree of each project (its page, indexes, data sources, tables and
                // workbooks) is written before the next row is built.
                project.Document(files, docOptions, statusReporting, node, index);
                projectCount++;
            }

            // documenting of projects
            HtmlHelper.SelectBlock(content, "PROJECTS", projectCount == 0);
            content.Replace("<!--PROJECTS_LIST-->", rows.ToString());
            content.Replace("<!--TOTAL_ROWS-->", projectCount.ToString());

            var topBottom = new TopBottomContent(Site.Server.ServerName, Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Project), string.Empty, string.Empty);
            // The collection page is written after all project pages.
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Load collection
        /// </summary>
        public override void ReloadMetadata()
        {
            // Each call adds one TableauProject per metadata record; nothing is cleared here
            // beforehand.
            foreach (var item in Site.Metadata.Projects)
                Add(new TableauProject(item, (TableauSite)Site));
        }

        #endregion
    }
}
