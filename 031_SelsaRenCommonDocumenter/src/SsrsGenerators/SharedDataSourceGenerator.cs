using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItems;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// A shared data source object generator.
    /// </summary>
    internal class SharedDataSourceGenerator : Generator
    {
        /// <summary>
        /// The shared data source object to generate.
        /// </summary>
        private IDataSource m_sharedDataSource;

        /// <summary>
        /// Sets the shared data source.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        public void SetSharedDataSource(IDataSource sharedDataSource)
        {
            // Stores the source for the next Generate call, so one generator instance can be
            // reused for every shared data source in turn.
            SharedDataSource(sharedDataSource);
        }

        /// <summary>
        /// Generates a given object using a given generator.
        /// </summary>
        /// <param name="generator">Generator to use for generating the given object.</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Add the shared data source element to the log, marking the beginning of its generation
            Logger.Info("Shared data source generation started");

            // Set the style for the shared data source header
            generator.SetStyle(StyleTypes.Header);

            // Add the shared data source header
            generator.InsertHtml("<h4>" + System.Net.WebUtility.HtmlEncode(m_sharedDataSource.Name) + "</h4>");

            // Create a table description for the shared data source data
            var tableDescription = new TableDescription<IDataSource, IDataSource>();

            // Add connection method column data
            tableDescription.Columns.Add(new TableColumnDataGenerator<IDataSource, IDataSource>(
                new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(GetConnectionMethod), "Connection method"));

            // Add connection string column data
            tableDescription.Columns.Add(new TableColumnDataGenerator<IDataSource, IDataSource>(
                new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(GetConnectionString), "Connection string"));

            // Add data source type column data
            tableDescription.Columns.Add(new TableColumnDataGenerator<IDataSource, IDataSource>(
                new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(GetDataSourceType), "Data source type"));

            // Add description column data
            tableDescription.Columns.Add(new TableColumnDataGenerator<IDataSource, IDataSource>(
                new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(GetDescription), "Description"));

            // Add is enabled column data
            tableDescription.Columns.Add(new TableColumnYesNoGenerator<IDataSource, IDataSource>(
                new TableColumnYesNoGenerator<IDataSource, IDataSource>.GetBooleanValueSimple(GetIsEnabled), "Is enabled"));

            // Add path column data
            tableDescription.Columns.Add(new TableColumnDataGenerator<IDataSource, IDataSource>(
                new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(GetPath), "Path"));

            // Generate the shared data source properties table
            TableGenerator<IDataSource, IDataSource>.GeneratePropertyTable(generator, null, m_sharedDataSource, tableDescription);

            // Write extra white space after the shared data source
            generator.WriteLine(" ");

            // Add the data source element to the log, marking the completion of its generation
            Logger.Info("Shared data source generation finished");
        }

        /// <summary>
        /// Gets the connection method.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        internal static string GetConnectionMethod(IDataSource sharedDataSource)
        {
            // Dereferences Definition without a check, so a data source with no definition throws
            // here while its property table is being built.
            return sharedDataSource.Definition.ConnectionMethod;
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        internal static string GetConnectionString(IDataSource sharedDataSource)
        {
            // Returned as held on the data source; the table writes whatever text the connection
            // string contains.
            return sharedDataSource.Definition.ConnectionString;
        }

        /// <summary>
        /// Gets the type of the shared data source.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        internal static string GetDataSourceType(IDataSource sharedDataSource)
        {
            // Also feeds the Data source type column of the summary table, so both places show the
            // same value.
            return sharedDataSource.Definition.DataSourceType;
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        internal static string GetDescription(IDataSource sharedDataSource)
        {
            // Description is read from the catalog item itself rather than from its Definition,
            // unlike the connection getters.
            return sharedDataSource.Description;
        }

        /// <summary>
        /// Gets the is enabled value.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        internal static bool GetIsEnabled(IDataSource sharedDataSource)
        {
            // Rendered by the yes/no column generator, so this boolean becomes a yes or no cell
            // rather than raw text.
            return sharedDataSource.Definition.IsEnabled;
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        internal static string GetPath(IDataSource sharedDataSource)
        {
            // Path comes from the catalog item, not from Definition, and is also shown in the
            // summary table.
            return sharedDataSource.Path;
        }

        /// <summary>
        /// Sets the shared data source.
        /// </summary>
        /// <param name="sharedDataSource">The shared data source.</param>
        private void SharedDataSource(IDataSource sharedDataSource)
        {
            // Replaces any earlier source; Generate always documents the most recently set one.
            m_sharedDataSource = sharedDataSource;
        }
    }
}
