/*
 * Builds an audit-event report from a CommonDefinition and renders it with the ReportViewer
 * local-report engine, either in a web viewer or in a WinForms viewer used for export. Both entry
 * points follow the same path: open the database manager unless the caller manages the connection,
 * read the three templates, turn each report parameter into a filter on the manager's events view,
 * then publish title, description, dates and a list of active filters as report parameters. The
 * same filters are also recorded in m_filters by SetFilter, and BuildParameterList reads that
 * record. A subreport handler loads before/after change rows per event id while the report
 * renders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Crd.Api.Query;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Common.Structures;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Shared.Filtering;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types;
using Microsoft.Reporting.WebForms;

namespace SelsaRen.Comply.Reports.Common
{
    /// <summary>
    /// Holds per-render state (parameter values, recorded filters, template processor), so the
    /// order of calls in ShowInViewer and ShowInViewerForExport matters: templates first, then
    /// filters and data, then parameters.
    /// </summary>
    public class CommonReport : ReportBase<CommonDefinition>
    {

        /// <summary>
        /// Set by GetLocalReportForExport and read when binding "EventSource" on the WinForms path:
        /// when true a reader from the events view is bound instead of the view itself.
        /// </summary>
        private bool m_isSqlConnectionManuallyManaged = false;

        public bool IsExport { get; set; }
        /// <summary>
        /// Created in LoadSubreport over the template for the current mode.
        /// </summary>
        private TemplateProcessor TemplateProcessor { get; set; }

        /// <summary>
        /// Built in the constructor from the definition's parameters, carrying only type, value and
        /// selected operations; every filter method reads this list.
        /// </summary>
        public List<ParameterValue> Parameters { get; set; }

        /// <summary>
        /// Filters recorded for display, kept to one entry per ParameterType by the SetFilter
        /// overloads.
        /// </summary>
        protected List<ReportFilter> m_filters = new List<ReportFilter>();
        /// <summary>
        /// Rows for the "ParameterSource" dataset; rebuilt by BuildParameterList, each row holding
        /// up to two name/value pairs.
        /// </summary>
        private List<FilterReportItem> m_filterList = new List<FilterReportItem>();

        /// <summary>
        /// Definition is assigned before Parameters because the parameter list is projected from
        /// it.
        /// </summary>
        public CommonReport(CommonDefinition definition, bool isExport, ManagerContext managerContext, string username)
            : base(managerContext, username)
        {
            IsExport = isExport;
            Definition = definition;
            Parameters = Definition.Parameters.Select(p =>
            {
                var parameterValue = new ParameterValue
                {
                    ParameterType = p.ParameterType,
                    Value = p.Value,
                    SelectedOperations = p.SelectedOperations,
                };

                return parameterValue;
            }).ToList();
        }

        /// <summary>
        /// Picks the export or preview template by IsExport; only the preview gets its page size
        /// updated. The width callback is assigned before Process runs, so any width lookups made
        /// while processing go through it.
        /// </summary>
        private void LoadSubreport()
        {
            TemplateProcessor = IsExport
                    ? new TemplateProcessor(ExportDefinition, Definition, IsExport)
                    : new TemplateProcessor(PreviewDefinition, Definition, IsExport);

            if (!IsExport)
            {
                TemplateProcessor.UpdatePageSize();
            }

            // A StartTime column is doubled when the definition puts time in one row: a base width
            // of 3 becomes 6, otherwise it stays 3. All other columns keep their own width.
            TemplateProcessor.GetColumnWidth = outputColumn =>
            {
                if (outputColumn.ColumnType == ColumnType.StartTime)
                {
                    return outputColumn.Column.Width * (Definition.TimeColumnInOneRow ? 2 : 1);
                }

                return outputColumn.Column.Width;
            };

            TemplateProcessor.Process();
        }

        public IEnumerable GetParametersSource()
        {
            return m_filterList;
        }

        /// <summary>
        /// Preparing filters must come before BuildParameterList, which reads m_filters filled
        /// during preparation. Export mode additionally sets report parameters and binds the filter
        /// list; preview loads only the layouts and event data.
        /// </summary>
        public override LocalReport ShowInViewer(ReportViewer reportViewer, Pager pager, bool isExport, bool isSqlConnectionManuallyManaged)
        {
            // When the caller manages the connection, the existing Manager is used as it stands.
            if (!isSqlConnectionManuallyManaged)
            {
                InitializeDbManager(false);
            }
            LoadTemplates();

            Pager = pager;
            reportViewer.Reset();
            PrepareFiltersAndData(isExport, false, Manager);

            // Cleared so parameters from an earlier render are not carried into this one.
            m_reportParameters.Clear();
            AddReportParameter("ReportTitle", Definition.Title);
            AddReportParameter("ReportDescription", Definition.Description);

            BuildParameterList();

            reportViewer.LocalReport.DisplayName = Definition.Name;
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessingWebForms;

            if (isExport)
            {
                reportViewer.LocalReport.LoadReportDefinition(ExportDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport",
                    BeforeAfterSubreportDefinition.GetStringReader());
                AddDateTimeInfo();

                reportViewer.LocalReport.SetParameters(GetParameters());
                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", GetParametersSource()));
            }
            else
            {
                reportViewer.LocalReport.LoadReportDefinition(PreviewDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport",
                    BeforeAfterSubreportDefinition.GetStringReader());
            }

            // Bound in both modes; subclasses can change the rows through GetDataSource.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", GetDataSource()));

            return reportViewer.LocalReport;
        }

        /// <summary>
        /// Default rows are the filtered events view; overriding changes only the web viewer path,
        /// since ShowInViewerForExport binds the view directly.
        /// </summary>
        protected virtual object GetDataSource()
        {
            return Manager.EventsView;
        }

        /// <summary>
        /// All three templates must be read before LoadSubreport, which hands the export or preview
        /// one to the template processor.
        /// </summary>
        public override void LoadTemplates()
        {
            ExportDefinition = ReadDefinition(Definition.ExportDefinitionFile);

            PreviewDefinition = ReadDefinition(Definition.PreviewDefinitionFile);

            BeforeAfterSubreportDefinition = ReadDefinition(Definition.BeforeAfterSubReportFile);

            LoadSubreport();
        }

        /// <summary>
        /// Filters are appended in a fixed order: simple per-parameter filters, the
        /// operation/event-source filter, the object name filter, then the definition's own final
        /// filter. With isOnlyCount only the filters are applied; otherwise ordering and display
        /// columns follow, and paging is skipped for export so every matching row is returned.
        /// </summary>
        public override void PrepareFiltersAndData(bool isExport, bool isOnlyCount, ComplyDbManager manager)
        {
            foreach (var pair in Parameters)
            {
                AppendFilter(pair, manager);
            }

            ApplyOperationFilter(manager);
            ApplyObjectNameFilter(manager);

            var filter = new SqlExpressionGenerator(Definition.GetFinalFilter(), manager.ManagerContext.CaseSensitive, manager.ManagerContext.ShowTimeAsUtc, null);
            // A null expression means the definition contributes no condition.
            if (filter.Expression != null)
            {
                manager.EventsView.AppendFilterRaw(filter.Expression, filter.Parameters);
            }

            if (!isOnlyCount)
            {
                SetOrderBy(manager);
                manager.EventsView.OutputColumns = Definition.GetDisplayColumns();

                if (!isExport)
                {
                    SetPaging(manager);
                }
            }
        }

        /// <summary>
        /// Restricts the before/after changes view to ids from the events view's current id query,
        /// passing its parameters along, so it reflects whatever filters the events view already
        /// holds.
        /// </summary>
        public void LoadBeforeAfterChanges()
        {
            var query = Manager.EventsView.GetIdQuery();
            Manager.BeforeAfterChangesView.AppendFilterRaw("BeforeAfterEventId IN ({0})".With(query.Expression), query.Parameters);
        }

        /// <summary>
        /// Combines the Operation and EventSource parameters into one raw condition. Database-level
        /// sources are never narrowed by operation: with operations 3 and 7 and sources A and
        /// DatabaseLevel the result is ((EventSource IN (A) AND Operation IN (3,7)) OR EventSource
        /// IN (DatabaseLevel)). With no Operation parameter only the sources are filtered; with
        /// neither parameter nothing is appended.
        /// </summary>
        private void ApplyOperationFilter(ComplyDbManager manager)
        {
            var eventSourceParameter =
                                Parameters.Where(p => p.ParameterType == ParameterType.EventSource).
                                FirstOrDefault();

            var parameterValue = Parameters.Where(p => p.ParameterType == ParameterType.Operation).FirstOrDefault();
            if (parameterValue != null)
            {
                if (parameterValue.SelectedOperations != null && parameterValue.SelectedOperations.Any())
                {
                    // Operations become their integer values, for example 3 and 7 give "Operation
                    // IN (3,7)".
                    var operators = string.Join(",", parameterValue.SelectedOperations.Select(t => ((int)t).ToString()));
                    var operatorsFilter = string.Format("Operation IN ({0})", operators);

                    var filter = operatorsFilter;

                    if (eventSourceParameter != null)
                    {
                        var eventSource = (EventSourceParameterValue)eventSourceParameter.Value;
                        var selectedEventServers = eventSource.SelectedEventSources;
                        if (selectedEventServers.Count == 0)
                        {
                            throw new Exception("No event source selected");
                        }

                        // Without database-level sources both conditions must hold.
                        if (!selectedEventServers.Contains(EventSources.DatabaseLevel))
                        {
                            filter = "({0} AND {1})".With(GetSqlForEventSourceFilter(selectedEventServers), operatorsFilter);
                        }
                        else
                        {
                            var dbLevelServer = new[] {EventSources.DatabaseLevel};
                            var otherServers = selectedEventServers.Except(dbLevelServer);

                            // Mixed selection: other sources need a matching operation,
                            // database-level events match regardless.
                            if (otherServers.Count() > 0)
                            {
                                filter = "(({0} AND {1}) OR {2})".With(GetSqlForEventSourceFilter(otherServers),
                                    operatorsFilter, GetSqlForEventSourceFilter(dbLevelServer));
                            }
                            else
                            {
                                // Only database-level selected, so the chosen operations have no
                                // effect.
                                filter = GetSqlForEventSourceFilter(dbLevelServer);
                            }
                        }
                    }

                    manager.EventsView.AppendFilterRaw(filter, null);
                }
                else
                {
                    // Records "None" so the parameter list shows that no operation was chosen.
                    SetFilter(ParameterType.Operation, new string[] { "None" });

                    // This condition can never be true, so no rows match unless it is replaced
                    // below.
                    string filter = "(Operation = -1 AND Operation <> -1)";
                    if (eventSourceParameter != null)
                    {
                        var eventSource = (EventSourceParameterValue)eventSourceParameter.Value;
                        var selectedEventServers = eventSource.SelectedEventSources;

                        var hasDbLevelForOpNone = selectedEventServers.Contains(EventSources.DatabaseLevel);
                        if (hasDbLevelForOpNone)
                        {
                            // Database-level events still match when no operation is chosen.
                            filter = "EventSource = {0}".With((int)EventSources.DatabaseLevel);
                        }
                    }

                    manager.EventsView.AppendFilterRaw(filter, null);
                }
            }
            else if(eventSourceParameter != null)
            {
                var eventSource = (EventSourceParameterValue)eventSourceParameter.Value;
                var selectedEventServers = eventSource.SelectedEventSources;

                // With no sources selected, no events match.
                manager.EventsView.AppendFilterRaw(selectedEventServers.Count == 0 ? "(1 = 0)" : GetSqlForEventSourceFilter(selectedEventServers), null);
            }
        }

        /// <summary>
        /// Each source is written as its integer value, for example values 1 and 2 give
        /// "EventSource IN (1,2)".
        /// </summary>
        public string GetSqlForEventSourceFilter(IEnumerable<EventSources> sources)
        {
            return "EventSource IN ({0})".With(string.Join(",", sources.Select(s => ((int)s).ToString())));
        }

        /// <summary>
        /// Takes the first non-blank object name and schema name; if either exists one combined
        /// object filter is built. Unlike the final filter it passes "ObjectFilter" as the
        /// generator's last argument.
        /// </summary>
        private void ApplyObjectNameFilter(ComplyDbManager manager)
        {
            var szObjectName = Parameters.Where(pair => pair.ParameterType == ParameterType.ObjectName && pair.Value != null && !pair.Value.ToString().IsNullOrWhiteSpace()).Select(pair => pair.Value.ToString()).FirstOrDefault();
            var szObjectSchemaName = Parameters.Where(pair => pair.ParameterType == ParameterType.ObjectSchemaName && pair.Value != null && !pair.Value.ToString().IsNullOrWhiteSpace()).Select(pair => pair.Value.ToString()).FirstOrDefault();
            if (!string.IsNullOrEmpty(szObjectName) || !string.IsNullOrEmpty(szObjectSchemaName))
            {
                var filter = Filters.GetObjectFilter(szObjectName, szObjectSchemaName);
                SqlExpressionGenerator fg = new SqlExpressionGenerator(filter, manager.ManagerContext.CaseSensitive, manager.ManagerContext.ShowTimeAsUtc, "ObjectFilter");
                manager.EventsView.AppendFilterRaw(fg.Expression, fg.Parameters);
            }
        }

        /// <summary>
        /// Handles the parameter types that map to a single column. Object, schema, operation and
        /// event-source parameters are skipped here because ApplyObjectNameFilter and
        /// ApplyOperationFilter handle them after this loop.
        /// </summary>
        private void AppendFilter(ParameterValue parameter, ComplyDbManager manager)
        {
            switch (parameter.ParameterType)
            {
                case ParameterType.Success:
                    // An empty Success value means either outcome is wanted.
                    if (string.IsNullOrEmpty((string)parameter.Value))
                    {
                        break;
                    }
                    // Stored as a bool so BuildParameterList can show it as SUCCESS or FAILED; the
                    // query still compares against the raw value.
                    SetFilter(parameter.ParameterType, bool.Parse(parameter.Value.ToString()));
                    manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, EntitySetFilterConstants.Equals, parameter.Value);
                    break;
                case ParameterType.ObjectSchemaName:
                case ParameterType.ObjectName:
                case ParameterType.Operation:
                case ParameterType.EventSource:
                    break;
                case ParameterType.StartTime:
                    // Each bound that is present adds an inclusive comparison; a period with
                    // neither bound adds no time filter.
                    var period = GetDates(parameter.Value);
                    SetFilter(parameter.ParameterType, period);
                    if (period.ContainsKey("StartDate"))
                    {
                        manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, EntitySetFilterConstants.GreaterThanOrEquals, period["StartDate"]);
                    }
                    if (period.ContainsKey("EndDate"))
                    {
                        manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, EntitySetFilterConstants.LessThanOrEquals, period["EndDate"]);
                    }
                    break;
                default:
                    // Only text columns with a non-empty value are filtered here; other column
                    // types add nothing.
                    if (parameter.ParameterInfo.Column.ValueType == ColumnValueType.Text && !string.IsNullOrEmpty((string)parameter.Value))
                    {
                        SetFilter(parameter.ParameterType, parameter.Value);
                        var op = EntitySetFilterConstants.Equals;
                        // A "%" switches to LIKE, so "adm%" matches by pattern while "admin" must
                        // match exactly.
                        if (parameter.Value.ToString().Contains("%"))
                        {
                            op = EntitySetFilterConstants.Like;
                        }
                        manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, op, parameter.Value);
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs for each subreport instance the web viewer renders. For the before/after subreport
        /// the first parameter value is parsed as the event id, and that event's rows are bound
        /// ordered by RowId and then RowType descending; other subreport paths are left as they
        /// are.
        /// </summary>
        protected void reportProcessor_SubreportProcessingWebForms(object sender, SubreportProcessingEventArgs e)
        {
            if (e.ReportPath.StartsWith("BeforeAfterSubreport", StringComparison.OrdinalIgnoreCase))
            {
                // Cleared so the subreport is bound only to the dataset added below.
                e.DataSources.Clear();
                SelsaRenCrdEntities entities = SqlSettings.GetNewEntityModelContext();
                var id = Guid.Parse(e.Parameters[0].Values[0]);
                e.DataSources.Add(new ReportDataSource("BeforeAfterDataSet",
                    entities.BeforeAfterChangeMatrixProxyViews.Where(
                        item => item.BeforeAfterEventId == id).OrderBy(item => item.BeforeAfterEventId).ThenBy(item=>item.RowId).ThenByDescending(item=>item.RowType)));
            }
        }

        /// <summary>
        /// Same as the web handler but for the WinForms event and data source types used by the
        /// export path.
        /// </summary>
        private void reportProcessor_SubreportProcessingWinForms(object sender, Microsoft.Reporting.WinForms.SubreportProcessingEventArgs e)
        {
            if (e.ReportPath.StartsWith("BeforeAfterSubreport", StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                SelsaRenCrdEntities entities = SqlSettings.GetNewEntityModelContext();
                var id = Guid.Parse(e.Parameters[0].Values[0]);
                e.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("BeforeAfterDataSet",
                    entities.BeforeAfterChangeMatrixProxyViews.Where(
                        item => item.BeforeAfterEventId == id).OrderBy(item => item.BeforeAfterEventId).ThenBy(item => item.RowId).ThenByDescending(item => item.RowType)));
            }
        }

        /// <summary>
        /// Replaces the values of the filter already recorded for this type, otherwise adds a new
        /// one, so each type appears at most once.
        /// </summary>
        public void SetFilter(ParameterType parameterType, object value)
        {
            foreach (var reportFilter in m_filters)
            {
                if (reportFilter.ParameterType == parameterType)
                {
                    reportFilter.Values = new object[] { value };
                    return;
                }
            }
            m_filters.Add(new ReportFilter(parameterType, value));
        }

        /// <summary>
        /// Array form of the same rule; the array is stored as given, for example { "None" } for an
        /// empty operation choice.
        /// </summary>
        public void SetFilter(ParameterType parameterType, object[] values)
        {
            var existingFilter = m_filters.FirstOrDefault(p => p.ParameterType == parameterType);

            if (existingFilter != null)
            {
                existingFilter.Values = values;
                return;
            }

            m_filters.Add(new ReportFilter(parameterType, values));
        }

        /// <summary>
        /// StartTime filters become the "ReportDates" parameter; every other filter with a string
        /// or bool value fills one half of a row. For three filters Success true, User "bob" and
        /// Host "x" the rows are (Success: SUCCESS, User: bob) and (Host: x) with an empty second
        /// half.
        /// </summary>
        protected void BuildParameterList()
        {

            var hasFilter = false;
            string filterValue;
            FilterReportItem currentItem = null;
            m_filterList.Clear();
            foreach (var reportFilter in m_filters)
            {
                switch (reportFilter.ParameterType)
                {
                    // Dates are printed day/month/year without padding: day 5, month 3 appears as
                    // "5/3/<year>". Only one bound gives "From ... to now" or "To ...".
                    case ParameterType.StartTime:
                        if (reportFilter.Value != null)
                        {
                            var dates = GetDates(reportFilter.Value);
                            if (dates.ContainsKey("StartDate") && !dates.ContainsKey("EndDate"))
                            {
                                var startDate = dates["StartDate"];
                                AddReportParameter("ReportDates", string.Format("From {0}/{1}/{2} to now", startDate.Day, startDate.Month, startDate.Year));
                            }
                            else if (!dates.ContainsKey("StartDate") && dates.ContainsKey("EndDate"))
                            {
                                var endDate = dates["EndDate"];
                                AddReportParameter("ReportDates", string.Format("To {0}/{1}/{2}", endDate.Day, endDate.Month, endDate.Year));
                            }
                            else if (dates.ContainsKey("StartDate") && dates.ContainsKey("EndDate"))
                            {
                                var startDate = dates["StartDate"];
                                var endDate = dates["EndDate"];
                                AddReportParameter("ReportDates", string.Format("From {0}/{1}/{2} to {3}/{4}/{5}", startDate.Day, startDate.Month, startDate.Year, endDate.Day, endDate.Month, endDate.Year));
                            }
                        }
                        break;
                    default:
                        {
                            filterValue = null;
                            // Values of any other type leave filterValue null and are left out of
                            // the list.
                            if (reportFilter.Value is string)
                            {
                                filterValue = reportFilter.Value as string;
                            }
                            else if (reportFilter.Value is bool)
                            {
                                filterValue = ((bool)reportFilter.Value) ? "SUCCESS" : "FAILED";
                            }
                            if (!string.IsNullOrEmpty(filterValue))
                            {
                                // A null currentItem means the next value starts a new row in its
                                // first half.
                                if (currentItem == null)
                                {
                                    currentItem = new FilterReportItem();
                                    currentItem.FilterName1 = reportFilter.Parameter.Name + ":";
                                    currentItem.FilterValue1 = filterValue;
                                    m_filterList.Add(currentItem);
                                }
                                else
                                {
                                    currentItem.FilterName2 = reportFilter.Parameter.Name + ":";
                                    currentItem.FilterValue2 = filterValue;
                                    // The row is full, so the next value starts a new one.
                                    currentItem = null;
                                }
                                hasFilter = true;
                            }
                            break;
                        }
                }
            }
            // The layout hides the parameter list when no filter produced a row.
            if (hasFilter)
            {
                AddReportParameter("ParameterListHidden", "false");
            }
            else
            {
                AddReportParameter("ParameterListHidden", "true");
            }
        }

        /// <summary>
        /// A Period yields only the bounds it has, under "StartDate" and "EndDate"; any other value
        /// is cast to a dictionary that must already use those keys, which AppendFilter and
        /// BuildParameterList both read.
        /// </summary>
        protected Dictionary<string, DateTime> GetDates(object value)
        {
            var dates = new Dictionary<string, DateTime>();
            if (value is Period)
            {
                var period = (Period)value;
                if (period.StartDate != null)
                    dates.Add("StartDate", (DateTime)(period.StartDate));
                if (period.EndDate != null)
                    dates.Add("EndDate", (DateTime)(period.EndDate));
            }
            else
            {
                dates = (Dictionary<string, DateTime>)value;
            }
            return dates;
        }

        /// <summary>
        /// Always renders in export mode into a new WinForms viewer with a fresh Pager; the flag is
        /// stored first because ShowInViewerForExport reads the field when binding data.
        /// </summary>
        override public object GetLocalReportForExport(bool isSqlConnectionManuallyManaged = false)
        {
            m_isSqlConnectionManuallyManaged = isSqlConnectionManuallyManaged;
            return ShowInViewerForExport(new Microsoft.Reporting.WinForms.ReportViewer(), new Pager(), true, isSqlConnectionManuallyManaged);
        }

        /// <summary>
        /// Same steps as ShowInViewer using WinForms types. Differences: event rows come from the
        /// events view or its reader rather than GetDataSource, and report parameters are converted
        /// from m_reportParameters after the data sources are bound.
        /// </summary>
        private object ShowInViewerForExport(Microsoft.Reporting.WinForms.ReportViewer reportViewer, Pager pager, bool isExport, bool isSqlConnectionManuallyManaged)
        {
            if (!isSqlConnectionManuallyManaged)
            {
                InitializeDbManager(false);
            }
            LoadTemplates();

            Pager = pager;
            reportViewer.Reset();
            PrepareFiltersAndData(isExport, false, Manager);

            m_reportParameters.Clear();
            AddReportParameter("ReportTitle", Definition.Title);
            AddReportParameter("ReportDescription", Definition.Description);

            BuildParameterList();

            reportViewer.LocalReport.DisplayName = Definition.Name;
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessingWinForms;

            if (isExport)
            {
                reportViewer.LocalReport.LoadReportDefinition(ExportDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport",
                    BeforeAfterSubreportDefinition.GetStringReader());

                // With a manually managed connection a reader from the events view is bound,
                // otherwise the view itself.
                reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("EventSource", m_isSqlConnectionManuallyManaged ? (IEnumerable)Manager.EventsView.GetReader() : (IEnumerable)Manager.EventsView));
                reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("ParameterSource", GetParametersSource()));

                AddDateTimeInfo();

                // Each stored name and value becomes a WinForms report parameter, including any
                // added by AddDateTimeInfo above.
                var reportParameters =
                    m_reportParameters.Select(p => new Microsoft.Reporting.WinForms.ReportParameter(p.Name, p.Value));
                reportViewer.LocalReport.SetParameters(reportParameters);
            }
            else
            {
                reportViewer.LocalReport.LoadReportDefinition(PreviewDefinition.GetStringReader());
                reportViewer.LocalReport.LoadSubreportDefinition("BeforeAfterSubreport",
                    BeforeAfterSubreportDefinition.GetStringReader());
                // Preview mode binds event rows but sets no report parameters and no filter list.
                reportViewer.LocalReport.DataSources.Add(new Microsoft.Reporting.WinForms.ReportDataSource("EventSource", m_isSqlConnectionManuallyManaged ? (IEnumerable)Manager.EventsView.GetReader() : (IEnumerable)Manager.EventsView));
            }

            return reportViewer.LocalReport;
        }
    }
}
