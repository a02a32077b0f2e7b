/*
 * Master page for modal views; it runs the shared base initializer on every page load.
 */
using System;
using System.Web.UI;

namespace SelsaRen.Comply.WebForms
{
    public partial class Modal : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SelsaRen.Comply.WebForms.Base.Initializer.Initialize();
        }

    }
}
