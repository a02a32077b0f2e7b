/*
 * Builds one HTML index page: a set of table rows is collected first, then placed into a page
 * template and written out. Each Add method turns one documented item (database, snapshot,
 * package, server, SSAS or SSRS item, Tableau server or site) into a table row, appends it to the
 * shared row buffer and increments the row counter. A Prepare method is then called once: it loads
 * a named template, shows or hides the TOTAL_OBJECTS (or TOTAL_DATASOURCES) block depending on
 * whether any rows were added, fills the image, title and path placeholders, inserts the buffered
 * rows and writes the file through DocFiles. Nothing here clears the buffer or the counter, so one
 * instance serves one page.
 */
using System;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes
{
    public class ChmPageIndex
    {
        /// <summary>
        /// Row HTML from every Add call, in call order. Each Prepare method inserts all of it at
        /// its DB_INDEX or SITE_INDEX placeholder.
        /// </summary>
        private readonly StringBuilder m_content;  
        private readonly DocFiles m_files;
        private readonly DocOptions m_options; 
        /// <summary>
        /// Number of Add calls made so far, not the number of rows produced. Its only use is the
        /// zero test that decides whether the page counts as empty.
        /// </summary>
        private int m_count;

        /// <summary>
        /// Starts with an empty row buffer and a zero count, so a Prepare call made before any Add
        /// treats the page as empty.
        /// </summary>
        public ChmPageIndex(DocFiles files, DocOptions options)
        {
            m_files = files;
            m_options = options;
            m_count = 0;
            m_content = new StringBuilder(string.Empty);
        }

        #region Public Methods
        /// <summary>
        /// Adds a three-cell row: an image chosen from the database name, a link labelled with that
        /// name, and the description. The link goes to db_object_index.htm under whatever database
        /// URL m_files currently yields; the name argument does not affect the link target.
        /// </summary>
        public void AddDb(string name, string description)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new [] {HtmlHelper.GetDatabaseImage(name),
                        HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(m_files.GetDbUrl("db_object_index.htm")), name),
                        description}));
        }

        /// <summary>
        /// Same link as the two-argument overload, but with the generic database image. The
        /// description cell is passed to MakeRow as null.
        /// </summary>
        public void AddDb(string name)
        {
            m_count++;
            string description = null;
            m_content.Append(HtmlHelper.MakeRow(new []{HtmlHelper.GetObjectImage(ObjectType.Database),
                        HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(m_files.GetDbUrl("db_object_index.htm")), name),
                        description}));
        }

        /// <summary>
        /// Adds a five-cell row: image, snapshot name linked to its object index, creation date,
        /// source database name linked to its overview, and server name. Both link paths come from
        /// m_files.DbDirName rather than from the snapshot.
        /// </summary>
        public void AddDbSnapshot(DbSnapshot snp)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]{
                    HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(SourceType.DbEngine)),
                    HtmlHelper.MakeHref(m_files.GetDbSnapshotObjectIndexPagePath(m_files.DbDirName), snp.SnapshotName),
                    snp.Info.CreationDate.ToString(CultureInfo.CurrentCulture),
                    HtmlHelper.MakeHref(m_files.GetDbSnapshotDbOverviewPagePath(m_files.DbDirName), snp.Info.DatabaseName),
                    snp.Info.ServerName}));
        }

        /// <summary>
        /// Adds a three-cell row with the source-type image, a link to the supplied path labelled
        /// with ExtractFileNameWithoutExt of the package path, and the full package path as the
        /// last cell.
        /// </summary>
        public void AddPackage(DocConnectionInfo dbInfo, string path)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]{
                    HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(dbInfo.Type)),
                    HtmlHelper.MakeHref(path, SqlObjectUtil.ExtractFileNameWithoutExt(dbInfo.PackagePath)),
                    dbInfo.PackagePath}));
        }

        /// <summary>
        /// Adds a two-cell row linking to the landing page for this connection's source type.
        /// </summary>
        public void AddServer(DocConnectionInfo dbInfo)
        {
            m_count++;
            string file = string.Empty;

            // Choice of page: DbEngine goes to db_index.htm, SSISDBCatalog to
            // ssisdb_catalog_index.htm, SsisProjectFile to ssis_project_file.htm, and every other
            // type to package_index.htm. The same file names are templates used by PrepareDb and
            // PreparePackage.
            if (dbInfo.Type == SourceType.DbEngine) file = "db_index.htm";
            else if (dbInfo.Type == SourceType.SSISDBCatalog) file = "ssisdb_catalog_index.htm";
            else if (dbInfo.Type == SourceType.SsisProjectFile) file = "ssis_project_file.htm";
            else file = "package_index.htm";

            string path = m_files.GetServerUrl(file);
            m_content.Append(HtmlHelper.MakeRow(new[]{
                    HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(dbInfo.Type)),
                    HtmlHelper.MakeHref(path, SourceTypeUtils.GetMainName(dbInfo))
                }));
        }

        /// <summary>
        /// The server writes its own row HTML into the shared buffer. The count still rises by
        /// exactly one per call, whatever the server appends.
        /// </summary>
        public void AddSqlServer(SqlServerInstance server)
        {
            m_count++;
            server.AddSqlServer(m_content, m_files);
        }

        /// <summary>
        /// The image depends on the owning server's mode. The link uses database.PageName exactly
        /// as stored and is not resolved through m_files, unlike the server rows.
        /// </summary>
        public void AddSsasDatabase(SsasDatabase database)
        {
            string img = DocExtensions.GetSsasDatabaseImage(database.Server.ServerMode);
            m_count++;

            m_content.Append(HtmlHelper.MakeRow(new[]{HtmlHelper.MakeImageString(img),
                    HtmlHelper.MakeHref(database.PageName, database.Name),
                    database.DatabaseDescription}));
        }

        /// <summary>
        /// The image is chosen by converting the server mode to a source type. The link points to
        /// serveroverview.htm under the server URL, the file PrepareSsasDb writes. The third cell
        /// shows the mode as text.
        /// </summary>
        public void AddSsasServer(SsasInstance server)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]
                {HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(DocExtensions.ToSourceType(server.ServerMode))),
                HtmlHelper.MakeHref(m_files.GetServerUrl("serveroverview.htm"), server.ServerName),
                server.ServerModeString}));
        }

        /// <summary>
        /// Gives the same link as AddPackage but only two cells: the package path column is left
        /// out.
        /// </summary>
        public void AddSSISDBCatalogPackage(DocConnectionInfo dbInfo, string path)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]{
                    HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(dbInfo.Type)),
                    HtmlHelper.MakeHref(path, SqlObjectUtil.ExtractFileNameWithoutExt(dbInfo.PackagePath)),
                }));
        }

        /// <summary>
        /// Produces the same three cells as AddPackage: image, link labelled with the package file
        /// name, and full package path.
        /// </summary>
        public void AddSsisProjectPackage(DocConnectionInfo dbInfo, string path) 
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]{
                    HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(dbInfo.Type)),
                    HtmlHelper.MakeHref(path, SqlObjectUtil.ExtractFileNameWithoutExt(dbInfo.PackagePath)),
                    dbInfo.PackagePath}));
        }

        /// <summary>
        /// Precondition: item.ReportingItem must be a DataSourceItem. The as cast gives null for
        /// any other type, and the property reads in the row would then throw.
        /// </summary>
        public void AddSsrsDataSourceToIndex(SsrsDataSource item)
        {
            DataSourceItem dsItem = item.ReportingItem as DataSourceItem;
            m_count++;
            // This row has no image cell: it holds just the linked name and the data source type,
            // two cells in all.
            m_content.Append(HtmlHelper.MakeRow(new[]{
                    HtmlHelper.MakeHref(dsItem.PageName, dsItem.Name),
                    dsItem.DataSourceType
                }));
        }

        /// <summary>
        /// Uses the DbEngine source-type image for every SSRS item. The link target is built from
        /// the item's page name through GetSsrsReportItemUrl.
        /// </summary>
        public void AddSsrsItem(SsrsItem item)
        {
            m_count++;

            m_content.Append(HtmlHelper.MakeRow(new[]
                {HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(SourceType.DbEngine)),
                HtmlHelper.MakeHref(m_files.GetSsrsReportItemUrl(item.PageName), item.Name)}));
        }

        /// <summary>
        /// Links to serveroverview.htm under the server URL, the page PrepareTableauSite writes.
        /// </summary>
        public void AddTableauServer(TableauInstance server)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]
                {HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(SourceType.Tableau)),
                    HtmlHelper.MakeHref(m_files.GetServerUrl("serveroverview.htm"), server.ServerName)}));
        }

        /// <summary>
        /// Uses a fixed image file name for every site. The row holds the image, the site name
        /// linked to its own page name, and the site URL.
        /// </summary>
        public void AddTableauSite(TableauSites site)
        {
            string image = "TABLEAU_SITE.png";
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]
                {HtmlHelper.MakeImageString(image),
                    HtmlHelper.MakeHref(site.PageName, site.Name), site.SiteUrl}));
        }

        /// <summary>
        /// Writes db_index.htm for one database server, with the buffered rows and the server name.
        /// </summary>
        public void PrepareDb(string serverName)
        {
            StringBuilder sbDbIndex = new StringBuilder(Templates.Instance["db_index.htm"]);
            // SelectBlock receives true when no Add call was made. When ShowEmptySections is off,
            // the same empty flag is also passed to DisableBlock for that block. The same pair of
            // steps appears in every Prepare method.
            HtmlHelper.SelectBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);

            sbDbIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbDbIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbDbIndex.Replace("<!--SERVER_NAME-->", serverName);
            sbDbIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            // The server-info link is added only when server properties or server objects are
            // documented and at least one server object type (taken from the SQL 2005 list) is
            // marked analyzable. The loop stops at the first match.
            bool srvInfo = false;
            if (m_options.DocumentServerProperties || m_options.DocumentServerObjects)
            {
                foreach (ObjectType ot in SqlObjectUtil.GetServerObjectTypes(SqlVersion.Sql2005))
                    if (m_options.SrvObjectTypeSelection.IsAnalyzableType[ot])
                    {
                        srvInfo = true;
                        break;
                    }

            }
            // When no link is added, the placeholder stays in the output. It is an HTML comment,
            // so nothing shows on the page.
            if (srvInfo) sbDbIndex.Replace("<!--HREF_SRVINFO-->", HtmlHelper.MakeHref("srv_object_index.htm", "Server info"));

            // The output goes to db_index.htm under the server path, the page AddServer links to
            // for DbEngine connections.
            string path = m_files.GetServerPath("db_index.htm");
            m_files.WriteResultFile(path, sbDbIndex.ToString(), new TopBottomContent(serverName, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// The output path and relative prefix are supplied by the caller. The flags pick the
        /// template: with both true, the project-file template wins because it is assigned last.
        /// </summary>
        public void PreparePackage(string path, string pathLevel, string packageServerName, bool useSsisDbCatalogIndex = false, bool useSsisProjectIndex = false)
        {
            StringBuilder sbDbIndex = new StringBuilder(Templates.Instance["package_index.htm"]);
            
            if (useSsisDbCatalogIndex)
            {
                sbDbIndex = new StringBuilder(Templates.Instance["ssisdb_catalog_index.htm"]);
            }
            if (useSsisProjectIndex)
            {
                sbDbIndex = new StringBuilder(Templates.Instance["ssis_project_file.htm"]);
                // Only the project-file template gets its NAMEHEADER filled, using the package
                // server name.
                sbDbIndex.Replace("<!--NAMEHEADER-->", packageServerName);
            }
            sbDbIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbDbIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));

            HtmlHelper.SelectBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);
            
            // Image paths are prefixed with pathLevel so they resolve from a nested page. For
            // example, with pathLevel "../" and an image directory of "img", PATH_IMAGE becomes
            // "../img", while IMAGE_DIR above stays "img".
            string pathImg = pathLevel + HtmlHelper.GetImageDir(m_options);
            string pathImg32 = pathLevel + HtmlHelper.GetImageDir32(m_options);
            
            sbDbIndex.Replace("<!--PATH-->", pathLevel);
            sbDbIndex.Replace("<!--PATH_IMAGE-->", pathImg);
            sbDbIndex.Replace("<!--PATH_IMAGE_32-->", pathImg32);
            sbDbIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            m_files.WriteResultFile(path, sbDbIndex.ToString(), new TopBottomContent(packageServerName, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Writes a generic server index to the caller's path. The image argument fills
        /// SERVER_IMAGE. An empty PATH and unprefixed image directories mean links resolve from the
        /// output root.
        /// </summary>
        public void PrepareServer(string path, string title, string image, bool isSsisProject = false)
        {
            StringBuilder sbSrvIndex = new StringBuilder(Templates.Instance["srv_index.htm"]);
            if (isSsisProject)
            {
                // SSIS projects use their own template. Everything after this step is the same for
                // both templates.
                sbSrvIndex = new StringBuilder(Templates.Instance["ssis_projects_index.htm"]);
            }
            HtmlHelper.SelectBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);

            sbSrvIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--TITLE-->", title);
            sbSrvIndex.Replace("<!--SERVER_IMAGE-->", image);
            sbSrvIndex.Replace("<!--PATH-->", string.Empty);
            sbSrvIndex.Replace("<!--PATH_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--PATH_IMAGE_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            m_files.WriteResultFile(path, sbSrvIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Writes the snapshot list to the fixed name snp_index.htm, passed straight to
        /// WriteResultFile rather than built through GetServerPath like the other per-server pages.
        /// </summary>
        public void PrepareSnapshots()
        {
            StringBuilder sbDbIndex = new StringBuilder(Templates.Instance["snp_index.htm"]);
            HtmlHelper.SelectBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);

            // Despite the variable's name, this is heading text and fills SERVER_NAME.
            string image = "Database snapshots";
            sbDbIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbDbIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbDbIndex.Replace("<!--SERVER_NAME-->", image);
            sbDbIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            m_files.WriteResultFile("snp_index.htm", sbDbIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Same fill sequence as PrepareServer with the server_index.htm template, except that
        /// SERVER_IMAGE receives the image directory instead of a caller-supplied image.
        /// </summary>
        public void PrepareSQLServer(string path, string title)
        {
            StringBuilder sbSrvIndex = new StringBuilder(Templates.Instance["server_index.htm"]);
            HtmlHelper.SelectBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            
            sbSrvIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--TITLE-->", title); 
            sbSrvIndex.Replace("<!--SERVER_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--PATH-->", string.Empty);
            sbSrvIndex.Replace("<!--PATH_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--PATH_IMAGE_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            m_files.WriteResultFile(path, sbSrvIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }
        
        /// <summary>
        /// Writes the SSAS index with the same placeholder set as PrepareSsrs, and it has no
        /// SERVER_IMAGE step.
        /// </summary>
        public void PrepareSsas(string path, string title)
        {
            StringBuilder sbSrvIndex = new StringBuilder(Templates.Instance["ssas_index.htm"]);
            HtmlHelper.SelectBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            
            sbSrvIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--TITLE-->", title);
            sbSrvIndex.Replace("<!--PATH-->", string.Empty);
            sbSrvIndex.Replace("<!--PATH_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--PATH_IMAGE_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            m_files.WriteResultFile(path, sbSrvIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Writes serveroverview.htm for one SSAS server, the page AddSsasServer links to.
        /// </summary>
        public void PrepareSsasDb(string serverName, SsasServerMode serverMode)
        {
            StringBuilder sbDbIndex = new StringBuilder(Templates.Instance["ssas_serveroverview.htm"]);
            HtmlHelper.SelectBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);

            string serverImg = DocExtensions.GetSsasServerImage(serverMode);
            // The server icon path is the 32-pixel image directory, a slash, and the file name for
            // this server mode. It is replaced before IMAGE_DIR_32, as a separate full path.
            sbDbIndex.Replace("<!--IMAGE_PATH_32_SERVER-->", HtmlHelper.GetImageDir32(m_options) + "/" + serverImg);
            sbDbIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbDbIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbDbIndex.Replace("<!--SERVER_NAME-->", serverName);
            sbDbIndex.Replace("<!--DB_INDEX-->", m_content.ToString());

            string path = m_files.GetServerPath("serveroverview.htm");
            m_files.WriteResultFile(path, sbDbIndex.ToString(), new TopBottomContent(serverName, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Writes the SSRS index to the caller's path, with root-relative image paths and an empty
        /// PATH.
        /// </summary>
        public void PrepareSsrs(string path, string title)
        {
            StringBuilder sbSrvIndex = new StringBuilder(Templates.Instance["ssrs_index.htm"]);
            HtmlHelper.SelectBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);

            sbSrvIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--TITLE-->", title);
            sbSrvIndex.Replace("<!--PATH-->", string.Empty);
            sbSrvIndex.Replace("<!--PATH_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--PATH_IMAGE_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--DB_INDEX-->", m_content.ToString());
            m_files.WriteResultFile(path, sbSrvIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Uses the TOTAL_DATASOURCES block instead of TOTAL_OBJECTS. The rows come from
        /// AddSsrsDataSourceToIndex.
        /// </summary>
        public void PrepareSsrsDataSourcesIndex(string path, string title)
        {
            StringBuilder sbSsrsDataSourceIndex = new StringBuilder(Templates.Instance["ssrs_datasource_index.htm"]);
            HtmlHelper.SelectBlock(sbSsrsDataSourceIndex, "TOTAL_DATASOURCES", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbSsrsDataSourceIndex, "TOTAL_DATASOURCES", m_count == 0);

            sbSsrsDataSourceIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSsrsDataSourceIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbSsrsDataSourceIndex.Replace("<!--TITLE-->", title);
            sbSsrsDataSourceIndex.Replace("<!--PATH-->", string.Empty);
            sbSsrsDataSourceIndex.Replace("<!--PATH_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSsrsDataSourceIndex.Replace("<!--PATH_IMAGE_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSsrsDataSourceIndex.Replace("<!--DB_INDEX-->", m_content.ToString());
            m_files.WriteResultFile(path, sbSsrsDataSourceIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// Buffered rows go into SITE_INDEX instead of DB_INDEX, matching the Tableau templates.
        /// </summary>
        public void PrepareTableau(string path, string title)
        {
            StringBuilder sbSrvIndex = new StringBuilder(Templates.Instance["tableau_index.htm"]);
            HtmlHelper.SelectBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbSrvIndex, "TOTAL_OBJECTS", m_count == 0);

            sbSrvIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--TITLE-->", title);
            sbSrvIndex.Replace("<!--PATH-->", string.Empty);
            sbSrvIndex.Replace("<!--PATH_IMAGE-->", HtmlHelper.GetImageDir(m_options));
            sbSrvIndex.Replace("<!--PATH_IMAGE_32-->", HtmlHelper.GetImageDir32(m_options));
            sbSrvIndex.Replace("<!--SITE_INDEX-->", m_content.ToString());

            m_files.WriteResultFile(path, sbSrvIndex.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty));
        }
         
        /// <summary>
        /// Writes serveroverview.htm for one Tableau server, the page AddTableauServer links to,
        /// with a fixed server icon and the site rows in SITE_INDEX.
        /// </summary>
        public void PrepareTableauSite(string serverName)
        {
            StringBuilder sbDbIndex = new StringBuilder(Templates.Instance["tableau_serveroverview.htm"]);
            HtmlHelper.SelectBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);
            if (!m_options.ShowEmptySections)
                HtmlHelper.DisableBlock(sbDbIndex, "TOTAL_OBJECTS", m_count == 0);

            string serverImg = "TABLEAU_SERVER.png";
            sbDbIndex.Replace("<!--IMAGE_PATH_32_SERVER-->", HtmlHelper.GetImageDir32(m_options) + "/" + serverImg);
            sbDbIndex.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(m_options));
            sbDbIndex.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(m_options));
            sbDbIndex.Replace("<!--SERVER_NAME-->", serverName);
            sbDbIndex.Replace("<!--SITE_INDEX-->", m_content.ToString());

            string path = m_files.GetServerPath("serveroverview.htm");
            m_files.WriteResultFile(path, sbDbIndex.ToString(), new TopBottomContent(serverName, string.Empty, string.Empty, string.Empty, string.Empty));
        }

        #endregion

        /// <summary>
        /// Always uses the DbEngine image and a link to db_index.htm. Precondition: ServerInfo must
        /// be a BaseConnectionInfo, because the direct cast throws for any other type.
        /// </summary>
        internal void AddServer(Instance m_server)
        {
            m_count++;
            m_content.Append(HtmlHelper.MakeRow(new[]
                {HtmlHelper.MakeImageString(SourceTypeUtils.GetSourceTypeImageString(SourceType.DbEngine)),
                HtmlHelper.MakeHref(m_files.GetServerUrl("db_index.htm"),
                ((BaseConnectionInfo)m_server.ServerInfo).ServerName)}));
        }
    }
}
