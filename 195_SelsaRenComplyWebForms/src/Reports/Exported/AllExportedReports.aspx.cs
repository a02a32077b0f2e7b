/*
 * Lists the current user's exported reports and offers a remove-all link. The list control raises
 * an event after each load, and the page uses it to toggle the link and the empty-list message.
 */
using System;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.WebForms.Resources;

namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    public partial class AllExportedReports : System.Web.UI.Page
    {
        protected void Page_Init(object sender, EventArgs e)
        {
            // Subscribing in Page_Init makes sure the handler is attached before the list's
            // Page_Load does its first load.
            exportedReportsList.LoadedExportedReports += OnLoadedExportedReports;
            this.Title = Messages.SelsaRenComplyExportedReports;
        }

        private void OnLoadedExportedReports(object sender, LoadedExportedReportsEventArgs e)
        {
            // The remove-all link shows only when there are at least two items. The info label
            // shows only when there are none.
            btnRemoveAll.Visible = (e.Items.Count > 1);
            lblInfo.Visible = (e.Items.Count == 0);
            lblInfo.Text = "No exported reports.";
        }

        protected void btnRemoveAll_Click(object sender, EventArgs e)
        {
            ExportProcessor.RemoveAll(User.Identity.Name);
            exportedReportsList.LoadExportedReports();
        }

    }
}
