using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Ssis;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    /// <summary>
    /// Document SSIS packages from file system
    /// </summary>
    internal class SsisFileSystemGenerator : Generator
    {
        private List<SsisDataSourceFileSystem> servers = new List<SsisDataSourceFileSystem>();

        /// <summary>
        /// Servers to generate
        /// </summary>
        public List<SsisDataSourceFileSystem> Servers
        {
            set { servers = value; }
        }

        /// <summary>
        /// Generate SSIS server list and all SSIS servers
        /// </summary>
        /// <param name="generator">Doc generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            PackagesGenerator packagesGenerator = new PackagesGenerator();

            foreach (SsisDataSourceFileSystem server in servers)
            {
                // Each data source is initialised just before its packages are written and
                // finalised straight after, so only one is open at any time.
                server.InitializeDatasource(generator);

                // Progress moves forward once per data source.
                generator.SetFullProgressInc();
                packagesGenerator.SsisDataSource = server;
                packagesGenerator.Generate(generator);

                server.FinalizeDatasource();
            }
        }
    }
}
