using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// The class represents a generator of Column/Parameter Names Dictionary
    /// </summary>
    internal class DictionaryGenerator : Generator
    {
        /// <summary>
        /// Text message shown when the table is empty
        /// </summary>
        private const string EMPTY_TABLE_MESSAGE = "No column/parameter names exist";
        private const double ICON_COLUMN_WIDTH = 18;
        /// <summary>
        /// Section header text
        /// </summary>
        private const string SECTION_HEADER = "Column/Parameter Names Dictionary";
        /// <summary>
        /// Dictionary headers text
        /// </summary>
        private const string TABLE_HEADER = "Column/Parameter Names";
        private const string TOTAL_COUNTER_MESSAGE = "column/parameter names";

        /// <summary>
        /// List of columns and parameters usages
        /// </summary>
        private readonly List<ColumnParameterUsages> m_usages;
        private DocumentGenerator m_generator;

        /// <summary>
        /// Creates a new instance of the <see cref="DictionaryGenerator"/> class using Columns/Parameters usages
        /// </summary>
        public DictionaryGenerator(IEnumerable<ColumnParameterUsages> usages)
        {
            // The usages are copied into a list, so the sequence is read only once, at
            // construction.
            m_usages = new List<ColumnParameterUsages>(usages);
        }

        /// <summary>
        /// Generates the document artifact against Aspose.Words document builder
        /// </summary>
        /// <param name="generator">A generator for document context</param>
        internal override void Generate(DocumentGenerator generator)
        {
            m_generator = generator;
            // Blank lines around the header and between items only add spacing in the document.
            m_generator.WriteLine();
            m_generator.SetStyle(StyleTypes.Header);
            m_generator.WriteLine(SECTION_HEADER);
            m_generator.WriteLine();
            // The index table comes before the per-name sections; its links point at the bookmarks
            // that DictionaryItemGenerator creates from each usage's Link.
            GenerateTable();

            //Adds usage of each column/parameter
            foreach (ColumnParameterUsages names in m_usages)
            {
                m_generator.WriteLine();
                m_generator.WriteLine();
                new DictionaryItemGenerator(names).Generate(m_generator);
            }
            m_generator.WriteLine();
            m_generator.WriteLine();
        }

        /// <summary>
        /// Generates Columns/Parameters usages table
        /// </summary>
        private void GenerateTable()
        {
            TableDescription<IDatabaseContext<IDatabaseDatasource>, ColumnParameterUsages> table =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, ColumnParameterUsages>();

            // The index table shows this message when there are no usages, and it counts rows
            // using the "column/parameter names" label.
            table.OnEmptyList = EMPTY_TABLE_MESSAGE;
            table.ObjectNameForCounter = TOTAL_COUNTER_MESSAGE;
            table.Header = TABLE_HEADER;

            table.Columns.Add(new TableColumnLinkSimpleGenerator<ColumnParameterUsages>(
                ColumnParameterUsages.GetLink, Resources.NAME_COLUMN_CAPTION));
            table.Columns.Add(new TableColumnDataGenerator<ColumnParameterUsages>(
                ColumnParameterUsages.GetTotalCount, "Total"));

            // The context argument is null, so the column generators used here work from the usage
            // item alone.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, ColumnParameterUsages>.
                GenerateTable(m_generator, null, m_usages, table);
        }
    }
}
