using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// The class generates a table with Collumn/Parameter usages
    /// </summary>
    internal class DictionaryItemGenerator
        : Generator
    {
        private const double ICON_COLUMN_WIDTH = 18;
        /// <summary>
        /// Caption of the length column
        /// </summary>
        private const string LENGTH_COLUMN = "Length";
        /// <summary>
        /// Caption of the parent object type column
        /// </summary>
        private const string PARENT_OBJECT_TYPE_COLUMN = "Parent Object Type";
        /// <summary>
        /// Text message structure for section header
        /// </summary>
        private const string SECTION_HEADER_FORMAT = "Usage of {0}";
        /// <summary>
        /// Text message about total counter
        /// </summary>
        private const string TOTAL_COUNTER_MESSAGE = "objects";

        /// <summary>
        /// Database column or parameter usages
        /// </summary>
        private readonly ColumnParameterUsages m_usages;
        private DocumentGenerator m_generator;

        /// <summary>
        /// Creates a new instance of the <see cref="DictionaryItemGenerator"/> class using database column or parameter usages
        /// </summary>
        public DictionaryItemGenerator(ColumnParameterUsages usages)
        {
            m_usages = usages;
        }

        /// <summary>
        /// Generates the documentation artifact against the document generator
        /// </summary>
        /// <param name="documentGenerator">A generator for document context</param>
        internal override void Generate(DocumentGenerator documentGenerator)
        {
            m_generator = documentGenerator;
            GenerateBookmark();
            GenerateTable();
        }

        /// <summary>
        /// Generates section header with bookmark against Aspose.Words document builder
        /// </summary>
        private void GenerateBookmark()
        {
            m_generator.SetStyle(StyleTypes.Header);
            // The bookmark name comes from Link, the same value that the dictionary index uses for
            // its links, so each index row jumps to this header.
            m_generator.StartBookmark(m_usages.Link);
            // The invariant culture formats the header as "Usage of " followed by the name, for
            // example "Usage of CustomerID".
            m_generator.WriteLine(string.Format(CultureInfo.InvariantCulture, SECTION_HEADER_FORMAT, m_usages.Name));
            m_generator.EndBookmark();
            m_generator.WriteLine();
        }

        /// <summary>
        /// Generates column or parameter usages table
        /// </summary>
        private void GenerateTable()
        {
            // No OnEmptyList text is set here, unlike the dictionary index, so an empty usage list
            // gets no custom empty-table message from this class.
            TableDescription<IDatabaseContext<IDatabaseDatasource>, ColumnParameterUsage> table = new
                    TableDescription<IDatabaseContext<IDatabaseDatasource>, ColumnParameterUsage>();

            table.ObjectNameForCounter = TOTAL_COUNTER_MESSAGE;
            table.Header = m_usages.Name;

            table.Columns.Add(new TableColumnLinkSimpleGenerator<ColumnParameterUsage>(
                ColumnParameterUsage.GetParentLink, "Object name"));
            table.Columns.Add(new TableColumnDataGenerator<ColumnParameterUsage>(
                ColumnParameterUsage.GetDescription, "Description"));
            table.Columns.Add(new TableColumnLinkSimpleGenerator<ColumnParameterUsage>(
                ColumnParameterUsage.GetDataTypeLink, "Data type"));
            table.Columns.Add(new TableColumnDataGenerator<ColumnParameterUsage>(
                ColumnParameterUsage.GetLength, LENGTH_COLUMN));
            table.Columns.Add(new TableColumnDataGenerator<ColumnParameterUsage>(
                ColumnParameterUsage.GetParentType, PARENT_OBJECT_TYPE_COLUMN));
            // ColumnParameterUsage.GetType is passed as the value for the "Type" column, so it
            // must be a static member that fits the column generator's delegate, not the inherited
            // instance method object.GetType.
            table.Columns.Add(new TableColumnDataGenerator<ColumnParameterUsage>(
                ColumnParameterUsage.GetType, "Type"));

            // The rows are this name's own Usages, and, as in the index, the context argument is
            // null.
            TableGenerator<IDatabaseContext<IDatabaseDatasource>, ColumnParameterUsage>.GenerateTable(m_generator, null, m_usages.Usages, table);
        }
    }
}
