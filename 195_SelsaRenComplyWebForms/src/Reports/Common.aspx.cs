/*
 * Serves one report page: the "Report" query value picks a report definition, and the form's
 * parameter controls, sort choice and case-sensitivity box drive every build of that report. Each
 * build sets the definition's OrderBy from the sort controls, then creates a CommonReport with the
 * merged required and optional parameter values. That report is rendered in three ways: into the
 * page's viewer when the page changes, into a new viewer when an export is queued, or only to
 * count rows for the pager and for the client callback. Page_Init must wire the viewer events
 * before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Reports.Support;
using SelsaRen.Comply.WebForms.Reports.Exported;
using SelsaRen.Comply.WebForms.Reports.Options;
using Microsoft.Reporting.WebForms;
using System.Web.UI;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Reports.Exporting.SqlRendering;
using SelsaRen.Comply.WebForms.Reports.Exported;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.WebForms.Resources;

namespace SelsaRen.Comply.WebForms.Reports
{       

    public partial class Common : BasePage, ICallbackEventHandler
    {
        /// <summary>
        /// Holds the lookup result for the current page instance, so repeated ReportInfo reads
        /// within one request query the definition list only once.
        /// </summary>
        private CommonDefinition m_reportInfo = null;

        public CommonDefinition ReportInfo
        {
            get
            {
                if (m_reportInfo == null)
                {
                    m_reportInfo = GetReportInfo();
                }
                return m_reportInfo;
            }
        }

        /// <summary>
        /// Returns null when "Report" is missing or is not a ReportType name, for example
        /// "?Report=Nope". Enum.IsDefined matches names exactly by case, so Enum.Parse below cannot
        /// fail. The result is the first matching entry passed through CommonDefinition.Copy, or
        /// null if no entry has that report type.
        /// </summary>
        public CommonDefinition GetReportInfo()
        {
            string queryString = Request.QueryString["Report"];
            if ((queryString != null) && (Enum.IsDefined(typeof(Enums.ReportType), queryString)))
            {
                Enums.ReportType selectedReport = (Enums.ReportType)Enum.Parse(typeof(Enums.ReportType), queryString);
                return CommonDefinition.Reports.Where(i => i.Report == selectedReport).Select(i => CommonDefinition.Copy(i)).FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// Runs the lookup again instead of reading the cached ReportInfo, and gives an empty
        /// string when no report is selected.
        /// </summary>
        public string ReportName
        {
            get
            {
                CommonDefinition reportInfo = GetReportInfo();
                if (reportInfo != null)
                {
                    return reportInfo.Title;
                }
                return string.Empty;
            }
        }

        public string ReportTitle
        {
            get { return ReportName; }
        }

        /// <summary>
        /// Also runs the lookup again, and is empty when no report matches.
        /// </summary>
        public string Description
        {
            get
            {
                CommonDefinition reportInfo = GetReportInfo();
                if (reportInfo != null)
                {
                    return reportInfo.Description;
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// When validation succeeds, the viewer goes to page 1. When it fails, the viewer is reset,
        /// so no earlier output stays on screen next to the error list.
        /// </summary>
        protected void btnGenerate_Click(object sender, EventArgs e)
        {
            if (AreParametersValid())
            {
                reportViewer.GoToPage(1);
            }
            else
            {
                reportViewer.ReportViewer.Reset();
            }
        }

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);
        }

        /// <summary>
        /// Wires the viewer's paging, pager-error and export events, and hands it GetPageCount so
        /// it can ask for the page total on demand.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            reportViewer.PageChanged += new EventHandler<EventArgs>(reportViewer_PageChanged);
            reportViewer.PagerError += new EventHandler<EventArgs>(reportViewer_PagerError);

            reportViewer.ExportRequested += new EventHandler<ExportRequestedEventArgs>(reportViewer_ExportRequested);
            reportViewer.GetPageCount = GetPageCount;
        }

        /// <summary>
        /// Queues an export with the current parameters and sort. The identity's string form goes
        /// back through UniqueExportingKey so the caller can track that export.
        /// </summary>
        protected void reportViewer_ExportRequested(object sender, ExportRequestedEventArgs e)
        {
            var exportRequest = new ExportRequest
                                    {
                                        LocalReport = GetLocalReportForExport(),
                                        Identity = new ExportedReportIdentity
                                                       {
                                                           Format = e.Format,
                                                           Username = User.Identity.Name,
                                                           RequestedOn = DateTime.Now,
                                                           IsCustom = false,
                                                           ReportType = ReportInfo.Report
                                                       }
                                    };

            e.UniqueExportingKey = exportRequest.Identity.ToString();
            ExportProcessor.BeginExporting(exportRequest);

        }
        /// <summary>
        /// Differs from LoadReport in two ways: it passes true as the third constructor argument,
        /// and it renders into a new ReportViewer rather than the page's viewer. The page's pager
        /// is still shared.
        /// </summary>
        private LocalReport GetLocalReportForExport()
        {
            ReportInfo.OrderBy = GetOrderBy();

            return new CommonReport(SqlSettings.GetActiveDataSourceConnectionString(null),
                ReportInfo,true,UserOptionsData.GetManagerContext(chkCaseSensitive.Checked))
                {
                    Parameters = requiredParameters.GetValues().Union(
                        optionalParameters.GetValues().AsEnumerable())
                }.ShowInViewer(new ReportViewer(), reportViewer.GetPager(), true);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // One manager serves both the options load and the date-info context below.
            ComplyDbManager manager = SqlSettings.GetNewDbManager();

            // The case-sensitivity box and sort controls are set up only on the first request;
            // after that, postbacks keep what the user picked.
            if (!IsPostBack)
            {
                //Set optional check for case sensitive search
                chkCaseSensitive.Visible = UserOptionsData.Load(manager).AllowCaseSensitiveSearch;
                chkCaseSensitive.Checked = false;
                reportViewer.Visible = false;

                if (ReportInfo != null)
                {
                    ddlOrderByColumn.DataTextField = "NameForReport";
                    ddlOrderByColumn.DataValueField = "Name";
                    // DisplayColumns is nested, so SelectMany flattens it before the intersection.
                    // This leaves only sortable columns that the report actually shows.
                    ddlOrderByColumn.DataSource = CommonDefinition.SortableColumns.Intersect(ReportInfo.DisplayColumns.SelectMany(c => c.Select(o => o.Column)));
                    ddlOrderByColumn.DataBind();

                    //Set default order for Start Time
                    ddlOrderByColumn.SelectedValue = Column.Columns[ColumnType.StartTime].Name;
                    rblOrderByDescending.SelectedValue = "true";
                }
            }

            // Runs on every request, not only the first one.
            lblDateInfo.Text = UserOptionsData.GetManagerContext(false, manager).GetDateTimeInfo();

            requiredParameters.Visible = false;

            optionalParameters.Visible = false;

            // Each panel is shown only when its parameter list is non-null and non-empty. With no
            // report selected, the generate panel gives way to the no-selection panel.
            if (ReportInfo != null)
            {
                PageTitle = ReportInfo.Title;
                requiredParameters.Visible = ReportInfo.RequiredParameters != null && ReportInfo.RequiredParameters.Any();
                requiredParametersCell.Visible = requiredParameters.Visible;
                optionalParameters.Visible = ReportInfo.OptionalParameters != null && ReportInfo.OptionalParameters.Any();
            }
            else
            {
                PageTitle = "";
                pnlGenerate.Visible = false;
                pnlNoSelection.Visible = true;
            }

            // Registered on every request so that CallServer exists on the client after each round
            // trip.
            RegisterRecordCountClientCallback();
        }

        /// <summary>
        /// Gathers every error message from both parameter controls and binds them in one pass; an
        /// empty list clears the repeater. Returns true only when no control reported an error.
        /// </summary>
        private bool AreParametersValid()
        {
            var errors = new List<string>();

            if (ReportInfo.RequiredParameters != null)
            {
                foreach (var parm in ReportInfo.RequiredParameters)
                {
                    var messages = requiredParameters.GetErrorMessages(parm);
                    errors.AddRange(messages);
                }
            }

            if (ReportInfo.OptionalParameters != null)
            {
                foreach (var parm in ReportInfo.OptionalParameters)
                {
                    var messages = optionalParameters.GetErrorMessages(parm);
                    errors.AddRange(messages);
                }
            }

            DisplayErrors(errors);

            return errors.Count == 0;
        }

        /// <summary>
        /// Adds a missing-value error when the parameter type is absent or null, when it holds a
        /// blank or whitespace string, or when it holds an empty string array. An empty date
        /// dictionary adds the start/end-date message instead. Any value of another type throws,
        /// after any message has been added.
        /// </summary>
        private void CheckIfRequiredParameterIsEmpty(List<string> errors, Enums.ParameterType parameterType)
        {
            Dictionary<Enums.ParameterType, object> values = requiredParameters.GetValues();

            bool hasParameter = values.Any(p => p.Key == parameterType);
            KeyValuePair<Enums.ParameterType, object> parm = values.Where(p => p.Key == parameterType).FirstOrDefault();

            string errorMessage = string.Format(Messages.RequiredParameterIsMissingAValue_0, Parameter.Dictionary[parameterType].Name);

            if (!hasParameter || parm.Value == null)
            {
                errors.Add(errorMessage);
                return;
            }
            else if (parm.Value is string)
            {
                if (string.IsNullOrEmpty(((string)parm.Value).Trim()))
                {
                    errors.Add(errorMessage);
                }
            }
            else if ((parm.Value is Dictionary<string, DateTime>) && ((Dictionary<string, DateTime>)parm.Value).Count == 0)
            {
                errors.Add(Messages.RequiredParameterStartEndDateIsMissingAValue);
            }
            else if (parm.Value is string[] && ((string[])parm.Value).Length == 0)
            {
                errors.Add(errorMessage);
            }

            if (!(parm.Value is string) && !(parm.Value is Dictionary<string, DateTime>) && !(parm.Value is string[]))
            {
                throw new ApplicationException(string.Format("Unsupported type of parameter value \"{0}\"", parm.Value.GetType().Name));
            }
        }

        private void DisplayErrors(List<string> errors)
        {
            rptErrors.DataSource = errors;
            rptErrors.DataBind();
        }

        /// <summary>
        /// Renders the current page into the page's viewer and then jumps when the pager asks for
        /// navigation. It ends by queuing the client record-count update.
        /// </summary>
        private void LoadReport()
        {
            this.ReportInfo.OrderBy = GetOrderBy();

            var commReport = new CommonReport(SqlSettings.GetActiveDataSourceConnectionString(null), ReportInfo, false,UserOptionsData.GetManagerContext(chkCaseSensitive.Checked));
            commReport.Parameters = requiredParameters.GetValues().Union(optionalParameters.GetValues().AsEnumerable());

            reportViewer.Visible = true;

            commReport.ShowInViewer(reportViewer.ReportViewer, reportViewer.GetPager(), false);

            if(commReport.Pager.NavigationRequired)
            {
                reportViewer.GoToPage(commReport.Pager.CurrentPage);
            }

            reportViewer.UpdateCurrentPageDisplay();

            ShowRecordCount();
        }

        /// <summary>
        /// Always returns one sort column. The dropdown value is a column name that is turned back
        /// into a ColumnType.
        /// </summary>
        private OrderByColumn[] GetOrderBy()
        {
            return new[]{
				new OrderByColumn
				{					
					ColumnType = EnumHelper.ToEnum<Columns.ColumnType>(ddlOrderByColumn.SelectedValue),
					Descending = bool.Parse(rblOrderByDescending.SelectedValue)
				}
			};
        }

        /// <summary>
        /// Each page change rebuilds the report and then clears any errors shown earlier.
        /// </summary>
        void reportViewer_PageChanged(object sender, EventArgs e)
        {
            LoadReport();
            ClearErrors();
        }

        private void ClearErrors()
        {
            rptErrors.DataSource = null;
            rptErrors.DataBind();
        }

        void reportViewer_PagerError(object sender, EventArgs e)
        {
            DisplayErrors(new List<string> { Messages.IncorrectPageNumber });
        }

        /// <summary>
        /// Defines the client function CallServer(arg, context), which sends an asynchronous
        /// callback to this page and passes the reply to ReceiveServerData.
        /// </summary>
        internal void RegisterRecordCountClientCallback()
        {
            ClientScriptManager clientScriptManager = this.Page.ClientScript;
            string callbackReference = clientScriptManager.GetCallbackEventReference(this, "arg", "ReceiveServerData", "");
            string callbackScript = "function CallServer(arg, context) " +
            "{" + callbackReference + "; }";
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "CallServer", callbackScript, true);
        }

        internal void ShowRecordCount()
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "UpdateRecordCount", "UpdateRecordCount();", true);
        }

        /// <summary>
        /// The argument is ignored; the reply depends only on the posted form state.
        /// </summary>
        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
        {
        }

        /// <summary>
        /// The reply is the total row count as plain text, for example "1250".
        /// </summary>
        string ICallbackEventHandler.GetCallbackResult()
        {
            return GetCount().ToString();
        }

        private long GetCount()
        {
            return GetPagerWithTotalRows().TotalRows;
        }

        private int GetPageCount()
        {
            return GetPagerWithTotalRows().PageCount;
        }

        /// <summary>
        /// Builds the report the same way LoadReport does, but only asks it to fill the total rows
        /// into the viewer's pager. Both the record-count callback and the page-count delegate read
        /// from this pager.
        /// </summary>
        private SelsaRen.Comply.Reports.Shared.Pager GetPagerWithTotalRows()
        {
            ReportInfo.OrderBy = GetOrderBy();

            CommonReport commReport = new CommonReport(SqlSettings.GetActiveDataSourceConnectionString(null), ReportInfo, false, UserOptionsData.GetManagerContext(chkCaseSensitive.Checked));
            commReport.Parameters = requiredParameters.GetValues().Union(optionalParameters.GetValues().AsEnumerable());

            commReport.UpdateTotalRows(reportViewer.GetPager());

            return commReport.Pager;
        }

    }
}
