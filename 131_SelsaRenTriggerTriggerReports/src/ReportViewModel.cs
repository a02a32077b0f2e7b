/*
 * Drives the trigger-audit report screen for one of three report types, fixed at construction. It
 * holds the filter state (actions, date bounds, grouping flags, row limit, value and where-clause
 * text) and passes it to Reporting to fill FilteredData. Long work runs behind a ProgressForm that
 * gets this object as IProgressInfo. ProcessApplyFilter or ProcessUpdateFilter first store the
 * task and step list, then StartWork dispatches on that task and CancelWork raises the stop flag
 * when it is done. The export methods reshape FilteredData through
 * FilteredDataWithoutHiddenColumns, first re-querying with the full row count when the requested
 * count exceeds the display cap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using DevExpress.XtraGrid.Views.Grid;

using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Trigger.Core;
using static SelsaRen.Trigger.Core.SQLServer;
using Database = SelsaRen.Common.Db.Database;
using SelsaRen.Trigger.SharedUI;
using SharedUI;
using SelsaRen.Trigger.Utility;
using SelsaRen.Trigger.TriggerReports.Properties;
using TriggerReports;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// view model of Sql-trigger repotring part
    /// </summary>
    public class ReportViewModel : BaseTriggerProjectViewModel, IProgressInfo
    {
        #region Enums
        /// <summary>
        /// defines process type
        /// </summary>
        private enum ProgressType
        {
            ApplyFilter,
            /// <summary>
            /// StartWork has no branch for this value, so a ResetFilter task makes it return false;
            /// ResetFilters does its work directly instead of through the progress dialog.
            /// </summary>
            ResetFilter,
            UpdateFilter
        }
        #endregion

        #region Defines
        /// <summary>
        /// Display cap: Filter lowers a larger requested count to this unless exporting, and each
        /// Output method re-runs the query with the full count when RowCountInt is above it.
        /// </summary>
        public const int MAX_ROW_NUMBER = 100000;
        #endregion

        #region Fields
        List<CheckableItem<string>> m_actions;
        AggregateReportFilterConfiguration m_aggregateReportConfiguration;
        DdlReportFilterConfiguration m_ddlReportConfiguration;
        DataTable m_filteredData;
        DateTime m_fromDate;
        bool m_groupByDate;
        /// <summary>
        /// Created by the two Process methods; ShowWarning does nothing while this is null and uses
        /// it to reach the dialog's UI thread.
        /// </summary>
        ProgressForm m_progress;
        StandardReportFilterConfiguration m_standardReportConfiguration;
        List<string> m_steps;
        /// <summary>
        /// Backs StopNeeded: cleared before each run and set by CancelWork once the work ends;
        /// while set, Filter does not announce FilteredData.
        /// </summary>
        bool m_stopProcess;
        string m_error = String.Empty;
        /// <summary>
        /// Written by the Process methods before the dialog opens and read by StartWork to choose
        /// which job to run.
        /// </summary>
        ProgressType m_task;
        DateTime m_toDate;
        /// <summary>
        /// Only ProcessUpdateFilter sets this; StartProcessUpdateFilter passes it on to
        /// UpdateFilter.
        /// </summary>
        private ReportFilter m_updateFilter;
        bool m_useFromDate;
        bool m_useToDate;
        /// <summary>
        /// Held as text; RowCountInt and Filter parse it with int.TryParse, so text that is not a
        /// number counts as 0.
        /// </summary>
        string m_rowCount = "10000";
        #endregion

        #region Properties
        /// <summary>
        /// gets actions
        /// </summary>
        public List<CheckableItem<string>> Actions
        {
            get
            {
                // The list is built on first read, with every entry checked; the constructor's
                // call to SetDefaultValues enumerates Actions, so the list exists from
                // construction on.
                if (m_actions == null)
                {
                    m_actions = new List<CheckableItem<string>>();
                    // DDL reports offer schema actions (Create, Alter, Drop); standard and
                    // aggregate reports offer data actions (Update, Insert, Delete).
                    if (ReportType == ReportType.Ddl)
                    {
                        m_actions.Add(new CheckableItem<string>("Create", true));
                        m_actions.Add(new CheckableItem<string>("Alter", true));
                        m_actions.Add(new CheckableItem<string>("Drop", true));
                    }
                    else
                    {
                        m_actions.Add(new CheckableItem<string>("Update", true));
                        m_actions.Add(new CheckableItem<string>("Insert", true));
                        m_actions.Add(new CheckableItem<string>("Delete", true));
                    }
                }
                return m_actions;
            }
            set
            {
                // Replaces the whole list and notifies bindings; ActionsFormatted then reads the
                // new list.
                m_actions = value;
                OnPropertyChanged(this, "Actions");
            }
        }

        /// <summary>
        /// gets actions formated
        /// </summary>
        public ICollection<string> ActionsFormatted
        {
            get
            {
                List<string> actions = new List<string>();

                // Reads the field rather than the Actions property, so it depends on the list
                // having been built already, which the constructor ensures.
                foreach (CheckableItem<string> action in m_actions)
                {
                    if (action.Checked)
                    {
                        // Turns each checked name into its code and keeps the list order. For
                        // example, with Update unchecked and Insert and Delete checked, the result
                        // is ["2", "3"]. Names that match no case are dropped.
                        switch (action.Item)
                        {
                            case "Insert":
                                actions.Add("2");
                                break;
                            case "Update":
                                actions.Add("1");
                                break;
                            case "Delete":
                                actions.Add("3");
                                break;
                            case "Create":
                                actions.Add("4");
                                break;
                            case "Alter":
                                actions.Add("5");
                                break;
                            case "Drop":
                                actions.Add("6");
                                break;
                        }
                    }
                }

                return actions;
            }
        }


        /// <summary>
        /// get aggregate report configuration
        /// </summary>
       public AggregateReportFilterConfiguration AggregateReportConfiguration
        {
            get { return m_aggregateReportConfiguration; }
        }

        /// <summary>
        /// gets ddl report configuration
        /// </summary>
        public DdlReportFilterConfiguration DdlReportConfiguration
        {
            get { return m_ddlReportConfiguration; }
        }

        /// <summary>
        /// gets and sets filtered data
        /// </summary>
        public DataTable FilteredData
        {
            get { return m_filteredData; }
            set { m_filteredData = value; }
        }

        /// <summary>
        /// gets filtered data without hidden columns
        /// </summary>
        public DataTable FilteredDataWithoutHiddenColumns
        {
            get
            {
                // With no column selection, the full table comes back unchanged and its captions
                // are left as they are.
                if (ReportColumns == null) return FilteredData;

                //CorrectCapitalization
                for (int i = 0; i < FilteredData.Columns.Count; i++)
                {
                    // This rewrites the captions of FilteredData itself, so the change stays on
                    // the shared table after this getter returns.
                    FilteredData.Columns[i].Caption = CorrectCapitalization(FilteredData.Columns[i].Caption);
                }

                DataView dataToDisplay = new DataView(FilteredData);

                //validate group by grid
                //select only selected group by columns
                if (ReportType == ReportType.Aggregate)
                {
                    // For aggregate reports, this adjusts ReportColumns to match the date grouping
                    // before the projection below reads it.
                    ValidateReportColumns();
                }

                // ToTable with distinct=false keeps duplicate rows, and the columns come out in
                // ReportColumns order; each name must exist in FilteredData, since
                // DataView.ToTable rejects unknown column names.
                return dataToDisplay.ToTable(FilteredData.TableName, false, ReportColumns.ToArray());
            }
        }

        /// <summary>
        /// gets and sets from date
        /// </summary>
        public DateTime FromDate
        {
            get { return m_fromDate; }
            set
            {
                m_fromDate = value;
                OnPropertyChanged(this, "FromDate");
            }
        }

        /// <summary>
        /// gets and sets group by action
        /// </summary>
        public bool GroupByAction { get; set; }

        /// <summary>
        /// gets and sets group by app
        /// </summary>
        public bool GroupByApp { get; set; }

        /// <summary>
        /// gets and sets group by computer
        /// </summary>
        public bool GroupByComputer { get; set; }

        /// <summary>
        /// gets and sets group by date
        /// </summary>
        public bool GroupByDate
        {
            get { return m_groupByDate; }
            set
            {
                m_groupByDate = value;
                OnPropertyChanged(this, "GroupByDate");
            }
        }

        /// <summary>
        /// gets and sets group by day
        /// </summary>
        public bool GroupByDay { get; set; }

        /// <summary>
        /// gets and sets group by hour
        /// </summary>
        public bool GroupByHour { get; set; }

        /// <summary>
        /// gets and sets group by modified
        /// </summary>
        public bool GroupByModified { get; set; }

        /// <summary>
        /// gets and sets group by month
        /// </summary>
        public bool GroupByMonth { get; set; }

        /// <summary>
        /// gets and sets group by table
        /// </summary>
        public bool GroupByTable { get; set; }

        /// <summary>
        /// gets and sets group by year
        /// </summary>
        public bool GroupByYear { get; set; }

        /// <summary>
        /// get last error
        /// </summary>
        public string LastError
        {
            get { return m_error; }
            set { m_error = value; }
        }

        /// <summary>
        /// gets and sets new value
        /// </summary>
        public string NewValue { get; set; }

        /// <summary>
        /// gets and sets old value
        /// </summary>
        public string OldValue { get; set; }


        /// <summary>
        /// update/reset progress bar
        /// </summary>
        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// list of columns to be included in report
        /// </summary>
        public IEnumerable<string> ReportColumns { get; set; }

        /// <summary>
        /// manager for report filters
        /// </summary>
        public ReportFilterManager ReportManagerFilter { get; private set; }

        /// <summary>
        /// gets report type
        /// </summary>
        public ReportType ReportType { get; private set;  }

        /// <summary>
        /// gets and sets row count
        /// </summary>
        public string RowCount
        {
            get { return m_rowCount; }
            set
            {
                m_rowCount = value;
                OnPropertyChanged(this, "RowCount");
            }
        }

        /// <summary>
        /// gets row count as an int
        /// </summary>
        public int RowCountInt
        {
            get
            {
                int rowCount = 0;
                // TryParse leaves 0 on failure, so "abc" or an empty string gives 0.
                int.TryParse(m_rowCount, out rowCount);
                return rowCount;
            }
        }

        /// <summary>
        /// get standard report configuration
        /// </summary>
        public StandardReportFilterConfiguration StandardReportConfiguration
        {
            get { return m_standardReportConfiguration; }
        }

        /// <summary>
        /// gets and sets if stop is needed
        /// </summary>
        public bool StopNeeded
        {
            get { return m_stopProcess; }
            set { m_stopProcess = value; }
        }

        /// <summary>
        /// gets and sets to date
        /// </summary>
        public DateTime ToDate
        {
            get { return m_toDate; }
            set
            {
                m_toDate = value;
                OnPropertyChanged(this, "ToDate");
            }
        }

        /// <summary>
        /// gets and sets use from date
        /// </summary>
        public bool UseFromDate
        {
            get { return m_useFromDate; }
            set
            {
                m_useFromDate = value;
                OnPropertyChanged(this, "UseFromDate");
            }
        }

        /// <summary>
        /// gets and sets use to date
        /// </summary>
        public bool UseToDate
        {
            get { return m_useToDate; }
            set
            {
                m_useToDate = value;
                OnPropertyChanged(this, "UseToDate");
            }
        }

        /// <summary>
        /// gets and sets where clause
        /// </summary>
        public string WhereClause { get; set; }

        /// <summary>
        /// defines the steps to be performed
        /// </summary>
        private List<string> ProgressSteps
        {
            get { return m_steps; }
            set { m_steps = value; }
        }

        /// <summary>
        /// gets and sets task
        /// </summary>
        private ProgressType Task
        {
            get { return m_task; }
            set { m_task = value; }
        }
        #endregion

        #region Ctor
        /// <summary>
        /// contructor
        /// </summary>
        /// <param name="project"></param>
        /// <param name="reportType"></param>
        public ReportViewModel(TriggerProject project, ReportType reportType)
            : base(project)
        {
            ReportType = reportType;

            // All three configurations are built, but only the one for ReportType goes to the
            // filter manager, and Filter reads only that one.
            m_standardReportConfiguration = new StandardReportFilterConfiguration();
            m_aggregateReportConfiguration = new AggregateReportFilterConfiguration();
            m_ddlReportConfiguration = new DdlReportFilterConfiguration();

            // The session is wrapped so that redirecting it to the audit repository below changes
            // only this view model's database name.
            CurrentSession databaseSession = new CurrentSession(project.Session);

            // An empty repository name leaves the project's own database in place.
            if (TriggerInfo.Audit.RepositoryName != String.Empty)
            {
                databaseSession.DatabaseName = TriggerInfo.Audit.RepositoryName;
            }

            if (ReportType == ReportType.Standard)
            {
                ReportManagerFilter = new ReportFilterManager(new Database(databaseSession), m_standardReportConfiguration);
            }
            else if (ReportType == ReportType.Aggregate)
            {
                ReportManagerFilter = new ReportFilterManager(new Database(databaseSession), m_aggregateReportConfiguration);
            }
            else if (ReportType == ReportType.Ddl)
            {
                ReportManagerFilter = new ReportFilterManager(new Database(databaseSession), m_ddlReportConfiguration);
            }

            // This must come after ReportManagerFilter is assigned, because SetDefaultValues calls
            // ResetFilters on it.
            SetDefaultValues();
        }
        #endregion

        #region Methods
        /// <summary>
        /// cancel work
        /// </summary>
        public void CancelWork()
        {
            // This only raises the flag; Filter and the progress work read it rather than being
            // interrupted.
            StopNeeded = true;
        }

        /// <summary>
        /// apply filter
        /// </summary>
        /// <param name="export">indicates if export is in progress</param>
        public string Filter(bool export)
        {
            string errorMessage;
            int rowCount = 0;
            // A non-numeric RowCount gives 0 here, and that 0 is passed on to the query.
            int.TryParse(RowCount, out rowCount);

            // Only interactive runs are capped; exports keep the full requested count. For
            // example, 250000 becomes 100000 with a warning when not exporting.
            if (!export && rowCount > MAX_ROW_NUMBER)
            {
                ShowWarning(string.Format("Maximum number of rows displayed is {0}.", MAX_ROW_NUMBER));
                rowCount = MAX_ROW_NUMBER;
            }

            if (ReportType == ReportType.Standard)
            {
                // An unchecked date bound is passed as null, and a checked one is boxed as a
                // DateTime, so each Reporting query can tell the two apart.
                m_filteredData = Reporting.GetStandardReportData(
                    m_standardReportConfiguration.DatabaseFilter.FilterSource.ExtractStringCollection(),
                    m_standardReportConfiguration.TableFilter.FilterSource.ExtractStringCollection(),
                    m_standardReportConfiguration.SchemaFilter.FilterSource.ExtractStringCollection(),
                    m_standardReportConfiguration.ColumnFilter.FilterSource.ExtractStringCollection(),
                    m_standardReportConfiguration.UserFilter.FilterSource.ExtractStringCollection(),
                    UseToDate ? (object)ToDate : null,
                    UseFromDate ? (object)FromDate : null,
                    ActionsFormatted,
                    OldValue,
                    NewValue,
                    rowCount,
                    m_standardReportConfiguration.ComputerFilter.FilterSource.ExtractStringCollection(),
                    m_standardReportConfiguration.ApplicationFilter.FilterSource.ExtractStringCollection(),
                    WhereClause,
                    out errorMessage);

                // Clears the shared cancel flag after each query so that a cancel does not carry
                // over into the next run.
                Reporting.IsCanceled = false;
            }
            else if (ReportType == ReportType.Aggregate)
            {
                // group by date
                // 0 - None
                // 1 - Hour
                // 2 - Day
                // 3 - Month
                // 4 - Year
                int groupByDateType = 0;
                // Hour takes precedence over Day, and Day over Month. If none of the three is set,
                // the code falls back to 4 even when GroupByYear is false. For example,
                // GroupByDate=true, Hour=false, Day=true gives 2.
                if (GroupByDate)
                {
                    if (GroupByHour) groupByDateType = 1;
                    else if (GroupByDay) groupByDateType = 2;
                    else if (GroupByMonth) groupByDateType = 3;
                    else groupByDateType = 4;
                }

                m_filteredData = Reporting.GetAggregateReportData(
                    m_aggregateReportConfiguration.DatabaseFilter.FilterSource.ExtractStringCollection(),
                    m_aggregateReportConfiguration.TableFilter.FilterSource.ExtractStringCollection(),
                    m_aggregateReportConfiguration.ApplicationFilter.FilterSource.ExtractStringCollection(),
                    m_aggregateReportConfiguration.ComputerFilter.FilterSource.ExtractStringCollection(),
                    UseToDate ? (object)ToDate : null,
                    UseFromDate ? (object)FromDate : null,
                    rowCount,
                    ActionsFormatted,
                    m_aggregateReportConfiguration.UserFilter.FilterSource.ExtractStringCollection(),
                    groupByDateType,
                    GroupByTable,
                    GroupByModified,
                    GroupByAction,
                    GroupByApp,
                    GroupByComputer,
                    WhereClause,
                    out errorMessage);

                Reporting.IsCanceled = false;
            }
            else
            {
                m_filteredData = Reporting.GetDDLReportData(
                    m_ddlReportConfiguration.DatabaseFilter.FilterSource.ExtractStringCollection(),
                    m_ddlReportConfiguration.SchemaFilter.FilterSource.ExtractStringCollection(),
                    m_ddlReportConfiguration.UserFilter.FilterSource.ExtractStringCollection(),
                    UseToDate ? (object)ToDate : null,
                    UseFromDate ? (object)FromDate : null,
                    ActionsFormatted,
                    OldValue,
                    NewValue,
                    rowCount,
                    m_ddlReportConfiguration.ComputerFilter.FilterSource.ExtractStringCollection(),
                    m_ddlReportConfiguration.ApplicationFilter.FilterSource.ExtractStringCollection(),
                    WhereClause,
                    out errorMessage);

                Reporting.IsCanceled = false;
            }

            // Any error message discards the result, so the Output methods then report that there
            // is no data.
            if (!String.IsNullOrEmpty(errorMessage)) m_filteredData = null;

            // Exports and stopped runs skip the notification, so the grid is not refreshed with
            // export-sized data.
            if (!export && !StopNeeded) OnPropertyChanged(this, "FilteredData");

            return errorMessage;
        }


        private string CorrectCapitalization(string columnName)
        {
            // Uses the current thread's culture for case mapping, so the result can vary by
            // locale.
            TextInfo textInfo = Thread.CurrentThread.CurrentCulture.TextInfo;
            columnName = textInfo.ToLower(columnName);
            // Expects a non-empty caption because it indexes the first character. For example,
            // "TABLE_NAME" becomes "Table_name".
            columnName = textInfo.ToUpper(Convert.ToString(columnName[0])) + columnName.Substring(1);
            return columnName;
        }

        /// <summary>
        /// initialize steps
        /// </summary>
        public List<string> InitializeSteps()
        {
            // Returns the list that the Process methods set just before opening the dialog.
            return ProgressSteps;
        }

        /// <summary>
        /// preview report
        /// </summary>
        /// <param name="parent">parent form</param>
        /// <param name="reportType">report type</param>
        public void OutputPreview(Form parent, ReportType reportType)
        {
            string reportTypeText = "Standard";
            string headerText = Resources.ReportHeaderTrigger;

            // The label comes from the reportType argument, not from the ReportType property.
            if (reportType == ReportType.Aggregate)
            {
                reportTypeText = "Aggregate";
            }
            else if (reportType == ReportType.Ddl)
            {
                reportTypeText = "DDL";
            }

            // With no data there is nothing to preview, so the method shows a message and stops.
            if (FilteredData == null)
            {
                MetroMessage.Message(null, Resources.HeaderNoDataToDisplay,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }

            if (ActivationHelper.IsTriggerViewerVersion())
            {
                headerText = Resources.ReportHeaderTriggerViewer;
            }

            string text = string.Format(headerText, reportTypeText, Server.ServerName, Server.Database.Name, DateTime.Now.ToShortDateString());
        }

        /// <summary>
        /// runs the filter again for export and shows its error, if any
        /// </summary>
        /// <returns>false when the filter failed</returns>
        private bool FilterForExport()
        {
            // Re-queries with export=true so the full RowCount is fetched instead of the capped
            // count used for display.
            string error = Filter(true);
            if (!String.IsNullOrEmpty(error))
            {
                MetroMessage.Message(null, error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Exports data to CSV format
        /// </summary>
        public void OutputToCsv()
        {
            if (FilteredData == null)
            {
                MetroMessage.Message(null, "There is no data to display.",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }

            // The displayed data was capped at MAX_ROW_NUMBER, so a larger request is re-queried
            // in full first; if that query fails, nothing is exported.
            if (RowCountInt > MAX_ROW_NUMBER)
            {
                if (!FilterForExport())
                {
                    return;
                }
                Export.ToCsv(FilteredDataWithoutHiddenColumns, ReportType);
            }
            else
            {
                Export.ToCsv(FilteredDataWithoutHiddenColumns, ReportType);
            }
        }

        /// <summary>
        /// Exports data to Excel
        /// </summary>
        public void OutputToExcel()
        {
            // Same flow as OutputToCsv, writing an "xls" document.
            if (FilteredData == null)
            {
                MetroMessage.Message(null, "There is no data to display.",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }
            if (RowCountInt > MAX_ROW_NUMBER)
            {
                if (!FilterForExport())
                {
                    return;
                }
                Export.ToDocument(FilteredDataWithoutHiddenColumns, ReportType, "xls", "EXCEL");
            }
            else
            {
                Export.ToDocument(FilteredDataWithoutHiddenColumns, ReportType, "xls", "EXCEL");
            }
        }

        /// <summary>
        /// Exports to data as PDF
        /// </summary>
        public void OutputToPdf()
        {
            // Same flow as OutputToCsv, writing a "pdf" document.
            if (FilteredData == null)
            {
                MetroMessage.Message(null, "There is no data to display.",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }

            if (RowCountInt > MAX_ROW_NUMBER)
            {
                if (!FilterForExport())
                {
                    return;
                }
                Export.ToDocument(FilteredDataWithoutHiddenColumns, ReportType, "pdf", "PDF");
            }
            else
            {
                Export.ToDocument(FilteredDataWithoutHiddenColumns, ReportType, "pdf", "PDF");
            }
        }

        /// <summary>
        /// Exports to text
        /// </summary>
        public void OutputToTxt()
        {
            // Same flow as OutputToCsv, but the text goes to a windowed output.
            if (FilteredData == null)
            {
                MetroMessage.Message(null, "There is no data to display.",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }

            if (RowCountInt > MAX_ROW_NUMBER)
            {
                if (!FilterForExport())
                {
                    return;
                }
                Export.ToTextWindowed(FilteredDataWithoutHiddenColumns, ReportType);
            }
            else
            {
                Export.ToTextWindowed(FilteredDataWithoutHiddenColumns, ReportType);
            }
        }

        /// <summary>
        /// Exports data to Word
        /// </summary>
        public void OutputToWord()
        {
            // Same flow as OutputToCsv, writing a "doc" document.
            if (FilteredData == null)
            {
                MetroMessage.Message(null, "There is no data to display.",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }
            if (RowCountInt > MAX_ROW_NUMBER)
            {
                if (!FilterForExport())
                {
                    return;
                }
                Export.ToDocument(FilteredDataWithoutHiddenColumns, ReportType, "doc", "WORD");
            }
            else
            {
                Export.ToDocument(FilteredDataWithoutHiddenColumns, ReportType, "doc", "WORD");
            }
        }

        /// <summary>
        /// process apply filter
        /// </summary>
        /// <param name="owner">owner form</param>
        public bool ProcessApplyFilter(Control owner)
        {
            // Clears the error and stop state from the previous run so that the result check below
            // reflects only this run.
            LastError = string.Empty;
            StopNeeded = false;

            // The form gets this object as IProgressInfo; InitializeSteps and StartWork then read
            // the step list and task set on the next lines, so these must be assigned before
            // ShowDialog.
            m_progress = new ProgressForm(this, true);
            m_steps = new List<string> { "Applying filter...." };
            m_task = ProgressType.ApplyFilter;

            // Modal: this blocks until the dialog closes, by which time StartProcessApplyFilter
            // has stored any error in LastError.
            var dialogResult = m_progress.ShowDialog(owner);

            // Success needs both an empty error and an OK dialog result; a dialog closed any other
            // way counts as failure.
            return String.IsNullOrEmpty(LastError) && dialogResult == DialogResult.OK;
        }

        /// <summary>
        /// process update filter
        /// </summary>
        /// <param name="owner">owner form</param>
        /// <param name="filter">filter to be updated</param>
        public bool ProcessUpdateFilter(Control owner, ReportFilter filter)
        {
            // Same sequence as ProcessApplyFilter, but the task is UpdateFilter and the filter is
            // stored for StartWork to use.
            LastError = string.Empty;
            StopNeeded = false;

            m_progress = new ProgressForm(this, true);
            m_steps = new List<string> { "Updating filter...." };
            m_task = ProgressType.UpdateFilter;
            // Stored in a field because StartWork takes no arguments and must find the filter
            // here.
            m_updateFilter = filter;

            var dialogResult = m_progress.ShowDialog(owner);

            return String.IsNullOrEmpty(LastError) && dialogResult == DialogResult.OK;
        }

        /// <summary>
        /// resets filters to default values
        /// </summary>
        public void ResetFilters()
        {
            // Runs synchronously without the progress dialog; Filter's error return is discarded,
            // so a failure shows only as FilteredData being null.
            StopNeeded = false;
            LastError = string.Empty;
            SetDefaultValues();

            Filter(false);
        }

        public void SaveFilters()
        {
        }

        /// <summary>
        /// Lets ShowWarning re-invoke itself on the progress form's thread.
        /// </summary>
        public delegate void ShowWarningInProgressBar(string text);

        /// <summary>
        /// starts work
        /// </summary>
        public bool StartWork()
        {
            // Dispatches on the task stored by the last Process call and returns true once that
            // work has run.
            if (m_task == ProgressType.ApplyFilter)
            {
                StartProcessApplyFilter();
            }
            else if (m_task == ProgressType.UpdateFilter)
            {
                StartProcessUpdateFilter();
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// update filter
        /// </summary>
        /// <param name="filter">filter to be updated</param>
        public void UpdateFilter(ReportFilter filter)
        {
            // Delegates to the filter manager, which owns the checked state of the filter lists.
            ReportManagerFilter.SetCheckedValues(filter);
        }

        /// <summary>
        /// set defaults
        /// </summary>
        private void SetDefaultValues()
        {
            // Sets the field rather than RowCount, so no event fires until the batch of
            // notifications below.
            m_rowCount = "10000";
            UseFromDate = false;
            FromDate = DateTime.Now;
            UseToDate = false;
            // The default range runs from now to the same time tomorrow, and both bounds stay
            // unused until UseFromDate or UseToDate is set.
            ToDate = DateTime.Now.AddDays(1);
            GroupByDate = false;
            // With this default, turning on GroupByDate gives hour grouping (code 1 in Filter) and
            // adds the Hour column in ValidateReportColumns.
            GroupByHour = true;
            GroupByDay = false;
            GroupByMonth = false;
            GroupByYear = false;
            GroupByTable = true;
            GroupByModified = true;
            GroupByAction = true;
            GroupByApp = true;
            GroupByComputer = true;
            OldValue = string.Empty;
            NewValue = string.Empty;
            WhereClause = string.Empty;

            // Re-checks every action; reading Actions also builds the list on first use.
            foreach (var action in Actions)
            {
                action.Checked = true;
            }

            //reset checkion
            ReportManagerFilter.ResetFilters();

            // The auto-properties and the field set above raise no events of their own, so
            // bindings are refreshed here in one batch.
            OnPropertyChanged(this, "NewValue");
            OnPropertyChanged(this, "OldValue");
            OnPropertyChanged(this, "UseFromDate");
            OnPropertyChanged(this, "UseToDate");
            OnPropertyChanged(this, "FromDate");
            OnPropertyChanged(this, "ToDate");
            OnPropertyChanged(this, "RowCount");
            OnPropertyChanged(this, "WhereClause");

            OnPropertyChanged(this, "GroupByDate");
            OnPropertyChanged(this, "GroupByHour");
            OnPropertyChanged(this, "GroupByDay"); 
            OnPropertyChanged(this, "GroupByMonth");
            OnPropertyChanged(this, "GroupByYear");
            OnPropertyChanged(this, "GroupByTable");
            OnPropertyChanged(this, "GroupByModified");
            OnPropertyChanged(this, "GroupByAction");
            OnPropertyChanged(this, "GroupByApp");
            OnPropertyChanged(this, "GroupByComputer");
        }

        /// <summary>
        /// shows warning
        /// </summary>
        /// <param name="text">massage to bu shown</param>
        private void ShowWarning(string text)
        {
            // Before any progress dialog exists, for example in a ResetFilters call, warnings are
            // skipped.
            if (m_progress == null) return;

            if (m_progress.InvokeRequired)
            {
                // Marshals the call onto the dialog's thread; the re-entered call then takes the
                // else branch.
                m_progress.Invoke(new ShowWarningInProgressBar(ShowWarning), text);
            }
            else
            {
                MetroMessage.Warning(null, text, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// starts execute of apply filter according progress task
        /// </summary>
        private void StartProcessApplyFilter()
        {
            // Starts the single step that matches the one-entry step list set by
            // ProcessApplyFilter.
            ProgressUpdate.StartStep(1);
            ProgressUpdate.SetProgress(-1);

            // The error is kept so that ProcessApplyFilter can report failure after the dialog
            // closes.
            LastError = Filter(false);
            // Marks the work finished; because StopNeeded is still false while Filter runs, the
            // FilteredData notification above is raised.
            CancelWork();
        }

        /// <summary>
        /// starts execute of update filter according progress task
        /// </summary>
        private void StartProcessUpdateFilter()
        {
            ProgressUpdate.StartStep(1);
            ProgressUpdate.SetProgress(-1);

            // Applies the filter stored by ProcessUpdateFilter, then raises the stop flag as the
            // apply path does.
            UpdateFilter(m_updateFilter);
            CancelWork();
        }

        /// <summary>
        /// validate report columns
        /// </summary>
        private void ValidateReportColumns()
        {
            // Works on a copy and assigns it back at the end, so ReportColumns changes only as a
            // whole.
            List<string> reportColumnsList = ReportColumns.ToList();

            //date
            if (GroupByDay && GroupByDate)
            {
                if (!reportColumnsList.Contains("Date"))
                {
                    reportColumnsList.Add("Date");
                }
            }
            else
            {
                // Each date column is kept only while both GroupByDate and its own flag are set,
                // and Remove does nothing if the name is absent. For example, with GroupByDate and
                // GroupByMonth set, ["Table", "Hour"] becomes ["Table", "Month"].
                reportColumnsList.Remove("Date");
            }

            if (GroupByHour && GroupByDate)
            {
                if (!reportColumnsList.Contains("Hour"))
                {
                    reportColumnsList.Add("Hour");
                }
            }
            else
            {
                reportColumnsList.Remove("Hour");
            }

            if (GroupByMonth && GroupByDate)
            {
                if (!reportColumnsList.Contains("Month"))
                {
                    reportColumnsList.Add("Month");
                }
            }
            else
            {
                reportColumnsList.Remove("Month");
            }

            if (GroupByYear && GroupByDate)
            {
                if (!reportColumnsList.Contains("Year"))
                {
                    reportColumnsList.Add("Year");
                }
            }
            else
            {
                reportColumnsList.Remove("Year");
            }
            
            // The adjusted list then drives the column projection in
            // FilteredDataWithoutHiddenColumns.
            ReportColumns = reportColumnsList;
        }
        #endregion
    }
}
