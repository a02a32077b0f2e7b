/*
 * Lets a user view and save report options: the date-time format, UTC display, case-sensitive
 * search and the active data source. It also shows, refreshes and deletes stored data sources. On
 * the first request LoadOptions fills the controls from UserOptionsData and selects the saved data
 * source, or the one named "Current CRD". LoadDataSourceDetails then reads the drop-down's
 * selected value to fill the connection labels. Data source entities keep their settings in Data,
 * which is decrypted with CryptoDeserialize, and each lookup takes a new db manager from
 * SqlSettings. Errors and messages are shown through two repeaters bound to lists of strings.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.WebForms.Resources;

namespace SelsaRen.Comply.WebForms.Reports.Options
{
    public partial class UserOptions : Page
    {
        protected void Page_Init(object sender, EventArgs e)
        {
            Title = Messages.SelsaRenComplyReportOptions;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first request. On postbacks they keep the posted
            // values, so btnSave_Click stores what the user entered rather than the saved options.
            if (!IsPostBack)
            {
                LoadOptions();

                lblMissingPrivilege.ToolTip = Messages.ManageDataSourcePrivilegeMissingWarning;
            }
        }

        /// <summary>
        /// Nothing is saved unless validation passes; AreValuesValid refreshes the error list
        /// either way.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            if (AreValuesValid())
            {
                UpdateOptions();
            }
        }

        private void LoadOptions()
        {
            UserOptionsData useroptionsdata = UserOptionsData.Load();

            txtDateTimeFormat.Text = useroptionsdata.DateTimeFormatString;
            chkShowTimeAsUtc.Checked = useroptionsdata.ShowTimeAsUtc;
            chkAllowCaseSensitiveSearch.Checked = useroptionsdata.AllowCaseSensitiveSearch;

            // ActiveDataSource is null when no source has been saved; the entry named "Current
            // CRD" is then selected instead.
            LoadDataSourceList(useroptionsdata.ActiveDataSource == null
                                   ? GetDataSourceFromName("Current CRD").Id
                                   : useroptionsdata.ActiveDataSource.Id);
            // This must come after LoadDataSourceList, because the details are looked up from the
            // drop-down's selected value.
            LoadDataSourceDetails();
        }

        private void UpdateOptions()
        {
            // A new options object is built from the controls rather than editing a loaded one.
            // The data source is read again by the Guid held in the drop-down's selected value.
            UserOptionsData useroptionsdata = new UserOptionsData
                                                  {
                                                      DateTimeFormatString = txtDateTimeFormat.Text,
                                                      ShowTimeAsUtc = chkShowTimeAsUtc.Checked,
                                                      AllowCaseSensitiveSearch = chkAllowCaseSensitiveSearch.Checked,
                                                      ActiveDataSource =
                                                          GetDataSourceFromId(new Guid(ddlDataSource.SelectedValue))
                                                  };
            useroptionsdata.Save();
            // After saving, a success message is shown and the master page, cast to Site, is asked
            // to show the active data source again.
            ShowMessage(Messages.OptionsSavedSuccessfully);
            ((Site) Page.Master).ShowActiveDataSource();
        }

        /// <summary>
        /// Only the date-time format is checked, and only for null or empty text; any non-empty
        /// text passes.
        /// </summary>
        private bool AreValuesValid()
        {
            List<string> errors = new List<string>();
            // Clearing first removes errors left from an earlier postback when the input is now
            // valid. ShowErrors then binds the new list, which may be empty.
            ClearErrors();
            if (string.IsNullOrEmpty(txtDateTimeFormat.Text))
            {
                errors.Add(Messages.DateTimeFormatCanTBeBlank);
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
            // Binding a null source leaves the repeater with no items.
            rptErrors.DataSource = null;
            rptErrors.DataBind();
        }

        private void ShowMessage(string message)
        {
            ShowMessages(new List<string> {message});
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

        /// <summary>
        /// The reset buttons change only the controls; nothing is stored until Save is clicked.
        /// </summary>
        protected void btnResetDateTimeFormat_Click(object sender, EventArgs e)
        {
            txtDateTimeFormat.Text = "yyyy-MM-dd HH:mm:ss.fff";
        }

        protected void btnResetShowTimeAsUtc_Click(object sender, EventArgs e)
        {
            chkShowTimeAsUtc.Checked = true;
        }

        protected void btnResetAllowCaseSensitiveSearch_Click(object sender, EventArgs e)
        {
            chkAllowCaseSensitiveSearch.Checked = false;
        }

        protected void btnResetDataSource_Click(object sender, EventArgs e)
        {
            // Selects the source named "Current CRD" and refreshes the labels to match it.
            ddlDataSource.SelectedValue = GetDataSourceFromName("Current CRD").Id.ToString();
            LoadDataSourceDetails();
        }

        /// <summary>
        /// Rebinds the drop-down to every stored data source, with Name as the text and Id as the
        /// value. It then selects the given Guid by its string form.
        /// </summary>
        private void LoadDataSourceList(Guid selectedDataSourceId)
        {
            ddlDataSource.DataSource = GetDataSources();
            ddlDataSource.DataTextField = "Name";
            ddlDataSource.DataValueField = "Id";
            ddlDataSource.DataBind();

            ddlDataSource.SelectedValue = selectedDataSourceId.ToString();
        }

        private IEnumerable<DataSource> GetDataSources()
        {
            ComplyDbManager db = SqlSettings.GetNewDbManager();

            // The LINQ query is deferred, so each entity's Data is decrypted when DataBind
            // enumerates the sources.
            IEnumerable<DataSource> sources = from ds in db.DataSources select ds.Data.CryptoDeserialize<DataSource>();

            return sources;
        }

        /// <summary>
        /// Filters the entity set by Id, takes the first match and decrypts it; returns null when
        /// nothing matches.
        /// </summary>
        private DataSource GetDataSourceFromId(Guid dataSourceId)
        {
            ComplyDbManager db = SqlSettings.GetNewDbManager();

            db.DataSources.AppendFilter(ds => ds.Id, EntitySetFilterConstants.Equal, dataSourceId);

            DataSourceEntity dsEntity = db.DataSources.FirstOrDefault();

            return dsEntity == null ? null : dsEntity.Data.CryptoDeserialize<DataSource>();
        }

        /// <summary>
        /// Works like GetDataSourceFromId but matches on Name; if several entries share the name,
        /// the first one returned is used.
        /// </summary>
        private DataSource GetDataSourceFromName(string dataSourceName)
        {
            ComplyDbManager db = SqlSettings.GetNewDbManager();

            db.DataSources.AppendFilter(ds => ds.Name, EntitySetFilterConstants.Equal, dataSourceName);

            DataSourceEntity dsEntity = db.DataSources.FirstOrDefault();

            return dsEntity == null ? null : dsEntity.Data.CryptoDeserialize<DataSource>();
        }

        protected void ddlDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDataSourceDetails();
        }

        private void LoadDataSourceDetails()
        {
            // The details come from the stored connection string of the selected source, parsed
            // with SqlConnectionStringBuilder.
            DataSource ds = GetDataSourceFromId(new Guid(ddlDataSource.SelectedValue));
            if (ds != null)
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ds.ConnectionString);
                lblServerName.Text = builder.DataSource;
                lblDatabaseName.Text = builder.InitialCatalog;
                // With integrated security no user name applies. The user name and its label are
                // hidden, and the integrated-authentication label is shown instead.
                lblIntegratedAuthentication.Visible = builder.IntegratedSecurity;
                lblUsernameLabel.Visible = !builder.IntegratedSecurity;
                lblUsername.Visible = !builder.IntegratedSecurity;
                lblUsername.Text = builder.UserID;

                // The "Current CRD" entry, matched by its display text, gets no edit or delete
                // button. The buttons also require the manage-data-sources privilege, and
                // lblMissingPrivilege appears when the user lacks it.
                btnEditDataSource.Visible = ddlDataSource.SelectedItem.Text != "Current CRD" && Settings.UserHasManageDataSourcesPrivilege();
                btnDeleteDataSource.Visible = ddlDataSource.SelectedItem.Text != "Current CRD" && Settings.UserHasManageDataSourcesPrivilege();
                btnNewDataSource.Visible = Settings.UserHasManageDataSourcesPrivilege();
                lblMissingPrivilege.Visible = !Settings.UserHasManageDataSourcesPrivilege();
            }
            else
            {
                // When no stored source matches the selected Id, all detail labels are emptied and
                // every action control is hidden, including the new-source button.
                lblServerName.Text = string.Empty;
                lblDatabaseName.Text = string.Empty;
                lblIntegratedAuthentication.Visible = false;
                lblUsernameLabel.Visible = false;
                lblUsername.Visible = false;

                btnEditDataSource.Visible = false;
                btnDeleteDataSource.Visible = false;
                btnNewDataSource.Visible = false;
                lblMissingPrivilege.Visible = false;
            }
        }

        protected void btnRefreshDataSource_Click(object sender, EventArgs e)
        {
            // Rebinds the list while keeping the current selection, so it reflects the data
            // sources stored now.
            LoadDataSourceList(new Guid(ddlDataSource.SelectedValue));
            LoadDataSourceDetails();
        }

        protected void btnDeleteDataSource_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception thrown by the lookup, the removal or the save is caught below. It
                // replaces any shown messages and errors with one deletion error and is logged.
                ComplyDbManager db = SqlSettings.GetNewDbManager();
                db.DataSources.AppendFilter(ds => ds.Id, EntitySetFilterConstants.Equal, new Guid(ddlDataSource.SelectedValue));
                DataSourceEntity dataSource = db.DataSources.FirstOrDefault();
                db.DataSources.Remove(dataSource);
                db.Save();

                // After a deletion the selection falls back to the "Current CRD" entry.
                LoadDataSourceList(GetDataSourceFromName("Current CRD").Id);
                LoadDataSourceDetails();
            }
            catch (Exception ex)
            {
                ClearErrors();
                ClearMessages();
                ShowErrors(new List<string> { Messages.ErrorDeletingDataSource });

                LogHelper.Log(ex, "Error deleting data source:");
            }
        }
    }
}
