/*
 * Wraps a ReportViewer with a pager and an export button, and leaves the actual work to the host
 * page through events. The current page lives in view state, and its setter also writes the number
 * into txtPageNumber. The navigation handlers change the page and raise PageChanged so the host
 * reloads; GetPager combines the PageSize app setting with the current page. The host supplies
 * GetPageCount for the last-page button. It handles ExportRequested by filling in
 * UniqueExportingKey, which btnDownload_Click passes to a client-side popup script.
 */
using System;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.WebForms.Reports.Exported;
using Microsoft.Reporting.WebForms;

namespace SelsaRen.Comply.WebForms.Reports
{
    public partial class ReportViewerWrapper : BaseUserControl
    {
        public event EventHandler<ExportRequestedEventArgs> ExportRequested;
        
        protected void btnDownload_Click(object sender, EventArgs e)
        {
            string uniqueExportingKey = OnExportRequested(hdnExportFormat.Value);
            // Backslashes in the key are doubled so they survive inside the single-quoted
            // JavaScript string literal.
            RegisterStartupScript("ShowExportedPopup", "ShowExportedPopup('" + uniqueExportingKey.Replace(@"\", @"\\") + "');");
        }

        /// <summary>
        /// Returns null when no handler is attached; otherwise returns the key a handler set on the
        /// event args.
        /// </summary>
        private string OnExportRequested(string format)
        {
            if (ExportRequested != null)
            {
                ExportRequestedEventArgs eventArgs = new ExportRequestedEventArgs
                {
                    Format = format,
                };
                ExportRequested(this, eventArgs);
                return eventArgs.UniqueExportingKey;
            }
            return null;
        }
        
        public Pager GetPager()
        {
            return new Pager
            {
                RowsPerPage = Int32.Parse(WebConfigurationManager.AppSettings["PageSize"]),
                CurrentPage = CurrentPage,
            };
        }

        protected void btnNext_Click(object sender, EventArgs e)
        {
            // A number typed but not yet applied takes precedence. For example, on page 3 with 7
            // in the box, the pager jumps to page 7 instead of 4.
            if (UpdateCurrentPageManually())
            {
                OnPageChanged();

                return;
            }

            CurrentPage++;

            OnPageChanged();
        }

        protected void btnPrevious_Click(object sender, EventArgs e)
        {
            // Uses the same typed-number rule as btnNext_Click. Otherwise it steps back but never
            // below 1, and raises PageChanged only when the page moved.
            if (UpdateCurrentPageManually())
            {
                OnPageChanged();

                return;
            }

            if (CurrentPage > 1)
            {
                CurrentPage--;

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
            // GetPageCount must be set by the host before this is clicked; it is invoked on every
            // click.
            CurrentPage = GetPageCount();

            OnPageChanged();
        }

        public event EventHandler<EventArgs> PageChanged;

        protected void OnPageChanged()
        {
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }

        protected void txtPageNumber_TextChanged(object sender, EventArgs e)
        {
            // An empty box becomes "1" before navigating, so clearing it goes to page one unless
            // that page is already current.
            if (txtPageNumber.Text.Trim().Length == 0)
            {
                txtPageNumber.Text = "1";
            }

            NavigateToPage();
        }

        public event EventHandler<EventArgs> PagerError;

        /// <summary>
        /// Raises PageChanged for a valid integer that differs from the current page and PagerError
        /// for text that is not an integer. A number equal to CurrentPage does nothing.
        /// </summary>
        private void NavigateToPage()
        {
            if (UpdateCurrentPageManually())
            {
                OnPageChanged();

                return;
            }

            int pageNumberEntered = 0;
            if (!Int32.TryParse(txtPageNumber.Text, out pageNumberEntered))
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

        public void UpdateCurrentPageDisplay()
        {
            txtPageNumber.Text = string.Format("{0}", CurrentPage);
        }

        private bool UpdateCurrentPageManually()
        {
            int pageNumberEntered = 0;
            // Applies the typed number when it parses and differs from CurrentPage, with zero or
            // negative values set to 1. The result is true whenever the parsed number differed,
            // even if it was raised to the same page: on page 1, "-4" becomes 1 and still returns
            // true.
            if (Int32.TryParse(txtPageNumber.Text, out pageNumberEntered) &&
                pageNumberEntered != CurrentPage)
            {
                if (pageNumberEntered <= 0)
                {
                    pageNumberEntered = 1;
                }

                CurrentPage = pageNumberEntered;

                return true;
            }

            return false;
        }

        public void GoToPage(int page)
        {
            // Sets the page directly and raises PageChanged the same way the buttons do.
            CurrentPage = page;

            OnPageChanged();
        }

        public Func<int> GetPageCount { get; set; }

        public int CurrentPage
        {
            get
            {
                // A missing entry means page 1; the value is stored so later reads find it in view
                // state.
                if (ViewState["CurrentPage"] == null)
                {
                    ViewState["CurrentPage"] = 1;
                }

                return (int)ViewState["CurrentPage"];
            }
            // The setter is private, so the page changes only through this control's handlers or
            // GoToPage. Each assignment rewrites the page number box.
            private set
            {
                ViewState["CurrentPage"] = value;
                UpdateCurrentPageDisplay();
            }
        }

        public ReportViewer ReportViewer
        {
            get { return reportViewer; }
        }
    }
}
