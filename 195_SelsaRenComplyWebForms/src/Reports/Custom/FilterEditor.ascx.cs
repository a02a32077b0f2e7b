/*
 * Holds the complete filter expression as a JSON string in a hidden input, so it round-trips with
 * each postback.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public partial class FilterEditor : System.Web.UI.UserControl
    {
        public string FilterExpressionJson
        {
            get { return hdnCompleteExpression.Value; }
            set { hdnCompleteExpression.Value = value; }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
