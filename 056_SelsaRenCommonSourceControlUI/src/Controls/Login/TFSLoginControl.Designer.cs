namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
    partial class TfsLoginControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.chkStoreEncryptedPassword = new DevExpress.XtraEditors.CheckEdit();
			this.chkUseWindowsAuthentication = new DevExpress.XtraEditors.CheckEdit();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.lblProject = new DevExpress.XtraEditors.LabelControl();
			this.lblCollection = new DevExpress.XtraEditors.LabelControl();
			this.lblTfsServer = new DevExpress.XtraEditors.LabelControl();
			this.lblPassword = new DevExpress.XtraEditors.LabelControl();
			this.lblUsername = new DevExpress.XtraEditors.LabelControl();
			this.getVersion = new SelsaRen.Common.SourceControl.UI.Controls.Login.GetVersion();
			this.btnRefreshCollections = new DevExpress.XtraEditors.SimpleButton();
			this.cmbCollections = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btnTest = new DevExpress.XtraEditors.SimpleButton();
			this.edtProject = new DevExpress.XtraEditors.ButtonEdit();
			this.pbServerTooltip = new DevExpress.XtraEditors.PictureEdit();
			this.edtServer = new DevExpress.XtraEditors.TextEdit();
			this.edtPassword = new DevExpress.XtraEditors.TextEdit();
			this.edtUserName = new DevExpress.XtraEditors.TextEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciWindowsAuth = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciUserNameEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciPasswordEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciServerEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciServerPicture = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciEncryptedPAss1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciVersionPanel2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciGetVersion = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.chkStoreEncryptedPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUseWindowsAuthentication.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbCollections.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbServerTooltip.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtServer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciWindowsAuth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciUserNameEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPasswordEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciServerEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciServerPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPAss1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciVersionPanel2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciGetVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			this.SuspendLayout();
			// 
			// chkStoreEncryptedPassword
			// 
			this.chkStoreEncryptedPassword.Location = new System.Drawing.Point(62, 82);
			this.chkStoreEncryptedPassword.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
			this.chkStoreEncryptedPassword.Properties.Caption = "Remember password";
			this.chkStoreEncryptedPassword.Size = new System.Drawing.Size(237, 19);
			this.chkStoreEncryptedPassword.StyleController = this.layoutControl1;
			this.chkStoreEncryptedPassword.TabIndex = 11;
			// 
			// chkUseWindowsAuthentication
			// 
			this.chkUseWindowsAuthentication.Location = new System.Drawing.Point(2, 7);
			this.chkUseWindowsAuthentication.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
			this.chkUseWindowsAuthentication.Name = "chkUseWindowsAuthentication";
			this.chkUseWindowsAuthentication.Properties.Caption = "Use Windows authentication";
			this.chkUseWindowsAuthentication.Size = new System.Drawing.Size(162, 19);
			this.chkUseWindowsAuthentication.StyleController = this.layoutControl1;
			this.chkUseWindowsAuthentication.TabIndex = 5;
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.lblProject);
			this.layoutControl1.Controls.Add(this.lblCollection);
			this.layoutControl1.Controls.Add(this.lblTfsServer);
			this.layoutControl1.Controls.Add(this.lblPassword);
			this.layoutControl1.Controls.Add(this.lblUsername);
			this.layoutControl1.Controls.Add(this.getVersion);
			this.layoutControl1.Controls.Add(this.btnRefreshCollections);
			this.layoutControl1.Controls.Add(this.cmbCollections);
			this.layoutControl1.Controls.Add(this.btnTest);
			this.layoutControl1.Controls.Add(this.edtProject);
			this.layoutControl1.Controls.Add(this.pbServerTooltip);
			this.layoutControl1.Controls.Add(this.edtServer);
			this.layoutControl1.Controls.Add(this.edtPassword);
			this.layoutControl1.Controls.Add(this.edtUserName);
			this.layoutControl1.Controls.Add(this.chkStoreEncryptedPassword);
			this.layoutControl1.Controls.Add(this.chkUseWindowsAuthentication);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(2, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 406, 462);
			this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(535, 600);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// lblProject
			// 
			this.lblProject.Location = new System.Drawing.Point(3, 160);
			this.lblProject.Name = "lblProject";
			this.lblProject.Size = new System.Drawing.Size(56, 22);
			this.lblProject.StyleController = this.layoutControl1;
			this.lblProject.TabIndex = 44;
			this.lblProject.Text = "Project:";
			// 
			// lblCollection
			// 
			this.lblCollection.Location = new System.Drawing.Point(3, 132);
			this.lblCollection.Name = "lblCollection";
			this.lblCollection.Size = new System.Drawing.Size(56, 18);
			this.lblCollection.StyleController = this.layoutControl1;
			this.lblCollection.TabIndex = 43;
			this.lblCollection.Text = "Collection:";
			// 
			// lblTfsServer
			// 
			this.lblTfsServer.Location = new System.Drawing.Point(3, 104);
			this.lblTfsServer.Name = "lblTfsServer";
			this.lblTfsServer.Size = new System.Drawing.Size(56, 20);
			this.lblTfsServer.StyleController = this.layoutControl1;
			this.lblTfsServer.TabIndex = 42;
			this.lblTfsServer.Text = "TFS server:";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(3, 57);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(56, 19);
			this.lblPassword.StyleController = this.layoutControl1;
			this.lblPassword.TabIndex = 41;
			this.lblPassword.Text = "Password:";
			// 
			// lblUsername
			// 
			this.lblUsername.Location = new System.Drawing.Point(3, 29);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(56, 18);
			this.lblUsername.StyleController = this.layoutControl1;
			this.lblUsername.TabIndex = 40;
			this.lblUsername.Text = "Username:";
			// 
			// getVersion
			// 
			this.getVersion.Location = new System.Drawing.Point(1, 219);
			this.getVersion.MinimumSize = new System.Drawing.Size(487, 84);
			this.getVersion.Name = "getVersion";
			this.getVersion.Size = new System.Drawing.Size(487, 84);
			this.getVersion.TabIndex = 39;
			// 
			// btnRefreshCollections
			// 
			this.btnRefreshCollections.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.btnRefreshCollections.Location = new System.Drawing.Point(461, 132);
			this.btnRefreshCollections.MinimumSize = new System.Drawing.Size(0, 22);
			this.btnRefreshCollections.Name = "btnRefreshCollections";
			this.btnRefreshCollections.Size = new System.Drawing.Size(21, 24);
			this.btnRefreshCollections.StyleController = this.layoutControl1;
			this.btnRefreshCollections.TabIndex = 38;
			this.btnRefreshCollections.Click += new System.EventHandler(this.BtnRefreshCollectionsClick);
			// 
			// cmbCollections
			// 
			this.cmbCollections.Location = new System.Drawing.Point(63, 132);
			this.cmbCollections.MinimumSize = new System.Drawing.Size(0, 22);
			this.cmbCollections.Name = "cmbCollections";
			this.cmbCollections.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbCollections.Size = new System.Drawing.Size(389, 22);
			this.cmbCollections.StyleController = this.layoutControl1;
			this.cmbCollections.TabIndex = 36;
			// 
			// btnTest
			// 
			this.btnTest.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.btnTest.Appearance.Options.UseBackColor = true;
			this.btnTest.Location = new System.Drawing.Point(376, 192);
			this.btnTest.MinimumSize = new System.Drawing.Size(76, 0);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(76, 22);
			this.btnTest.StyleController = this.layoutControl1;
			this.btnTest.TabIndex = 27;
			this.btnTest.Text = "Test";
			// 
			// edtProject
			// 
			this.edtProject.Location = new System.Drawing.Point(63, 160);
			this.edtProject.MinimumSize = new System.Drawing.Size(0, 22);
			this.edtProject.Name = "edtProject";
			this.edtProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
			this.edtProject.Size = new System.Drawing.Size(389, 22);
			this.edtProject.StyleController = this.layoutControl1;
			this.edtProject.TabIndex = 26;
			// 
			// pbServerTooltip
			// 
			this.pbServerTooltip.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.pbServerTooltip.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbServerTooltip.Location = new System.Drawing.Point(458, 106);
			this.pbServerTooltip.MinimumSize = new System.Drawing.Size(16, 16);
			this.pbServerTooltip.Name = "pbServerTooltip";
			this.pbServerTooltip.Properties.AllowFocused = false;
			this.pbServerTooltip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.pbServerTooltip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.pbServerTooltip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
			this.pbServerTooltip.Properties.ShowMenu = false;
			this.pbServerTooltip.Size = new System.Drawing.Size(20, 19);
			this.pbServerTooltip.StyleController = this.layoutControl1;
			this.pbServerTooltip.TabIndex = 25;
			this.pbServerTooltip.MouseHover += new System.EventHandler(this.pbServerTooltip_MouseHover);
			// 
			// edtServer
			// 
			this.edtServer.Location = new System.Drawing.Point(63, 104);
			this.edtServer.MinimumSize = new System.Drawing.Size(0, 22);
			this.edtServer.Name = "edtServer";
			this.edtServer.Size = new System.Drawing.Size(389, 22);
			this.edtServer.StyleController = this.layoutControl1;
			this.edtServer.TabIndex = 21;
			// 
			// edtPassword
			// 
			this.edtPassword.Location = new System.Drawing.Point(63, 57);
			this.edtPassword.MinimumSize = new System.Drawing.Size(0, 22);
			this.edtPassword.Name = "edtPassword";
			this.edtPassword.Properties.UseSystemPasswordChar = true;
			this.edtPassword.Size = new System.Drawing.Size(234, 22);
			this.edtPassword.StyleController = this.layoutControl1;
			this.edtPassword.TabIndex = 10;
			// 
			// edtUserName
			// 
			this.edtUserName.Location = new System.Drawing.Point(63, 29);
			this.edtUserName.MinimumSize = new System.Drawing.Size(0, 22);
			this.edtUserName.Name = "edtUserName";
			this.edtUserName.Size = new System.Drawing.Size(234, 22);
			this.edtUserName.StyleController = this.layoutControl1;
			this.edtUserName.TabIndex = 9;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciWindowsAuth,
            this.lciUserNameEdit,
            this.lciPasswordEdit,
            this.lciEncryptedPass2,
            this.lciServerEdit,
            this.lciServerPicture,
            this.lciProjectEdit,
            this.lciTest2,
            this.lciTest1,
            this.lciEncryptedPAss1,
            this.lciVersionPanel2,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem11,
            this.emptySpaceItem12,
            this.emptySpaceItem16,
            this.emptySpaceItem17,
            this.emptySpaceItem18,
            this.emptySpaceItem21,
            this.layoutControlItem2,
            this.layoutControlItem4,
            this.emptySpaceItem3,
            this.emptySpaceItem4,
            this.lciGetVersion,
            this.emptySpaceItem5,
            this.emptySpaceItem6,
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 5, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(535, 600);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lciWindowsAuth
			// 
			this.lciWindowsAuth.Control = this.chkUseWindowsAuthentication;
			this.lciWindowsAuth.Location = new System.Drawing.Point(0, 0);
			this.lciWindowsAuth.MinSize = new System.Drawing.Size(161, 22);
			this.lciWindowsAuth.Name = "lciWindowsAuth";
			this.lciWindowsAuth.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 2, 2, 5);
			this.lciWindowsAuth.Size = new System.Drawing.Size(165, 22);
			this.lciWindowsAuth.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciWindowsAuth.TextSize = new System.Drawing.Size(0, 0);
			this.lciWindowsAuth.TextVisible = false;
			// 
			// lciUserNameEdit
			// 
			this.lciUserNameEdit.Control = this.edtUserName;
			this.lciUserNameEdit.Location = new System.Drawing.Point(60, 22);
			this.lciUserNameEdit.MinSize = new System.Drawing.Size(238, 28);
			this.lciUserNameEdit.Name = "lciUserNameEdit";
			this.lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.lciUserNameEdit.Size = new System.Drawing.Size(238, 28);
			this.lciUserNameEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciUserNameEdit.Text = "Username:";
			this.lciUserNameEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lciUserNameEdit.TextSize = new System.Drawing.Size(0, 0);
			this.lciUserNameEdit.TextToControlDistance = 0;
			this.lciUserNameEdit.TextVisible = false;
			// 
			// lciPasswordEdit
			// 
			this.lciPasswordEdit.Control = this.edtPassword;
			this.lciPasswordEdit.Location = new System.Drawing.Point(60, 50);
			this.lciPasswordEdit.MinSize = new System.Drawing.Size(238, 25);
			this.lciPasswordEdit.Name = "lciPasswordEdit";
			this.lciPasswordEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
			this.lciPasswordEdit.Size = new System.Drawing.Size(238, 25);
			this.lciPasswordEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciPasswordEdit.Text = "Password:";
			this.lciPasswordEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lciPasswordEdit.TextSize = new System.Drawing.Size(0, 0);
			this.lciPasswordEdit.TextToControlDistance = 0;
			this.lciPasswordEdit.TextVisible = false;
			// 
			// lciEncryptedPass2
			// 
			this.lciEncryptedPass2.Control = this.chkStoreEncryptedPassword;
			this.lciEncryptedPass2.Location = new System.Drawing.Point(60, 75);
			this.lciEncryptedPass2.MinSize = new System.Drawing.Size(50, 22);
			this.lciEncryptedPass2.Name = "lciEncryptedPass2";
			this.lciEncryptedPass2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 2, 2);
			this.lciEncryptedPass2.Size = new System.Drawing.Size(238, 22);
			this.lciEncryptedPass2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
			this.lciEncryptedPass2.TextVisible = false;
			// 
			// lciServerEdit
			// 
			this.lciServerEdit.Control = this.edtServer;
			this.lciServerEdit.Location = new System.Drawing.Point(60, 97);
			this.lciServerEdit.MinSize = new System.Drawing.Size(393, 28);
			this.lciServerEdit.Name = "lciServerEdit";
			this.lciServerEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.lciServerEdit.Size = new System.Drawing.Size(393, 28);
			this.lciServerEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciServerEdit.Text = "TFS server:";
			this.lciServerEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lciServerEdit.TextSize = new System.Drawing.Size(0, 0);
			this.lciServerEdit.TextToControlDistance = 0;
			this.lciServerEdit.TextVisible = false;
			// 
			// lciServerPicture
			// 
			this.lciServerPicture.Control = this.pbServerTooltip;
			this.lciServerPicture.Location = new System.Drawing.Point(457, 97);
			this.lciServerPicture.MinSize = new System.Drawing.Size(22, 25);
			this.lciServerPicture.Name = "lciServerPicture";
			this.lciServerPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 4, 5);
			this.lciServerPicture.Size = new System.Drawing.Size(22, 28);
			this.lciServerPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciServerPicture.TextSize = new System.Drawing.Size(0, 0);
			this.lciServerPicture.TextVisible = false;
			// 
			// lciProjectEdit
			// 
			this.lciProjectEdit.Control = this.edtProject;
			this.lciProjectEdit.Location = new System.Drawing.Point(60, 153);
			this.lciProjectEdit.MinSize = new System.Drawing.Size(393, 34);
			this.lciProjectEdit.Name = "lciProjectEdit";
			this.lciProjectEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
			this.lciProjectEdit.Size = new System.Drawing.Size(393, 34);
			this.lciProjectEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciProjectEdit.Text = "Project:";
			this.lciProjectEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.lciProjectEdit.TextSize = new System.Drawing.Size(0, 0);
			this.lciProjectEdit.TextToControlDistance = 0;
			this.lciProjectEdit.TextVisible = false;
			// 
			// lciTest2
			// 
			this.lciTest2.Control = this.btnTest;
			this.lciTest2.Location = new System.Drawing.Point(373, 187);
			this.lciTest2.MinSize = new System.Drawing.Size(80, 23);
			this.lciTest2.Name = "lciTest2";
			this.lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 1);
			this.lciTest2.Size = new System.Drawing.Size(80, 23);
			this.lciTest2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciTest2.TextSize = new System.Drawing.Size(0, 0);
			this.lciTest2.TextVisible = false;
			// 
			// lciTest1
			// 
			this.lciTest1.AllowHotTrack = false;
			this.lciTest1.Location = new System.Drawing.Point(0, 187);
			this.lciTest1.MinSize = new System.Drawing.Size(373, 23);
			this.lciTest1.Name = "lciTest1";
			this.lciTest1.Size = new System.Drawing.Size(373, 23);
			this.lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciTest1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciEncryptedPAss1
			// 
			this.lciEncryptedPAss1.AllowHotTrack = false;
			this.lciEncryptedPAss1.Location = new System.Drawing.Point(0, 75);
			this.lciEncryptedPAss1.MinSize = new System.Drawing.Size(60, 22);
			this.lciEncryptedPAss1.Name = "lciEncryptedPAss1";
			this.lciEncryptedPAss1.Size = new System.Drawing.Size(60, 22);
			this.lciEncryptedPAss1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciEncryptedPAss1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciVersionPanel2
			// 
			this.lciVersionPanel2.AllowHotTrack = false;
			this.lciVersionPanel2.Location = new System.Drawing.Point(0, 339);
			this.lciVersionPanel2.MinSize = new System.Drawing.Size(50, 25);
			this.lciVersionPanel2.Name = "lciVersionPanel2";
			this.lciVersionPanel2.Size = new System.Drawing.Size(534, 256);
			this.lciVersionPanel2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciVersionPanel2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(298, 22);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(236, 28);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(298, 50);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(236, 25);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem11
			// 
			this.emptySpaceItem11.AllowHotTrack = false;
			this.emptySpaceItem11.Location = new System.Drawing.Point(453, 97);
			this.emptySpaceItem11.MinSize = new System.Drawing.Size(4, 24);
			this.emptySpaceItem11.Name = "emptySpaceItem11";
			this.emptySpaceItem11.Size = new System.Drawing.Size(4, 28);
			this.emptySpaceItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem12
			// 
			this.emptySpaceItem12.AllowHotTrack = false;
			this.emptySpaceItem12.Location = new System.Drawing.Point(479, 97);
			this.emptySpaceItem12.Name = "emptySpaceItem12";
			this.emptySpaceItem12.Size = new System.Drawing.Size(55, 28);
			this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem16
			// 
			this.emptySpaceItem16.AllowHotTrack = false;
			this.emptySpaceItem16.Location = new System.Drawing.Point(453, 153);
			this.emptySpaceItem16.Name = "emptySpaceItem16";
			this.emptySpaceItem16.Size = new System.Drawing.Size(81, 34);
			this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem17
			// 
			this.emptySpaceItem17.AllowHotTrack = false;
			this.emptySpaceItem17.Location = new System.Drawing.Point(453, 187);
			this.emptySpaceItem17.Name = "emptySpaceItem17";
			this.emptySpaceItem17.Size = new System.Drawing.Size(81, 23);
			this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem18
			// 
			this.emptySpaceItem18.AllowHotTrack = false;
			this.emptySpaceItem18.Location = new System.Drawing.Point(165, 0);
			this.emptySpaceItem18.Name = "emptySpaceItem18";
			this.emptySpaceItem18.Size = new System.Drawing.Size(369, 22);
			this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem21
			// 
			this.emptySpaceItem21.AllowHotTrack = false;
			this.emptySpaceItem21.Location = new System.Drawing.Point(298, 75);
			this.emptySpaceItem21.Name = "emptySpaceItem21";
			this.emptySpaceItem21.Size = new System.Drawing.Size(236, 22);
			this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.cmbCollections;
			this.layoutControlItem2.Location = new System.Drawing.Point(60, 125);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(393, 28);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.layoutControlItem2.Size = new System.Drawing.Size(393, 28);
			this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.Text = "Collection:";
			this.layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextToControlDistance = 0;
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.btnRefreshCollections;
			this.layoutControlItem4.Location = new System.Drawing.Point(458, 125);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(25, 24);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(25, 28);
			this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(453, 125);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(4, 24);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(5, 28);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(483, 125);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(51, 28);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciGetVersion
			// 
			this.lciGetVersion.Control = this.getVersion;
			this.lciGetVersion.Location = new System.Drawing.Point(0, 214);
			this.lciGetVersion.MinSize = new System.Drawing.Size(489, 125);
			this.lciGetVersion.Name = "lciGetVersion";
			this.lciGetVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 45);
			this.lciGetVersion.Size = new System.Drawing.Size(489, 125);
			this.lciGetVersion.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciGetVersion.TextSize = new System.Drawing.Size(0, 0);
			this.lciGetVersion.TextVisible = false;
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(489, 214);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(45, 125);
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem6
			// 
			this.emptySpaceItem6.AllowHotTrack = false;
			this.emptySpaceItem6.Location = new System.Drawing.Point(0, 210);
			this.emptySpaceItem6.MinSize = new System.Drawing.Size(104, 4);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(534, 4);
			this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.lblUsername;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 22);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(60, 17);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.layoutControlItem1.Size = new System.Drawing.Size(60, 28);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.lblPassword;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 50);
			this.layoutControlItem3.MinSize = new System.Drawing.Size(60, 19);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
			this.layoutControlItem3.Size = new System.Drawing.Size(60, 25);
			this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.lblTfsServer;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 97);
			this.layoutControlItem5.MinSize = new System.Drawing.Size(60, 17);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
			this.layoutControlItem5.Size = new System.Drawing.Size(60, 28);
			this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.lblCollection;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 125);
			this.layoutControlItem6.MinSize = new System.Drawing.Size(60, 21);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.layoutControlItem6.Size = new System.Drawing.Size(60, 28);
			this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.lblProject;
			this.layoutControlItem7.Location = new System.Drawing.Point(0, 153);
			this.layoutControlItem7.MinSize = new System.Drawing.Size(60, 17);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
			this.layoutControlItem7.Size = new System.Drawing.Size(60, 34);
			this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// TfsLoginControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.layoutControl1);
			this.Name = "TfsLoginControl";
			this.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
			this.Size = new System.Drawing.Size(537, 600);
			((System.ComponentModel.ISupportInitialize)(this.chkStoreEncryptedPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkUseWindowsAuthentication.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cmbCollections.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbServerTooltip.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtServer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciWindowsAuth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciUserNameEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciPasswordEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciServerEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciServerPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPAss1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciVersionPanel2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciGetVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			this.ResumeLayout(false);
		}


		#endregion Component Designer generated code
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal DevExpress.XtraEditors.CheckEdit chkUseWindowsAuthentication;
        private DevExpress.XtraLayout.LayoutControlItem lciWindowsAuth;
        internal DevExpress.XtraEditors.TextEdit edtPassword;
        internal DevExpress.XtraEditors.TextEdit edtUserName;
        private DevExpress.XtraLayout.LayoutControlItem lciUserNameEdit;
        private DevExpress.XtraLayout.LayoutControlItem lciPasswordEdit;
        internal DevExpress.XtraEditors.CheckEdit chkStoreEncryptedPassword;
        private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
        internal DevExpress.XtraEditors.TextEdit edtServer;
        private DevExpress.XtraLayout.LayoutControlItem lciServerEdit;
        private DevExpress.XtraEditors.PictureEdit pbServerTooltip;
        private DevExpress.XtraLayout.LayoutControlItem lciServerPicture;
        internal DevExpress.XtraEditors.ButtonEdit edtProject;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectEdit;
        private DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraLayout.LayoutControlItem lciTest2;
        private DevExpress.XtraLayout.EmptySpaceItem lciTest1;
        private DevExpress.XtraLayout.EmptySpaceItem lciEncryptedPAss1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem lciVersionPanel2;
        internal DevExpress.XtraEditors.ComboBoxEdit cmbCollections;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.SimpleButton btnRefreshCollections;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private GetVersion getVersion;
        private DevExpress.XtraLayout.LayoutControlItem lciGetVersion;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraEditors.LabelControl lblProject;
        private DevExpress.XtraEditors.LabelControl lblCollection;
        private DevExpress.XtraEditors.LabelControl lblTfsServer;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl lblUsername;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    }
}
