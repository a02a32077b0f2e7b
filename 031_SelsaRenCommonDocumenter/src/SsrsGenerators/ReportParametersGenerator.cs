/*
 * Writes the Parameters part of a report. It adds a level-five heading and a summary table with
 * one row per parameter, then a detailed section for each parameter from ReportParameterGenerator.
 * The constructor's sequence is enumerated twice, once for the summary rows and once for the
 * detail sections. Both passes list the same parameters in the same order only if the sequence
 * yields the same items each time.
 */
using System.Collections.Generic;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using IParameter = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.IParameter;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generate report parameters documentation
    /// </summary>
    class ReportParametersGenerator : Generator
    {
        /// <summary>
        /// Parameters to document, held exactly as the constructor received them.
        /// </summary>
        IEnumerable<IParameter> m_parameters;

        public ReportParametersGenerator(IEnumerable<IParameter>  parameters)
        {
            m_parameters = parameters;
        }

        /// <summary>
        /// Generation of report parameters
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info(string.Format("Report parameters generation started"));
            // The summary table comes first. Then one ReportParameterGenerator is reused, and
            // SetParameter must run before each Generate because Generate documents whichever
            // parameter was set last.
            GenerateProperties(generator);
            ReportParameterGenerator parameter = new ReportParameterGenerator();
            foreach (var item in m_parameters)
            {
                parameter.SetParameter(item);
                parameter.Generate(generator);
            }
            Logger.Info(string.Format("Report parameters generation finished"));
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml(string.Format("<h5>Parameters</h5>"));
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Parameters");
            generator.SetStyle(StyleTypes.TableCaption);
            // Seven widths, 20+10+20+10+10+10+20 = 100, one for each header cell written below.
            // The 95 is passed separately as the table's own width description.
            generator.StartTable(new[]
            {
                new WidthDescription(20, true),
                new WidthDescription(10, true),
                new WidthDescription(20, true),
                new WidthDescription(10, true),
                new WidthDescription(10, true),
                new WidthDescription(10, true),
                new WidthDescription(20, true)
            }, new WidthDescription(95, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Type");
            generator.InsertCell();
            generator.Write("Prompt");
            generator.InsertCell();
            generator.Write("Nullable");
            generator.InsertCell();
            generator.Write("Allow blank");
            generator.InsertCell();
            generator.Write("Hidden");
            generator.InsertCell();
            generator.Write("Has default value");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);
            // Boolean columns here are written with bool.ToString, so a cell reads "True" or
            // "False". The per-parameter property table formats the same flags through
            // TableColumnYesNoGenerator instead.
            foreach (var parameter in m_parameters)
            {
                generator.InsertCell();
                generator.InsertHyperlink(parameter.Name);
                generator.InsertCell();
                generator.InsertHyperlink(parameter.DataType);
                generator.InsertCell();
                generator.InsertHyperlink(parameter.Prompt);
                generator.InsertCell();
                generator.InsertHyperlink(parameter.Nullable.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(parameter.AllowBlank.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(parameter.Hidden.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(parameter.HasDefaultValue.ToString());
                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }
    }
}
