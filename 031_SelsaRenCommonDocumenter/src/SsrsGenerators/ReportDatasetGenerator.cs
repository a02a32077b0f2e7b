/*
 * Writes the documentation section for one report dataset: an h6 heading, then a property table, a
 * parameter table, a field table and the query text, in that order. A caller sets the dataset with
 * SetDataset and then calls Generate, and can reuse one instance for many datasets. When the
 * dataset has no inline query, the query text is taken from a shared dataset in
 * DocumentGenerator.SharedDataSets whose file name, without its extension, equals the dataset's
 * name. That lookup stores the found text in a field, and the query output reads that field right
 * after.
 */
using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Holds per-dataset state in two fields, so one instance handles one dataset at a time.
    /// </summary>
    internal class ReportDatasetGenerator : Generator
    {
        /// <summary>
        /// Set only through SetDataset. Every generate method dereferences it, so it must be set
        /// before Generate runs.
        /// </summary>
        IDataSet m_dataset;

        /// <summary>
        /// Written only by IsThereSharedDatasetQuery on a match and read only right after that call
        /// returns true, so a value left over from an earlier dataset is never printed.
        /// </summary>
        string m_query;

        /// <summary>
        /// Replaces the current dataset. The instance is reused by overwriting this field before
        /// each Generate call.
        /// </summary>
        public void SetDataset(IDataSet dataset)
        {
            Dataset(dataset);
        }

        /// <summary>
        /// The sections are written in a fixed order: heading, properties, parameters, fields,
        /// query, then a blank line that separates this dataset from the next one.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info($"Report dataset{m_dataset.Name} generation started");

            generator.SetStyle(StyleTypes.Header);

            generator.InsertHtml($"<h6>{m_dataset.Name}</h6>");

            GenerateProperties(generator);
            GenerateParametersTable(generator);
            GenerateFieldsTable(generator);
            GenerateQuery(generator);

            generator.WriteLine(" ");

            Logger.Info("Report dataset generation finished");
        }

        /// <summary>
        /// Used as a column getter in the property table. It returns an empty string rather than
        /// null when the dataset has no Query.
        /// </summary>
        internal static string GetCommandType(IDataSet dataset)
        {
            if (dataset.Query is null)
            {
                return (string.Empty);
            }

            return (dataset.Query.CommandType);
        }

        internal static string GetDataSourceName(IDataSet dataset)
        {
            if (dataset.Query is null)
            {
                return (string.Empty);
            }

            return (dataset.Query.DataSourceName);
        }

        /// <summary>
        /// Returns an empty string when either Query or Timeout is missing. For example, a Query
        /// with Timeout 30 gives "30", and a Query whose Timeout has no value gives "".
        /// </summary>
        internal static string GetTimeout(IDataSet dataset)
        {
            if (!(dataset.Query is null))
            {
                if (!dataset.Query.Timeout.HasValue)
                {
                    return (string.Empty);
                }

                return (dataset.Query.Timeout.ToString());
            }

            return (string.Empty);
        }

        void Dataset(IDataSet dataset)
        {
            m_dataset = dataset;
        }

        void GenerateFieldsTable(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Fields");

            generator.SetStyle(StyleTypes.TableCaption);

            // Four columns of 25 each fill the table, and the table's own width is given as 95.
            generator.StartTable(new[]
            {
                new WidthDescription(25, true), new WidthDescription(25, true),
                new WidthDescription(25, true), new WidthDescription(25, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Source column");
            generator.InsertCell();
            generator.Write("Data type");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();

            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            foreach (var field in m_dataset.Fields)
            {
                generator.InsertCell();
                generator.InsertHyperlink(field.Name);

                generator.InsertCell();
                generator.InsertHyperlink(field.DataField);

                generator.InsertCell();
                generator.InsertHyperlink(field.TypeName);

                generator.InsertCell();
                // Value may be null, so it is replaced with an empty string before the hyperlink
                // call. The other three field columns are passed as they are.
                generator.InsertHyperlink(field.Value ?? string.Empty);

                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");
        }

        void GenerateParametersTable(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Parameters");

            generator.SetStyle(StyleTypes.Table);

            // Both the null-query case and the empty-parameter case write the same "No parameters"
            // line and return before any table is started.
            if (m_dataset.Query is null)
            {
                generator.WriteLine($"No parameters defined for the {m_dataset.Name} dataset");
                return;
            }

            if (!m_dataset.Query.Parameters.Any())
            {
                generator.WriteLine($"No parameters defined for the {m_dataset.Name} dataset");
                return;
            }

            generator.SetStyle(StyleTypes.TableCaption);

            // A single Name column, since only parameter names are listed.
            generator.StartTable(new[] {new WidthDescription(100, true)}, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.EndRow();

            generator.SaveStyle();

            generator.SetStyle(StyleTypes.Table);

            foreach (var parameter in m_dataset.Query.Parameters)
            {
                generator.InsertCell();
                generator.InsertHyperlink(parameter.Name);
                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");
        }

        void GenerateProperties(DocumentGenerator generator)
        {
            var description = new TableDescription<IDataSet, IDataSet>();

            description.Columns.Add(
                new TableColumnDataGenerator<IDataSet, IDataSet>(
                    new TableColumnDataGenerator<IDataSet, IDataSet>.GetStringDataSimple(GetCommandType),
                    "Command type"));

            description.Columns.Add(
                new TableColumnDataGenerator<IDataSet, IDataSet>(
                    new TableColumnDataGenerator<IDataSet, IDataSet>.GetStringDataSimple(GetDataSourceName),
                    "Data source name"));

            description.Columns.Add(
                new TableColumnDataGenerator<IDataSet, IDataSet>(
                    new TableColumnDataGenerator<IDataSet, IDataSet>.GetStringDataSimple(GetTimeout),
                    "Timeout"));

            // The three columns above become rows of a property table for this one dataset.
            TableGenerator<IDataSet, IDataSet>.GeneratePropertyTable(generator, null, m_dataset,
                description);

            generator.WriteLine(" ");
        }

        void GenerateQuery(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine("Query");

            string query;

            // A dataset without an inline Query may point to a shared dataset, so the shared sets
            // are searched before "No query" is written.
            if (m_dataset.Query is null)
            {
                // This call must come first: it fills m_query on a match, and the next line reads
                // that value.
                if (IsThereSharedDatasetQuery(m_dataset.Name))
                {
                    query = m_query;
                }
                else
                {
                    generator.WriteLine($"No query defined for the {m_dataset.Name} dataset");
                    return;
                }
            }
            else
            {
                query = m_dataset.Query.CommandText;
            }

            GenerateSqlScript(generator, query);
        }

        /// <summary>
        /// Searches the static DocumentGenerator.SharedDataSets list and stops at the first shared
        /// dataset whose name matches the report dataset name. It returns true and stores that
        /// shared dataset's command text in m_query. If nothing matches, m_query is left unchanged.
        /// </summary>
        bool IsThereSharedDatasetQuery(string reportDatasetName)
        {
            foreach (ISharedDataSet i in DocumentGenerator
                .SharedDataSets)
            {
                // The item name is reduced to its file name without an extension before
                // comparison. For example, "/Reports/Sales.rsd" becomes "Sales". The == comparison
                // is ordinal and case-sensitive.
                var name = Path
                    .GetFileNameWithoutExtension(((ICatalogItem)i).Name);

                if (name == reportDatasetName)
                {
                    // This chain dereferences Definition, DataSet and Query without null checks,
                    // so each of them must be present on a matching shared dataset.
                    m_query = i
                        .Definition
                        .DataSet
                        .Query
                        .CommandText;
                    return (true);
                }
            }

            return (false);
        }
    }
}
