/*
 * Edit page for one SQL Server data source: a new one when the DataSourceId query value is absent,
 * an existing one otherwise. On first load the fields are filled by parsing the stored connection
 * string. The test button validates the input, queries a ComplyDbManager opened with the typed
 * parameters, and on success sets TestState and keeps the password in session. Apply saves only
 * while TestState is true, building the connection string again from the session password, and
 * editing the server, database, credentials or security mode clears TestState so a new test is
 * needed. Errors and info text go to two repeaters, which the handlers clear before showing new
 * text.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security;
using System.Web.Security;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Shared.Interfaces;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.WebForms.Resources;
using SelsaRen.Comply.WebForms.Reports;

namespace SelsaRen.Comply.WebForms.Reports.Options
{
    public partial class DataSourceEdit : BasePage
    {
        #region 'Page' Events

        protected void Page_Init(object sender, EventArgs e)
        {
            this.Title = Messages.SelsaRenComplyReportOptionsDataSourceEdit;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // user has not manage data source privilege
            if (!Settings.UserHasManageDataSourcesPrivilege())
            {
                // Users without the privilege see neither the form nor the apply button, and both
                // button handlers check the privilege again themselves.
                divContents.Visible = false;
                btnDataSourceEditorApply.Visible = false;
                ShowMessage(Messages.ManageDataSourcePrivilegeMissingWarning);
            }

            if (!IsPostBack)
            {
                // Only on the first request, so a postback does not overwrite what the user typed
                // with the stored values.
                LoadDataSourceDetails();
            }
        }
        #endregion

        public bool TestState
        {
            // Kept in view state so the result of a test survives the postbacks between testing
            // and applying; a missing entry reads as false, so a freshly opened page must be
            // tested before it can be saved.
            get { return (ViewState["TestState"] == null ? false : (bool)ViewState["TestState"]); }
            set { ViewState["TestState"] = value; }
        }

        public string DataSourceIdParameter
        {
            // Null or empty means a new data source; any other value must parse as a GUID, or the
            // Guid constructor throws a FormatException.
            get { return Request.QueryString["DataSourceId"]; }
        }

        protected void btnDataSourceEditorApply_Click(object sender, EventArgs e)
        {
            if (!Settings.UserHasManageDataSourcesPrivilege()) return;

            // A successful test since the last edit is required; otherwise only a prompt to test
            // first is shown.
            if (TestState)
            {
                try
                {
                    // manager starts null so GetDataSourceRecordFromId creates it and hands it
                    // back through ref; the same manager must then hold the changes and run Save.
                    ComplyDbManager manager = null;
                    DataSourceEntity entity;
                    DataSource dataSource;

                    if (!string.IsNullOrEmpty(DataSourceIdParameter))
                    {
                        // A value that is not a GUID throws here and ends up in the catch block
                        // below as a save error.
                        entity = GetDataSourceRecordFromId(new Guid(DataSourceIdParameter), ref manager);

                        if (entity == null)
                        {
                            ClearMessages();
                            ClearErrors();
                            ShowErrors(new List<string>() { Messages.RecordNotFound });
                            return;
                        }

                        // For an existing record, the DataSource read back here is updated below
                        // and written back with SetDataSourceData.
                        dataSource = entity.GetDataSourceData();
                    }
                    else
                    {
                        // For a new record, a fresh manager gets a new entity with a new Guid,
                        // added to its DataSources set so the Save below stores it.
                        manager = SqlSettings.GetNewDbManager();
                        // Save new data source
                        entity = new DataSourceEntity();
                        entity.Id = Guid.NewGuid();
                        dataSource = new DataSource();
                        manager.DataSources.Add(entity);
                    }

                    // The name is kept both on the entity and inside the DataSource data.
                    entity.Name = txtDataSourceName.Text;

                    dataSource.Id = entity.Id;
                    dataSource.Name = txtDataSourceName.Text;
                    // false makes the password come from session, where the last successful test
                    // put it, not from the password box.
                    dataSource.ConnectionString = GetSqlConnectionString(false);
                    entity.SetDataSourceData(dataSource);

                    // After a successful save, a startup script closes the editor; on an exception
                    // no script is registered, and the error is shown and logged instead.
                    manager.Save();
                    RegisterStartupScriptHelper("CloseFrame", "CloseDataSourceEditor()");
                }
                catch (Exception ex)
                {
                    ClearErrors();
                    ClearMessages();
                    ShowErrors(new List<string>() { string.Format(Messages.ErrorSavingDataSource, ex.Message) });
                    SelsaRen.Comply.LogHelper.Log(ex, "Error saving data source:");
                }
            }
            else
            {
                ClearMessages();
                ClearErrors();
                ShowErrors(new List<string>() { Messages.PleaseTestConnectionParametersBeforeSaving });
            }
        }

        /// <summary>
        /// Clears both lists, collects one message per blank required field and shows them all at
        /// once; user name and password are required only when integrated security is off. Example:
        /// a blank name and a blank server with integrated security on give two errors and false.
        /// </summary>
        private bool AreValuesValid()
        {
            var errors = new List<string>();

            ClearErrors();
            ClearMessages();

            if (string.IsNullOrEmpty(txtDataSourceName.Text))
            {
                errors.Add(Messages.NameCannotBeBlank);
            }

            if (string.IsNullOrEmpty(txtServerName.Text))
            {
                errors.Add(Messages.ServerCannotBeBlank);
            }

            if (string.IsNullOrEmpty(txtDatabaseName.Text))
            {
                errors.Add(Messages.DatabaseCannotBeBlank);
            }

            if (chkIntegratedSecurity.Checked == false)
            {
                if (string.IsNullOrEmpty(txtUsername.Text))
                {
                    errors.Add(Messages.UsernameCannotBeBlank);
                }

                if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    errors.Add(Messages.PasswordCannotBeBlank);
                }
            }

            ShowErrors(errors);
            return errors.Count == 0;
        }

        private void ShowErrors(List<string> errors)
        {
            // Binding an empty list renders no rows, which is how a passing validation leaves the
            // error area empty.
            rptErrors.DataSource = errors;
            rptErrors.DataBind();
        }

        private void ClearErrors()
        {
            // Binding null empties the repeater.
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

        /// <summary>
        /// Appends an Id equality filter to the manager's DataSources set and returns the first
        /// match, or null. The manager is created only when null, so a caller can pass in one it
        /// already holds.
        /// </summary>
        private DataSourceEntity GetDataSourceRecordFromId(Guid dataSourceId, ref ComplyDbManager manager)
        {
            if (manager == null)
            {
                manager = SqlSettings.GetNewDbManager();
            }
            manager.DataSources.AppendFilter(
                ds => (Guid)ds.Id,
                EntitySetFilterConstants.Equal,
                dataSourceId);
            var entityDataSource = manager.DataSources.FirstOrDefault();
            return entityDataSource;
        }

        /// <summary>
        /// Uses a manager local to this call, so the returned data is for reading; the apply
        /// handler loads the record itself so it can keep the manager for saving.
        /// </summary>
        private DataSource GetDataSourceFromId(Guid dataSourceId)
        {
            ComplyDbManager manager = null;
            var result = GetDataSourceRecordFromId(dataSourceId, ref manager);
            return result == null ? null : result.GetDataSourceData();
        }

        private void LoadDataSourceDetails()
        {
            if (!string.IsNullOrEmpty(DataSourceIdParameter))
            {
                var dataSource = GetDataSourceFromId(new Guid(DataSourceIdParameter));
                if (dataSource == null)
                {
                    ShowErrors(new List<string>() { Messages.DataSourceNotFound });
                    return;
                }

                // Server, database, security mode and user name come from the stored connection
                // string, but the password box is not filled, so testing a SQL-login source
                // requires typing the password again.
                var builder = new SqlConnectionStringBuilder(dataSource.ConnectionString);
                txtDataSourceName.Text = dataSource.Name;
                txtServerName.Text = builder.DataSource;
                txtDatabaseName.Text = builder.InitialCatalog;
                chkIntegratedSecurity.Checked = builder.IntegratedSecurity;
                txtUsername.Text = builder.UserID;
                txtUsername.Enabled = !builder.IntegratedSecurity;
                txtPassword.Enabled = !builder.IntegratedSecurity;
            }
            else
            {
                // A new source starts blank, with integrated security on and the credential boxes
                // disabled to match.
                txtDataSourceName.Text = "";
                txtServerName.Text = "";
                txtDatabaseName.Text = "";
                chkIntegratedSecurity.Checked = true;
                txtUsername.Text = "";
                txtPassword.Text = "";
                txtUsername.Enabled = false;
                txtPassword.Enabled = false;
            }
        }

        protected void chkIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            // Changing the security mode invalidates any earlier test.
            TestState = false;

            // The credential boxes are enabled only for SQL logins, and focus moves to the user
            // name when they become required.
            txtUsername.Enabled = !chkIntegratedSecurity.Checked;
            txtPassword.Enabled = !chkIntegratedSecurity.Checked;
            if (!chkIntegratedSecurity.Checked)
                txtUsername.Focus();
        }

        protected void btnTestConnection_Click(object sender, EventArgs e)
        {
            if (!Settings.UserHasManageDataSourcesPrivilege()) return;

            // AreValuesValid has already shown any validation errors.
            if (!AreValuesValid()) return;

            try
            {
                // Connects with the typed password (isTest is true). If the query returns no
                // CentralRepositories row, the database is rejected; if it throws, the parameters
                // are reported as not working.
                var manager = new ComplyDbManager(GetSqlConnectionString(true), false, null); //uses default null context
                var databaseInfo = manager.CentralRepositories.ToList().FirstOrDefault();
                if (databaseInfo == null)
                {
                    UpdateTestResults(false, Messages.DatabaseIsInvalid);
                }
                else
                {
                    UpdateTestResults(true, Messages.ConnectionParametersAreValid);
                    //password is the only thing in these cases that not saved as part of the model, so we have to cache it somewhere to pass on to the actual save.
                    Session["DataSourceEdit_Password"] = txtPassword.Text;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged at info level, and the exception text is not shown to the
                // user.
                UpdateTestResults(false, Messages.ConnectionParametersDoNotWork);

                SelsaRen.Common.Logging.Logger.Info("Error while testing new data source connection parameters", ex);
            }
        }

        private void UpdateTestResults(bool state, string message)
        {
            // TestState follows the outcome, so only a successful test lets Apply save; the
            // message is shown as an error or as info to match.
            TestState = state;

            ClearMessages();
            ClearErrors();
            if (!state)
            {
                ShowErrors(new List<string>() { message });
            }
            else
            {
                ShowMessage(message);
            }
        }

        /// <summary>
        /// Builds a connection string from the form. isTest true takes the password box; false
        /// takes the password cached in session by the last successful test.
        /// </summary>
        private string GetSqlConnectionString(bool isTest)
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = txtServerName.Text;
            builder.InitialCatalog = txtDatabaseName.Text;
            // With integrated security on, no user name or password is put into the string.
            builder.IntegratedSecurity = chkIntegratedSecurity.Checked;
            
            if (!chkIntegratedSecurity.Checked)
            {
                builder.UserID = txtUsername.Text;
                if (isTest)
                {
                    builder.Password = txtPassword.Text;
                }
                else
                {
                    builder.Password = (string)Session["DataSourceEdit_Password"];
                }
            }

            return builder.ConnectionString;
        }

        /// <summary>
        /// Each edit of a connection field clears earlier results and requires a new test before
        /// Apply will save.
        /// </summary>
        protected void txtServerName_TextChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            TestState = false;
        }

        protected void txtDatabaseName_TextChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            TestState = false;
        }

        protected void txtUsername_TextChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            TestState = false;
        }

        /// <summary>
        /// The session password from the last test is not used again until a new successful test
        /// replaces it, because Apply refuses while TestState is false.
        /// </summary>
        protected void txtPassword_TextChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            TestState = false;
        }
    }
}
