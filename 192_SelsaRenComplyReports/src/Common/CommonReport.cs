/*
 * Builds a filtered event report for the Report Viewer control, either as a paged on-screen
 * preview or as a full export. The constructor copies the definition's parameters into working
 * values. ShowInViewer loads the embedded RDLC templates and turns those values into filters on
 * the shared EventsView query. It then adds ordering, output columns and, for previews, paging,
 * and fills report parameters and data sources. Each applied filter is also recorded in m_filters,
 * which BuildParameterList later reads to print the filter list. For that reason data preparation
 * must run before the parameter list is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Custom.Filtering;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Shared.Filtering;

using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using Microsoft.Reporting.WebForms;

namespace SelsaRen.Comply.Reports.Common
{
    public partial class CommonReport : ReportBase<CommonDefinition>
    {
        /// <summary>A list of report filters.</summary>
        protected List<ReportFilter> m_filters = new List<ReportFilter>();

        /// <summary>
        /// Fixed at construction. LoadSubreport reads it to decide whether to update the page size,
        /// independently of the isExport argument passed to ShowInViewer.
        /// </summary>
        public bool IsExport { get; set; }

        /// <summary>
        /// Recreated on every LoadSubreport call. ProcessedTemplateAsString is serialized from its
        /// Template.
        /// </summary>
        TemplateProcessor TemplateProcessor { get; set; }

        /// <summary>
        /// Working values that the filter steps read, instead of reading Definition.Parameters
        /// directly.
        /// </summary>
        public IEnumerable<ParameterValue> Parameters { get; set; }

        /// <summary>
        /// Common report constructor.
        /// </summary>
        public CommonReport(string connectionString, CommonDefinition definition, bool isExport, ManagerContext managerContext) : base(connectionString, managerContext)
        {
            IsExport = isExport;
            Definition = definition;
            // Creates new ParameterValue objects holding only type, value and selected operations,
            // so assigning to these items leaves the definition's own parameter objects unchanged.
            Parameters = Definition.Parameters.Select(p => new ParameterValue
            {
                ParameterType = p.ParameterType,
                Value = p.Value,
                SelectedOperations = p.SelectedOperations
            }).ToList();
        }
        
        /// <summary>
        /// Rows for the filter table of exported reports, with two filters per row.
        /// BuildParameterList refills it, and it is bound as the ParameterSource data source.
        /// </summary>
        private List<FilterReportItem> m_filterList = new List<FilterReportItem>();

        /// <summary>
        /// Load local RDLC content with updated information about pages sizes and data-centric templates.
        /// </summary>
        private void LoadSubreport(bool overrideProcessingLogic = false)
        {
            TemplateProcessor = new TemplateProcessor(SubreportDefinition, Definition, IsExport);

            // When overriding, the template is used as loaded: there is no page-size update and no
            // width processing, only the serialization below.
            if (!overrideProcessingLogic)
            {
                // Page size is adjusted only for on-screen reports.
                if (!IsExport)
                    TemplateProcessor.UpdatePageSize();

                // Assigned before Process runs so that processing sees this width rule. A
                // StartTime column gets double width when the definition shows time in one row,
                // e.g. width 3 becomes 6; every other column keeps its own width.
                TemplateProcessor.GetColumnWidth = outputColumn =>
                                                   {
                                                       if (outputColumn.ColumnType == ColumnType.StartTime)
                                                           return outputColumn.Column.Width*
                                                                  (Definition.TimeColumnInOneRow ? 2 : 1);

                                                       return outputColumn.Column.Width;
                                                   };

                TemplateProcessor.Process();
            }

            //Instead of creating a copy of the report, reads file content in the memory
            ProcessedTemplateAsString = StringHelper.AsString(TemplateProcessor.Template);
        }

        #region Data retrieving

        public IEnumerable GetParametersSource()
        {
            return m_filterList;
        }

        /// <summary>
        /// Shows the report in Microsoft (R) Report Viewer.
        /// It is called for both exporting and displaying data.
        /// </summary>
        /// <param name="reportViewer">A report viewer to show the report on.</param>
        /// <param name="pager"></param>
        /// <param name="isExport">Not called from the preview</param>
        /// <returns>A local report that holds current data.</returns>
        public override LocalReport ShowInViewer(ReportViewer reportViewer, Pager pager, bool isExport)
        {
            // Reads both RDLC resources and reprocesses the subreport template on every call, so
            // each display starts from the embedded files.
            LoadTemplates();
            Pager = pager;

            // Clears the earlier definition, parameters and data sources from the viewer before
            // anything is loaded again.
            reportViewer.Reset();

            //refresh filters. Totalrows are updated here.
            PrepareFiltersAndData(isExport, false);

            // AddReportParameter only appends, so the list is emptied before this run adds the
            // title, the description and the values from BuildParameterList.
            m_reportParameters.Clear();
            AddReportParameter("ReportTitle", Definition.Title);
            AddReportParameter("ReportDescription", Definition.Description);

            // Must follow PrepareFiltersAndData, which records the applied filters in m_filters
            // that this method reads.
            BuildParameterList();
            reportViewer.LocalReport.DisplayName = Definition.Name;

            // The handler supplies EventSource data whenever a ContentSubReport instance is
            // rendered.
            reportViewer.LocalReport.SubreportProcessing += reportProcessor_SubreportProcessingWebForms;

            // The export path renders the main report hosting ContentSubReport and passes it
            // parameters and the filter table. The preview path loads the subreport template
            // itself as the main report and sets no parameters.
            if (isExport)
            {
                //subreport definition is same for whole Comply
                reportViewer.LocalReport.LoadSubreportDefinition("ContentSubReport", SubreportDefinition.GetStringReader());
                //adding data-dependent content
                reportViewer.LocalReport.LoadReportDefinition(ReportDefinition.GetStringReader());
                //shows the current time in UTC
                AddDateTimeInfo();
                // Sends every parameter collected since the Clear above, including DateTimeInfo
                // and ReportDates.
                reportViewer.LocalReport.SetParameters(GetParameters());

                reportViewer.LocalReport.DataSources.Add(new ReportDataSource("ParameterSource", GetParametersSource()));
            }
            else //simple preview, no data traversing
            {
                reportViewer.LocalReport.LoadReportDefinition(SubreportDefinition.GetStringReader());
            }

            // Both paths bind the event query as EventSource. For previews the query is already
            // restricted to the current page.
            reportViewer.LocalReport.DataSources.Add(new ReportDataSource("EventSource", GetDataSource()));

            return reportViewer.LocalReport;
        }

        /// <summary>
        /// Overridable so that a derived report can bind a different object as EventSource. It is
        /// used here and in the subreport handler.
        /// </summary>
        protected virtual object GetDataSource()
        {
            return Manager.EventsView;
        }

        protected void LoadTemplates()
        {
            // Both names are manifest resource names resolved by ReadDefinition.
            ReportDefinition = ReadDefinition(Definition.ReportFile);
            SubreportDefinition = ReadDefinition(Definition.SubReportFile);
            LoadSubreport();
        }

        public override void PrepareFiltersAndData(bool isExport, bool isOnlyCount)
        {
            // Every parameter is passed in. AppendFilter itself skips operation and object name
            // types, which get their own steps below.
            foreach (var parameter in Parameters)
                AppendFilter(parameter);

            // Passing true means an operation parameter with nothing chosen matches no rows.
            ApplyOperationFilter(true);
            ApplyObjectNameFilter();
            
            // The definition's combined filter becomes a SQL fragment with its own parameters,
            // built with the context's case-sensitivity and UTC-time settings.
            var expressionObject = new SqlExpressionGenerator(Definition.GetFinalFilter(), Manager.ManagerContext.CaseSensitive, Manager.ManagerContext.ShowTimeAsUtc);
            
            Manager.EventsView.AppendFilterRaw(expressionObject.Expression, expressionObject.Parameters);

            // A count-only pass stops here, since ordering, output columns and paging do not
            // change the row count.
            if (!isOnlyCount)
            {
                //ordering
                SetOrderBy();
                // Only the first group of display columns decides which source columns are
                // selected, with each event's Id and Operation (the console's before/after details read them).
                Manager.EventsView.OutputColumns = 
                        Definition.DisplayColumns[0].Select(f => f.Column.SourceExpression).Concat(new System.Linq.Expressions.Expression<Func<SelsaRen.Comply.Shared.Types.Entities.EventView, object>>[] { e => e.Id, e => e.Operation });

                // Exports read all matching rows; only previews are limited to the current page.
                if (isExport == false)
                    SetPaging();
            }
        }

        private void ApplyOperationFilter(bool isExclusive)
        {
            // Only the first operation parameter is used. SelectedOperations is used when it is
            // non-null, otherwise VisibleOperations.
            ParameterValue pair = Parameters.Where(p => p.ParameterType == ParameterType.Operation).FirstOrDefault();
            if (pair != null && (pair.SelectedOperations ?? pair.VisibleOperations).Any())
            {
                // Operations are written as their integer values, e.g. operations with values 1
                // and 4 give Operation IN (1,4).
                string expression = string.Format("Operation IN ({0})", string.Join(",", (pair.SelectedOperations ?? pair.VisibleOperations).Select(t => ((int)t).ToString())));
                Manager.EventsView.AppendFilterRaw(expression, null);
            }
            else if (pair != null)
                if (isExclusive)
                {
                    // An operation parameter with nothing chosen is listed as None. It also gets a
                    // condition that no row can satisfy, so the report comes back empty.
                    SetFilter(ParameterType.Operation, new string[] { "None" });
                    Manager.EventsView.AppendFilterRaw("(Operation = -1 AND Operation <> -1)", null);

                }
        }

        private void ApplyObjectNameFilter()
        {
            // Takes the first non-blank value of each type. Either one alone is enough to build
            // the object filter.
            var objectName = Parameters.Where(
                pair =>
                pair.ParameterType == ParameterType.ObjectName && pair.Value != null &&
                !StringHelper.IsNullOrWhiteSpace(pair.Value.ToString())).Select(pair => pair.Value.ToString()).FirstOrDefault();

            var objectSchemaName = 
                Parameters.Where(
                pair =>
                pair.ParameterType == ParameterType.ObjectSchemaName && pair.Value != null && !StringHelper.IsNullOrWhiteSpace(pair.Value.ToString())).Select(pair => pair.Value.ToString()).FirstOrDefault();

            if (!string.IsNullOrEmpty(objectName) || !string.IsNullOrEmpty(objectSchemaName))
            {
                Node filterObjectName = Filters.GetObjectFilter(objectName, objectSchemaName);
                SqlExpressionGenerator expression = new SqlExpressionGenerator(filterObjectName, Manager.ManagerContext.CaseSensitive,
                                                                               Manager.ManagerContext.ShowTimeAsUtc, "ObjectFilter");

                // Appended as raw SQL with its own parameter set, next to the filters added
                // earlier.
                Manager.EventsView.AppendFilterRaw(expression.Expression, expression.Parameters);
            }
        }

        private void AppendFilter(ParameterValue parameter)
        {
            // Success and StartTime add their own filters and return. Operation and object name
            // types are handled by the Apply methods. All other types fall through to the string
            // filter below.
            switch (parameter.ParameterType)
            {
                case ParameterType.Success:

                    // An empty value adds no success filter. Otherwise the text is parsed to a
                    // bool for the printed filter list, while the query compares against the
                    // original value.
                    if (string.IsNullOrEmpty((string)parameter.Value)) return;

                    SetFilter(parameter.ParameterType, bool.Parse(parameter.Value.ToString()));
                    Manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, EntitySetFilterConstants.Equal, parameter.Value);
                    return;

                case ParameterType.StartTime:

                    // Either bound may be absent. Each bound that is present becomes an inclusive
                    // comparison on the time column.
                    var dates = GetDates(parameter.Value);
                    SetFilter(parameter.ParameterType, dates);

                    if (dates.ContainsKey("StartDate"))
                        Manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, EntitySetFilterConstants.GreaterThanOrEqual, dates["StartDate"]);
                    if (dates.ContainsKey("EndDate"))
                        Manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, EntitySetFilterConstants.LessThanOrEqual, dates["EndDate"]);
                    return;

                case ParameterType.TextData:
                    break;

                case ParameterType.ObjectSchemaName:
                case ParameterType.ObjectName:
                case ParameterType.Operation: //if set, the operation will be replaced by an expression of SelectedOperations
                    return;

                case ParameterType.ExtendedProperty:
                default:
                    break;
            }

            // Only string columns with a non-empty value are filtered. A value containing % uses
            // LIKE, so adm% matches values beginning with adm; any other value uses equality.
            if ((parameter.ParameterInfo.Column.ValueType == Custom.Filtering.Expressions.ValueTypes.String) &&
                (!string.IsNullOrEmpty((string)parameter.Value)))
            {
                SetFilter(parameter.ParameterType, parameter.Value);
                EntitySetFilterConstants constant = EntitySetFilterConstants.Equal;
                if (parameter.Value.ToString().Contains("%"))
                {
                    constant = EntitySetFilterConstants.Like;
                }

                Manager.EventsView.AppendFilter(parameter.ParameterInfo.Column.SourceExpression, constant, parameter.Value);
            }
        }

        protected void reportProcessor_SubreportProcessingWebForms(object sender, SubreportProcessingEventArgs e)
        {
            // Matched by prefix, ignoring case, so any subreport whose path begins with
            // ContentSubReport gets fresh event data. Other subreports are left as they are.
            if (e.ReportPath.StartsWith("ContentSubReport", StringComparison.OrdinalIgnoreCase))
            {
                e.DataSources.Clear();
                e.DataSources.Add(new ReportDataSource("EventSource", GetDataSource()));

            }
        }

        /// <summary>
        /// Replaces the values of the first filter of the same type, or else adds a new one, which
        /// keeps one entry per type as long as filters are added only through these overloads.
        /// Scalars such as boxed bools and date dictionaries bind here.
        /// </summary>
        public void SetFilter(ParameterType parameterType, object value)
        {
            foreach (ReportFilter filter in m_filters)
                if (filter.ParameterType == parameterType)
                {
                    filter.Values = new[] {value};
                    return;
                }

            m_filters.Add(new ReportFilter(parameterType, value));
        }

        /// <summary>
        /// Array overload. A string array such as the None marker binds here through array
        /// covariance.
        /// </summary>
        public void SetFilter(ParameterType parameterType, object[] values)
        {
            ReportFilter filter = m_filters.FirstOrDefault(p => p.ParameterType == parameterType);
            if (filter != null)
            {
                filter.Values = values;
                return;
            }

            m_filters.Add(new ReportFilter(parameterType, values));
        }

        protected void BuildParameterList()
        {
            // Date filters produce ReportDates. Other filters with a string or bool value fill
            // FilterReportItem rows two at a time, e.g. three filters A, B, C give one row with A
            // and B and a second row with only C.
            bool isSearchActive = false;
            string value = null;
            FilterReportItem filterReportItem = null;

            m_filterList.Clear();

            foreach (ReportFilter filter in m_filters)
            {
                if (filter.ParameterType == ParameterType.StartTime)
                {
                    if (filter.Value != null)
                    {
                        var dates = GetDates(filter.Value);
                        if (dates.ContainsKey("StartDate") && !dates.ContainsKey("EndDate"))
                        {
                            var startDate = dates["StartDate"];
                            // Dates print as day/month/year without padding, so the 5th of March
                            // shows as 5/3 followed by the year.
                            AddReportParameter("ReportDates", string.Format("From {0}/{1}/{2} to now", startDate.Day, startDate.Month, startDate.Year));
                        }
                        else if (!dates.ContainsKey("StartDate") && dates.ContainsKey("EndDate"))
                        {
                            var endDate = dates["EndDate"];
                            AddReportParameter("ReportDates", string.Format("To {0}/{1}/{2}", endDate.Day, endDate.Month, endDate.Year));
                        }
                        else if (dates.ContainsKey("StartDate") && dates.ContainsKey("EndDate"))
                        {
                            var startTime = dates["StartDate"];
                            var endTime = dates["EndDate"];
                            AddReportParameter("ReportDates", string.Format("From {0}/{1}/{2} to {3}/{4}/{5}", startTime.Day, startTime.Month, startTime.Year, endTime.Day, endTime.Month, endTime.Year));
                        }
                    }
                }
                else
                {
                    // Reset for each filter. Bools become SUCCESS or FAILED; values of any other
                    // type stay null and are not listed.
                    value = null;
                    if (filter.Value is string)
                        value = filter.Value as string;
                    else if (filter.Value is bool)
                        value = (bool) filter.Value ? "SUCCESS" : "FAILED";

                    if (!string.IsNullOrEmpty(value))
                    {
                        if (filterReportItem == null)
                        {
                            filterReportItem = new FilterReportItem();
                            filterReportItem.FilterName1 = filter.Parameter.Name + ":";
                            filterReportItem.FilterValue1 = value;
                            m_filterList.Add(filterReportItem);
                        }
                        else
                        {
                            filterReportItem.FilterName2 = filter.Parameter.Name + ":";
                            filterReportItem.FilterValue2 = value;
                            // Clearing the current item makes the next listed filter open a new
                            // row.
                            filterReportItem = null;
                        }
                        isSearchActive = true;
                    }
                }
            }

            // The report hides the filter list when no filter had a displayable value.
            AddReportParameter("ParameterListHidden", isSearchActive ? "false" : "true");
        }

        /// <summary>
        /// Accepts a Period, copying only the bounds it has, or a value that is already a date
        /// dictionary; any other type fails the cast. The keys used are StartDate and EndDate.
        /// </summary>
        protected Dictionary<string, DateTime> GetDates(object value)
        {
            Dictionary<string, DateTime> result = new Dictionary<string, DateTime>();

            if (value is Period)
            {
                Period period = (Period)value;
                if (period.StartDate != null)
                    result.Add("StartDate", (DateTime)period.StartDate);
                if (period.EndDate != null)
                    result.Add("EndDate", (DateTime)period.EndDate);
            }
            else
                result = (Dictionary<string, DateTime>)value;

            return result;
        }

        /// <summary>
        /// Used for testing
        /// </summary>
        public void OverrideContentTemplate(string templateXmlString)
        {
            // A blank string throws here. The parsed template then skips page-size and width
            // processing.
            SubreportDefinition = GetSubreportDefinitionFromXmlString(templateXmlString);
            LoadSubreport(true);
        }
        #endregion

        public override object GetLocalReportForExport()
        {
            // Uses a fresh viewer and pager with export on, so the whole result set is loaded
            // without paging.
            return ShowInViewer(new ReportViewer(), new Pager(), true);
        }
    }
}
