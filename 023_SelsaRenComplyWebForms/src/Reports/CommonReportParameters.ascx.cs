using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Common.Selectors;
using SelsaRen.Comply.Reports.Event.ADGroupMembership;
using SelsaRen.Comply.Reports.Event.ADUser;
using SelsaRen.Comply.Reports.Event.AtAGlance;
using SelsaRen.Comply.Reports.Event.DailyAuditSummary;
using SelsaRen.Comply.Reports.Event.DBArchitectureChanges;
using SelsaRen.Comply.Reports.Event.DBDDLEvents;
using SelsaRen.Comply.Reports.Event.DBStructureSummary;
using SelsaRen.Comply.Reports.Event.FailedEvents;
using SelsaRen.Comply.Reports.Event.GrantRevokePermissions;
using SelsaRen.Comply.Reports.Event.LockouttEvents;
using SelsaRen.Comply.Reports.Event.LoginEvents;
using SelsaRen.Comply.Reports.Event.ProtectedVersionActivity;
using SelsaRen.Comply.Reports.Event.SchemaChangeActivity;
using SelsaRen.Comply.Reports.Event.SuccessfulAdminLogin;
using SelsaRen.Comply.Reports.Event.SuccessfulDataAccessActivity;
using SelsaRen.Comply.Reports.Event.UserActivity;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.WebForms.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SelsaRen.Comply.WebForms.Reports.Common;

namespace SelsaRen.Comply.WebForms.Reports
{
	public partial class CommonReportParameters : BaseUserControl
	{
		private Dictionary<ParameterType, Control> m_parameterControls;

		/// <summary>
		/// The common info of the currenly viewed report.
		/// </summary>
		public CommonDefinition ReportInfo
		{
			get
			{
				// ReportInfo is recomputed from the query string on every access, so an absent,
				// unknown or unlisted "Report" value yields null and every caller must check for
				// that.
				var selectedReport = Request.QueryString["Report"];
				if (selectedReport != null && Enum.IsDefined(typeof(ReportType), selectedReport))
				{
					var selected = (ReportType)Enum.Parse(typeof(ReportType), selectedReport);
					return CommonDefinition.Reports.FirstOrDefault(i => i.Report == selected);
				}

				return null;
			}
		}
		
		/// <summary>
		/// Returns a list of error messages of the controls associated with a parameterType.
		/// </summary>
		/// <param name="parameterType">Control type to check for error messages.</param>
		/// <returns>List of error messages if any.</returns>
		public List<string> GetErrorMessages(ParameterType parameterType)
		{
			var result = new List<string>();

			switch(parameterType)
			{
				case ParameterType.StartTime:
					bool badFormat = false;
					var control = m_parameterControls[ParameterType.StartTime];

					// The dictionary only holds the dates that parsed, so an empty start or end
					// just skips the range check below.
					var dates = GetStartEndDateValues(control, out badFormat);
					if (badFormat)
					{
						result.Add(Comply.WebForms.Resources.Messages.UnrecognizedDateOrTimeFormatInParametersValue);
					}
					else if (dates.ContainsKey("StartDate") && dates.ContainsKey("EndDate") && dates["StartDate"] >= dates["EndDate"])
					{
						result.Add(Comply.WebForms.Resources.Messages.DateRangeInvalid);
					}
					break;
				default:
					break;
			}
			
			return result;
		}

		/// <summary>
		/// Parses the controls of a Dates parameter.
		/// </summary>
		/// <param name="control">The control type Label containing the values.</param>
		/// <param name="badFormat">False if the dates are correctly parsed, otherwise True.</param>
		/// <returns>A dictionary containing the values if the format is correct.</returns>
		public Dictionary<string, DateTime> GetStartEndDateValues(Control control, out bool badFormat)
		{
			// Child text boxes are found by the label's ID plus a suffix, so the ID used when the
			// controls are built must match these names.
			var parentControl = (Label)control;
			var startDate = (TextBox)parentControl.FindControl(parentControl.ID + "StartDate");
			var startTime = (TextBox)parentControl.FindControl(parentControl.ID + "StartTime");
			var endDate = (TextBox)parentControl.FindControl(parentControl.ID + "EndDate");
			var endTime = (TextBox)parentControl.FindControl(parentControl.ID + "EndTime");

			DateTime startDateValue;
			DateTime endDateValue;
			bool startDateBadFormat = false;
			bool endDateBadFormat = false;

			var result = new Dictionary<string, DateTime>();

			// Date and time are joined with a space and parsed with the invariant culture, e.g.
			// "03/15/2024 14:30" reads as month/day whatever the browser's culture is.
			if (DateTime.TryParse(startDate.Text + " " + startTime.Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDateValue))
			{
				result.Add("StartDate", startDateValue);
			}
			else
			{
				// Both boxes blank gives " ", which trims to empty, so a missing value is not
				// counted as a bad format; only non-blank text that fails to parse is.
				startDateBadFormat = (startDate.Text + " " + startTime.Text).Trim().Length > 0;
			}

			if (DateTime.TryParse(endDate.Text + " " + endTime.Text, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDateValue))
			{
				result.Add("EndDate", endDateValue);
			}
			else
			{
				endDateBadFormat = (endDate.Text + " " + endTime.Text).Trim().Length > 0;
			}

			badFormat = (startDateBadFormat || endDateBadFormat);
			return result;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Controls are rebuilt on every request during init so they exist before view state
			// and posted values are applied.
			InitializeControls();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// The operation filter is only seeded on the first load; on postback its selections
			// come from the posted values and must not be overwritten.
			if (ReportInfo != null && !IsPostBack)
			{
				// We have to do this because if we InitializeControls on OnInit
				// everything is loaded before postback and can't assign values from post back 
				operationFilter.VisibleOperations = new HashSet<OperationType>(ReportInfo.VisibleOperations);
				operationFilter.SelectedOperations = new HashSet<OperationType>(ReportInfo.SelectedOperations);
				operationFilter.LoadTreeView();
			}
		}

		/// <summary>
		/// Creates the input controls depending on the ParameterType.
		/// </summary>
		public void InitializeControls()
		{
			if (ReportInfo != null && ReportInfo.Parameters != null)
			{
				m_parameterControls = new Dictionary<ParameterType, Control>();

				// Create the initial cell for the controls.
				var nextCell = new HtmlTableCell();
				nextCell.Width = "330px";

				// Number of parameter controls. Will be used to determine cols/parameter.
				int parameters = 0;

				// Get all the parameters except the operation type.
				var range = ReportInfo.Parameters.Where(p => p.ParameterType != ParameterType.Operation);
				// Dates takes two slots in the layout (presumably start and end rows), so it is
				// counted twice here and in the loop below.
				int parameterControlCount = range.Count();
				if (ReportInfo.Parameters.Any(p => p.ParameterType == ParameterType.StartTime))
				{
					parameterControlCount++;
				}

				// Columns are sized to hold two slots each, e.g. 7 slots give maxCols = 4.
				var maxCols = (int)Math.Ceiling((decimal)parameterControlCount / 2);

				Control newControl;
				foreach (var item in range)
				{
					newControl = ParameterControls.CreateControl(item, m_parameterControls.Count, nextCell, ReportInfo, this);

					m_parameterControls.Add(item.ParameterType, newControl);

					// Always true, because range already excludes OperationType.
					if (item.ParameterType != ParameterType.Operation)
					{
						parameters++;
						if (item.ParameterType == ParameterType.StartTime)
						{
							parameters++;
						}
					}

					// We should make a new cell for controls if the cols are more than 2, 
					// cols are not filled, and there are controls remaining.
					if ((parameterControlCount / 2) > 2 && (parameters / maxCols) > ParametersContainer.Cells.Count && parameters < parameterControlCount)
					{
						ParametersContainer.Cells.Add(nextCell);

						nextCell = new HtmlTableCell();
						nextCell.Width = "330px";
					}
				}

				// Add the cell if there is controls left.
				if (nextCell.Controls.Count > 0)
				{
					ParametersContainer.Cells.Add(nextCell);
				}

				if (ReportInfo.Parameters.Any(p => p.ParameterType == ParameterType.Operation))
				{
					// The operation filter is declared in the markup rather than created, but it
					// is registered here so GetValues reports it like the other parameters.
					m_parameterControls.Add(ParameterType.Operation, operationFilter);
				}
				else
				{
					operationFilter.Visible = false;
				}
			}
		}

		/// <summary>
		/// Returns a list of parameters with their corresponding values.
		/// </summary>
		/// <returns>A list of parameters with their corresponding values.</returns>
		public List<ParameterValue> GetValues()
		{
			// Null when the report is unknown or has no parameters, so an empty list is returned.
			if (m_parameterControls != null)
			{
				return m_parameterControls.Select(ctl => new ParameterValue
				{
					ParameterType = ctl.Key,
					Value = GetControlValue(ctl.Value, ctl.Key),
					SelectedOperations = (ctl.Key == ParameterType.Operation) ? 
						((OperationFilter)ctl.Value).SelectedOperations.ToList() : 
						null
				}).ToList();
			}

			return new List<ParameterValue>();
		}

		/// <summary>
		/// Returns a boxed value containing the parameter values.
		/// </summary>
		/// <param name="control">The value control used to retrieve the values.</param>
		/// <param name="parameterType">The ParameterType associated with the control.</param>
		/// <returns>A boxed value containing the parameter values.</returns>
		private object GetControlValue(Control control, ParameterType parameterType)
		{
			// Type checks come before the parameter type, so a Dates or OperationType parameter
			// built as a TextBox or DropDownList would return its raw text.
			if (control is TextBox)
			{
				return ((TextBox)control).Text;
			}
			else if (control is DropDownList)
			{
				return ((DropDownList)control).SelectedValue;
			}
			else if (parameterType == ParameterType.StartTime)
			{
				bool badFormat = false;
				// The format flag is dropped here; GetErrorMessages is where bad formats are
				// reported.
				return GetStartEndDateValues(control, out badFormat);
			}
			else if (parameterType == ParameterType.Operation)
			{
				return ((OperationFilter)control).SelectedOperations;
			}
			else if(parameterType == ParameterType.EventSource)
			{
				var cbl = (CheckBoxList)control;
				// The reports that show internal events pass true to the event source list, unlike
				// other reports.
				var eventSourceParameterValue = new EventSourceParameterValue((ReportInfo.Report == ReportType.AuditIntegrityChecks || ReportInfo.Report == ReportType.AuditSettingsHistory));

				foreach(ListItem item in cbl.Items)
				{
					var eventSource = EventSourceParameterValue.EnumFromText(item.Text);

					// Each check box text must map to an item in the initialised list; otherwise
					// FirstOrDefault returns null and the assignment throws.
					eventSourceParameterValue.EventSourceItems.FirstOrDefault(esi => esi.EventSource == eventSource).IsSelected =
						 item.Selected;
				}

				return eventSourceParameterValue;
			}

			throw new ApplicationException("Unknown control");
		}

		/// <summary>
		/// The operation filter controls.
		/// </summary>
		public Dictionary<ParameterType, Control> OperationControls
		{
			get { return m_parameterControls; }
		}

	}
}
