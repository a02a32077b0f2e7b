/*
 * Wraps a ReportViewer with its own pager and export button. The current page lives in view state,
 * starting at 1, and each change goes through its setter, which also refreshes the page-number
 * box. The host listens to PageChanged to reload data, uses GetPager for the page size read from
 * the PageSize app setting, and must supply GetPageCount for the last-page button. Export is
 * passed to the host through ExportRequested, whose args carry back an id for the client popup.
 */
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.WebForms.Reports.Exported;
using Microsoft.Reporting.WebForms;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;

namespace SelsaRen.Comply.WebForms.Reports
{
    public partial class ReportViewerWrapper : BaseUserControl
    {
        public event EventHandler<ExportRequestedEventArgs> ExportRequested;
        public event EventHandler<EventArgs> PageChanged;
        public event EventHandler<EventArgs> PagerError;
        /// <summary>
        /// Must be assigned before the Last button is clicked, since btnLast_Click invokes it
        /// directly.
        /// </summary>
        public Func<Int32> GetPageCount { get; set; }

        public int CurrentPage
        {
            get
            {
                if (ViewState["CurrentPage"] == null)
                {
                    // The first read stores the default of 1, so later reads and the cast always
                    // find a value.
                    ViewState["CurrentPage"] = 1;
                }
                return (int)ViewState["CurrentPage"];
            }
            private set
            {
                ViewState["CurrentPage"] = value;
                // Keeps the text box in step with the stored page, so UpdateCurrentPageManually
                // compares against what is shown.
                UpdateCurrentPageDisplay();
            }
        }

        public ReportViewer ReportViewer
        {
            get { return this.reportViewer; }
        }

        protected void btnDownload_Click(object sender, EventArgs e)
        {
            // fire the ExportRequested event with the selected format
            var id = OnExportRequested(hdnExportFormat.Value);
            // The id passed to ShowExportedPopup is Guid.Empty when no handler is attached.
            RegisterStartupScript(
                "ShowExportedPopup",
                ("ShowExportedPopup('" + id + "')")
            );
        }

        private Guid OnExportRequested(string format)
        {
            // fire event
            if (ExportRequested != null)
            {
                ExportRequestedEventArgs args =
                    new ExportRequestedEventArgs { Format = format };
                // Id is read from the args after all handlers have run, so a handler fills it in.
                ExportRequested(this, args);
                return args.Id;
            }

            return Guid.Empty;
        }

        public Pager GetPager()
        {
            // PageSize must be an integer in appSettings; Int32.Parse throws otherwise.
            return new Pager
            {
                RowsPerPage = Int32.Parse(WebConfigurationManager.AppSettings["PageSize"]),
                CurrentPage = this.CurrentPage
            };
        }

        #region 'Page Control' Events

        protected void btnNext_Click(object sender, EventArgs e)
        {
            // A different page number typed before clicking wins over the step. Example: on page 3
            // with 7 typed, Next goes to 7, not 4.
            if (UpdateCurrentPageManually())
            {
                // no need to update, it was updated in UpdateCurrentPage
                OnPageChanged();
                return;
            }
            CurrentPage += 1;
            OnPageChanged();
        }

        protected void btnPrevious_Click(object sender, EventArgs e)
        {
            if (UpdateCurrentPageManually())
            {
                // no need to update, it was updated in UpdateCurrentPage
                OnPageChanged();
                return;
            }
            // Already on page 1: nothing changes and no event is raised.
            if (CurrentPage > 1)
            {
                CurrentPage -= 1;
                OnPageChanged();
            }
        }

        protected void btnFirst_Click(object sender, EventArgs e)
        {
            CurrentPage = 1;
            OnPageChanged();
        }

        protected void btnLast_Click(object sender, EventArgs e)
        {
            CurrentPage = GetPageCount();
            OnPageChanged();
        }

        protected void OnPageChanged()
        {
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        protected void txtPageNumber_TextChanged(object sender, EventArgs e)
        {
            // An emptied box counts as page 1, so from any other page it moves to the first page.
            if(txtPageNumber.Text.Trim().Length == 0)
            {
                // empty string, set to default (1)
                txtPageNumber.Text = "1";
            }

            NavigateToPage();
        }

        private void NavigateToPage()
        {
            // A number different from the current page navigates and the same number does nothing;
            // non-numeric text raises PagerError and leaves CurrentPage unchanged.
            if (UpdateCurrentPageManually())
            {
                OnPageChanged();
                return;
            }

            // not a number
            int page = 0;
            if (!Int32.TryParse(txtPageNumber.Text, out page))
            {
                OnPagerError();
            }

        }

        private void OnPagerError()
        {
            if (PagerError != null)
            {
                PagerError(this, EventArgs.Empty);
            }
        }
        #endregion

        public void UpdateCurrentPageDisplay()
        {
            txtPageNumber.Text = String.Format("{0}", CurrentPage);
        }

        /// <summary>
        /// checks to see if the specified page number
        /// is different than the currently stored value.
        /// if it is, it will update current page, and return true
        /// </summary>  
        private bool UpdateCurrentPageManually()
        {
            int page = 0;
            if (Int32.TryParse(txtPageNumber.Text, out page))
            {
                // valid number
                if (page != CurrentPage)
                {
                    // values are different, manual update
                    if (page <= 0)
                    {
                        page = 1;
                    }
                    CurrentPage = page;
                    return true;
                }
            }
            return false;
        }

        public void GoToPage(int page)
        {
            // Raises PageChanged even when the page does not change.
            CurrentPage = page;
            OnPageChanged();
        }
    }
}
