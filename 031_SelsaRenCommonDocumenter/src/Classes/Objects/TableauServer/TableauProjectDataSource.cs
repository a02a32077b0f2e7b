/*
 * Wraps a Tableau data source and its tables so that each can write its own HTML help page. A data
 * source builds its table wrappers from metadata in its constructor, and both kinds fix their
 * DictKey and PageName there once: "{site}.Projects.{project}.Data sources.{name}", then
 * ".Tables.{name}" for a table. Document writes the data source page with properties, revisions
 * and a table list, and calls each table's Document inside that list loop, so table pages are
 * written before the page of their data source. GetRefer places every page under a TABLEAU folder
 * and a folder named after the encoded server name, in URL or path form.
 */
using System.Text;
using System.Collections.Generic;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.TableauLoader.DataModels;

using Column = SelsaRen.Common.TableauLoader.DataModels.Column;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    using View = SelsaRen.Common.TableauLoader.DataModels.View;
    using User = SelsaRen.Common.TableauLoader.DataModels.User;
    using Table = SelsaRen.Common.TableauLoader.DataModels.Table;
    /// <summary>
    /// Tableau project data source
    /// </summary>
    internal class TableauProjectDataSource : IDocumentableTableauSiteObject
    {
        #region properties

        const string DataSourcesCollectionName = "Data sources";

        /// <summary>
        /// Filled once by the constructor, one wrapper per metadata table.
        /// </summary>
        public List<TableauProjectDataSourceTable> Tables { get; } = new List<TableauProjectDataSourceTable>();

        #endregion
        #region constructor

        /// <summary>
        /// The parent's Site and Name must already be set, because the key and page name are
        /// computed here and never recomputed.
        /// </summary>
        public TableauProjectDataSource(TableauProject parent, DataSource metadata)
        {
            Parent = parent;
            Metadata = metadata;
            Name = Metadata.Name;
            // Example: site "Main", project "Sales" and data source "Orders" give
            // "Main.Projects.Sales.Data sources.Orders", under the project's "Data sources" index
            // key.
            DictKey = $"{parent.Site.Name}.Projects.{parent.Name}.Data sources.{Name}";
            PageName = parent.Site.Server.GetObjectPageName(DictKey, Name);

            // loading data source tables
            foreach (var item in Metadata.Tables)
                Tables.Add(new TableauProjectDataSourceTable(this, item));
        }

        #endregion
        #region properties

        public string Id => Metadata.Id;

        /// <summary>
        /// Private source of every value shown on the page; the public properties only read from
        /// it.
        /// </summary>
        DataSource Metadata { get; }

        public string Owner => Metadata.OwnerName;

        /// <summary>
        /// Parent object
        /// </summary>
        public TableauProject Parent { get; set; }

        public string Type => Metadata.Type;

        #endregion
        #region IDocumentableTableauSiteObject

        public string DictKey { get; }

        /// <summary>
        /// Document
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // One progress step for each data source, inside the partial range set for projects.
            statusReporting.NextPartial(false, strings.TableauDocumentingDataSource);

            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var content = new StringBuilder(Templates.Instance["tableau_project_datasource.htm"]);

            content.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace(@"<!--NAMEHEADER-->", Name);

            // The node goes under the node passed in, which is the project's "Data sources" node
            // when called from TableauProject.
            var node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Properties and revisions only fill placeholders; DumpTables also writes the table
            // pages.
            DumpProperties(content);
            DumpRevisions(content);
            // This data source's own node is passed on so that table nodes nest under it.
            DumpTables(content, files, statusReporting, docOptions, node, index);

            // top & bottom
            var topBottom = new TopBottomContent(Parent.Site.Server.ServerName, Parent.Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.DataSource), string.Empty, string.Empty);
            // Written after all table pages have been written.
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Get url/path
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            // The separator depends on isUrl, so the same three segments serve as both a link and
            // a file path.
            char separator = SqlObject.GetDelimiter(isUrl);

            var url = new StringBuilder(string.Empty);

            var folderName = "TABLEAU";
            // The folder name goes through the same encoding as the server name.
            url.Append(DocFiles.EncodeFileName(folderName));
            url.Append(separator);

            url.Append(DocFiles.EncodeFileName(Parent.Site.Server.ServerName));
            url.Append(separator);

            // PageName is appended as given by the page name lookup, with no further encoding.
            // Result: "TABLEAU" + separator + encoded server name + separator + PageName.
            url.Append(PageName);

            return url.ToString();
        }

        public string Name { get; }

        public TableauObjectType ObjectType { get; private set; }

        public string PageName { get; }

        /// <summary>
        /// Get relative path to the item
        /// </summary>
        public string Path => GetRefer(false);

        /// <summary>
        /// Gets url of item
        /// </summary>
        public string Url => GetRefer(true);

        #endregion
        #region methods

        /// <summary>
        /// Dump data source details
        /// </summary>
        void DumpProperties(StringBuilder content)
        {
            // Ten metadata values, shown in this order, become the PROPERTY_LIST rows.
            var details = new StringBuilder();

            details.Append(HtmlHelper.MakeRow("Name", Metadata.Name, true));
            details.Append(HtmlHelper.MakeRow("Type", Metadata.Type, true));
            details.Append(HtmlHelper.MakeRow("Content url", Metadata.ContentUrl, true));
            details.Append(HtmlHelper.MakeRow("Project name", Metadata.ProjectName, true));
            details.Append(HtmlHelper.MakeRow("Project id", Metadata.ProjectId, true));
            details.Append(HtmlHelper.MakeRow("Owner", Metadata.OwnerName, true));
            details.Append(HtmlHelper.MakeRow("Owner id", Metadata.OwnerId, true));
            details.Append(HtmlHelper.MakeRow("Table count", Metadata.TableCount, true));
            details.Append(HtmlHelper.MakeRow("Date created", Metadata.CreatedAt, true));
            details.Append(HtmlHelper.MakeRow("Last update", Metadata.UpdatedAt, true));

            content.Replace(@"<!--PROPERTY_LIST-->", details.ToString());
        }

        /// <summary>
        /// Dump project data source revisions
        /// </summary>
        void DumpRevisions(StringBuilder content)
        {
            // One row per revision in metadata order; the count drives both the empty-block choice
            // and TOTAL_REVISIONS.
            var count = 0;
            var entries = new StringBuilder();
            foreach (var item in Metadata.Revisions)
            {
                var rowContent = new StringBuilder();
                rowContent.Append("<TR>\n");
                rowContent.Append(HtmlHelper.TableCell(item.RevisionNumber));
                rowContent.Append(HtmlHelper.TableCell(item.Deleted));
                rowContent.Append(HtmlHelper.TableCell(item.Current));
                rowContent.Append(HtmlHelper.TableCell(item.SizeInBytes));
                rowContent.Append(HtmlHelper.TableCell(item.PublishedAt));
                rowContent.Append(HtmlHelper.TableCell(item.Username));
                rowContent.Append("</TR>\n");

                entries.Append(rowContent);
                count++;
            }

            // With no revisions, SelectBlock receives true, the list is empty and the total is 0.
            HtmlHelper.SelectBlock(content, "REVISIONS", count == 0);
            content.Replace(@"<!--REVISIONS_LIST-->", entries.ToString());
            content.Replace(@"<!--TOTAL_REVISIONS-->", count.ToString());
        }

        /// <summary>
        /// Dump project data source tables
        /// </summary>
        void DumpTables(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            // parentNode here is this data source's node, handed on to every table.
            var details = new StringBuilder();
            var count = 0;
            foreach (var item in Tables)
            {
                var rowContent = new StringBuilder();
                rowContent.Append("<TR>\n");
                // The link goes to the table page that item.Document writes a few lines below.
                rowContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                rowContent.Append(HtmlHelper.TableCell(item.SchemaName));
                rowContent.Append(HtmlHelper.TableCell(item.ColumnCount));
                rowContent.Append("</TR>\n");

                details.Append(rowContent);
                count++;

                // Written right after the table's row; a stop request thrown inside escapes before
                // this page's placeholders are filled.
                item.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // With no tables, the list is empty and TOTAL_TABLES is 0.
            HtmlHelper.SelectBlock(content, "TABLES", count == 0);
            content.Replace(@"<!--TABLES_LIST-->", details.ToString());
            content.Replace(@"<!--TOTAL_TABLES-->", count.ToString());
        }

        #endregion
    }

    /// <summary>
    /// Tableau project data source table
    /// </summary>
    internal class TableauProjectDataSourceTable : IDocumentableTableauSiteObject
    {
        #region properties

        const string TablesCollectionName = "Tables";

        #endregion
        #region constructor

        /// <summary>
        /// Parent must be set before the key is built, since the page name lookup goes through the
        /// grandparent project's site.
        /// </summary>
        public TableauProjectDataSourceTable(TableauProjectDataSource parent, Table metadata)
        {
            Parent = parent;
            Metadata = metadata;
            Name = Metadata.Name;
            // This key is built from the data source key and the "Tables" segment, so it nests
            // the table under its data source, project and site.
            DictKey = $"{parent.DictKey}.Tables.{Name}";
            PageName = parent.Parent.Site.Server.GetObjectPageName(DictKey, Name);
        }

        #endregion
        #region properties

        public string ColumnCount => Metadata.ColumnCount;

        /// <summary>
        /// Private source of the table's properties and columns.
        /// </summary>
        Table Metadata { get; }

        /// <summary>
        /// Parent object
        /// </summary>
        public TableauProjectDataSource Parent { get; set; }

        public string SchemaName => Metadata.SchemaName;

        #endregion
        #region IDocumentableTableauSiteObject

        public string DictKey { get; }

        /// <summary>
        /// Document
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Each table advances partial progress by one step as well.
            statusReporting.NextPartial(false, strings.TableauDocumentingTable);

            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var content = new StringBuilder(Templates.Instance["tableau_project_datasource_table.htm"]);

            content.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace(@"<!--NAMEHEADER-->", Name);

            // Attached under the data source node received from DumpTables.
            var node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            // Properties come first, then columns; the two fill separate placeholders.
            DumpProperties(content);
            DumpColumns(content);

            // top & bottom
            var topBottom = new TopBottomContent(Parent.Parent.Site.Server.ServerName, Parent.Parent.Site.Name, TableauObjectUtil.GetTableauObjectTypeString(TableauObjectType.Table), string.Empty, string.Empty);
            // The table page is written before its data source page.
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        /// <summary>
        /// Get url/path
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            // Same layout as the data source's GetRefer, so table pages sit in the same
            // TABLEAU/server folder as data source pages.
            char separator = SqlObject.GetDelimiter(isUrl);

            var url = new StringBuilder(string.Empty);

            var folderName = "TABLEAU";
            url.Append(DocFiles.EncodeFileName(folderName));
            url.Append(separator);

            // The server is reached through two parents: table, then data source, then project.
            url.Append(DocFiles.EncodeFileName(Parent.Parent.Site.Server.ServerName));
            url.Append(separator);

            url.Append(PageName);

            return url.ToString();
        }

        public string Name { get; }

        public TableauObjectType ObjectType { get; private set; }

        public string PageName { get; }

        /// <summary>
        /// Get relative path to the item
        /// </summary>
        public string Path => GetRefer(false);

        /// <summary>
        /// Gets url of item
        /// </summary>
        public string Url => GetRefer(true);

        #endregion
        #region methods

        /// <summary>
        /// Dump project data source columns
        /// </summary>
        void DumpColumns(StringBuilder content)
        {
            var count = 0;
            var entries = new StringBuilder();
            // Column is the TableauLoader type, named by the alias at the top of the file.
            foreach (Column item in Metadata.Columns)
            {
                var rowContent = new StringBuilder();
                rowContent.Append("<TR>\n");
                rowContent.Append(HtmlHelper.TableCell(item.Name));
                rowContent.Append(HtmlHelper.TableCell(item.DataType));
                rowContent.Append("</TR>\n");

                entries.Append(rowContent);
                count++;
            }

            // With no columns, the list is empty and TOTAL_COLUMNS is 0.
            HtmlHelper.SelectBlock(content, "COLUMNS", count == 0);
            content.Replace(@"<!--COLUMNS_LIST-->", entries.ToString());
            content.Replace(@"<!--TOTAL_COLUMNS-->", count.ToString());
        }

        /// <summary>
        /// Dump table details
        /// </summary>
        void DumpProperties(StringBuilder content)
        {
            // Seven metadata values become the PROPERTY_LIST rows, including the owning data
            // source and project ids.
            var details = new StringBuilder();

            details.Append(HtmlHelper.MakeRow("Name", Metadata.Name, true));
            details.Append(HtmlHelper.MakeRow("Data source id", Metadata.DataSourceId, true));
            details.Append(HtmlHelper.MakeRow("Data source name", Metadata.DataSourceName, true));
            details.Append(HtmlHelper.MakeRow("Project name", Metadata.ProjectName, true));
            details.Append(HtmlHelper.MakeRow("Project id", Metadata.ProjectId, true));
            details.Append(HtmlHelper.MakeRow("Column count", Metadata.ColumnCount, true));
            details.Append(HtmlHelper.MakeRow("Schema name", Metadata.SchemaName, true));

            content.Replace(@"<!--PROPERTY_LIST-->", details.ToString());
        }

        #endregion
    }
}
