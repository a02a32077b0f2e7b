/*
 * Binds the signed-in user's exported reports to a paged grid and raises LoadedExportedReports
 * after each bind. The grid is reloaded on the first request, on paging, after a removal and on
 * refresh.
 */
using System;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using SelsaRen.Comply.Reports.Exporting;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Web;


namespace SelsaRen.Comply.WebForms.Reports.Exported
{
	public partial class ExportedReportsList : System.Web.UI.UserControl
    {

		public event EventHandler<LoadedExportedReportsEventArgs> LoadedExportedReports;
		
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				LoadExportedReports();
			}
		}

		public void LoadExportedReports()
		{
            // Reads the list fresh from storage every time, so paging and removals always show the
            // current set.
            var items = Export.GetExportedReportsForUser(this.Page.User.Identity.Name);

			grdExportedReports.DataSource = items;
			grdExportedReports.DataBind();

			OnLoadedExportedReports(items);
		}


		/// <summary>
		/// On the pager row, "previous" is hidden on the first page and "next" on the last one;
		/// with PageCount 3 and PageIndex 2, only "previous" shows.
		/// </summary>
		protected void grdExportedReports_RowCreated(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.Pager)
			{
				var lnkPrevious = (LinkButton)e.Row.FindControl("LinkButton2");
				lnkPrevious.Visible = grdExportedReports.PageIndex > 0;

				var lnkNext = (LinkButton)e.Row.FindControl("LinkButton3");
				lnkNext.Visible = grdExportedReports.PageIndex < grdExportedReports.PageCount - 1;
			}             
		}

		protected void grdExportedReports_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
            grdExportedReports.PageIndex = e.NewPageIndex;
            LoadExportedReports();
		}

		protected void grdExportedReports_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			// The row's command argument is the key passed to ExportProcessor.Remove.
			if (e.CommandName == "Remove")
			{
				ExportProcessor.Remove(e.CommandArgument.ToString());
				LoadExportedReports();
			}
		}

		protected void btnRefresh_Click(object sender, EventArgs e)
		{
			LoadExportedReports();
		}

		/// <summary>
		/// Kept in ViewState so it survives postbacks; it reads as false when never set.
		/// </summary>
		public bool IsCustom
		{
			get
			{
				return this.ViewState["IsCustom"] == null ? false : (bool)this.ViewState["IsCustom"];
			}
			set
			{
                this.ViewState["IsCustom"] = value;
			}
		}

		/// <summary>
		/// Also kept in ViewState; it reads as an empty string when never set.
		/// </summary>
		public string ReportType
		{
			get
			{
                return this.ViewState["ReportType"] == null ? string.Empty : (string)this.ViewState["ReportType"];
			}
			set
			{
                this.ViewState["ReportType"] = value;
			}
		}

		void OnLoadedExportedReports(List<ExportedReport> items)
		{
			if (LoadedExportedReports != null)
			{
				LoadedExportedReports(this, new LoadedExportedReportsEventArgs(items));
			}
		}
		
	}

}
