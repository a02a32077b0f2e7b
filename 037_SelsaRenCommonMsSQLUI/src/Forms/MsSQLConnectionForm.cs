/*
 * Shows a modal dialog where the user edits SQL Server connection settings in an embedded
 * MsSQLConnectionControl, and copies the result into the caller's MsSQLConnectionInfo when a
 * connection succeeds. The second constructor hands that object to the editor, and the public
 * boolean properties pass straight through to the editor's own switches. Connect validates the
 * input, tests the connection, saves the editor's options, copies the session back and closes with
 * OK. Cancel or Escape closes with Cancel and leaves the caller's object untouched.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SelsaRen.Common.MsSQL.UI.Forms {
	public class MsSQLConnectionForm : XtraForm {

		/// <summary>
		/// The caller's object, which receives the edited session only after a successful
		/// connection check.
		/// </summary>
		private readonly MsSQLConnectionInfo m_databaseInfo;

		public MsSQLConnectionForm() {
			InitializeComponent();
		}

		/// <summary>
		/// The field is stored before InitializeComponent, but Initialize must wait until
		/// InitializeComponent has created the editor.
		/// </summary>
		public MsSQLConnectionForm(MsSQLConnectionInfo databaseInfo) {
			m_databaseInfo = databaseInfo;
			InitializeComponent();

			sqlServerDatasourceEditor.Initialize(m_databaseInfo);
		}

		public bool AuthenticationFieldEnabled {
			get => sqlServerDatasourceEditor.AuthenticationFieldEnabled;
			set => sqlServerDatasourceEditor.AuthenticationFieldEnabled = value;
		}

		public bool AzureAuthenticationEnabled {
			get => sqlServerDatasourceEditor.AzureAuthenticationEnabled;
			set => sqlServerDatasourceEditor.AzureAuthenticationEnabled = value;
		}

		public bool AzureInteractiveAuthenticationEnabled {
			get => sqlServerDatasourceEditor.AzureInteractiveAuthenticationEnabled;
			set => sqlServerDatasourceEditor.AzureInteractiveAuthenticationEnabled = value;
		}

		public bool DatabaseFieldEnabled {
			get => sqlServerDatasourceEditor.DatabaseFieldEnabled;
			set => sqlServerDatasourceEditor.DatabaseFieldEnabled = value;
		}

		/// <summary>
		/// Hidden from the designer so it is never serialized; it is the inverse of the editor's
		/// IsServerOnly.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		public bool DatabaseVisible {
			get => !sqlServerDatasourceEditor.IsServerOnly;
			set => sqlServerDatasourceEditor.IsServerOnly = !value;
		}

		public bool MvoCheck {
			get => sqlServerDatasourceEditor.MvoCheck;
			set => sqlServerDatasourceEditor.MvoCheck = value;
		}

		public bool ServerFieldEnabled {
			get => sqlServerDatasourceEditor.ServerFieldEnabled;
			set => sqlServerDatasourceEditor.ServerFieldEnabled = value;
		}

		public bool ShowOptionsLink {
			get => sqlServerDatasourceEditor.ShowOptionsLink;
			set => sqlServerDatasourceEditor.ShowOptionsLink = value;
		}

		public bool StorePasswordVisible {
			get => sqlServerDatasourceEditor.RememberPasswordVisible;
			set => sqlServerDatasourceEditor.RememberPasswordVisible = value;
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);

			//must be called to make sure context menu appears correctly
			Theming.EnableTextEditContextMenuTheme(this);

			// The designer has no live buttons to focus, so focusing is left to run-time loads.
			if (DesignMode) {
				return;
			}

			btnConnect.Select();
		}

		protected override void OnShown(EventArgs e) {
			base.OnShown(e);

			if (DatabaseVisible) {
				return;
			}

			// With the database hidden, the form and the editor shrink by the same panel height,
			// so the button row stays directly under the fields.
			Height -= sqlServerDatasourceEditor.DatabasePanelHeight;
			sqlServerDatasourceEditor.Height -= sqlServerDatasourceEditor.DatabasePanelHeight;
		}

		private void ConnectButton_Click(object sender, EventArgs e) {
			if( !sqlServerDatasourceEditor.ValidateUserInput(false)) {
				return;
			}

			// For interactive Azure sign-in, a failed first check opens the options dialog, and
			// the check below then runs again with any changed options.
			if (sqlServerDatasourceEditor.Session.AuthenticationMethod == Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive
					 && !sqlServerDatasourceEditor.CheckConnection()) {
				sqlServerDatasourceEditor.ShowAzureSqlConnectionOptionsForm();
			}

			if (!sqlServerDatasourceEditor.CheckConnection()) {
				return;
			}

			// Options are saved and the session is copied before the dialog result is set, so a
			// caller that sees OK already has the new settings.
			sqlServerDatasourceEditor.SaveOptions();
			m_databaseInfo.CopyFrom( sqlServerDatasourceEditor.Session);

			DialogResult = DialogResult.OK;
			Close();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The editor is laid out on top with a 10-pixel spacer below it, then a row of empty
		/// space, Connect and Cancel; Enter triggers Connect and Escape triggers Cancel.
		/// </summary>
		private void InitializeComponent() {
			mainLayoutControl = new LayoutControl();
			btnCancel = new SimpleButton();
			btnConnect = new SimpleButton();
			mainLayoutControlGroup = new LayoutControlGroup();
			layoutControlItem2 = new LayoutControlItem();
			emptySpaceItem1 = new EmptySpaceItem();
			layoutControlItem3 = new LayoutControlItem();
			emptySpaceItem2 = new EmptySpaceItem();
			sqlServerDatasourceEditor = new Controls.MsSQLConnectionControl();
			layoutControlItem1 = new LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)mainLayoutControl).BeginInit();
			mainLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)mainLayoutControlGroup).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
			SuspendLayout();
			//
			// mainLayoutControl
			//
			mainLayoutControl.AllowCustomization = false;
			mainLayoutControl.Controls.Add(btnCancel);
			mainLayoutControl.Controls.Add(btnConnect);
			mainLayoutControl.Controls.Add(sqlServerDatasourceEditor);
			mainLayoutControl.Dock = DockStyle.Fill;
			mainLayoutControl.Location = new System.Drawing.Point(0, 0);
			mainLayoutControl.Name = "mainLayoutControl";
			mainLayoutControl.OptionsView.UseParentAutoScaleFactor = true;
			mainLayoutControl.Root = mainLayoutControlGroup;
			mainLayoutControl.Size = new System.Drawing.Size(384, 249);
			mainLayoutControl.TabIndex = 0;
			mainLayoutControl.Text = "layoutControl1";
			//
			// btnCancel
			//
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(292, 215);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(80, 22);
			btnCancel.StyleController = mainLayoutControl;
			btnCancel.TabIndex = 6;
			btnCancel.Text = "Cancel";
			//
			// btnConnect
			//
			btnConnect.Location = new System.Drawing.Point(197, 215);
			btnConnect.Margin = new Padding(3, 3, 10, 3);
			btnConnect.Name = "btnConnect";
			btnConnect.Size = new System.Drawing.Size(85, 22);
			btnConnect.StyleController = mainLayoutControl;
			btnConnect.TabIndex = 5;
			btnConnect.Text = "Connect";
			btnConnect.Click += ConnectButton_Click;
			//
			// mainLayoutControlGroup
			//
			mainLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			mainLayoutControlGroup.GroupBordersVisible = false;
			mainLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem1, layoutControlItem3, emptySpaceItem2 });
			mainLayoutControlGroup.Name = "mainLayoutControlGroup";
			mainLayoutControlGroup.Size = new System.Drawing.Size(384, 249);
			mainLayoutControlGroup.TextVisible = false;
			//
			// layoutControlItem2
			//
			layoutControlItem2.Control = btnConnect;
			layoutControlItem2.Location = new System.Drawing.Point(185, 203);
			layoutControlItem2.MaxSize = new System.Drawing.Size(97, 26);
			layoutControlItem2.MinSize = new System.Drawing.Size(97, 26);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 10, 2, 2);
			layoutControlItem2.Size = new System.Drawing.Size(97, 26);
			layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem2.TextVisible = false;
			//
			// emptySpaceItem1
			//
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new System.Drawing.Point(0, 203);
			emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(185, 26);
			emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
			emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			//
			// layoutControlItem3
			//
			layoutControlItem3.Control = btnCancel;
			layoutControlItem3.Location = new System.Drawing.Point(282, 203);
			layoutControlItem3.MaxSize = new System.Drawing.Size(82, 26);
			layoutControlItem3.MinSize = new System.Drawing.Size(82, 26);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
			layoutControlItem3.Size = new System.Drawing.Size(82, 26);
			layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem3.TextVisible = false;
			//
			// emptySpaceItem2
			//
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new System.Drawing.Point(0, 193);
			emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 10);
			emptySpaceItem2.MinSize = new System.Drawing.Size(10, 10);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(364, 10);
			emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			//
			// sqlServerDatasourceEditor
			//
			sqlServerDatasourceEditor.AuthenticationFieldEnabled = true;
			sqlServerDatasourceEditor.DatabaseFieldEnabled = true;
			sqlServerDatasourceEditor.IsServerOnly = false;
			sqlServerDatasourceEditor.Location = new System.Drawing.Point(12, 12);
			sqlServerDatasourceEditor.Name = "sqlServerDatasourceEditor";
			sqlServerDatasourceEditor.RememberPasswordVisible = true;
			sqlServerDatasourceEditor.ServerFieldEnabled = true;
			sqlServerDatasourceEditor.ShowBrowseLink = true;
			sqlServerDatasourceEditor.ShowOptionsLink = true;
			sqlServerDatasourceEditor.ShowSystemDatabases = true;
			sqlServerDatasourceEditor.Size = new System.Drawing.Size(360, 189);
			sqlServerDatasourceEditor.TabIndex = 4;
			//
			// layoutControlItem1
			//
			layoutControlItem1.Control = sqlServerDatasourceEditor;
			layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size(364, 193);
			layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem1.TextVisible = false;
			//
			// FormLogonEx
			//
			AcceptButton = btnConnect;
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(384, 249);
			Controls.Add(mainLayoutControl);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormLogonEx";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Connect to SQL Server";
			((System.ComponentModel.ISupportInitialize)mainLayoutControl).EndInit();
			mainLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)mainLayoutControlGroup).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
			((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
			ResumeLayout(false);
		}
		
		private IContainer components;
		private LayoutControl mainLayoutControl;
		private LayoutControlGroup mainLayoutControlGroup;
		private Controls.MsSQLConnectionControl sqlServerDatasourceEditor;
		private LayoutControlItem layoutControlItem1;
		private SimpleButton btnCancel;
		private SimpleButton btnConnect;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private EmptySpaceItem emptySpaceItem1;
		private EmptySpaceItem emptySpaceItem2;
	}
}
