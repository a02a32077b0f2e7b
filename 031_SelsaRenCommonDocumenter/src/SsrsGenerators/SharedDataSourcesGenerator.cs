using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItems;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Shared data source generator class used to control shared data sources document.
    /// </summary>
    internal class SharedDataSourcesGenerator : Generator
    {
        /// <summary>
        /// Shared data sources objects to generate.
        /// </summary>
        private List<IDataSource> m_sharedDataSources = null;

        /// <summary>
        /// Generate Shared Data Sources document based on given objects search.
        /// </summary>
        /// <param name="shareDataSources">List of shared data source objects to display.</param>
        public SharedDataSourcesGenerator(List<IDataSource> shareDataSources)
        {
            // The list is kept by reference, so changes the caller makes before Generate runs
            // appear in the output.
            this.m_sharedDataSources = shareDataSources;
        }

        /// <summary>
        /// Generate shared data sources.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            //Add shared data sources element to the log, marking the beginning of its generation
            Logger.Info("Shared data sources generation started");

            // The SSRS heading is written only when no earlier tab has been added, so a document
            // that starts with other content does not get this top heading.
            if (!DocumentGenerator.m_isFirstTabAdded)
            {
                generator.InsertHtml("<h1>" + string.Format("SSRS</h1>"));
            }

            //Generate shared data sources properties table
            GenerateProperties(generator);

            //Generate each data source independently using SharedDataSourceGenerator class
            SharedDataSourceGenerator sharedDataSourceGenerator = new SharedDataSourceGenerator();
            // Per-source sections follow the summary table in list order; an empty list leaves
            // only the summary table with its header row.
            foreach (IDataSource dataSource in this.m_sharedDataSources)
            {
                // A single generator instance is reused, so the source must be set before each
                // Generate call.
                sharedDataSourceGenerator.SetSharedDataSource(dataSource);
                sharedDataSourceGenerator.Generate(generator);
            }

            //Add shared data sources element to the log, marking the completion of its generation
            Logger.Info("Shared data sources generation finished");
        }

        /// <summary>
        /// Generate properties summary table.
        /// </summary>
        /// <param name="generator">Document generator object.</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Set Header style for the shared data sources header
            generator.SetStyle(StyleTypes.Header);

            //Add shared data sources header
            generator.InsertHtml("<h3>Shared data sources</h3>");
            // Written in the header style set above, before the style switches to the secondary
            // header.
            generator.WriteLine("List of all shared data sources");

            //Set style for the shared data source description text
            generator.SetStyle(StyleTypes.SecondaryHeader);

            //Add overview text
            generator.WriteLine("Shared data sources");

            //Set style for the catalog items table caption
            generator.SetStyle(StyleTypes.TableCaption);

            //Define table width description
            WidthDescription[] tableColumnDefinition =
            {
                new WidthDescription(30, true),
                new WidthDescription(40, true),
                new WidthDescription(30, true),
            };

            //Define table width
            generator.StartTable(tableColumnDefinition, new WidthDescription(95, true));

            //Save generator parameters
            generator.SaveStyle();

            //Set header values
            generator.InsertCell();

            //Restore the style for the header
            generator.RestoreStyle();

            // The header cell text is written after RestoreStyle, so it uses the style saved
            // before the table started, not the table body style.
            generator.Write("Name");

            generator.InsertCell();
            generator.Write("Path");

            generator.InsertCell();
            generator.Write("Data source type");
            // EndRow closes the three header cells; each data row below must likewise add exactly
            // three cells to match the three widths of 30, 40 and 30 percent.
            generator.EndRow();

            //Save generator parameters
            generator.SaveStyle();

            //Set style for the whole table
            generator.SetStyle(StyleTypes.Table);

            //Set the name, path and data source type of all shared data sources objects
            foreach (IDataSource sharedDataSource in this.m_sharedDataSources)
            {
                // The style is saved before the table style is set, but it is not restored after
                // the last row.
                generator.InsertCell();
                generator.InsertHyperlink(sharedDataSource.Name);

                generator.InsertCell();
                generator.InsertHyperlink(sharedDataSource.Path);

                generator.InsertCell();
                // Definition is dereferenced here too, so a source without a definition fails in
                // the summary table before its own section is written.
                generator.InsertHyperlink(sharedDataSource.Definition.DataSourceType);

                // One row for each source, in list order with no sorting, matching the order of
                // the sections that follow.
                generator.EndRow();
            }

            generator.EndTable();
            //Write extra white space at the end of the table
            generator.WriteLine(" ");
        }
    }
}
