/*
 * Serves the manifest for the application named in the app query parameter, lowercasing the name
 * before the table lookup. Failures get a 404 with a sub-status that tells the two cases apart.
 */
using SelsaRen.Updater.Web.Classes;
using System;
using System.Text;
using System.Web.UI;

namespace SelsaRen.Updater.Web
{
    public partial class Manifest : Page
    {
        #region Constants

        private const string APP_PARAMETER = "app";

        #endregion Constants

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            string application = Request.QueryString[APP_PARAMETER];

            if (application == null)
            {
                // Sub-status 0 means the app parameter is absent. An empty value still goes on to
                // the lookup.
                ReportError(0);
                return;
            }

            Response.ContentType = "text/xml";
            Response.ContentEncoding = Encoding.UTF8;

            if (!UpdateData.Instance.GenerateManifest(Response.Output,application.ToLower()))
            {
                // Sub-status 1 means there is no entry for the key or the manifest could not be
                // built.
                ReportError(1);
            }
        }

        #endregion Event Handlers

        #region Methods

        private void ReportError(int subCode)
        {
            Response.StatusCode = 404;
            Response.SubStatusCode = subCode;
            Response.End();
        }

        #endregion Methods
    }
}
