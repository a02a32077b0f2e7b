/*
 * Wraps a report definition and its filter parameters, and drives a WinForms ReportViewer in local
 * processing mode. The constructor splits the inherited parameters into operation and
 * non-operation groups and sets a pager and a default sort. ShowInViewer loads templates,
 * initializes the database manager, applies filters, rebuilds the report parameter list and binds
 * the event view as data. RefreshEvents repeats only the data step for on-screen use.
 * GetLocalReportForExport runs the same pipeline in export mode against a fresh viewer.
 */
namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using Microsoft.Reporting.WinForms;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using SelsaRen.Comply.Reports.Common;
    using SelsaRen.Comply.Reports.Shared;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Shared.Types.Entities;
    using System.Collections.Generic;
    using System.Linq;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Reports.Common.Enums;
    using System.Data.SqlClient;

    /// <summary>
    /// Represents data model that is responcible for loading data and filtering.
    /// </summary>
    public class CommonReportModel : CommonReport, INotifyPropertyChanged
    {
        public IEnumerable<ParameterValue> ParameterValues_NonOperation { get; set; }
        public IEnumerable<ParameterValue> ParameterValues_Operation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonReportModel"/> class.
        /// </summary>
        /// <param name="connectionString"></param> 
        /// <param name="definition">Definition of the report to be used.</param>
        /// <param name="isExport">should the handlers for table a buttons be added</param>
        public CommonReportModel(string connectionString, CommonDefinition definition, bool isExport, ManagerContext managerContext)
            : base(connectionString, definition, isExport, managerContext)
        { 
            // Where is deferred, so both groups are re-evaluated against Parameters on each
            // enumeration rather than copied now; together they cover every parameter exactly
            // once.
            ParameterValues_NonOperation = Parameters.Where(p => p.ParameterType != ParameterType.Operation);
            ParameterValues_Operation = Parameters.Where(p => p.ParameterType == ParameterType.Operation);

            // Each report starts on page 1 with the configured page size and by default is sorted
            // by start time, newest first.
            Pager = GetPager();
            OrderBy_ColumnType = ColumnType.StartTime;
            OrderBy_Descending = true;
        }

        public Pager GetPager()
        {
            Pager p = new Pager();
            p.RowsPerPage = ReportingConfiguration.Instance.PageSize;
            p.CurrentPage = 1;
            return p;
        }

        public IEnumerable<KeyValuePair<ParameterType, object>> GetParameterAsKeyValuePairs()
        {
            List<KeyValuePair<ParameterType, object>> parameters = new List<KeyValuePair<ParameterType, object>>();
            foreach (var parameter in Parameters)
            {
                // Parameters still at their default, as decided by ParameterValue.IsEmpty, are
                // left out, so only active filters are returned; GetValue makes operation filters
                // yield the selected subset when one exists.
                if (!parameter.IsEmpty())
                {
                    parameters.Add(new KeyValuePair<ParameterType, object>(parameter.ParameterType, parameter.GetValue()));
                }
            }

            return parameters;
        }

        internal LocalReport ShowInViewer(ReportViewer reportViewer, bool isExport)
        {
            // Order matters: the viewer is reset before it is configured, and the manager must
            // exist and the filters must be applied before the event view is bound below.
            LoadTemplates();
            reportViewer.Reset();

            reportViewer.ProcessingMode = ProcessingMode.Local;
            InitializeDbManager();
            PrepareFiltersAndData(isExport, false);

            // The report parameter list is rebuilt from scratch on each call, starting with title
            // and description, so repeated calls do not accumulate entries.
            m_reportParameters.Clear();
            AddReportParameter("ReportTitle", Definition.Title);
            AddReportParameter("ReportDescription", Definition.Description);
            BuildParameterList();

            reportViewer.Visible = true;
            reportViewer.LocalReport.DisplayName = Definition.Name; 

            reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(reportProcessor_SubreportProcessing);

            // For export, the content subreport is nested in a wrapper report that also receives
            // parameters, date/time info and a ParameterSource table; for display, the content
            // definition itself is loaded as the main report.
            if (isExport)
            {
                reportViewer.LocalReport.LoadSubreportDefinition("ContentSubReport", SubreportDefinition.GetStringReader()); 
                reportViewer.LocalReport.LoadReportDefinition(ReportDefinition.GetStringReader());
                AddDateTimeInfo();
                reportViewer.LocalReport.SetParameters(AsWinFormsParameters(GetParameters_WinForms()));
                reportViewer.LocalReport.DataSources.Clear();
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", GetParametersSource())); 
            }
            else
            {
                reportViewer.LocalReport.LoadReportDefinition(SubreportDefinition.GetStringReader());
            }

            // Both modes bind the events under the name EventSource, the same name the subreport
            // handler supplies.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", Manager.EventsView));

            // Export callers render the returned LocalReport themselves, so only on-screen use
            // triggers a refresh.
            if (!isExport)
            {
                reportViewer.RefreshReport();
            }

            return reportViewer.LocalReport;
        }



        public IEnumerable<ReportParameter> GetParameters_WinForms()
        {
            return m_reportParameters.Select(p => new ReportParameter(p.Name, p.Value));
        }

        protected void reportProcessor_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // Matched by case-insensitive prefix; other subreports keep whatever data sources they
            // already have.
            if (e.ReportPath.StartsWith("ContentSubReport", StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                e.DataSources.Add(new ReportDataSource("EventSource", Manager.EventsView));
            }
        }

        public IEnumerable<ReportParameter> AsWinFormsParameters(IEnumerable<ReportParameter> reportParameters)
        {
            // Only the first value of each parameter is kept, so every incoming parameter needs at
            // least one value, and a multi-valued parameter is reduced to one.
            return reportParameters.Select(r => new ReportParameter(r.Name, r.Values[0]));
        }

        protected void OnPropertyChanged(Expression<Func<CommonReportModel, object>> expression)
        {
            OnPropertyChanged(Meta.GetName<CommonReportModel>(expression));
        }

        public IEnumerable<EventView> Events
        {
            get
            {
                if (Manager != null)
                    return Manager.EventsView;
                else
                    return null;
            } 
        }

        public void RefreshEvents()
        {
            // Rebuilds the manager and reapplies filters in non-export mode, then notifies
            // listeners so bindings re-read Events.
            InitializeDbManager();
            PrepareFiltersAndData(false, false);
            OnPropertyChanged(r => r.Events);
        }

        public override object GetLocalReportForExport()
        {
            // A new, unattached viewer is used so export does not touch any on-screen viewer, and
            // no refresh happens in export mode.
            return ShowInViewer(new ReportViewer(), true);
        }
    }
}
