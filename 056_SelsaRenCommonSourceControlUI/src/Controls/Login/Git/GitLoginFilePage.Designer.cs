namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Git
{
    partial class GitLoginFilePage
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblProject = new DevExpress.XtraEditors.LabelControl();
            this.lblBranch = new DevExpress.XtraEditors.LabelControl();
            this.lblRepository = new DevExpress.XtraEditors.LabelControl();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.chkStoreEncryptedPassword = new DevExpress.XtraEditors.CheckEdit();
            this.btnRefreshBranches = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.edtProject = new DevExpress.XtraEditors.ButtonEdit();
            this.pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
            this.edtRepository = new DevExpress.XtraEditors.TextEdit();
            this.cmbGitBranch = new DevExpress.XtraEditors.ComboBoxEdit();
            this.edtPassword = new DevExpress.XtraEditors.TextEdit();
            this.edtUserName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciBranchEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciEncryptedPAss1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciBranchButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciUserNameEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPasswordEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreEncryptedPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGitBranch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPAss1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserNameEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPasswordEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lciEncryptedPass2
            // 
            this.lciEncryptedPass2.Location = new System.Drawing.Point(77, 113);
            this.lciEncryptedPass2.Name = "lciEncryptedPass2";
            this.lciEncryptedPass2.Size = new System.Drawing.Size(158, 24);
            this.lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
            this.lciEncryptedPass2.TextVisible = false;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblProject);
            this.layoutControl1.Controls.Add(this.lblBranch);
            this.layoutControl1.Controls.Add(this.lblRepository);
            this.layoutControl1.Controls.Add(this.lblPassword);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.chkStoreEncryptedPassword);
            this.layoutControl1.Controls.Add(this.btnRefreshBranches);
            this.layoutControl1.Controls.Add(this.btnTest);
            this.layoutControl1.Controls.Add(this.edtProject);
            this.layoutControl1.Controls.Add(this.pbRepoTooltip);
            this.layoutControl1.Controls.Add(this.edtRepository);
            this.layoutControl1.Controls.Add(this.cmbGitBranch);
            this.layoutControl1.Controls.Add(this.edtPassword);
            this.layoutControl1.Controls.Add(this.edtUserName);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 406, 462);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(537, 404);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // lblProject
            // 
            this.lblProject.Location = new System.Drawing.Point(3, 154);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(61, 22);
            this.lblProject.StyleController = this.layoutControl1;
            this.lblProject.TabIndex = 40;
            this.lblProject.Text = "Project:";
            // 
            // lblBranch
            // 
            this.lblBranch.Location = new System.Drawing.Point(3, 122);
            this.lblBranch.Name = "lblBranch";
            this.lblBranch.Size = new System.Drawing.Size(61, 21);
            this.lblBranch.StyleController = this.layoutControl1;
            this.lblBranch.TabIndex = 39;
            this.lblBranch.Text = "Branch:";
            // 
            // lblRepository
            // 
            this.lblRepository.Location = new System.Drawing.Point(3, 90);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(61, 22);
            this.lblRepository.StyleController = this.layoutControl1;
            this.lblRepository.TabIndex = 38;
            this.lblRepository.Text = "Repository:";
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(3, 35);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(61, 22);
            this.lblPassword.StyleController = this.layoutControl1;
            this.lblPassword.TabIndex = 37;
            this.lblPassword.Text = "Password:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(3, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 22);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 36;
            this.labelControl1.Text = "Username:";
            // 
            // chkStoreEncryptedPassword
            // 
            this.chkStoreEncryptedPassword.Location = new System.Drawing.Point(67, 64);
            this.chkStoreEncryptedPassword.Margin = new System.Windows.Forms.Padding(0);
            this.chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
            this.chkStoreEncryptedPassword.Properties.Caption = "Remember password";
            this.chkStoreEncryptedPassword.Size = new System.Drawing.Size(236, 20);
            this.chkStoreEncryptedPassword.StyleController = this.layoutControl1;
            this.chkStoreEncryptedPassword.TabIndex = 11;
            // 
            // btnRefreshBranches
            // 
            this.btnRefreshBranches.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshBranches.Appearance.Options.UseBackColor = true;
            this.btnRefreshBranches.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRefreshBranches.Location = new System.Drawing.Point(466, 122);
            this.btnRefreshBranches.MinimumSize = new System.Drawing.Size(0, 22);
            this.btnRefreshBranches.Name = "btnRefreshBranches";
            this.btnRefreshBranches.Size = new System.Drawing.Size(21, 22);
            this.btnRefreshBranches.StyleController = this.layoutControl1;
            this.btnRefreshBranches.TabIndex = 31;
            this.btnRefreshBranches.Click += new System.EventHandler(this.OnRefreshBranches);
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnTest.Appearance.Options.UseBackColor = true;
            this.btnTest.Location = new System.Drawing.Point(381, 186);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 22);
            this.btnTest.StyleController = this.layoutControl1;
            this.btnTest.TabIndex = 27;
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.OnTestButtonClicked);
            // 
            // edtProject
            // 
            this.edtProject.Location = new System.Drawing.Point(68, 154);
            this.edtProject.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtProject.Name = "edtProject";
            this.edtProject.Properties.AutoHeight = false;
            this.edtProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.edtProject.Size = new System.Drawing.Size(388, 22);
            this.edtProject.StyleController = this.layoutControl1;
            this.edtProject.TabIndex = 26;
            this.edtProject.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnSelectProjectClicked);
            // 
            // pbRepoTooltip
            // 
            this.pbRepoTooltip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbRepoTooltip.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbRepoTooltip.Location = new System.Drawing.Point(459, 92);
            this.pbRepoTooltip.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pbRepoTooltip.Name = "pbRepoTooltip";
            this.pbRepoTooltip.Properties.AllowFocused = false;
            this.pbRepoTooltip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbRepoTooltip.Properties.Appearance.Options.UseBackColor = true;
            this.pbRepoTooltip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbRepoTooltip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbRepoTooltip.Properties.ShowMenu = false;
            this.pbRepoTooltip.Size = new System.Drawing.Size(23, 19);
            this.pbRepoTooltip.StyleController = this.layoutControl1;
            this.pbRepoTooltip.TabIndex = 24;
            this.pbRepoTooltip.MouseHover += new System.EventHandler(this.pbRepoTooltip_MouseHover);
            // 
            // edtRepository
            // 
            this.edtRepository.Location = new System.Drawing.Point(68, 90);
            this.edtRepository.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtRepository.Name = "edtRepository";
            this.edtRepository.Properties.AutoHeight = false;
            this.edtRepository.Size = new System.Drawing.Size(388, 22);
            this.edtRepository.StyleController = this.layoutControl1;
            this.edtRepository.TabIndex = 20;
            // 
            // cmbGitBranch
            // 
            this.cmbGitBranch.Location = new System.Drawing.Point(68, 122);
            this.cmbGitBranch.MinimumSize = new System.Drawing.Size(0, 22);
            this.cmbGitBranch.Name = "cmbGitBranch";
            this.cmbGitBranch.Properties.AutoHeight = false;
            this.cmbGitBranch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbGitBranch.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbGitBranch.Size = new System.Drawing.Size(388, 22);
            this.cmbGitBranch.StyleController = this.layoutControl1;
            this.cmbGitBranch.TabIndex = 19;
            this.cmbGitBranch.SelectedValueChanged += new System.EventHandler(this.OnBranchChanged);
            // 
            // edtPassword
            // 
            this.edtPassword.Location = new System.Drawing.Point(68, 35);
            this.edtPassword.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.Properties.AutoHeight = false;
            this.edtPassword.Properties.NullValuePrompt = global::SelsaRen.Common.SourceControl.UI.Properties.Resources.NOT_MANDATORY;
            this.edtPassword.Properties.UseSystemPasswordChar = true;
            this.edtPassword.Size = new System.Drawing.Size(233, 22);
            this.edtPassword.StyleController = this.layoutControl1;
            this.edtPassword.TabIndex = 10;
            // 
            // edtUserName
            // 
            this.edtUserName.Location = new System.Drawing.Point(68, 3);
            this.edtUserName.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtUserName.Name = "edtUserName";
            this.edtUserName.Properties.AutoHeight = false;
            this.edtUserName.Properties.NullValuePrompt = global::SelsaRen.Common.SourceControl.UI.Properties.Resources.NOT_MANDATORY;
            this.edtUserName.Size = new System.Drawing.Size(233, 22);
            this.edtUserName.StyleController = this.layoutControl1;
            this.edtUserName.TabIndex = 9;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBranchEdit,
            this.lciRepositoryEdit,
            this.lciRepositoryPicture,
            this.lciProjectEdit,
            this.lciTest2,
            this.lciTest1,
            this.lciEncryptedPAss1,
            this.lciBranchButton,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem7,
            this.emptySpaceItem10,
            this.emptySpaceItem16,
            this.emptySpaceItem17,
            this.emptySpaceItem21,
            this.layoutControlItem2,
            this.lciUserNameEdit,
            this.lciPasswordEdit,
            this.emptySpaceItem5,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.emptySpaceItem3,
            this.emptySpaceItem6,
            this.emptySpaceItem9,
            this.emptySpaceItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(537, 404);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciBranchEdit
            // 
            this.lciBranchEdit.Control = this.cmbGitBranch;
            this.lciBranchEdit.Location = new System.Drawing.Point(65, 119);
            this.lciBranchEdit.MaxSize = new System.Drawing.Size(392, 28);
            this.lciBranchEdit.MinSize = new System.Drawing.Size(392, 28);
            this.lciBranchEdit.Name = "lciBranchEdit";
            this.lciBranchEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            this.lciBranchEdit.Size = new System.Drawing.Size(392, 28);
            this.lciBranchEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBranchEdit.Text = "Branch:";
            this.lciBranchEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciBranchEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciBranchEdit.TextToControlDistance = 0;
            this.lciBranchEdit.TextVisible = false;
            // 
            // lciRepositoryEdit
            // 
            this.lciRepositoryEdit.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lciRepositoryEdit.Control = this.edtRepository;
            this.lciRepositoryEdit.Location = new System.Drawing.Point(65, 87);
            this.lciRepositoryEdit.MaxSize = new System.Drawing.Size(392, 28);
            this.lciRepositoryEdit.MinSize = new System.Drawing.Size(392, 28);
            this.lciRepositoryEdit.Name = "lciRepositoryEdit";
            this.lciRepositoryEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.lciRepositoryEdit.Size = new System.Drawing.Size(392, 28);
            this.lciRepositoryEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryEdit.Text = "Repository:";
            this.lciRepositoryEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciRepositoryEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryEdit.TextToControlDistance = 0;
            this.lciRepositoryEdit.TextVisible = false;
            // 
            // lciRepositoryPicture
            // 
            this.lciRepositoryPicture.Control = this.pbRepoTooltip;
            this.lciRepositoryPicture.Location = new System.Drawing.Point(457, 87);
            this.lciRepositoryPicture.MaxSize = new System.Drawing.Size(25, 28);
            this.lciRepositoryPicture.MinSize = new System.Drawing.Size(25, 28);
            this.lciRepositoryPicture.Name = "lciRepositoryPicture";
            this.lciRepositoryPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 4, 5);
            this.lciRepositoryPicture.Size = new System.Drawing.Size(25, 28);
            this.lciRepositoryPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryPicture.TextVisible = false;
            // 
            // lciProjectEdit
            // 
            this.lciProjectEdit.Control = this.edtProject;
            this.lciProjectEdit.Location = new System.Drawing.Point(65, 151);
            this.lciProjectEdit.MaxSize = new System.Drawing.Size(392, 28);
            this.lciProjectEdit.MinSize = new System.Drawing.Size(392, 28);
            this.lciProjectEdit.Name = "lciProjectEdit";
            this.lciProjectEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
            this.lciProjectEdit.Size = new System.Drawing.Size(392, 28);
            this.lciProjectEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciProjectEdit.Text = "Project:";
            this.lciProjectEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciProjectEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciProjectEdit.TextToControlDistance = 0;
            this.lciProjectEdit.TextVisible = false;
            // 
            // lciTest2
            // 
            this.lciTest2.Control = this.btnTest;
            this.lciTest2.Location = new System.Drawing.Point(373, 179);
            this.lciTest2.MaxSize = new System.Drawing.Size(82, 26);
            this.lciTest2.MinSize = new System.Drawing.Size(82, 26);
            this.lciTest2.Name = "lciTest2";
            this.lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(7, 0, 6, -2);
            this.lciTest2.Size = new System.Drawing.Size(82, 26);
            this.lciTest2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTest2.TextSize = new System.Drawing.Size(0, 0);
            this.lciTest2.TextVisible = false;
            // 
            // lciTest1
            // 
            this.lciTest1.AllowHotTrack = false;
            this.lciTest1.Location = new System.Drawing.Point(0, 179);
            this.lciTest1.MaxSize = new System.Drawing.Size(373, 26);
            this.lciTest1.MinSize = new System.Drawing.Size(373, 26);
            this.lciTest1.Name = "lciTest1";
            this.lciTest1.Size = new System.Drawing.Size(373, 26);
            this.lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTest1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciEncryptedPAss1
            // 
            this.lciEncryptedPAss1.AllowHotTrack = false;
            this.lciEncryptedPAss1.Location = new System.Drawing.Point(0, 60);
            this.lciEncryptedPAss1.MaxSize = new System.Drawing.Size(65, 22);
            this.lciEncryptedPAss1.MinSize = new System.Drawing.Size(65, 22);
            this.lciEncryptedPAss1.Name = "lciEncryptedPAss1";
            this.lciEncryptedPAss1.Size = new System.Drawing.Size(65, 22);
            this.lciEncryptedPAss1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEncryptedPAss1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBranchButton
            // 
            this.lciBranchButton.Control = this.btnRefreshBranches;
            this.lciBranchButton.Location = new System.Drawing.Point(457, 119);
            this.lciBranchButton.MaxSize = new System.Drawing.Size(25, 28);
            this.lciBranchButton.MinSize = new System.Drawing.Size(25, 28);
            this.lciBranchButton.Name = "lciBranchButton";
            this.lciBranchButton.Padding = new DevExpress.XtraLayout.Utils.Padding(8, -4, 2, 8);
            this.lciBranchButton.Size = new System.Drawing.Size(25, 28);
            this.lciBranchButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBranchButton.TextSize = new System.Drawing.Size(0, 0);
            this.lciBranchButton.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(302, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(234, 28);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(302, 32);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(234, 28);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(482, 119);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(54, 28);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(482, 87);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(54, 28);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(457, 151);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(79, 28);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(455, 179);
            this.emptySpaceItem17.MinSize = new System.Drawing.Size(10, 10);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(81, 26);
            this.emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem21
            // 
            this.emptySpaceItem21.AllowHotTrack = false;
            this.emptySpaceItem21.Location = new System.Drawing.Point(302, 60);
            this.emptySpaceItem21.Name = "emptySpaceItem21";
            this.emptySpaceItem21.Size = new System.Drawing.Size(234, 22);
            this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.chkStoreEncryptedPassword;
            this.layoutControlItem2.Location = new System.Drawing.Point(65, 60);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(237, 22);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(237, 22);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 3, 1);
            this.layoutControlItem2.Size = new System.Drawing.Size(237, 22);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // lciUserNameEdit
            // 
            this.lciUserNameEdit.Control = this.edtUserName;
            this.lciUserNameEdit.Location = new System.Drawing.Point(65, 0);
            this.lciUserNameEdit.MaxSize = new System.Drawing.Size(237, 28);
            this.lciUserNameEdit.MinSize = new System.Drawing.Size(237, 28);
            this.lciUserNameEdit.Name = "lciUserNameEdit";
            this.lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            this.lciUserNameEdit.Size = new System.Drawing.Size(237, 28);
            this.lciUserNameEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciUserNameEdit.Text = "Username:";
            this.lciUserNameEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciUserNameEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciUserNameEdit.TextToControlDistance = 0;
            this.lciUserNameEdit.TextVisible = false;
            // 
            // lciPasswordEdit
            // 
            this.lciPasswordEdit.Control = this.edtPassword;
            this.lciPasswordEdit.Location = new System.Drawing.Point(65, 32);
            this.lciPasswordEdit.MaxSize = new System.Drawing.Size(237, 28);
            this.lciPasswordEdit.MinSize = new System.Drawing.Size(237, 28);
            this.lciPasswordEdit.Name = "lciPasswordEdit";
            this.lciPasswordEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.lciPasswordEdit.Size = new System.Drawing.Size(237, 28);
            this.lciPasswordEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPasswordEdit.Text = "Password:";
            this.lciPasswordEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.lciPasswordEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciPasswordEdit.TextToControlDistance = 0;
            this.lciPasswordEdit.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 205);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(10, 2);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(536, 198);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.labelControl1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem3.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblPassword;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem4.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.lblRepository;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 87);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem5.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.lblBranch;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 119);
            this.layoutControlItem6.MaxSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem6.MinSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 5);
            this.layoutControlItem6.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.lblProject;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 151);
            this.layoutControlItem7.MaxSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem7.MinSize = new System.Drawing.Size(65, 28);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem7.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 28);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 4);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(10, 4);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(536, 4);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 115);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(0, 4);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(10, 4);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(536, 4);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(0, 147);
            this.emptySpaceItem9.MaxSize = new System.Drawing.Size(0, 4);
            this.emptySpaceItem9.MinSize = new System.Drawing.Size(10, 4);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(536, 4);
            this.emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 82);
            this.emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 5);
            this.emptySpaceItem4.MinSize = new System.Drawing.Size(10, 5);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(536, 5);
            this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkStoreEncryptedPassword;
            this.layoutControlItem1.Location = new System.Drawing.Point(235, 113);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(151, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(50, 20);
            // 
            // GitLoginFilePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "GitLoginFilePage";
            this.Size = new System.Drawing.Size(537, 404);
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreEncryptedPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbGitBranch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPAss1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserNameEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPasswordEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal DevExpress.XtraEditors.TextEdit edtPassword;
        internal DevExpress.XtraEditors.TextEdit edtUserName;
        private DevExpress.XtraLayout.LayoutControlItem lciUserNameEdit;
        private DevExpress.XtraLayout.LayoutControlItem lciPasswordEdit;
        internal DevExpress.XtraEditors.CheckEdit chkStoreEncryptedPassword;
        internal DevExpress.XtraEditors.ComboBoxEdit cmbGitBranch;
        private DevExpress.XtraLayout.LayoutControlItem lciBranchEdit;
        internal DevExpress.XtraEditors.TextEdit edtRepository;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryEdit;
        private DevExpress.XtraEditors.PictureEdit pbRepoTooltip;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryPicture;
        internal DevExpress.XtraEditors.ButtonEdit edtProject;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectEdit;
        internal DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraLayout.LayoutControlItem lciTest2;
        private DevExpress.XtraLayout.EmptySpaceItem lciTest1;
        private DevExpress.XtraLayout.EmptySpaceItem lciEncryptedPAss1;
        internal DevExpress.XtraEditors.SimpleButton btnRefreshBranches;
        private DevExpress.XtraLayout.LayoutControlItem lciBranchButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraEditors.LabelControl lblProject;
        private DevExpress.XtraEditors.LabelControl lblBranch;
        private DevExpress.XtraEditors.LabelControl lblRepository;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
    }
}
