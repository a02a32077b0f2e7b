/*
 * Writes the Datasets section of a report: a heading, a summary table with one row per dataset,
 * and then a detailed section for each dataset produced by a single reused ReportDatasetGenerator.
 * The dataset sequence is enumerated once for the table and once for the details, so the rows and
 * the detailed sections appear in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal class ReportDatasetsGenerator : Generator
    {
        /// <summary>
        /// Enumerated twice per Generate call, so a lazily built sequence would be evaluated twice.
        /// </summary>
        IEnumerable<IDataSet> m_datasets;

        public ReportDatasetsGenerator(IEnumerable<IDataSet> dataset)
        {
            m_datasets = dataset;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report datasets generation started");

            GenerateProperties(generator);

            // One detail generator serves every dataset. SetDataset overwrites its current dataset
            // before each Generate call.
            var dataset = new ReportDatasetGenerator();

            foreach (var d in m_datasets)
            {
                dataset.SetDataset(d);
                dataset.Generate(generator);
            }

            Logger.Info("Report datasets generation finished");
        }

        void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Datasets</h5>");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Datasets");

            generator.SetStyle(StyleTypes.TableCaption);

            // Column widths are 20, 20, 20, 20, 10 and 10, adding up to 100 across six columns.
            generator.StartTable(new[]
            {
                new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(10, true), new WidthDescription(10, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Referenced dataset");
            generator.InsertCell();
            generator.Write("Data source name");
            generator.InsertCell();
            generator.Write("Command type");
            generator.InsertCell();
            generator.Write("Field count");
            generator.InsertCell();
            generator.Write("Filter count");
            generator.EndRow();

            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            foreach (var d in m_datasets)
            {
                generator.InsertCell();
                generator.InsertHyperlink(d.Name);

                // The cell is always inserted, even when it stays empty, so later values stay in
                // their own columns. A dataset without a shared reference gets a blank "Referenced
                // dataset" cell.
                generator.InsertCell();
                if (!(d.SharedDataSet is null))
                {
                    generator.InsertHyperlink(d.SharedDataSet.SharedDataSetReference);
                }

                generator.InsertCell();
                // DataSourceName and CommandType come from Query, so both cells stay blank when
                // Query is null.
                if (!(d.Query is null))
                {
                    generator.InsertHyperlink(d.Query.DataSourceName);
                }

                generator.InsertCell();
                if (!(d.Query is null))
                {
                    generator.InsertHyperlink(d.Query.CommandType);
                }

                generator.InsertCell();
                // Count() enumerates Fields, and later Filters, to get the totals shown as text,
                // for example "4".
                generator.InsertHyperlink(d.Fields.Count().ToString());

                generator.InsertCell();
                generator.InsertHyperlink(d.Filters.Count().ToString());

                generator.EndRow();
            }

            generator.EndTable();
            generator.RestoreStyle();

            generator.WriteLine(" ");
        }
    }
}
