/*
 * Builds the server controls for a report's parameter inputs. For one ParameterValue,
 * CreateControl makes a one-row table holding a label from CreateLabel and an input from
 * GetControl, both named from the same controlIndex (lblN and ParamN). It adds that table to the
 * container and, for the date-time parameter, registers a startup script that attaches jQuery date
 * and time pickers. AddOperationFiltersSideBySide separately lays out operation filter panels in
 * one table row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Custom.Filtering.Expressions;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.WebForms.Reports.Common;
using System.Globalization;

namespace SelsaRen.Comply.WebForms.Base
{
	public class ParameterControls
	{
		/// <summary>
		/// {0} is the value container's ID; the TextBoxes' CSS classes
		/// begin with it. unbind clears old handlers before the
		/// pickers are attached again.
		/// </summary>
		private const string DATE_TIME_PICKER = "$('.{0}StartDate, .{0}EndDate, .{0}StartTime, .{0}EndTime').unbind();\n" +
										"$('.{0}StartDate, .{0}EndDate').datepicker({{" +
										"\tshowOn: 'button'," +
										"\tbuttonImage: '../../Resources/Images/calendar-trigger.png'," +
										"\tbuttonImageOnly: true}});\n" +
										"$('.{0}StartTime, .{0}EndTime').timepicker({{  }});";


		/// <summary>
		/// Each panel gets its own cell in a single row so the filters render side by side; an
		/// empty list adds nothing to the container.
		/// </summary>
		public static void AddOperationFiltersSideBySide(List<System.Web.UI.WebControls.Panel> m_operationFilterPanels, Control parametersContainer)
		{
			if (m_operationFilterPanels.Count > 0)
			{
				HtmlTable operationFilterTable = new HtmlTable();
				operationFilterTable.Attributes["class"] = "OperationFilterTable";
				operationFilterTable.Rows.Add(new HtmlTableRow());
				HtmlTableCell tc;
				foreach (System.Web.UI.WebControls.Panel p in m_operationFilterPanels)
				{
					tc = new HtmlTableCell();
					tc.Controls.Add(p);
					operationFilterTable.Rows[0].Cells.Add(tc);
				}
				parametersContainer.Controls.Add(operationFilterTable);
			}
		}

		/// <summary>
		/// Picks the input control by parameter type. A type with no case of its own, unless its
		/// column holds strings, leaves control null and reaches the exception at the end. Any
		/// control that is returned gets the ID ParamN.
		/// </summary>
		public static Control GetControl(ParameterValue parameter, int controlIndex, CommonDefinition reportInfo)
		{
			Control control = null;
			ParameterType pType = parameter.ParameterType;

			switch (pType)
			{
				case ParameterType.Success:
					control = new DropDownList()
					{
						Items =
						{
							new ListItem("Success", "true"),
							new ListItem("Failed", "false")
						}
					};

					break;

				// The four TextBoxes sit inside one Label. Each TextBox's CSS class repeats its
				// ID, for example Param2StartDate, because DATE_TIME_PICKER selects them by class,
				// not by rendered client ID.
				case ParameterType.StartTime:
					TextBox startDate = new TextBox();
					TextBox startTime = new TextBox();
					TextBox endDate = new TextBox();
					TextBox endTime = new TextBox();
					string ctlId = GetControlID(controlIndex);
					startDate.ID = string.Format("{0}StartDate", ctlId);
					startTime.ID = string.Format("{0}StartTime", ctlId);
					endDate.ID = string.Format("{0}EndDate", ctlId);
					endTime.ID = string.Format("{0}EndTime", ctlId);
					startDate.CssClass = "ParametersTextBox " + startDate.ID;
					endDate.CssClass = "ParametersTextBox " + endDate.ID;
					startTime.CssClass = "ParametersTime " + startTime.ID;
					endTime.CssClass = "ParametersTime " + endTime.ID;
					control = new Label()
					{
						Controls =
						{
							startDate,
							startTime,
							endDate,
							endTime
						},
						CssClass = "ParameterValueContainer"
					};
					// Both dates default to today in the invariant short date pattern, MM/dd/yyyy,
					// and the times cover the whole day from 00:00:00.000 to 23:59:59.999.
					startDate.Text = endDate.Text = DateTime.Now.Date.ToString("d", CultureInfo.InvariantCulture);
					startTime.Text = "00:00:00.000";
					endTime.Text = "23:59:59.999";
					break;
				case ParameterType.Operation:
					// New HashSets are built from the parameter's collections, so changes made by
					// the filter go to these sets and not to the parameter's own collections.
					control = new OperationFilter()
					{
						VisibleOperations = new HashSet<Shared.OperationType>(parameter.VisibleOperations),
						SelectedOperations = new HashSet<Shared.OperationType>(parameter.SelectedOperations)
					};
					break;
				case ParameterType.EventSource:

					CheckBoxList cblEventSource = new CheckBoxList();
					cblEventSource.CssClass = "EventSourceCheckBoxList";
                    // Passes true only for the reports that show internal events.
					var eventSourceParameter = new EventSourceParameterValue((reportInfo.Report == ReportType.AuditIntegrityChecks || reportInfo.Report == ReportType.AuditSettingsHistory));
					cblEventSource.DataTextField = "EventSourceName";
					cblEventSource.DataValueField = "EventSourceName";
					cblEventSource.DataSource = eventSourceParameter.EventSourceItems;
					cblEventSource.DataBind();
					// An item starts checked when its text, turned back into the enum by
					// EnumFromText, is one of the selected event sources; text and value are both
					// the source name.
					foreach (ListItem li in cblEventSource.Items)
					{
						li.Selected = eventSourceParameter.SelectedEventSources.Contains(EventSourceParameterValue.EnumFromText(li.Text));

					}
					control = cblEventSource;
					break;
				default:

					// In the fallback, only string columns get a TextBox. Its class adds the
					// lower-case column name and, for autocomplete columns, "autocomplete"; a
					// column named User gives "ParametersTextBox user autocomplete".
					Column column = parameter.ParameterInfo.Column;
					if (column.ValueType == ValueTypes.String)
					{
						control = new TextBox() { CssClass = "ParametersTextBox " + column.Name.ToLowerInvariant() + (column.IsAutocomplete ? " autocomplete" : "") };
					}

					break;
			}

			if (control != null)
			{
				control.ID = GetControlID(controlIndex);
				return control;
			}
			else
			{
				throw new ApplicationException(string.Format("Unknown parameter: {0}", parameter.ParameterType));
			}
		}
		
		private static CheckBoxList CreateCheckBoxList()
		{
			return new CheckBoxList()
			{
				RepeatDirection = RepeatDirection.Vertical,
				RepeatLayout = RepeatLayout.Table,
				CssClass = "ParametersCheckList"
			};
		}

		/// <summary>
		/// Index 3 gives Param3, the ID used for the value control and as the prefix of its inner
		/// TextBox IDs.
		/// </summary>
		private static string GetControlID(int controlIndex)
		{
			return string.Format("Param{0}", controlIndex);
		}

		
		/// <summary>
		/// Every label text gets a trailing colon. Operation parameters get a Panel. The date-time
		/// parameter gets a second line reading "to:" beside the end inputs. Any other type gets a
		/// plain Label. The ID is lblN.
		/// </summary>
		private static WebControl CreateLabel(ParameterType parameterType, string text, int controlIndex)
		{
			WebControl label = null;

			if (parameterType == ParameterType.Operation)
			{
				label = new Panel()
				{
					Controls =
					{
						new LiteralControl(string.Format("{0}:", text))
					},
					CssClass = "ParametersListLabel"
				};

			}
			else if (parameterType == ParameterType.StartTime)
			{
				Panel p = new Panel();
				Label l1 = new Label();
				l1.Text = string.Format("{0}:", text);
				l1.CssClass = "ParametersLabel";
				p.Controls.Add(l1);
				p.Controls.Add(new LiteralControl("<br/>"));
				p.Controls.Add(new LiteralControl("<span class='ParametersLabel ParametersLabelTo'>to:</span>"));
				label = p;
			}
			else
			{
				label = new Label()
				{
					Text = string.Format("{0}:", text),
					CssClass = "ParametersLabel"
				};
			}
			label.ID = string.Format("lbl{0}", controlIndex);
            return label;
		}

		/// <summary>
		/// The row table is added to parametersContainer before the value control is returned, so
		/// the caller gets back only the input control.
		/// </summary>
		public static Control CreateControl(ParameterValue parameter, int controlIndex, Control parametersContainer, CommonDefinition reportInfo,BaseUserControl userControl)
		{
			

			Table table1 = new Table();
	
			TableRow row1 = new TableRow();
			table1.Rows.Add(row1);
			table1.CssClass = "ParameterRow";
			ParameterType pType = parameter.ParameterType;
			SelsaRen.Comply.Reports.Common.Parameter paramOfParam = parameter.ParameterInfo;
			WebControl control = CreateLabel(pType, paramOfParam.Name, controlIndex);
			Control valueControl = GetControl(parameter, controlIndex,  reportInfo);
			TableCell cellValueOfLabel = new TableCell();
			cellValueOfLabel.CssClass = "ParameterLabelCell";
			cellValueOfLabel.Controls.Add(control);
			row1.Cells.Add(cellValueOfLabel);
			cellValueOfLabel = new TableCell();
			cellValueOfLabel.Controls.Add(valueControl);
			row1.Cells.Add(cellValueOfLabel);


			parametersContainer.Controls.Add(table1);

			// The script is formatted with the value control's ID, so Param2 targets
			// .Param2StartDate and the other three classes. RegisterStartupScript wraps it in a
			// document-ready function.
			if (pType == ParameterType.StartTime)
			{	userControl.RegisterStartupScript("StartEndDateTimePickers", 
				string.Format(DATE_TIME_PICKER, valueControl.ID));
			}

			return valueControl;
		}



		private HtmlTableRow CreateRow(Label lbl, Control ctl)
		{
			HtmlTableRow row = new HtmlTableRow();
			HtmlTableCell cell = new HtmlTableCell();
			cell.Attributes["class"] = "Label";

			if (lbl != null)
			{
				cell.Controls.Add(lbl);

				if (ctl is TextBox)
				{
					lbl.AssociatedControlID = ctl.ID;
				}
				else if (ctl.Controls.Count > 0 && ctl.Controls[0] is TextBox)
				{
					lbl.AssociatedControlID = ctl.Controls[0].ID;
				}
			}

			row.Controls.Add(cell);

			cell = new HtmlTableCell();
			cell.Controls.Add(ctl);

			row.Controls.Add(cell);

			return row;
		}

	}
}
