/*
 * Documents a report's data sources as a summary section followed by one detail section per
 * source. Generate first writes an h5 heading, a secondary heading and a four-column table with a
 * caption row and one row per data source. It then reuses a single ReportDataSourceGenerator,
 * handing it each source in turn to write an h6 heading and a property table. The sequence given
 * to the constructor is stored, not copied, and is enumerated twice, so it must yield the same
 * sources in the same order on both passes.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Represents report data sources generator
    /// </summary>
    internal class ReportDataSourcesGenerator : Generator
    {
        #region Fields

        /// <summary>
        /// Set only by the constructor. A null value makes the first foreach throw after the
        /// headings have already been written, and an empty sequence yields a table holding only
        /// its caption row and no detail sections.
        /// </summary>
        private IEnumerable<IDataSource> m_dataSources = null;

        #endregion

        #region Methods

        /// <summary>
        /// Generates data sources properties
        /// </summary>
        /// <param name="generator">The specified document generator</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Generate header
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Data sources</h5>");

            //Generate secondary header
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Data sources");

            //Generate table header
            generator.SetStyle(StyleTypes.TableCaption);

            // Four widths summing to 100, one per caption cell and one per data cell of each row.
            // Adding a column needs a width here, plus a caption cell and a data cell kept in the
            // same order.
            WidthDescription[] colWidths = new WidthDescription[]
                                               {
                                                   new WidthDescription(30, true),
                                                   new WidthDescription(30, true),
                                                   new WidthDescription(20, true),
                                                   new WidthDescription(20, true)
                                               };

            WidthDescription tableWidth = new WidthDescription(95, true);

            generator.StartTable(colWidths, tableWidth);

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");

            generator.InsertCell();
            generator.Write("Referenced data source");

            generator.InsertCell();
            generator.Write("Security type");

            generator.InsertCell();
            generator.Write("Use single transaction");

            generator.EndRow();
            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            //Generate data
            foreach(IDataSource dataSource in m_dataSources)
            {
                generator.InsertCell();
                generator.InsertHyperlink(dataSource.Name);

                generator.InsertCell();
                generator.InsertHyperlink(dataSource.ReferencedDataSource);

                generator.InsertCell();
                generator.InsertHyperlink(dataSource.SecurityType);

                generator.InsertCell();
                // bool.ToString gives "True" or "False" here, whereas the detail section renders
                // the same flag through TableColumnYesNoGenerator.
                generator.InsertHyperlink(dataSource.UseSingleTransaction.ToString());

                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }
        #endregion

        #region ReportDataSourcesGenerator implementation

        /// <summary>
        /// Initializes an instance of report data sources generator
        /// </summary>
        /// <param name="dataSources">The specified report data sources</param>
        public ReportDataSourcesGenerator(IEnumerable<IDataSource> dataSources)
        {
            m_dataSources = dataSources;
        }
        #endregion

        #region Generator overrides

        /// <summary>
        /// Generates report data sources
        /// </summary>
        /// <param name="generator">Base document's generator engine</param>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report data sources generation started");

            GenerateProperties(generator);

            ReportDataSourceGenerator dataSourceGenerator = new ReportDataSourceGenerator();
            //Generate data sources
            foreach(IDataSource dataSource in m_dataSources)
            {
                // The one detail generator holds a single source at a time, so each SetDataSource
                // must come before its Generate call. Generate reads the stored source's Name and
                // would fail on the initial null.
                dataSourceGenerator.SetDataSource(dataSource);
                dataSourceGenerator.Generate(generator);
            }
            Logger.Info("Report data sources generation finished");
        }
        #endregion
    }
}
