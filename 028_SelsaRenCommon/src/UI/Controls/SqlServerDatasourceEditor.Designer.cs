namespace SelsaRen.Common.UI.Controls
{
	partial class SqlServerDatasourceEditor
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			Janus.Windows.GridEX.GridEXLayout cmbServers_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SqlServerDatasourceEditor ) );
			Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem1 = new Janus.Windows.EditControls.UIComboBoxItem();
			Janus.Windows.EditControls.UIComboBoxItem uiComboBoxItem2 = new Janus.Windows.EditControls.UIComboBoxItem();
			this.janusSuperTip1 = new Janus.Windows.Common.JanusSuperTip();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.lblServer = new System.Windows.Forms.Label();
			this.cmbServers = new Janus.Windows.GridEX.EditControls.MultiColumnCombo();
			this.cmbDatabase = new Janus.Windows.EditControls.UIComboBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.cmbAuthentification = new Janus.Windows.EditControls.UIComboBox();
			this.chkRememberPassword = new Janus.Windows.EditControls.UICheckBox();
			this.lblAuthentication = new System.Windows.Forms.Label();
			this.edtPassword = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.edtUser = new Janus.Windows.GridEX.EditControls.EditBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.btnOptions = new System.Windows.Forms.Button();
			this.tlpMain.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cmbServers ) ).BeginInit();
			this.SuspendLayout();
			// 
			// janusSuperTip1
			// 
			this.janusSuperTip1.AutoPopDelay = 2000;
			this.janusSuperTip1.ImageList = null;
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 3;
			this.tlpMain.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tlpMain.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent, 100F ) );
			this.tlpMain.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle() );
			this.tlpMain.Controls.Add( this.lblServer, 0, 0 );
			this.tlpMain.Controls.Add( this.cmbServers, 1, 0 );
			this.tlpMain.Controls.Add( this.cmbDatabase, 1, 5 );
			this.tlpMain.Controls.Add( this.btnBrowse, 2, 0 );
			this.tlpMain.Controls.Add( this.lblDatabase, 0, 5 );
			this.tlpMain.Controls.Add( this.cmbAuthentification, 1, 1 );
			this.tlpMain.Controls.Add( this.chkRememberPassword, 1, 4 );
			this.tlpMain.Controls.Add( this.lblAuthentication, 0, 1 );
			this.tlpMain.Controls.Add( this.edtPassword, 1, 3 );
			this.tlpMain.Controls.Add( this.lblUser, 0, 2 );
			this.tlpMain.Controls.Add( this.edtUser, 1, 2 );
			this.tlpMain.Controls.Add( this.lblPassword, 0, 3 );
			this.tlpMain.Controls.Add( this.btnOptions, 2, 5 );
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point( 0, 0 );
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 7;
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle() );
			this.tlpMain.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute, 20F ) );
			this.tlpMain.Size = new System.Drawing.Size( 461, 164 );
			this.tlpMain.TabIndex = 13;
			// 
			// lblServer
			// 
			this.lblServer.AutoSize = true;
			this.lblServer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblServer.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ) );
			this.lblServer.Location = new System.Drawing.Point( 3, 0 );
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size( 87, 28 );
			this.lblServer.TabIndex = 0;
			this.lblServer.Text = "Server:";
			this.lblServer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbServers
			// 
			this.cmbServers.AutoComplete = false;
			cmbServers_DesignTimeLayout.LayoutString = resources.GetString( "cmbServers_DesignTimeLayout.LayoutString" );
			this.cmbServers.DesignTimeLayout = cmbServers_DesignTimeLayout;
			this.cmbServers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbServers.FlatBorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 171 ) ) ) ), ( (int)( ( (byte)( 171 ) ) ) ), ( (int)( ( (byte)( 171 ) ) ) ) );
			this.cmbServers.Location = new System.Drawing.Point( 96, 3 );
			this.cmbServers.Name = "cmbServers";
			this.cmbServers.SelectedIndex = -1;
			this.cmbServers.SelectedItem = null;
			this.cmbServers.Size = new System.Drawing.Size( 330, 22 );
			this.cmbServers.TabIndex = 1;
			this.cmbServers.ValueChanged += new System.EventHandler( this.cmbServers_ValueChanged );
			this.cmbServers.DropDown += new System.EventHandler( this.cmbServers_DropDown );
			this.cmbServers.SizeChanged += new System.EventHandler( this.cmbServers_SizeChanged );
			// 
			// cmbDatabase
			// 
			this.cmbDatabase.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cmbDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmbDatabase.Location = new System.Drawing.Point( 96, 139 );
			this.cmbDatabase.MaxDropDownItems = 10;
			this.cmbDatabase.Name = "cmbDatabase";
			this.cmbDatabase.Size = new System.Drawing.Size( 330, 22 );
			this.cmbDatabase.TabIndex = 11;
			this.cmbDatabase.SelectedIndexChanged += new System.EventHandler( this.cmbDatabase_SelectedIndexChanged );
			this.cmbDatabase.DroppingDown += new System.ComponentModel.CancelEventHandler( this.cmbDatabase_DroppingDown );
			// 
			// btnBrowse
			// 
			this.btnBrowse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnBrowse.BackColor = System.Drawing.Color.White;
			this.btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnBrowse.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 173 ) ) ) ), ( (int)( ( (byte)( 173 ) ) ) ), ( (int)( ( (byte)( 173 ) ) ) ) );
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowse.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ) );
			this.btnBrowse.Image = SelsaRen.Common.UI.Properties.Resources.Server_medium;
			this.btnBrowse.Location = new System.Drawing.Point( 432, 3 );
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size( 26, 22 );
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.UseVisualStyleBackColor = false;
			this.btnBrowse.Click += new System.EventHandler( this.btnBrowse_Click );
			// 
			// lblDatabase
			// 
			this.lblDatabase.AutoSize = true;
			this.lblDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblDatabase.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ) );
			this.lblDatabase.Location = new System.Drawing.Point( 3, 136 );
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size( 87, 28 );
			this.lblDatabase.TabIndex = 10;
			this.lblDatabase.Text = "Database:";
			this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbAuthentification
			// 
			this.tlpMain.SetColumnSpan( this.cmbAuthentification, 2 );
			this.cmbAuthentification.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.cmbAuthentification.Dock = System.Windows.Forms.DockStyle.Fill;
			uiComboBoxItem1.IsSeparator = false;
			uiComboBoxItem1.Text = "Windows";
			uiComboBoxItem2.IsSeparator = false;
			uiComboBoxItem2.Text = "SQL Server";
			this.cmbAuthentification.Items.AddRange( new Janus.Windows.EditControls.UIComboBoxItem[] {
			uiComboBoxItem1,
			uiComboBoxItem2} );
			this.cmbAuthentification.Location = new System.Drawing.Point( 96, 31 );
			this.cmbAuthentification.Margin = new System.Windows.Forms.Padding( 3, 3, 21, 3 );
			this.cmbAuthentification.Name = "cmbAuthentification";
			this.cmbAuthentification.Size = new System.Drawing.Size( 344, 21 );
			this.cmbAuthentification.TabIndex = 4;
			this.cmbAuthentification.SelectedIndexChanged += new System.EventHandler( this.cmbAuthentification_SelectedIndexChanged );
			// 
			// chkRememberPassword
			// 
			this.chkRememberPassword.AutoSize = true;
			this.tlpMain.SetColumnSpan( this.chkRememberPassword, 2 );
			this.chkRememberPassword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chkRememberPassword.Location = new System.Drawing.Point( 113, 114 );
			this.chkRememberPassword.Margin = new System.Windows.Forms.Padding( 20, 3, 3, 3 );
			this.chkRememberPassword.Name = "chkRememberPassword";
			this.chkRememberPassword.Size = new System.Drawing.Size( 345, 19 );
			this.chkRememberPassword.TabIndex = 9;
			this.chkRememberPassword.Text = "Remember password";
			// 
			// lblAuthentication
			// 
			this.lblAuthentication.AutoSize = true;
			this.lblAuthentication.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblAuthentication.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ) );
			this.lblAuthentication.Location = new System.Drawing.Point( 3, 28 );
			this.lblAuthentication.Name = "lblAuthentication";
			this.lblAuthentication.Size = new System.Drawing.Size( 87, 27 );
			this.lblAuthentication.TabIndex = 3;
			this.lblAuthentication.Text = "Authentication:";
			this.lblAuthentication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edtPassword
			// 
			this.tlpMain.SetColumnSpan( this.edtPassword, 2 );
			this.edtPassword.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
			this.edtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edtPassword.FlatBorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 171 ) ) ) ), ( (int)( ( (byte)( 171 ) ) ) ), ( (int)( ( (byte)( 171 ) ) ) ) );
			this.edtPassword.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ) );
			this.edtPassword.Location = new System.Drawing.Point( 113, 86 );
			this.edtPassword.Margin = new System.Windows.Forms.Padding( 20, 3, 35, 3 );
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.PasswordChar = '*';
			this.edtPassword.Size = new System.Drawing.Size( 313, 22 );
			this.edtPassword.TabIndex = 8;
			this.edtPassword.TextChanged += new System.EventHandler( this.edtPassword_TextChanged );
			this.edtPassword.Enter += new System.EventHandler( this.edtPassword_Enter );
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblUser.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ) );
			this.lblUser.Location = new System.Drawing.Point( 20, 55 );
			this.lblUser.Margin = new System.Windows.Forms.Padding( 20, 0, 3, 0 );
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size( 70, 28 );
			this.lblUser.TabIndex = 5;
			this.lblUser.Text = "User:";
			this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// edtUser
			// 
			this.tlpMain.SetColumnSpan( this.edtUser, 2 );
			this.edtUser.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
			this.edtUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edtUser.FlatBorderColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 171 ) ) ) ), ( (int)( ( (byte)( 171 ) ) ) ), ( (int)( ( (byte)( 171 ) ) ) ) );
			this.edtUser.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ) );
			this.edtUser.Location = new System.Drawing.Point( 113, 58 );
			this.edtUser.Margin = new System.Windows.Forms.Padding( 20, 3, 35, 3 );
			this.edtUser.Name = "edtUser";
			this.edtUser.Size = new System.Drawing.Size( 313, 22 );
			this.edtUser.TabIndex = 6;
			this.edtUser.TextChanged += new System.EventHandler( this.edtUser_TextChanged );
			// 
			// lblPassword
			// 
			this.lblPassword.AutoSize = true;
			this.lblPassword.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPassword.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ), ( (int)( ( (byte)( 68 ) ) ) ) );
			this.lblPassword.Location = new System.Drawing.Point( 20, 83 );
			this.lblPassword.Margin = new System.Windows.Forms.Padding( 20, 0, 3, 0 );
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size( 70, 28 );
			this.lblPassword.TabIndex = 7;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnOptions
			// 
			this.btnOptions.AutoSize = true;
			this.btnOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.btnOptions.BackColor = System.Drawing.Color.Transparent;
			this.btnOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnOptions.ForeColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ), ( (int)( ( (byte)( 38 ) ) ) ) );
			this.btnOptions.Image = ( (System.Drawing.Image)( resources.GetObject( "btnOptions.Image" ) ) );
			this.btnOptions.Location = new System.Drawing.Point( 432, 139 );
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Size = new System.Drawing.Size( 26, 22 );
			this.btnOptions.TabIndex = 12;
			this.btnOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnOptions.UseVisualStyleBackColor = false;
			this.btnOptions.Visible = false;
			this.btnOptions.Click += new System.EventHandler( this.lblOptions_Click );
			// 
			// SqlServerDatasourceEditor
			// 
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add( this.tlpMain );
			this.Font = new System.Drawing.Font( "Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.Name = "SqlServerDatasourceEditor";
			this.Size = new System.Drawing.Size( 461, 164 );
			this.tlpMain.ResumeLayout( false );
			this.tlpMain.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cmbServers ) ).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Label lblAuthentication;
		private Janus.Windows.EditControls.UIComboBox cmbAuthentification;
		private System.Windows.Forms.Label lblUser;
		private Janus.Windows.GridEX.EditControls.EditBox edtUser;
		private System.Windows.Forms.Label lblPassword;
		private Janus.Windows.GridEX.EditControls.EditBox edtPassword;
		private Janus.Windows.EditControls.UICheckBox chkRememberPassword;
		private Janus.Windows.EditControls.UIComboBox cmbDatabase;
		private System.Windows.Forms.Label lblDatabase;
		private Janus.Windows.Common.JanusSuperTip janusSuperTip1;
		private Janus.Windows.GridEX.EditControls.MultiColumnCombo cmbServers;
		private System.Windows.Forms.Button btnOptions;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
	}
}
