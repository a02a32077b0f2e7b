/*
 * Builds the input controls for a report's required or optional parameter set, reads their values
 * back and checks date ranges. The report comes from the "Report" query string, and
 * IsForRequiredParameters picks which list of that report's parameters to use, so both must be in
 * place before OnInit. InitializeControls runs during OnInit and fills m_parameterControls, one
 * control per parameter type. GetValues, GetErrorMessages and OperationControls all read that
 * dictionary, so they only work after initialization. Date-range parameters are rendered as a
 * Label holding four child text boxes; GetStartEndDateValues parses those boxes for both
 * validation and value retrieval.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Data;
using System.Web.UI;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.WebForms.Base;

namespace SelsaRen.Comply.WebForms.Reports
{
    public class CommonReportParameters : BaseUserControl
    {
        public bool IsForRequiredParameters
        {
            get;
            set;
        }

        public CommonDefinition ReportInfo
        {
            get
            {
                // The report is worked out again on every access. Enum.IsDefined with a string
                // matches member names exactly, so a numeric or differently cased value gives null
                // rather than a report.
                var reportTypeStr = Request.QueryString["Report"];
                
                if (reportTypeStr != null && Enum.IsDefined(typeof(SelsaRen.Comply.Reports.Common.Enums.ReportType), reportTypeStr))
                {
                    var selectedReport = (SelsaRen.Comply.Reports.Common.Enums.ReportType) Enum.Parse(typeof (SelsaRen.Comply.Reports.Common.Enums.ReportType), reportTypeStr);
                    return CommonDefinition.Reports.FirstOrDefault(i => i.Report == selectedReport);
                }

                return null;
            }
        }

        /// <summary>
        /// Enumerable of the supported report parameters. 
        /// </summary>
        public IEnumerable<SelsaRen.Comply.Reports.Common.Enums.ParameterType> Parameters
        {
            get 
            {
                // A list assigned through the setter wins. Otherwise the report's required or
                // optional list is returned, and with neither the result is null, which makes
                // InitializeControls build nothing.
                if (m_parameters == null && ReportInfo != null)
                {
                    if (!IsForRequiredParameters)
                        return ReportInfo.OptionalParameters;

                    return ReportInfo.RequiredParameters;
                }

                return m_parameters;
            }

            set { m_parameters = value; }
        }

        public string ParametersImage
        {
            get
            {
                if (!IsForRequiredParameters)
                    return "ParametersOptional.png";

                return "Parameters.png";
            }
        }

        public string ParametersTitle
        {
            get
            {
                if (!IsForRequiredParameters)
                    return "Optional parameters";

                return "Parameters";
            }
        }

        public List<string> GetErrorMessages(SelsaRen.Comply.Reports.Common.Enums.ParameterType parameterType)
        {
            var errorMessages = new List<string>();

            // Only the two date-range types are validated; any other type returns an empty list.
            // The type passed must have had a control created in InitializeControls, or the
            // dictionary lookup fails.
            if (parameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.DataModifiedInTime || parameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.TimeWindow)
            {
                bool badFormat = false;
                var ctl = parameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.DataModifiedInTime ? m_parameterControls[SelsaRen.Comply.Reports.Common.Enums.ParameterType.DataModifiedInTime] : m_parameterControls[SelsaRen.Comply.Reports.Common.Enums.ParameterType.TimeWindow];
                var startEndDate = GetStartEndDateValues(ctl, out badFormat);

                if (badFormat)
                {
                    errorMessages.Add(SelsaRen.Comply.WebForms.Resources.Messages.UnrecognizedDateOrTimeFormatInParametersValue);
                }
                else if (startEndDate.ContainsKey("StartDate") && startEndDate.ContainsKey("EndDate"))
                {
                    // Equal start and end count as invalid, so a range needs a positive length.
                    if (startEndDate["StartDate"] >= startEndDate["EndDate"])
                        errorMessages.Add(SelsaRen.Comply.WebForms.Resources.Messages.DateRangeInvalid);
                }
            }

            return errorMessages;
        }

        public Dictionary<string, DateTime> GetStartEndDateValues(Control control, out bool badFormat)
        {
            // The control must be the Label built for a date range. Its child boxes are found by
            // its ID plus a suffix, so an ID of "TimeWindow" looks up "TimeWindowStartDate",
            // "TimeWindowStartTime" and so on.
            var panel = (Label)control;
            var startDateTextBox = (TextBox)panel.FindControl(string.Format("{0}StartDate", panel.ID));
            var startTimeTextBox = (TextBox)panel.FindControl(string.Format("{0}StartTime", panel.ID));
            var endDateTextBox = (TextBox)panel.FindControl(string.Format("{0}EndDate", panel.ID));
            var endTimeTextBox = (TextBox)panel.FindControl(string.Format("{0}EndTime", panel.ID));

            DateTime startDate;
            DateTime endDate;
            var startDateError = false;
            var endDateError = false;
            var values = new Dictionary<string, DateTime>();

            // The date and time texts are joined with a space and parsed with the invariant
            // culture, so input is read the same way whatever the server's locale.
            if (DateTime.TryParse(startDateTextBox.Text + " " + startTimeTextBox.Text, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out startDate))
            {
                values.Add("StartDate", startDate);
            }
            else
            {
                // Failing text counts as an error only when it isn't blank. Empty date and time
                // boxes simply leave the key out.
                startDateError = (startDateTextBox.Text + " " + startTimeTextBox.Text).Trim().Length > 0;
            }
            if (DateTime.TryParse(endDateTextBox.Text + " " + endTimeTextBox.Text, CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out endDate))
            {
                values.Add("EndDate", endDate);
            }
            else
            {
                endDateError = (endDateTextBox.Text + " " + endTimeTextBox.Text).Trim().Length > 0;
            }

            // True when either end held non-blank text that did not parse.
            badFormat = (startDateError) ? true : endDateError;
            return values;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // The controls are created in OnInit so that they exist before posted data is loaded
            // into them on postback.
            InitializeControls();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public void InitializeControls()
        {
            if (Parameters != null)
            {
                m_parameterControls = new Dictionary<SelsaRen.Comply.Reports.Common.Enums.ParameterType, Control>();
                Control parameterControl;

                foreach (var parameter in Parameters)
                {
                    // The current count is passed as a running index (0, 1, 2…). CreateControl may
                    // also add panels to m_operationFilterPanels, which are laid out together once
                    // the loop ends. A duplicate parameter type makes Add throw.
                    parameterControl = ParameterControls.CreateControl(parameter, m_parameterControls.Count, ParametersContainer, m_operationFilterPanels, ReportInfo, this);
                    m_parameterControls.Add(parameter, parameterControl);
                }

                ParameterControls.AddOperationFiltersSideBySide(m_operationFilterPanels, ParametersContainer);
            }
        }

        public Dictionary<SelsaRen.Comply.Reports.Common.Enums.ParameterType, object> GetValues()
        {
            if (m_parameterControls != null)
                return m_parameterControls.Select(ctl => new { Key = ctl.Key, Value = GetControlValue(ctl.Value, ctl.Key) }).ToDictionary(p => p.Key, p => p.Value);

            return new Dictionary<SelsaRen.Comply.Reports.Common.Enums.ParameterType, object>();
        }

        private object GetControlValue(Control control, SelsaRen.Comply.Reports.Common.Enums.ParameterType parameterType)
        {
            // The checks run in order. Date-range types return the parsed dictionary with zero to
            // two keys and discard badFormat, so GetErrorMessages is where bad input gets
            // reported. A CheckBoxList yields an array of the selected values, and any other
            // control type throws.
            if (control is TextBox)
                return ((TextBox)control).Text;
            if (control is DropDownList)
                return ((DropDownList)control).SelectedValue;
            if (parameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.DataModifiedInTime || parameterType == SelsaRen.Comply.Reports.Common.Enums.ParameterType.TimeWindow)
            {
                var badFormat = false;
                return GetStartEndDateValues(control, out badFormat);
            }
            if (control is CheckBoxList)
                return ((CheckBoxList)control).Items.Cast<ListItem>().Where(i => i.Selected).Select(i => i.Value).ToArray();
            else
                throw new ApplicationException("Unknown control");
        }

        /// <summary>
        /// Contains Control for each parameter type
        /// </summary>
        public Dictionary<SelsaRen.Comply.Reports.Common.Enums.ParameterType, Control> OperationControls
        {
            get
            {
                // Null until InitializeControls has run with a non-null parameter list.
                return m_parameterControls;
            }
        }

        protected HtmlGenericControl divContainer;
        protected HtmlGenericControl ParametersContainer;

        private Dictionary<SelsaRen.Comply.Reports.Common.Enums.ParameterType, Control> m_parameterControls = null;
        private IEnumerable<SelsaRen.Comply.Reports.Common.Enums.ParameterType> m_parameters = null;
        private List<Panel> m_operationFilterPanels = new List<Panel>();
    }
}
