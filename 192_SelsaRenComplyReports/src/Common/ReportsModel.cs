/*
 * Top-level view model for the reports screen that loads report categories, user options and the
 * export history once each, on demand. It also holds the currently selected definition and its
 * report. Setting Definition builds a new CommonReportModel at once, so Report always reflects the
 * latest selection. LoadReport fills the report's data and hands the events to a callback supplied
 * by the caller. ExportReport records an export request and runs it with the report in export
 * mode.
 */
namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Data.SqlClient;
    using SelsaRen.Comply.Crd.Api.FluentApi;
    using SelsaRen.Comply.Reports.Exporting;
    using SelsaRen.Comply.Reports.Shared;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Shared.Types.Entities;
    using SelsaRen.Comply.WebForms.Reports.Options;
    using System.Diagnostics;

    public partial class ReportsModel : NotifyPropertyChanged<ReportsModel>
    {
        #region UserOptions

        /// <summary>
        /// Each flag makes its Load method run only once per model instance; later calls do
        /// nothing.
        /// </summary>
        private bool m_commonReportsLoaded = false;
        private bool m_exportModelLoaded = false;
        private bool m_userOptionsLoaded = false;

        #endregion

        #region Properties

        #region Export

        private ExportModel m_export;

        public ExportModel Export
        {
            get
            {
                // Created and initialized on first read; a value assigned through the setter is
                // used as is, without Init.
                if (m_export == null)
                {
                    m_export = new ExportModel();
                    m_export.Init();
                }

                return m_export;
            }
            set
            {
                m_export = value;
                OnPropertyChanged(p => p.Export);
            }
        }

        #endregion

        #region UserOptions

        private UserOptionsViewModel m_userOptions;

        public UserOptionsViewModel UserOptions
        {
            get
            {
                // Null until LoadUserOptions has run.
                return m_userOptions;
            }
            set
            {
                m_userOptions = value;
                OnPropertyChanged(o => o.UserOptions);
            }
        }

        #endregion

        #region Categories

        private List<ReportGroup> m_categories;

        /// <summary>
        /// Gets or sets the categories.
        /// </summary>
        /// <value>
        /// The categories.
        /// </value>
        public List<ReportGroup> Categories
        {
            get { return m_categories; }
            set
            {
                m_categories = value; OnPropertyChanged(p => p.Categories);
            }
        }

        #endregion

        #region Definition

        private CommonDefinition m_definition;

        public CommonDefinition Definition
        {
            get { return m_definition; }
            set
            {
                // Setting the definition raises its notification and then rebuilds Report
                // synchronously, logging how long the rebuild took.
                m_definition = value;
                OnPropertyChanged(p => p.Definition);
                OnDefinitionChanged();
            }
        }

        #endregion

        #region Pager

        /// <summary>
        /// Gets or sets the pager.
        /// </summary>
        /// <value>
        /// The pager.
        /// </value>
        public Pager Pager { get; set; }

        #endregion



        #region Report

        private CommonReportModel m_report;

        /// <summary>
        /// Actual report.
        /// </summary>
        public CommonReportModel Report
        {
            get { return m_report; }
            set
            {
                m_report = value;
                OnPropertyChanged(p => p.Report);
            }
        }

        #endregion

        #endregion

        #region Ctor

        public ReportsModel()
        {
        }

        #endregion

        #region Methods

        public void LoadCommonReports()
        {
            if (m_commonReportsLoaded == false)
            {
                LoadCategories();
                m_commonReportsLoaded = true;
            }
        }

        public void LoadExportModel()
        {
            if (m_exportModelLoaded == false)
            {
                Export.LoadExportedReportsForUser();
                m_exportModelLoaded = true;
            }
        }

        public void LoadUserOptions()
        {
            if (m_userOptionsLoaded == false)
            {
                // Options are read from stored user data and wrapped in a view model once.
                UserOptions = new UserOptionsViewModel(UserOptionsData.Load());
                m_userOptionsLoaded = true;
            }
        }

        private void LoadCategories()
        {
            // Loads categories
            Categories = CommonDefinition.ReportGroups;
        }

        #endregion

        private void OnDefinitionChanged()
        {
            Stopwatch w = new Stopwatch();
            w.Start();
            InitReport();
            w.Stop(); LogHelper.Log("Report definition loaded in: {0} ms", w.ElapsedMilliseconds);
        }

        public void InitReport()
        {
            // Uses the active connection string and the user's manager context, and builds the
            // report in display mode, not export mode.
            Report = new CommonReportModel(SqlSettings.GetActiveDataSourceConnectionString(), Definition, false, UserOptionsData.GetManagerContext());
        }



        public void LoadReport(Action<View<EventView>> dataSourceCallback)
        {
            // Requires Report, and so Definition, to be set; the callback receives the event view
            // after loading and before the row total is updated.
            Report.Load();
            dataSourceCallback(Report.Manager.EventsView);
            Report.UpdateTotalRows();

            // This forces to update the IsSelected property.
            OnPropertyChanged(m => m.Report);
        }

        public void ExportReport(string format)
        {
            // Export mode is switched on only for the duration of the export call and switched
            // back off after it returns.
            Report.IsExport = true;
            var exportedReport = new ExportedReportEntity()
            {
                Id = Guid.NewGuid(),
                FileFormat = format,
                UserName = Environment.UserDomainName + "\\" + Environment.UserName,
                RequestedDate = DateTime.Now,
                IsCustom = false,
                ReportType = (int)Definition.Report,
                ReportName = Definition.GetTitle(),
            };
            // The filename is derived from the entity, so it is set only after the other fields
            // are filled in.
            exportedReport.DocumentFilename = exportedReport.GetDocumentFilename();

            Export.BeginExportingSync<CommonDefinition>(exportedReport, Report);
            Report.IsExport = false;
        }
    }
}
