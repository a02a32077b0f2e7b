using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Documenter.SharePointGenerators;
using SelsaRen.Common.Documenter.SsasGenerators;
using SelsaRen.Common.Documenter.SsisGenerators;
using SelsaRen.Common.Documenter.SsrsGenerators;
using SelsaRen.Common.Documenter.TableauGenerators;
using SelsaRen.Common.Logging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// The Word and PDF run of the output writer that the command line sets up:
    /// GenerateDocumentation reads a project file into its options and data sources (GeneralHelper.LoadOptions) and runs
    /// the generators over them into the page; SaveAsDocX writes the page as a .docx (DocumentFormat.OpenXml: the page is
    /// the document's HTML alternative-format part, which Word converts on opening); SaveAsPdf (DocumentGenerator.Pdf.cs)
    /// writes its text and tables through PDFsharp. SaveAsDoc (Word 97) refuses: it was written with Aspose.Words, a paid
    /// library this build does not use, and no served package writes it.
    /// </summary>
    internal partial class DocumentGenerator
    {
        private const string DocOutputRefused = "Word 97 documents were written with Aspose.Words, which this build does not use; choose Word 2007 (.docx), PDF or HTML output.";

        private readonly string m_wordFilePath;

        internal DocumentGenerator(string wordFilePath)
            : this((DocOptions)null)
        {
            m_wordFilePath = wordFilePath;
        }

        public GetConnectionOptions GetConnectionOptionsProcess { get; set; }

        public PageSize PageSize { get; set; }

        public PageOrientation PageOrientation { get; set; }

        public double LeftMargin { get; set; }

        public double RightMargin { get; set; }

        public double TopMargin { get; set; }

        public double BottomMargin { get; set; }

        public DocProgress FullProgressInfo { get; set; }

        public string DateFormat { get; set; }

        public List<string> ServersList { get; set; }

        public StringCollection DbsList { get; set; }

        /// <summary>
        /// Documents the project file: its options and filter become the run's, and its sources are documented in the
        /// order the project file's loader hands them out (SQL Servers, SSIS, SSAS, SSRS, snapshots, Tableau, SharePoint,
        /// server engine), after the section about the documentation and before the column/parameter dictionary. A source
        /// that fails is recorded in Errors and the run goes on; true once the page is written.
        /// </summary>
        public bool GenerateDocumentation(string projectFile)
        {
            // the report lists are the run's own: the report servers' items are read into them while the project loads
            Folders.Clear();
            Reports.Clear();
            SharedDataSets.Clear();
            DataSources.Clear();
            GeneralHelper.LoadOptions(projectFile, out DocOptions options, out List<ServerDataSource> dbDatasources, out List<SsisDataSource> ssisDatasources,
                out List<SsasServerDatasource> ssasDatasources, out List<SsrsDataSource> ssrsDatasources, out List<SsrsSharePointDataSource> ssrsSharePointDatasources,
                out List<SsrsNativeDataSource> ssrsNativeDatasources, out List<DbSnapshotContainerDataSource> dbSnpDatasources, out List<TableauServerDatasource> tableauDatasources,
                out List<SharePointServerDatasource> sharePointDatasources, out List<ServerLoaderDatasource> serverLoaderDatasources, out Filter filter, GetConnectionOptionsProcess);
            Options = options;
            Filter = filter;
            if (!string.IsNullOrEmpty(DateFormat))
                GeneralHelper.SetDateFormat(DateFormat);
            Errors.Clear();
            m_isFirstTabAdded = false;

            StatusReporting.Progress = FullProgressInfo;
            try
            {
                FullProgressInfo?.Status.StartStep(options.DocTitleTemplate ?? string.Empty, dbDatasources.Count + dbSnpDatasources.Count + 1, false);

                Run(new AboutGenerator(dbDatasources.Count > 0 || dbSnpDatasources.Count > 0));

                if (dbDatasources.Count > 0)
                {
                    var serversGenerator = new ServersGenerator();
                    serversGenerator.SetServers(dbDatasources);
                    Run(serversGenerator);
                    foreach (ServerDataSource server in dbDatasources)
                        Run(new ServerGenerator { Server = server });
                }

                Run(new SsisServersGenerator { Servers = ssisDatasources.OfType<SsisDataSourceSsisPackageStore>().ToList() }, ssisDatasources.OfType<SsisDataSourceSsisPackageStore>().Any());
                Run(new SsisFileSystemGenerator { Servers = ssisDatasources.OfType<SsisDataSourceFileSystem>().ToList() }, ssisDatasources.OfType<SsisDataSourceFileSystem>().Any());
                Run(new SsisSqlServersGenerator { Servers = ssisDatasources.OfType<SsisDataSourceSqlServer>().ToList() }, ssisDatasources.OfType<SsisDataSourceSqlServer>().Any());
                Run(new SsisDbCatalogGenerator { Servers = ssisDatasources.OfType<SsisDataSourceSsisDbCatalog>().ToList() }, ssisDatasources.OfType<SsisDataSourceSsisDbCatalog>().Any());
                Run(new SsisProjectFileGenerator { Servers = ssisDatasources.OfType<SsisDataSourceProjectFile>().ToList() }, ssisDatasources.OfType<SsisDataSourceProjectFile>().Any());

                // the analysis servers' names stand in the data sources' shared list, in the order they were loaded
                for (int i = 0; i < ssasDatasources.Count; i++)
                {
                    try
                    {
                        SsasGenerators.SsasServerConnection.SsasServerConnections(SsasServerDatasource.ServerName()[i]);
                    }
                    catch (Exception ex)
                    {
                        AddError(ex);
                        continue;
                    }
                    Run(new SsasServerGenerator { Server = ssasDatasources[i] });
                }

                // the report servers' items were read into the writer's lists while the project file was loaded; the
                // local report folders' and files' are read here
                foreach (SsrsDataSource local in ssrsDatasources)
                {
                    try
                    {
                        local.InitializeDatasource(this);
                    }
                    catch (Exception ex)
                    {
                        AddError(ex);
                    }
                }
                Run(new ReportsGenerator(Reports), Reports.Count > 0);
                Run(new SharedDataSourcesGenerator(DataSources), Options.SsrsOptions.SharedDataSources && DataSources.Count > 0);
                Run(new SharedDataSetsGenerator(SharedDataSets), Options.SsrsOptions.SharedDatasets && SharedDataSets.Count > 0);

                foreach (DbSnapshotContainerDataSource container in dbSnpDatasources)
                    Run(new DbSnapshotContainerGenerator { SnapshotContainer = container });

                // the Tableau servers' sign-in details stand in the data sources' shared list, in the order they were loaded
                for (int i = 0; i < tableauDatasources.Count; i++)
                {
                    System.Tuple<string, string, string, string> tableauServer = TableauServerDatasource.TableauServers()[i];
                    try
                    {
                        TableauServerConnection.TableauServerConection(tableauServer);
                    }
                    catch (Exception ex)
                    {
                        AddError(ex);
                        continue;
                    }
                    CurrentTableauServer = tableauServer.Item1;
                    Run(new TableauServerGenerator { Server = tableauDatasources[i] });
                }

                Run(new SharePointServerGenerator(), sharePointDatasources.Count > 0 && SharePointServerConnection.IsSharePointInstalled());

                foreach (ServerLoaderDatasource server in serverLoaderDatasources)
                    Run(new ServerLoaderGenerators.SqlServerGenerator { Server = server });

                Run(new DictionaryGenerator(ColumnParameterUsages.Values), Options.DbOptions.Glossary && ColumnParameterUsages.Count > 0);
                StatusReporting.FinishStep();
            }
            finally
            {
                StatusReporting.Progress = null;
            }

            foreach (Exception error in Errors)
                Logger.Exception(error);
            return true;
        }

        /// <summary>
        /// Runs one top-level generator (when wanted); what it fails on is recorded and the run goes on.
        /// </summary>
        private void Run(Generator generator, bool wanted = true)
        {
            if (!wanted)
                return;
            try
            {
                generator.Generate(this);
            }
            catch (UserBrokenProcessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                AddError(ex);
            }
            m_isFirstTabAdded = true;
        }

        public void SaveAsDoc()
        {
            throw new NotSupportedException(DocOutputRefused);
        }

        /// <summary>
        /// Writes the page to the Word file as the document's HTML alternative-format part (Word converts it on opening),
        /// on a page of the chosen size, orientation and margins (given in points).
        /// </summary>
        public void SaveAsDocX()
        {
            using (WordprocessingDocument document = WordprocessingDocument.Create(m_wordFilePath, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = document.AddMainDocumentPart();
                AlternativeFormatImportPart page = main.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Html);
                using (Stream stream = page.GetStream())
                {
                    byte[] html = Encoding.UTF8.GetBytes(ToHtml());
                    stream.Write(html, 0, html.Length);
                }
                uint width = PageSize == PageSize.A3 ? 16840u : PageSize == PageSize.Letter ? 12240u : 11900u;
                uint height = PageSize == PageSize.A3 ? 23820u : PageSize == PageSize.Letter ? 15840u : 16840u;
                bool landscape = PageOrientation == PageOrientation.Landscape;
                main.Document = new W.Document(new W.Body(
                    new W.AltChunk { Id = main.GetIdOfPart(page) },
                    new W.SectionProperties(
                        new W.PageSize { Width = landscape ? height : width, Height = landscape ? width : height, Orient = landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait },
                        new W.PageMargin { Left = (uint)(LeftMargin * 20), Right = (uint)(RightMargin * 20), Top = (int)(TopMargin * 20), Bottom = (int)(BottomMargin * 20) })));
            }
        }
    }
}
