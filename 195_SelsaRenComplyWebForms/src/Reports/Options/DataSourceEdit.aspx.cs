/*
 * Page for creating or editing a stored SQL Server data source. On first load it fills the form
 * from the decrypted connection string of the record named by the DataSourceId query value, or it
 * sets blank defaults. Test Connection validates the fields and connects with the typed password.
 * If the database has a CentralRepositories row, it sets TestState in ViewState and keeps the
 * password in Session. Apply saves only while TestState is true: it builds the connection string
 * with the Session password, encrypts the DataSource object into the entity's Data and saves.
 * Changing any connection field resets TestState, so the values must be tested again.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.WebForms.Base;
using SelsaRen.Comply.WebForms.Resources;

namespace SelsaRen.Comply.WebForms.Reports.Options
{
    public class DataSourceEdit : BasePage
    {
        protected UpdatePanel up1;
        protected HtmlGenericControl divContents;
        protected Label Label9;
        protected TextBox txtDataSourceName;
        protected Label Label4;
        protected TextBox txtServerName;
        protected Label Label6;
        protected TextBox txtDatabaseName;
        protected CheckBox chkIntegratedSecurity;
        protected Label Label8;
        protected TextBox txtUsername;
        protected Label Label5;
        protected TextBox txtPassword;
        protected LinkButton btnTestConnection;
        protected Repeater rptErrors;
        protected Repeater rptMessages;
        protected Button btnDataSourceEditorApply;

        protected void Page_Init(object sender, EventArgs e)
        {
            Title = Messages.SelsaRenComplyReportOptionsDataSourceEdit;
        }

        /// <summary>
        /// Without the privilege the form and Apply button are hidden and a warning is shown;
        /// execution still continues to the first-load step below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Settings.UserHasManageDataSourcesPrivilege())
            {
                divContents.Visible = false;
                btnDataSourceEditorApply.Visible = false;
                ShowMessage(Resources.Messages.ManageDataSourcePrivilegeMissingWarning);
            }

            if (!IsPostBack)
                LoadDataSourceDetails();
        }

        /// <summary>
        /// Kept in ViewState so a successful test survives the postbacks between Test and Apply; it
        /// is false until a value has been stored.
        /// </summary>
        public bool TestState
        {
            get
            {
                if (ViewState["TestState"] == null)
                    return false;

                return (bool)ViewState["TestState"];
            }
            set { ViewState["TestState"] = value; }
        }
        /// <summary>
        /// An empty or missing value means a new data source is being created.
        /// </summary>
        public string DataSourceIdParameter
        {
            get { return Request.QueryString["DataSourceId"]; }
        }

        protected void btnDataSourceEditorApply_Click(object sender, EventArgs e)
        {
            if (TestState)
            {
                try
                {
                    ComplyDbManager manager = null;
                    DataSourceEntity ds = null;
                    Shared.Types.DataSource data = null;

                    // A malformed id makes new Guid throw, which the catch below reports as a save
                    // error.
                    if (!string.IsNullOrEmpty(DataSourceIdParameter))
                    {
                        // The manager is passed by ref so that the manager which loaded the entity
                        // is the one whose Save persists the edits.
                        ds = GetDataSourceRecordFromId(new Guid(DataSourceIdParameter), ref manager);
                        if (ds == null)
                        {
                            ClearMessages();
                            ClearErrors();
                            ShowErrors(new List<string>() { Resources.Messages.RecordNotFound });
                            return;
                        }
                        // The existing object is decrypted and updated, so only Id, Name and
                        // ConnectionString are overwritten.
                        data = Serialization.CryptoDeserialize<Shared.Types.DataSource>(ds.Data);
                    }
                    else
                    {
                        manager = SqlSettings.GetNewDbManager(null);
                        ds = new DataSourceEntity();
                        ds.Id = Guid.NewGuid();
                        data = new Shared.Types.DataSource();
                        // A new entity must be added to the manager before Save for it to be
                        // stored.
                        manager.DataSources.Add(ds);
                    }

                    ds.Name = txtDataSourceName.Text;
                    data.Id = ds.Id;
                    data.Name = txtDataSourceName.Text;
                    // The false argument makes the password come from Session, where the last
                    // successful test stored it, not from the text box.
                    data.ConnectionString = GetSqlConnectionString(false);

                    ds.Data = Serialization.CryptoSerialize(data);

                    manager.Save();

                    RegisterStartupScriptHelper("CloseFrame", "CloseDataSourceEditor()");
                }
                catch (Exception ex)
                {
                    ClearErrors();
                    ClearMessages();
                    ShowErrors(new List<string>() { Messages.ErrorSavingDataSource });
                    LogHelper.Log(ex, "Error saving data source:");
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
        /// All failed checks are collected and shown together. Username and password are required
        /// only when integrated security is off.
        /// </summary>
        private bool AreValuesValid()
        {
            List<string> errors = new List<string>();

            ClearErrors();
            ClearMessages();

            if (string.IsNullOrEmpty(txtDataSourceName.Text))
                errors.Add(Messages.NameCannotBeBlank);
            if (string.IsNullOrEmpty(txtServerName.Text))
                errors.Add(Messages.ServerCannotBeBlank);
            if (string.IsNullOrEmpty(txtDatabaseName.Text))
                errors.Add(Messages.DatabaseCannotBeBlank);
            if (!chkIntegratedSecurity.Checked && string.IsNullOrEmpty(txtUsername.Text))
                errors.Add(Messages.UsernameCannotBeBlank);
            if (!chkIntegratedSecurity.Checked && string.IsNullOrEmpty(txtPassword.Text))
                errors.Add(Messages.PasswordCannotBeBlank);

            // An empty list is still bound, leaving the error repeater empty when every check
            // passes.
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
        /// <summary>
        /// Creates a manager only if the caller passed none. Filtering by Id and taking
        /// FirstOrDefault returns null when no record matches.
        /// </summary>
        private DataSourceEntity GetDataSourceRecordFromId(Guid dataSourceId, ref ComplyDbManager manager)
        {
            if (manager == null)
                manager = SqlSettings.GetNewDbManager(null);

            manager.DataSources.AppendFilter(
                 ds => ds.Id, EntitySetFilterConstants.Eq, dataSourceId);

            DataSourceEntity dsEntity = manager.DataSources.FirstOrDefault();

            return dsEntity;
        }
        /// <summary>
        /// The manager created for this lookup is not returned, so it is used only for this read.
        /// </summary>
        private Shared.Types.DataSource GetDataSourceFromId(Guid dataSourceId)
        {
            ComplyDbManager manager = null;

            DataSourceEntity dsEntity = GetDataSourceRecordFromId(dataSourceId, ref manager);
            if (dsEntity != null)
            {
                return Serialization.CryptoDeserialize<Shared.Types.DataSource>(dsEntity.Data);
            }

            return null;
        }
        /// <summary>
        /// In edit mode the password box is not filled. With SQL authentication the user must
        /// retype the password before the test, which AreValuesValid requires to be non-empty.
        /// </summary>
        private void LoadDataSourceDetails()
        {
            if (!string.IsNullOrEmpty(DataSourceIdParameter))
            {
                Shared.Types.DataSource ds = GetDataSourceFromId(new Guid(DataSourceIdParameter));
                if (ds == null)
                {
                    ShowErrors(new List<string>() { Messages.DataSourceNotFound });
                    return;
                }

                SqlConnectionStringBuilder stringBuilder = new SqlConnectionStringBuilder(ds.ConnectionString);

                txtDataSourceName.Text = ds.Name;
                txtServerName.Text = stringBuilder.DataSource;
                txtDatabaseName.Text = stringBuilder.InitialCatalog;
                chkIntegratedSecurity.Checked = stringBuilder.IntegratedSecurity;
                txtUsername.Text = stringBuilder.UserID;
                txtUsername.Enabled = !stringBuilder.IntegratedSecurity;
                txtPassword.Enabled = !stringBuilder.IntegratedSecurity;
            }
            else
            {
                txtDataSourceName.Text = "";
                txtServerName.Text = "";
                txtDatabaseName.Text = "";
                // New data sources default to integrated security, so the credential boxes start
                // disabled.
                chkIntegratedSecurity.Checked = true;
                txtUsername.Text = "";
                txtPassword.Text = "";
                txtUsername.Enabled = false;
                txtPassword.Enabled = false;
            }
        }

        /// <summary>
        /// Switching the authentication mode invalidates any earlier test and enables the
        /// credential boxes only for SQL authentication.
        /// </summary>
        protected void chkIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            TestState = false;

            txtUsername.Enabled = !chkIntegratedSecurity.Checked;
            txtPassword.Enabled = !chkIntegratedSecurity.Checked;

            if (!chkIntegratedSecurity.Checked)
                txtUsername.Focus();
        }
        protected void btnTestConnection_Click(object sender, EventArgs e)
        {
            if (!AreValuesValid())
                return;

            try
            {
                // The true argument uses the password typed in the text box, not the one held in
                // Session.
                ComplyDbManager manager = new ComplyDbManager(GetSqlConnectionString(true), false, null);
                CentralRepositoryEntity version = manager.CentralRepositories.ToList().FirstOrDefault();
                // A connection that works but finds no CentralRepositories row fails the test.
                if (version == null)
                {
                    UpdateTestResults(false, Messages.DatabaseIsInvalid);

                    return;
                }

                UpdateTestResults(true, Messages.ConnectionParametersAreValid);

                // The password is stored only after a successful test; Apply reads it from here
                // when building the saved connection string.
                Session["DataSourceEdit_Password"] = txtPassword.Text;
            }
            catch (Exception ex)
            {
                UpdateTestResults(false, Messages.ConnectionParametersDoNotWork);

                Common.Logging.Logger.Info("Error while testing new data source connection parameters", ex);
            }
        }
        /// <summary>
        /// A failed result is shown in the error list and a passing one in the message list, so
        /// only one list is filled.
        /// </summary>
        private void UpdateTestResults(bool state, string message)
        {
            TestState = state;

            ClearMessages();
            ClearErrors();
            if (!state)
                ShowErrors(new List<string> { message });
            else
                ShowMessage(message);
        }
        /// <summary>
        /// Server "srv" and database "db" with integrated security give "Data Source=srv;Initial
        /// Catalog=db;Integrated Security=True". User ID and Password are added only for SQL
        /// authentication.
        /// </summary>
        private string GetSqlConnectionString(bool isTest)
        {
            SqlConnectionStringBuilder stringBuilder = new SqlConnectionStringBuilder();
            stringBuilder.DataSource = txtServerName.Text;
            stringBuilder.InitialCatalog = txtDatabaseName.Text;
            stringBuilder.IntegratedSecurity = chkIntegratedSecurity.Checked;
            if (!chkIntegratedSecurity.Checked)
            {
                stringBuilder.UserID = txtUsername.Text;
                if (isTest)
                    stringBuilder.Password = txtPassword.Text;
                else
                    stringBuilder.Password = (string)Session["DataSourceEdit_Password"];
            }

            return stringBuilder.ConnectionString;
        }

        /// <summary>
        /// This handler and the three below it reset TestState, so any edit to a connection field
        /// must be tested again before Apply is accepted.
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
        protected void txtPassword_TextChanged(object sender, EventArgs e)
        {
            ClearMessages();
            ClearErrors();
            TestState = false;
        }
    }
}
