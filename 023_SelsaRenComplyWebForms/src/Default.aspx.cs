/*
 * Root page that calls Initializer.Initialize on each load and then sends the browser to the
 * common report page.
 */
using SelsaRen.Comply.Reports;
using System;
using System.Web;
using System.Web.Security;
using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.WebForms.Reports;

namespace SelsaRen.Comply.WebForms
{
    public partial class Default : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Initializer.Initialize();

            // Passing false lets the current request finish instead of ending it with a thread
            // abort.
            Response.Redirect("~/Reports/Common/CommonReport.aspx", false);
        }
    }
}
