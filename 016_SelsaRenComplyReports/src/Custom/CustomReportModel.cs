/*
 * Wraps CustomReport for a view model that binds to the event list and exports through the
 * WinForms viewer. Load and RefreshEvents re-create the manager and reapply the preview filter,
 * ordering and paging, and RefreshEvents also raises a change notification for Events.
 * GetWinFormsLocalReport builds an export report that reads events through a data reader.
 * LoadBeforeAfterChanges narrows the before and after change view to the events that the current
 * filter selects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using Common.ExceptionHandling;
using Microsoft.Reporting.WinForms;

namespace SelsaRen.Comply.Reports.Custom
{
    public class CustomReportModel : CustomReport, INotifyPropertyChanged, IReportModelBase
    {
        /// <summary>
        /// Separate from the base class's private field of the same name; only
        /// GetWinFormsLocalReport sets it, and it sets it to true.
        /// </summary>
        private bool m_isSqlConnectionManuallyManaged = false;

        #region Constructors
        public CustomReportModel(CustomReportDefinition definition, bool isExport, ManagerContext managerContext, string username)
            : base(definition, isExport, managerContext, username)
        {
            // Starts on page 1 with the configured page size, after the base constructor has
            // already processed the templates.
            Pager = GetPager();
        }
        #endregion

        #region public properties
        public bool IsExport { get; set; }

        public IEnumerable<EventView> Events
        {
            get
            {
                // Returns null while no Manager exists.
                if(Manager != null)
                    return Manager.EventsView;
                return null;
            }
        }
        #endregion

        #region public methods
        public void RefreshEvents()
        {
            InitializeDbManager(false);
            PrepareFiltersAndData(false, false, Manager);
            // Raises PropertyChanged with the name taken from the lambda, here Events, so bound
            // views read the list again.
            OnPropertyChanged(r => r.Events);
        }

        public void Load()
        {
            InitializeDbManager(false);
            PrepareFiltersAndData(false, false, Manager);
        }

        public Pager GetPager()
        {
            return new Pager
            {
                RowsPerPage = ReportingConfiguration.Instance.PageSize,
                CurrentPage = 1
            };
        }

        protected void OnPropertyChanged(Expression<Func<CustomReportModel, object>> expression)
        {
            OnPropertyChanged(Meta.GetName(expression));
        }
        #endregion

        /// <summary>
        /// Method that will processes datasource, for subreports
        /// </summary>
        protected void reportProcessor_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            if (e.ReportPath.StartsWith("BeforeAfterSubreport", System.StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                var entityModel = SqlSettings.GetNewEntityModelContext();
                var id = System.Guid.Parse(e.Parameters[0].Values[0]);
                e.DataSources.Add(new ReportDataSource("BeforeAfterDataSet", entityModel.BeforeAfterChangeMatrixProxyViews.Where(item => item.BeforeAfterEventId == id).OrderBy(item => item.BeforeAfterEventId).ThenBy(item => item.RowId).ThenByDescending(item => item.RowType)));
            }
        }

        /// <summary>
        /// Methdo that returns parameters for winforms
        /// </summary>
        public IEnumerable<ReportParameter> GetParameters_WinForms()
        {
            return m_reportParameters.Select(p => new ReportParameter(p.Name, p.Value));
        }

        /// <summary>
        /// Gets local report using winforms 
        /// </summary>
        public LocalReport GetWinFormsLocalReport()
        {
            // Setting this makes EventSource a data reader from GetReader. This method does not
            // call InitializeDbManager, so a Manager must already exist, for example from Load.
            m_isSqlConnectionManuallyManaged = true;
            var reportViewer = new ReportViewer();
            reportViewer.Reset();
            reportViewer.LocalReport.DisplayName = Common.Resources.Titles.Custom;
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessing;

            reportViewer.LocalReport.LoadReportDefinition(ExportDefinition.GetStringReader());
            reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport", BeforeAfterSubreportDefinition.GetStringReader());           
            
            // With isExport true, filters, ordering and columns are applied but no paging, so the
            // export covers every matching event.
            PrepareFiltersAndData(true, false, Manager);
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", m_isSqlConnectionManuallyManaged ? Manager.EventsView.GetReader() : (IEnumerable)Manager.EventsView));

            AddDateTimeInfo();
            reportViewer.LocalReport.SetParameters(GetParameters_WinForms());           
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", GetParametersSource()));

            return reportViewer.LocalReport;
        }

        public void LoadBeforeAfterChanges()
        {
            // Reuses the SQL and parameters that select the current events' ids as an IN subquery,
            // so only those events' before and after changes are loaded.
            SqlQuery select = Manager.EventsView.GetIdQuery();
            Manager.BeforeAfterChangesView.AppendFilterRaw(
                "BeforeAfterEventId IN ({0})".With(select.Expression),
                select.Parameters);
        }
    }
}
