/*
 * Calls Initializer.Initialize on load, then redirects to the common report page, passing false so
 * the response is not ended.
 */
using SelsaRen.Comply.WebForms.Base;

namespace SelsaRen.Comply.WebForms
{
    public partial class Default : BasePage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Initializer.Initialize();

            Response.Redirect("~/Reports/Common/CommonReport.aspx", false);
        }
    }
}
