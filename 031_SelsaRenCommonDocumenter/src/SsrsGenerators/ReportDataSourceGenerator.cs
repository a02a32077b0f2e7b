using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Represents report data source generator
    /// </summary>
    internal class ReportDataSourceGenerator : Generator
    {
        #region Fields

        /// <summary>
        /// Holds the one data source the next Generate call writes. It stays null until
        /// SetDataSource runs, and Generate dereferences it without a check.
        /// </summary>
        private IDataSource m_dataSource = null;

        #endregion

        #region Methods

        /// <summary>
        /// Gets data source name
        /// </summary>
        /// <param name="dataSource">The specified report data source</param>
        /// <returns>Data source name</returns>
        internal static string GetName(IDataSource dataSource)
        {
            // Passed to the table as a delegate, so its signature must match GetStringDataSimple.
            string ret = dataSource.Name;

            return ret;
        }

        /// <summary>
        /// Gets referenced data source
        /// </summary>
        /// <param name="dataSource">The specified report data source</param>
        /// <returns>Referenced data source</returns>
        internal static string GetReferencedDataSource(IDataSource dataSource)
        {
            // Returned as is. Whatever the table does with a null name, string or empty string is
            // up to the table generator.
            string ret = dataSource.ReferencedDataSource;

            return ret;
        }

        /// <summary>
        /// Gets the security type
        /// </summary>
        /// <param name="dataSource">The specified report data source</param>
        /// <returns>The security type</returns>
        internal static string GetSecurityType(IDataSource dataSource)
        {
            // Matches the "Security type" column. The summary table in ReportDataSourcesGenerator
            // reads the same property directly.
            string ret = dataSource.SecurityType;

            return ret;
        }

        /// <summary>
        /// Gets the single transaction state
        /// </summary>
        /// <param name="dataSource">The specified report data source</param>
        /// <returns>The single transaction state</returns>
        internal static bool GetUseSingleTransaction(IDataSource dataSource)
        {
            // Returns a bool so TableColumnYesNoGenerator can render it as yes or no, unlike the
            // summary table's ToString.
            bool ret = dataSource.UseSingleTransaction;

            return ret;
        }


        /// <summary>
        /// Sets data source
        /// </summary>
        /// <param name="dataSource">The specified data source</param>
        private void DataSource(IDataSource dataSource)
        {
            // Replaces the previous data source, which lets one generator instance be reused
            // across a loop.
            m_dataSource = dataSource;
        }

        /// <summary>
        /// Generates data source properties
        /// </summary>
        /// <param name="generator">The specified document generator</param>
        private void GenerateProperties(DocumentGenerator generator)
        {
            //Table column generators
            TableDescription<IDataSource, IDataSource> tableGenerator = new TableDescription<IDataSource, IDataSource>();

            // The columns are added in the order they appear in the property table: name,
            // reference, security, transaction.
            tableGenerator.Columns.Add(new TableColumnDataGenerator<IDataSource,
                                       IDataSource>(
                                           new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(
                                               ReportDataSourceGenerator.GetName), "Name"));

            tableGenerator.Columns.Add(new TableColumnDataGenerator<IDataSource,
                                       IDataSource>(
                                           new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(
                                               ReportDataSourceGenerator.GetReferencedDataSource), "Referenced data source"));

            tableGenerator.Columns.Add(new TableColumnDataGenerator<IDataSource,
                                       IDataSource>(
                                           new TableColumnDataGenerator<IDataSource, IDataSource>.GetStringDataSimple(
                                               ReportDataSourceGenerator.GetSecurityType), "Security type"));

            // Uses the yes/no column type rather than a string column because the value is
            // boolean.
            tableGenerator.Columns.Add(new TableColumnYesNoGenerator<IDataSource,
                                       IDataSource>(
                                           new TableColumnYesNoGenerator<IDataSource, IDataSource>.GetBooleanValueSimple(
                                               ReportDataSourceGenerator.GetUseSingleTransaction), "Use single transaction"));

            //Generate properties
            TableGenerator<IDataSource, IDataSource>.GeneratePropertyTable(generator, null, m_dataSource,
                                                                           tableGenerator);

            // A blank line separates the table from what follows. Generate writes a second one
            // after it.
            generator.WriteLine(" ");
        }

        #endregion

        #region ReportDataSourceGenerator implementation

        /// <summary>
        /// Sets data source
        /// </summary>
        /// <param name="dataSource">The specified report data source</param>
        public void SetDataSource(IDataSource dataSource)
        {
            // This is the public entry point. The parent generator calls it before each Generate
            // on a shared instance.
            DataSource(dataSource);
        }
        #endregion

        #region Generator overrides

        /// <summary>
        /// Generates report data source
        /// </summary>
        /// <param name="generator">Base document's generator engine</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // m_dataSource must have been set first, or this line throws on the null field.
            Logger.Info("Report data source " + m_dataSource.Name + " generation started");

            //Generate header
            generator.SetStyle(StyleTypes.Header);
            // The name is concatenated into HTML without encoding, so markup characters in a name
            // reach the document as is.
            generator.InsertHtml("<h6>" + m_dataSource.Name + "</h6>");

            // The properties come after the header, so the table sits under this data source's
            // heading.
            GenerateProperties(generator);

            generator.WriteLine(" ");

            Logger.Info("Report data source generation finished");
        }
        #endregion
    }
}
