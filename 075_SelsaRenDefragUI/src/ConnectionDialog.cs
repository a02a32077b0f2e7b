/*
 * Collects SQL Server connection settings through an embedded editor control and, in central
 * repository mode, also installs or reuses the repository database, registers it with the local
 * agent and saves the repository connection. The constructors pick the mode. The parameterless one
 * is a plain connect. The Server overload prefills an existing connection. The bool overload
 * starts a first-time repository setup. Pressing OK validates input, tests the connection and
 * saves editor options. In repository mode it then steps through database checks, agent
 * configuration and saving before closing. _connectionString and _cts are assigned in btnOk_Click
 * and read by ConfigureAgent, so ConfigureAgent must only run after both are set.
 */
using System.Security.Principal;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Data.SqlClient;
using DevExpress.Utils.Menu;
using System.Threading;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Properties;
using System;
using SelsaRen.Defrag.Shared.Services;
using System.Windows.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared;
using System.Threading.Tasks;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Defrag.UI
{
    public class ConnectionDialog : XtraForm
    {
        /// <summary>
        /// Built from the editor's connection string when OK is pressed. In repository mode its
        /// catalog is overwritten before use, and ConfigureAgent sends it to the agent.
        /// </summary>
        private SqlConnectionStringBuilder _connectionString;

        /// <summary>
        /// Created anew for each repository setup run. Its token is passed to every database and
        /// agent call in that run.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Set only by the Server and bool constructors from Program.Services. The parameterless
        /// constructor leaves it null and also leaves CrdConfiguration false, so the branch that
        /// uses it does not run.
        /// </summary>
        private IDataContextFactory _dataContextFactory = null;

        private RepositoryConnection _repositoryConnection = null;

        /// <summary>
        /// Receives whatever is assigned to ConnectionString; the getter reads the editor instead
        /// of this field.
        /// </summary>
        private SqlConnectionStringBuilder _servercConnectionString;

        /// <summary>
        /// Designer container, disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components = null;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private TableLayoutControl tableLayoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private ConnectionDialogEditor sqlServerDatasourceEditor;
        private LayoutControlItem layoutControlItem4;

        /// <summary>
        /// Plain connect mode: no repository services are fetched and CrdConfiguration stays false.
        /// </summary>
        public ConnectionDialog()
        {
            InitializeComponent();

            SetIcons();

            this.Text = "Connect to SQL Server";

            //start with AzureAD by default
            sqlServerDatasourceEditor.AzureAuthenticationEnabled = true;
            sqlServerDatasourceEditor.AzureInteractiveAuthenticationEnabled = false;
        }

        /// <summary>
        /// Edit mode. Authentication, login and, when stored, the password are read back from
        /// server.ConnectionString into the editor.
        /// </summary>
        public ConnectionDialog(Server server, bool crdConfiguration = false)
        {
            InitializeComponent();

            //start with AzureAD by default
            sqlServerDatasourceEditor.AzureAuthenticationEnabled = true;
            sqlServerDatasourceEditor.AzureInteractiveAuthenticationEnabled = false;

            var connectionString = new SqlConnectionStringBuilder(server.ConnectionString);

            // The server name can only be changed when configuring the repository; otherwise it
            // stays fixed to the existing server's name.
            if (crdConfiguration)
            {
                sqlServerDatasourceEditor.ServerFieldEnabled = true;
            }
            else
            {
                sqlServerDatasourceEditor.ServerFieldEnabled = false;
            }

            ServerName = server.Name;
            CrdConfiguration = crdConfiguration;
            RememberPassword = server.RememberPassword;

            _repositoryConnection = Program.Services.RepositoryConnection;

            _dataContextFactory = Program.Services.DataContextFactory;

            this.Text = crdConfiguration ? "Central repository connection" : "Edit connection";

            sqlServerDatasourceEditor.AuthenticationMethod = connectionString.Authentication;
            sqlServerDatasourceEditor.TrustedConnection = connectionString.IntegratedSecurity;

            // With integrated security no user ID is stored, so the current Windows account name
            // is shown as the login.
            if (sqlServerDatasourceEditor.TrustedConnection)
            {
                sqlServerDatasourceEditor.Login = WindowsIdentity.GetCurrent().Name;
            }
            else
            {
                sqlServerDatasourceEditor.Login = connectionString.UserID;
            }

            // The password is prefilled only when it was stored and SQL authentication is in use.
            if (RememberPassword && !sqlServerDatasourceEditor.TrustedConnection)
            {
                sqlServerDatasourceEditor.Password = connectionString.Password;
            }
        }

        /// <summary>
        /// The editor starts empty. When firstTime is true, pressing OK runs the full repository
        /// setup.
        /// </summary>
        public ConnectionDialog(bool firstTime)
        {
            InitializeComponent();

            //start with AzureAD by default
            sqlServerDatasourceEditor.AzureAuthenticationEnabled = true;
            sqlServerDatasourceEditor.AzureInteractiveAuthenticationEnabled = false;

            CrdConfiguration = firstTime;

            _repositoryConnection = Program.Services.RepositoryConnection;

            _dataContextFactory = Program.Services.DataContextFactory;

            this.Text = "Central repository connection";
        }

        /// <summary>
        /// The getter composes the string from the editor's current fields. The setter parses the
        /// value into _servercConnectionString and leaves the editor untouched. A malformed string
        /// makes the SqlConnectionStringBuilder constructor throw.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return sqlServerDatasourceEditor.ConnectionString;
            }

            set
            {
                _servercConnectionString = new SqlConnectionStringBuilder(value);
            }
        }

        public string DatabaseName
        {
            get
            {
                return sqlServerDatasourceEditor.DatabaseName;
            }

            set
            {
                sqlServerDatasourceEditor.DatabaseName = value;
            }
        }

        public int ExecutionTimeout
        {
            get
            {
                return sqlServerDatasourceEditor.ExecutionTimeout;
            }

            set
            {
                sqlServerDatasourceEditor.ExecutionTimeout = value;
            }
        }

        /// <summary>
        /// Backed by the editor's StoreEncryptedPassword flag.
        /// </summary>
        public bool RememberPassword
        {
            get
            {
                return sqlServerDatasourceEditor.StoreEncryptedPassword;
            }

            set
            {
                sqlServerDatasourceEditor.StoreEncryptedPassword = value;
            }
        }

        public string ServerName
        {
            get
            {
                return sqlServerDatasourceEditor.ServerName;
            }

            set
            {
                sqlServerDatasourceEditor.ServerName = value;
            }
        }

        /// <summary>
        /// True selects the repository setup branch of btnOk_Click. The attribute only informs the
        /// designer; the auto-property itself starts false.
        /// </summary>
        [DefaultValue(false)]
        private bool CrdConfiguration { get; set; }

        /// <summary>
        /// Async void event handler. Every exit path calls HideProgress, and repeated calls are
        /// harmless because HideProgress swallows errors. When validation or the connection check
        /// fails, control falls through to the final HideProgress and the dialog stays open.
        /// </summary>
        private async void btnOk_Click(object sender, EventArgs e)
        {
            ShowProgress("Please wait...", "Loading server info...");
            if (sqlServerDatasourceEditor.ValidateUserInput(false))
            {
                _connectionString = new SqlConnectionStringBuilder(ConnectionString);

                // Interactive Azure AD sign-in gets the options form before the connection is
                // tested, so the MFA choice is made first.
                if(sqlServerDatasourceEditor.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
                {
                    //show azure options form so user can decide on MFA
                    sqlServerDatasourceEditor.ShowAzureSqlConnectionOptionsForm();
                }

                // Editor options are saved only after the connection test succeeds.
                if (sqlServerDatasourceEditor.CheckConnection())
                {
                    sqlServerDatasourceEditor.SaveOptions();

                    try
                    {
                        if (CrdConfiguration)
                        {
                            bool connected = false;

                            _cts = new CancellationTokenSource();

                            // The catalog is forced to the fixed repository name, whatever
                            // database the editor had selected.
                            _connectionString.InitialCatalog = "SelsaRenDefragCentralRepository";

                            // The context stays open until the agent address has been saved into
                            // the repository.
                            using (var db = (DataContext)_dataContextFactory.Create(_connectionString.ConnectionString))
                            {
                                if (db.IsAzure())
                                {
                                    if (MetroMessage.Warning(this, Properties.Resources.AzureCRDNotRecommended, MessageBoxButtons.YesNo) == DialogResult.No)
                                    {
                                        HideProgress();
                                        return;
                                    }
                                }

                                // For an existing database, Yes keeps it and runs InitializeAsync
                                // to update it, No drops it and then initializes a fresh one, and
                                // Cancel aborts. For a missing database, OK installs it and Cancel
                                // aborts.
                                connected = db.Database.Exists();
                                if (connected)
                                {
                                    var dialogResult = MetroMessage.Warning(this, String.Format(Properties.Resources.OverwriteExistingDatabase, _connectionString.InitialCatalog), MessageBoxButtons.YesNoCancel);

                                    if (dialogResult == DialogResult.Cancel)
                                    {
                                        HideProgress();
                                        return;
                                    }
                                    else if (dialogResult == DialogResult.No)
                                    {
                                        //remove existing CRD
                                        HideProgress();
                                        ShowProgress("Please wait", Properties.Resources.DroppingExistingCentralRepositoryDatabase);

                                        await db.DropDatabaseAsync(_cts.Token);
                                    }

                                    //apply CRD update (if any)
                                    HideProgress();
                                    ShowProgress("Please wait", Properties.Resources.InitializingCentralRepositoryDatabase);
                                    await db.InitializeAsync(_cts.Token);
                                }
                                else if (!connected)
                                {
                                    // ask the user to create a new database
                                    if (MetroMessage.Warning(this, String.Format(Properties.Resources.NewDatabaseInstall, _connectionString.InitialCatalog, _connectionString.DataSource), MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                    {
                                        HideProgress();
                                        return;
                                    }

                                    HideProgress();
                                    ShowProgress("Please wait", "Installing central repository database...");
                                    await db.InitializeAsync(_cts.Token);
                                }

                                HideProgress();
                                ShowProgress("Please wait", Properties.Resources.ConfiguringAgent);

                                // The endpoint address of this agent connection is what gets saved
                                // to the repository later.
                                var agentConnectionControl = new AgentConnectionControl();

                                try
                                {
                                    var configurationService = await agentConnectionControl.ConnectAsync(_cts.Token);

                                    var error = await (ConfigureAgent(configurationService));

                                    // When the agent rejects the repository, the dialog closes
                                    // with Cancel. The database initialized above is left in
                                    // place.
                                    if (error != AgentConfigurationError.None)
                                    {
                                        MetroMessage.Warning(this, GetErrorString(error), MessageBoxButtons.OK);

                                        HideProgress();

                                        this.DialogResult = DialogResult.Cancel;
                                        return;
                                    }
                                }
                                catch (AgentNotInstalledException)
                                {
                                    Logger.Error("SelsaRen Defrag Agent service is not installed");
                                    HideProgress();
                                    this.DialogResult = DialogResult.Cancel;
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    Logger.Exception(ex);

                                    MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);

                                    HideProgress();

                                    this.DialogResult = DialogResult.Cancel;

                                    return;
                                }

                                HideProgress();
                                ShowProgress("Please wait", Properties.Resources.SavingConfiguration);

                                // The in-memory connection is updated first. The agent address is
                                // then written to the repository's settings and committed. The
                                // local repository connection is saved last, so a failed commit
                                // skips that save and the outer catch shows the error.
                                _repositoryConnection.ConnectionString = _connectionString.ConnectionString;
                                _repositoryConnection.AgentEndpointAddress = agentConnectionControl.EndpointAddress;

                                await db.Settings.SetValueAsync("AgentAddress", _repositoryConnection.AgentEndpointAddress, _cts.Token);

                                await db.SaveChangesAsync(_cts.Token);

                                _repositoryConnection.Save();
                            }

                            // Program.Services is replaced so later lookups use the new repository
                            // connection and freshly loaded settings.
                            Program.Services = new ServiceLocator(Settings.Load(), _repositoryConnection);

                            MetroMessage.Info(this, "\nRepository database configured successfully");
                        }

                        // Runs in both modes and stores the editor's current string through the
                        // setter.
                        ConnectionString = sqlServerDatasourceEditor.ConnectionString;

                        this.DialogResult = DialogResult.OK;

                        HideProgress();
                        this.Close();
                    }
                    catch (ApplicationException ex)
                    {
                        HideProgress();
                        //handled exception
                        MetroMessage.Info(this, ex.Message.RemoveLastDot());
                    }
                    catch (Exception ex)
                    {
                        HideProgress();
                        MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }
            }

            HideProgress();
        }

        /// <summary>
        /// Returns None only when the agent accepts the repository. Any error reported by the
        /// agent, or thrown in the loop, comes back as the last value read from
        /// CheckConfigurationAsync, and that exception is only logged. An exception thrown before
        /// any error was read is logged and rethrown.
        /// </summary>
        private async Task<AgentConfigurationError> ConfigureAgent(IConfigurationService configurationService)
        {
            // This call sits outside the try below, so its exceptions reach btnOk_Click without
            // being logged here.
            await Task.Run(() =>
            {
                _cts.Token.ThrowIfCancellationRequested();

                configurationService.SetRepositoryConnectionString(_connectionString.ConnectionString);
            }, _cts.Token);

            AgentConfigurationError error = AgentConfigurationError.None;

            try
            {
                // Only RepositoryAssociatedWithAnotherAgent loops again. Example: the first check
                // reports it, the user presses OK, AgentMachineId is cleared, and a second check
                // returns None. The loop then ends, the management service restarts and None is
                // returned.
                while ((error = await configurationService.CheckConfigurationAsync()) != AgentConfigurationError.None)
                {
                    switch (error)
                    {
                        case AgentConfigurationError.RepositoryAssociatedWithAnotherAgent:
                            if (MetroMessage.Warning(this, Resources.RepositoryIsAssociatedWithAnotherAgent, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                Logger.Error(Resources.RepositoryIsAssociatedWithAnotherAgentText);

                                throw new Exception(Resources.RepositoryIsAssociatedWithAnotherAgentText);
                            }

                            // Uses the factory's parameterless Create overload rather than
                            // _connectionString.
                            using (var db = (DataContext)_dataContextFactory.Create())
                            {
                                await db.Settings.SetValueAsync("AgentMachineId", null, _cts.Token);

                                await db.SaveChangesAsync(_cts.Token);
                            }
                            
                            break;
                        case AgentConfigurationError.RepositoryCompatibility:
                            Logger.Error(Resources.RepositoryIsNotCompatibleWithThisAgent);

                            throw new Exception(Resources.RepositoryIsNotCompatibleWithThisAgent);
                        case AgentConfigurationError.ConnectionError:
                            Logger.Error(Resources.PleaseCheckConnectionBetweenAgentAndRepostory);

                            throw new Exception(Resources.PleaseCheckConnectionBetweenAgentAndRepostory);
                        default:
                            Logger.Error(Resources.AgentReportedAnUnknownError);

                            throw new Exception(Resources.AgentReportedAnUnknownError);
                    }
                }

                // Reached only after a check returned None.
                configurationService.RestartManagementService();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                if (error == AgentConfigurationError.None)
                {
                    throw;
                }
            }

            return error;
        }

        /// <summary>
        /// Maps an agent error to the text shown to the user. None gives an empty string, and any
        /// value not listed gives the unknown-error text.
        /// </summary>
        private string GetErrorString(AgentConfigurationError error)
        {
            switch (error)
            {
                case AgentConfigurationError.None:
                    return "";
                case AgentConfigurationError.RepositoryAssociatedWithAnotherAgent:
                    return Resources.RepositoryIsAssociatedWithAnotherAgentText;
                case AgentConfigurationError.RepositoryCompatibility:
                    return Resources.RepositoryIsNotCompatibleWithThisAgent;
                case AgentConfigurationError.ConnectionError:
                    return Resources.PleaseCheckConnectionBetweenAgentAndRepostory;
                default:
                    return Resources.AgentReportedAnUnknownError;
            }
        }

        /// <summary>
        /// Wired to Load in InitializeComponent; it does nothing.
        /// </summary>
        private void ConnectionDialog_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Swallows any exception from PleaseWait.Hide so it can be called on paths where the
        /// overlay may already be hidden.
        /// </summary>
        private void HideProgress()
        {
            try
            {
                PleaseWait.Hide();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called only from the parameterless constructor; it does nothing.
        /// </summary>
        private void SetIcons()
        {
        }

        /// <summary>
        /// Re-initializes the overlay against ParentForm on every call before showing it, so each
        /// Hide/Show pair in btnOk_Click starts fresh.
        /// </summary>
        private void ShowProgress(string caption, string description)
        {
            PleaseWait.Initialize(ParentForm);
            PleaseWait.Show(caption, description);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the editor is on top, with a spacer below it and OK and Cancel at the
        /// bottom right. Cancel closes through its DialogResult without a handler, and Enter
        /// triggers btnOk_Click as the AcceptButton. The editor's AzureAuthenticationEnabled is set
        /// false here, but each constructor sets it true after this call.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.tableLayoutControl1 = new SelsaRen.Defrag.UI.Controls.TableLayoutControl();
            this.sqlServerDatasourceEditor = new ConnectionDialogEditor();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).BeginInit();
            this.tableLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(188, 161);
            this.btnOk.MaximumSize = new System.Drawing.Size(73, 22);
            this.btnOk.MinimumSize = new System.Drawing.Size(73, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(73, 22);
            this.btnOk.StyleController = this.tableLayoutControl1;
            this.btnOk.TabIndex = 150;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tableLayoutControl1
            // 
            this.tableLayoutControl1.AllowCustomization = false;
            this.tableLayoutControl1.Controls.Add(this.sqlServerDatasourceEditor);
            this.tableLayoutControl1.Controls.Add(this.btnCancel);
            this.tableLayoutControl1.Controls.Add(this.btnOk);
            this.tableLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutControl1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutControl1.Name = "tableLayoutControl1";
            this.tableLayoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.tableLayoutControl1.Root = this.layoutControlGroup1;
            this.tableLayoutControl1.Size = new System.Drawing.Size(350, 193);
            this.tableLayoutControl1.TabIndex = 3;
            this.tableLayoutControl1.Text = "tableLayoutControl1";
            // 
            // sqlServerDatasourceEditor
            // 
            this.sqlServerDatasourceEditor.AuthenticationFieldEnabled = true;
            this.sqlServerDatasourceEditor.AzureAuthenticationEnabled = false;
            this.sqlServerDatasourceEditor.BackupFiles = new string[0];
            this.sqlServerDatasourceEditor.DatabaseFieldEnabled = true;
            this.sqlServerDatasourceEditor.ExecutionTimeout = 7200;
            this.sqlServerDatasourceEditor.IsServerOnly = true;
            this.sqlServerDatasourceEditor.Location = new System.Drawing.Point(9, 9);
            this.sqlServerDatasourceEditor.MvoCheck = true;
            this.sqlServerDatasourceEditor.Name = "sqlServerDatasourceEditor";
            this.sqlServerDatasourceEditor.RememberPasswordVisible = true;
            this.sqlServerDatasourceEditor.ServerFieldEnabled = true;
            this.sqlServerDatasourceEditor.ShowBrowseLink = true;
            this.sqlServerDatasourceEditor.ShowOptionsLink = true;
            this.sqlServerDatasourceEditor.ShowSystemDatabases = true;
            this.sqlServerDatasourceEditor.Size = new System.Drawing.Size(332, 129);
            this.sqlServerDatasourceEditor.SnapshotFilename = "";
            this.sqlServerDatasourceEditor.TabIndex = 151;
            this.sqlServerDatasourceEditor.Timeout = 15u;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(267, 161);
            this.btnCancel.MaximumSize = new System.Drawing.Size(73, 22);
            this.btnCancel.MinimumSize = new System.Drawing.Size(73, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 22);
            this.btnCancel.StyleController = this.tableLayoutControl1;
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.layoutControlGroup1.Size = new System.Drawing.Size(350, 193);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnOk;
            this.layoutControlItem1.Location = new System.Drawing.Point(178, 151);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlItem1.Size = new System.Drawing.Size(79, 28);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnCancel;
            this.layoutControlItem2.Location = new System.Drawing.Point(257, 151);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            this.layoutControlItem2.Size = new System.Drawing.Size(79, 28);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 151);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(178, 28);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 133);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(336, 18);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.sqlServerDatasourceEditor;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(336, 133);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // ConnectionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 193);
            this.Controls.Add(this.tableLayoutControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection";
            this.Load += new System.EventHandler(this.ConnectionDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tableLayoutControl1)).EndInit();
            this.tableLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
