/*
 * Builds a report model on top of CommonReport: it sorts the filter parameters into operation,
 * event-source and other groups, and sets a default pager and sort order from the definition. Load
 * and RefreshEvents both set up the database manager and prepare filters and data, and Events
 * exposes the manager's event view. GetWinFormsLocalReport loads templates, prepares the data,
 * rebuilds the report parameters, and loads the main and before/after subreport definitions into a
 * local viewer. It then binds the event data and parameter sources and hooks subreport processing,
 * which queries change rows by event ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Shared;
using Microsoft.Reporting.WinForms;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Data;
using System.ComponentModel;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using System.Windows.Forms;

namespace SelsaRen.Comply.Reports.Common
{    
    /// <summary>
    /// Exposes filter groups, event data and a ready local report, and raises property-change
    /// notifications.
    /// </summary>
    public class CommonReportModel : CommonReport, INotifyPropertyChanged, IReportModelBase
    {
        /// <summary> 
        /// For hosted report viewer, sql connection is being managed by report viewer 
        /// (which is in a separate process) 
        /// For local report viewer, sql connection is being manually managed 
        /// </summary> 
        private bool m_isSqlConnectionManuallyManaged;

        public List<ParameterValue> ParameterValues_NonOperation { get; set; }

        public List<ParameterValue> ParameterValues_Operation { get; set; }

        public List<ParameterValue> ParameterValues_Other { get; set; }

        public bool HasOtherParameters
        {
            get
            {
                return ParameterValues_Other.Count > 0;
            }
        }

        #region Ctor 

        public CommonReportModel(CommonDefinition definition, bool isExport, ManagerContext managerContext, string username)
            : base(definition, isExport, managerContext, username)
        {

            // Each parameter lands in exactly one list: Operation goes to
            // ParameterValues_Operation, EventSource to ParameterValues_Other, and every other
            // type, such as StartTime, to ParameterValues_NonOperation.
            ParameterValues_NonOperation = Parameters.Where(p => p.ParameterType != ParameterType.Operation && !(p.ParameterType == ParameterType.EventSource)).ToList();
            ParameterValues_Operation = Parameters.Where(p => p.ParameterType == ParameterType.Operation && !(p.ParameterType == ParameterType.EventSource)).ToList();
            ParameterValues_Other = Parameters.Where(p => p.ParameterType == ParameterType.EventSource).ToList();

            //Default pager 
            this.Pager = GetPager();
            // The definition must have at least one OrderBy entry, or this indexing throws; only
            // the first entry sets the initial sort.
            OrderBy_ColumnType = definition.OrderBy[0].ColumnType;
            OrderBy_Descending = definition.OrderBy[0].Descending;
        }
        #endregion

        public Pager GetPager()
        {
            // Paging starts on page 1, with the page size taken from the reporting configuration.
            return new Pager() { RowsPerPage = ReportingConfiguration.Instance.PageSize, CurrentPage = 1 };
        }

        /// <summary> 
        /// Returns parameter filter values. Implementing an interface is required because report parameters are passed 
        /// across AppDomains 
        /// </summary> 
        public IEnumerable<KeyValuePair<ParameterType, object>> GetParameterAsKeyValuePairs()
        {
            List<KeyValuePair<ParameterType, object>> parameterInfo = new List<KeyValuePair<ParameterType, object>>();

            // Only non-empty filters are passed on; for example, a StartTime filter whose Period
            // has neither date set is skipped.
            foreach (ParameterValue parameter in Parameters)
            {
                if (!parameter.IsEmpty())
                {
                    // GetValue returns the selected operations for an Operation filter and the raw
                    // Value for any other type.
                    parameterInfo.Add(new KeyValuePair<ParameterType, object>(parameter.ParameterType, parameter.GetValue()));
                }
            }

            return parameterInfo;
        }
        public void Load()
        {
            InitializeDbManager(false);
            PrepareFiltersAndData(false, false, Manager);
        }
        public IEnumerable<ReportParameter> GetParameters_WinForms()
        {
            // Each entry becomes a single-valued WinForms parameter built from its name and value.
            return m_reportParameters.Select(p => new ReportParameter(p.Name, p.Value));
        }

        #region Private methods 

        protected void reportProcessor_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            // This must match the subreport name loaded in GetWinFormsLocalReport; any other
            // subreport keeps the data sources it already has.
            if (e.ReportPath.StartsWith("BeforeAfterSubreport", StringComparison.OrdinalIgnoreCase))
            {
                //Reload the datasets 
                e.DataSources.Clear();

                SelsaRenCrdEntities entityContext = SqlSettings.GetNewEntityModelContext();

                // The subreport's first parameter must hold a GUID string, otherwise Guid.Parse
                // throws a FormatException.
                Guid eventId = Guid.Parse(e.Parameters[0].Values[0]);
                // Rows for the event are ordered by row ID and then by descending row type, which
                // keeps each row's entries together.
                e.DataSources.Add(new ReportDataSource(
                    "BeforeAfterDataSet",
                    entityContext.BeforeAfterChangeMatrixProxyViews
                        .Where(item => item.BeforeAfterEventId == eventId)
                        .OrderBy(item => item.BeforeAfterEventId)
                        .ThenBy(item => item.RowId)
                        .ThenByDescending(item => item.RowType)
                    ));
            }
        }

        public void LookupsChanged()
        {
            foreach(ParameterValue parameterValue in Parameters)
            {
                // Bound views re-read LookupItems from the static lookup data after it has been
                // replaced.
                parameterValue.OnPropertyChanged(o => o.LookupItems);
            }

        }

        public IEnumerable<global::Microsoft.Reporting.WinForms.ReportParameter> AsWinFormsParameters(IEnumerable<global::Microsoft.Reporting.WinForms.ReportParameter> reportParameters)
        {
            // Only the first value of each parameter is carried over, so a parameter with no
            // values throws here.
            return reportParameters.Select(r => new global::Microsoft.Reporting.WinForms.ReportParameter(r.Name, r.Values[0]));
        }

        protected void OnPropertyChanged(Expression<Func<CommonReportModel, object>> expression)
        {
            OnPropertyChanged(Meta.GetName(expression));
        }

        #endregion

        #region IReportModelBase interface implementation

        public IEnumerable<EventView> Events
        {
            get
            {
                // Returns null until the manager has been set up.
                if (Manager != null)
                {
                    return Manager.EventsView;
                }
                return null;
            }
        }

        public void RefreshEvents()
        {
            InitializeDbManager(false);
            PrepareFiltersAndData(false, false, Manager);
            // The notification is raised only after the data has been reloaded, so bound views see
            // the new events.
            OnPropertyChanged(r => r.Events);
        }
        #endregion

        #region Local report viewer 

        public LocalReport GetWinFormsLocalReport()
        {
            //Because we are passing report viewer object, we need to ensure disposal 
            // We are passing Manager with Sql data reader, we need to ensure correct order 
            // of disposal, see:  https://social.msdn.microsoft.com/Forums/getfile/199006 

            m_isSqlConnectionManuallyManaged = true;
            LoadTemplates();

            ReportViewer reportViewer = new ReportViewer();
            // Returns the viewer to its defaults before local processing mode is selected.
            reportViewer.Reset();
            reportViewer.ProcessingMode = ProcessingMode.Local;
            // Unlike Load, this passes true as the first argument; Manager must be non-null by the
            // data binding below.
            PrepareFiltersAndData(true, false, Manager);
            // Clearing the list first stops parameters from piling up as duplicates when the
            // report is built again.
            m_reportParameters.Clear();
            this.AddReportParameter("ReportTitle", Definition.Title);
            this.AddReportParameter("ReportDescription", Definition.Description);
            BuildParameterList();
            
            //Local Report Viewer 
            reportViewer.Visible = true;
            reportViewer.LocalReport.DisplayName = Definition.Name;
            // The handler fills the before/after subreport's data each time that subreport is
            // processed.
            reportViewer.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(reportProcessor_SubreportProcessing);
            reportViewer.LocalReport.LoadReportDefinition(this.ExportDefinition.GetStringReader());
            // The name given here is the one the handler tests with its prefix check.
            reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport", this.BeforeAfterSubreportDefinition.GetStringReader());


            reportViewer.LocalReport.DataSources.Clear();
            // Data source names must match the dataset names in the loaded report definition.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource",
                 m_isSqlConnectionManuallyManaged ? (IEnumerable)Manager.EventsView.GetReader() : (IEnumerable)Manager.EventsView
                )); //Data source - access to table in local db 


            AddDateTimeInfo();
            reportViewer.LocalReport.SetParameters(this.AsWinFormsParameters(GetParameters_WinForms()));

            // Supplies the parameter names to the report as a separate dataset.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", GetParametersSource())); //Access paramete names   

            return reportViewer.LocalReport;
        }
        #endregion

    }
}
