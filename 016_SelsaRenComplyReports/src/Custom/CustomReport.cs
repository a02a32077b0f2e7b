/*
 * Builds custom audit reports for both the WebForms and the WinForms report viewers. The
 * constructor reads three embedded RDLC templates and lets TemplateProcessor work on the export or
 * the preview template from the definition. It also records ordering and the title parameter.
 * ShowInViewer and ShowInViewerForExport load those templates into a viewer, attach the manager's
 * EventsView and the parameters, and call PrepareFiltersAndData. That call adds the SQL filter,
 * ordering, output columns and, for previews, paging. The SubreportProcessing handlers fill
 * BeforeAfterSubreport on demand, with one query per event id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Reports.Common.Resources;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using Microsoft.Reporting.WebForms;
using WinForms = Microsoft.Reporting.WinForms;

namespace SelsaRen.Comply.Reports.Custom
{
    public class CustomReport : ReportBase<ReportDefinition>
    {
        #region private fields

        /// <summary>
        /// Set by GetLocalReportForExport and read by ShowInViewerForExport, which uses it to
        /// choose a data reader over the enumerable EventsView.
        /// </summary>
        private bool m_isSqlConnectionManuallyManaged;
        List<FilterReportItem> m_filterList = new List<FilterReportItem>();
        string m_filterList2 = string.Empty;
        #endregion

        #region protected properties

        private TemplateProcessor TemplateProcessor { get; set; }
        #endregion

        #region Constructors

        public CustomReport(ReportDefinition definition, bool isExport, ManagerContext managerContext, string username)
            : base(managerContext, username)
        {
            Definition = definition;
            // Only the first OrderBy entry is kept, so the definition must have at least one; an
            // empty OrderBy throws here.
            OrderBy_ColumnType = definition.OrderBy[0].ColumnType;
            OrderBy_Descending = definition.OrderBy[0].Descending;

            const string projectName = "SelsaRen.Comply.Reports";
            const string shared = "Shared.Templates";
            // Template names are resource paths under SelsaRen.Comply.Reports.Shared.Templates,
            // for example SelsaRen.Comply.Reports.Shared.Templates.ExportReport.rdlc. All three
            // are read, whichever main template is handed to TemplateProcessor.
            ExportDefinition = ReadDefinition(string.Format("{0}.{1}.{2}", projectName, shared, "ExportReport.rdlc"));
            PreviewDefinition = ReadDefinition(string.Format("{0}.{1}.{2}", projectName, shared, "PreviewReport.rdlc"));
            BeforeAfterSubreportDefinition = ReadDefinition(string.Format("{0}.{1}.{2}", projectName, shared, "MatrixReport.rdlc"));

            // Export and preview use different main templates, and only the preview has its page
            // size updated.
            if (isExport)
                TemplateProcessor = new TemplateProcessor(ExportDefinition, definition, isExport);
            else
                TemplateProcessor = new TemplateProcessor(PreviewDefinition, definition, isExport);

            if (!isExport)
                TemplateProcessor.UpdatePageSize();

            // Each output column's width is taken directly from its own Column.Width.
            TemplateProcessor.GetColumnWidth = outputColumn => outputColumn.Column.Width;
            TemplateProcessor.Process();

            AddReportParameter("ReportTitle", Titles.Custom);
        }
        #endregion

        #region public methods

        public override LocalReport ShowInViewer(ReportViewer reportViewer, Pager pager, bool isExport, bool isSqlConnectionManuallyManaged)
        {
            // When the caller manages the SQL connection, the existing Manager is reused instead
            // of being initialized here.
            if (!isSqlConnectionManuallyManaged)
                InitializeDbManager(false);

            Pager = pager;

            reportViewer.Reset();
            reportViewer.LocalReport.DisplayName = Titles.Custom;
            // Subscribed after Reset. The handler supplies the BeforeAfterSubreport rows whenever
            // the report renders that subreport.
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessing;

            if (isExport)
            {
                // Export also gets the ParameterSource data, the date and time info and the report
                // parameters; the preview branch sets none of these.
                reportViewer.LocalReport.LoadReportDefinition(ExportDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport", BeforeAfterSubreportDefinition.GetStringReader());
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", Manager.EventsView));
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", m_filterList));
                AddDateTimeInfo();
                reportViewer.LocalReport.SetParameters(GetParameters());
            }
            else
            {
                reportViewer.LocalReport.LoadReportDefinition(PreviewDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport", BeforeAfterSubreportDefinition.GetStringReader());
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", Manager.EventsView));
            }

            // Filtering, ordering and paging are applied to Manager's EventsView after it has been
            // attached as EventSource, with isOnlyCount false.
            PrepareFiltersAndData(isExport, false, Manager);
            return reportViewer.LocalReport;
        }

        public override void PrepareFiltersAndData(bool isExport, bool isOnlyCount, ComplyDbManager manager)
        {
            // A plain ReportDefinition has its filter tree turned into SQL here. A
            // CustomReportDefinition already carries a WHERE expression and builds its own
            // parameters from the manager context.
            if (!(Definition is CustomReportDefinition))
            {
                var filter = new SqlExpressionGenerator(Definition.Filter, Manager.ManagerContext.CaseSensitive, Manager.ManagerContext.ShowTimeAsUtc);
                
                // A null expression means there is no filter, and nothing is appended.
                if (filter.Expression != null)
                {
                    AppendFilterRaw(filter.Expression, filter.Parameters, manager);
                }
            }
            else
            {
                var def = Definition as CustomReportDefinition;
                AppendFilterRaw(def.SqlWhereExpression, def.GetSqlParameters(manager.ManagerContext), manager);
            }

            // Count-only calls need just the filter, so ordering, output columns and paging are
            // skipped. Export skips paging so that all matching rows are returned.
            if (!isOnlyCount)
            {
                SetOrderBy(manager);
                manager.EventsView.OutputColumns = Definition.GetDisplayColumns();
                if (!isExport)
                    SetPaging(manager);
            }
        }

        /// <summary>
        /// Method that will processes datasource, for subreports
        /// </summary>
        void reportProcessor_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // Handles any subreport path that begins with BeforeAfterSubreport, in any letter
            // case; other subreports keep their data sources.
            if (e.ReportPath.StartsWith("BeforeAfterSubreport", System.StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                var entityModel = SqlSettings.GetNewEntityModelContext();
                // The first value of the first subreport parameter must be a Guid string, or
                // Guid.Parse throws FormatException.
                var id = System.Guid.Parse(e.Parameters[0].Values[0]);
                // Every row shares the one event id, so the order is set by RowId and then by
                // RowType descending.
                e.DataSources.Add(new ReportDataSource("BeforeAfterDataSet", entityModel.BeforeAfterChangeMatrixProxyViews.Where(item => item.BeforeAfterEventId == id).OrderBy(item => item.BeforeAfterEventId).ThenBy(item => item.RowId).ThenByDescending(item => item.RowType)));
            }
        }

        /// <summary>
        /// Manually appends filters
        /// </summary>
        public void AppendFilterRaw(string expression, List<SqlParameter> parameters, ComplyDbManager manager)
        {
            manager.EventsView.AppendFilterRaw(expression, parameters);           
        }

        /// <summary>
        /// Stores the flag first because ShowInViewerForExport reads this field, not its own
        /// parameter, when choosing the EventSource. A fresh Pager is passed in, but export skips
        /// paging.
        /// </summary>
        public override object GetLocalReportForExport(bool isSqlConnectionManuallyManaged = false)
        {
            m_isSqlConnectionManuallyManaged = isSqlConnectionManuallyManaged;
            return ShowInViewerForExport(new WinForms.ReportViewer(), new Pager(), true, isSqlConnectionManuallyManaged);
        }

        /// <summary>
        /// Returns the list that export reports bind to ParameterSource.
        /// </summary>
        public IEnumerable GetParametersSource()
        {
            return m_filterList;
        }     

        public override void LoadTemplates()
        {
        }
        #endregion

        #region private methods
        /// <summary>
        /// WinForms counterpart of ShowInViewer. Unlike it, this adds EventSource after
        /// PrepareFiltersAndData and converts m_reportParameters into WinForms.ReportParameter
        /// objects.
        /// </summary>
        public object ShowInViewerForExport(WinForms.ReportViewer reportViewer, Pager pager, bool isExport, bool isSqlConnectionManuallyManaged)
        {
            if (!isSqlConnectionManuallyManaged)
                InitializeDbManager(false);

            Pager = pager;

            reportViewer.Reset();
            reportViewer.LocalReport.DisplayName = Titles.Custom;
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessingWinForms;

            if (isExport)
            {
                reportViewer.LocalReport.LoadReportDefinition(ExportDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport", BeforeAfterSubreportDefinition.GetStringReader());

                AddDateTimeInfo();

                var parameters = m_reportParameters.Select(p => new WinForms.ReportParameter(p.Name, p.Value));
                reportViewer.LocalReport.SetParameters(parameters);
   
                reportViewer.LocalReport.DataSources.Add(new WinForms.ReportDataSource("ParameterSource", m_filterList));
            }
            else
            {
                reportViewer.LocalReport.LoadReportDefinition(PreviewDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport", BeforeAfterSubreportDefinition.GetStringReader());
            }

            PrepareFiltersAndData(isExport, false, Manager);
            // With a manually managed connection, the view is handed over as the reader from
            // GetReader; otherwise the view itself is enumerated. The choice uses
            // m_isSqlConnectionManuallyManaged, which keeps its last value, false by default, when
            // this method is called directly.
            reportViewer.LocalReport.DataSources.Add(new WinForms.ReportDataSource("EventSource", m_isSqlConnectionManuallyManaged ? Manager.EventsView.GetReader() : (IEnumerable)Manager.EventsView));

            return reportViewer.LocalReport;
        }

        /// <summary>
        /// Method that will processes datasource, for subreports
        /// </summary>
        void reportProcessor_SubreportProcessingWinForms(object sender, WinForms.SubreportProcessingEventArgs e)
        {
            // Does the same work as the WebForms handler but builds WinForms data sources.
            if (e.ReportPath.StartsWith("BeforeAfterSubreport", System.StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                var entityModel = SqlSettings.GetNewEntityModelContext();
                var id = System.Guid.Parse(e.Parameters[0].Values[0]);
                e.DataSources.Add(new WinForms.ReportDataSource("BeforeAfterDataSet", entityModel.BeforeAfterChangeMatrixProxyViews.Where(item =>item.BeforeAfterEventId == id).OrderBy(item => item.BeforeAfterEventId).ThenBy(item => item.RowId).ThenByDescending(item => item.RowType)));
            }
        }
        #endregion
    }
}
