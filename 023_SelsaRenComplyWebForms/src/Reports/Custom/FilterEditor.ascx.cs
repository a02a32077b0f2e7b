/*
 * Exposes the filter expression as a JSON string held in a hidden input, so the value travels with
 * each postback and CustomReport can read or replace it.
 */
namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public partial class FilterEditor : UserControl
    {
        public string FilterExpressionJson
        {
            get
            {
                return hdnCompleteExpression.Value;
            }
            set
            {
                hdnCompleteExpression.Value = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
