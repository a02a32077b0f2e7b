/*
 * Code-behind for a page that shows one predefined report, chosen by the "Report" query-string
 * value, and lets the user pick an order column, a sort direction and parameter values. Page_Init
 * hooks the viewer's paging, error and export events. Page_Load fills the ordering controls on the
 * first request and switches between the generate panel and the no-selection panel. Generate
 * validates the parameters and sends the viewer to page 1, and the PageChanged handler then
 * renders through LoadReport. Rendering, exporting and the client record-count callback each build
 * a new report object from the same control state: connection, ReportInfo, order column, direction
 * and parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.WebForms.Reports.Exported;
using SelsaRen.Comply.WebForms.Reports.Options;
using SelsaRen.Comply.WebForms.Resources;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Reports;

namespace SelsaRen.Comply.WebForms.Reports
{
	public class CommonReport : BasePage, System.Web.UI.ICallbackEventHandler
	{
		/// <summary>
		/// Filled on first access through ReportInfo; it stays null when the query string names no
		/// known report.
		/// </summary>
		CommonDefinition m_reportInfo;

		protected SelsaRen.Comply.Web.Reports.CommonReportListSingleColumn CommonReportListSingleColumn1;
		protected System.Web.UI.UpdatePanel ReporddtBody;
		protected CommonReportParameters parameters;
		protected Panel pnlGenerate;
		protected Button btnGenerate;
		protected DropDownList ddlOrderByColumn;
		protected RadioButtonList rblOrderByDescending;
		protected Label lblDateInfo;
		protected Panel pnlNoSelection;
		protected Label lblStartMessage;
		protected Repeater rptErrors;
		protected ReportViewerWrapper reportViewer;

		/// <summary>
		/// A null result is not cached, so with no valid report every access parses the query
		/// string again.
		/// </summary>
		public CommonDefinition ReportInfo
		{
			get
			{
				if (null == m_reportInfo)
				{
					m_reportInfo = GetReportInfo();
				}
				return m_reportInfo;
			}
		}

		/// <summary>
		/// Enum.IsDefined with a string accepts only an exact, case-sensitive ReportType name, not
		/// a number, so "3" or a miscased name gives null. It also returns null when no definition
		/// in CommonDefinition.Reports has that type.
		/// </summary>
		public CommonDefinition GetReportInfo()
		{
			var report = Request.QueryString["Report"];

			if (report != null && Enum.IsDefined(typeof(ReportType), report))
			{
				var selectedReport = (ReportType)Enum.Parse(typeof(ReportType), report);
				return CommonDefinition.Reports.Where(i => i.Report == selectedReport).Select(i => CommonDefinition.Copy(i)).FirstOrDefault();				
			}
			return null;
		}

		/// <summary>
		/// Calls GetReportInfo directly rather than the cached ReportInfo, so it re-reads the query
		/// string on each access and gives an empty string when no report matches.
		/// </summary>
		public string ReportName
		{
			get
			{
				var reportInfo = GetReportInfo();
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

		public string Description
		{
			get
			{
				var reportInfo = GetReportInfo();
				if (reportInfo != null)
				{
					return reportInfo.Description;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// When any parameter has an error, AreParametersValid has already bound the messages, and
		/// the viewer is reset instead of moved to a page.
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
		/// Handlers are attached in Init so they exist before postback control events are raised
		/// later in the page lifecycle; GetPageCount lets the viewer ask for the page count, which
		/// runs a count query.
		/// </summary>
		protected void Page_Init(object sender, EventArgs e)
		{
			reportViewer.PageChanged += reportViewer_PageChanged;
			reportViewer.PagerError += reportViewer_PagerError;
			reportViewer.ExportRequested += reportViewer_ExportRequested;
			reportViewer.GetPageCount = GetPageCount;

			Server.ScriptTimeout = 7200 * 24; //2 days
		}

		/// <summary>
		/// Builds its own report and renders it into a new ReportViewer that never appears on the
		/// page, using the visible viewer's pager. The resulting LocalReport goes to
		/// ExportProcessor.BeginExporting, and the identity's string form is handed back through
		/// e.UniqueExportingKey.
		/// </summary>
		protected void reportViewer_ExportRequested(object sender, ExportRequestedEventArgs e)
		{
			var report = new SelsaRen.Comply.Reports.Common.CommonReport(SqlSettings.GetActiveDataSourceConnectionString(), ReportInfo, true, UserOptionsData.GetManagerContext(User.Identity.Name));
			report.OrderBy_ColumnType = EnumHelper.ToEnum<ColumnType>(ddlOrderByColumn.SelectedValue);
			report.OrderBy_Descending = bool.Parse(rblOrderByDescending.SelectedValue);
			report.Parameters = parameters.GetValues();

			var exportRequest = new ExportRequest
			{
				LocalReport = report.ShowInViewer(new Microsoft.Reporting.WebForms.ReportViewer(), reportViewer.GetPager(), true),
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
		/// The ordering lists are bound only on the first request, so later postbacks keep the
		/// user's choices from view state; the steps after this block run on every request.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				reportViewer.Visible = false;
				if (ReportInfo != null)
				{					
					ddlOrderByColumn.DataTextField = "NameForReport";
					ddlOrderByColumn.DataValueField = "Name";
					// Only order columns that also appear in the first display-column set are
					// offered, shown by NameForReport and keyed by Name; the default selection is
					// ServerName, descending.
					ddlOrderByColumn.DataSource = ReportInfo.OrderByColumns
						.Where(c => ReportInfo.DisplayColumns[0].Any(o => o.ColumnType == c.Type))
						.Select(p => Column.Columns[p.Type]);
					ddlOrderByColumn.DataBind();
					ddlOrderByColumn.SelectedValue = Column.Columns[ColumnType.ServerName].Name;
					rblOrderByDescending.SelectedValue = "true";
				}
			}
            // A failure here only replaces the label text and is logged, so the rest of the page
            // still loads.
            try
            {
                lblDateInfo.Text = UserOptionsData.GetManagerContext(User.Identity.Name).GetDateTimeInfo();
            }
            catch (Exception ex)
            {
                lblDateInfo.Text = "(Error loading date/time format)";
                LogHelper.Log(ex, "Error loading date time info from options");
            }

            parameters.Visible = false;
            if (ReportInfo != null)
			{
				PageTitle = ReportInfo.Title;
                // The parameters control is shown only when the definition has at least one
                // parameter.
                parameters.Visible = ReportInfo.Parameters != null && ReportInfo.Parameters.Any();
			}
			else
			{
				// With no matching report the generate panel is hidden and the no-selection panel
				// is shown instead.
				PageTitle = "";
				pnlGenerate.Visible = false;
				pnlNoSelection.Visible = true;
			}
			RegisterRecordCountClientCallback();
		}

		/// <summary>
		/// Gathers the messages that the parameters control returns for each of the definition's
		/// parameter types. A null Parameters list yields no errors and counts as valid, and
		/// binding the empty list also clears earlier messages.
		/// </summary>
		bool AreParametersValid()
		{
			List<string> errors = new List<string>();
			if (ReportInfo.Parameters != null)
			foreach (ParameterValue parameter in ReportInfo.Parameters)
			{
				List<string> errorMessages = parameters.GetErrorMessages(parameter.ParameterType);
                errors.AddRange(errorMessages);
            }
            DisplayErrors(errors);
			return errors.Count == 0;
		}

		void CheckIfRequiredParameterIsEmpty(List<string> errors, ParameterType parameterType)
		{
			var parameterValues = parameters.GetValues();
			var valueFound = parameterValues.Any(p => p.ParameterType == parameterType);

			var probe = parameterValues.Where(p => p.ParameterType == parameterType).FirstOrDefault();
			string error = string.Format(SelsaRen.Comply.WebForms.Resources.Messages.RequiredParameterIsMissingAValue_0,
				SelsaRen.Comply.Reports.Common.Parameter.Dictionary[parameterType].Name);
			
			if (!valueFound || probe.Value == null)
			{
				errors.Add(error);
				return;
			}

			if (probe.Value is string && string.IsNullOrEmpty(((string)probe.Value).Trim()))
			{
				errors.Add(error);
				return;
			}

			if (probe.Value is Dictionary<string, DateTime>)
			{
				if (((Dictionary<string, DateTime>)probe.Value).Count == 0)
				{
					errors.Add(Messages.RequiredParameterStartEndDateIsMissingAValue);
					return;
				}
			}

			if (probe.Value is string[])
			{
				if (((string[])probe.Value).Length == 0)
				{
					errors.Add(error);
					return;
				}
			}

			if (!(probe.Value is string) && !(probe.Value is Dictionary<string, DateTime>)
				&& !(probe.Value is string[]))
			{
				throw new ApplicationException(string.Format("Unsupported type of parameter value \"{0}\"", probe.Value.GetType().Name));
			}
		}

		private void DisplayErrors(List<string> errors)
		{
			rptErrors.DataSource = errors;
			rptErrors.DataBind();
		}

		/// <summary>
		/// Renders into the on-page viewer, moves it to the pager's current page when the pager
		/// asks for navigation, refreshes the page display, then queues the client record-count
		/// update.
		/// </summary>
		void LoadReport()
		{
			var report = new SelsaRen.Comply.Reports.Common.CommonReport(SqlSettings.GetActiveDataSourceConnectionString(), ReportInfo, false, UserOptionsData.GetManagerContext(User.Identity.Name));
			report.OrderBy_ColumnType = EnumHelper.ToEnum<ColumnType>(ddlOrderByColumn.SelectedValue);
			report.OrderBy_Descending = bool.Parse(rblOrderByDescending.SelectedValue);
			report.Parameters = parameters.GetValues();

			reportViewer.Visible = true;

			report.ShowInViewer(reportViewer.ReportViewer, reportViewer.GetPager(), false);
			if (report.Pager.NavigationRequired)
			{
				reportViewer.GoToPage(report.Pager.CurrentPage);
			}
			reportViewer.UpdateCurrentPageDisplay();

			ShowRecordCount();
		}

		/// <summary>
		/// Errors are cleared only after LoadReport returns, so if rendering throws, earlier
		/// messages stay visible.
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

		/// <summary>
		/// Replaces any earlier messages with the single incorrect-page message.
		/// </summary>
		void reportViewer_PagerError(object sender, EventArgs e)
		{
			DisplayErrors(new List<string> { Messages.IncorrectPageNumber });
		}

		/// <summary>
		/// Defines a client function CallServer(arg, context) that sends an ASP.NET callback to
		/// this page and passes the returned string to the client function ReceiveServerData.
		/// </summary>
		internal void RegisterRecordCountClientCallback()
		{
			System.Web.UI.ClientScriptManager cs = Page.ClientScript;
			string myCallBack = cs.GetCallbackEventReference(this, "arg", "ReceiveServerData", "");
			string callbackScript = "function CallServer(arg, context) {" + myCallBack + "; }";
			System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, GetType(), "CallServer", callbackScript, true);
		}

		/// <summary>
		/// Registered through ScriptManager so the call to UpdateRecordCount also runs after a
		/// partial postback.
		/// </summary>
		internal void ShowRecordCount()
		{
			System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "UpdateRecordCount", "UpdateRecordCount();", true);
		}

		#region ICallbackEventHandler Members

		void System.Web.UI.ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
		{
		}

		/// <summary>
		/// The callback argument is ignored; the total row count is recomputed from the current
		/// control values and returned as a decimal string.
		/// </summary>
		string System.Web.UI.ICallbackEventHandler.GetCallbackResult()
		{
			return GetCount().ToString();
		}

		#endregion

		long GetCount()
		{
			return GetPagerWithTotalRows().TotalRows;
		}

		int GetPageCount()
		{
			return GetPagerWithTotalRows().PageCount;
		}

		/// <summary>
		/// Uses the same settings as LoadReport but only fills total rows into the viewer's pager.
		/// GetCount and GetPageCount each call it, so each runs its own count.
		/// </summary>
		Pager GetPagerWithTotalRows()
		{
			var report = new SelsaRen.Comply.Reports.Common.CommonReport(SqlSettings.GetActiveDataSourceConnectionString(), ReportInfo, false, UserOptionsData.GetManagerContext(User.Identity.Name));
			report.OrderBy_ColumnType = EnumHelper.ToEnum<ColumnType>(ddlOrderByColumn.SelectedValue);
			report.OrderBy_Descending = bool.Parse(rblOrderByDescending.SelectedValue);
			report.Parameters = parameters.GetValues();

			report.UpdateTotalRows(reportViewer.GetPager());
			return report.Pager;
		}
	}
}
