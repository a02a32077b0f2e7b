/*
 * Writes the Reports chapter. It adds the SSRS top heading when no first tab has been added yet,
 * then a summary table of report names and descriptions. After that it writes a section for each
 * report through one reused ReportGenerator. Both the summary and the per-report loop follow
 * m_reports in list order.
 */
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader.Interfaces.CatalogItems;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generate reports documentation
    /// </summary>
    class ReportsGenerator : Generator
    {
        List<IReport> m_reports;

        public ReportsGenerator(List<IReport> reports)
        {
            m_reports = reports;
        }

        /// <summary>
        /// Generation of reports
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info(string.Format("Reports generation started"));
            // The level-one SSRS heading is written only while the static
            // DocumentGenerator.m_isFirstTabAdded flag is false. This class reads the flag but
            // never sets it.
            if (!DocumentGenerator.m_isFirstTabAdded)
            {
                generator.InsertHtml("<h1>" + string.Format("SSRS</h1>"));
            }
            GenerateProperties(generator);
            // One ReportGenerator serves all reports, so SetReport must run before each Generate
            // for it to document the current list item.
            ReportGenerator report = new ReportGenerator();
            foreach (var item in m_reports)
            {
                report.SetReport(item);
                report.Generate(generator);
            }            
            Logger.Info(string.Format("Reports generation finished"));
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Reports</h3>");
            generator.WriteLine("List of all reports");
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Reports");
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[]
            {
                new WidthDescription(30, true),
                new WidthDescription(70, true)
            }, new WidthDescription(95, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Description");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            foreach (var report in m_reports)
            {
                generator.InsertCell();
                generator.InsertHyperlink(report.Name);
                generator.InsertCell();
                // The description comes through report.Definition, so every report in the list
                // needs a loaded definition to fill this row.
                generator.InsertHyperlink(report.Definition.Description);
                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }
    }
}
