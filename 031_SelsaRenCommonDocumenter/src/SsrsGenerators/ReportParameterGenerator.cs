/*
 * Renders the documentation section for one report parameter. It writes a level-six heading with
 * the parameter's name, then a property table, then a default-values table when the parameter has
 * defaults. The caller stores the parameter with SetParameter and then calls Generate, so one
 * instance can be reused for many parameters. Generate reads m_parameter.Name first, so calling it
 * before any parameter is set ends in a null reference. The static getters each return one
 * IParameter property unchanged, so they can be wrapped in the column generators' delegate types.
 */
using System.Linq;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using IParameter = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.IParameter;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generate report parameter documentation
    /// </summary>
    class ReportParameterGenerator : Generator
    {
        /// <summary>
        /// Parameter currently being documented. Each SetParameter call replaces it, and Generate
        /// and both private table builders read it.
        /// </summary>
        IParameter m_parameter;

        /// <summary>
        /// Only stores the parameter for the next Generate call; it writes nothing and checks
        /// nothing.
        /// </summary>
        public void SetParameter(IParameter parameter)
        {
            Parameter(parameter);
        }

        /// <summary>
        /// Generation of report parameters
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report parameter" + m_parameter.Name + " generation started");
            // Header style is set before the heading HTML. Each helper then sets its own styles,
            // so the order of the two helper calls below is the order of the sections in the
            // output.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h6>" + m_parameter.Name + "</h6>");
            GenerateProperties(generator);
            GenerateDefaultValuesProperties(generator);
            generator.WriteLine(" ");
            Logger.Info(string.Format("Report parameter generation finished"));
        }

        /// <summary>
        /// Static so it can be passed as a GetBooleanValueSimple delegate in GenerateProperties.
        /// The getters below follow the same pattern for the other columns.
        /// </summary>
        internal static bool GetAllowBlank(IParameter parameter)
        {
            return parameter.AllowBlank;
        }

        internal static bool GetAllowMultipleValues(IParameter parameter)
        {
            return parameter.AllowMultipleValues;
        }

        internal static string GetDataType(IParameter parameter)
        {
            return parameter.DataType;
        }

        internal static bool GetHasDefaultValue(IParameter parameter)
        {
            return parameter.HasDefaultValue;
        }

        internal static bool GetHidden(IParameter parameter)
        {
            return parameter.Hidden;
        }

        internal static string GetName(IParameter parameter)
        {
            return parameter.Name;
        }

        internal static bool GetNullable(IParameter parameter)
        {
            return parameter.Nullable;
        }

        internal static string GetPrompt(IParameter parameter)
        {
            return parameter.Prompt;
        }

        internal static bool GetUsedInQuery(IParameter parameter)
        {
            return parameter.UsedInQuery;
        }

        /// <summary>
        /// The early return leaves out the whole section, heading included, when DefaultValues is
        /// empty. A parameter without defaults therefore gets only its property table.
        /// </summary>
        private void GenerateDefaultValuesProperties(DocumentGenerator generator)
        {
            //skip generation if no default values
            if (!m_parameter.DefaultValues.Any())
            {
                return;
            }

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Default value(s)");

            generator.SetStyle(StyleTypes.TableCaption);
            // The column widths 30 and 70 add up to 100 and match the two header cells written
            // below. The separate 95 is the table-level width description.
            generator.StartTable(new[]
            {
                new WidthDescription(30, true),
                new WidthDescription(70, true)
            }, new WidthDescription(95, true));
            // The Property and Value header cells are written between a SaveStyle/RestoreStyle
            // pair taken while TableCaption is active. The style is then saved again and switched
            // to Table for the data rows.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Property");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // Row label counter, incremented before use. With defaults "a" and "b", the rows read
            // "Item value 1" / a and "Item value 2" / b.
            var No = 0;
            foreach (var item in m_parameter.DefaultValues)
            {
                No++;
                generator.InsertCell();
                generator.InsertHyperlink(string.Format("Item value {0}", No));
                generator.InsertCell();
                generator.InsertHyperlink(item);
                generator.EndRow();
            }
            generator.EndTable();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Generate report parameter properties
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            // Nine column descriptors, each pairing a header text with a static getter. Boolean
            // properties go through TableColumnYesNoGenerator and strings through
            // TableColumnDataGenerator, and the order of the Add calls sets the order of the rows.
            var columnsDescription = new TableDescription<IParameter, IParameter>();
            columnsDescription.Columns.Add(new TableColumnYesNoGenerator<IParameter, IParameter>(new TableColumnYesNoGenerator<IParameter, IParameter>.GetBooleanValueSimple(GetAllowBlank), "Allow blank"));
            columnsDescription.Columns.Add(new TableColumnYesNoGenerator<IParameter, IParameter>(new TableColumnYesNoGenerator<IParameter, IParameter>.GetBooleanValueSimple(GetAllowMultipleValues), "Allow multiple values"));
            columnsDescription.Columns.Add(new TableColumnDataGenerator<IParameter, IParameter>(new TableColumnDataGenerator<IParameter, IParameter>.GetStringDataSimple(GetDataType), "Data type"));
            columnsDescription.Columns.Add(new TableColumnYesNoGenerator<IParameter, IParameter>(new TableColumnYesNoGenerator<IParameter, IParameter>.GetBooleanValueSimple(GetHasDefaultValue), "Has default value"));
            columnsDescription.Columns.Add(new TableColumnYesNoGenerator<IParameter, IParameter>(new TableColumnYesNoGenerator<IParameter, IParameter>.GetBooleanValueSimple(GetHidden), "Hidden"));
            columnsDescription.Columns.Add(new TableColumnDataGenerator<IParameter, IParameter>(new TableColumnDataGenerator<IParameter, IParameter>.GetStringDataSimple(GetName), "Name"));
            columnsDescription.Columns.Add(new TableColumnYesNoGenerator<IParameter, IParameter>(new TableColumnYesNoGenerator<IParameter, IParameter>.GetBooleanValueSimple(GetNullable), "Nullable"));
            columnsDescription.Columns.Add(new TableColumnDataGenerator<IParameter, IParameter>(new TableColumnDataGenerator<IParameter, IParameter>.GetStringDataSimple(GetPrompt), "Prompt"));
            columnsDescription.Columns.Add(new TableColumnYesNoGenerator<IParameter, IParameter>(new TableColumnYesNoGenerator<IParameter, IParameter>.GetBooleanValueSimple(GetUsedInQuery), "Used in query"));
            TableGenerator<IParameter, IParameter>.GeneratePropertyTable(generator, null, m_parameter, columnsDescription);
            generator.WriteLine(" ");
        }

        private void Parameter(IParameter parameter)
        {
            m_parameter = parameter;
        }
    }
}
