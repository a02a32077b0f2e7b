using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using Microsoft.Reporting.WebForms;

namespace SelsaRen.Comply.Reports.Custom
{
    /// <summary>
    /// Custom report built from the landscape page template with the content report as its
    /// subreport, for preview or export.
    /// </summary>
    public partial class CustomReport : ReportBase<ReportDefinition>
    {
        private TemplateProcessor TemplateProcessor { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CustomReport" /> class.
        /// </summary>
        /// <param name="connectionString">
        ///     The connection string.
        /// </param>
        /// <param name="managerContext">
        /// </param>
        /// <param name="definition">
        ///     The report definition.
        /// </param>
        public CustomReport(string connectionString, ReportDefinition definition, bool isExport, ManagerContext managerContext)
            : base(connectionString, managerContext)
        {
            Definition = definition;

            // Together these give embedded resource names such as
            // SelsaRen.Comply.Reports.Shared.Templates.LandscapeTemplate.rdlc; renaming the folder
            // or namespace breaks the lookup.
            string typeNamespace = "SelsaRen.Comply.Reports";
            const string fileDirectoryName = "Shared.Templates";

            ReportDefinition =
                ReadDefinition(string.Format("{0}.{1}.{2}", typeNamespace, fileDirectoryName, "LandscapeTemplate.rdlc"));

            SubreportDefinition =
                ReadDefinition(string.Format("{0}.{1}.{2}", typeNamespace, fileDirectoryName, "ContentReport.rdlc"));

            // The processor must be given the subreport definition before Process runs, because
            // Process builds the columns into it.
            TemplateProcessor = new TemplateProcessor(SubreportDefinition, definition, isExport);

            if (!isExport)
            {
                // The page size is only adjusted for on-screen preview; exports keep the template
                // size.
                TemplateProcessor.UpdatePageSize();
            }

            // Set before Process so the processor can size each output column from its column
            // definition.
            TemplateProcessor.GetColumnWidth = delegate(OutputColumn outputColumn)
                                                   {
                                                       return outputColumn.Column.Width;
                                                   };

            TemplateProcessor.Process();
            
            AddReportParameter("ReportTitle", Titles.Custom);
        }

        /// <summary>
        /// </summary>
        /// <param name="reportViewer"></param>
        /// <param name="pager"></param>
        /// <param name="isExport">
        ///     True if the action triggering this method was "Export",
        ///     False if the action was "Preview" or "Show in Report Viewer".
        /// </param>
        /// <returns></returns>
        public override LocalReport ShowInViewer(ReportViewer reportViewer, Pager pager, bool isExport)
        {
            Pager = pager;

            // Reset clears earlier definitions and data sources, so a reused viewer does not keep
            // the previous report.
            reportViewer.Reset();
            reportViewer.LocalReport.DisplayName = Titles.Custom;
            // Hooked before any definition loads so the subreport gets its data when it renders.
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessing;
           
            if (isExport)
            {
                // On export the subreport is loaded before the main template that refers to it by
                // the name "ContentSubReport".
                reportViewer.LocalReport.LoadSubreportDefinition("ContentSubReport", SubreportDefinition.GetStringReader());
                reportViewer.LocalReport.LoadReportDefinition(ReportDefinition.GetStringReader());

                AddDateTimeInfo();
                reportViewer.LocalReport.SetParameters(GetParameters());
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", m_filterList));
            }
            else
            {
                // Preview renders the content report alone, with no page template, parameters or
                // filter list.
                reportViewer.LocalReport.LoadReportDefinition(SubreportDefinition.GetStringReader());
            }

            // Filters and columns must be set on the events view before it is bound as a data
            // source.
            PrepareFiltersAndData(isExport, false);

            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", Manager.EventsView));

             return reportViewer.LocalReport;
        }

        private List<FilterReportItem> m_filterList = new List<FilterReportItem>();
        private string m_filterList2 = String.Empty;

        /// <summary>
        /// Applies the user's filter to the events view; when only a count is needed, ordering,
        /// column selection and paging are skipped.
        /// </summary>
        public override void PrepareFiltersAndData(bool isExport, bool isOnlyCount)
        {
            // The console's definitions (CustomReportDefinition, run by the central) carry their WHERE text and parameters
            var custom = Definition as CustomReportDefinition;
            if (custom != null)
            {
                AppendFilterRaw(custom.SqlWhereExpression, custom.GetSqlParameters(Manager.ManagerContext));
            }
            else
            {
                var expr = new SqlExpressionGenerator(Definition.Filter, Manager.ManagerContext.CaseSensitive, Manager.ManagerContext.ShowTimeAsUtc, null);

                AppendFilterRaw(expr.Expression, expr.Parameters);
            }

            if (!isOnlyCount)
            {
                SetOrderBy();

                // Only the last set of display columns decides which source expressions are
                // selected, with each event's Id and Operation (the console's before/after details read them);
                // throws when DisplayColumns is empty.
                Manager.EventsView.OutputColumns = Definition.DisplayColumns.Last().Select(c => c.Column.SourceExpression).Concat(new System.Linq.Expressions.Expression<Func<EventView, object>>[] { e => e.Id, e => e.Operation });
                
                if (!isExport)
                {
                    // Export fetches every row; only preview is paged.
                    SetPaging();
                }
            }
        }

        /// <summary>
        ///     Assigns an event source for each found sub detail column.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reportProcessor_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // The subreport gets the same events view as the main report, replacing any data
            // sources it already has.
            if (e.ReportPath.StartsWith("ContentSubReport", StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                e.DataSources.Add(new ReportDataSource("EventSource", Manager.EventsView));
            }
        }

        /// <summary>
        /// Method for setting filter raw string on event view.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="parameters"></param>
        public void AppendFilterRaw(string expression, List<SqlParameter> parameters)
        {
            Manager.EventsView.AppendFilterRaw(expression, parameters);
        }

        public override object GetLocalReportForExport()
        {
            // Uses a new viewer and pager, so export never disturbs an on-screen viewer.
            return ShowInViewer(new ReportViewer(), new Pager(), true);
        }
    }
}
