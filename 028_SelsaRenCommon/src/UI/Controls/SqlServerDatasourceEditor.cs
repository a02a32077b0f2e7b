/*
 * Lets a user choose a SQL Server instance, an authentication mode, credentials and a database,
 * and turns those choices into connection settings. The server combo is bound to one list that
 * holds saved recent servers and local instances, shown in two groups, with a remove button on
 * each recent row. Changing the server clears the credentials and the database list and loads that
 * server's saved timeouts. The database list is filled only on demand, by connecting through the
 * shared Database object with a blank database name. Initialize pushes stored settings into the
 * fields, and FillDbInfo, CheckConnection and SaveOptions read them back out. The initializing
 * flag and temporary handler detaching stop these programmatic loads from clearing fields or
 * marking the control dirty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.ComponentModel;

using SelsaRen.Common.Settings;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common;

using Janus.Windows.GridEX;
using Janus.Windows.EditControls;
using SelsaRen.Common.Metro;

using AxUserControl = SelsaRen.Common.UI.Controls.AxUserControl;
using GuiStrings = SelsaRen.Common.UI.Properties.GuiStrings;

namespace SelsaRen.Common.UI.Controls
{
	internal partial class SqlServerDatasourceEditor : AxUserControl
	{
		#region Fields

		/// <summary>
		/// While false, a server selection keeps the current user, password and database. OnLoad
		/// lowers it while it selects the server that was already typed, so credentials pushed in
		/// by Initialize survive the first data binding.
		/// </summary>
		private bool canClearCredentials = true;

		/// <summary>
		/// Text of the database entry that stands for "no explicit database". DatabaseName maps
		/// this entry back to an empty string.
		/// </summary>
		private const string DefaultDB = "<default>";

		/// <summary>
		/// Pseudo-entry that sits at index 0 of a fully loaded database list. Selecting it reloads
		/// the list.
		/// </summary>
		private readonly Janus.Windows.EditControls.UIComboBoxItem cbiRefreshDBs;

		/// <summary>
		/// Entry for the server's default database. It is shown when no database name is set and
		/// sits at index 1 after a full refresh.
		/// </summary>
		private readonly Janus.Windows.EditControls.UIComboBoxItem cbiDefaultDB;

		/// <summary>
		/// One Database instance is reused by CheckConnection and RefreshDatabases. Its
		/// DatabaseInfo is overwritten by FillDbInfo before each use, and both callers close the
		/// connection in a finally block.
		/// </summary>
		private readonly SelsaRen.Common.Db.Database db = new SelsaRen.Common.Db.Database();

		/// <summary>
		/// Placeholder shown in the password box while the real stored password sits in the
		/// password field, so the stored value never appears in the edit control.
		/// </summary>
		private const string shadowPwd = "****************";

		/// <summary>
		/// Compared case-insensitively by IsSystemDb so that these databases are drawn in italics
		/// in the list.
		/// </summary>
		private readonly string[] systemDbNames = new string[] { "master", "model", "msdb", "tempdb" };

		/// <summary>
		/// Row styles for the server drop-down. They are copied from the grid's own styles in the
		/// constructor and recoloured there, because the grid must exist before they can be built.
		/// </summary>
		private readonly GridEXFormatStyle m_groupHeaderStyle;
		private readonly GridEXFormatStyle m_hoverStyle;

		/// <summary>
		/// While true, SetDirty does nothing. The constructor and Initialize raise it so that their
		/// property writes do not mark the control as changed.
		/// </summary>
		private bool initializing = false;

		/// <summary>
		/// Set by edtPassword_TextChanged and reset by the Password setter. While false, Password
		/// returns the stored password rather than the placeholder text in the box.
		/// </summary>
		private bool isPasswordModified = false;

		/// <summary>
		/// Not shown anywhere in the UI. It is only carried through the Pooling property into
		/// FillDbInfo.
		/// </summary>
		private bool pooling = false;

		private bool encrypt = false;

		private bool m_showSysteDatabases = true;
		
		private bool isServerOnly = false;

		/// <summary>
		/// The drop-down row under the mouse. It is kept so that DropDownList_FormattingRow can
		/// give that row the hover style and so the previous row can be reformatted when the mouse
		/// moves on.
		/// </summary>
		private GridEXRow hoverRow;

		/// <summary>
		/// Holds the password supplied through the Password setter. It is cleared when the server
		/// changes with credential clearing on.
		/// </summary>
		private string password = string.Empty;

		/// <summary>
		/// Both timeouts are copied from the selected saved server in cmbServers_ValueChanged,
		/// edited through the options dialog, and written back by SaveOptions.
		/// </summary>
		private int connectionTimeout;

		private int executionTimeout;

		/// <summary>
		/// Data source of the server combo. It holds saved servers, with Local false, and local
		/// instances, with Local true. Only the entries with Local false are ever removed again.
		/// </summary>
		private readonly BindingList<ServerInfo2> m_listServers = new BindingList<ServerInfo2>();

		/// <summary>
		/// Cached saved list that GetRecentServers fills. Both callers ask for a reload, so each
		/// save starts from the current settings.
		/// </summary>
		private ServerInfo2Collection recentServers;
		
		private string messageBoxCaption = String.Empty;
		
		/// <summary>
		/// Message shown by ValidateUserInput when no database is chosen. Callers can replace it
		/// through PromptChooseDatabase.
		/// </summary>
		private string promptChooseDatabase = GuiStrings.ChooseDatabase;

		#endregion Fields

		/// <summary>
		/// Builds the control with "(local)" typed as the server, Windows authentication chosen,
		/// and default timeouts of 15 and 7200.
		/// </summary>
		public SqlServerDatasourceEditor()
		{
			// Raised first so that the handlers fired by the selections below do not call
			// SetDirty.
			this.initializing = true;
			// The two database pseudo-items are readonly and are reused by reference in identity
			// checks, so they are created once here.
			this.cbiDefaultDB = new Janus.Windows.EditControls.UIComboBoxItem(DefaultDB, DefaultDB);
			this.cbiRefreshDBs = new Janus.Windows.EditControls.UIComboBoxItem(GuiStrings.RefreshDatabases, GuiStrings.RefreshDatabases);

			this.InitializeComponent();

			this.m_groupHeaderStyle = new GridEXFormatStyle(this.cmbServers.DropDownList.RowFormatStyle);
			this.m_groupHeaderStyle.BackColor = MetroColorScheme.Back;
			this.m_groupHeaderStyle.ForeColor = MetroColorScheme.DisabledFore;
			this.m_hoverStyle = new GridEXFormatStyle(this.cmbServers.DropDownList.SelectedFormatStyle);
			this.m_hoverStyle.ForeColor = MetroColorScheme.SelectedFore;
			this.m_hoverStyle.BackColor = MetroColorScheme.MouseOver;

			// The drop-down grid exists only after InitializeComponent, so its mouse, click and
			// custom-drawing hooks are attached here rather than in the designer. Group captions
			// are drawn by DropDownList_DrawGridArea.
			this.cmbServers.DropDown += new EventHandler(this.cmbServers_DropDown);
			this.cmbServers.DropDownList.MouseMove += new MouseEventHandler(this.DropDownList_MouseMove);
			this.cmbServers.DropDownList.Click += new EventHandler(this.DropDownList_Click);
			this.cmbServers.DropDownList.DrawGridArea += new DrawGridAreaEventHandler(DropDownList_DrawGridArea);
			this.cmbServers.DropDownList.OwnerDrawnAreas = GridEXOwnerDrawnArea.GroupCaption;

			this.cmbServers.Text = "(local)";

			// Selecting index 0, Windows, fires cmbAuthentification_SelectedIndexChanged. That
			// handler disables the user and password fields for the initial state.
			if (this.cmbAuthentification.Items.Count > 0)
			{
				this.cmbAuthentification.SelectedIndex = 0;
			}

			this.connectionTimeout = 15;
			this.executionTimeout = 7200;
			this.encrypt = false;

			this.initializing = false;
		}

		#region Events

		/// <summary>
		/// Raised on every server value change, including the one OnLoad makes while credentials
		/// are kept.
		/// </summary>
		public event EventHandler ServerChanged;

		/// <summary>
		/// Raised only when the options dialog is confirmed with at least one value changed.
		/// </summary>
		public event EventHandler ServerOptionsChanged;

		#endregion Events

		#region Properties

		/// <summary>
		/// The remaining Enabled, Visible and Caption properties forward directly to the matching
		/// designer control.
		/// </summary>
		public bool AuthenticationFieldEnabled
		{
			get
			{
				return cmbAuthentification.Enabled;
			}
			set
			{
				this.cmbAuthentification.Enabled = value;
			}
		}

		public bool DatabaseFieldEnabled
		{
			get
			{
				return this.cmbDatabase.Enabled;
			}
			set
			{
				this.cmbDatabase.Enabled = value;
			}
		}
				
		public bool ShowSystemDatabases
		{
			get
			{
				return this.m_showSysteDatabases;
			}
			set
			{
				this.m_showSysteDatabases = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Encrypt
		{
			get
			{
				return this.encrypt;
			}
			set
			{
				this.encrypt = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IntergratedSecurity
		{
			get
			{
				return this.cmbAuthentification.SelectedIndex == 0;
			}
			set
			{
				this.cmbAuthentification.SelectedIndex = value ? 0 : 1;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsServerOnly
		{
			get
			{
				return this.isServerOnly;
			}
			set
			{
				this.isServerOnly = value;
				this.lblDatabase.Visible = !value;
				this.cmbDatabase.Visible = !value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool Pooling
		{
			get
			{
				return this.pooling;
			}
			set
			{
				this.pooling = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool RememberPassword
		{
			get
			{
				return this.chkRememberPassword.Checked;
			}
			set
			{
				this.chkRememberPassword.Checked = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool RememberPasswordVisible
		{
			get
			{
				return this.chkRememberPassword.Visible;
			}
			set
			{
				this.chkRememberPassword.Visible = value;
			}
		}

		/// <summary>
		/// The browse button is enabled or disabled together with the server combo, so a disabled
		/// server field cannot be changed through the dialog either.
		/// </summary>
		public bool ServerFieldEnabled
		{
			get
			{
				return this.cmbServers.Enabled;
			}
			set
			{
				this.cmbServers.Enabled = value;
				this.btnBrowse.Enabled = value;
			}
		}

		public bool ShowOptionsLink
		{
			get
			{
				return this.btnOptions.Visible;
			}
			set
			{
				this.btnOptions.Visible = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string AuthenticationCaption
		{
			get
			{
				return this.lblAuthentication.Text;
			}
			set
			{
				this.lblAuthentication.Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string DatabaseName
		{
			// The default entry maps back to an empty string, so a setter call with "" or null
			// round-trips to "".
			get
			{
				if ( this.cmbDatabase.SelectedItem == this.cbiDefaultDB )
				{
					return string.Empty;
				}
				return this.cmbDatabase.Text;
			}
			set
			{
				// Replaces the whole list with one entry and selects it. An empty or blank name,
				// for example "  ", becomes the default entry. Any other name becomes a single
				// item that is styled as a system database when it matches one.
				string dbName = TrimText( value );

				this.cmbDatabase.Items.Clear();

				if ( String.IsNullOrEmpty( dbName ) )
				{
					this.cmbDatabase.Items.Add( this.cbiDefaultDB );
				}
				else
				{
					AddDb( dbName );
				}

				this.cmbDatabase.SelectedIndex = 0;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string DatabaseNameCaption
		{
			get
			{
				return this.lblDatabase.Text;
			}
			set
			{
				this.lblDatabase.Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string Password
		{
			// Until the user types in the box, the stored password is returned, not the
			// placeholder. For example, after Password = "abc" the box shows the asterisks but the
			// getter still returns "abc".
			get
			{
				if ( !this.isPasswordModified )
				{
					return this.password;
				}
				return this.edtPassword.Text;
			}
			set
			{
				// Writing the box text fires edtPassword_TextChanged, which sets
				// isPasswordModified and clears the database list. The flag must be reset after
				// that write, so the order of these lines matters.
				this.password = value;
				this.edtPassword.Text = String.IsNullOrEmpty( value ) ? String.Empty : shadowPwd;
				this.isPasswordModified = false;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string PasswordCaption
		{
			get
			{
				return this.lblPassword.Text;
			}
			set
			{
				this.lblPassword.Text = value;
			}
		}

		public string PromptChooseDatabase
		{
			get
			{
				return this.promptChooseDatabase;
			}
			set
			{
				this.promptChooseDatabase = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string RememberPasswordText
		{
			get
			{
				return this.chkRememberPassword.Text;
			}
			set
			{
				this.chkRememberPassword.Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string ServerName
		{
			// A matched list item supplies its ServerName. Typed text that matches no item is
			// returned trimmed.
			get
			{
				ServerInfo2 curSrv = this.SelectedServer;
				if ( curSrv != null )
				{
					return curSrv.ServerName;
				}
				return this.GetServerName();
			}
			set
			{
				// Null or empty input leaves the current server unchanged. A name that matches a
				// saved, non-local entry selects that entry. Any other name is shown as free text
				// with no selection. Before OnLoad binds the data source, FindServerItem finds
				// nothing, so the text path is always taken.
				if ( String.IsNullOrEmpty( value ) )
				{
					return;
				}
				string text = value.Trim();
				ServerInfo2 srv = this.FindServerItem( text );
				if ( srv == null )
				{ 
					this.cmbServers.SelectedItem = null;
					this.cmbServers.Text = value;
				}
				else
				{
					this.cmbServers.SelectedItem = srv;
				}
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string ServerNameCaption
		{
			get
			{
				return this.lblServer.Text;
			}
			set
			{
				this.lblServer.Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string SQLAuthCaption
		{
			get
			{
				// Positional, like WinAuthCaption. Index 1 is the SQL Server entry.
				return this.cmbAuthentification.Items[1].Text;
			}
			set
			{
				this.cmbAuthentification.Items[1].Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string UserName
		{
			get
			{
				return this.edtUser.Text.Trim();
			}
			set
			{
				this.edtUser.Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string UserNameCaption
		{
			get
			{
				return this.lblUser.Text;
			}
			set
			{
				this.lblUser.Text = value;
			}
		}

		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public string WinAuthCaption
		{
			get
			{
				return this.cmbAuthentification.Items[0].Text;
			}
			set
			{
				this.cmbAuthentification.Items[0].Text = value;
			}
		}

		internal int ConnectionTimeout
		{
			get
			{
				return this.connectionTimeout;
			}
			set
			{
				this.connectionTimeout = value;
			}
		}

		/// <summary>
		/// Height the database row needs, the combo plus its top and bottom margins.
		/// </summary>
		internal int DatabasePanelHeight
		{
			get
			{
				return this.cmbDatabase.Height + this.cmbDatabase.Margin.Vertical;
			}
		}

		internal int ExecutionTimeout
		{
			get
			{
				return this.executionTimeout;
			}
			set
			{
				this.executionTimeout = value;
			}
		}

		/// <summary>
		/// Null when the server text was typed and matches no list item.
		/// </summary>
		internal ServerInfo2 SelectedServer
		{
			get
			{
				return this.cmbServers.SelectedItem as ServerInfo2;
			}
		}

		#endregion Properties

        #region Methods

        /// <summary>
        /// Connects with the current field values and reports the outcome. A server version below
        /// 70 or any exception shows a warning and returns false. The connection is closed in every
        /// case.
        /// </summary>
        public bool CheckConnection()
        {
            try
            {
                this.FillDbInfo();

                if (isServerOnly)
                {
                    db.DatabaseInfo.DatabaseName = string.Empty;
                }

                this.db.Connect();

                if (this.db.DBVersion < 70)
                {
                    MetroMessage.Warning(String.Format(GuiStrings.DatabaseCompatibilityTooLow, this.db.DBVersion), MessageBoxButtons.OK);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Builds, for example, "Cannot connect to database 'Sales' on server 'HOST'."
                // followed by a blank line and the exception text. The database part is left out
                // when no database name is set.
                StringBuilder message = new StringBuilder("Cannot connect to ");
                if (!String.IsNullOrEmpty(this.db.DatabaseInfo.DatabaseName))
                {
                    message.AppendFormat("database '{0}' on server ", this.db.DatabaseInfo.DatabaseName);
                }
                message.AppendFormat("'{0}'.", this.db.DatabaseInfo.ServerName);
                message.AppendLine();
                message.AppendLine();
                message.Append(ex.Message);
                MetroMessage.Warning(message.ToString(), MessageBoxButtons.OK);
                return false;
            }
            finally
            {
                this.db.CloseConnection();
            }
        }
		
		/// <summary>
		/// Loads stored connection settings into the fields without marking the control dirty and
		/// without the server change wiping them.
		/// </summary>
		public void Initialize(IDatabaseInfo dbInfo, bool dbInfoIsCorrect, bool doPopulate)
		{
			this.initializing = true;
			try
			{
                //set the connection databse info to the SQL databse controls
                this.cmbServers.ValueChanged -= new EventHandler(this.cmbServers_ValueChanged);	

				//ServerName is set from dbInfo only if it is not a snapshot
				if ( string.IsNullOrEmpty( dbInfo.SnapshotFilename ) && !string.IsNullOrEmpty( dbInfo.ServerName ) )
				{
					this.ServerName = dbInfo.ServerName;
				}
				
				// The order matters. Setting the authentication mode and the user both fire
				// handlers that clear the database list, and setting the user also blanks the
				// password box. So Password and DatabaseName must come after them.
				this.IntergratedSecurity = dbInfo.TrustedConnection;
				this.UserName = dbInfo.Login;
				this.RememberPassword = dbInfo.StoreEncryptedPassword;
				this.Password = dbInfo.Password;
				this.DatabaseName = dbInfo.DatabaseName;
			}
			finally
			{
				this.cmbServers.ValueChanged += new EventHandler( this.cmbServers_ValueChanged );
				this.initializing = false;
			}
		}

		/// <summary>
		/// Reloads the saved servers from settings while keeping the local instances in place. With
		/// keepSelectedServer set, it restores the previous choice: the old typed text, the old
		/// server name as text if it is no longer saved, or the matching new entry.
		/// </summary>
		public void RefreshServerList(bool keepSelectedServer)
		{
			ServerInfo2 curSrv = this.SelectedServer;
			string curSrvName = this.cmbServers.Text;

			//Remove old items
			for ( int i = this.m_listServers.Count - 1; i >= 0; i-- )
			{
				if ( !this.m_listServers[i].Local )
				{
					this.m_listServers.RemoveAt( i );
				}
			}

			//Load all from the settings
			foreach ( ServerInfo2 info in ServerInfo2Collection.LoadServerList( true ) )
			{
				this.m_listServers.Add( info );
			}

			//Reselect server name
			if ( keepSelectedServer )
			{
				if ( curSrv == null )
				{
					this.cmbServers.Text = curSrvName;
					return;
				}
				ServerInfo2 srv = this.FindServerItem( curSrv.ServerName );
				if ( srv == null )
				{
					this.cmbServers.Text = curSrv.ServerName;
					return;
				}
				this.cmbServers.Value = srv;
			}
		}

		/// <summary>
		/// Saves the current server's timeouts and encryption flag into the stored recent list,
		/// moves that entry to the top, and writes the list back.
		/// </summary>
		public void SaveOptions()
		{
			ServerInfo2Collection recentServers = this.GetRecentServers( true );
			ServerInfo2 recentSrv = recentServers.GetOrCreate( this.ServerName );
			recentSrv.Timeout = this.ConnectionTimeout;
			recentSrv.ExecuptionTimeout = this.ExecutionTimeout;
			recentSrv.EncryptConnection = this.Encrypt;
			recentServers.AddToTop( recentSrv );
			recentServers.SaveServerList();
		}
		
		/// <summary>
		/// Checks the server, then the user name when SQL Server authentication is selected, then
		/// the database unless the control is in server-only mode. It stops at the first failure.
		/// In silent mode it only returns false; otherwise it warns and focuses the field.
		/// </summary>
		public bool ValidateUserInput( bool silentMode )
		{
			if ( string.IsNullOrEmpty( this.ServerName ) )
			{
				if ( !silentMode )
				{
					MetroMessage.Warning( GuiStrings.ChooseServer, MessageBoxButtons.OK );
					this.cmbServers.Focus();
				}
				return false;
			}
			if ( !this.IntergratedSecurity && string.IsNullOrEmpty( this.UserName ) )
			{
				if ( !silentMode )
				{
					MetroMessage.Warning( GuiStrings.InputUserName, MessageBoxButtons.OK );
					this.edtUser.Focus();
				}
				return false;
			}
			// The default entry's text is not empty, so choosing it passes this check. Only an
			// empty list, for example right after the credentials changed, fails here.
			if ( !this.isServerOnly && string.IsNullOrEmpty( this.cmbDatabase.Text ) )
			{
				if ( !silentMode )
				{
					MetroMessage.Warning( this.promptChooseDatabase, MessageBoxButtons.OK );
					this.cmbDatabase.Focus();
				}
				return false;
			}
			return true;
		}

		protected override void ApplyUILanguage()
		{
			base.ApplyUILanguage();
			this.lblServer.Text = GuiStrings.Server;
			this.lblAuthentication.Text = GuiStrings.AuthenticationLabel;
			this.lblDatabase.Text = GuiStrings.Database;
			this.WinAuthCaption = GuiStrings.WindowsAuthentication;
			this.SQLAuthCaption = GuiStrings.SqlServerAuthentication;
		}

		/// <summary>
		/// Fills the server list only at run time. Saved servers come first, then the local
		/// instances, and then the list is bound to the combo.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			if ( this.DesignMode )
			{
				return;
			}

			this.cmbServers.SizeChanged += new EventHandler(this.cmbServers_SizeChanged);

			foreach ( ServerInfo2 info in ServerInfo2Collection.LoadServerList( true ) )
			{
				this.m_listServers.Add( info );
			}
			foreach ( string server in SqlCommon.GetLocalSQLServers() )
			{
				ServerInfo2 sinfo = new ServerInfo2( server );
				sinfo.Local = true;
				this.m_listServers.Add( sinfo );
			}

			this.cmbServers_SizeChanged( this, EventArgs.Empty );

			this.cmbServers.DataSource = this.m_listServers;
			// The drop-down layout is expected to contain columns named "Remove" and "Name". The
			// click, formatting and sizing handlers below look them up by these names.
			this.cmbServers.DropDownList.Columns["Remove"].Image = Properties.Resources.Delete_small;
			this.cmbServers.DropDownList.FormattingRow += new RowLoadEventHandler(this.DropDownList_FormattingRow);
			this.cmbServers.DropDownList.SizeChanged += new EventHandler(this.DropDownList_SizeChanged);
			this.cmbServers.ValueMember = "ID";
			this.cmbServers.DropDownList.AutoSize = true;

			//Set selected server
			if ( !string.IsNullOrEmpty( this.cmbServers.Text ) )
			{
				ServerInfo2 srv = this.FindServerItem( this.cmbServers.Text );
				if ( srv != null )
				{
					try
					{
						this.canClearCredentials = false;
						this.cmbServers.Value = srv;
					}
					finally
					{
						this.canClearCredentials = true;
					}
				}
			}
		}

		/// <summary>
		/// Suppressed while initializing, so only user edits mark the control as changed.
		/// </summary>
		protected override void SetDirty()
		{
			if ( !this.initializing )
			{
				base.SetDirty();
			}
		}

		/// <summary>
		/// Draws the group caption as a single line of grey text. Setting Handled stops the grid
		/// from also drawing its own caption.
		/// </summary>
		private static void DropDownList_DrawGridArea( object sender, DrawGridAreaEventArgs e )
		{
			OwnerDrawnArea area = e.GridArea;
			if ( area == OwnerDrawnArea.GroupCaption )
			{
				TextFormatFlags textFlags = TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
				TextRenderer.DrawText( e.Graphics, e.Row.GroupCaption, e.Font, e.Bounds, SystemColors.GrayText, textFlags );
				e.Handled = true;
			}
		}

		private static string TrimText( string text )
		{
			if ( String.IsNullOrEmpty( text ) )
			{
				return String.Empty;
			}
			return text.Trim();
		}

		/// <summary>
		/// Adds one database entry and returns it so that RefreshDatabases can remember which entry
		/// to reselect. System databases get italic, lighter text.
		/// </summary>
		private UIComboBoxItem AddDb( string databaseName )
		{
			UIComboBoxItem cbi = new UIComboBoxItem( databaseName, databaseName );
			if ( this.IsSystemDb( databaseName ) )
			{
				cbi.FormatStyle.FontItalic = Janus.Windows.UI.TriState.True;
				cbi.FormatStyle.ForeColor = MetroColorScheme.ForeLight;
			}
			cmbDatabase.Items.Add( cbi );
			return cbi;
		}

		/// <summary>
		/// Shows the server management dialog. On OK with a result, the server is added to the list
		/// if it is missing and then selected. That selection goes through cmbServers_ValueChanged
		/// and so clears the credentials.
		/// </summary>
		private void btnBrowse_Click( object sender, EventArgs e )
		{
			using ( SqlServerManagementForm sqlBrowseForm = new SqlServerManagementForm() )
			{
				if ( sqlBrowseForm.ShowDialog( this ) != System.Windows.Forms.DialogResult.OK )
				{
					return;
				}
				ServerInfo2 resultServer = sqlBrowseForm.SelectedServer;
				if ( resultServer != null )
				{
					if ( !this.m_listServers.Contains( resultServer ) )
					{
						this.m_listServers.Add( resultServer );
					}
					this.cmbServers.Value = resultServer;
				}
			}
		}

		/// <summary>
		/// Any change of authentication makes the database list stale, so the list is emptied. The
		/// user, password and remember fields are enabled only for SQL Server authentication, which
		/// is any index above 0.
		/// </summary>
		private void cmbAuthentification_SelectedIndexChanged( object sender, EventArgs e )
		{
			cmbDatabase.Items.Clear();
			bool state = (this.cmbAuthentification.SelectedIndex > 0);
			this.lblUser.Enabled = state;
			this.lblPassword.Enabled = state;
			this.edtUser.Enabled = state;
			this.edtPassword.Enabled = state;
			this.chkRememberPassword.Enabled = state;
			this.SetDirty();
		}

		private void cmbDatabase_DroppingDown( object sender, System.ComponentModel.CancelEventArgs e )
		{
			this.TryToRefreshDatabases();
		}

		/// <summary>
		/// Choosing the refresh entry reloads the list at once. RefreshDatabases then replaces the
		/// selection itself.
		/// </summary>
		private void cmbDatabase_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( this.cbiRefreshDBs == this.cmbDatabase.SelectedItem )
			{
				this.RefreshDatabases();
			}
			this.SetDirty();
		}

		/// <summary>
		/// If the text was typed rather than picked, the matching saved entry is selected first, so
		/// the open list shows the current server highlighted.
		/// </summary>
		private void cmbServers_DropDown( object sender, EventArgs e )
		{
			if ( this.cmbServers.SelectedItem == null )
			{
				ServerInfo2 curSrv = this.FindServerItem( this.GetServerName() );
				if ( curSrv != null )
				{
					this.cmbServers.SelectedItem = curSrv;
				}
			}
			this.cmbServers.DropDownList.Refresh();
			this.cmbServers.DropDownList.AutoSizeColumns();
		}

		private void cmbServers_SizeChanged( object sender, EventArgs e )
		{
			this.btnBrowse.Height = this.cmbServers.Height;
		}

		/// <summary>
		/// A server change makes the credentials and the database list stale. The text handlers are
		/// detached while the boxes are cleared, so the clearing does not cascade into their own
		/// clearing and flag logic. The stored password is wiped too, so Password returns ""
		/// whether or not the box was edited.
		/// </summary>
		private void cmbServers_ValueChanged( object sender, EventArgs e )
		{
			if ( this.canClearCredentials )
			{
				this.edtUser.TextChanged -= new EventHandler( this.edtUser_TextChanged );
				this.edtUser.Text = String.Empty;
				this.edtUser.TextChanged += new EventHandler( this.edtUser_TextChanged );

				this.edtPassword.TextChanged -= new EventHandler( this.edtPassword_TextChanged );
				this.edtPassword.Text = String.Empty;
				this.password = String.Empty;
				this.edtPassword.TextChanged += new EventHandler( this.edtPassword_TextChanged );

				this.DatabaseName = null;
			}

			this.OnServerShanged();

			// Typed servers with no list entry keep the current timeouts and encryption flag.
			ServerInfo2 recentSrv = this.SelectedServer;
			if ( this.SelectedServer != null )
			{
				this.ConnectionTimeout = recentSrv.Timeout;
				this.ExecutionTimeout = recentSrv.ExecuptionTimeout;
				this.Encrypt = recentSrv.EncryptConnection;
			}

			this.SetDirty();
		}
		/// <summary>
		/// Deletes a recent server when the click falls inside its Remove cell. The cursor is
		/// converted to drop-down coordinates first, because RowPositionFromPoint and GetCellBounds
		/// work in client space. Local instances are never removed.
		/// </summary>
		private void DropDownList_Click( object sender, EventArgs e )
		{
			GridEXDropDown dropDown = (GridEXDropDown)sender;
			Point key = Cursor.Position;
			key = dropDown.PointToClient( key );
			int res = dropDown.RowPositionFromPoint( key.X, key.Y );
			if ( res < 0 )
			{
				return;
			}
			GridEXRow row = dropDown.GetRow( res );
			if ( row != null && row.RowType == RowType.Record )
			{
                if (dropDown.GetCellBounds(row.Position, dropDown.RootTable.Columns["Remove"]).Contains(key))
                {
					ServerInfo2 info = (ServerInfo2)row.DataRow;
					dropDown.RootTable.Columns["Name"].EditType = EditType.NoEdit;
					dropDown.RootTable.Columns["Name"].Selectable = false;
                    if (!info.Local)
                    {
                        this.RemoveServerFromList(info);
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Group headers are captioned from their group value, true for local instances. Record
		/// rows show the full display name. Local rows lose the remove icon and tooltip, and the
		/// row under the mouse gets the hover style.
		/// </summary>
		private void DropDownList_FormattingRow( object sender, RowLoadEventArgs e )
		{
			if ( e.Row.RowType == RowType.GroupHeader )
			{
				bool isLocal = (bool)e.Row.GroupValue;
				e.Row.GroupCaption = isLocal ? "Local servers" : "Recent servers";
				e.Row.RowStyle = this.m_groupHeaderStyle;
				return;
			}
			if ( e.Row.RowType == RowType.Record )
			{
				ServerInfo2 info = e.Row.DataRow as ServerInfo2;
				if ( info != null )
				{
					e.Row.Cells["Name"].Text = info.DisplayNameFull;
					if ( info.Local )
					{
						e.Row.Cells["Remove"].Image = null;
						e.Row.Cells["Remove"].ToolTipText = "";
					}
					else
					{
						e.Row.Cells["Remove"].ToolTipText = e.Row.Cells["Remove"].Column.HeaderToolTip;
					}

					if ( this.hoverRow != null && this.hoverRow.Position == e.Row.Position )
					{
						e.Row.RowStyle = this.m_hoverStyle;
						return;
					}
					e.Row.RowStyle = null;
				}
			}
		}

		/// <summary>
		/// Tracks the hovered row. When the mouse moves from row A to row B, hoverRow becomes B and
		/// A is reformatted, so it loses the hover style. Then B is reformatted so it gains it. A
		/// move within the same row returns early. A header row or empty space leaves hoverRow
		/// null.
		/// </summary>
		private void DropDownList_MouseMove( object sender, MouseEventArgs e )
		{
			GridEXDropDown dropDown = (GridEXDropDown)sender;
			if ( !dropDown.Visible )
			{
				return;
			}
			int curPos = dropDown.RowPositionFromPoint();
			GridEXRow curRow;
			if ( curPos >= 0 && curPos <= dropDown.LastVisibleRow( true ) )
			{
				curRow = dropDown.GetRow( curPos );
			}
			else
			{
				curRow = null;
			}

			if ( this.hoverRow != null )
			{
				if ( curRow != this.hoverRow )
				{
					GridEXRow oldRow = this.hoverRow;
					this.hoverRow = curRow;
					oldRow.Format();
				}
				else
				{
					return;
				}
			}
			else
			{
				this.hoverRow = curRow;
			}
			if ( this.hoverRow != null && this.hoverRow.RowType == RowType.Record )
			{
				this.hoverRow.Format();
				return;
			}
			this.hoverRow = null;
		}

		/// <summary>
		/// Gives any spare drop-down width to the Name column. For example, a client width of 400
		/// with a group indent of 20 and visible columns of 250 and 30 gives 300 fixed, so Name
		/// grows by 100. When the drop-down is narrower than the columns, nothing shrinks.
		/// </summary>
		private void DropDownList_SizeChanged( object sender, EventArgs e )
		{
			if ( this.cmbServers.DropDownList.RootTable == null )
			{
				return;
			}
			int fixedWith = this.cmbServers.DropDownList.GroupIndent;
			foreach ( GridEXColumn column in this.cmbServers.DropDownList.RootTable.Columns )
			{
				if ( column.Visible )
				{
					fixedWith += column.Width;
				}
			}
			if ( this.cmbServers.DropDownList.ClientRectangle.Width > fixedWith )
			{
				this.cmbServers.DropDownList.RootTable.Columns["Name"].Width +=
					this.cmbServers.DropDownList.ClientRectangle.Width - fixedWith;
			}
		}

		private void edtPassword_Enter( object sender, EventArgs e )
		{
			this.edtPassword.SelectAll();
		}

		/// <summary>
		/// A user edit means the real text must be returned from now on, and a new password makes
		/// the loaded database list stale.
		/// </summary>
		private void edtPassword_TextChanged( object sender, EventArgs e )
		{
			this.isPasswordModified = true;
			this.cmbDatabase.Items.Clear();
			this.SetDirty();
		}

		/// <summary>
		/// A new user name invalidates the password and the database list. Blanking the box also
		/// runs edtPassword_TextChanged.
		/// </summary>
		private void edtUser_TextChanged( object sender, EventArgs e )
		{
			this.edtPassword.Text = string.Empty;
			this.cmbDatabase.Items.Clear();
			this.SetDirty();
		}

		private void FillDbInfo()
		{
			this.FillDbInfo(this.db.DatabaseInfo);
		}

		/// <summary>
		/// Copies the field values into the given connection settings. Login and password are
		/// written only for SQL Server authentication; otherwise the fields already in dbi stay
		/// untouched.
		/// </summary>
		private void FillDbInfo(IDatabaseInfo dbi)
		{
			dbi.SourceType = DataSourceType.Database;
			dbi.ServerName = this.ServerName;
			if (this.IsServerOnly)
			{
				dbi.DatabaseName = string.Empty;
			}
			else
			{
				dbi.DatabaseName = this.DatabaseName;
			}
			dbi.TrustedConnection = this.IntergratedSecurity;
			if (!dbi.TrustedConnection)
			{
				dbi.Login = this.UserName;
				dbi.Password = this.Password;
			}
			dbi.Pooling = this.pooling;
			dbi.Timeout = (uint)this.ConnectionTimeout;
			dbi.ExecutionTimeout = this.ExecutionTimeout;
			dbi.Encrypt = this.Encrypt;
		}

		/// <summary>
		/// Matches only saved (non-local) entries, comparing the trimmed name with
		/// ServerInfo.ServerNamesAreEqual. It returns null while no data source is bound.
		/// </summary>
		private ServerInfo2 FindServerItem( string serverName )
		{
			IEnumerable list = this.cmbServers.DataSource as IEnumerable;
			if ( list == null )
			{
				return null;
			}
			serverName = serverName.Trim();
			foreach ( ServerInfo2 curSrv in list )
			{
				if ( !curSrv.Local && ServerInfo.ServerNamesAreEqual( serverName, curSrv.ServerName ) )
				{
					return curSrv;
				}
			}
			return null;
		}

		private ServerInfo2Collection GetRecentServers( bool reload )
		{
			if ( reload || this.recentServers == null )
			{
				this.recentServers = ServerInfo2Collection.LoadServerList( true );
			}
			return this.recentServers;
		}

		private string GetServerName()
		{
			return this.cmbServers.Text.Trim();
		}

		/// <summary>
		/// For example, "MASTER" and "tempdb" both count as system databases.
		/// </summary>
		private bool IsSystemDb( string name )
		{
			foreach ( string curName in this.systemDbNames )
			{
				if ( string.Compare( curName, name, StringComparison.OrdinalIgnoreCase ) == 0 ) 
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Opens the connection options dialog with the current values. On OK it copies the values
		/// back and raises ServerOptionsChanged only if at least one of them differed.
		/// </summary>
		private void lblOptions_Click( object sender, EventArgs e )
		{
			using ( SqlConnectionOptionsForm dia = new SqlConnectionOptionsForm() )
			{
				dia.ConnectionTimeout = this.ConnectionTimeout;
				dia.ExecutionTimeout = this.ExecutionTimeout;
				dia.EncryptConnection = this.Encrypt;
				if ( DialogResult.OK == dia.ShowDialog( this ) )
				{
					bool defChanged = false;
					if ( this.ConnectionTimeout != dia.ConnectionTimeout ||
						this.ExecutionTimeout != dia.ExecutionTimeout ||
						this.Encrypt != dia.EncryptConnection )
						defChanged = true;

					this.ConnectionTimeout = dia.ConnectionTimeout;
					this.ExecutionTimeout = dia.ExecutionTimeout;
					this.Encrypt = dia.EncryptConnection;

					if ( defChanged )
						this.OnServerOptionsChanged();
				}
			}
		}		

		/// <summary>
		/// Restores a usable list after a failed refresh: just the previous entry, or the default
		/// entry when there was none or when the previous one was the refresh item.
		/// </summary>
		private void OnRefreshDatabasesError( UIComboBoxItem selectedItem )
		{
			if ( selectedItem == null || selectedItem == this.cbiRefreshDBs )
			{
				selectedItem = this.cbiDefaultDB;
			}
			this.cmbDatabase.Items.Clear();
			this.cmbDatabase.Items.Add( selectedItem );
			this.cmbDatabase.SelectedIndex = 0;
		}

		private void OnServerOptionsChanged()
		{
			if ( this.ServerOptionsChanged != null )
			{
				this.ServerOptionsChanged( this, EventArgs.Empty );
			}
		}

		private void OnServerShanged()
		{
			if ( this.ServerChanged != null )
			{
				this.ServerChanged( this, EventArgs.Empty );
			}
		}
		
		/// <summary>
		/// Reconnects and rebuilds the database list while trying to keep the previous choice. Any
		/// failure falls back to OnRefreshDatabasesError.
		/// </summary>
		private void RefreshDatabases()
		{
			using ( new WaitingOperation( this ) )
			{
				UIComboBoxItem prevDb = this.cmbDatabase.SelectedItem;

				this.FillDbInfo();
				this.cmbDatabase.Items.Clear();
				string dbName = this.db.DatabaseInfo.DatabaseName;
				bool error = false;

				try
				{
					// Connects with a blank database name so that listing works even when the
					// chosen database is missing. The chosen name is restored in finally so that
					// the settings keep it.
					this.db.DatabaseInfo.DatabaseName = string.Empty;
					this.db.Connect();
				}
				catch(Exception ex)
				{
					MetroMessage.Warning( string.Format( GuiStrings.CannotConnectTo, ServerName, ex.Message ), MessageBoxButtons.OK );
					error = true;
					return;
				}
				finally
				{
					this.db.DatabaseInfo.DatabaseName = dbName;
					if (error)
					{
						this.OnRefreshDatabasesError( prevDb );
					}
				}

				try
				{
					DBName[] dbNames = db.GetDatabasesList( this.ShowSystemDatabases ).ConvertAll( name => new DBName( name, 0 ) ).ToArray();

					// The names are added in sorted order. Sorting is then switched off so that
					// the refresh and default entries can be inserted at the top and stay there.
					this.cmbDatabase.Sorted = true;

					UIComboBoxItem selectedDb = null;
					foreach ( DBName db in dbNames )
					{
						UIComboBoxItem cbi = AddDb(db.Name);
						if (selectedDb == null && prevDb != null && db.Name == prevDb.Text)
						{
							selectedDb = cbi;
						}
					}

					this.cmbDatabase.Sorted = false;

					this.cmbDatabase.Items.Insert( 0, this.cbiRefreshDBs );
					this.cmbDatabase.Items.Insert( 1, this.cbiDefaultDB );

					if ( this.cmbDatabase.Items.Count > 0 )
					{
						// Choosing the refresh entry selects the default entry at index 1.
						// Otherwise the previously chosen database is reselected by name, and
						// failing that the previous entry object itself.
						if ( this.cbiRefreshDBs == prevDb  )
						{
							//Select first db only if db list is completely refreshed
							if ( this.cmbDatabase.Items.Count > 1 )
							{
								this.cmbDatabase.SelectedIndex = 1;
							}
						}
						else if ( selectedDb != null )
						{
							// Select previous db if exists
							this.cmbDatabase.SelectedItem = selectedDb;
						}
						else
						{
							this.cmbDatabase.SelectedItem = prevDb;
						}
					}
				}
				catch ( SystemException ex )
				{
					MetroMessage.Warning( string.Format( GuiStrings.FailedGetDatabaseList, ex.Message ), MessageBoxButtons.OK );
					error = true;
					return;
				}
				finally
				{
					this.db.CloseConnection();
					if (error)
					{
						this.OnRefreshDatabasesError(prevDb);
					}
				}
			}
		}

		/// <summary>
		/// Removes the server from the drop-down and from the freshly reloaded saved list, then
		/// writes that list back.
		/// </summary>
		private void RemoveServerFromList( ServerInfo2 serverInfo )
		{
            m_listServers.Remove(serverInfo);

            ServerInfo2Collection recentServers = this.GetRecentServers(true);

            if (recentServers.Contains(serverInfo))
            {
                recentServers.Remove(serverInfo);
            }
            recentServers.SaveServerList();
        }

        /// <summary>
        /// Loads databases on first drop-down only. Fewer than 2 entries means the list holds at
        /// most the single entry set by DatabaseName, because a full refresh always adds the
        /// refresh and default entries. Loading also needs a server name and, for SQL Server
        /// authentication, a user name.
        /// </summary>
        private void TryToRefreshDatabases()
		{
			if ( (this.cmbDatabase.Items.Count < 2) && 
				!string.IsNullOrEmpty( this.cmbServers.Text ) && 
				(this.IntergratedSecurity || !string.IsNullOrEmpty( this.UserName )) )
			{
				this.RefreshDatabases();
			}
		}

		#endregion Methods
	}
}
