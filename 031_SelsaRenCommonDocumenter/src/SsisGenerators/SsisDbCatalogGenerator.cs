/*
 * Writes the SSISDB Catalog section: a header, an index table linking each configured catalog
 * server, and then the package documentation of each server. Servers are handled one after
 * another. Each is initialized with the document generator, handed to a single shared
 * PackagesGenerator, and finalized once its packages are written.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    internal class SsisDbCatalogGenerator : Generator
    {
        #region ------ PUBLIC ----------------------
        #region --- PROPERTIES ---
        /// <summary>
        /// Replaces the whole server list; the field starts as an empty list, so if it is never set
        /// the loop does nothing and only the header and index table are written.
        /// </summary>
        public List<SsisDataSourceSsisDbCatalog> Servers
        {
            set
            {
                m_servers = value;
            }
        }
        #endregion --- PROPERTIES ---
        #endregion ------ PUBLIC ----------------------

        #region ------ PRIVATE ---------------------

        #region --- PROPERTIES ---
        private List<SsisDataSourceSsisDbCatalog> m_servers = new List<SsisDataSourceSsisDbCatalog>();
        #endregion --- PROPERTIES ---

        #region --- METHODS ---
        #region ---------------- Overriden ---------------------------------------
        internal override void Generate(DocumentGenerator generator)
        {
            // Header
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("SSISDB Catalog");

            // Servers
            TableDescription<SsisServerContext, SsisDataSourceSsisDbCatalog> serversTable =
                new TableDescription<SsisServerContext, SsisDataSourceSsisDbCatalog>();
            serversTable.Header = "SSISDB Catalog index";
            serversTable.ShowCount = false;
            serversTable.OnEmptyList = string.Empty;
            serversTable.Columns.Add(new TableColumnLinkSsisServerGenerator<SsisDataSourceSsisDbCatalog>(
                                        new TableColumnLinkSsisServerGenerator<SsisDataSourceSsisDbCatalog>.GetLinkedSsisServer(DelegateHelper.GetSelf),
                                        "Server"));

            // No context is passed here, whereas the package index in PackagesGenerator gets an
            // SsisServerContext.
            TableGenerator<SsisServerContext, SsisDataSourceSsisDbCatalog>.GenerateTable(generator, null, this.m_servers, serversTable);

            // One PackagesGenerator is reused for all servers, with its data source reassigned on
            // each pass.
            PackagesGenerator packagesGenerator = new PackagesGenerator();

            foreach (SsisDataSourceSsisDbCatalog source in this.m_servers)
            {
                generator.SetFullProgressText(Resources.PROGRESS_RELOAD_SSIS_DB_CATALOG_METADATA,
                    source.Name);
                // Initialization runs before the source is handed to PackagesGenerator, which
                // returns early when the source's Packages list is null or empty.
                source.InitializeDatasource(generator);
                generator.SetFullProgressInc();

                packagesGenerator.SsisDataSource = source;
                packagesGenerator.Generate(generator);
                // Finalization follows that server's package output and comes before the next
                // server is initialized.
                source.FinalizeDatasource();
            }

        }
        #endregion ---------------- Overriden ---------------------------------------
        #endregion --- METHODS ---
        #endregion ------ PRIVATE ---------------------
    }
}
