/*
 * Renders the section for one shared dataset. It writes a level-four heading with the dataset's
 * name, then a property table of description, path and data source. A parameters table, a fields
 * table and the query text follow. The caller sets the dataset with SetSharedDataset before
 * calling Generate, so one instance can be reused. Every step reads the stored m_sharedDataset,
 * and all but the heading walk Definition.DataSet, which must therefore be loaded.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generate shared datasets documentation
    /// </summary>
    class SharedDatasetGenerator : Generator
    {
        /// <summary>
        /// Dataset currently being documented; each SetSharedDataset call overwrites it.
        /// </summary>
        ISharedDataSet m_sharedDataset;

        public void SetSharedDataset(ISharedDataSet sharedDataset)
        {
            SharedDataset(sharedDataset);
        }

        /// <summary>
        /// Generation of datasets
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info(string.Format("Shared dataset generation started"));
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + m_sharedDataset.Name + "</h4>");
            // The order of these four calls is the order of the sections under the dataset
            // heading. Each helper ends its part with a blank WriteLine.
            GenerateProperties(generator);
            GenerateParametersTable(generator);
            GenerateFieldsTable(generator);
            GenerateQuery(generator);
            generator.WriteLine(" ");
            Logger.Info(string.Format("Shared dataset generation finished"));
        }

        /// <summary>
        /// Static so it fits the GetStringDataSimple delegate. It follows Definition.DataSet.Query
        /// to the data source name, the same value the shared datasets summary shows under "Shared
        /// data source reference".
        /// </summary>
        internal static string GetDataSource(ISharedDataSet sharedDataset)
        {
            return sharedDataset.Definition.DataSet.Query.DataSourceName;
        }

        internal static string GetDescription(ISharedDataSet sharedDataset)
        {
            return sharedDataset.Description;
        }

        internal static string GetPath(ISharedDataSet sharedDataset)
        {
            return sharedDataset.Path;
        }

        /// <summary>
        /// Writes one row per field with its name, its DataField as the source column and its
        /// TypeName as the data type. The widths 35+35+30 add up to 100 for the three header cells.
        /// </summary>
        private void GenerateFieldsTable(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml(string.Format("<h5>Fields</h5>"));
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[]
    {
                new WidthDescription(35, true),
                new WidthDescription(35, true),
                new WidthDescription(30, true)
            }, new WidthDescription(95, true));
            // The header cells are written between a SaveStyle/RestoreStyle pair taken while
            // TableCaption is active. The style is saved again and switched to Table before the
            // data rows.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Source column");
            generator.InsertCell();
            generator.Write("Data type");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            foreach (var item in m_sharedDataset.Definition.DataSet.Fields)
            {
                generator.InsertCell();
                generator.InsertHyperlink(item.Name);
                generator.InsertCell();
                generator.InsertHyperlink(item.DataField);
                generator.InsertCell();
                generator.InsertHyperlink(item.TypeName);
                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// This table has no empty check, so a query without parameters still gets its heading and
        /// header row. The five equal widths of 20 make 100.
        /// </summary>
        private void GenerateParametersTable(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml(string.Format("<h5>Parameters</h5>"));
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] {
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true)
            }, new WidthDescription(95, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Data type");
            generator.InsertCell();
            generator.Write("Nullable");
            generator.InsertCell();
            generator.Write("Omit from query");
            generator.InsertCell();
            generator.Write("Readonly");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Boolean flags are written with bool.ToString, giving "True" or "False". DbType is
            // written as returned.
            foreach (var item in m_sharedDataset.Definition.DataSet.Query.Parameters)
            {
                generator.InsertCell();
                generator.InsertHyperlink(item.Name);
                generator.InsertCell();
                generator.InsertHyperlink(item.DbType);
                generator.InsertCell();
                generator.InsertHyperlink(item.Nullable.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(item.OmitFromQuery.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(item.ReadOnly.ToString());
                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Three string columns, each binding a header text to one static getter. The Add order is
        /// the order the properties appear in the table.
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            var columnsDescription = new TableDescription<ISharedDataSet, ISharedDataSet>();
            columnsDescription.Columns.Add(new TableColumnDataGenerator<ISharedDataSet, ISharedDataSet>(new TableColumnDataGenerator<ISharedDataSet, ISharedDataSet>.GetStringDataSimple(GetDescription), "Description"));
            columnsDescription.Columns.Add(new TableColumnDataGenerator<ISharedDataSet, ISharedDataSet>(new TableColumnDataGenerator<ISharedDataSet, ISharedDataSet>.GetStringDataSimple(GetPath), "Path"));
            columnsDescription.Columns.Add(new TableColumnDataGenerator<ISharedDataSet, ISharedDataSet>(new TableColumnDataGenerator<ISharedDataSet, ISharedDataSet>.GetStringDataSimple(GetDataSource), "Data source"));
            TableGenerator<ISharedDataSet, ISharedDataSet>.GeneratePropertyTable(generator, null, m_sharedDataset, columnsDescription);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// The query's CommandText goes to the inherited GenerateSqlScript under its own level-five
        /// heading.
        /// </summary>
        private void GenerateQuery(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml(string.Format("<h5>Query</h5>"));
            GenerateSqlScript(generator, m_sharedDataset.Definition.DataSet.Query.CommandText);
        }

        private void SharedDataset(ISharedDataSet sharedDataset)
        {
            m_sharedDataset = sharedDataset;
        }
    }
}
