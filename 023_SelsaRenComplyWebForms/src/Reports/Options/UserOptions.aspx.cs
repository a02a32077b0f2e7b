/*
 * Options page for the signed-in user. On first load it reads that user's UserOptionsData by
 * identity name into three controls. Save validates the date-time format, builds a new options
 * object from the controls, copies QuickExportFormat from the stored options and saves under the
 * same name. The reset buttons only change the controls; nothing is stored until Save is clicked.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Crd.Api;

namespace SelsaRen.Comply.WebForms.Reports.Options
{
    public partial class UserOptions : System.Web.UI.Page
    {
        #region 'Page' Events

        protected void Page_Init(object sender, EventArgs e)
        {
            this.Title = SelsaRen.Comply.WebForms.Resources.Messages.SelsaRenComplyReportOptions;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only on the first request, so postbacks keep the user's edits.
                LoadOptions();
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (AreValuesValid())
            {
                UpdateOptions();
            }
        }
        #endregion

        private void LoadOptions()
        {
            var multiyear = UserOptionsData.Load(this.Context.User.Identity.Name);

            txtDateTimeFormat.Text = multiyear.DateTimeFormatString;
            chkShowTimeAsUtc.Checked = multiyear.ShowTimeAsUtc;
            chkCaseSensitiveSearch.Checked = multiyear.CaseSensitiveSearch;
        }

        private void UpdateOptions()
        {
            var newLibrary = new UserOptionsData();
            newLibrary.DateTimeFormatString = txtDateTimeFormat.Text;
            newLibrary.ShowTimeAsUtc = chkShowTimeAsUtc.Checked;
            newLibrary.CaseSensitiveSearch = chkCaseSensitiveSearch.Checked;

            // QuickExportFormat is not edited on this page, so it is reloaded and carried over;
            // without this the save would write whatever value a fresh UserOptionsData holds.
            var oldLibrary = UserOptionsData.Load(this.Context.User.Identity.Name);
            newLibrary.QuickExportFormat = oldLibrary.QuickExportFormat;
            
            newLibrary.Save(this.Context.User.Identity.Name);

            ShowMessage(SelsaRen.Comply.WebForms.Resources.Messages.OptionsSavedSuccessfully);
        }

        /// <summary>
        /// Only a blank format is rejected; the text is not checked here as a valid format pattern.
        /// </summary>
        private bool AreValuesValid()
        {
            var errors = new List<string>();

            ClearErrors();

            if (string.IsNullOrEmpty(txtDateTimeFormat.Text))
            {
                errors.Add(SelsaRen.Comply.WebForms.Resources.Messages.DateTimeFormatCanTBeBlank);
            }

            ShowErrors(errors);
            return errors.Count == 0;
        }

        private void ShowErrors(List<string> errors)
        {
            rptErrors.DataSource = errors;
            rptErrors.DataBind();
        }

        private void ClearErrors()
        {
            rptErrors.DataSource = null;
            rptErrors.DataBind();
        }

        private void ShowMessage(string message)
        {
            ShowMessages(new List<string>() { message });
        }

        private void ShowMessages(List<string> messages)
        {
            rptMessages.DataSource = messages;
            rptMessages.DataBind();
        }

        private void ClearMessages()
        {
            rptMessages.DataSource = null;
            rptMessages.DataBind();
        }

        protected void btnResetDateTimeFormat_Click(object sender, EventArgs e)
        {
            // Puts this fixed pattern back in the box only; Save must still be clicked to store
            // it.
            txtDateTimeFormat.Text = "MM/dd/yyyy hh:mm:ss.fff tt";
        }

        protected void btnResetShowTimeAsUtc_Click(object sender, EventArgs e)
        {
            chkShowTimeAsUtc.Checked = false;
        }

        protected void btnResetCaseSensitiveSearch_Click(object sender, EventArgs e)
        {
            chkCaseSensitiveSearch.Checked = false;
        }
    }
}
