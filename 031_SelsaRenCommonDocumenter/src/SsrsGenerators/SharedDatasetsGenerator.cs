/*
 * Writes the Shared datasets chapter. It adds the SSRS top heading when needed, then a summary
 * table with one row per dataset. After that it writes a detailed section for each dataset through
 * one reused SharedDatasetGenerator. The summary rows and the detail sections both follow
 * m_sharedDatasets in list order.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.Interfaces.CatalogItems;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generate shared datasets documentation
    /// </summary>
    class SharedDataSetsGenerator : Generator
    {
        /// <summary>
        /// Datasets to document, held as passed to the constructor.
        /// </summary>
        List<ISharedDataSet> m_sharedDatasets;

        public SharedDataSetsGenerator(List<ISharedDataSet> shareDatasets)
        {
            m_sharedDatasets = shareDatasets;
        }

        /// <summary>
        /// Generation of shared datasets
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info(string.Format("Shared datasets generation started"));
            // Same guard as the reports chapter: the level-one SSRS heading is written only while
            // the static DocumentGenerator.m_isFirstTabAdded is false. Nothing here sets the flag.
            if (!DocumentGenerator.m_isFirstTabAdded)
            {
                generator.InsertHtml("<h1>" + string.Format("SSRS</h1>"));
            }
            GenerateProperties(generator);
            // SetSharedDataset must precede each Generate, because the reused instance documents
            // whichever dataset was set last.
            SharedDatasetGenerator sharedDataset = new SharedDatasetGenerator();
            foreach (var item in m_sharedDatasets)
            {
                sharedDataset.SetSharedDataset(item);
                sharedDataset.Generate(generator);
            }            
            Logger.Info(string.Format("Shared datasets generation finished"));
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Shared datasets</h3>");
            generator.WriteLine("List of all shared datasets");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Shared datasets");
            generator.SetStyle(StyleTypes.TableCaption);
            // The widths 30+30+15+25 = 100 match the four header cells. The 95 is the table-level
            // width description.
            generator.StartTable(new[]
            {
                new WidthDescription(30, true),
                new WidthDescription(30, true),
                new WidthDescription(15, true),
                new WidthDescription(25, true)
            }, new WidthDescription(95, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Path");
            generator.InsertCell();
            generator.Write("Parameter count");
            generator.InsertCell();
            generator.Write("Shared data source reference");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            foreach (var item in m_sharedDatasets)
            {
                generator.InsertCell();
                generator.InsertHyperlink(item.Name);
                generator.InsertCell();
                generator.InsertHyperlink(item.Path);
                generator.InsertCell();
                // The count uses LINQ Count over the query's parameters. A dataset whose query
                // lists three parameters shows "3".
                generator.InsertHyperlink(item.Definition.DataSet.Query.Parameters.Count().ToString());
                generator.InsertCell();
                generator.InsertHyperlink(item.Definition.DataSet.Query.DataSourceName);
                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }
    }
}
