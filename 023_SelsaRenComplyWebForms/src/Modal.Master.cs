/*
 * Master page for modal views; every load, postbacks included, calls Initializer.Initialize.
 */
namespace SelsaRen.Comply.WebForms
{
    using System;
    using Base;

    public partial class Modal : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Initializer.Initialize();
        }
    }
}
