/*
 * Returns the applicable release and patch as XML for the ProductName and Version query
 * parameters, or an empty 404 response.
 */
using SelsaRen.Updater.Web.Classes;
using System;
using System.Text;
using System.Web.UI;

namespace SelsaRen.Updater.Web
{
    public partial class Update : Page
    {
        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            string productName = Request.QueryString["ProductName"];
            string version = Request.QueryString["Version"];

            if (productName != null && version != null)
            {
                Response.ContentType = "text/xml";
                Response.ContentEncoding = Encoding.UTF8;

                if (UpdateData.Instance.GenerateUpdatesForProduct(Response.Output,productName, version))
                {
                    return;
                }
            }

            // Reached when either parameter is missing or empty, since GenerateUpdatesForProduct
            // rejects empty strings.
            Response.StatusCode = 404;
            Response.End();
        }

        #endregion Event Handlers
    }
}
