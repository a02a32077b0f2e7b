/*
 * Writes one SSRS report into the document as a heading with its name, followed in order by a
 * property table, optional element sections, a variables table and a page-information table.
 * SetReport must be called before Generate, because Generate reads the report stored there, and a
 * null report fails at its first use in the log line. The static getters each read one value from
 * the report, its definition or its page settings as text. They are paired with captions as column
 * callbacks in TableDescription tables that TableGenerator renders. Each element section is handed
 * off to its own generator, which receives only that part of the definition.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItems;
using System;
using System.Linq;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Holds one report at a time, so an instance can be reused for another report by calling
    /// SetReport again before the next Generate.
    /// </summary>
    class ReportGenerator : Generator
    {
        /// <summary>
        /// Set only through SetReport and read by Generate and every section method below.
        /// </summary>
        private IReport m_report;

        /// <summary>
        /// Forwards to the private Report method, which stores the given report in m_report; the
        /// parameter name is kept as it stands.
        /// </summary>
        public void SetReport(IReport sharedDataset)
        {
            Report(sharedDataset);
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // This is the first use of m_report, so a missing report throws here, before anything
            // is written to the document.
            Logger.Info(string.Format("Report {0} generation started", m_report.Name));

            // The call order below is the section order in the output; the property table has no
            // heading of its own, so it sits directly under this report-name heading.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml(string.Format("<h4>{0}</h4>", m_report.Name));
            GenerateProperties(generator);
            GenerateReportElements(generator);
            GenerateVariables(generator);
            GeneratePageInformation(generator);

            // A blank line ends the report so the next report's heading does not run into this
            // one.
            generator.WriteLine(" ");

            Logger.Info("Report generation finished");
        }

        /// <summary>
        /// Each getter returns its value as stored, so an absent author yields whatever the
        /// definition holds, with no substitution.
        /// </summary>
        internal static string GetAuthor(IReport report)
        {
            return report.Definition.Author;
        }

        internal static string GetAutoRefresh(IReport report)
        {
            // AutoRefresh is not a string here, so it is converted with ToString; the margins and
            // sizes further down are already strings and pass through unchanged.
            return report.Definition.AutoRefresh.ToString();
        }

        internal static string GetBottomMargin(IReport report)
        {
            return report.Definition.Page.BottomMargin;
        }

        internal static string GetColumns(IReport report)
        {
            // Columns is converted with ToString, unlike ColumnSpacing, which is already text.
            return report.Definition.Page.Columns.ToString();
        }

        internal static string GetColumnSpacing(IReport report)
        {
            return report.Definition.Page.ColumnSpacing;
        }

        internal static string GetDescription(IReport report)
        {
            return report.Definition.Description;
        }

        internal static string GetLeftMargin(IReport report)
        {
            return report.Definition.Page.LeftMargin;
        }

        internal static string GetPageHeight(IReport report)
        {
            return report.Definition.Page.Height;
        }

        internal static string GetPageWidth(IReport report)
        {
            return report.Definition.Page.Width;
        }

        internal static string GetPath(IReport report)
        {
            // Path comes from the catalog item itself rather than from Definition, unlike the
            // other getters.
            return report.Path;
        }

        internal static string GetReportUnitType(IReport report)
        {
            return report.Definition.ReportUnitType;
        }

        internal static string GetRightMargin(IReport report)
        {
            return report.Definition.Page.RightMargin;
        }

        internal static string GetTopMargin(IReport report)
        {
            return report.Definition.Page.TopMargin;
        }

        internal static string GetWidth(IReport report)
        {
            return report.Definition.Width;
        }

        private void GeneratePageInformation(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml(string.Format("<h5>{0}</h5>", "Page information"));

            // Every column pairs a getter with its caption, and the table shows them in the order
            // they are added: height and width first, then the four margins, then the column
            // layout.
            var description = new TableDescription<IReport, IReport>();

            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetPageHeight), "Page height"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetPageWidth), "Page width"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetTopMargin), "Top margin"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetLeftMargin), "Left margin"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetRightMargin), "Right margin"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetBottomMargin), "Bottom margin"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetColumns), "Columns"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetColumnSpacing), "Column spacing"));

            // Renders the described values of the single object m_report; every getter is called
            // on that same report.
            TableGenerator<IReport, IReport>.GeneratePropertyTable(generator, null, m_report, description);

            generator.WriteLine(" ");
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            // Holds the report-level fields; unlike the page-information table, it gets no h5
            // heading, so it reads as part of the report heading block.
            var description = new TableDescription<IReport, IReport>();

            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetAuthor), "Author"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetAutoRefresh), "Auto refresh"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetDescription), "Description"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetPath), "Path"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetReportUnitType), "Report unit type"));
            description.Columns.Add(new TableColumnDataGenerator<IReport, IReport>(new TableColumnDataGenerator<IReport, IReport>.GetStringDataSimple(GetWidth), "Width"));

            TableGenerator<IReport, IReport>.GeneratePropertyTable(generator, null, m_report, description);

            generator.WriteLine(" ");
        }

        private void GenerateReportElements(DocumentGenerator generator)
        {
            // Every block below follows the same pattern and runs only when its option is on and
            // its collection has items. An empty collection adds no heading, no progress text and
            // no progress step. Otherwise it sets progress text from the lowercased section name,
            // report name and path, runs the section generator, then advances progress by one.
            if (generator.Options.SsrsOptions.Parameters)
            {
                if (m_report.Definition.Parameters.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Parameters".ToLower(), m_report.Name, m_report.Path);
                    new ReportParametersGenerator(m_report.Definition.Parameters).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }

            if (generator.Options.SsrsOptions.EmbeddedImages)
            {
                if (m_report.Definition.Images.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Embedded images".ToLower(), m_report.Name, m_report.Path);
                    new ReportEmbeddedImagesGenerator(m_report.Definition.Images).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }

            if (generator.Options.SsrsOptions.DataSources)
            {
                if (m_report.Definition.DataSources.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Data sources".ToLower(), m_report.Name, m_report.Path);
                    new ReportDataSourcesGenerator(m_report.Definition.DataSources).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }

            if (generator.Options.SsrsOptions.Datasets)
            {
                if (m_report.Definition.DataSets.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Datasets".ToLower(), m_report.Name, m_report.Path);
                    new ReportDatasetsGenerator(m_report.Definition.DataSets).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }

            // The header, body and footer checks look at the Items of their section but pass the
            // whole section object, so section properties are documented only when the section has
            // items.
            if (generator.Options.SsrsOptions.PageHeader)
            {
                if (m_report.Definition.PageHeader.Items.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Page header".ToLower(), m_report.Name, m_report.Path);
                    new ReportPageHeaderContentsGenerator(m_report.Definition.PageHeader).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }

            if (generator.Options.SsrsOptions.PageBody)
            {
                if (m_report.Definition.PageBody.Items.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Page body".ToLower(), m_report.Name, m_report.Path);
                    new ReportPageBodyContentGenerator(m_report.Definition.PageBody).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }

            if (generator.Options.SsrsOptions.PageFooter)
            {
                if (m_report.Definition.PageFooter.Items.Any())
                {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SSRS_FILE_FOLDER, "Page footer".ToLower(), m_report.Name, m_report.Path);
                    new ReportPageFooterContentGenerator(m_report.Definition.PageFooter).Generate(generator);
                    generator.SetFullProgressInc();
                }
            }
        }

        /// <summary>
        /// Unlike the element sections, this table is not controlled by an option and is always
        /// written, with just the caption row when the report has no variables.
        /// </summary>
        private void GenerateVariables(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Variables</h5>");
            generator.SetStyle(StyleTypes.TableCaption);
            // Three column widths of 25, 55 and 20, which add up to 100, inside an overall width
            // of 95, for the name, value and write-enabled columns.
            generator.StartTable(new WidthDescription[] { new WidthDescription(25, true), new WidthDescription(55, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
            // The caption style is saved before the first cell and restored right after it, so the
            // caption texts are written in TableCaption style whatever InsertCell changes.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Value");
            generator.InsertCell();
            generator.Write("Write enabled");
            generator.EndRow();
            // Saves the current style before switching to the Table style for the data rows.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // One row per variable, in collection order; name, value and the Writable flag
            // converted to text are each written with InsertHyperlink rather than Write.
            foreach (IVariable variable in m_report.Definition.Variables)
            {
                generator.InsertCell();
                generator.InsertHyperlink(variable.Name);
                generator.InsertCell();
                generator.InsertHyperlink(variable.Value);
                generator.InsertCell();
                generator.InsertHyperlink(variable.Writable.ToString());
                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Only called from SetReport; it replaces any report stored before.
        /// </summary>
        private void Report(IReport sharedDataset)
        {
            m_report = sharedDataset;
        }
    }
}
