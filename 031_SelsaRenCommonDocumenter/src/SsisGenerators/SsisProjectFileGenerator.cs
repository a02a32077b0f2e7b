/*
 * Writes a header and an index table of SSIS project files, then documents the packages of each
 * project file in list order. Each project file is initialised before its packages are generated
 * and finalised afterwards, with a progress step in between, and one PackagesGenerator is reused
 * by switching its data source.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Ssis;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    internal class SsisProjectFileGenerator : Generator
    {
        private List<SsisDataSourceProjectFile> servers = new List<SsisDataSourceProjectFile>();

        /// <summary>
        /// Servers to generate
        /// </summary>
        public List<SsisDataSourceProjectFile> Servers
        {
            set
            {
                servers = value;
            }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // With no project files nothing is written, not even the header.
            if (servers.Count == 0)
                return;

            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("SSIS project files");

            TableDescription<Contexts.SsisServerContext, SsisDataSourceProjectFile> desc = new TableDescription<Contexts.SsisServerContext, SsisDataSourceProjectFile>();
            desc.Header = Resources.PROJECTFILES_INDEX_HEADER;
            desc.ShowCount = false;
            desc.OnEmptyList = Resources.EMPTY_PROJECT_INDEX_HEADER;
            // The table's single column is built with DelegateHelper.GetSelf as the delegate that
            // picks the linked item for each row.
            desc.Columns.Add(new Internal.Ssis.TableColumnLinkSsisServerGenerator<SsisDataSourceProjectFile>(new TableColumnLinkSsisServerGenerator<SsisDataSourceProjectFile>.GetLinkedSsisServer(DelegateHelper.GetSelf), Resources.TABLE_CAPTION_PROJECT_FILE));
            TableGenerator<Contexts.SsisServerContext, SsisDataSourceProjectFile>.GenerateTable(generator, null, servers, desc);

            PackagesGenerator packagesGenerator = new PackagesGenerator();

            foreach (SsisDataSourceProjectFile server in servers)
            {
                // The progress text names the project file before its metadata is loaded.
                generator.SetFullProgressText(Resources.PROGRESS_RELOAD_METADATA_FOR_PROJECT_FILE, server.Name);
                server.InitializeDatasource(generator);

                generator.SetFullProgressInc();
                packagesGenerator.SsisDataSource = server;
                packagesGenerator.Generate(generator);

                server.FinalizeDatasource();
            }
        }
    }
}
