/*
 * Writes the package section for one SSIS data source: a bookmarked "Package index" header, a
 * table giving a link and the path for each package, and then the full documentation of each
 * package in turn. Each package is reloaded, documented through a PackageGenerator built on a new
 * SsisPackageContext, and finalized before the next one, with a full-progress tick after reloading
 * and after documenting. The data source must be assigned through the write-only SsisDataSource
 * property before Generate runs; without it, or with no packages, nothing is written.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Ssis;
using static SelsaRen.Common.Documenter.Classes.StatusReporting;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    internal class PackagesGenerator : Generator
    {
        /// <summary>
        /// Set by the caller before each Generate call; one instance can serve several data sources
        /// by reassigning it between calls.
        /// </summary>
        private SsisDataSource ssisDataSource;
        internal SsisDataSource SsisDataSource
        {
            set
            {
                ssisDataSource = value;
            }
        }

        #region Methods

        #region ---------------- Overriden ---------------------------------------
        internal override void Generate(DocumentGenerator generator)
        {
            #region Check
            if (ssisDataSource == null || ssisDataSource.Packages== null || ssisDataSource.Packages.Count == 0)
            {
                return;
            }
            #endregion Check

            #region Package index
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(ssisDataSource);
            generator.WriteLine("Package index");
            generator.EndBookmark();

            // Package index
            TableDescription<SsisServerContext, SsisPackage> packageIndexTable =
                new TableDescription<SsisServerContext, SsisPackage>();
            packageIndexTable.Header = "Package index";
            packageIndexTable.ShowCount = false;
            packageIndexTable.TableWidth = new WidthDescription(95, true);

            packageIndexTable.Columns.Add(new TableColumnLinkSsisPackageGenerator<SsisPackage>(
                new TableColumnLinkSsisPackageGenerator<SsisPackage>.GetLinkedSsisServer(DelegateHelper.GetSelf),
                                "Package"));
            packageIndexTable.Columns.Add(new TableColumnDataGenerator<SsisServerContext, SsisPackage>(
                new TableColumnDataGenerator<SsisServerContext, SsisPackage>.GetStringDataSimple(DelegateHelper.GetPackagePath),
                "Package path"));

            // The index is built from the package list before any package is reloaded, so it uses
            // the metadata already held by each SsisPackage.
            TableGenerator<SsisServerContext, SsisPackage>.GenerateTable(generator,
                new SsisServerContext(ssisDataSource),
                ssisDataSource.Packages,
                packageIndexTable);
            #endregion Package index

            // Partial progress is sized at twelve steps per package, so 3 packages give 36.
            Progress.Status.InitPartial(12 * ssisDataSource.Packages.Count);

            foreach(SsisPackage ssisPackage in this.ssisDataSource.Packages)
            {
                generator.SetFullProgressText(Resources.PROGRESS_RELOAD_PACKAGE_METADATA,
                    ssisPackage.Name, ssisDataSource.Name);
                // Metadata is reloaded before PackageGenerator reads the package.
                this.ssisDataSource.InitializePackage(ssisPackage);
                generator.SetFullProgressInc();

                generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_PACKAGE,
                    ssisPackage.Name, ssisDataSource.Name);
                PackageGenerator packageGenerator = new PackageGenerator(new SsisPackageContext(this.ssisDataSource, ssisPackage));
                packageGenerator.Generate(generator);
                generator.SetFullProgressInc();
                // The generator's context is cleared and the package finalized right after its
                // output is written, before the next package starts.
                packageGenerator.Context = null;
                this.ssisDataSource.FinalizePackage(ssisPackage);
            }
            // One overall progress step is recorded per data source, after all its packages.
            Progress.Status.NextOverall("Documented packages on: " + ssisDataSource.Key);
        }
        #endregion ---------------- Overriden ---------------------------------------

        #endregion /Methods

    }
}
