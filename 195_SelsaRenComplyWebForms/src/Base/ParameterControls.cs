using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Common.Enums;
using SelsaRen.Comply.Reports.Shared.Columns;

namespace SelsaRen.Comply.WebForms.Base
{
    /// <summary>
    /// Contains stuff associated with embedding parameter
    /// controls in report parameter tables.
    /// </summary>
    public class ParameterControls
    {
        /// <summary>
        /// Add operation filter checkboxes to their own cell in a 1 row table.
        /// </summary>
        /// <param name="m_operationFilterPanels"></param>
        /// <param name="parametersContainer"></param>
        public static void AddOperationFiltersSideBySide(List<Panel> m_operationFilterPanels, Control parametersContainer)
        {
            // Adds nothing when the list is empty, so no empty table is rendered.
            if (m_operationFilterPanels.Count > 0)
            {
                HtmlTable operationTable = new HtmlTable();
                operationTable.Attributes["class"] = "OperationFilterTable";
                // All filters share the single row, one cell each, so they sit side by side in the
                // order they were collected.
                operationTable.Rows.Add(new HtmlTableRow());

                foreach (Panel operationFilterPanel in m_operationFilterPanels)
                {
                    HtmlTableCell cell = new HtmlTableCell();
                    cell.Controls.Add(operationFilterPanel);
                    operationTable.Rows[0].Cells.Add(cell);
                }

                parametersContainer.Controls.Add(operationTable);
            }
        }

        /// <summary>
        /// Creates a label and a control for a report parameter
        /// and adds them to the proper container.  Operation filters
        /// have special treatment.  They are not added to the 
        /// parametersContainer until after all other parameters.
        /// This causes them to appear at the bottom.
        /// </summary>
        /// <param name="parameterType"></param>
        /// <param name="controlIndex"></param>
        /// <param name="parametersContainer"></param>
        public static Control CreateControl(ParameterType parameterType, int controlIndex, 
                                            Control parametersContainer, List<Panel> operationFilterPanels,
                                            CommonDefinition reportInfo, BaseUserControl userControl)
        {
            // All controls are contained by a panel
            Panel parameterPanel = new Panel();
            parameterPanel.CssClass = "ParameterRow";

            SelsaRen.Comply.Reports.Common.Parameter param =
                SelsaRen.Comply.Reports.Common.Parameter.Dictionary[parameterType];

            WebControl pLabel = CreateLabel(parameterType, param.Name, controlIndex);
            Control pControl = GetControl(parameterType, controlIndex, reportInfo);

            parameterPanel.Controls.Add(pLabel);
            parameterPanel.Controls.Add(pControl);

            // The five operation checklists are held back in operationFilterPanels and placed
            // later by AddOperationFiltersSideBySide, putting them below all other parameters.
            if (parameterType != ParameterType.IncludedOperations &&
                parameterType != ParameterType.DataOperations &&
                parameterType != ParameterType.IndexOperations &&
                parameterType != ParameterType.SchemaOperations &&
                parameterType != ParameterType.ServerOperations)
            {
                parametersContainer.Controls.Add(parameterPanel);
            }
            else
            {
                operationFilterPanels.Add(parameterPanel);
            }

            // Both time window types register under the same key, so only the first registration
            // on a control takes effect; the script targets the four textbox IDs built in
            // GetControl.
            if (parameterType == ParameterType.LocalTimeWindow ||
                parameterType == ParameterType.ServerTimeWindow)
            {
                // Enable date/time pickers for date/time parameters
                // These are controls created when the user selects
                // a date parameter.
                userControl.RegisterStartupScript("StartEndDateTimePickers",
                    string.Format(
                        "$('#{0}StartDate, #{0}EndDate, #{0}StartTime, #{0}EndTime').unbind();\n" +
                        "$('#{0}StartDate, #{0}EndDate').datepicker({{\tshowOn: 'button',\tbuttonImage: '../../Resources/Images/calendar-trigger.png',\tbuttonImageOnly: true}});\n" +
                        "$('#{0}StartTime, #{0}EndTime').timepicker({{  }});",
                        pControl.ClientID));
            }

            return pControl;
        }

        /// <summary>
        /// Returns the appropriate WebControl to prompt the user to enter
        /// a parameter value
        /// </summary>
        /// <param name="parameterType">The type of SQL parameter to create 
        /// the control for</param>
        /// <param name="controlIndex">The index of the control.  This is used
        /// to create a unique ID for the control</param>
        /// <returns>A WebControl to enter the specified SQL parameter type</returns>
        /// <remarks>All controls created by this method have IDs in the format 
        /// "ParamX", where X is the controlIndex. Known potential value controls: 
        /// TextBox, DropDownList, Label with 2 TextBoxes inside</remarks>
        public static Control GetControl(ParameterType parameterType, int controlIndex, CommonDefinition reportInfo)
        {
            Control ctl = null;

            // There's only a few types of parameters.  The others
            // use HTML text boxes.
            if (parameterType == ParameterType.Success)
            {
                DropDownList dd = new DropDownList();
                dd.Items.Add(new ListItem("Success", "true"));
                dd.Items.Add(new ListItem("Failed", "false"));

                ctl = dd;
            }
            else if (parameterType == ParameterType.LocalTimeWindow ||
                     parameterType == ParameterType.ServerTimeWindow)
            {
                TextBox dtStart = new TextBox();
                TextBox dtStartTime = new TextBox();
                TextBox dtEnd = new TextBox();
                TextBox dtEndTime = new TextBox();

                string controlID = Base.ParameterControls.GetControlID(controlIndex);

                dtStart.ID = controlID + "StartDate";
                dtStartTime.ID = controlID + "StartTime";
                dtEnd.ID = controlID + "EndDate";
                dtEndTime.ID = controlID + "EndTime";

                dtStart.CssClass = "ParametersTextBox";
                dtEnd.CssClass = "ParametersTextBox";
                dtStartTime.CssClass = "ParametersTime";
                dtEndTime.CssClass = "ParametersTime";

                ctl = new Label
                {
                    Controls = { dtStart, dtStartTime, new LiteralControl(" to:"), dtEnd, dtEndTime},
                    CssClass = "ParameterValueContainer"
                };

                // Prepopulate start and end fields with date and time,
                // probably today
                if (reportInfo != null && reportInfo.GetDefaultDateDelegate != null)
                {
                    // Start and end get the same day in invariant short date format, e.g.
                    // 03/07/2024; together with the times below this covers that whole day.
                    dtStart.Text = dtEnd.Text =
                        reportInfo.GetDefaultDateDelegate().Date.ToString("d",
                        System.Globalization.CultureInfo.InvariantCulture);

                    dtStartTime.Text = "00:00:00.000";
                    dtEndTime.Text = "23:59:59.999";
                }
            }
            else if (parameterType == ParameterType.IncludedOperations)
            {
                CheckBoxList cbl = CreateCheckBoxList();

                var includedOperations =
                    from o in SelsaRen.Comply.Reports.Common.SqlOperation.List[Shared.SqlOperationCategory.Other]
                    select new { Name = MiscFormatting.ToSentenceCase(o.Name), OriginalName = o.Name };

                // Don't include truncate operation in detailed data reports
                if (reportInfo != null && reportInfo.Category == Reports.Common.Enums.Category.Detailed)
                {
                    // Compared against the raw name, because display names are sentence-cased.
                    includedOperations = includedOperations.Where(o => o.OriginalName != "TRUNCATE").ToArray();
                }

                // Text shows the sentence-cased name while the value keeps the original operation
                // name.
                cbl.DataSource = includedOperations;

                cbl.DataTextField = "Name";
                cbl.DataValueField = "OriginalName";
                cbl.DataBind();

                // Select all by default
                foreach (ListItem listItem in cbl.Items)
                {
                    listItem.Selected = true;
                }

                ctl = cbl;
            }
            else if (parameterType == ParameterType.DataOperations)
            {
                CheckBoxList cbl = CreateCheckBoxList();

                cbl.DataSource =
                    from o in SelsaRen.Comply.Reports.Common.SqlOperation.List[Shared.SqlOperationCategory.Data]
                    select new { Name = MiscFormatting.ToSentenceCase(o.Name), OriginalName = o.Name };

                cbl.DataTextField = "Name";
                cbl.DataValueField = "OriginalName";
                cbl.DataBind();

                foreach (ListItem listItem in cbl.Items)
                {
                    listItem.Selected = true;
                }

                ctl = cbl;
            }
            else if (parameterType == ParameterType.IndexOperations)
            {
                CheckBoxList cbl = CreateCheckBoxList();

                cbl.DataSource =
                    from o in SelsaRen.Comply.Reports.Common.SqlOperation.List[Shared.SqlOperationCategory.Index]
                    select new { Name = MiscFormatting.ToSentenceCase(o.Name), OriginalName = o.Name };

                cbl.DataTextField = "Name";
                cbl.DataValueField = "OriginalName";
                cbl.DataBind();

                foreach (ListItem listItem in cbl.Items)
                {
                    listItem.Selected = true;
                }

                ctl = cbl;
            }
            else if (parameterType == ParameterType.SchemaOperations)
            {
                CheckBoxList cbl = CreateCheckBoxList();

                cbl.DataSource =
                    from o in SelsaRen.Comply.Reports.Common.SqlOperation.List[Shared.SqlOperationCategory.Schema]
                    select new { Name = MiscFormatting.ToSentenceCase(o.Name), OriginalName = o.Name };

                cbl.DataTextField = "Name";
                cbl.DataValueField = "OriginalName";
                cbl.DataBind();

                foreach (ListItem listItem in cbl.Items)
                {
                    listItem.Selected = true;
                }

                ctl = cbl;
            }
            else if (parameterType == ParameterType.ServerOperations)
            {
                CheckBoxList cbl = CreateCheckBoxList();

                cbl.DataSource =
                    from o in SelsaRen.Comply.Reports.Common.SqlOperation.List[Shared.SqlOperationCategory.Server]
                    select new { Name = MiscFormatting.ToSentenceCase(o.Name), OriginalName = o.Name };

                cbl.DataTextField = "Name";
                cbl.DataValueField = "OriginalName";
                cbl.DataBind();

                // Select all but "OTHER" by default
                foreach (ListItem listItem in cbl.Items)
                {
                    // Case-insensitive, so "other" or "Other" is also left unchecked.
                    if (string.Compare(listItem.Value, "OTHER", true) != 0)
                    {
                        listItem.Selected = true;
                    }
                }

                ctl = cbl;
            }
            else
            {
                Column col = SelsaRen.Comply.Reports.Common.Parameter.Dictionary[parameterType].Column;
                
                // Only string columns get a textbox; any other value type leaves ctl null and
                // falls through to the exception below.
                if (col.ValueType == Reports.Custom.Filtering.Expressions.ValueTypes.String)
                {
                    // A TextBox is appropriate
                    ctl = new TextBox
                              {   CssClass = "ParametersTextBox " + 
                                    col.Name.ToLowerInvariant() +
                                    (col.IsAutocomplete ? " autocomplete" : "")
                              };
                }                
            }

            if (ctl != null)
            {
                // Applied last, so the ID stays "ParamX" whatever branch built the control; the
                // time window's inner textboxes already use this as their prefix.
                ctl.ID = Base.ParameterControls.GetControlID(controlIndex);

                return ctl;
            }
            // Thrown for a parameter type with no matching branch and for a non-string column.
            throw new ApplicationException(string.Format("Unknown parameter: {0}", parameterType));
        }

        static CheckBoxList CreateCheckBoxList()
        {
            return new CheckBoxList() 
            { RepeatDirection = RepeatDirection.Vertical, 
                RepeatLayout = RepeatLayout.Table,
                CssClass = "ParametersCheckList"
            };
        }

        /// <summary>
        /// Generates a per-control ID
        /// </summary>
        /// <param name="controlIndex">The control index to use</param>
        /// <returns>A per-control ID based on the specified index</returns>
        private static string GetControlID(int controlIndex)
        {
            // For example, index 3 gives "Param3"; indexes must differ within one container to
            // keep IDs unique.
            return string.Format("Param{0}", controlIndex);
        }

        /// <summary>
        /// Gets the appropriate label for the parameter type.
        /// </summary>
        /// <param name="parameterType">The type of SQL parameter to create the label for</param>
        /// <param name="controlIndex">The index of the control.  This is used
        /// to create a unique ID for the label</param>
        /// <param name="text">The text of the label, which should describe the parameter prompt</param>
        /// <returns>A label to prompt the user to enter a value for the specified SQL parameter</returns>
        private static WebControl CreateLabel(ParameterType parameterType, string text, int controlIndex)
        {
            WebControl label;
            // Check box lists need multi-line support
            if (parameterType == ParameterType.IncludedOperations ||
                parameterType == ParameterType.DataOperations ||
                parameterType == ParameterType.IndexOperations ||
                parameterType == ParameterType.SchemaOperations ||
                parameterType == ParameterType.ServerOperations)
            {
                // A Panel renders as a block element, so the label sits above a multi-line
                // checklist.
                label = new Panel
                {
                    Controls = { new LiteralControl( string.Format("{0}:", text)) },
                    CssClass = "ParametersListLabel"
                };
            }
            else
            {
                label = new Label
                {
                    Text = string.Format("{0}:", text),
                    CssClass = "ParametersLabel"
                };
            }

            // Label IDs follow "lblX" to match "ParamX" for the same index.
            label.ID = string.Format("lbl{0}", controlIndex);

            return label;
        }

        /// <summary>
        /// Creates a two column row suitable for use in a report parameters table
        /// </summary>
        /// <param name="lbl">The label to associate with this control.  Can be null</param>
        /// <param name="ctl">The cell to place in the second column of the table</param>
        /// <returns>An HTML table row with a blank cell, this label, and the ctl's cell</returns>
        HtmlTableRow CreateRow(Label lbl, Control ctl)
        {
            HtmlTableRow row = new HtmlTableRow();
            HtmlTableCell label = new HtmlTableCell();
            label.Attributes["class"] = "Label";

            if (lbl != null)
            {
                label.Controls.Add(lbl);

                // Associate generic text boxes with their label
                // Controls that contain TextBoxes also get associations
                if (ctl is TextBox)
                {
                    lbl.AssociatedControlID = ctl.ID;
                }
                else if (ctl.Controls.Count > 0 &&
                    ctl.Controls[0] is TextBox)
                {
                    lbl.AssociatedControlID = ctl.Controls[0].ID;
                }
            }
            
            // anon row doesn't get a label
            row.Controls.Add(label);
            HtmlTableCell param = new HtmlTableCell();
            param.Controls.Add(ctl);
            row.Controls.Add(param);

            return row;
        }
    }
}
