using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer;
using SelsaRen.Common.Documenter.Classes.Objects.Ssas;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base;
using SelsaRen.Common.Documenter.Classes.Objects.TableauServer;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.HtmlToMarkdownConverter;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The driver of an HTML documentation run over the project's object model: each
    /// server's objects and each chosen database's objects (live or snapshot), each analysis server, the reporting
    /// items, each Tableau server and each server of the server loader are read and documented, page by page, into the
    /// output folder, with the table of contents, index and glossary they add to, in the order of the Word run.
    /// </summary>
    public class DocCreator
    {
        private readonly DocProject m_project;

        private readonly StatusReporting m_status;

        private readonly CancellationToken m_cancellationToken;

        public DocCreator(DocProject project, StatusReporting status, CancellationToken cancellationToken)
        {
            m_project = project;
            m_status = status;
            m_cancellationToken = cancellationToken;
        }

        /// <summary>
        /// The name a full-text index is shown under.
        /// </summary>
        public static string GetFullTextIndexName(SqlSubObject fullTextIndex)
        {
            return Utilities.GetFullTextIndexName(fullTextIndex);
        }

        /// <summary>
        /// Documents the project; false when the run failed or was stopped.
        /// </summary>
        public bool MakeHhp(IWin32Window owner)
        {
            DocOptions options = m_project.Options;
            var files = new DocFiles(options);
            // the page templates are read with the run's options (their sections made collapsible or not)
            Templates.Files = files;
            var index = new ChmIndex(files);
            var glossary = new Glossary(files, options);
            var toc = new ChmToc();
            var hhp = new ChmHhp(files, options, m_project);
            try
            {
                // the pages are written into the intermediary folder (its folders made, the style, script and images
                // copied from the templates), each server's and database's pages into folders of their own
                if (!files.InitOutputDirectory())
                    return false;
                files.PrepareCopyrightText(m_project);
                index.Init();
                m_status.StartStep(options.Title, m_project.Servers.Count + m_project.SsasServers.Count + m_project.SsrsInstances.Count +
                    m_project.Snapshots.Count + m_project.TableauServers.Count + m_project.SqlServers.Count, false);
                foreach (Instance server in m_project.Servers)
                {
                    Check();
                    server.Reload(m_status);
                    if (!files.InitDbEngineOutputDirectory(server.ServerName))
                        return false;
                    server.DocumentServerObjects(toc, hhp, files, index, m_status);
                    foreach (KeyValuePair<string, LiveDatabase> database in server.Databases)
                    {
                        if (!files.InitDbOutputDirectory(database.Key))
                            return false;
                        DocumentDatabase(database.Value, options, files, toc, index, glossary, hhp);
                    }
                }
                if (!DocumentSsasServers(options, files, toc, index, hhp) || !DocumentReportingItems(options, files, toc, index, hhp))
                    return false;
                var snapshotIndex = new ChmPageIndex(files, options);
                foreach (DbSnapshot snapshot in m_project.Snapshots)
                {
                    Check();
                    snapshot.Reload(m_status);
                    // a snapshot's objects name the server and database it was taken from, and their pages go there
                    if (!files.InitDbEngineOutputDirectory(snapshot.DatabaseInfo.ServerName) || !files.InitDbOutputDirectory(snapshot.DatabaseInfo.DatabaseName))
                        return false;
                    DocumentDatabase(snapshot, options, files, toc, index, glossary, hhp);
                    snapshotIndex.AddDbSnapshot(snapshot);
                }
                if (m_project.Snapshots.Count > 0)
                    snapshotIndex.PrepareSnapshots();
                if (!DocumentTableauServers(options, files, toc, index, hhp) || !DocumentSqlServers(options, files, toc, index, hhp))
                    return false;
                index.Prepare();
                WriteContents(toc, files);
                // the help file opens on the index page of the first source documented
                hhp.Prepare(m_project.Servers.Count > 0 ? SourceType.DbEngine : m_project.SsasServers.Count > 0 ? SourceType.Ssas : ReportingItems().Count > 0 ? SourceType.Ssrs :
                    m_project.Snapshots.Count > 0 ? SourceType.DbSnapshot : m_project.TableauServers.Count > 0 ? SourceType.Tableau : m_project.SqlServers.Count > 0 ? SourceType.ServerEngine : SourceType.DbSnapshot);
                StatusReporting.FinishStep();
                // HTML output is the intermediary folder copied to the output folder; a help file is compiled from it by
                // the Windows help compiler (hhc.exe) beside the program; Markdown output is the HTML output, with its
                // contents page and index, converted in place
                if (options.OutputOptions.Options == OutputFormatEnum.Markdown)
                    WriteNavigation(toc, files, options);
                if (options.OutputOptions.Options == OutputFormatEnum.Html || options.OutputOptions.Options == OutputFormatEnum.Markdown)
                    DocFiles.CopyDirectory(files.ResultPath, options.HtmlPath);
                if (options.OutputOptions.Options == OutputFormatEnum.Markdown)
                {
                    m_status.NextOverall(GuiStrings.ConvertingHtmlToMarkdown);
                    if (!MarkdownConverter.Convert(options.HtmlPath))
                        return false;
                }
                if (options.OutputOptions.Options == OutputFormatEnum.Chm)
                {
                    if (!DocFiles.CheckFilesDeclaredInClassPresence(typeof(RequiredFiles), Application.StartupPath))
                        return false;
                    string compiler = Path.Combine(Application.StartupPath, RequiredFiles.HHC_EXE);
                    using (Process compile = Process.Start(new ProcessStartInfo(compiler, "apexdoc.hhp") { WorkingDirectory = files.ResultPath, UseShellExecute = false, CreateNoWindow = true }))
                        compile.WaitForExit();
                    File.Copy(files.ChmPath, options.ChmFilePath, true);
                }
                return true;
            }
            catch (UserBrokenProcessException ex)
            {
                Logger.Info(ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                StatusReporting.ReportError(ex.Message, ex.ToString());
                return false;
            }
            finally
            {
                index.Deinitialize();
            }
        }

        private void DocumentDatabase(BaseDocDatabase database, DocOptions options, DocFiles files, ChmToc toc, ChmIndex index, Glossary glossary, ChmHhp hhp)
        {
            // the database's pages sit three folders down (DbEngine/<server>/<database>/): their links and images
            // climb as many
            DirNestingLevel nesting = HtmlFilesRelations.Instance.DirNesting;
            HtmlFilesRelations.Instance.DirNesting = DirNestingLevel.Database;
            try
            {
                foreach (IBaseCollection collection in database.ObjectCollections.Values)
                {
                    Check();
                    if (database.Objects.IsAnalyzableType[collection.Type] && database.DocumentingCompatibilityLevel >= collection.StartCompatibility)
                        collection.Documenting(options, files, m_status, toc, index, glossary);
                }
                string objectIndex = files.GetDbUrl(TemplateFiles.DB_OBJECT_INDEX);
                ChmTocNode entry = toc.AddDatabase(database.DatabaseInfo.DatabaseName, objectIndex, options, database);
                WriteObjectIndex(database, entry, options, files);
                WriteOverview(database, options, files);
                // the help project lists the pages written (its contents file reaches the objects' pages)
                hhp.AddFile(objectIndex);
                hhp.AddFile(files.GetDbUrl(TemplateFiles.DB_OVERVIEW));
                foreach (ChmTocNode root in entry.Childs.Values.Cast<ChmTocNode>())
                    hhp.AddFile(root.File);
            }
            finally
            {
                HtmlFilesRelations.Instance.DirNesting = nesting;
            }
        }

        /// <summary>
        /// Each analysis server: its properties page and its chosen databases' pages below its entry, the server's
        /// overview listing the databases, and the index of the servers (the help project's start page for them).
        /// </summary>
        private bool DocumentSsasServers(DocOptions options, DocFiles files, ChmToc toc, ChmIndex index, ChmHhp hhp)
        {
            if (m_project.SsasServers.Count == 0)
                return true;
            ChmTocNode entry = toc.AddSource("SSAS servers", TemplateFiles.SSAS_INDEX);
            var serversIndex = new ChmPageIndex(files, options);
            foreach (SsasInstance server in m_project.SsasServers)
            {
                Check();
                server.ReloadCheckedDatabases();
                if (!files.InitSsasServerOutputDirectory(server.NameFromMetadata))
                    return false;
                ChmTocNode serverEntry = entry.AddChild(server.ServerName, files.GetServerUrl(TemplateFiles.SERVER_OVERVIEW));
                server.DocumentServerProperties(files, options, serverEntry, index);
                var databasesIndex = new ChmPageIndex(files, options);
                foreach (SsasDatabase database in server.CheckedDatabases)
                {
                    Check();
                    database.Document(files, options, m_status, serverEntry, index);
                    databasesIndex.AddSsasDatabase(database);
                }
                databasesIndex.PrepareSsasDb(server.ServerName, server.ServerMode);
                serversIndex.AddSsasServer(server);
            }
            serversIndex.PrepareSsas(TemplateFiles.SSAS_INDEX, entry.Name);
            AddFiles(hhp, entry);
            return true;
        }

        /// <summary>
        /// The reporting items the project's report sources chose (report files and folders, shared data sources and
        /// data sets, report projects, report server folders), each page below the entry of the items' index.
        /// </summary>
        private bool DocumentReportingItems(DocOptions options, DocFiles files, ChmToc toc, ChmIndex index, ChmHhp hhp)
        {
            List<SsrsItem> items = ReportingItems();
            if (items.Count == 0)
                return true;
            if (!files.InitSsrsInstanceOutputDirectory())
                return false;
            string title = string.Join(", ", m_project.SsrsInstances.Select(instance => instance.InstanceName).Distinct());
            ChmTocNode entry = toc.AddSource(title, TemplateFiles.SSRS_INDEX);
            var itemsIndex = new ChmPageIndex(files, options);
            foreach (SsrsItem item in items)
            {
                Check();
                item.Document(files, options, m_status, entry, index);
                itemsIndex.AddSsrsItem(item);
            }
            itemsIndex.PrepareSsrs(TemplateFiles.SSRS_INDEX, title);
            AddFiles(hhp, entry);
            return true;
        }

        /// <summary>
        /// The reporting items chosen in the project's report sources.
        /// </summary>
        private List<SsrsItem> ReportingItems()
        {
            return m_project.SsrsInstances.SelectMany(instance => instance.ItemSelection.Databases.Values).ToList();
        }

        /// <summary>
        /// Each Tableau server: its chosen sites' pages below its entry, the server's overview listing the sites, and
        /// the index of the servers.
        /// </summary>
        private bool DocumentTableauServers(DocOptions options, DocFiles files, ChmToc toc, ChmIndex index, ChmHhp hhp)
        {
            if (m_project.TableauServers.Count == 0)
                return true;
            ChmTocNode entry = toc.AddSource("Tableau servers", TemplateFiles.TABLEAU_INDEX);
            var serversIndex = new ChmPageIndex(files, options);
            foreach (TableauInstance server in m_project.TableauServers)
            {
                Check();
                server.ReloadCheckedSites();
                if (!files.InitTableauServerOutputDirectory(server.ServerName))
                    return false;
                ChmTocNode serverEntry = entry.AddChild(server.ServerName, files.GetServerUrl(TemplateFiles.SERVER_OVERVIEW));
                var sitesIndex = new ChmPageIndex(files, options);
                foreach (TableauSites site in server.CheckedSites)
                {
                    Check();
                    site.Document(files, options, m_status, serverEntry, index);
                    sitesIndex.AddTableauSite(site);
                }
                sitesIndex.PrepareTableauSite(server.ServerName);
                serversIndex.AddTableauServer(server);
            }
            serversIndex.PrepareTableau(TemplateFiles.TABLEAU_INDEX, entry.Name);
            AddFiles(hhp, entry);
            return true;
        }

        /// <summary>
        /// Each server of the server loader: its overview, and its information, settings and objects pages below it,
        /// and the index of the servers.
        /// </summary>
        private bool DocumentSqlServers(DocOptions options, DocFiles files, ChmToc toc, ChmIndex index, ChmHhp hhp)
        {
            if (m_project.SqlServers.Count == 0)
                return true;
            ChmTocNode entry = toc.AddSource("SQL Servers", TemplateFiles.SQLSERVER_INDEX);
            var serversIndex = new ChmPageIndex(files, options);
            foreach (SqlServerInstance server in m_project.SqlServers)
            {
                Check();
                server.RefreshConnection();
                if (!files.InitSQLServerOutputDirectory(server.ServerInfo.ServerName))
                    return false;
                server.DocumentSQLServer(files, options, server.PrepareSQLServer(files, options, entry, index), index);
                serversIndex.AddSqlServer(server);
            }
            serversIndex.PrepareSQLServer(TemplateFiles.SQLSERVER_INDEX, entry.Name);
            AddFiles(hhp, entry);
            return true;
        }

        /// <summary>
        /// Lists an entry's page and the pages below it in the help project.
        /// </summary>
        private static void AddFiles(ChmHhp hhp, ChmTocNode entry)
        {
            hhp.AddFile(entry.File);
            foreach (ChmTocNode child in entry.Childs.Values.Cast<ChmTocNode>())
                AddFiles(hhp, child);
        }

        /// <summary>
        /// The database's object index: a link to each object type's page that was written (the roots of its
        /// contents entry), in the plainest form of its template.
        /// </summary>
        private static void WriteObjectIndex(BaseDocDatabase database, ChmTocNode entry, DocOptions options, DocFiles files)
        {
            string folder = files.GetDbUrl(string.Empty);
            var rows = new StringBuilder();
            foreach (ChmTocNode root in entry.Childs.Values.Cast<ChmTocNode>())
                rows.Append(HtmlHelper.MakeRow(HtmlHelper.MakeOptionalHref(root.File.Substring(folder.Length), root.Name, options)));
            var page = new StringBuilder(Templates.Instance[TemplateFiles.DB_OBJECT_INDEX]);
            page.Replace("<!--TITLE-->", "Database Object Index");
            page.Replace("<!--DBNAME-->", DocCommon.HtmlEncode(database.DatabaseInfo.DatabaseName));
            page.Replace(HtmlHelper.TemplateHrefDbOverview, HtmlHelper.MakeOptionalHref(HtmlHelper.DboverviewFile, "Database overview", options));
            page.Replace("<!--CONTENT-->", rows.ToString());
            files.WriteResultFile(files.GetDbPath(TemplateFiles.DB_OBJECT_INDEX), page.ToString(),
                new TopBottomContent(database.DatabaseInfo.ServerName, database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// The database overview: the database's properties its description holds (a snapshot's as it was taken), in
        /// the plainest form of its template.
        /// </summary>
        private static void WriteOverview(BaseDocDatabase database, DocOptions options, DocFiles files)
        {
            DbDescription description = database.DbScripting.Description;
            var rows = new StringBuilder();
            rows.Append(HtmlHelper.MakeRow("Name", DocCommon.HtmlEncode(database.DatabaseInfo.DatabaseName)));
            rows.Append(HtmlHelper.MakeRow("Server", DocCommon.HtmlEncode(database.DatabaseInfo.ServerName)));
            rows.Append(HtmlHelper.MakeRow("Owner", DocCommon.HtmlEncode(description.Owner ?? string.Empty)));
            rows.Append(HtmlHelper.MakeRow("Collation", DocCommon.HtmlEncode(description.Collation ?? string.Empty)));
            rows.Append(HtmlHelper.MakeRow("Created", description.DateCreated == DateTime.MinValue ? string.Empty : DocAppOptions.Instance.FormatDate(description.DateCreated)));
            rows.Append(HtmlHelper.MakeRow("Compatibility level", description.Version.ToString(CultureInfo.InvariantCulture)));
            var snapshot = database as DbSnapshot;
            if (snapshot != null)
                rows.Append(HtmlHelper.MakeRow("Snapshot taken", DocAppOptions.Instance.FormatDate(snapshot.Info.CreationDate)));
            var page = new StringBuilder(Templates.Instance[TemplateFiles.DB_OVERVIEW]);
            page.Replace("<!--DBNAME-->", DocCommon.HtmlEncode(database.DatabaseInfo.DatabaseName));
            page.Replace("<!--HREF_DBOBJECTINDEX-->", HtmlHelper.MakeOptionalHref(TemplateFiles.DB_OBJECT_INDEX, "Database object index", options));
            page.Replace("<!--PROPERTIES-->", rows.ToString());
            files.WriteResultFile(files.GetDbPath(TemplateFiles.DB_OVERVIEW), page.ToString(),
                new TopBottomContent(database.DatabaseInfo.ServerName, database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty));
        }

        /// <summary>
        /// The help project's contents file (the one the help project names), from the run's table of contents.
        /// </summary>
        private static void WriteContents(ChmToc toc, DocFiles files)
        {
            var entries = new StringWriter(CultureInfo.InvariantCulture);
            toc.AppendToFileHhc(entries, TextWriter.Null);
            var contents = new StringBuilder(Templates.Instance[TemplateFiles.TOC_MULTIPLE]);
            contents.Replace("<!--CONTENT-->", entries.ToString());
            files.WriteResultFile(ResultFiles.TOC, contents.ToString(), new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty), Encoding.Default);
        }

        /// <summary>
        /// The HTML contents page (the navigation the Markdown converter reads) and the index page the converter
        /// replaces with the contents, in the plainest form of their templates.
        /// </summary>
        private static void WriteNavigation(ChmToc toc, DocFiles files, DocOptions options)
        {
            var entries = new StringWriter(CultureInfo.InvariantCulture);
            toc.AppendToFileHtml(entries, options);
            var navigation = new StringBuilder(Templates.Instance[TemplateFiles.TOC_MULTIPLE_HTML]);
            navigation.Replace("<!--CONTENT-->", entries.ToString());
            var content = new TopBottomContent(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(ResultFiles.TOC_HTML, navigation.ToString(), content);
            files.WriteResultFile(TemplateFiles.TEMPLATE_IDX_HTML, Templates.Instance[TemplateFiles.TEMPLATE_IDX_HTML], content);
        }

        private void Check()
        {
            if (m_status.StopProcess || m_cancellationToken.IsCancellationRequested)
                throw new UserBrokenProcessException();
        }
    }
}
