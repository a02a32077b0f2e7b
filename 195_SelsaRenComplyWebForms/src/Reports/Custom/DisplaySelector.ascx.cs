/*
 * Holds the chosen display columns as a JSON string in a hidden input, so the string round-trips
 * with each postback.
 */
using System;
using System.Web.UI;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.WebForms.Reports;
using Controls;

namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public partial class DisplaySelector : System.Web.UI.UserControl
    {

        public string DisplayColumnsJson
        {
            get { return hdnDisplayColumns.Value; }
            set { hdnDisplayColumns.Value = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
