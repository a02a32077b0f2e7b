/*
 * Drives a reports screen. It loads a user's saved report definitions and built-in templates from
 * a service and from embedded XML, and holds one selected report whose parsed definition is edited
 * in place. The selected definition's condition tree is read into flat simple-filter lists
 * (servers, databases, operations, event sources, dates and so on) by LoadReportSimpleFilterData.
 * SimpleFilterDataChanged rebuilds the tree from those lists, and CanShowSimpleFilter decides
 * whether an existing tree has a shape those lists can represent. Save, delete, lookups, paged
 * preview and document export are request/reply messages sent through Communication.Instance under
 * the current Windows user name.
 */
namespace SelsaRen.Audit.UI.Shared.Classes.ViewModel
{
    #region Using Directives

    using SelsaRen.Audit.UI.Shared;
    using SelsaRen.Audit;
    using SelsaRen.Audit.Shared;
    using SelsaRen.Audit.Shared.Alerts;
    using SelsaRen.Audit.Reports.Shared;
    using SelsaRen.Audit.Reports.Shared;
    using SelsaRen.Audit.Shared.Event;
    using SelsaRen.Audit.Shared.Messages;
    using SelsaRen.Audit.Shared.Types;
    using SelsaRen.Audit.Shared.Types.Entities;
    using SelsaRen.Audit.UI.Shared.CommonClasses;
    using SelsaRen.Audit.UI.Shared.Classes;
    using SelsaRen.Audit.UI.Shared.Controls.Configure;
    using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;
    using SelsaRen.Audit.UI.Shared.Controls.Options;
    using SelsaRen.Audit.UI.Shared.Controls.Reports;
    using SelsaRen.Audit.UI.Shared.Properties;
    using SelsaRen.Audit.UI.Shared.Reports.ViewModel;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.UI.Forms;
    using SelsaRen.Audit.Shared.Reports;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// An instance keeps one selected report at a time. Its parsed definition in
    /// m_selectedReportCustomDefinition is changed in place by Columns, OrderByColumn,
    /// ReportAdvancedFilter and SimpleFilterDataChanged, and that same object is what saving,
    /// exporting and previewing serialize. Most members therefore need SelectedReport to have been
    /// set to a wrapper that has a Report.
    /// </summary>
    public class ReportsViewModel
    {
        #region Constructors

        /// <summary>
        /// The constructor sets the user name first, because every later service request and every
        /// new definition entity is stamped with it. It then loads the user options, which also
        /// creates m_userOptions so UserOprtionsViewModel is never null afterwards. Finally it adds
        /// seven icons to the shared SqlImages list and keeps the returned indexes, which
        /// LoadReportSummary uses when it builds summary nodes.
        /// </summary>
        public ReportsViewModel()
        {
            m_currentUser = Environment.UserDomainName + "\\" + Environment.UserName;
            // The boolean result is ignored here. LoadReportsAndTemplates calls LoadOptions again
            // and stops if it fails.
            LoadOptions();
            // Each call to AddImage appends to the shared image list and returns the new position.
            // The seven indexes are readonly and are only read by LoadReportSummary.
            m_imageIndexReport = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Report_16);
            m_imageIndexFilter = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Filter_16);
            m_imageIndexEventSources = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Events_16);
            m_imageIndexInternalOperations = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Internal_Operations_16);
            m_imageIndexSchema = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.AuditEventSchemaName_16);
            m_imageIndexClientHost = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.AuditEventClientHostName_16);
            m_imageIndexTextData = SqlImages.AddImage(global::SelsaRen.Audit.UI.Shared.Properties.Resources.Text_data_16);
        }

        #endregion Constructors

        #region Fields

        /// <summary>
        /// The full set of 13 output columns, in the order a new report shows them.
        /// GetNewReportDefinitionEntity uses it as the default display list, and the Columns getter
        /// uses it to find the columns that are hidden.
        /// </summary>
        private readonly ColumnType[] m_allOutputColumns = new[]
        {
            ColumnType.StartTime,
            ColumnType.ServerName,
            ColumnType.DatabaseName,
            ColumnType.LoginName,
            ColumnType.ApplicationName,
            ColumnType.ClientHostName,
            ColumnType.SchemaName,
            ColumnType.ObjectName,
            ColumnType.Operation,
            ColumnType.TextData,
            ColumnType.EventType,
            ColumnType.EventSource,
            ColumnType.AccessedObjectsList
        };

        private string m_currentUser = string.Empty;
        /// <summary>
        /// The eight string-valued columns that the simple filter edits as value lists.
        /// LoadSimpleFilterNonOperationValues walks this array and maps each column to one list
        /// property, or to TextData.
        /// </summary>
        private readonly ColumnType[] m_filterNonOperationColumnNames = new[]
        {
            ColumnType.ServerName,
            ColumnType.DatabaseName,
            ColumnType.SchemaName,
            ColumnType.ObjectName,
            ColumnType.LoginName,
            ColumnType.ClientHostName,
            ColumnType.ApplicationName,
            ColumnType.TextData
        };

        /// <summary>
        /// Holds the user's saved reports plus the default report, which LoadReports inserts at
        /// position 0. AddNewReport also inserts new unsaved reports at the top.
        /// </summary>
        private readonly ReportsDataSource m_reports = new ReportsDataSource();
        /// <summary>
        /// Holds one category node per entry of m_templatesList, each with its parsed templates as
        /// children. CreateTemplates rebuilds it.
        /// </summary>
        private readonly ReportsDataSource m_templates = new ReportsDataSource();
        /// <summary>
        /// Maps each of the five report categories to its embedded template XML strings.
        /// CreateTemplates deserializes every string as an ExportReportDefinition. Dictionary
        /// enumeration order decides the order of the category nodes.
        /// </summary>
        private readonly Dictionary<string, List<string>> m_templatesList = new Dictionary<string, List<string>>
                                                                            {
                                                                                { ReportsCategories.General, new List<string>
                                                                                                             {
                                                                                                                 global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.backup_and_dbcc_activities, 
                                                                                                                 global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.complete_audit_trail
                                                                                                             }
                                                                                },
                                                                                { ReportsCategories.Compliance, new List<string>
                                                                                                                {
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.basel_2, 
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.CFR11, 
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.ferpa, 
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.glba, 
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.HIPAA, 
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.PCI, 
                                                                                                                    global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.SOX
                                                                                                                }
                                                                                },
                                                                                { ReportsCategories.ChangeAndActivityAuditing, new List<string>
                                                                                                                               {
                                                                                                                                   global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.access_history, 
                                                                                                                                   global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.ddl_history, 
                                                                                                                                   global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.dml_history
                                                                                                                               }
                                                                                },
                                                                                { ReportsCategories.Security, new List<string>
                                                                                                              {
                                                                                                                  global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.logon_activity_history, 
                                                                                                                  global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.permission_changes, 
                                                                                                                  global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.security_configuration_history, 
                                                                                                                  global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.unauthorized_access
                                                                                                              }
                                                                                },
                                                                                { ReportsCategories.AuditingOverview, new List<string>
                                                                                                                      {
                                                                                                                          global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.audit_integrity_checks,
                                                                                                                          global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.audit_settings_history
                                                                                                                      }
                                                                                }
                                                                            };

        #endregion Fields

        #region Properties

        /// <summary>
        /// These list properties form the simple-filter view of the condition tree. The
        /// LoadSimpleFilter methods replace them from the tree, and SimpleFilterDataChanged turns
        /// each non-empty list into an Equals condition on its column. An empty list means no
        /// restriction on that column.
        /// </summary>
        public List<string> Applications { get; set; } = new List<string>();

        public List<string> ClientHosts { get; set; } = new List<string>();

        /// <summary>
        /// One-based page requested by LoadReportPreview. After a successful preview it is replaced
        /// by the page number the service reports it returned.
        /// </summary>
        public int CurrentPage { get; set; } = 1;

        public List<string> Databases { get; set; } = new List<string>();

        /// <summary>
        /// Holds three items (Trace, BeforeAfter, Internal). LoadSimpleFilterEventSources rebuilds
        /// it, and the IsSelected flags decide which event-source branches SimpleFilterDataChanged
        /// writes.
        /// </summary>
        public EventSourceParameterValue EventSourcesDataSource { get; set; } = new EventSourceParameterValue();

        /// <summary>
        /// The internal event types chosen in the simple filter. If every entry of
        /// InternalOperations is chosen, no event-type condition is written.
        /// </summary>
        public List<AuditEventType> InternalEventsDataSource { get; set; } = new List<AuditEventType>();

        public List<string> Logins { get; set; } = new List<string>();

        public LookupsData LookUpData { get; set; } = new LookupsData();

        public List<string> Objects { get; set; } = new List<string>();

        /// <summary>
        /// Cleared and refilled in place by LoadSimpleFilterOperations, so a reference held by a
        /// caller stays current. The others are replaced with new lists.
        /// </summary>
        public List<OperationType> Operations { get; set; } = new List<OperationType>();

        public PreviewGridDataSource PreviewGridDataSource { get; set; } = new PreviewGridDataSource();

        /// <summary>
        /// Fixed page size of 20. It is sent with every preview request and divides TotalRows in
        /// PageCount.
        /// </summary>
        public int RowsPerPage { get; private set; } = 20;

        public List<string> Schemas { get; set; } = new List<string>();

        public List<string> Servers { get; set; } = new List<string>();

        public SummaryModel Summary { get; set; } = new SummaryModel();

        /// <summary>
        /// A single search string. It is written as a Contains condition, and it is only read back
        /// from a TextData condition that has exactly one value.
        /// </summary>
        public string TextData { get; set; } = string.Empty;

        #endregion Properties

        #region Public properties

        /// <summary>
        /// The getter lists the displayed columns first, checked and in display order, followed by
        /// the columns from m_allOutputColumns that are not displayed, unchecked and in that
        /// array's order. For example, a display of [LoginName, StartTime] yields LoginName✓,
        /// StartTime✓, then ServerName✗, DatabaseName✗ and so on. Only display set 0 is read or
        /// written.
        /// </summary>
        public List<ColumnWrapper> Columns
        {
            get
            {
                var columnWrappers = new List<ColumnWrapper>();
                columnWrappers.AddRange(m_selectedReportCustomDefinition.DisplayColumns[0].Select(c => new ColumnWrapper(c, true)).ToList());
                var visibleColumns = m_selectedReportCustomDefinition.DisplayColumns[0].Select(c => c.ColumnType).ToList();
                // Except compares ColumnType values and returns each remaining column once.
                var unvisibleColumn = m_allOutputColumns.Except(visibleColumns);
                columnWrappers.AddRange(unvisibleColumn.Select(c => new ColumnWrapper(new OutputColumn() { ColumnType = c }, false)));
                return columnWrappers;
            }
            // The setter keeps the checked wrappers in the order they arrive and drops the
            // unchecked ones. Reordering the wrappers therefore reorders the report's columns, and
            // unchecking all of them leaves an empty display set.
            set
            {
                var newColumns = new List<OutputColumn>();
                foreach (var v in value)
                {
                    if (v.Checked)
                    {
                        newColumns.Add(v.Column);
                    }
                }
                m_selectedReportCustomDefinition.DisplayColumns[0] = newColumns.ToArray();
            }
        }

        /// <summary>
        /// A null value means no lower bound. When set, SimpleFilterDataChanged writes it as a
        /// StartTime GreaterThan condition.
        /// </summary>
        public DateTime? DateTimeFrom { get; set; }

        /// <summary>
        /// A null value means no upper bound. When set, it becomes a StartTime LessThan condition.
        /// </summary>
        public DateTime? DateTimeTo { get; set; }

        /// <summary>
        /// Reads and writes only the first sort column of the selected definition, so the
        /// definition must already have at least one OrderBy entry. New definitions start with
        /// StartTime descending.
        /// </summary>
        public OrderByColumn OrderByColumn
        {
            get { return m_selectedReportCustomDefinition.OrderBy[0]; }
            set { m_selectedReportCustomDefinition.OrderBy[0] = value; }
        }

        public int PageCount
        {
            // Rounds up so a partial last page still counts. For example, 45 rows at 20 per page
            // gives 2.25, which becomes 3 pages. With no rows the result is 0.
            get { return (int)Math.Ceiling((float)TotalRows / (float)RowsPerPage); }
        }

        public List<Condition> ReportAdvancedFilter
        {
            get { return m_selectedReportCustomDefinition.FilterProxy; }
            // Replacing the tree also reloads every simple-filter list, the lookups and the
            // summary, so those views match the advanced edit.
            set
            {
                m_selectedReportCustomDefinition.FilterProxy = value;
                LoadReportSimpleFilterData();
            }
        }

        /// <summary>
        /// The name as currently edited. LoadReportSimpleFilterData resets it to the definition's
        /// stored name, and saving, export and duplicate checks read it.
        /// </summary>
        public string ReportName { get; set; }

        public ReportsDataSource Reports
        {
            get { return m_reports; }
        }


        public ReportWrapper SelectedReport
        {
            get
            {
                return m_selectedReport;
            }
            // Selecting a report parses its stored binary definition into a fresh
            // CustomReportDefinition, so edits do not touch the wrapper until SaveReport
            // serializes them. It then repopulates all simple-filter data. Setting null clears the
            // working definition, and members that read it must not be called until another report
            // is selected.
            set
            {
                m_selectedReport = value;
                if (m_selectedReport != null)
                {
                    this.m_selectedReportCustomDefinition = GetCustomReportDefinition(m_selectedReport);
                    LoadReportSimpleFilterData();
                }
                else
                {
                    this.m_selectedReportCustomDefinition = null;
                }
            }
        }

        public ReportsDataSource Templates
        {
            get { return m_templates; }
        }

        /// <summary>
        /// Set only from the total count in a preview reply.
        /// </summary>
        public long TotalRows { get; private set; }

        public ReportingSettingsViewModel UserOprtionsViewModel
        {
            get { return m_userOptions; }
        }

        /// <summary>
        /// Internal operations
        /// </summary>
        public static List<AuditEventType> InternalOperations
        {
            // Returns the shared static list itself, so any change made through it is seen by
            // every instance and by the all-selected test in SimpleFilterDataChanged.
            get
            {
                return s_internalOperations;
            }
        }

        /// <summary>
        /// Identifies the last export request. ExportToDocumentCancel sends this id, so a cancel is
        /// only meaningful on the same instance after ExportToDocument has run.
        /// </summary>
        Guid ExportToDocumentId { get; set; }

        bool IsSelectedBeforeAfterEventSource
        {
            // True only when the BeforeAfter item exists and is selected. Find returns null when
            // no item matches.
            get { return EventSourcesDataSource.EventSourceItems.Find(es => es.EventSource == EventSources.BeforeAfter && es.IsSelected) != null; }
        }

        bool IsSelectedInternalEventSource
        {
            // True only when the Internal item is selected.
            get { return EventSourcesDataSource.EventSourceItems.Find(es => es.EventSource == EventSources.Internal && es.IsSelected) != null; }
        }

        bool IsSelectedTraceEvenetSource
        {
            // True only when the Trace item is selected.
            get { return EventSourcesDataSource.EventSourceItems.Find(es => es.EventSource == EventSources.Trace && es.IsSelected) != null; }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// Builds a new, unsaved report from an existing one, such as a template. The copy has a
        /// fresh Id from GetNewReportDefinitionEntity, a name made unique among Reports, the
        /// source's user name and definition, and the source's name kept as TemplatedText. It is
        /// inserted at the top of Reports without contacting the service.
        /// </summary>
        public void AddNewReport(ReportWrapper report)
        {
            // Parsing and then re-serializing gives the new entity its own definition bytes,
            // rather than pointing at the source's data.
            var reportDefinition = CustomReportDefinition.GetDefinitionData(report.Report);
            var definition = GetNewReportDefinitionEntity();
            // Based on the wrapper's display text, not the definition name. If that text is
            // already taken, a number is appended.
            definition.DefinitionName = CheckNewReportName(report.Text);
            definition.UserName = report.Report.UserName;
            definition.DefinitionData = reportDefinition.GetDefinitionDataBinary();
            var reportWrapper = new ReportWrapper(definition);
            reportWrapper.TemplatedText = report.Report.DefinitionName;
            Reports.Insert(0, reportWrapper);
        }

        /// <summary>
        /// Decides whether the current tree has a shape the simple-filter lists can show. First,
        /// every condition except StartTime must use Equals (TextData may also use Contains). The
        /// code then branches on the number of top-level EventSource conditions. With none, the
        /// whole level is checked flat. With one, its children and the other top-level conditions
        /// are checked together. With two, each one's children are checked separately. With three
        /// or more, it returns true.
        /// </summary>
        public bool CanShowSimpleFilter()
        {
            var conditions = m_selectedReportCustomDefinition.FilterProxy;
            if (!CheckSimpleFilterConditionForMatchingOperation(conditions)) { return false; }
            // Only the top level is searched here. EventSource conditions nested deeper are
            // treated as ordinary conditions by the checks below.
            var eventSourceNameCondition = conditions.FindAll(c => c.PropertyName.Equals(ColumnType.EventSource.ToString()));
            if (eventSourceNameCondition.Count == 0) { return CanShowSimpleFilterSameLevelConditions(conditions); }
            if (eventSourceNameCondition.Count == 1)
            {
                // A single EventSource condition that lists several sources including Internal is
                // accepted only if it stands alone with no children. For example, {Trace,
                // Internal} with a DatabaseName child returns false. If it lists several sources
                // but not Internal, it falls through to the pooled check below.
                if (eventSourceNameCondition[0].Values.Count > 1)
                {
                    if (eventSourceNameCondition[0].Values.Find(v => v.Equals(EventView.GetEventSourceName(EventSources.Internal))) != null)
                    {
                        if (eventSourceNameCondition[0].NextConditions.Count > 0 || m_selectedReportCustomDefinition.FilterProxy.Count > 1) { return false; }
                        return true;
                    }
                }
                // The children of the EventSource condition and its top-level siblings are pooled
                // into one list and judged as a single level.
                var allPropertiesCondition = new List<Condition>();
                allPropertiesCondition.AddRange(eventSourceNameCondition[0].NextConditions);
                allPropertiesCondition.AddRange(conditions.FindAll(c => !c.PropertyName.Equals(ColumnType.EventSource.ToString())));
                return CanShowSimpleFilterSameLevelConditions(allPropertiesCondition);
            }
            // Two EventSource conditions pass only as the pair SimpleFilterDataChanged builds when
            // Internal is selected together with Trace and/or BeforeAfter. There must be exactly
            // two top-level conditions, at least one joined with Or, and one whose only value is
            // the Internal name.
            if (eventSourceNameCondition.Count == 2)
            {
                if (conditions.Count > 2) { return false; }
                if (conditions.FindAll(c => c.LogicalOperator == LogicalOperator.Or).Count == 0) { return false; }
                var internalCondition = conditions.Find(c => c.Values.Contains(EventView.GetEventSourceName(EventSources.Internal)));
                if (internalCondition == null || internalCondition.Values.Count > 1) { return false; }
                return CanShowSimpleFilterSameLevelConditions(eventSourceNameCondition[0].NextConditions) && CanShowSimpleFilterSameLevelConditions(eventSourceNameCondition[1].NextConditions);
            }
            return true;
        }

        /// <summary>
        /// True when any other report in Reports already has the edited name, after trimming.
        /// </summary>
        public bool CheckReportForDuplicatedName()
        {
            if (GetReportWithDuplicatedName() != null) { return true; }
            return false;
        }

        /// <summary>
        /// Requires a selected report. The default report is the one LoadReports builds from the
        /// complete audit trail template.
        /// </summary>
        public bool CheckReportIsDefault()
        {
            return this.m_selectedReport.Type == ReportWrapper.ReportItemType.ReportDefault;
        }

        /// <summary>
        /// Returns a message to show, or null if the choices are acceptable. At least one event
        /// source must be selected. Operations are required only when Trace or BeforeAfter is
        /// selected, so Internal alone with no operations passes.
        /// </summary>
        public string CheckSimpleFilterConditions()
        {
            if (!IsSelectedTraceEvenetSource && !IsSelectedBeforeAfterEventSource && !IsSelectedInternalEventSource)
            {
                return GuiStrings.ReportSimpleFilterMissingEventSources;
            }
            if (Operations.Count == 0)
            {
                if (IsSelectedTraceEvenetSource || IsSelectedBeforeAfterEventSource) { return GuiStrings.ReportSimpleFilterMissingOperations; }
            }
            return null;
        }

        /// <summary>
        /// Returns null for null input, and a text-only wrapper when there is no Report (for
        /// example, a category node). Otherwise the clone keeps the Id, name, user and Type, gets
        /// definition bytes re-serialized from a parsed copy, and takes any other entity fields
        /// from GetNewReportDefinitionEntity. IsSaved and other wrapper flags are not copied from
        /// the source.
        /// </summary>
        public ReportWrapper CloneReport(ReportWrapper report)
        {
            if (report == null) { return null; }
            if (report.Report == null) { return new ReportWrapper(report.Text); }
            var definition = GetNewReportDefinitionEntity();
            definition.DefinitionName = report.Report.DefinitionName;
            definition.UserName = report.Report.UserName;
            definition.Id = report.Report.Id;
            definition.DefinitionData = CustomReportDefinition.GetDefinitionData(report.Report).GetDefinitionDataBinary();
            return new ReportWrapper(definition) { Type = report.Type };
        }

        /// <summary>
        /// Serializes the edited name, the live definition and the user's options to the file. The
        /// SQL expression is not regenerated first, unlike ExportToDocument. Any exception is
        /// logged and turned into a false result.
        /// </summary>
        public bool ExportReport(string exportFilePath)
        {
            bool isSuccessful = true;
            try
            {
                Serialization.ToFile(new ExportReportDefinition() { ReportName = ReportName, ReportDefinition = m_selectedReportCustomDefinition, UserOptions = m_userOptions.UserOptionsDataObject }, exportFilePath);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                isSuccessful = false;
            }
            return isSuccessful;
        }

        public string ExportReportGetExportFileName()
        {
            // The name is a fixed prefix with its spaces removed, the report name with initial
            // capitals, and a timestamp from FileSystem.DateTimeExportFormat, joined by
            // underscores. No extension is added.
            return string.Format("{0}_{1}_{2}", "SelsaRen Audit".Replace(" ", string.Empty), string.Format("{0}", FileSystem.UppercaseFirstLetterText(ReportName, true)), FileSystem.DateTimeExportFormat());
        }

        /// <summary>
        /// Regenerates the SQL WHERE expression, then asks the service to render the report in the
        /// chosen format. The request carries a new export id kept in ExportToDocumentId. It waits
        /// with an Int32.MaxValue millisecond timeout, about 24.8 days. If the reply carries file
        /// bytes, they are written to targetFilePath. Returns an error text or null. A format
        /// missing from ExportFormatMapping makes the dictionary indexer throw.
        /// </summary>
        public string ExportToDocument(ExportFormatType formatType, string targetFilePath)
        {
            var exportReportDefinition = new ExportReportDefinition() { ReportName = ReportName, ReportDefinition = GetCurrentCustomReportDefinitionWithSQLWhereExpression(), UserOptions = m_userOptions.UserOptionsDataObject };
            ExportToDocumentId = Guid.NewGuid();
            var startExportReportRequest = new StartExportReportRequest()
            { FileFormat = ExportFormatMapping[formatType], UserName = m_currentUser, ReportDefinitionXml = Serialization.ToXmlString(exportReportDefinition), RequestedDate = DateTime.Now, ExportedReportId = ExportToDocumentId, FullFilename = targetFilePath };

            var report = Communication.Instance.SendMessage<CommReportExportStartMessage>(
                new CommReportExportStartMessage() { StartExportReportRequest = startExportReportRequest }, Int32.MaxValue);

            // Only a failed reply that carries error text is returned as an error. Any other reply
            // goes on to the file-bytes check.
            if (!report.Success && !string.IsNullOrEmpty(report.Error))
                return report.Error;
            else
            {
                if (report.Message.StartExportReportRequest.FileBytes != null)
                {
                    try
                    {
                        // Replaces any existing file at that path. A write failure is returned as
                        // its message and is not logged.
                        File.WriteAllBytes(targetFilePath, report.Message.StartExportReportRequest.FileBytes);
                    }
                    catch (Exception exc)
                    {
                        return exc.Message;
                    }
                }

            }
            return null;
        }    

        /// <summary>
        /// Asks the service to remove the export identified by ExportToDocumentId for this user,
        /// with a 30 second timeout. Returns error text or null.
        /// </summary>
        public string ExportToDocumentCancel()
        {
            var report = Communication.Instance.SendMessage<CommReportExportRemoveMessage>(
                new CommReportExportRemoveMessage(ExportToDocumentId, m_currentUser), 30000);

            if (!report.Success && !string.IsNullOrWhiteSpace(report.Error))
                return report.Error;
            return null;
        }

        /// <summary>
        /// Produces the starting point for every new, cloned and imported report. It has no filter,
        /// all 13 columns shown, sorting by StartTime descending, a new Guid, the constant default
        /// name and the current user. Callers overwrite the name and, when cloning, the Id.
        /// </summary>
        public ReportDefinitionEntity GetNewReportDefinitionEntity()
        {
            var defaultReportDefinition = new CustomReportDefinition()
            {
                FilterProxy = new List<Condition>(),
                DisplayColumns = new[] { m_allOutputColumns.Select(t => new OutputColumn() { ColumnType = t }).ToArray() },
                OrderBy = new[] { new OrderByColumn() { ColumnType = ColumnType.StartTime, Descending = true } },
            };
            var definition = new ReportDefinitionEntity();
            definition.Id = Guid.NewGuid();
            definition.DefinitionData = defaultReportDefinition.GetDefinitionDataBinary();
            definition.DefinitionName = ReportsViewModel.DEFAULT_NEW_REPORT_DEFINITION_NAME;
            definition.UserName = m_currentUser;
            return definition;
        }

        public ReportWrapper GetReportWithDuplicatedName()
        {
            // Finds another report whose trimmed display text equals the trimmed edited name,
            // using a case-sensitive comparison. For example, " Logons " matches "Logons" but not
            // "logons". The default report always counts as "another" report, even when it is the
            // selected one, and any other report counts when its Id differs from the selected one.
            return Reports.Find(r => (r.Type == ReportWrapper.ReportItemType.ReportDefault || r.Report.Id != this.m_selectedReport.Report.Id) && r.Text.Trim().Equals(ReportName.Trim()));
        }

        /// <summary>
        /// Reads an exported definition, gives it a fresh Id and the current user, and makes its
        /// name unique among Reports. It is not added to Reports. Any failure, including a file
        /// that yields no definition, is logged and returns null.
        /// </summary>
        public ReportWrapper ImportReportFromFile(string filePath)
        {
            ReportWrapper reportWrapper = null;
            try
            {
                var reportDefinition = Serialization.FromFile<ExportReportDefinition>(filePath);
                reportWrapper = GetReportWrapperFromExportDefinition(reportDefinition);
                reportWrapper.Report.DefinitionName = CheckNewReportName(reportWrapper.Report.DefinitionName);
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
            return reportWrapper;
        }

        public bool LoadLookupsData()
        {
            // Times out after 1,800,000 ms, which is 30 minutes.
            var report = Communication.Instance.SendMessage<CommReportLookupsGetMessage>(new CommReportLookupsGetMessage() { Username = m_currentUser }, 1800000);
            // On failure, the previous LookUpData is kept and false is returned.
            if (!report.Success) { return false; }
            LookUpData = Serialization.FromXmlString<LookupsData>(report.Message.LookupsXml);
            return true;
        }

        public bool LoadOptions()
        {
            // Creates the settings view model on first use only, so later calls reload the same
            // instance.
            if (m_userOptions == null) { m_userOptions = new ReportingSettingsViewModel(); }
            return m_userOptions.LoadOptions();
        }

        /// <summary>
        /// Fetches one page of matching events for the live definition and fills
        /// PreviewGridDataSource. The grid is cleared first, so a failed request leaves it empty
        /// while CurrentPage and TotalRows keep their old values. Exceptions thrown by SendMessage
        /// itself are not caught here. Only exceptions raised while processing the reply are
        /// logged.
        /// </summary>
        public void LoadReportPreview()
        {
            PreviewGridDataSource.Clear();
            // The returned object is the selected definition itself. The lines below rebuild its
            // Parameters and SqlWhereExpression a second time in place, with a fresh parameter
            // list so parameters do not pile up across calls.
            var customReportDefinition = GetCurrentCustomReportDefinitionWithSQLWhereExpression();
            var condition = new Condition();
            customReportDefinition.Parameters = new List<SqlParameterProxy>();
            // An empty root condition whose children are the top-level conditions lets ToSql treat
            // the whole list as one group.
            condition.NextConditions = customReportDefinition.FilterProxy;
            customReportDefinition.SqlWhereExpression = ConditionToSql.ToSql(condition, customReportDefinition.Parameters, true, false);
            var requestMessage = new PagedReportDataRequest();
            requestMessage.RowsPerPage = RowsPerPage;
            requestMessage.CurrentPage = CurrentPage;
            requestMessage.Username = this.m_currentUser;
            requestMessage.ReportDefinitionXml = Serialization.ToXmlString(customReportDefinition);
            var report = Communication.Instance.SendMessage<CommReportEventsListMessage>(new CommReportEventsListMessage(requestMessage), 1800000);
            try
            {
                // A null reply, or a failed reply with error text, ends the preview. A failed
                // reply without error text continues to the next steps.
                if (report == null || (!report.Success && !string.IsNullOrWhiteSpace(report.Error)))
                {
                    return;
                }
                // Every event on the page shares one data source holding all before/after changes
                // returned for that page.
                var dataSource = new BeforeAfterDataSource();
                dataSource.BeforeAfterChanges = report.Message.Changes;

                foreach (var ev in report.Message.Events)
                {
                    ev.BeforeAfterDataSource = dataSource;
                    if (ev.IsBeforeAfterDetailsVisible)
                    {
                        // Events with before/after details get the fixed text "BeforeAfter" in
                        // their TextData column, replacing whatever text they had.
                        ev.TextData = "BeforeAfter";
                    }
                }

                PreviewGridDataSource.AddRange(report.Message.Events.Select(ev => new PreviewGridItemWrapper(ev)));

                // The service reports which page it returned, and that value replaces the
                // requested page.
                this.CurrentPage = report.Message.ResultingPageNumber;
                this.TotalRows = report.Message.TotalCount;
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
            }
        }

        public void LoadReportsAndTemplates()
        {
            // If the user options fail to load, neither templates nor reports are loaded.
            // Otherwise templates are built before the reports list.
            if (!this.LoadOptions()) { return; }
            this.CreateTemplates();
            this.LoadReports();
        }

        /// <summary>
        /// Requires a selected report with a parsed definition. The order matters only at the end:
        /// LoadReportSummary runs last because it reads every list filled above. LoadLookupsData
        /// contacts the service on every call, with a 30 minute timeout, and its result is ignored.
        /// </summary>
        public void LoadReportSimpleFilterData()
        {
            this.ReportName = m_selectedReport.Report.DefinitionName;
            this.LoadSimpleFilterEventSources();
            this.LoadSimpleFilterNonOperationValues();
            this.LoadSimpleFilterOperations();
            this.LoadSimpleFilterDateTime();
            this.LoadLookupsData();
            this.LoadReportSummary();
        }

        /// <summary>
        /// Rebuilds the summary tree with the report name at the root. Under it go the selected
        /// operations, the selected event sources, and a Filter node holding one group per
        /// non-empty value list, the text search and the chosen internal events. Groups with
        /// nothing to show are left out, and the Filter node is added only if it has at least one
        /// child.
        /// </summary>
        public void LoadReportSummary()
        {
            Summary.Clear();
            Summary.ImageList = SqlImages.ImageList;
            var report = new SummaryItemWrapper(ReportName, m_imageIndexReport, ReportName);
            Summary.Add(report);
            if (Operations != null && Operations.Count > 0)
            {
                // The operations subtree is built from every operation type, marked with the
                // current Operations selection. Its node ids are prefixed with the report node's
                // id followed by \Op. It is attached only if it has children.
                var eventType = AuditingFilterViewModel.GetOperations(OperationsTree.OperationDatasource.GetOperationsTree(SelsaRen.Audit.Shared.Event.Mappings.AllOperationTypes), Operations, string.Format("{0}\\Op", report.ID), SqlImages.GetCommonIndex(CommonImages.Operations));
                if (eventType != null && eventType.HasChildren)
                {
                    report.AddChild(eventType);
                }
            }
            var eventSource = EventSourcesDataSource;
            if (eventSource != null)
            {
                var es = new SummaryItemWrapper(ReportsString.EventSource, m_imageIndexEventSources, ReportsString.EventSource);
                foreach (var eSSelected in eventSource.EventSourceItems.Where(i => i.IsSelected))
                {
                    es.AddChild(new SummaryItemWrapper(eSSelected.EventSourceName, m_imageIndexEventSources, eSSelected.EventSourceName));
                }
                if (es.HasChildren)
                {
                    report.AddChild(es);
                }
            }
            
            var filter = new SummaryItemWrapper(ReportsString.Filter, m_imageIndexFilter, ReportsString.Filter);
            if (Servers != null && Servers.Count > 0)
            {
                // The group label is the column's resource string with an s appended. Each value
                // becomes a child node whose third argument is the group's id.
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ServerName.ToString()) + "s", SqlImages.GetCommonIndex(CommonImages.Server), SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ServerName.ToString()) + "s");
                foreach (var s in Servers)
                {
                    e.AddChild(new SummaryItemWrapper(s, SqlImages.GetCommonIndex(CommonImages.Server), e.ID));
                }
                filter.AddChild(e);
            }
            if (Databases != null && Databases.Count > 0)
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.DatabaseName.ToString()) + "s", SqlImages.GetCommonIndex(CommonImages.Database), SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.DatabaseName.ToString()) + "s");
                foreach (var d in Databases)
                {
                    e.AddChild(new SummaryItemWrapper(d, SqlImages.GetCommonIndex(CommonImages.Database), e.ID));
                }
                filter.AddChild(e);
            }
            if (Schemas != null && Schemas.Count > 0)
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.SchemaName.ToString()) + "s", m_imageIndexSchema, SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.SchemaName.ToString()) + "s");
                foreach (var s in Schemas)
                {
                    e.AddChild(new SummaryItemWrapper(s, m_imageIndexSchema, e.ID));
                }
                filter.AddChild(e);
            }
            if (Objects != null && Objects.Count > 0)
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ObjectName.ToString()) + "s", SqlImages.GetCommonIndex(CommonImages.Objects), SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ObjectName.ToString()) + "s");
                foreach (var s in Objects)
                {
                    e.AddChild(new SummaryItemWrapper(s, SqlImages.GetCommonIndex(CommonImages.Objects), e.ID));
                }
                filter.AddChild(e);
            }
            if (Logins != null && Logins.Count > 0)
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.LoginName.ToString()) + "s", SqlImages.GetCommonIndex(CommonImages.Logins), SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.LoginName.ToString()) + "s");
                foreach (var s in Logins)
                {
                    e.AddChild(new SummaryItemWrapper(s, SqlImages.GetCommonIndex(CommonImages.Login), e.ID));
                }
                filter.AddChild(e);
            }
            if (ClientHosts != null && ClientHosts.Count > 0)
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ClientHostName.ToString()) + "s", m_imageIndexClientHost, SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.LoginName.ToString()) + "s");
                foreach (var s in ClientHosts)
                {
                    e.AddChild(new SummaryItemWrapper(s, m_imageIndexClientHost, e.ID));
                }
                filter.AddChild(e);
            }
            if (Applications != null && Applications.Count > 0)
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ApplicationName.ToString()) + "s", SqlImages.GetCommonIndex(CommonImages.Windows), SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.ApplicationName.ToString()) + "s");
                foreach (var s in Applications)
                {
                    e.AddChild(new SummaryItemWrapper(s, SqlImages.GetCommonIndex(CommonImages.Windows), e.ID));
                }
                filter.AddChild(e);
            }
            // The text search is a single value, so its group always has exactly one child.
            if (!string.IsNullOrEmpty(TextData))
            {
                var e = new SummaryItemWrapper(SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.TextData.ToString()), m_imageIndexTextData, SelsaRen.Audit.Reports.Shared.Properties.ColumnNames.ResourceManager.GetString(ColumnType.TextData.ToString()));
                e.AddChild(new SummaryItemWrapper(TextData, m_imageIndexTextData, e.ID));
                filter.AddChild(e);
            }
            // Assumes the list is not null, which holds because every assignment in this class
            // sets a new list.
            var internalEvents = InternalEventsDataSource;
            if (internalEvents.Count > 0)
            {
                var ie = new SummaryItemWrapper(ReportsString.InternalOperations, m_imageIndexInternalOperations, ReportsString.InternalOperations);
                foreach (var iE in internalEvents)
                {
                    // Each child shows the enum's description and uses the enum name as its id.
                    ie.AddChild(new SummaryItemWrapper(EnumHelper.GetDescriptionFromEnum(iE), m_imageIndexInternalOperations, iE.ToString()));
                }
                filter.AddChild(ie);
            }
            if (filter.HasChildren)
            {
                report.AddChild(filter);
            }
        }

        /// <summary>
        /// Reads StartTime conditions from anywhere in the tree, clearing both bounds first. If any
        /// of them lacks a DateTime first value, both stay null. With one condition, GreaterThan
        /// sets From and LessThan sets To, and any other operation leaves both null. With two or
        /// more, only the first two are used. For example, [GreaterThan 1 Jan, LessThan 1 Feb]
        /// gives From = 1 Jan and To = 1 Feb, and [LessThan X, GreaterThan Y] gives From = Y and To
        /// = X.
        /// </summary>
        public void LoadSimpleFilterDateTime()
        {
            DateTimeTo = DateTimeFrom = null;
            var filterDateTime = GetConditions(m_selectedReportCustomDefinition.FilterProxy, ColumnType.StartTime.ToString());
            if (filterDateTime.Count == 0) { return; }
            if (filterDateTime.Count == 0 || filterDateTime.FindAll(c => c.Values.Count == 0 || !(c.Values[0] is DateTime)).Count > 0) { return; }
            if (filterDateTime.Count == 1)
            {
                if (filterDateTime[0].MatchingOperation == MatchingOperation.GreaterThan)
                {
                    DateTimeFrom = (DateTime)filterDateTime[0].Values[0];
                    DateTimeTo = null;
                    return;
                }
                if (filterDateTime[0].MatchingOperation == MatchingOperation.LessThan)
                {
                    DateTimeFrom = null;
                    DateTimeTo = (DateTime)filterDateTime[0].Values[0];
                    return;
                }
            }
            else if (filterDateTime.Count >= 2)
            {
                if (filterDateTime[0].MatchingOperation == MatchingOperation.GreaterThan)
                {
                    DateTimeFrom = (DateTime)filterDateTime[0].Values[0];
                    DateTimeTo = (DateTime)filterDateTime[1].Values[0];
                    return;
                }
                if (filterDateTime[0].MatchingOperation == MatchingOperation.LessThan)
                {
                    DateTimeFrom = (DateTime)filterDateTime[1].Values[0];
                    DateTimeTo = (DateTime)filterDateTime[0].Values[0];
                }
            }
        }

        /// <summary>
        /// Resets the three sources to unselected, then marks them from EventSource conditions
        /// anywhere in the tree. When the tree has no such condition, all three are selected. This
        /// matches SimpleFilterDataChanged, which writes none when all three sources are chosen
        /// with no other filter. Values that match no item's EventSourceName are ignored.
        /// </summary>
        public void LoadSimpleFilterEventSources()
        {
            EventSourcesDataSource = new EventSourceParameterValue()
            {
                EventSourceItems = new List<EventSourceParameterItem>()
                                               {
                                                   new EventSourceParameterItem{ IsSelected = false, EventSource = EventSources.Trace },                                                                                 
                                                   new EventSourceParameterItem{ IsSelected = false, EventSource = EventSources.BeforeAfter },
                                                   new EventSourceParameterItem{ IsSelected = false, EventSource = EventSources.Internal },
                                               }
            };
            var filterEventSource = GetConditions(m_selectedReportCustomDefinition.FilterProxy, ColumnType.EventSource.ToString());
            if (filterEventSource.Count == 0)
            {
                foreach (var es in EventSourcesDataSource.EventSourceItems) { es.IsSelected = true; }
            }
            else
            {
                foreach (var condition in filterEventSource)
                {
                    EventSourceParameterItem es = null;
                    foreach (var eventSource in condition.Values)
                    {
                        es = EventSourcesDataSource.EventSourceItems.Find(i => i.EventSourceName.Equals(eventSource));
                        if (es != null) { es.IsSelected = true; }
                    }
                }
            }
        }

        /// <summary>
        /// For each of the eight columns, only the first matching condition found in a depth-first
        /// search is used, and its values are cast to string. The Internal branch repeats the
        /// ServerName and TextData conditions, so in that case the copy found first wins. TextData
        /// is filled only when that condition has exactly one value.
        /// </summary>
        public void LoadSimpleFilterNonOperationValues()
        {
            List<Condition> conditions = null;
            List<string> values = null;
            foreach (var columnType in m_filterNonOperationColumnNames)
            {
                conditions = GetConditions(m_selectedReportCustomDefinition.FilterProxy, columnType.ToString());
                if (conditions.Count == 0) { values = new List<string>(); }
                else
                {
                    // Cast<string> throws InvalidCastException if any value in the condition is
                    // not a string.
                    values = conditions[0].Values.Cast<string>().ToList();
                }
                switch (columnType)
                {
                    case ColumnType.ApplicationName:
                        this.Applications = values;
                        break;
                    case ColumnType.ClientHostName:
                        this.ClientHosts = values;
                        break;
                    case ColumnType.DatabaseName:
                        this.Databases = values;
                        break;
                    case ColumnType.LoginName:
                        this.Logins = values;
                        break;
                    case ColumnType.ObjectName:
                        this.Objects = values;
                        break;
                    case ColumnType.SchemaName:
                        this.Schemas = values;
                        break;
                    case ColumnType.ServerName:
                        this.Servers = values;
                        break;
                    case ColumnType.TextData:
                        this.TextData = string.Empty;
                        if (values.Count == 1) { this.TextData = values[0]; }
                        break;
                }
            }
            // Internal events are read back only when exactly one EventTypeId condition exists.
            // With none, or with two or more, the list stays empty.
            this.InternalEventsDataSource = new List<AuditEventType>();
            var filterInternalEvents = GetConditions(m_selectedReportCustomDefinition.FilterProxy, AdvancedFilter.FieldType.EventTypeId.ToString());
            if (filterInternalEvents.Count == 1)
            {
                this.InternalEventsDataSource.AddRange(filterInternalEvents[0].Values.Select(i => (AuditEventType)i));
            }
        }

        /// <summary>
        /// With no Operation condition anywhere, every operation type is treated as selected.
        /// Otherwise the values of all Operation conditions are appended in tree order. For
        /// example, a server-operation condition followed by a database-operation condition yields
        /// the server values and then the database values.
        /// </summary>
        public void LoadSimpleFilterOperations()
        {
            Operations.Clear();
            var filterOperations = GetConditions(m_selectedReportCustomDefinition.FilterProxy, ColumnType.Operation.ToString());
            if (filterOperations.Count == 0) { Operations.AddRange(Mappings.AllOperationTypes.ToList()); return; }
            foreach (var conditionValue in filterOperations)
            {
                Operations.AddRange(conditionValue.Values.Cast<OperationType>().ToList());
            }
        }

        /// <summary>
        /// A saved report is deleted on the service first, with a 30 second timeout. If that fails
        /// with error text, a warning box is shown, the error is returned and the report stays in
        /// Reports. Exceptions are logged and returned as their message. An unsaved report, or one
        /// whose deletion succeeded, is removed from Reports, and null is returned.
        /// </summary>
        public string RemoveReport(ReportWrapper report)
        {
            if (report.IsSaved)
            {
                try
                {
                    var removeResult = Communication.Instance.SendMessage<CommReportCustomDefinitionDeleteMessage>(new CommReportCustomDefinitionDeleteMessage(report.Report.Id), 30000);
                    if (!removeResult.Success && !string.IsNullOrWhiteSpace(removeResult.Error))
                    {
                        MetroMessage.Warning(null, removeResult.Error, MessageBoxButtons.OK);
                        return removeResult.Error;
                    }
                }
                catch (Exception exc)
                {
                    Logger.Exception(exc);
                    return exc.Message;
                }
            }
            Reports.Remove(report);
            return null;
        }

        /// <summary>
        /// Serializes a copy of the selected report, carrying the edited definition and name, and
        /// sends it to the service. The name must not be empty, and every condition must have a
        /// value. The Reports list itself is not updated here. Returns a message text or null.
        /// </summary>
        public string SaveReport()
        {
            // The copy is made before validation, so the Id and name changes below affect only the
            // copy and never m_selectedReport.
            var report = GetCurrentReport();
            if (string.IsNullOrEmpty(ReportName)) { return ReportsString.ReportNameCantBeEmpty; }
            if (!IsValidCondition(m_selectedReportCustomDefinition.FilterProxy)) { return ReportsString.SomeFilterExpressionsDontHaveAValue; }
            var reportWithDuplicatedName = GetReportWithDuplicatedName();
            // When another report already has the name: if the default report is being saved, it
            // gets a numbered unique name and a new Id, so it is stored as a separate custom
            // report. Otherwise the other report is deleted, so this one takes its name. A failed
            // delete is logged but does not stop the save.
            if (reportWithDuplicatedName != null)
            {
                if (report.Type == ReportWrapper.ReportItemType.ReportDefault)
                {
                    report.Report.DefinitionName = CheckNewReportName(report.Report.DefinitionName);
                    report.Report.Id = Guid.NewGuid();
                }
                else
                {
                    var removeResult = RemoveReport(reportWithDuplicatedName);
                    if (!string.IsNullOrEmpty(removeResult))
                    {
                        Logger.Error(removeResult);
                    }
                }
            }
            else
            {
                // Renaming a saved report gives the copy a new Id when its name differs from the
                // list entry with the same Id. The new name is then stored as a separate record
                // next to the old one.
                if (m_selectedReport.IsSaved)
                {
                    var reportWithNewName = Reports.Find(r => { if (r.Report.Id == m_selectedReport.Report.Id) { return true; } return false; });
                    if (reportWithNewName != null && !reportWithNewName.Text.Trim().Equals(report.Report.DefinitionName.Trim()))
                    {
                        report.Report.Id = Guid.NewGuid();
                    }
                }
            }
            // The entity is sent as XML with a 30 second timeout. A failed reply without error
            // text is treated as success.
            var result = Communication.Instance.SendMessage<CommReportCustomDefinitionSaveMessage>(new CommReportCustomDefinitionSaveMessage(m_currentUser, Serialization.ToXmlString(report.Report)), 30000);
            if (!result.Success && !string.IsNullOrWhiteSpace(result.Error))
            {
                return result.Error;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the selected definition's filter from the simple-filter properties, emptying
        /// the existing list in place first. Trace and BeforeAfter share one EventSource condition,
        /// which holds the property and operation conditions. Internal gets its own condition
        /// joined by Or, with only the server, text and event-type conditions under it. Date bounds
        /// go under every EventSource condition, or at the top level if there is none. When no
        /// source is selected, only the date bounds remain.
        /// </summary>
        public void SimpleFilterDataChanged()
        {
            if (m_selectedReportCustomDefinition == null || m_selectedReportCustomDefinition.FilterProxy == null) { return; }
            m_selectedReportCustomDefinition.FilterProxy.Clear();
            bool isTraceEventSourceSelected = IsSelectedTraceEvenetSource;
            bool isBeforeAfterEventSourceSelected = IsSelectedBeforeAfterEventSource;
            bool isInternalEventSourceSelected = IsSelectedInternalEventSource;
            // Counting at least as many selections as the server and database operation types
            // together counts as all selected, and then no operation condition is written. For
            // example, with 10 server and 40 database types, 50 selected operations write none,
            // and 49 write one.
            bool bIsOperationsSelected = Operations.Count >= Mappings.DatabaseOperationTypes.Count + Mappings.ServerOperationTypes.Count;
            // Selecting every internal operation likewise writes no event-type condition.
            bool bIsInternalEventSelected = InternalEventsDataSource.Count == InternalOperations.Count;
            var eventSourceConditions = new List<Condition>();
            #region Operations
            if (Operations.Count > 0 && !bIsOperationsSelected)
            {
                var serverOperations = this.GetServerOperations(this.Operations);
                var databaseOperations = this.GetDatabaseOperations(this.Operations);
                // The server operations condition is joined with And. When both kinds are present,
                // the database operations condition uses Or, so the pair reads as a server
                // operation OR a database operation. If there are database operations only, that
                // condition uses And.
                var logicalOperatorOpration = LogicalOperator.And;
                if (serverOperations != null && serverOperations.Count > 0)
                {
                    eventSourceConditions.Add(new Condition
                    {
                        PropertyName = ColumnType.Operation.ToString(),
                        Tag = AdvancedFilter.FieldType.ServerOperation.ToString(),
                        Values = serverOperations.Cast<object>().ToList(),
                        MatchingOperation = MatchingOperation.Equals,
                        LogicalOperator = LogicalOperator.And
                    });
                    logicalOperatorOpration = LogicalOperator.Or;
                }
                if (databaseOperations != null && databaseOperations.Count > 0)
                {
                    eventSourceConditions.Add(new Condition
                    {
                        PropertyName = ColumnType.Operation.ToString(),
                        Tag = AdvancedFilter.FieldType.DatabaseOperation.ToString(),
                        Values = databaseOperations.Cast<object>().ToList(),
                        MatchingOperation = MatchingOperation.Equals,
                        LogicalOperator = logicalOperatorOpration
                    });
                }
            }
            #endregion Operations
            #region Internal
            Condition internalEvents = null;
            if (InternalEventsDataSource.Count > 0 && !bIsInternalEventSelected)
            {
                internalEvents = new Condition()
                {
                    LogicalOperator = LogicalOperator.And,
                    MatchingOperation = MatchingOperation.Equals,
                    PropertyName = AdvancedFilter.FieldType.EventTypeId.ToString(),
                    Values = InternalEventsDataSource.Cast<object>().ToList()
                };
            }
            #endregion Internal
            #region Properties
            // Each non-empty list becomes an Equals condition joined with And, so values inside
            // one list are alternatives while different columns must all match. TextData uses
            // Contains instead.
            var propertyConditions = new List<Condition>();
            Condition newCondition = null;
            if (Servers.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.ServerName.ToString(),
                    Values = Servers.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (Databases.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.DatabaseName.ToString(),
                    Values = Databases.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (Schemas.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.SchemaName.ToString(),
                    Values = Schemas.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (Objects.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.ObjectName.ToString(),
                    Values = Objects.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (Logins.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.LoginName.ToString(),
                    Values = Logins.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (ClientHosts.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.ClientHostName.ToString(),
                    Values = ClientHosts.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (Applications.Count > 0)
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.ApplicationName.ToString(),
                    Values = Applications.Cast<object>().ToList(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            if (!string.IsNullOrEmpty(TextData))
            {
                newCondition = new Condition()
                {
                    PropertyName = ColumnType.TextData.ToString(),
                    Values = new List<object>() { this.TextData },
                    MatchingOperation = MatchingOperation.Contains,
                    LogicalOperator = LogicalOperator.And
                };
                propertyConditions.Add(newCondition);
            }
            #endregion Properties
            Condition traceEvenetSource = null;
            Condition beforeAfterEventSource = null;
            // One EventSource condition lists the Trace and/or BeforeAfter names. The property
            // conditions go under it, then the operation conditions.
            if (isTraceEventSourceSelected || isBeforeAfterEventSourceSelected)
            {
                traceEvenetSource = new Condition()
                {
                    PropertyName = ColumnType.EventSource.ToString(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.And,
                    Values = new List<object>(),
                    NextConditions = new List<Condition>()
                };
                if (isTraceEventSourceSelected)
                {
                    traceEvenetSource.Values.Add(EventView.GetEventSourceName(EventSources.Trace));
                }
                if (isBeforeAfterEventSourceSelected)
                {
                    traceEvenetSource.Values.Add(EventView.GetEventSourceName(EventSources.BeforeAfter));
                }
                if (propertyConditions.Count > 0)
                {
                    traceEvenetSource.NextConditions.AddRange(propertyConditions);
                }
                if (eventSourceConditions.Count > 0)
                {
                    // A single operation condition is added as one more child. A server/database
                    // pair is nested under the last property condition, or added directly when
                    // there are no property conditions. For example, Servers [A] with both kinds
                    // of operation gives EventSource → ServerName A → [ServerOp, DatabaseOp(Or)].
                    if (eventSourceConditions.Count == 1)
                    {
                        traceEvenetSource.NextConditions.AddRange(eventSourceConditions);
                    }
                    else
                    {
                        if (traceEvenetSource.NextConditions.Count > 0)
                            traceEvenetSource.NextConditions.Last().NextConditions.AddRange(eventSourceConditions);
                        else
                            traceEvenetSource.NextConditions.AddRange(eventSourceConditions);
                    }
                }
            }
            // The Internal branch is joined with Or. It applies only the server list, the text
            // search and the event-type choice, so database, schema, object, login, host,
            // application and operation choices do not restrict internal events.
            if (isInternalEventSourceSelected)
            {
                beforeAfterEventSource = new Condition()
                {
                    PropertyName = ColumnType.EventSource.ToString(),
                    MatchingOperation = MatchingOperation.Equals,
                    LogicalOperator = LogicalOperator.Or,
                    Values = new List<object>() { EventView.GetEventSourceName(EventSources.Internal) },
                    NextConditions = new List<Condition>()
                };
                if (Servers.Count > 0)
                {
                    beforeAfterEventSource.NextConditions.Add(new Condition()
                    {
                        PropertyName = ColumnType.ServerName.ToString(),
                        LogicalOperator = LogicalOperator.And,
                        MatchingOperation = MatchingOperation.Equals,
                        Values = Servers.Cast<object>().ToList()
                    });
                }
                if (!string.IsNullOrEmpty(TextData))
                {
                    beforeAfterEventSource.NextConditions.Add(new Condition()
                    {
                        PropertyName = ColumnType.TextData.ToString(),
                        LogicalOperator = LogicalOperator.And,
                        MatchingOperation = MatchingOperation.Contains,
                        Values = new List<object>() { this.TextData }
                    });
                }
                if (internalEvents != null)
                {
                    beforeAfterEventSource.NextConditions.Add(internalEvents);
                }
            }
            // Both conditions are added in every case except one: all three sources selected and
            // neither branch has children. That case means no restriction at all, so nothing is
            // written, and loading it back again selects all three sources.
            if (!isTraceEventSourceSelected || !isBeforeAfterEventSourceSelected ||
                traceEvenetSource.NextConditions.Count != 0 || beforeAfterEventSource == null ||
                beforeAfterEventSource.NextConditions.Count != 0)
            {
                if (traceEvenetSource != null)
                {
                    m_selectedReportCustomDefinition.FilterProxy.Add(traceEvenetSource);
                }
                if (beforeAfterEventSource != null)
                {
                    m_selectedReportCustomDefinition.FilterProxy.Add(beforeAfterEventSource);
                }
            }
            #region DateTime
            // The list was cleared at the start and no StartTime condition has been added since,
            // so this removes nothing unless a caller added one in between.
            m_selectedReportCustomDefinition.FilterProxy.RemoveAll(c => c.PropertyName.Equals(AdvancedFilter.FieldType.StartTime.ToString()));
            Condition dateTimeFrom = null;
            Condition dateTimeTo = null;
            if (DateTimeFrom.HasValue)
            {
                dateTimeFrom = new Condition()
                {
                    PropertyName = AdvancedFilter.FieldType.StartTime.ToString(),
                    LogicalOperator = LogicalOperator.And,
                    MatchingOperation = MatchingOperation.GreaterThan,
                    Values = new List<object>() { this.DateTimeFrom.Value }
                };
            }
            if (DateTimeTo.HasValue)
            {
                dateTimeTo = new Condition()
                {
                    PropertyName = AdvancedFilter.FieldType.StartTime.ToString(),
                    LogicalOperator = LogicalOperator.And,
                    MatchingOperation = MatchingOperation.LessThan,
                    Values = new List<object>() { this.DateTimeTo.Value }
                };
            }
            // The date conditions are shared instances. The same From/To objects are attached
            // under each EventSource condition, so a later change to one is seen in every branch.
            var eventSourceConditionList = m_selectedReportCustomDefinition.FilterProxy.FindAll(c => c.PropertyName.Equals(ColumnType.EventSource.ToString()));
            if (eventSourceConditionList.Count == 0)
            {
                if (dateTimeFrom != null) { m_selectedReportCustomDefinition.FilterProxy.Add(dateTimeFrom); }
                if (dateTimeTo != null) { m_selectedReportCustomDefinition.FilterProxy.Add(dateTimeTo); }
            }
            else
            {
                foreach (var eventSourceConditionItem in eventSourceConditionList)
                {
                    if (dateTimeFrom != null) { eventSourceConditionItem.NextConditions.Add(dateTimeFrom); }
                    if (dateTimeTo != null) { eventSourceConditionItem.NextConditions.Add(dateTimeTo); }
                }
            }
            #endregion DateTime
        }


        #endregion Public methods

        #region Private fields

        /// <summary>
        /// Holds the definitions from the last successful LoadReports, minus those with blank
        /// names. It is only written in that method.
        /// </summary>
        private List<ReportDefinitionEntity> m_definition;
        private readonly int m_imageIndexClientHost;
        private readonly int m_imageIndexEventSources;
        private readonly int m_imageIndexFilter;
        private readonly int m_imageIndexInternalOperations;
        private readonly int m_imageIndexReport;
        private readonly int m_imageIndexSchema;
        private readonly int m_imageIndexTextData;
        private ReportWrapper m_selectedReport;
        /// <summary>
        /// The parsed, editable definition of m_selectedReport. It is null when nothing is selected
        /// or the selection has no Report.
        /// </summary>
        private CustomReportDefinition m_selectedReportCustomDefinition;
        private ReportingSettingsViewModel m_userOptions;
        /// <summary>
        /// The five internal event types offered by the simple filter. SimpleFilterDataChanged
        /// compares the selection count against this list.
        /// </summary>
        private static List<AuditEventType> s_internalOperations = new List<AuditEventType>() { AuditEventType.ActorStopped, AuditEventType.ActorStarted, AuditEventType.ConfigurationUpdatedByUserSuccess, AuditEventType.ConfigurationUpdatedSuccess, AuditEventType.BeforeAfterConfigurationUpdate };
        /// <summary>
        /// Maps each export format to the format name sent to the service. ExportToDocument looks
        /// formats up with the indexer, so a format not listed here throws.
        /// </summary>
        public static Dictionary<ExportFormatType, string> ExportFormatMapping = new Dictionary<ExportFormatType, string>() { { ExportFormatType.PDF, "PDF" }, { ExportFormatType.DOC, "WORD" }, { ExportFormatType.XLS, "Excel" }, { ExportFormatType.CSV, "CSV" } };
        public const string DEFAULT_NEW_REPORT_DEFINITION_NAME = "New report";
        public const string EXPORTED_FILE_DATE_FORMAT = "yyyy-MM-dd_HH-mm-ss";

        #endregion Private fields

        #region Private methods

        /// <summary>
        /// Checks if simple filter can be shown by value in conditions
        /// </summary>
        private bool CanShowSimpleFilterSameLevelConditions(List<Condition> conditions)
        {
            // Checks one level of conditions. There may be at most one non-And condition, and it
            // must be an Operation joined with Or; if such a condition exists, the level may hold
            // only Operation conditions. A property name may repeat only as a server/database
            // Operation pair. A condition with children must be the last in the level and hold
            // exactly a server/database Operation pair, with no grandchildren and no Operation
            // sibling. StartTime conditions are limited to two And bounds.
            var operationConditions = conditions.FindAll(c => c.LogicalOperator != LogicalOperator.And);
            if (operationConditions != null && operationConditions.Count > 0)
            {
                // For example, [ServerName And, ServerOp And, DatabaseOp Or] passes this test.
                // [ServerName Or] fails because its Or condition is not an Operation.
                if (operationConditions.Count != 1 || (!operationConditions[0].PropertyName.Equals(ColumnType.Operation.ToString()) || operationConditions[0].LogicalOperator != LogicalOperator.Or))
                {
                    return false;
                }
            }
            foreach (var filterProxy in conditions)
            {
                if (filterProxy.PropertyName.Equals(AdvancedFilter.FieldType.StartTime.ToString())) { continue; }
                operationConditions = conditions.FindAll(c => c.PropertyName.Equals(filterProxy.PropertyName));
                if (operationConditions != null && operationConditions.Count > 1)
                {
                    // For example, [ServerOp, DatabaseOp] passes. Three Operation conditions fail,
                    // and so do two DatabaseName conditions.
                    if (operationConditions.Count != 2) { return false; }
                    if (!operationConditions[0].PropertyName.Equals(ColumnType.Operation.ToString()) || !operationConditions[1].PropertyName.Equals(ColumnType.Operation.ToString())) { return false; }
                    if (operationConditions[0].Tag.Equals(AdvancedFilter.FieldType.ServerOperation.ToString()) && !operationConditions[1].Tag.Equals(AdvancedFilter.FieldType.DatabaseOperation.ToString())) { return false; }
                    if (operationConditions[0].Tag.Equals(AdvancedFilter.FieldType.DatabaseOperation.ToString()) && !operationConditions[1].Tag.Equals(AdvancedFilter.FieldType.ServerOperation.ToString())) { return false; }
                }
                if (filterProxy.PropertyName.Equals(ColumnType.Operation.ToString()) && filterProxy.LogicalOperator == LogicalOperator.Or)
                {
                    var filterOperationInvalidItems = conditions.FindAll(c => !c.PropertyName.Equals(ColumnType.Operation.ToString()));
                    if (filterOperationInvalidItems != null && filterOperationInvalidItems.Count > 0) { return false; }
                }
                if (filterProxy.HasChildren)
                {
                    // This accepts the nested shape SimpleFilterDataChanged writes when operations
                    // are placed under the last property condition. With Server first, the second
                    // tag must be Database, and with Database first, the second must be Server.
                    if (filterProxy.PropertyName.Equals(ColumnType.Operation.ToString())) { return false; }
                    if (filterProxy.NextConditions.Count != 2) { return false; }
                    if (filterProxy.NextConditions.Count == 2)
                    {
                        if (filterProxy.NextConditions[0].PropertyName.Equals(ColumnType.Operation.ToString()))
                        {
                            if (filterProxy.NextConditions[1].PropertyName.Equals(ColumnType.Operation.ToString()))
                            {
                                // This is a reference comparison: the condition with children has
                                // to be the same object as the last element of the list.
                                if (filterProxy != conditions[conditions.Count - 1]) { return false; }
                                var filterOperationConditions = conditions.FindAll(c => c.PropertyName.Equals(ColumnType.Operation.ToString()));
                                if (filterOperationConditions != null && filterOperationConditions.Count > 0) { return false; }
                                if (filterProxy.NextConditions[0].Tag == null || filterProxy.NextConditions[1].Tag == null) { return false; }
                                if (filterProxy.NextConditions[0].NextConditions.Count > 0 || filterProxy.NextConditions[1].NextConditions.Count > 0) { return false; }
                                if (filterProxy.NextConditions[0].Tag.Equals(AdvancedFilter.FieldType.ServerOperation.ToString()))
                                {
                                    if (!filterProxy.NextConditions[1].Tag.Equals(AdvancedFilter.FieldType.DatabaseOperation.ToString())) { return false; }
                                }
                                if (!filterProxy.NextConditions[0].Tag.Equals(AdvancedFilter.FieldType.DatabaseOperation.ToString()) || filterProxy.NextConditions[1].Tag.Equals(AdvancedFilter.FieldType.ServerOperation.ToString())) { continue; }
                                return false;
                            }
                        }
                        return false;
                    }
                }
            }
            // At most two StartTime bounds, all joined with And and none using Equals or
            // NotEquals. Two may not both be GreaterThan or both be LessThan. For example,
            // [GreaterThan, LessThan] passes and [GreaterThan, GreaterThan] fails.
            operationConditions = conditions.FindAll(c => c.PropertyName.Equals(AdvancedFilter.FieldType.StartTime.ToString()));
            if (operationConditions.Count > 2) { return false; }
            if (operationConditions.FindAll(c => c.LogicalOperator == LogicalOperator.Or).Count > 0) { return false; }
            if (operationConditions.FindAll(c => c.MatchingOperation == MatchingOperation.Equals).Count > 0 || operationConditions.FindAll(c => c.MatchingOperation == MatchingOperation.NotEquals).Count > 0) { return false; }
            if (operationConditions.Count == 2)
            {
                if (operationConditions.FindAll(c => c.MatchingOperation == MatchingOperation.GreaterThan).Count == 2 || operationConditions.FindAll(c => c.MatchingOperation == MatchingOperation.LessThan).Count == 2) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Changes report name if name exisr
        /// </summary>
        private string CheckNewReportName(string newReportName)
        {
            // Appends an increasing number until no report in Reports has the name, compared
            // exactly. Each later pass trims the previous number's digits off the end first. For
            // example, if "Logons" and "Logons 1" exist: the first pass makes "Logons 1"; the
            // second trims the 1 and whitespace, making "Logons 2". A name that is not taken comes
            // back unchanged.
            int index = 0;
            while (this.Reports.Find(r => r.Report.DefinitionName.Equals(newReportName)) != null)
            {
                if (index > 0)
                {
                    newReportName = newReportName.TrimEnd(index.ToString().ToCharArray());
                }
                newReportName = newReportName.Trim() + " " + (++index);
            }
            return newReportName;
        }

        /// <summary>
        /// Walks the tree recursively. StartTime conditions are skipped, together with any children
        /// they have. TextData may use Contains or Equals, and every other condition must use
        /// Equals. The first violation found at any depth returns false.
        /// </summary>
        private bool CheckSimpleFilterConditionForMatchingOperation(List<Condition> conditions)
        {
            foreach (var condition in conditions)
            {
                if (!condition.PropertyName.Equals(AdvancedFilter.FieldType.StartTime.ToString()))
                {
                    if (condition.PropertyName.Equals(AdvancedFilter.FieldType.TextData.ToString()))
                    {
                        if (condition.MatchingOperation != MatchingOperation.Contains && condition.MatchingOperation != MatchingOperation.Equals) { return false; }
                    }
                    else if (condition.MatchingOperation != MatchingOperation.Equals) { return false; }
                    if (condition.NextConditions != null)
                    {
                        if (!CheckSimpleFilterConditionForMatchingOperation(condition.NextConditions)) { return false; }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Creates templates from datasource
        /// </summary>
        private void CreateTemplates()
        {
            // Rebuilds the template tree: one node per category, each with one child per template
            // that parses. A template whose XML fails to parse is logged and left out, and the
            // rest still load. Every node and child is then marked saved. Each rebuild gives the
            // children new Ids and assigns them to the current user.
            Templates.Clear();
            foreach (var template in m_templatesList)
            {
                var templateWrapper = new ReportWrapper(template.Key);
                m_templates.Add(templateWrapper);
                foreach (var reportValue in template.Value)
                {
                    try
                    {
                        var reportDefinition = Serialization.FromXmlString<ExportReportDefinition>(reportValue);
                        templateWrapper.Children.Add(GetReportWrapperFromExportDefinition(reportDefinition));
                    }
                    catch (Exception exception)
                    {
                        Logger.Exception(exception);
                    }
                }
            }
            foreach (var template in Templates)
            {
                template.IsSaved = true;
                foreach (var templateItem in template.Children)
                {
                    templateItem.IsSaved = true;
                }
            }
        }

        /// <summary>
        /// Returns all children conditions of one condition
        /// </summary>
        private IEnumerable<Condition> GetChildrenConditions(Condition condition)
        {
            // Returns every descendant in depth-first pre-order, without the condition itself. For
            // example, root → [A → [B], C] yields A, B, C. A null condition yields an empty list.
            var childrenConditions = new List<Condition>();
            if (condition != null)
            {
                foreach (var conditionProxy in condition.NextConditions)
                {
                    childrenConditions.Add(conditionProxy);
                    childrenConditions.AddRange(GetChildrenConditions(conditionProxy));
                }
            }
            return childrenConditions;
        }

        /// <summary>
        /// Gets conditions with specific operation name(PropertyName)
        /// </summary>        
        private List<Condition> GetConditions(List<Condition> conditions, string operationName)
        {
            // Searches the whole tree depth-first in pre-order and collects every condition whose
            // PropertyName exactly equals the given name. For example, [EventSource → [ServerName,
            // DatabaseName], ServerName] searched for ServerName returns both ServerName
            // conditions, nested one first.
            var returnConditions = new List<Condition>();
            foreach (var condition in conditions)
            {
                if (condition.PropertyName.Equals(operationName)) { returnConditions.Add(condition); }
                returnConditions.AddRange(GetConditions(condition.NextConditions, operationName));
            }
            return returnConditions;
        }

        /// <summary>
        /// Gets current report with where expression
        /// </summary>
        private CustomReportDefinition GetCurrentCustomReportDefinitionWithSQLWhereExpression()
        {
            // Writes the SQL WHERE expression and a fresh parameter list into the selected
            // definition itself and returns that same object, not a copy. Export and preview
            // therefore send the live definition.
            var conditions = m_selectedReportCustomDefinition.FilterProxy;
            var filterProxyRoot = new Condition();
            m_selectedReportCustomDefinition.Parameters = new List<SqlParameterProxy>();
            filterProxyRoot.NextConditions = conditions;
            m_selectedReportCustomDefinition.SqlWhereExpression = ConditionToSql.ToSql(filterProxyRoot, m_selectedReportCustomDefinition.Parameters, true, false);
            return m_selectedReportCustomDefinition;
        }

        /// <summary>
        /// Gets current report 
        /// </summary>
        private ReportWrapper GetCurrentReport()
        {
            // Starts from a clone so the selected wrapper stays untouched. It then overwrites the
            // data with the edited definition and the name with ReportName. It needs a selected
            // report that has a Report, because the clone for a text-only wrapper has none.
            var reportWrapperClone = CloneReport(m_selectedReport);
            reportWrapperClone.Report.DefinitionData = m_selectedReportCustomDefinition.GetDefinitionDataBinary();
            reportWrapperClone.Report.DefinitionName = ReportName;
            return reportWrapperClone;
        }

        /// <summary>
        /// Returns CustomReportDefinition fron ReportWrapper
        /// </summary>
        private CustomReportDefinition GetCustomReportDefinition(ReportWrapper report)
        {
            // Returns null for category nodes and other wrappers without a Report.
            if (report.Report == null) { return null; }
            return CustomReportDefinition.GetDefinitionData(report.Report);
        }

        /// <summary>
        /// Gets list of DatabaseOperations
        /// </summary>
        private List<OperationType> GetDatabaseOperations(List<OperationType> operations)
        {
            // Intersect keeps the order of the input list and returns each operation once.
            return operations.Intersect(Mappings.DatabaseOperationTypes).ToList();
        }

        /// <summary>
        /// Converts ExportReportDefinition into ReportWrapper
        /// </summary>
        private ReportWrapper GetReportWrapperFromExportDefinition(ExportReportDefinition exportDefinition)
        {
            // Only the name and the definition are carried over. The entity gets a new Id and the
            // current user, and the export's user options are not used. A null input returns null.
            if (exportDefinition == null) { return null; }
            var definition = GetNewReportDefinitionEntity();
            definition.DefinitionName = exportDefinition.ReportName;
            definition.DefinitionData = exportDefinition.ReportDefinition.GetDefinitionDataBinary();
            definition.UserName = m_currentUser;
            return new ReportWrapper(definition);
        }

        /// <summary>
        /// Gets list of ServerOperations
        /// </summary>
        private List<OperationType> GetServerOperations(List<OperationType> operations)
        {
            // Keeps the input order and drops duplicates, like GetDatabaseOperations.
            return operations.Intersect(Mappings.ServerOperationTypes).ToList();
        }

        /// <summary>
        /// Checks if current condition are valid
        /// </summary>
        private bool IsValidCondition(List<Condition> conditions)
        {
            // Every condition at any depth must have at least one value. When the first value is a
            // string, at least one value must be non-blank. For example, ["", " "] fails and ["",
            // "x"] passes. Conditions whose first value is not a string only need a non-empty
            // list.
            bool isValid = true;
            var root = new Condition();
            // Wrapping the list under a root lets GetChildrenConditions visit the top-level
            // conditions as well as their descendants.
            root.NextConditions.AddRange(conditions);
            foreach (var f in GetChildrenConditions(root))
            {
                bool conditionValueIsValid = true;
                if (f.Values == null)
                {
                    conditionValueIsValid = false;
                }
                else if (f.Values.Count() == 0)
                {
                    conditionValueIsValid = false;
                }
                else if (f.Values.FirstOrDefault() is string)
                {
                    conditionValueIsValid = !f.Values.All(s => string.IsNullOrWhiteSpace(s as string));
                }
                if (!conditionValueIsValid) { isValid = false; }
            }
            return isValid;
        }

        /// <summary>
        /// Replaces Reports with the user's saved definitions, skipping blank names and marking
        /// each one clean and saved. It then puts the default report, built from the complete audit
        /// trail template, at the top. If the request fails, the current list is kept. The default
        /// gets a new Id on every load, and a template parse failure is only logged.
        /// </summary>
        private void LoadReports()
        {
            var report = Communication.Instance.SendMessage<CommReportCustomDefinitionsListMessage>(new CommReportCustomDefinitionsListMessage(m_currentUser), 1800000);
            if (!report.Success) { return; }
            Reports.Clear();
            var definitions = Serialization.FromXmlString<List<ReportDefinitionEntity>>(report.Message.CustomReportDefinitionsXml);
            m_definition = new List<ReportDefinitionEntity>(definitions.Where(d => !string.IsNullOrWhiteSpace(d.DefinitionName)).ToList());
            foreach (var definitionItem in m_definition)
            {
                definitionItem.IsDirty = false;
            }
            Reports.AddRange(m_definition.Select(p => new ReportWrapper(p) { IsSaved = true }));
            try
            {
                var reportDefinition = Serialization.FromXmlString<ExportReportDefinition>(global::SelsaRen.Audit.Reports.Shared.Properties.ReportTemplates.complete_audit_trail);
                var reportWrapper = GetReportWrapperFromExportDefinition(reportDefinition);
                if (reportWrapper != null)
                {
                    reportWrapper.IsEdited = false;
                    reportWrapper.IsSaved = true;
                    reportWrapper.Type = ReportWrapper.ReportItemType.ReportDefault;
                    // The default report's template name is replaced by the localized default
                    // name. That name is what CheckReportIsDefault and the duplicate-name check
                    // see for this entry.
                    reportWrapper.Report.DefinitionName = ReportsString.DefaultReportName;
                    Reports.Insert(0, reportWrapper);
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
            }
        }

        #endregion Private methods
    }
}
