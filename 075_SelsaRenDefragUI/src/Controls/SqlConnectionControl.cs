/*
 * A DevExpress user control that collects SQL Server connection details (server, authentication
 * mode, credentials and a database name held only in code) and converts between those fields and a
 * SqlClient connection string. Changes to the server, credentials, authentication mode or database
 * name raise ConnectionStringChanged, as does every assignment to ConnectionString.
 * ValidateConnectionAsync locks the inputs and opens a server-level connection without the
 * database. It then runs a caller-supplied check on a second connection built from
 * ConnectionString, and finally reads the server version and rejects versions above the supported
 * limit. Timeout and encryption values come from the options control at construction and again
 * each time its dialog is accepted.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using DevExpress.XtraLayout;

namespace SelsaRen.Defrag.UI.Controls
{
    public class SqlConnectionControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Lives as long as this control; its values are read in the constructor and again after
        /// its dialog returns OK.
        /// </summary>
        private SqlConnectionOptionsControl m_sqlConnectionOptions = new SqlConnectionOptionsControl();
        /// <summary>
        /// Version name from the last validation, used only to build the unsupported-version
        /// message.
        /// </summary>
        private string m_sqlServerVersion = "";

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit txtUsername;
        private DevExpress.XtraEditors.TextEdit txtPassword;
        private DevExpress.XtraEditors.LookUpEdit cmbAuthentication;
        private TableLayoutControl tableLayoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlGroup pnlAuthentication;
        private DevExpress.XtraEditors.SimpleButton btnServers;
        private LayoutControlItem lciProgress;
        private LayoutControlItem layoutControlItem7;
        private EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.ComboBoxEdit cmbServer;
        private DevExpress.XtraEditors.SimpleButton btnConnectionSettings;
        private LayoutControlItem layoutControlItem5;
        private DevExpress.XtraEditors.CheckEdit chkRememberPassword;
        private LayoutControlItem layoutControlItem6;
        private EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraWaitForm.ProgressPanel ppConnecting;

        public SqlConnectionControl()
        {
            InitializeComponent();

            SetIcons();
            // Items are filled before the default value is set; the EditValueChanged handler wired
            // in InitializeComponent then updates which credential editors are enabled.
            cmbAuthentication.SetEnumItems<ServerAuthentication>();
            cmbAuthentication.EditValue = ServerAuthentication.Windows;
            pnlAuthentication.Enabled = true;
            ShowsProgress = true;
            ConnectionTimeout = m_sqlConnectionOptions.ConnectionTimeout;
            ExecutionTimeout = m_sqlConnectionOptions.ExecutionTimeout;
            EncryptConnection = m_sqlConnectionOptions.EncryptConnection;
        }

        private void SetIcons()
        {
            btnServers.Image = Icons.Browser.Small();
            btnConnectionSettings.Image = Icons.Options.Small();
        }

        /// <summary>
        /// The attribute only guides designer serialization; the constructor assigns true itself
        /// because an auto property starts as false.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowsProgress
        {
            get; set;
        }

        public void SetProgressDescription(string text)
        {
            ppConnecting.Description = text;
        }

        public void ShowProgress()
        {
            lciProgress.Show();
        }

        public void HideProgress()
        {
            lciProgress.Hide();
        }

        
        public string ServerName { 
            get {
                return cmbServer.Text;
            }
            set { 
                cmbServer.Text = value;                
            } 
        }

        /// <summary>
        /// Private setters: these change only from the options control, in the constructor or after
        /// its dialog is accepted.
        /// </summary>
        public int ConnectionTimeout { get; private set; }
        public int ExecutionTimeout { get; private set; }
        public bool EncryptConnection { get; private set; }

        /// <summary>
        /// Compared with the server's major version times ten, so major 14 gives 140 and passes,
        /// while major 15 gives 150 and goes on to the pre-release check.
        /// </summary>
        const int MAX_SERVER_VERSION = 140;

        public string ConnectionString
        {
            get
            {
                return GetConnectionString();
            }
            set
            {
                try
                {
                    // Null or empty input resets to Windows authentication with blank fields and
                    // no database.
                    if (string.IsNullOrEmpty(value))
                    {
                        ServerName = string.Empty;
                        cmbAuthentication.EditValue = ServerAuthentication.Windows;
                        txtUsername.Text = string.Empty;
                        txtPassword.Text = string.Empty;
                        DatabaseName = string.Empty;
                    }
                    else
                    {
                        var connectionString = new SqlConnectionStringBuilder(value);
                        connectionString.Encrypt = EncryptConnection;
                        connectionString.ConnectTimeout = ConnectionTimeout;
                        ServerName = connectionString.DataSource;
                        cmbAuthentication.EditValue = connectionString.IntegratedSecurity ? ServerAuthentication.Windows : ServerAuthentication.SqlServer;
                        // With integrated security the username and password boxes keep whatever
                        // they held before.
                        if (!connectionString.IntegratedSecurity)
                        {
                            txtUsername.Text = connectionString.UserID;
                            txtPassword.Text = connectionString.Password;
                        }
                        DatabaseName = connectionString.InitialCatalog;
                    }

                }
                catch (Exception)
                {
                    // On a parse failure the fields assigned before the exception keep their new
                    // values.
                    Logger.Error(Properties.Resources.CannotReadConnectionString);
                }
                finally
                {
                    // Raised after success and after failure alike; the field assignments above
                    // may already have raised the event through the editors' TextChanged handlers.
                    OnConnectionStringChanged();
                }
            }
        }

        
        public bool RememberPassword
        {
            get { return chkRememberPassword.Checked; }
            // Unchecking clears the password box, which raises ConnectionStringChanged through its
            // TextChanged handler.
            set
            {
                chkRememberPassword.Checked = value;
                if (!chkRememberPassword.Checked)
                {
                    txtPassword.Text = "";
                }
            }
        }

        /// <summary>
        /// Builds a new string from the current fields each call; passing false leaves out the
        /// database so the result reaches the server only, as the validation and version checks
        /// need.
        /// </summary>
        public string GetConnectionString(bool includeInitialCatalog = true)
        {
            var connectionString = new SqlConnectionStringBuilder();
            // A null selection counts as SQL Server authentication, because IntegratedSecurity
            // stays false.
            connectionString.IntegratedSecurity = cmbAuthentication.EditValue != null && (ServerAuthentication)cmbAuthentication.EditValue ==
                                                  ServerAuthentication.Windows;
            connectionString.Password = txtPassword.Text;
            connectionString.UserID = txtUsername.Text;
            connectionString.DataSource = ServerName;
            connectionString.Encrypt = EncryptConnection;
            connectionString.ConnectTimeout = ConnectionTimeout;
            if (includeInitialCatalog && !string.IsNullOrEmpty(DatabaseName))
            {
                connectionString.InitialCatalog = DatabaseName;
            }
            return connectionString.ConnectionString;
        }

        public async Task ValidateConnectionAsync(Action<SqlConnection> validation, CancellationToken cancellationToken, bool closeConnection = true)
        {
            // Captured once so the finally block hides the panel based on the same value even if
            // ShowsProgress changes while awaiting.
            var showProgress = ShowsProgress;
            if (showProgress)
            {
                lciProgress.Show();
                // Lets the progress panel paint before the blocking and awaited work starts.
                Application.DoEvents();
            }

            cmbServer.Enabled = false;
            cmbAuthentication.Enabled = false;
            pnlAuthentication.Enabled = false;
            try
            {
                if (string.IsNullOrEmpty(ServerName))
                {
                    throw new ApplicationException(Properties.Resources.PleaseEnterValidSqlServerInstance);
                }

                // Checks by list position rather than by enum value, so it depends on the item
                // order SetEnumItems produces.
                if (cmbAuthentication.ItemIndex == 1)
                {
                    if (string.IsNullOrEmpty(txtUsername.Text) || string.IsNullOrEmpty(txtPassword.Text))
                    {
                        throw new ApplicationException(Properties.Resources.EnterUsernamePassword);
                    }
                }

                // Opening and disposing a server-level connection first makes server and login
                // failures throw before any connection to the database is built.
                using (var masterConnection = new SqlConnection(GetConnectionString(false)))
                {
                    await masterConnection.OpenAsync(cancellationToken);
                }

                // Not opened here; the validation callback receives it unopened and is responsible
                // for opening it.
                var connection = new SqlConnection(ConnectionString);
                try
                {
                    // The token only stops the task from starting; once running, the validation
                    // callback is not cancelled by it.
                    await Task.Run(() => validation(connection), cancellationToken);
                    // Both version lookups open their own server-level connections and run only
                    // after validation succeeded.
                    m_sqlServerVersion = GetSqlServerVersionName();
                    CheckSqlServerVersion();
                }
                finally
                {
                    // With closeConnection false the connection is left as the callback left it
                    // and is reachable only through references the callback kept.
                    if (closeConnection)
                    {
                        connection.Close();
                    }
                }
            }
            finally
            {
                cmbServer.Enabled = true;
                cmbAuthentication.Enabled = true;
                pnlAuthentication.Enabled = true;
                if (showProgress)
                {
                    lciProgress.Hide();
                    Application.DoEvents();
                }
            }
        }
        
        private string GetSqlServerVersionName()
        {
            try
            {
                string versionString = "";
                var connectionString = GetConnectionString(false);
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    var cmd = connection.CreateCommand();
                    cmd.CommandText = "SELECT @@VERSION v";
                    cmd.CommandType = System.Data.CommandType.Text;
                    versionString = cmd.ExecuteScalar().ToString();
                }

                return versionString.Substring(0, versionString.IndexOf('(')).Trim();
            }
            catch
            {
                return "";
            }
        }

        private void CheckSqlServerVersion()
        {
            int serverVersion;
            string productLevel;
            var connectionString = GetConnectionString(false);
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // ServerVersion such as "14.00.1000" parses to major 14, giving 140.
                var dbVersion = new Version(connection.ServerVersion);
                serverVersion = dbVersion.Major * 10;

                var cmd = connection.CreateCommand();
                cmd.CommandText = "SELECT SERVERPROPERTY ('productlevel')";
                cmd.CommandType = System.Data.CommandType.Text;
                productLevel = cmd.ExecuteScalar().ToString();
            }

            if (serverVersion <= MAX_SERVER_VERSION)
            {
                return;
            }

            // Versions above the limit up to 150 pass only when the product level starts with CTP
            // or RC; major 15 at "RTM", or major 16 (160) at any level, falls through to the
            // exception.
            if (serverVersion <= 150 && !String.IsNullOrEmpty(productLevel))
            {
                if (productLevel.StartsWith("CTP") || productLevel.StartsWith("RC"))
                {
                    return;
                }
            }
            // The message uses the stored name, which is empty when the name lookup failed.
            throw new ApplicationException(new UnsupportedSqlServerException(m_sqlServerVersion).ConstructProductMessage());
        }

        private string m_databaseName;
        /// <summary>
        /// No editor shows this value; it is set by code or by the ConnectionString setter, and
        /// each assignment raises ConnectionStringChanged.
        /// </summary>
        public string DatabaseName
        {
            get { return m_databaseName; }
            set
            {
                m_databaseName = value;
                OnConnectionStringChanged();
            }
        }

        private void cmbAuthentication_EditValueChanged(object sender, EventArgs e)
        {
            // Username, password and the remember checkbox are usable only when SQL Server
            // authentication is selected.
            txtUsername.Enabled = txtPassword.Enabled = chkRememberPassword.Enabled = (ServerAuthentication) cmbAuthentication.EditValue ==
                                               ServerAuthentication.SqlServer;
            OnConnectionStringChanged();
        }

        public event EventHandler ConnectionStringChanged;
        protected virtual void OnConnectionStringChanged()
        {
            ConnectionStringChanged?.Invoke(this, EventArgs.Empty);
        }

        private void cmbServer_TextChanged(object sender, EventArgs e)
        {
            OnConnectionStringChanged();
        }

        private void txtUsername_TextChanged(object sender, EventArgs e)
        {
            OnConnectionStringChanged();
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            OnConnectionStringChanged();
        }

        private void btnServers_Click(object sender, EventArgs e)
        {
            using (var dlg = new BrowseSqlServersDialog())
            {
                if (dlg.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    ServerName = dlg.SelectedServer;
                }
            }
        }

        /// <summary>
        /// Load is raised by base.OnLoad only after local instance enumeration finishes, so Load
        /// handlers run after the server list is filled.
        /// </summary>
        protected async override void OnLoad(EventArgs e)
        {
            var instances = await SqlServerInstanceEnumerator.EnumerateLocalAsync();
            cmbServer.SetItems(instances);            
            base.OnLoad(e);
        }

        private void cmbServer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a different server from the list clears the credentials; each cleared box
            // raises ConnectionStringChanged.
            txtUsername.Text = String.Empty;
            txtPassword.Text = String.Empty;
        }

        private void btnConnectionSettings_Click(object sender, EventArgs e)
        {
            // Accepted values affect only connection strings built afterwards; a cancelled dialog
            // keeps the current values.
            if(m_sqlConnectionOptions.ShowDialog() == DialogResult.OK)
            {
                ConnectionTimeout = m_sqlConnectionOptions.ConnectionTimeout;
                ExecutionTimeout = m_sqlConnectionOptions.ExecutionTimeout;
                EncryptConnection = m_sqlConnectionOptions.EncryptConnection;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes designer components; child controls are disposed by the base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout that also wires every event handler used above; lciProgress starts with
        /// Visibility Never so progress appears only when shown.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var superToolTip1 = new DevExpress.Utils.SuperToolTip();
            var toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            var superToolTip2 = new DevExpress.Utils.SuperToolTip();
            var toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            tableLayoutControl1 = new TableLayoutControl();
            chkRememberPassword = new DevExpress.XtraEditors.CheckEdit();
            btnConnectionSettings = new DevExpress.XtraEditors.SimpleButton();
            btnServers = new DevExpress.XtraEditors.SimpleButton();
            ppConnecting = new DevExpress.XtraWaitForm.ProgressPanel();
            txtUsername = new DevExpress.XtraEditors.TextEdit();
            cmbAuthentication = new DevExpress.XtraEditors.LookUpEdit();
            txtPassword = new DevExpress.XtraEditors.TextEdit();
            cmbServer = new DevExpress.XtraEditors.ComboBoxEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            pnlAuthentication = new LayoutControlGroup();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            lciProgress = new LayoutControlItem();
            layoutControlItem6 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)tableLayoutControl1).BeginInit();
            tableLayoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkRememberPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtUsername.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbAuthentication.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbServer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pnlAuthentication).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciProgress).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutControl1
            // 
            tableLayoutControl1.AllowCustomization = false;
            tableLayoutControl1.Controls.Add(chkRememberPassword);
            tableLayoutControl1.Controls.Add(btnConnectionSettings);
            tableLayoutControl1.Controls.Add(btnServers);
            tableLayoutControl1.Controls.Add(ppConnecting);
            tableLayoutControl1.Controls.Add(txtUsername);
            tableLayoutControl1.Controls.Add(cmbAuthentication);
            tableLayoutControl1.Controls.Add(txtPassword);
            tableLayoutControl1.Controls.Add(cmbServer);
            tableLayoutControl1.Dock = DockStyle.Fill;
            tableLayoutControl1.Location = new System.Drawing.Point(0, 0);
            tableLayoutControl1.Name = "tableLayoutControl1";
            tableLayoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1102, 295, 415, 350);
            tableLayoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            tableLayoutControl1.Root = layoutControlGroup1;
            tableLayoutControl1.Size = new System.Drawing.Size(556, 173);
            tableLayoutControl1.TabIndex = 7;
            tableLayoutControl1.Text = "tableLayoutControl1";
            // 
            // chkRememberPassword
            // 
            chkRememberPassword.Location = new System.Drawing.Point(99, 98);
            chkRememberPassword.Name = "chkRememberPassword";
            chkRememberPassword.Properties.Caption = "Remember password";
            chkRememberPassword.Size = new System.Drawing.Size(129, 19);
            chkRememberPassword.StyleController = tableLayoutControl1;
            chkRememberPassword.TabIndex = 10;
            // 
            // btnConnectionSettings
            // 
            btnConnectionSettings.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            btnConnectionSettings.Location = new System.Drawing.Point(529, 26);
            btnConnectionSettings.MaximumSize = new System.Drawing.Size(25, 20);
            btnConnectionSettings.MinimumSize = new System.Drawing.Size(25, 18);
            btnConnectionSettings.Name = "btnConnectionSettings";
            btnConnectionSettings.Size = new System.Drawing.Size(25, 20);
            btnConnectionSettings.StyleController = tableLayoutControl1;
            toolTipItem1.Text = "Connection options";
            superToolTip1.Items.Add(toolTipItem1);
            btnConnectionSettings.SuperTip = superToolTip1;
            btnConnectionSettings.TabIndex = 9;
            btnConnectionSettings.Click += btnConnectionSettings_Click;
            // 
            // btnServers
            // 
            btnServers.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            btnServers.Location = new System.Drawing.Point(529, 2);
            btnServers.Name = "btnServers";
            btnServers.Size = new System.Drawing.Size(25, 20);
            btnServers.StyleController = tableLayoutControl1;
            toolTipItem2.Text = "Available servers";
            superToolTip2.Items.Add(toolTipItem2);
            btnServers.SuperTip = superToolTip2;
            btnServers.TabIndex = 8;
            btnServers.Click += btnServers_Click;
            // 
            // ppConnecting
            // 
            ppConnecting.Appearance.BackColor = System.Drawing.Color.Transparent;
            ppConnecting.Appearance.Options.UseBackColor = true;
            ppConnecting.BarAnimationElementThickness = 2;
            ppConnecting.Caption = "Please wait";
            ppConnecting.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ppConnecting.Description = "Connecting ...";
            ppConnecting.Location = new System.Drawing.Point(2, 121);
            ppConnecting.Name = "ppConnecting";
            ppConnecting.RingAnimationDiameter = 35;
            ppConnecting.Size = new System.Drawing.Size(552, 50);
            ppConnecting.StyleController = tableLayoutControl1;
            ppConnecting.TabIndex = 7;
            ppConnecting.Text = "progressPanel1";
            // 
            // txtUsername
            // 
            txtUsername.Location = new System.Drawing.Point(99, 50);
            txtUsername.Name = "txtUsername";
            txtUsername.Size = new System.Drawing.Size(426, 20);
            txtUsername.StyleController = tableLayoutControl1;
            txtUsername.TabIndex = 1;
            txtUsername.TextChanged += txtUsername_TextChanged;
            // 
            // cmbAuthentication
            // 
            cmbAuthentication.Location = new System.Drawing.Point(79, 26);
            cmbAuthentication.Name = "cmbAuthentication";
            cmbAuthentication.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbAuthentication.Properties.DropDownRows = 2;
            cmbAuthentication.Properties.NullText = "";
            cmbAuthentication.Properties.PopupSizeable = false;
            cmbAuthentication.Size = new System.Drawing.Size(446, 20);
            cmbAuthentication.StyleController = tableLayoutControl1;
            cmbAuthentication.TabIndex = 3;
            cmbAuthentication.EditValueChanged += cmbAuthentication_EditValueChanged;
            // 
            // txtPassword
            // 
            txtPassword.Location = new System.Drawing.Point(99, 74);
            txtPassword.Name = "txtPassword";
            txtPassword.Properties.PasswordChar = '*';
            txtPassword.Size = new System.Drawing.Size(426, 20);
            txtPassword.StyleController = tableLayoutControl1;
            txtPassword.TabIndex = 3;
            txtPassword.TextChanged += txtPassword_TextChanged;
            // 
            // cmbServer
            // 
            cmbServer.EditValue = "";
            cmbServer.Location = new System.Drawing.Point(79, 2);
            cmbServer.Name = "cmbServer";
            cmbServer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbServer.Size = new System.Drawing.Size(446, 20);
            cmbServer.StyleController = tableLayoutControl1;
            cmbServer.TabIndex = 1;
            cmbServer.SelectedIndexChanged += cmbServer_SelectedIndexChanged;
            cmbServer.TextChanged += cmbServer_TextChanged;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlItem2,
                pnlAuthentication,
                layoutControlItem7,
                layoutControlItem5,
                lciProgress,
                layoutControlItem6,
                emptySpaceItem1});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(556, 173);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = cmbServer;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(527, 24);
            layoutControlItem1.Text = "SQL Server:";
            layoutControlItem1.TextSize = new System.Drawing.Size(74, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = cmbAuthentication;
            layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(527, 24);
            layoutControlItem2.Text = "Authentication:";
            layoutControlItem2.TextSize = new System.Drawing.Size(74, 13);
            // 
            // pnlAuthentication
            // 
            pnlAuthentication.GroupBordersVisible = false;
            pnlAuthentication.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem3,
                layoutControlItem4,
                emptySpaceItem2});
            pnlAuthentication.Location = new System.Drawing.Point(0, 48);
            pnlAuthentication.Name = "pnlAuthentication";
            pnlAuthentication.Size = new System.Drawing.Size(556, 48);
            pnlAuthentication.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = txtUsername;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(0, 24);
            layoutControlItem3.MinSize = new System.Drawing.Size(97, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            layoutControlItem3.Size = new System.Drawing.Size(527, 24);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.Text = "Username:";
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
            layoutControlItem3.TextSize = new System.Drawing.Size(74, 13);
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = txtPassword;
            layoutControlItem4.Location = new System.Drawing.Point(0, 24);
            layoutControlItem4.MaxSize = new System.Drawing.Size(0, 24);
            layoutControlItem4.MinSize = new System.Drawing.Size(97, 24);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            layoutControlItem4.Size = new System.Drawing.Size(527, 24);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.Text = "Password:";
            layoutControlItem4.TextSize = new System.Drawing.Size(74, 13);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(527, 0);
            emptySpaceItem2.MaxSize = new System.Drawing.Size(29, 0);
            emptySpaceItem2.MinSize = new System.Drawing.Size(29, 10);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(29, 48);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = btnServers;
            layoutControlItem7.Location = new System.Drawing.Point(527, 0);
            layoutControlItem7.MaxSize = new System.Drawing.Size(29, 26);
            layoutControlItem7.MinSize = new System.Drawing.Size(29, 24);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(29, 24);
            layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = btnConnectionSettings;
            layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            layoutControlItem5.Location = new System.Drawing.Point(527, 24);
            layoutControlItem5.MaxSize = new System.Drawing.Size(29, 26);
            layoutControlItem5.MinSize = new System.Drawing.Size(29, 20);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(29, 24);
            layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // lciProgress
            // 
            lciProgress.Control = ppConnecting;
            lciProgress.ControlAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            lciProgress.ImageOptions.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            lciProgress.Location = new System.Drawing.Point(0, 119);
            lciProgress.MinSize = new System.Drawing.Size(54, 54);
            lciProgress.Name = "lciProgress";
            lciProgress.Size = new System.Drawing.Size(556, 54);
            lciProgress.SizeConstraintsType = SizeConstraintsType.Custom;
            lciProgress.TextSize = new System.Drawing.Size(0, 0);
            lciProgress.TextVisible = false;
            lciProgress.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = chkRememberPassword;
            layoutControlItem6.CustomizationFormText = " ";
            layoutControlItem6.Location = new System.Drawing.Point(0, 96);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
            layoutControlItem6.Size = new System.Drawing.Size(230, 23);
            layoutControlItem6.Text = " ";
            layoutControlItem6.TextSize = new System.Drawing.Size(74, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(230, 96);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(326, 23);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SqlConnectionControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(tableLayoutControl1);
            Name = "SqlConnectionControl";
            Size = new System.Drawing.Size(556, 173);
            ((System.ComponentModel.ISupportInitialize)tableLayoutControl1).EndInit();
            tableLayoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chkRememberPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtUsername.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbAuthentication.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbServer.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pnlAuthentication).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciProgress).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
