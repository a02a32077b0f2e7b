/*
 * Documents the package-store servers: a header, an index table linking to each server, and then a
 * packages section per server. For each server, the full progress text is set and the data source
 * is initialized. Progress is then advanced, and one shared PackagesGenerator is pointed at the
 * server and run. Finally the data source is finalized, so package generation for a server happens
 * only between its InitializeDatasource and FinalizeDatasource calls.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Ssis;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    internal class SsisServersGenerator : Generators.Generator
    {
        /// <summary>
        /// Starts as an empty list, so if Servers is never set, Generate writes the header and an
        /// empty index table and skips the loop.
        /// </summary>
        private List<SsisDataSourceSsisPackageStore> m_servers =
            new List<SsisDataSourceSsisPackageStore>();

        public List<SsisDataSourceSsisPackageStore> Servers
        {
            set { m_servers = value; }
        }

        #region Overrides
        
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Integration services");

            TableDescription<SsisServerContext,
                SsisDataSourceSsisPackageStore> tableDescription =
                new TableDescription<SsisServerContext,
                                            SsisDataSourceSsisPackageStore>();

            tableDescription.Header = Resources.SERVER_INDEX;
            tableDescription.ShowCount = false;
            tableDescription.OnEmptyList = string.Empty;
            tableDescription.Columns.Add(
               new TableColumnLinkSsisServerGenerator<SsisDataSourceSsisPackageStore>(
                    new TableColumnLinkSsisServerGenerator<SsisDataSourceSsisPackageStore>.GetLinkedSsisServer(DelegateHelper.GetSelf),
                    "Server"));

            // No context is passed; the Server column gets its link target from each row object
            // through GetSelf.
            TableGenerator<SsisServerContext, SsisDataSourceSsisPackageStore>.GenerateTable(
                generator,
                null,
                m_servers,
                tableDescription);

            PackagesGenerator packagesGenerator = new PackagesGenerator();

            // The PackagesGenerator is retargeted on every iteration, so its SsisDataSource must
            // be set before Generate runs for that server.
            foreach (SsisDataSourceSsisPackageStore server in m_servers)
            {
                generator.SetFullProgressText(
                    Resources.PROGRESS_RELOAD_SSIS_STORAGE_METADATA,
                    server.Name);
                server.InitializeDatasource(generator);
                generator.SetFullProgressInc();
                packagesGenerator.SsisDataSource = server;
                packagesGenerator.Generate(generator);
                server.FinalizeDatasource();
            }
        }

        #endregion


    }
}
