/*
 * Dialog that takes SQL Server connection details and, depending on the ConnectionMode passed to
 * the constructor, either registers a server instance in the repository or installs or edits the
 * central repository database. The constructor sets the title and editor options, the Shown
 * handler prefills the editor in edit modes, and btnOk_Click does the work. In Server mode it
 * checks the connection, looks up address, port and version, asks for a folder, rejects duplicates
 * and unsupported versions, then saves through AddServer and may run quick actions. In Crd and
 * EditCrd modes it runs InstallCrd, which creates, overwrites or reuses the database and saves its
 * configuration.
 */
using SelsaRen.Common.Db.MsSql;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.MsSQL.UI.Controls;
using SelsaRen.Common.Shared.Extensions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Classes.ObjectFinder;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Jobs;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.UI.Brokers;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes.Enums;
using SelsaRen.Manage.UI.Classes.Extensions;
using SelsaRen.Manage.UI.Classes.Installers;
using SelsaRen.Manage.UI.Classes.ManageUI.Helpers;
using SelsaRen.Manage.UI.Dialogs;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Upgrade;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Manage.UI.Forms
{
    /// <summary>
    /// One form serves four flows, so every handler branches on ConnectionMode rather than on
    /// separate form types.
    /// </summary>
    public class AddServerForm : axBaseForm
    {
        /// <summary>
        /// Compared with the major server version times ten, so major version 9 or higher passes: a
        /// version string "15.0.2000" gives 150, which is at least 90.
        /// </summary>
        private const int MIN_SUPPORTED_SQL_SERVER_VERSION = 90;
        /// <summary>
        /// Written by IsSupported from SERVERPROPERTY('productlevel') each time a server is
        /// checked.
        /// </summary>
        private string productLevel;
        private string result;

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private SelsaRen.Common.MsSQL.UI.Controls.MsSQLConnectionControl sqlServerDatasourceEditor;
        private DevExpress.XtraLayout.LayoutControlItem lciServerDatasourceEditor;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciCancel;
        private DevExpress.XtraLayout.LayoutControlItem lciOk;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.ComponentModel.IContainer components = null;

        public AddServerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The editor is restricted to a server and authentication choice without Azure
        /// authentication in every mode; only the title differs otherwise. EditServer locks the
        /// server name so only credentials can change, and EditCrd keeps the repository's current
        /// connection info for the Shown handler to prefill from.
        /// </summary>
        public AddServerForm(ConnectionMode connectionMode, SqlInstanceAddressInfo instanceAddress = null) : this()
        {
            ConnectionMode = connectionMode;

            sqlServerDatasourceEditor.IsServerOnly = true;
            sqlServerDatasourceEditor.AuthenticationFieldEnabled = true;
            sqlServerDatasourceEditor.AzureAuthenticationEnabled = false;

            if (ConnectionMode == ConnectionMode.EditServer)
            {
                Text = Resources.EditConnection;
                sqlServerDatasourceEditor.ServerFieldEnabled = false;
            }
            else if (ConnectionMode == ConnectionMode.EditCrd)
            {
                Text = Resources.EditCrd;
                OldConnectionInfo = XController.Repository.ConnectionInfo;
            }
            else if (ConnectionMode == ConnectionMode.Crd)
            {
                Text = Resources.InstalCrd;
            }
            else
            {
                Text = Resources.ConnectToSqlServer;
            }
        }

        /// <summary>
        /// Fixed at construction; decides the title, the prefill in AddServerForm_Shown and which
        /// block of btnOk_Click runs.
        /// </summary>
        public ConnectionMode ConnectionMode { get; }

        /// <summary>
        /// Set only in EditCrd mode by the constructor; AddServerForm_Shown reads it in both edit
        /// modes, so it has to be non-null whenever the form is shown in one of them.
        /// </summary>
        private SqlConnectionInfo OldConnectionInfo { get; }

        /// <summary>
        /// Saves the instance on a worker thread and turns the outcome into the form's
        /// DialogResult: OK on success, None on failure, so the caller can tell whether to
        /// continue. An ActionNotSupportedException triggers the automatic upgrade dialog and then
        /// one retry of the same save; the retry's failure, like any other exception, is logged,
        /// shown and sent to telemetry.
        /// </summary>
        private async Task AddServer(SqlServerInfo instance)
        {
            DialogResult = await Task.Run(() =>
            {
                try
                {
                    XController.Repository.AddOrUpdateInstance(instance);
                    return DialogResult.OK;
                }
                catch (ActionNotSupportedException)
                {
                    AutomaticUpgradeForm updateForm = new AutomaticUpgradeForm();
                    if (updateForm.ShowDialog() != DialogResult.OK)
                    {
                        Close();
                    }

                    try
                    {
                        XController.Repository.AddOrUpdateInstance(instance);
                        return DialogResult.OK;
                    }
                    catch (Exception exception)
                    {
                        SelsaRen.Common.Logging.Logger.Exception(exception);
                        MetroMessage.Exception(this, exception);
                        SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.Exception(exception);
                        return DialogResult.None;
                    }
                }
                catch (Exception e)
                {
                    SelsaRen.Common.Logging.Logger.Exception(e);
                    MetroMessage.Exception(this, e);
                    SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.Exception(e);
                    return DialogResult.None;
                }
            });
        }

        private void AddServerForm_Shown(object sender, EventArgs e)
        {
            // Pumps pending messages so the form is drawn before the editor fields are filled in.
            Application.DoEvents();

            if (ConnectionMode == ConnectionMode.EditServer || ConnectionMode == ConnectionMode.EditCrd)
            {
                sqlServerDatasourceEditor.Session.ServerName = OldConnectionInfo.InstanceAddress.ToString();
                // Only the four listed authentication kinds are mapped; any other value leaves the
                // session fields as the editor set them.
                switch (OldConnectionInfo.SqlParameters.AuthenticationEnum)
                {
                    // Windows-style logins show the current Windows account name and never carry a
                    // password or store one.
                    case SqlServerAuthenticationEnum.Windows:
                        sqlServerDatasourceEditor.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                        sqlServerDatasourceEditor.Session.Login = WindowsIdentity.GetCurrent()?.Name;
                        sqlServerDatasourceEditor.Session.Password = string.Empty;
                        sqlServerDatasourceEditor.Session.StoreEncryptedPassword = false;
                        break;

                    // A stored password is shown only when RememberPassword was set; otherwise the
                    // field is cleared so the user has to type it again.
                    case SqlServerAuthenticationEnum.SqlServer:
                        sqlServerDatasourceEditor.Session.TrustedConnection = false;
                        sqlServerDatasourceEditor.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                        sqlServerDatasourceEditor.Session.Login = OldConnectionInfo.SqlParameters.LoginInfo.Login;
                        sqlServerDatasourceEditor.Session.Password = OldConnectionInfo.SqlParameters.LoginInfo.Password;
                        sqlServerDatasourceEditor.Session.StoreEncryptedPassword = OldConnectionInfo.InstanceAddress.RememberPassword;
                        if (!OldConnectionInfo.InstanceAddress.RememberPassword)
                        {
                            sqlServerDatasourceEditor.Session.Password = "";
                        }
                        break;

                    case SqlServerAuthenticationEnum.SqlLogin:
                        sqlServerDatasourceEditor.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                        sqlServerDatasourceEditor.Session.Login = OldConnectionInfo.SqlParameters.LoginInfo.Login;
                        sqlServerDatasourceEditor.Session.Password = OldConnectionInfo.SqlParameters.LoginInfo.Password;
                        sqlServerDatasourceEditor.Session.StoreEncryptedPassword = OldConnectionInfo.InstanceAddress.RememberPassword;
                        if (!OldConnectionInfo.InstanceAddress.RememberPassword)
                        {
                            sqlServerDatasourceEditor.Session.Password = "";
                        }
                        break;

                    // Same as Windows except TrustedConnection is set explicitly to true.
                    case SqlServerAuthenticationEnum.ActiveDirectoryIntegrated:
                        sqlServerDatasourceEditor.Session.TrustedConnection = true;
                        sqlServerDatasourceEditor.Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
                        sqlServerDatasourceEditor.Session.Login = WindowsIdentity.GetCurrent()?.Name;
                        sqlServerDatasourceEditor.Session.Password = string.Empty;
                        sqlServerDatasourceEditor.Session.StoreEncryptedPassword = false;
                        break;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows a wait indicator, checks the editor input and connection, then runs the Server
        /// block or the repository block by mode; every early return hides the indicator but leaves
        /// the form open for another try, and the normal path ends by closing it.
        /// </summary>
        private async void btnOk_Click(object sender, EventArgs e)
        {
            PleaseWait.Initialize(ParentForm);
            PleaseWait.Show(Resources.PleaseWait, Resources.ServerBeingProcessed);
            sqlServerDatasourceEditor.ValidateUserInput(false);
            
            // A failed check leaves the form open; CheckConnection is relied on to report the
            // reason itself.
            if (!sqlServerDatasourceEditor.CheckConnection())
            {
                PleaseWait.Hide();
                return;
            }
            sqlServerDatasourceEditor.SaveOptions();

            // The editor's authentication method is cast by numeric value into the application's
            // enum; the NotSpecified case is replaced just below.
            SqlServerAuthenticationEnum authenticationMode = (SqlServerAuthenticationEnum)sqlServerDatasourceEditor.Session.AuthenticationMethod;
            // Local aliases are turned into the real machine name so the stored address is the
            // same whichever alias was typed. The comparison is case-insensitive for "local" and
            // "(local)" but "." must match exactly.
            if (sqlServerDatasourceEditor.Session.ServerName.ToUpper() == "LOCAL" || sqlServerDatasourceEditor.Session.ServerName.ToUpper() == "(LOCAL)" || sqlServerDatasourceEditor.Session.ServerName == ".")
            {
                sqlServerDatasourceEditor.Session.ServerName = Environment.MachineName;
            }

            SqlInstanceAddressInfo instanceAddress = new SqlInstanceAddressInfo(sqlServerDatasourceEditor.Session.ServerName, 0);

            // With no explicit method the trusted-connection flag decides: true gives Windows,
            // false gives SQL Server authentication.
            if (sqlServerDatasourceEditor.Session.AuthenticationMethod == SqlAuthenticationMethod.NotSpecified)
            {
                authenticationMode = sqlServerDatasourceEditor.Session.TrustedConnection ? SqlServerAuthenticationEnum.Windows : SqlServerAuthenticationEnum.SqlServer;
            }

            if (ConnectionMode == ConnectionMode.Server)
            {
                SqlConnectionInfo sqlConnectionInfo = new SqlConnectionInfo(instanceAddress, string.Empty,
                    new SqlConnectionParams(authenticationMode, new LoginInfo(sqlServerDatasourceEditor.Session.Login,
                        sqlServerDatasourceEditor.Session.Password)));

                // This test uses the repository's connection parameters, separate from the
                // editor's own CheckConnection above.
                if (XController.Instance.TestConnection(sqlConnectionInfo))
                {
                    SqlServerInfo instanceToAdd = null;
                    string ipAddress = "";
                    // A literal IP address is used as typed; otherwise the host name is resolved
                    // and only IPv4 addresses are kept.
                    if (IPAddress.TryParse(instanceAddress.MachineAddress, out IPAddress tryAddress))
                    {
                        ipAddress = tryAddress.ToString();
                    }
                    else
                    {
                        var addresses = new List<IPAddress>();
                        Exception ex = null;
                        try
                        {
                            // A lookup failure is caught, leaving the list empty and ipAddress an
                            // empty string.
                            addresses = Dns.GetHostAddresses(instanceAddress.MachineAddress).Where(a => a.AddressFamily == AddressFamily.InterNetwork).ToList();
                        }
                        catch (Exception e2)
                        {
                            ex = e2;
                        }

                        // Each pass overwrites ipAddress, so the last IPv4 address returned is the
                        // one stored.
                        foreach (var address in addresses)
                        {
                            ipAddress = address.ToString();
                        }
                    }

                    var portNo = "";
                    int portNumber = 0;
                    using (var sqlConnection = new SqlConnection(sqlServerDatasourceEditor.Session.ConnectionString))
                    {
                        try
                        {
                            sqlConnection.Open();
                        }
                        catch (SqlException)
                        {
                            PleaseWait.Hide();
                            MetroMessage.Info(this, Resources.CantConnectToServer);
                            return;
                        }

                        // Reads the current error log for lines containing "Server is listening
                        // on" to learn the TCP port, since the connection string alone does not
                        // give it.
                        var commandText = "EXEC xp_ReadErrorLog 0, 1, N'Server is listening on', N'any', NULL, NULL, 'DESC' ";

                        var command = new SqlCommand(commandText, sqlConnection);

                        try
                        {
                            var reader = command.ExecuteReader();

                            // The third column holds the message text. A line ending in "<ipv4>
                            // 1433]." splits on '>' to " 1433].", loses "]." and is trimmed to
                            // "1433". Each row overwrites the result, and a row that fails to
                            // parse resets portNumber to 0 because TryParse writes 0 on failure.
                            while (reader.Read())
                            {
                                portNo = reader[2].ToString().Split('>').LastOrDefault()?.Replace("].", "").Trim();
                                int.TryParse(portNo, out portNumber);
                            }
                        }
                        catch (SqlException ex)
                        {
                            SelsaRen.Common.Logging.Logger.Exception(ex);
                        }

                        // portNo is reused from here on to carry the server version string, which
                        // becomes si.Version and is what IsSupported parses first.
                        portNo = sqlConnection.ServerVersion;
                    }

                    ServiceInstance si = new ServiceInstance();
                    si.Version = portNo;
                    si.Type = Common.Discovery.Enums.InstanceType.SqlServer;
                    si.ComputerName = instanceAddress.MachineAddress;
                    si.Name = instanceAddress.InstanceName;
                    si.CanConnect = true;
                    si.FQDN = instanceAddress.MachineAddress;
                    si.IpAddress = ipAddress;
                    si.Port = portNumber;

                    // Login and password are stored only for non-Windows logins; a Windows login
                    // keeps just the trusted-connection flag.
                    if (authenticationMode != SqlServerAuthenticationEnum.Windows)
                    {
                        si.CorrectLogin = new Login { Authentication = Common.Discovery.Enums.AuthenticationType.CustomCredential };
                        si.Login = sqlServerDatasourceEditor.Session.Login;
                        si.Password = sqlServerDatasourceEditor.Session.Password;
                        si.IsTrustedConnection = false;
                    }
                    else
                    {
                        si.CorrectLogin = new Login { Authentication = Common.Discovery.Enums.AuthenticationType.Windows };
                        si.IsTrustedConnection = true;
                    }
                    var serverInstance = new Manage.Shared.Info.ServerInstance(si)
                    {
                        RememberPassword = sqlServerDatasourceEditor.Session.StoreEncryptedPassword
                    };
                    var folder = string.Empty;
                    string[] folders = ManageOptions.Instance.Folders.ToArray();
                    // The dialog lists the known folders and proposes the configured default
                    // server folder; cancelling it abandons the add with nothing saved.
                    using (EditFolderNameForm editFolderName = new EditFolderNameForm($"{Resources.SelectFolderFor}{instanceAddress.SqlAddress}", string.Empty, folders,
                               ManageOptions.Instance.GeneralSettings.serverFolder))
                    {
                        if (editFolderName.ShowDialog() == DialogResult.OK)
                        {
                            folder = editFolderName.FolderName;
                        }
                        else
                        {
                            PleaseWait.Hide();
                            return;
                        }
                    }
                    // The folder object is created with "General" and then renamed to the chosen
                    // folder, and that name is copied onto the discovery instance so both agree.
                    instanceToAdd = new SqlServerInfo(instanceAddress)
                    {
                        DiscoveryParams = new Manage.Shared.Discovery.DiscoveryParams(serverInstance),
                        Folder = new FolderInfo("General") { Name = folder },
                        ConnectionInfo = sqlConnectionInfo,
                    };
                    instanceToAdd.DiscoveryParams.ServerInstance.Folder = instanceToAdd.Folder.Name;
                    try
                    {
                        // A ServerInstanceException here stops the add with the same
                        // cannot-connect message as the earlier failures.
                        serverInstance = ConnectionHelper.TryConnect(serverInstance);
                    }
                    catch (ServerInstanceException)
                    {
                        PleaseWait.Hide();
                        MetroMessage.Info(this, Resources.CantConnectToServer);
                        return;
                    }
                    // The version check applies only to SQL Server instances; any other instance
                    // type counts as supported.
                    bool supported = instanceToAdd.DiscoveryParams.ServerInstance.Type == Common.Discovery.Enums.InstanceType.SqlServer ? IsSupported(instanceToAdd) : true;
                    List<SqlServerInfo> servers = XController.Repository.GetAllServers();
                    // Duplicates are found by comparing the discovery service instances of every
                    // stored server. Both conditions are always evaluated, and the else branch is
                    // taken when the server is already listed or when it is not supported.
                    if (!servers.Any(i => i.DiscoveryParams.ServerInstance.ServiceInstance.Equals(instanceToAdd.DiscoveryParams.ServerInstance.ServiceInstance))
                        & supported)
                    {
                            // The editor's full connection string replaces the one built from the
                            // connection info before saving.
                            instanceToAdd.ConnectionInfo.ConnectionString = sqlServerDatasourceEditor.Session.ConnectionString;
                            await AddServer(instanceToAdd);
                            // AddServer has already shown any error; a non-OK result keeps the
                            // form open.
                            if (DialogResult != DialogResult.OK)
                            {
                                PleaseWait.Hide();
                                return;
                            }
                            // Optional follow-up actions run after a successful save, each with
                            // its own wait message, and are controlled by general settings.
                            if (ManageOptions.Instance.GeneralSettings.runQuickHealth)
                            {
                                PleaseWait.Initialize(this);
                                PleaseWait.Show(Resources.PleaseWait, Resources.PerformingQuickHealthcheck);
                                QuickActionsController.Instance.PerformQuicHealthCheck(instanceToAdd, false);
                            }

                            if (ManageOptions.Instance.GeneralSettings.createQuickSnapshot)
                            {
                                PleaseWait.Initialize(this);
                                PleaseWait.Show(Resources.PleaseWait, Resources.PerformingQuickSnapshot);
                                QuickActionsController.Instance.PerformQuickSnapshot(instanceToAdd, false);
                            }
                    }  
                    else
                    {
                        // Closes the form without saving anything.
                        MetroMessage.Info(this, Resources.ServerAlreadyAdded);
                        PleaseWait.Hide();
                        Close();
                    }
                }
                else
                {
                    PleaseWait.Hide();
                    MetroMessage.Info(this, Resources.CantConnectToServer);
                    return;
                }
            }

            // Runs for both install and edit. The repository's connection info is updated only
            // when the install succeeds and a repository exists.
            if (ConnectionMode == ConnectionMode.Crd || ConnectionMode == ConnectionMode.EditCrd)
            {
                // Built the same way as in Server mode, from the editor's login and password and
                // the chosen authentication kind.
                SqlConnectionInfo connectionInfo = new SqlConnectionInfo(instanceAddress, string.Empty,
                    new SqlConnectionParams(authenticationMode, new LoginInfo(sqlServerDatasourceEditor.Session.Login, sqlServerDatasourceEditor.Session.Password)));

                var repo = XController.Repository;

                // InstallCrd shows its own messages and sets DialogResult, so a false result needs
                // no further handling here.
                bool response = await InstallCrd(connectionInfo);

                if (response && XController.Repository != null)
                {
                    XController.Repository.ConnectionInfo = connectionInfo;
                }
            }

            // Reached after a successful Server add, after the repository step, and directly after
            // SaveOptions for any other mode.
            PleaseWait.Hide();
            Close();
        }
        
        /// <summary>
        /// Runs each blocking database step on a worker thread and stops at the first failure with
        /// a message, returning false. Order matters: connect, require sysadmin, then create,
        /// overwrite or reuse the database, and finally save the configuration, which is done in
        /// every successful path including reuse. DialogResult is set to Cancel on failures after
        /// the existence check and to OK on success.
        /// </summary>
        private async Task<bool> InstallCrd(SqlConnectionInfo connectionInfo)
        {
            using (var database = new DatabaseConnection(connectionInfo))
            {
                UpdateStatus(Resources.ConnectingCentralRepositoryDatabase);
                if (await Task.Run(() => !database.Connect()))
                {
                    MetroMessage.Info(this, Resources.InvalidConnectionToSqlServer);
                    return false;
                }
                UpdateStatus(Resources.CheckingIsSysadmin);
                if (await Task.Run(() => !database.IsSysadmin()))
                {
                    MetroMessage.Info(this, Resources.SysadminCredentialsRequired);
                    return false;
                }
                var CrdExists = await Task.Run(() => database.DatabaseExists("SelsaRenManageCentralRepository"));
                if (CrdExists)
                {
                    // Yes reuses the existing database as it is, No overwrites it, and Cancel
                    // stops without changes.
                    DialogResult result = MetroMessage.Question(this, string.Format(Resources.DatabaseAlreadyExistsDoYouWantToUseIt, "SelsaRenManageCentralRepository"), MessageBoxButtons.YesNoCancel);
                    if (result == DialogResult.Cancel)
                    {
                        DialogResult = DialogResult.Cancel;
                        return false;
                    }
                    if (result == DialogResult.No)
                    {
                        UpdateStatus(Resources.CreatingCentralRepositoryDatabase);
                        if (await Task.Run(() => !CrdInstaller.OverwriteDatabase(connectionInfo)))
                        {
                            MetroMessage.Info(this, Resources.CouldntCreateCentralRepositoryDatabase);
                            DialogResult = DialogResult.Cancel;
                            return false;
                        }
                    }
                }
                else
                {
                    UpdateStatus(Resources.CreatingCentralRepositoryDatabase);
                    if (await Task.Run(() => !CrdInstaller.CreateDatabase(connectionInfo)))
                    {
                        MetroMessage.Info(this, Resources.CouldntCreateCentralRepositoryDatabase);
                        DialogResult = DialogResult.Cancel;
                        return false;
                    }
                }
                UpdateStatus(Resources.SavingCentralRepositoryDatabaseConfiguration);
                if (await Task.Run(() => !CrdInstaller.SaveConfig(connectionInfo)))
                {
                    MetroMessage.Info(this, Resources.CannotSaveCRDConfiguration);
                    DialogResult = DialogResult.Cancel;
                    return false;
                }
                DialogResult = DialogResult.OK;
                return true;
            }
        }

        /// <summary>
        /// Returns true only when the major version times ten reaches
        /// MIN_SUPPORTED_SQL_SERVER_VERSION. It first parses the stored version string ("16.0.1000"
        /// gives 160, a parse failure gives 0), then opens a fresh connection and replaces that
        /// value with the live server version. The same connection also fills productLevel, VName
        /// and ProductEdition.
        /// </summary>
        private bool IsSupported(SqlServerInfo instance)
        {
            int sqlVersion = 0;
            try
            {
                sqlVersion = Convert.ToInt32(instance.DiscoveryParams.ServerInstance.Version.Split('.').First()) * 10;
            }
            catch (Exception) { }

            if (!string.IsNullOrEmpty(sqlVersion.ToString()))
            {
                using (SqlConnection connection = new SqlConnection(ConnectionHelper.GetSqlConnectionString(instance.DiscoveryParams.ServerInstance)))
                {
                    try
                    {
                        // Any failure in this block is logged and sent to telemetry, and the
                        // version parsed from the stored string decides the result.
                        connection.Open();
                        Version ver = new Version(connection.ServerVersion);
                        sqlVersion = ver.Major * 10;

                        SqlCommand cmd = connection.CreateCommand();
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = "SELECT SERVERPROPERTY ('productlevel')";
                        productLevel = cmd.ExecuteScalar().ToString();

                        cmd.CommandText = "SELECT @@VERSION v";
                        string version = cmd.ExecuteScalar().ToString();
                        // Keeps the text before the first '(' in @@VERSION, so "Name Year (RTM)
                        // ..." becomes "Name Year"; text without '(' makes Substring throw, which
                        // the catch absorbs, leaving VName and ProductEdition unset.
                        result = version.Substring(0, version.IndexOf('(')).Trim();

                        instance.DiscoveryParams.ServerInstance.VName = result;
                        cmd.CommandText = "SELECT SERVERPROPERTY('Edition')";
                        instance.DiscoveryParams.ServerInstance.ProductEdition = cmd.ExecuteScalar().ToString();
                    }
                    catch (Exception ex)
                    {
                        SelsaRen.Common.ReactiveTelemetry.Telemetry.Instance.Exception(ex);
                        SelsaRen.Common.Logging.Logger.Exception(ex);
                    }
                }

                if (sqlVersion >= MIN_SUPPORTED_SQL_SERVER_VERSION)
                {
                    return true;
                }
            }

            return false;
        }

        private void UpdateStatus(string text)
        {
        }

        /// <summary>
        /// Disposes the designer container, which owns barManager1, before the base form cleans up
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size layout: the connection editor across the top and OK and Cancel at
        /// the bottom right. Cancel carries DialogResult.Cancel and is the form's CancelButton, so
        /// Escape closes the form; OK is wired to btnOk_Click and the Shown event to
        /// AddServerForm_Shown. The editor options set here are set again by the mode constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.sqlServerDatasourceEditor = new SelsaRen.Common.MsSQL.UI.Controls.MsSQLConnectionControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciServerDatasourceEditor = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerDatasourceEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.AllowCustomization = false;
            this.lcRoot.Controls.Add(this.btnOk);
            this.lcRoot.Controls.Add(this.btnCancel);
            this.lcRoot.Controls.Add(this.sqlServerDatasourceEditor);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(424, 190);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(254, 159);
            this.btnOk.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(76, 22);
            this.btnOk.StyleController = this.lcRoot;
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(340, 159);
            this.btnCancel.MinimumSize = new System.Drawing.Size(75, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.StyleController = this.lcRoot;
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // sqlServerDatasourceEditor
            // 
            this.sqlServerDatasourceEditor.AuthenticationFieldEnabled = true;
            this.sqlServerDatasourceEditor.AzureAuthenticationEnabled = false;
            this.sqlServerDatasourceEditor.AzureInteractiveAuthenticationEnabled = true;
            this.sqlServerDatasourceEditor.DatabaseFieldEnabled = false;
            this.sqlServerDatasourceEditor.IsServerOnly = true;
            this.sqlServerDatasourceEditor.Location = new System.Drawing.Point(9, 9);
            this.sqlServerDatasourceEditor.MvoCheck = true;
            this.sqlServerDatasourceEditor.Name = "sqlServerDatasourceEditor";
            this.sqlServerDatasourceEditor.RememberPasswordVisible = true;
            this.sqlServerDatasourceEditor.ServerFieldEnabled = true;
            this.sqlServerDatasourceEditor.ShowBrowseLink = true;
            this.sqlServerDatasourceEditor.ShowOptionsLink = true;
            this.sqlServerDatasourceEditor.ShowSystemDatabases = false;
            this.sqlServerDatasourceEditor.Size = new System.Drawing.Size(406, 125);
            this.sqlServerDatasourceEditor.TabIndex = 4;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciServerDatasourceEditor,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.lciCancel,
            this.lciOk});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 7, 7, 7);
            this.Root.Size = new System.Drawing.Size(424, 190);
            this.Root.TextVisible = false;
            // 
            // lciServerDatasourceEditor
            // 
            this.lciServerDatasourceEditor.Control = this.sqlServerDatasourceEditor;
            this.lciServerDatasourceEditor.Location = new System.Drawing.Point(0, 0);
            this.lciServerDatasourceEditor.MaxSize = new System.Drawing.Size(410, 129);
            this.lciServerDatasourceEditor.MinSize = new System.Drawing.Size(410, 129);
            this.lciServerDatasourceEditor.Name = "lciServerDatasourceEditor";
            this.lciServerDatasourceEditor.Size = new System.Drawing.Size(410, 129);
            this.lciServerDatasourceEditor.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciServerDatasourceEditor.TextSize = new System.Drawing.Size(0, 0);
            this.lciServerDatasourceEditor.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 150);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(245, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 129);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(104, 20);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(410, 21);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCancel
            // 
            this.lciCancel.Control = this.btnCancel;
            this.lciCancel.Location = new System.Drawing.Point(331, 150);
            this.lciCancel.MaxSize = new System.Drawing.Size(79, 26);
            this.lciCancel.MinSize = new System.Drawing.Size(79, 26);
            this.lciCancel.Name = "lciCancel";
            this.lciCancel.Size = new System.Drawing.Size(79, 26);
            this.lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCancel.TextSize = new System.Drawing.Size(0, 0);
            this.lciCancel.TextVisible = false;
            // 
            // lciOk
            // 
            this.lciOk.Control = this.btnOk;
            this.lciOk.Location = new System.Drawing.Point(245, 150);
            this.lciOk.Name = "lciOk";
            this.lciOk.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            this.lciOk.Size = new System.Drawing.Size(86, 26);
            this.lciOk.TextSize = new System.Drawing.Size(0, 0);
            this.lciOk.TextVisible = false;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(424, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 190);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(424, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 190);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(424, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 190);
            // 
            // AddServerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 190);
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IconOptions.ShowIcon = false;
            this.MinimumSize = new System.Drawing.Size(300, 100);
            this.Name = "AddServerForm";
            this.Text = "Connect to SQL Server";
            this.Shown += new System.EventHandler(this.AddServerForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciServerDatasourceEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
