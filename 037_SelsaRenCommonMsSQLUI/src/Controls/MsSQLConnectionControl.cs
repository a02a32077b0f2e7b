using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.ViewInfo;
using Microsoft.Data.SqlClient;
using Microsoft.Win32;
using SelsaRen.Common.MsSQL.UI.Classes;
using DevExpress.Utils.Win;
using DevExpress.XtraLayout.Utils;


namespace SelsaRen.Common.MsSQL.UI.Controls
{
	/// <summary>
	/// Represents a user control used for connecting to database. It has the options built in,
	/// and also the form to get the list of the Microsoft SQL Server instances on the network.
	/// </summary>

	public class MsSQLConnectionControl : XtraUserControl
	{
		/// <summary>
		/// Options for authentication method.
		/// </summary>
		public enum AuthenticationType
		{
			/// <summary>
			/// Windows authentication.
			/// </summary>
			Windows,
			/// <summary>
			/// SQL Server authentication.
			/// </summary>
			SqlServer,
			/// <summary>
			/// Azure Active Directory authentication with passowrd.
			/// </summary>
			ADPassword,
			/// <summary>
			/// Azure Active Directory authentication with integrated security.
			/// </summary>
			ADIntegrated,
			/// <summary>
			/// Azure Active Directory authentication interactive with MFA.
			/// </summary>
			ADInteractive
		}
		private readonly MsSQLConnection m_database = new MsSQLConnection();

		/// <summary>
		/// String constant representing the name of the default database.
		/// </summary>
		private const string DEFAULT_DATABASE_NAME = "<default>";
		/// <summary>
		/// String constant representing the option in the list of databases to refresh the list.
		/// </summary>
		private const string REFRESH_DATABASES = "<Refresh databases>";
		/// <summary>
		/// Represents whether Azure authentication support is allowed.
		/// </summary>
		private bool m_azureAuthenticationEnabled = false;
		/// <summary>
		/// Represents whether Azure AD interactive authentication is allowed.
		/// </summary>
		private bool m_azureInteractiveAuthenticationEnabled = true;
		/// <summary>
		/// Represents whether it can alter the state of the <see cref="cmbAuthentification"/> 
		/// and <see cref="cmbServers"/> controls. This is enhanced in order to avoid clearing the credentials.
		/// </summary>
		private bool m_canClearCredentials = true;
		/// <summary>
		/// Represents the cancellation token used for tasks allowing a user to cancel
		/// a task via a <see cref="btnCancel"/> button.
		/// </summary>
		private CancellationTokenSource m_cancellationTokenSource;
		/// <summary>
		/// Represents whether it is connecting to the server.
		/// </summary>
		private bool m_connecting = false;
		/// <summary>
		/// Represents whether a list of database needs to be refreshed.
		/// </summary>
		private bool m_forceRefreshNeeded;
		/// <summary>
		/// Represents whether it is in the initialization phase.
		/// </summary>
		private bool m_initializing;
		/// <summary>
		/// Represents whether the password has been modified by the user.
		/// </summary>
		private bool m_isPasswordModified;
		/// <summary>
		/// Represents whether the database name is the part of connection string.
		/// </summary>
		private bool m_isServerOnly;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl mainLayoutControl;
		private DevExpress.XtraLayout.LayoutControlGroup mainLayoutControlGroup;
		private DevExpress.XtraEditors.CheckEdit chkRememberPassword;
		private DevExpress.XtraEditors.TextEdit edtPassword;
		private DevExpress.XtraEditors.TextEdit edtUser;
		private DevExpress.XtraEditors.ComboBoxEdit cmbAuthentification;
		private DevExpress.XtraLayout.LayoutControlItem lblServer;
		private DevExpress.XtraLayout.LayoutControlItem lblUser;
		private DevExpress.XtraLayout.LayoutControlItem lblPassword;
		private DevExpress.XtraLayout.LayoutControlItem lblRememberPassword;
		private DevExpress.XtraLayout.LayoutControlItem lblDatabase;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraEditors.SimpleButton btnBrowse;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
		private DevExpress.XtraEditors.SimpleButton btnOptions;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOptions;
		private DevExpress.XtraEditors.ComboBoxEdit cmbServers;
		private DevExpress.Utils.ImageCollection imageCollection;
		private DevExpress.XtraEditors.ImageComboBoxEdit cmbDatabase;
		private DevExpress.XtraLayout.LayoutControlItem layoutBrowse;
		private DevExpress.XtraLayout.LayoutControlItem lblAuthentication;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraLayout.LayoutControlItem layoutCancel;

		/// <summary>
		/// Gets or sets the MVO check flag of the underlying connection.
		/// </summary>
		public bool MvoCheck
		{
			get { return m_database.MvoCheck; }
			set { m_database.MvoCheck = value; }
		}
		/// <summary>
		/// Gets or sets whether the authentication field is enabled.
		/// </summary>
		public bool AuthenticationFieldEnabled
		{
			get { return cmbAuthentification.Enabled; }
			set { cmbAuthentification.Enabled = value; }
		}
		/// <summary>
		/// Gets or sets whether Azure authentication methods are offered.
		/// </summary>
		public bool AzureAuthenticationEnabled
		{
			get { return m_azureAuthenticationEnabled; }
			set
			{
				m_azureAuthenticationEnabled = value;
				UpdateAuthenticationMethod();
			}
		}
		/// <summary>
		/// Gets or sets whether Azure AD interactive authentication is offered.
		/// </summary>
		public bool AzureInteractiveAuthenticationEnabled
		{
			get { return m_azureInteractiveAuthenticationEnabled; }
			set
			{
				m_azureInteractiveAuthenticationEnabled = value;
				UpdateAuthenticationMethod();
			}
		}
		/// <summary>
		/// Gets or sets whether the database field is enabled.
		/// </summary>
		public bool DatabaseFieldEnabled
		{
			get { return cmbDatabase.Enabled; }
			set { cmbDatabase.Enabled = value; }
		}
		/// <summary>
		/// Gets the height occupied by the database field.
		/// </summary>
		internal int DatabasePanelHeight
		{
			// This is the editor height plus its top and bottom margins.
			get { return cmbDatabase.Height + cmbDatabase.Margin.Vertical; }
		}
		/// <summary>
		/// Gets or sets whether only the server is selected, without a database.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool IsServerOnly
		{
			get { return m_isServerOnly; }
			set
			{
				m_isServerOnly = value;
				// Hides the database row when only the server is needed.
				lblDatabase.Visibility = !value ? LayoutVisibility.Always : LayoutVisibility.Never;
			}
		}
		/// <summary>
		/// Gets or sets whether the remember password option is visible.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool RememberPasswordVisible
		{
			get { return chkRememberPassword.Visible; }
			set { chkRememberPassword.Visible = value; }
		}
		/// <summary>
		/// Gets the currently selected server.
		/// </summary>
		internal MsSQLConnectionInfo SelectedServer
		{
			get
			{
				string selectedName = GetServerName();
				foreach (MsSQLConnectionInfo storedConnection in MsSQLStoredConnections.Instance)
				{
					if (storedConnection.ConnectionName == selectedName)
					{
						return storedConnection;
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Gets or sets whether the server field and the browse button are enabled.
		/// </summary>
		public bool ServerFieldEnabled
		{
			get { return cmbServers.Enabled; }
			set
			{
				cmbServers.Enabled = value;
				btnBrowse.Enabled = value;
			}
		}
		/// <summary>
		/// Gets the connection information edited by this control.
		/// </summary>
		public MsSQLConnectionInfo Session
		{
			get { return m_database.DatabaseInfo; }
		}
		/// <summary>
		/// Gets or sets whether the browse button is shown.
		/// </summary>
		public bool ShowBrowseLink
		{
			get { return layoutBrowse.Visible; }
			set { layoutBrowse.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never; }
		}
		/// <summary>
		/// Gets or sets whether the options button is shown.
		/// </summary>
		public bool ShowOptionsLink
		{
			get { return layoutControlItemOptions.Visible; }
			set { layoutControlItemOptions.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never; }
		}
		/// <summary>
		/// Gets or sets whether system databases are listed.
		/// </summary>
		public bool ShowSystemDatabases { get; set; }
		/// <summary>
		/// Called when new database is specified.
		/// </summary>
		public event Action DatabaseChanged;
		/// <summary>
		/// Called when any of connection options changes.
		/// </summary>
		public event Action OptionsChanged;
		/// <summary>
		/// Called when server has changed.
		/// </summary>
		public event EventHandler ServerChanged;
		/// <summary>
		/// Called when server connection options change.
		/// </summary>
		public event EventHandler ServerOptionsChanged;
		/// <summary>
		/// Tries to connect to the server using the current settings.
		/// </summary>
		/// <returns><c>true</c> when the connection succeeded, false otherwise</returns>
		public bool CheckConnection()
		{
			try
			{
				UpdateFromUI();
				if (m_isServerOnly)
				{
					// In server-only mode the database name is cleared, so the test only checks
					// that the server can be reached.
					Session.DatabaseName = string.Empty;
				}
				m_database.Connect();
				// Servers reporting a version value below 70 are refused with a warning, even
				// though the connection succeeded.
				if (m_database.DBVersion < 70)
				{
					MetroMessage.Warning(this.Parent, string.Format(GuiStrings.DatabaseCompatibilityTooLow, m_database.DBVersion), MessageBoxButtons.OK);
					return false;
				}
				return true;
			}
			catch (UnsupportedSqlServerException ex)
			{
				MetroMessage.Warning(this.Parent, ex.ConstructProductMessage(), MessageBoxButtons.OK);
				return false;
			}
			catch (Exception ex)
			{
				StringBuilder message = new StringBuilder("Cannot connect to ");
				if (!string.IsNullOrEmpty(Session.DatabaseName))
				{
					message.AppendFormat("database '{0}' on server ", Session.DatabaseName);
				}
				message.AppendFormat("'{0}'.", Session.ServerName);
				message.AppendLine();
				message.AppendLine();
				message.AppendLine(GetErrorMessageFromException(ex));
				MetroMessage.Info(this.Parent, message.ToString());
				return false;
			}
			finally
			{
				// The connection is closed on every path, including the warning returns and failed
				// connects.
				m_database.CloseConnection();
			}
		}
		/// <summary>
		/// Returns the list of addresses representing the Microsoft SQL Servers on the network.
		/// </summary>
		/// <returns>A list of servers running on the network.</returns>
		public static string[] GetLocalSqlServers()
		{
			List <string>servers = new List<string>();

			// Both registry views are read, because 32-bit and 64-bit instances are registered
			// separately. An instance registered in both views appears twice, and OnLoad drops the
			// duplicates.
			foreach (RegistryView rView in new RegistryView[]{ RegistryView.Registry32, RegistryView.Registry64})
			{
				RegistryKey reg32View = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, rView);
				RegistryKey sqlServerKeys = reg32View.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false);
				if (sqlServerKeys != null)
				{
					try
					{
						foreach (string valName in sqlServerKeys.GetValueNames())
						{
							// For example, on machine PC1, "SQLEXPRESS" becomes "PC1\SQLEXPRESS"
							// and "MSSQLSERVER" becomes "PC1".
							servers.Add(BuildSQLServerName(Environment.MachineName, valName));
						}
					}
					catch (Exception ex)
					{
						// A failure reading one view is logged and does not stop the other view
						// being read.
						Logger.Exception(ex);
					}
				}
			}
			return servers.ToArray();
		}
		/// <summary>
		/// Creates and initializes a new instance of the <see cref="MsSQLConnectionControl"/> class.
		/// </summary>
		public MsSQLConnectionControl()
		{
			// Suppresses option and database events while the designer setup and the first
			// authentication selection run.
			m_initializing = true;

			InitializeComponent();
			Theming.EnableTextEditContextMenuTheme(this);
			SetIcons();

			UpdateAuthenticationMethod();
			cmbAuthentification.SelectedIndex = (int)AuthenticationType.Windows;
			ShowSystemDatabases = true;

			m_initializing = false;

			try
			{
				// Sets the non-public text edit style field of the database combo by reflection,
				// so the combo accepts typed text. If the field is not found, the null-conditional
				// call does nothing. Any reflection failure is ignored, so the control still
				// constructs.
				var filedOfTextStyle = cmbDatabase.Properties.GetType().GetField("fTextEditStyle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy);
				filedOfTextStyle?.SetValue(cmbDatabase.Properties, TextEditStyles.Standard);

			}
			catch { }
		}
		/// <summary>
		/// Initializes the given <see cref="MsSQLConnectionControl"/> instance with connection session.
		/// <param name="dbInfo">Represents the database session to be used for populating the controls.</param>
		/// </summary>
		public void Initialize(MsSQLConnectionInfo dbInfo)
		{
			// While both flags are set, option events are suppressed and a server change does not
			// reset the authentication, credentials or database. The finally block restores the
			// flags even when loading fails.
			m_initializing = true;
			m_canClearCredentials = false;

			try
			{
				Session.CopyFrom(dbInfo);

				if (Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryIntegrated
					|| Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryPassword
					|| Session.AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive)
				{
					// Azure support is switched on before the authentication is shown, so the
					// combo already holds items 2 to 4 when UpdateAuthenticationInUI selects one
					// of them.
					AzureAuthenticationEnabled = true;
				}

				// Authentication is applied first because its change handler clears the user,
				// password and database fields. Those fields are filled after it, and
				// UpdateUserAndPasswordInUI reads the selected type.
				UpdateAuthenticationInUI();

				UpdateServerNameInUI();
				UpdateDatabaseInUI();
				UpdateStoreEncryptedPasswordInUI();
				UpdateUserAndPasswordInUI();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			finally
			{
				m_initializing = false;
				m_canClearCredentials = true;
			}
		}
		/// <summary>
		/// Updates the <see cref="chkRememberPassword"/> control from the connection session.
		/// </summary>
		private void UpdateStoreEncryptedPasswordInUI()
		{
			chkRememberPassword.Checked = Session.StoreEncryptedPassword;
		}

		private void UpdateUserAndPasswordInUI()
		{
			// Empty or whitespace session values leave the existing field text untouched. The
			// password is only filled for SQL Server and AD password.
			if (IsSelectedAuthentication(AuthenticationType.SqlServer) || IsSelectedAuthentication(AuthenticationType.ADPassword))
			{
				if (!string.IsNullOrWhiteSpace(Session.Login))
				{
					edtUser.Text = Session.Login;
				}
				if (!string.IsNullOrWhiteSpace(Session.Password))
				{
					edtPassword.Text = Session.Password;
				}
			}
			else if (IsSelectedAuthentication(AuthenticationType.ADInteractive) && !(string.IsNullOrWhiteSpace(Session.Login)))
			{
				edtUser.Text = Session.Login;
			}
		}

		/// <summary>
		/// Saves current connection options into persistent storage.
		/// </summary>
		public void SaveOptions()
		{
			// Interactive options are saved per server, keyed by the server name and login, before
			// the connection itself is stored.
			if (AzureAuthenticationEnabled && IsSelectedAuthentication(AuthenticationType.ADInteractive))
			{
				Session.AzureInteractive.ServerName = Session.ServerName;
				Session.AzureInteractive.Login = Session.Login;
				AzureInteractiveOptions.Instance.AddOrUpdate(Session.AzureInteractive);
			}
			MsSQLStoredConnections.Instance.AddOrUpdate(Session);
		}
		/// <summary>
		/// Shows the Azure connection options form when the client id or redirect URL is missing.
		/// </summary>
		public bool ShowAzureSqlConnectionOptionsForm()
		{
			// Because && binds tighter than ||, the form is shown when the provider is used and
			// either no redirect URL is set, or there are no stored options for the server and no
			// client id.
			if (Session.AzureInteractive.UseProvider &&
				(AzureInteractiveOptions.Instance.FindAzureOptionsByServerName((string)cmbServers.SelectedItem) == null
				 && string.IsNullOrWhiteSpace(Session.AzureInteractive.ClientId)
				 || string.IsNullOrWhiteSpace(Session.AzureInteractive.RedirectUrl)))
			{
				using (AzureConnectionOptionsForm optionsForm = new AzureConnectionOptionsForm())
				{
					if (optionsForm.ShowDialog() == DialogResult.OK)
					{
						Session.AzureInteractive.ClientId = optionsForm.ClientId;
						Session.AzureInteractive.RedirectUrl = optionsForm.RedirectUrl;
						return true;
					}
					return false;
				}
			}
			// When no dialog is needed, the result counts as success and the caller goes on.
			return true;
		}
		/// <summary>
		/// Validates the user input.
		/// </summary>
		/// <param name="silentMode">if set to <c>true</c> no errors are displayed.</param>
		/// <returns><c>true</c> when user input is valid, false otherwise</returns>
		public bool ValidateUserInput(bool silentMode)
		{
			UpdateFromUI();
			if (string.IsNullOrEmpty(Session.ServerName))
			{
				if (!silentMode)
				{
					MetroMessage.Warning(this.Parent, GuiStrings.ChooseServer, MessageBoxButtons.OK);
					cmbServers.Focus();
				}
				return false;
			}
			if (IsSelectedAuthentication(AuthenticationType.SqlServer) || IsSelectedAuthentication(AuthenticationType.ADPassword) || IsSelectedAuthentication(AuthenticationType.ADInteractive))
			{
				if (string.IsNullOrEmpty(Session.Login))
				{
					if (!silentMode)
					{
						MetroMessage.Warning(this, GuiStrings.InputUserName, MessageBoxButtons.OK);
						edtUser.Focus();
					}
					return false;
				}
				if (!IsSelectedAuthentication(AuthenticationType.ADInteractive) && string.IsNullOrEmpty(Session.Password))
				{
					MetroMessage.Warning(this, GuiStrings.InputPassword, MessageBoxButtons.OK);
					edtPassword.Focus();
					return false;
				}
			}
			if (!m_isServerOnly && string.IsNullOrEmpty(cmbDatabase.Text))
			{
				if (!silentMode)
				{
					MetroMessage.Warning(this.Parent, GuiStrings.ChooseDatabase, MessageBoxButtons.OK);
					cmbDatabase.Focus();
				}
				return false;
			}
			return true;
		}
		/// <summary>
		/// Fills the server list with local instances and stored connections.
		/// </summary>
		/// <param name="e">EventArgs parameters.</param>
		protected override void OnLoad(EventArgs e)
		{
			foreach (string localServer in GetLocalSqlServers())
			{
				if (!cmbServers.Properties.Items.Contains(localServer))
				{
					cmbServers.Properties.Items.Add(localServer);
				}
			}

			// Stored connections are added by connection name. Names already in the list are
			// skipped, so each entry appears once.
			foreach (MsSQLConnectionInfo storedConnection in MsSQLStoredConnections.Instance)
			{
				if (!cmbServers.Properties.Items.Contains(storedConnection.ConnectionName))
				{
					cmbServers.Properties.Items.Add(storedConnection.ConnectionName);
				}
			}

			if (!string.IsNullOrEmpty(cmbServers.Text))
			{
				MsSQLConnectionInfo serverItem = FindServerItem(cmbServers.Text);
				if (serverItem != null)
				{
					try
					{
						// Normalises the typed text to the spelling in the list without resetting
						// the credentials.
						m_canClearCredentials = false;
						cmbServers.Text = serverItem.ServerName;
					}
					finally
					{
						m_canClearCredentials = true;
					}
				}
			}

			if (AzureAuthenticationEnabled)
			{
				// Stored Azure interactive options are only loaded when Azure authentication is
				// enabled.
				AzureInteractiveOptions.Instance.Load();
			}
		}
		/// <summary>
		/// Opens the server browser and selects the chosen server.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			using (MsSQLServersForm serversForm = new MsSQLServersForm())
			{
				if (serversForm.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}

				MsSQLConnectionInfo server = serversForm.SelectedServer;
				if (server != null)
				{
					if (!cmbServers.Properties.Items.Contains(server.ServerName))
					{
						int index = cmbServers.Properties.Items.Add(server.ServerName);
						cmbServers.SelectedIndex = index;
						return;
					}
					cmbServers.SelectedIndex = cmbServers.Properties.Items.IndexOf(server.ServerName);
				}
			}
		}
		/// <summary>
		/// Cancels the connection attempt in progress.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel only acts while a connection is in progress, so the token source is only used
			// once it has been created.
			if (m_connecting)
			{
				m_cancellationTokenSource.Cancel();
				m_connecting = false;
			}
		}
		/// <summary>
		/// Opens the connection options form.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOptions_Click(object sender, EventArgs e)
		{
			bool useAzureOptions = IsSelectedAuthentication(AuthenticationType.ADInteractive)
				&& Session.AzureInteractive != null
				&& !string.IsNullOrEmpty(Session.AzureInteractive.ClientId)
				&& !string.IsNullOrEmpty(Session.AzureInteractive.RedirectUrl);

			using (MsSQLConnectionOptionsForm optionsForm = new MsSQLConnectionOptionsForm(useAzureOptions))
			{
				optionsForm.ConnectionTimeout = Session.Timeout;
				optionsForm.ExecutionTimeout = Session.ExecutionTimeout;
				optionsForm.EncryptConnection = Session.Encrypt;
				optionsForm.TrustServerCertificate = Session.TrustServerCertificate;
				if (useAzureOptions)
				{
					optionsForm.ClientId = Session.AzureInteractive.ClientId;
					optionsForm.RedirectUrl = Session.AzureInteractive.RedirectUrl;
				}

				if (optionsForm.ShowDialog() == DialogResult.OK)
				{
					// The change check runs before the new values are copied. After the copy it
					// would always find the values equal.
					bool optionsChanged = Session.Timeout != optionsForm.ConnectionTimeout
						|| Session.ExecutionTimeout != optionsForm.ExecutionTimeout
						|| Session.Encrypt != optionsForm.EncryptConnection
						|| Session.TrustServerCertificate != optionsForm.TrustServerCertificate
						|| useAzureOptions && (Session.AzureInteractive.ClientId != optionsForm.ClientId || Session.AzureInteractive.RedirectUrl != optionsForm.RedirectUrl);

					Session.Timeout = optionsForm.ConnectionTimeout;
					Session.ExecutionTimeout = optionsForm.ExecutionTimeout;
					Session.Encrypt = optionsForm.EncryptConnection;
					Session.TrustServerCertificate = optionsForm.TrustServerCertificate;
					if (useAzureOptions)
					{
						Session.AzureInteractive.ClientId = optionsForm.ClientId;
						Session.AzureInteractive.RedirectUrl = optionsForm.RedirectUrl;
					}

					if (optionsChanged)
					{
						OnServerOptionsChanged();
					}
				}
			}
		}

		/// <summary>
		/// Returns the name of the builded server.
		/// </summary>
		/// <param name="serverName">Server name.</param>
		/// <param name="instanceName">Instance name.</param>
		/// <returns>Server name with instance included, if instance is non-default.</returns>
		private static string BuildSQLServerName(string serverName, string instanceName)
		{
			// An empty machine name gives an empty result. An empty or default instance name gives
			// the bare machine name.
			if (string.IsNullOrEmpty(serverName))
			{
				return string.Empty;
			}
			if (string.IsNullOrEmpty(instanceName))
			{
				return serverName;
			}

			var defaultInstances = new string[]{
															  "MSSQLSERVER"
														  };
			foreach (string defaultInstance in defaultInstances)
			{
				// The comparison ignores surrounding spaces and letter case.
				if (string.Compare(instanceName.Trim(), defaultInstance, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return serverName;
				}
			}

			return serverName + "\\" + instanceName;
		}
		/// <summary>
		/// Updates the credential fields when the authentication type changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbAuthentification_SelectedIndexChanged(object sender, EventArgs e)
		{
			cmbDatabase.Properties.Items.Clear();
			cmbDatabase.Text = DEFAULT_DATABASE_NAME;
			// The database text is set to the default name and then cleared, and the user,
			// password and remember flag are all cleared, whichever type is chosen.
			edtUser.Text = edtPassword.Text = cmbDatabase.Text = string.Empty;
			chkRememberPassword.Checked = false;

			if (IsSelectedAuthentication(AuthenticationType.Windows))
			{
				edtUser.Text = edtPassword.Text = string.Empty;
			}
			else if (IsSelectedAuthentication(AuthenticationType.ADInteractive))
			{
				// Stored options for the selected server come first, then the session's current
				// options, then new empty options.
				Session.AzureInteractive = AzureInteractiveOptions.Instance.FindAzureOptionsByServerName((string)cmbServers.SelectedItem) ?? Session.AzureInteractive ?? new AzureInteractiveClient();
				if (AzureInteractiveOptions.Instance.Exists(p => p.ServerName == (string)cmbServers.SelectedItem))
				{
					edtUser.Text = Session.AzureInteractive.Login;
					cmbServers.SelectedItem = Session.AzureInteractive.ServerName;
				}
			}

			// Index 0 is Windows. The password field is only usable for SQL Server and AD
			// password. The user field is also open for AD interactive.
			bool canProvideCredentials = (cmbAuthentification.SelectedIndex > 0) && (!IsSelectedAuthentication(AuthenticationType.ADIntegrated) && !IsSelectedAuthentication(AuthenticationType.ADInteractive));

			lblUser.Enabled = edtUser.Enabled = !IsSelectedAuthentication(AuthenticationType.Windows) && !IsSelectedAuthentication(AuthenticationType.ADIntegrated);
			lblPassword.Enabled = edtPassword.Enabled = chkRememberPassword.Enabled = canProvideCredentials;
			lblPassword.Visibility = lblRememberPassword.Visibility = IsSelectedAuthentication(AuthenticationType.ADInteractive) ? LayoutVisibility.Never : LayoutVisibility.Always;

			OnOptionsChanged();
		}
		/// <summary>
		/// Refreshes the list of databases when the drop-down button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbDatabase_ButtonClick(object sender, EventArgs e)
		{
			TryToRefreshDatabases();
		}
		/// <summary>
		/// Draws system databases in italic in the databases list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbDatabase_DrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			var databaseItem = e.Item as ImageComboBoxItem;

			if (databaseItem != null)
			{
				e.Appearance.Font = new Font(e.Appearance.Font, IsSystemDatabase(databaseItem.Description) ? FontStyle.Italic : FontStyle.Regular);
			}
		}
		/// <summary>
		/// Hooks the click handler of the databases popup list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbDatabase_Popup(object sender, EventArgs e)
		{
			if (cmbDatabase.SelectedItem == null || !(cmbDatabase.SelectedItem is ImageComboBoxItem))
			{
				return;
			}

			// Hooks the click handler on the popup's list so that a click on the refresh entry can
			// be caught. This only happens when the current selection is an image combo item.
			var popup = sender as IPopupControl;
			var window = popup.PopupWindow as PopupListBoxForm;

			window.ListBox.MouseClick -= ListBox_MouseClick;
			window.ListBox.MouseClick += ListBox_MouseClick;
		}
		/// <exclude />
		private void cmbDatabase_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnOptionsChanged();
			OnDatabaseChanged();
		}
		/// <exclude />
		private void cmbServers_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
			{
				cmbServers.ShowPopup();
			}
		}
		/// <summary>
		/// Resets the credentials and database when another server is selected.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cmbServers_SelectedValueChanged(object sender, EventArgs e)
		{
			// When a server is picked by the user, the authentication is reset to Windows and the
			// database to the default. Initialize and OnLoad set the flag to false to skip this
			// reset.
			if (m_canClearCredentials)
			{
				cmbAuthentification.SelectedIndex = (int)AuthenticationType.Windows;

				if (IsSelectedAuthentication(AuthenticationType.Windows))
				{
					edtUser.Text = string.Empty;
					edtPassword.Text = string.Empty;
				}
				Session.StoreEncryptedPassword = false;
				UpdateStoreEncryptedPasswordInUI();

				Session.DatabaseName = "";
				UpdateDatabaseInUI();
			}

			OnServerShanged();

			//Fetching data from stored list
			var server = SelectedServer;
			if (server != null)
			{
				Session.Timeout = server.Timeout;
				Session.ExecutionTimeout = server.ExecutionTimeout;
				Session.Encrypt = server.Encrypt;
			}
			OnOptionsChanged();
		}
		/// <summary>
		/// Marks the password as modified and clears the databases list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void edtPassword_TextChanged(object sender, EventArgs e)
		{
			// Databases listed under the old password may not be visible with the new one, so the
			// list is emptied. The next drop-down click then refetches, because fewer than three
			// items remain.
			m_isPasswordModified = true;
			cmbDatabase.Properties.Items.Clear();
			OnOptionsChanged();
		}
		/// <summary>
		/// Notifies that the user name has changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void edtUser_TextChanged(object sender, EventArgs e)
		{
			OnOptionsChanged();
		}
		/// <summary>
		/// Finds the server with the given name in the servers list.
		/// </summary>
		/// <param name="serverName">Server name.</param>
		/// <returns>Connection info for the found server, or null.</returns>
		private MsSQLConnectionInfo FindServerItem(string serverName)
		{
			if (cmbServers.Properties.Items == null)
			{
				return null;
			}

			// Matching ignores surrounding spaces and letter case. The returned info carries the
			// spelling from the list.
			serverName = serverName.Trim();

			foreach (string item in cmbServers.Properties.Items)
			{
				if (string.Compare(serverName, item, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return new MsSQLConnectionInfo()
					{
						ServerName = item,
					};
				}
			}
			return null;
		}
		/// <summary>
		/// Provide the error message in a user friendly manner
		/// </summary>
		/// <param name="ex">The exception</param>
		/// <returns>The error message</returns>
		private string GetErrorMessageFromException(Exception ex)
		{
			if (ex == null)
			{
				return string.Empty;
			}

			var exception = ex;
			if (exception is AggregateException)
			{
				while (exception.InnerException != null)
				{
					exception = exception.InnerException;
				}
			}

			return exception.Message;
		}
		/// <summary>
		/// Returns the server name from the server name field of the ConnectionControl.
		/// </summary>
		/// <returns>The server name from the server name field in the ConnectionControl.</returns>
		private string GetServerName()
		{
			return cmbServers.Text.Trim();
		}
		/// <summary>
		/// Initializes drop down with fixed set of options.
		/// </summary>
		private void InitializeDatabasesDropDown()
		{
			m_initializing = true;

			try
			{
				cmbDatabase.Properties.Items.Clear();
				// Index 0 is always the refresh entry and index 1 the default-database entry.
				// Fetched databases start at index 2, and the "<= 1", "== 0" and "< 3" checks
				// elsewhere depend on this layout.
				cmbDatabase.Properties.Items.Add(new ImageComboBoxItem(REFRESH_DATABASES, REFRESH_DATABASES, -1));
				cmbDatabase.Properties.Items.Add(new ImageComboBoxItem(DEFAULT_DATABASE_NAME, DEFAULT_DATABASE_NAME, 1));
			}
			finally
			{
				m_initializing = false;
			}
		}
		/// <summary>
		/// Gets value that represents whether given authentication type is selected.
		/// </summary>
		/// <param name="authType">Login type.</param>
		private bool IsSelectedAuthentication(AuthenticationType authType)
		{
			// The selected combo index is compared with the enum's numeric value, so the order of
			// items in the authentication combo must match the order of AuthenticationType. For
			// example, ADInteractive is 4 and can only be selected when both Azure options have
			// added the fifth item.
			return cmbAuthentification.SelectedIndex == (int)authType;
		}
		/// <summary>
		/// Validates the specified database name.
		/// </summary>
		/// <returns>True if specified database name is considered as system database, False otherwise.</returns>
		private bool IsSystemDatabase(string databaseName)
		{
			return databaseName == "model"
				   || databaseName == "master"
				   || databaseName == "msdb"
				   || databaseName == "tempdb";
		}
		/// <summary>
		/// Refreshes the databases when the refresh option in the list is clicked.
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="e">EventArgs parameters.</param>
		private void ListBox_MouseClick(object sender, MouseEventArgs e)
		{
			PopupListBox listBox = sender as PopupListBox;
			var hittest = listBox.GetViewInfo() as BaseListBoxViewInfo;
			BaseListBoxViewInfo.ItemInfo hitTestItem = hittest.GetItemInfoByPoint(e.Location);

			// A click on item 0, the refresh entry, rebuilds the fixed entries and reloads the
			// list.
			if (hitTestItem != null && hitTestItem.Index == 0)
			{
				InitializeDatabasesDropDown();
				TryToRefreshDatabases();
			}
		}
		/// <summary>
		/// Called when new database is specified.
		/// </summary>
		private void OnDatabaseChanged()
		{
			// No event is raised during initialization, or when the name is unchanged, empty, or
			// one of the fixed entries.
			if (m_initializing)
			{
				return;
			}

			string storedDatabaseName = Session.DatabaseName;


			UpdateDatabaseName();

			//Item is not changed at all
			if (storedDatabaseName == Session.DatabaseName)
			{
				return;
			}

			//Not a single databases loaded
			if (Session.DatabaseName == "")
			{
				return;
			}

			//Refresh database option is used
			if (cmbDatabase.SelectedIndex <= 1)
			{
				return;
			}

			DatabaseChanged?.Invoke();
		}
		/// <summary>
		/// Called when any of connection options changes.
		/// </summary>
		private void OnOptionsChanged()
		{
			if (!m_initializing)
			{
				OptionsChanged?.Invoke();
			}
		}
		/// <summary>
		/// Event triggered when error has occurred while attempting to refresh databases.
		/// </summary>
		/// <param name="selectedItem">Previously selected item.</param>
		private void OnRefreshDatabasesError(ImageComboBoxItem selectedItem)
		{
			// Reset the procedure back in case of failure in refreshing the database list
			InitializeDatabasesDropDown();
			// Index 1 is the default-database entry.
			cmbDatabase.SelectedIndex = 1;
		}
		/// <summary>
		/// Called when server connection options change.
		/// </summary>
		private void OnServerOptionsChanged()
		{
			ServerOptionsChanged?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Called when server has changed.
		/// </summary>
		private void OnServerShanged()
		{
			ServerChanged?.Invoke(this, EventArgs.Empty);
		}
		/// <summary>
		/// Connects to the server and reloads the list of databases.
		/// </summary>
		private async void RefreshDatabases()
		{
			// This method is async void, so callers do not wait for it. The input controls are
			// disabled while the connection is attempted, and the Cancel button is shown.
			UpdateUI(false);
			var oldItem = cmbDatabase.SelectedItem as ImageComboBoxItem;

			UpdateFromUI();
			cmbDatabase.Properties.Items.Clear();

			string store = Session.DatabaseName;
			bool errorOcurred = false;

			try
			{
				// The database name is cleared so the connection targets only the server, because
				// the chosen database may not exist. The finally block restores it on both success
				// and failure.
				Session.DatabaseName = string.Empty;
				m_connecting = true;
				m_cancellationTokenSource = new CancellationTokenSource();
				await m_database.ConnectAsync(m_cancellationTokenSource.Token);
			}
			catch (TaskCanceledException)
			{
				errorOcurred = true;
				return;
			}
			catch (Exception ex)
			{
				var message = string.Format(GuiStrings.CannotConnectTo, Session.ServerName, GetErrorMessageFromException(ex));
				MetroMessage.Warning(ParentForm, message, MessageBoxButtons.OK);
				errorOcurred = true;
				return;
			}
			finally
			{
				// This finally block runs before the list is filled, so the controls are
				// re-enabled even when the method returns early.
				m_connecting = false;
				UpdateUI(true);

				Session.DatabaseName = store;
				if (errorOcurred)
				{
					OnRefreshDatabasesError(oldItem);
				}

				cmbDatabase.Text = store;
			}

			try
			{
				InitializeDatabasesDropDown();

				List<string> databasesList = m_database.GetDatabasesList(ShowSystemDatabases);
				ImageComboBoxItem selectItem = null;

				foreach (string dstring in databasesList)
				{
					ImageComboBoxItem item = new ImageComboBoxItem(dstring, dstring, 0);
					cmbDatabase.Properties.Items.Add(item);

					// Re-selects the previously chosen item when its name is still on the server.
					// Otherwise the selection falls back to the default entry at index 1.
					if (oldItem != null && dstring == oldItem.Description)
					{
						selectItem = oldItem;
					}
				}

				if (cmbDatabase.Properties.Items.Count > 0)
				{
					if (selectItem != null)
					{
						cmbDatabase.SelectedItem = selectItem;
					}
					else
					{
						cmbDatabase.SelectedItem = oldItem;
					}

					if (cmbDatabase.SelectedItem == null)
					{
						cmbDatabase.SelectedIndex = 1;
					}

					cmbDatabase.ShowPopup();
				}
			}
			catch (SystemException ex)
			{
				MetroMessage.Warning(this, String.Format(GuiStrings.FailedGetDatabaseList, ex.Message), MessageBoxButtons.OK);
				errorOcurred = true;
			}
			finally
			{
				// The connection opened for listing is always closed. On a listing failure, the
				// fixed entries are restored.
				m_database.CloseConnection();

				if (errorOcurred)
				{
					OnRefreshDatabasesError(oldItem);
				}
			}
		}
		/// <summary>
		/// Sets authentication properties.
		/// </summary>
		private void SetAuthentication()
		{
			Session.TrustedConnection = false;
			switch ((AuthenticationType)cmbAuthentification.SelectedIndex)
			{
				// Types outside the enum leave the authentication method unchanged, with
				// TrustedConnection false.
				default:
					break;
				case AuthenticationType.Windows:
				case AuthenticationType.SqlServer:
					Session.TrustedConnection = IsSelectedAuthentication(AuthenticationType.Windows);
					Session.AuthenticationMethod = SqlAuthenticationMethod.NotSpecified;
					break;
				case AuthenticationType.ADPassword:
					Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryPassword;
					break;
				case AuthenticationType.ADIntegrated:
					Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryIntegrated;
					break;
				case AuthenticationType.ADInteractive:
					Session.AuthenticationMethod = SqlAuthenticationMethod.ActiveDirectoryInteractive;
					break;
			}
		}
		/// <summary>
		/// Sets the icons to buttons from connection control.
		/// </summary>
		private void SetIcons()
		{
			btnOptions.ImageOptions.Image = Icons.Html.Button();
			btnCancel.ImageOptions.Image = Icons.Close.Button();
			btnBrowse.ImageOptions.Image = Icons.CommandComponent.Button();

			imageCollection.Clear();
			var bitmap = Icons.Database.Grid();
			imageCollection.ImageSize = new Size(bitmap.Width, bitmap.Height);
			imageCollection.AddImage(bitmap);
		}
		/// <summary>
		/// Updates the database list.
		/// </summary>
		private void TryToRefreshDatabases()
		{
			SetAuthentication();
			UpdateLogin();
			UpdatePassword();

			if (IsSelectedAuthentication(AuthenticationType.ADInteractive))
			{
				if (string.IsNullOrEmpty(Session.Login))
				{
					MetroMessage.Warning(this, GuiStrings.InputUserName, MessageBoxButtons.OK);
					return;
				}
				if (!ShowAzureSqlConnectionOptionsForm())
				{
					return;
				}
			}
			if (IsSelectedAuthentication(AuthenticationType.SqlServer) || IsSelectedAuthentication(AuthenticationType.ADPassword))
			{
				if (string.IsNullOrEmpty(Session.Login))
				{
					MetroMessage.Warning(this, GuiStrings.InputUserName, MessageBoxButtons.OK);
					return;
				}
				if (string.IsNullOrEmpty(Session.Password))
				{
					MetroMessage.Warning(this, GuiStrings.InputPassword, MessageBoxButtons.OK);
					return;
				}
			}

			// The list is fetched only when a refresh is forced or when it holds just the two
			// fixed entries. A server, plus either Windows, AD integrated or a login, is also
			// required.
			if (m_forceRefreshNeeded || cmbDatabase.Properties.Items.Count < 3)
			{
				if (!string.IsNullOrEmpty(cmbServers.Text) && (Session.TrustedConnection || IsSelectedAuthentication(AuthenticationType.ADIntegrated) || !string.IsNullOrEmpty(Session.Login)))
				{
					RefreshDatabases();
					m_forceRefreshNeeded = false;
				}
			}
		}

		private void UpdateAuthenticationInUI()
		{
			if (AzureAuthenticationEnabled)
			{
				// Azure methods are only mapped when Azure is enabled. Otherwise the trusted flag
				// alone chooses between Windows (0) and SQL Server (1).
				switch (Session.AuthenticationMethod)
				{
					case SqlAuthenticationMethod.ActiveDirectoryPassword:
						cmbAuthentification.SelectedIndex = (int)AuthenticationType.ADPassword;
						return;
					case SqlAuthenticationMethod.ActiveDirectoryIntegrated:
						cmbAuthentification.SelectedIndex = (int)AuthenticationType.ADIntegrated;
						return;
					case SqlAuthenticationMethod.ActiveDirectoryInteractive:
						cmbAuthentification.SelectedIndex = (int)AuthenticationType.ADInteractive;
						return;
				}
			}

			cmbAuthentification.SelectedIndex = Session.TrustedConnection ? (int)AuthenticationType.Windows : (int)AuthenticationType.SqlServer;
		}
		/// <summary>
		/// Sets the authentication methods according to the enabled Azure options.
		/// </summary>
		private void UpdateAuthenticationMethod()
		{
			// The items are rebuilt in enum order: Windows and SqlServer always, then ADPassword
			// and ADIntegrated, then ADInteractive. This order keeps IsSelectedAuthentication and
			// the fixed indexes in UpdateAuthenticationInUI in step.
			cmbAuthentification.Properties.Items.Clear();

			cmbAuthentification.Properties.Items.AddRange(
					new object[] {
						GuiStrings.WindowsAuthentication,
						GuiStrings.SqlServerAuthentication,
			});

			if (AzureAuthenticationEnabled)
			{
				cmbAuthentification.Properties.Items.AddRange(
					new object[] {
						GuiStrings.ActiveDirectory_PasswordAuthentication,
						GuiStrings.ActiveDirectory_IntegratedAuthentication,
				});
				if (AzureInteractiveAuthenticationEnabled)
				{
					cmbAuthentification.Properties.Items.AddRange(
						new object[] {
							GuiStrings.ActiveDirectory_InteractiveAuthentication,
					});
				}
			}
		}
		/// <summary>
		/// Updates the selected database according to the database info object.
		/// </summary>
		private void UpdateDatabaseInUI()
		{
			var databaseName = Session.DatabaseName?.Trim() ?? "";
			Session.DatabaseName = databaseName;
			InitializeDatabasesDropDown();

			cmbDatabase.SelectedIndex = !string.IsNullOrEmpty(databaseName) ? cmbDatabase.Properties.Items.Add(new ImageComboBoxItem(databaseName, databaseName, 0)) : 1;

			m_forceRefreshNeeded = true;
		}
		/// <summary>
		/// Updates the database name.
		/// </summary>
		private void UpdateDatabaseName()
		{
			if (IsServerOnly
				|| cmbDatabase.Text.Equals(REFRESH_DATABASES)
				 || cmbDatabase.Text == DEFAULT_DATABASE_NAME)
			{
				Session.DatabaseName = "";
			}
			else
			{
				Session.DatabaseName = cmbDatabase.Text;
			}
		}
		/// <summary>
		/// Updates all properties for the database.
		/// </summary>
		private void UpdateFromUI()
		{
			SetAuthentication();
			UpdateDatabaseName();
			UpdateLogin();
			UpdatePassword();
			UpdateServerName();
			UpdateStoreEncryptedPassword();
		}
		/// <summary>
		/// Sets user login in control.
		/// </summary>
		private void UpdateLogin()
		{
			Session.Login = edtUser.Text.Trim();
		}
		/// <summary>
		/// Updates database password.
		/// </summary>
		private void UpdatePassword()
		{
			// The stored password is only replaced once the password box has raised TextChanged.
			// An untouched field keeps the password already held in the session.
			if (m_isPasswordModified)
			{
				Session.Password = edtPassword.Text;
			}
		}
		/// <summary>
		/// Sets server name in control according to database info object.
		/// </summary>
		private void UpdateServerName()
		{
			MsSQLConnectionInfo server = SelectedServer;
			// A typed server name that is not a list item is trimmed before use.
			Session.ServerName = server != null ? server.ServerName : GetServerName();
		}
		/// <summary>
		/// Sets server name in UI based on DB.
		/// </summary>
		private void UpdateServerNameInUI()
		{
			if (string.IsNullOrEmpty(Session.ServerName))
			{
				return;
			}
			// A server name missing from the list is appended, and the new item is selected.
			cmbServers.SelectedIndex = cmbServers.Properties.Items.Contains(Session.ServerName) ? cmbServers.Properties.Items.IndexOf(Session.ServerName) : cmbServers.Properties.Items.Add(Session.ServerName);
		}
		/// <summary>
		/// Updates store for encrypted password.
		/// </summary>
		private void UpdateStoreEncryptedPassword()
		{
			Session.StoreEncryptedPassword = chkRememberPassword.Checked;
		}
		/// <summary>
		/// Updates the UI.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> to UI is enabled.</param>
		private void UpdateUI(bool enabled)
		{
			layoutCancel.Visibility = enabled ? LayoutVisibility.Never : LayoutVisibility.Always;
			cmbServers.Enabled = enabled;
			btnBrowse.Enabled = enabled;
			cmbAuthentification.Enabled = enabled;
			btnOptions.Enabled = enabled;

			// The user, password and remember fields are only toggled for SQL Server
			// authentication. For other types they keep their state.
			if (IsSelectedAuthentication(AuthenticationType.SqlServer))
			{
				edtUser.Enabled = enabled;
				edtPassword.Enabled = enabled;
				chkRememberPassword.Enabled = enabled;
			}

			cmbDatabase.Enabled = enabled;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTipCancel = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItemCancel = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTipOptions = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItemOptions = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTipBrowse = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItemBrowse = new DevExpress.Utils.ToolTipItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsSQLConnectionControl));
			this.mainLayoutControl = new DevExpress.XtraLayout.LayoutControl();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOptions = new DevExpress.XtraEditors.SimpleButton();
			this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
			this.chkRememberPassword = new DevExpress.XtraEditors.CheckEdit();
			this.edtPassword = new DevExpress.XtraEditors.TextEdit();
			this.edtUser = new DevExpress.XtraEditors.TextEdit();
			this.cmbAuthentification = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbServers = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbDatabase = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			this.mainLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lblAuthentication = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblUser = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblPassword = new DevExpress.XtraLayout.LayoutControlItem();
			this.lblRememberPassword = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lblServer = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutBrowse = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lblDatabase = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemOptions = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutCancel = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).BeginInit();
			this.mainLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chkRememberPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtUser.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbAuthentification.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbDatabase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mainLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAuthentication)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblUser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblRememberPassword)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblServer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutBrowse)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDatabase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOptions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutCancel)).BeginInit();
			this.SuspendLayout();
			// 
			// mainLayoutControl
			// 
			this.mainLayoutControl.AllowCustomization = false;
			this.mainLayoutControl.Controls.Add(this.btnCancel);
			this.mainLayoutControl.Controls.Add(this.btnOptions);
			this.mainLayoutControl.Controls.Add(this.btnBrowse);
			this.mainLayoutControl.Controls.Add(this.chkRememberPassword);
			this.mainLayoutControl.Controls.Add(this.edtPassword);
			this.mainLayoutControl.Controls.Add(this.edtUser);
			this.mainLayoutControl.Controls.Add(this.cmbAuthentification);
			this.mainLayoutControl.Controls.Add(this.cmbServers);
			this.mainLayoutControl.Controls.Add(this.cmbDatabase);
			this.mainLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainLayoutControl.Location = new System.Drawing.Point(0, 0);
			this.mainLayoutControl.Margin = new System.Windows.Forms.Padding(0);
			this.mainLayoutControl.Name = "mainLayoutControl";
			this.mainLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(951, 425, 514, 350);
			this.mainLayoutControl.OptionsView.UseParentAutoScaleFactor = true;
			this.mainLayoutControl.Root = this.mainLayoutControlGroup;
			this.mainLayoutControl.Size = new System.Drawing.Size(453, 161);
			this.mainLayoutControl.TabIndex = 0;
			this.mainLayoutControl.Text = "layoutControl1";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(429, 125);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.btnCancel.Size = new System.Drawing.Size(22, 20);
			this.btnCancel.StyleController = this.mainLayoutControl;
			toolTipItemCancel.Text = "Cancel";
			superToolTipCancel.Items.Add(toolTipItemCancel);
			this.btnCancel.SuperTip = superToolTipCancel;
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOptions
			// 
			this.btnOptions.Location = new System.Drawing.Point(429, 28);
			this.btnOptions.Margin = new System.Windows.Forms.Padding(0);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.btnOptions.Size = new System.Drawing.Size(22, 20);
			this.btnOptions.StyleController = this.mainLayoutControl;
			toolTipItemOptions.Text = "Set connection options";
			superToolTipOptions.Items.Add(toolTipItemOptions);
			this.btnOptions.SuperTip = superToolTipOptions;
			this.btnOptions.TabIndex = 11;
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(429, 2);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.btnBrowse.Size = new System.Drawing.Size(22, 20);
			this.btnBrowse.StyleController = this.mainLayoutControl;
			toolTipItemBrowse.Text = "Browse for SQL Server";
			superToolTipBrowse.Items.Add(toolTipItemBrowse);
			this.btnBrowse.SuperTip = superToolTipBrowse;
			this.btnBrowse.TabIndex = 10;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// chkRememberPassword
			// 
			this.chkRememberPassword.Location = new System.Drawing.Point(99, 102);
			this.chkRememberPassword.Name = "chkRememberPassword";
			this.chkRememberPassword.Properties.Caption = "Remember password";
			this.chkRememberPassword.Size = new System.Drawing.Size(326, 19);
			this.chkRememberPassword.StyleController = this.mainLayoutControl;
			this.chkRememberPassword.TabIndex = 8;
			// 
			// edtPassword
			// 
			this.edtPassword.Location = new System.Drawing.Point(99, 78);
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.Properties.PasswordChar = '*';
			this.edtPassword.Size = new System.Drawing.Size(326, 20);
			this.edtPassword.StyleController = this.mainLayoutControl;
			this.edtPassword.TabIndex = 7;
			this.edtPassword.TextChanged += new System.EventHandler(this.edtPassword_TextChanged);
			// 
			// edtUser
			// 
			this.edtUser.Location = new System.Drawing.Point(99, 54);
			this.edtUser.Name = "edtUser";
			this.edtUser.Size = new System.Drawing.Size(326, 20);
			this.edtUser.StyleController = this.mainLayoutControl;
			this.edtUser.TabIndex = 6;
			this.edtUser.TextChanged += new System.EventHandler(this.edtUser_TextChanged);
			// 
			// cmbAuthentification
			// 
			this.cmbAuthentification.Location = new System.Drawing.Point(79, 29);
			this.cmbAuthentification.Name = "cmbAuthentification";
			this.cmbAuthentification.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbAuthentification.Properties.Items.AddRange(new object[] {
			"Windows",
			"SQL Server"});
			this.cmbAuthentification.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbAuthentification.Size = new System.Drawing.Size(346, 20);
			this.cmbAuthentification.StyleController = this.mainLayoutControl;
			this.cmbAuthentification.TabIndex = 5;
			this.cmbAuthentification.SelectedIndexChanged += new System.EventHandler(this.cmbAuthentification_SelectedIndexChanged);
			// 
			// cmbServers
			// 
			this.cmbServers.Location = new System.Drawing.Point(79, 3);
			this.cmbServers.Name = "cmbServers";
			this.cmbServers.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbServers.Size = new System.Drawing.Size(346, 20);
			this.cmbServers.StyleController = this.mainLayoutControl;
			this.cmbServers.TabIndex = 4;
			this.cmbServers.SelectedValueChanged += new System.EventHandler(this.cmbServers_SelectedValueChanged);
			this.cmbServers.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbServers_ButtonClick);
			// 
			// cmbDatabase
			// 
			this.cmbDatabase.Location = new System.Drawing.Point(79, 126);
			this.cmbDatabase.Name = "cmbDatabase";
			this.cmbDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbDatabase.Properties.SmallImages = this.imageCollection;
			this.cmbDatabase.Size = new System.Drawing.Size(346, 20);
			this.cmbDatabase.StyleController = this.mainLayoutControl;
			this.cmbDatabase.TabIndex = 9;
			this.cmbDatabase.SelectedIndexChanged += new System.EventHandler(this.cmbDatabase_SelectedIndexChanged);
			this.cmbDatabase.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.cmbDatabase_DrawItem);
			this.cmbDatabase.Popup += new System.EventHandler(this.cmbDatabase_Popup);
			this.cmbDatabase.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cmbDatabase_ButtonClick);
			// 
			// imageCollection
			// 
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			// 
			// mainLayoutControlGroup
			// 
			this.mainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.mainLayoutControlGroup.GroupBordersVisible = false;
			this.mainLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lblAuthentication,
			this.lblUser,
			this.lblPassword,
			this.lblRememberPassword,
			this.emptySpaceItem2,
			this.lblServer,
			this.layoutBrowse,
			this.emptySpaceItem7,
			this.lblDatabase,
			this.layoutControlItemOptions,
			this.layoutCancel});
			this.mainLayoutControlGroup.Name = "Root";
			this.mainLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.mainLayoutControlGroup.Size = new System.Drawing.Size(453, 161);
			this.mainLayoutControlGroup.TextVisible = false;
			// 
			// lblAuthentication
			// 
			this.lblAuthentication.Control = this.cmbAuthentification;
			this.lblAuthentication.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblAuthentication.FillControlToClientArea = false;
			this.lblAuthentication.Location = new System.Drawing.Point(0, 26);
			this.lblAuthentication.MaxSize = new System.Drawing.Size(0, 26);
			this.lblAuthentication.MinSize = new System.Drawing.Size(131, 26);
			this.lblAuthentication.Name = "lblAuthentication";
			this.lblAuthentication.Size = new System.Drawing.Size(427, 26);
			this.lblAuthentication.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblAuthentication.Text = "Authentication:";
			this.lblAuthentication.TextSize = new System.Drawing.Size(74, 13);
			// 
			// lblUser
			// 
			this.lblUser.Control = this.edtUser;
			this.lblUser.Location = new System.Drawing.Point(20, 52);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(407, 24);
			this.lblUser.Text = "User:";
			this.lblUser.TextSize = new System.Drawing.Size(74, 13);
			// 
			// lblPassword
			// 
			this.lblPassword.Control = this.edtPassword;
			this.lblPassword.Location = new System.Drawing.Point(20, 76);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(407, 24);
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextSize = new System.Drawing.Size(74, 13);
			// 
			// lblRememberPassword
			// 
			this.lblRememberPassword.Control = this.chkRememberPassword;
			this.lblRememberPassword.Location = new System.Drawing.Point(20, 100);
			this.lblRememberPassword.Name = "lblRememberPassword";
			this.lblRememberPassword.Size = new System.Drawing.Size(407, 23);
			this.lblRememberPassword.Text = " ";
			this.lblRememberPassword.TextSize = new System.Drawing.Size(74, 13);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(427, 52);
			this.emptySpaceItem2.MaxSize = new System.Drawing.Size(26, 0);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(26, 10);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(26, 71);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblServer
			// 
			this.lblServer.Control = this.cmbServers;
			this.lblServer.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblServer.FillControlToClientArea = false;
			this.lblServer.Location = new System.Drawing.Point(0, 0);
			this.lblServer.MaxSize = new System.Drawing.Size(0, 26);
			this.lblServer.MinSize = new System.Drawing.Size(131, 26);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(427, 26);
			this.lblServer.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblServer.Text = "Server:";
			this.lblServer.TextSize = new System.Drawing.Size(74, 13);
			// 
			// layoutBrowse
			// 
			this.layoutBrowse.Control = this.btnBrowse;
			this.layoutBrowse.Location = new System.Drawing.Point(427, 0);
			this.layoutBrowse.Name = "layoutBrowse";
			this.layoutBrowse.Size = new System.Drawing.Size(26, 26);
			this.layoutBrowse.TextSize = new System.Drawing.Size(0, 0);
			this.layoutBrowse.TextVisible = false;
			// 
			// emptySpaceItem7
			// 
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(0, 52);
			this.emptySpaceItem7.MaxSize = new System.Drawing.Size(20, 0);
			this.emptySpaceItem7.MinSize = new System.Drawing.Size(20, 10);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(20, 71);
			this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lblDatabase
			// 
			this.lblDatabase.Control = this.cmbDatabase;
			this.lblDatabase.Location = new System.Drawing.Point(0, 123);
			this.lblDatabase.MaxSize = new System.Drawing.Size(0, 26);
			this.lblDatabase.MinSize = new System.Drawing.Size(131, 26);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 3);
			this.lblDatabase.Size = new System.Drawing.Size(427, 38);
			this.lblDatabase.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lblDatabase.Text = "Database:";
			this.lblDatabase.TextSize = new System.Drawing.Size(74, 13);
			// 
			// layoutControlItemOptions
			// 
			this.layoutControlItemOptions.Control = this.btnOptions;
			this.layoutControlItemOptions.Location = new System.Drawing.Point(427, 26);
			this.layoutControlItemOptions.Name = "layoutControlItemOptions";
			this.layoutControlItemOptions.Size = new System.Drawing.Size(26, 26);
			this.layoutControlItemOptions.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemOptions.TextVisible = false;
			// 
			// layoutCancel
			// 
			this.layoutCancel.Control = this.btnCancel;
			this.layoutCancel.Location = new System.Drawing.Point(427, 123);
			this.layoutCancel.Name = "layoutCancel";
			this.layoutCancel.Size = new System.Drawing.Size(26, 38);
			this.layoutCancel.TextSize = new System.Drawing.Size(0, 0);
			this.layoutCancel.TextVisible = false;
			this.layoutCancel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// MsSQLConnectionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.mainLayoutControl);
			this.Name = "SqlServerDatasourceEditor";
			this.Size = new System.Drawing.Size(453, 161);
			((System.ComponentModel.ISupportInitialize)(this.mainLayoutControl)).EndInit();
			this.mainLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chkRememberPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtUser.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbAuthentification.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbServers.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbDatabase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mainLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblAuthentication)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblUser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblRememberPassword)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblServer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutBrowse)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblDatabase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOptions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutCancel)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
