/*
 * Exposes the chosen display columns as a JSON string held in a hidden input, so the value travels
 * with each postback and CustomReport can read or replace it.
 */
namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public partial class DisplaySelector : UserControl
    {
        public string DisplayColumnsJson
        {
            get
            {
                return hdnDisplayColumns.Value;
            }
            set
            {
                hdnDisplayColumns.Value = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
