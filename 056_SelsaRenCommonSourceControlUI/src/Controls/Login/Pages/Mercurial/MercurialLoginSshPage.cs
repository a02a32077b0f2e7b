/*
 * Provides the SSH settings page for a Mercurial connection, with fields for the key pair path,
 * repository, branch and project. The constructor builds the DevExpress layout and then assigns
 * icons to the controls it created. LoadOptions fills the fields from the first saved connection
 * whose type matches RepoType. ValidateSettings checks the given path and the key file in a fixed
 * order and sets Message on the first failure. Hovering over the help picture attaches a tooltip
 * to it.
 */
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ControlStrings = SelsaRen.Common.SourceControl.UI.Properties.GuiStrings;
using BaseControl = SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Mercurial
{
    /// <summary>
    /// Serves as the SSH variant of the Mercurial login pages, identified to callers through
    /// RepoType.
    /// </summary>
    internal class MercurialLoginSshPage : BaseControl, ILoginPage
    {
        private IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal DevExpress.XtraEditors.TextEdit edtRepository;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryEdit;
        private DevExpress.XtraEditors.PictureEdit pbRepoTooltip;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryPicture;
        internal DevExpress.XtraEditors.ButtonEdit edtProject;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectEdit;
        internal DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraLayout.LayoutControlItem lciTest2;
        private DevExpress.XtraLayout.EmptySpaceItem lciTest1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        internal DevExpress.XtraEditors.SimpleButton btnRefreshBranches;
        private DevExpress.XtraLayout.LayoutControlItem lciBranchButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        internal GetVersion getVersion;
        internal DevExpress.XtraLayout.LayoutControlItem lciGetVersion;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
        internal DevExpress.XtraEditors.TextEdit edtKeyPairPath;
        private DevExpress.XtraLayout.LayoutControlItem lciKeyPairEdit;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.LabelControl lblKeyPar;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.LabelControl lblProject;
        private DevExpress.XtraEditors.LabelControl lblBranch;
        private DevExpress.XtraEditors.LabelControl lblRepository;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        internal DevExpress.XtraEditors.ComboBoxEdit cmbMercurialBranch;
        private DevExpress.XtraLayout.LayoutControlItem lciBranchEdit;

        #region Properties

        /// <summary>
        /// LoadOptions uses this value as the filter key when picking a stored connection.
        /// </summary>
        public RepositoryType RepoType => RepositoryType.Ssh;

        #endregion

        #region Constructors

        public MercurialLoginSshPage()
        {
            // InitializeComponent must run first, because SetIcons reads controls that are created
            // there. Reversing the two calls would throw a NullReferenceException.
            InitializeComponent();
            SetIcons();
        }

        #endregion

        #region Methods

        internal override void LoadOptions(List<ScConnectionInfo> connectionInfoList)
        {
            // Only the first matching entry is used, so any later SSH entries in the list are
            // ignored.
            var connectionInfo = connectionInfoList.FirstOrDefault(item => item.RepositoryType == RepoType);
            // When no entry matches, every field keeps its current text.
            if (connectionInfo == null)
            {
                return;
            }

            edtKeyPairPath.Text = connectionInfo.KeyPairPath;
            // A null or empty stored branch falls back to the default branch resource string.
            cmbMercurialBranch.Text = string.IsNullOrEmpty(connectionInfo.Branch) ? 
                Properties.ControlStrings.DEFAULT_MERCURIAL_BRANCH : connectionInfo.Branch;
            

            // The repository field is cleared first so that stale text does not remain when no
            // server is stored. The project field is not cleared here.
            edtRepository.Text = string.Empty;
            if (!string.IsNullOrEmpty(connectionInfo.Server) || !string.IsNullOrEmpty(connectionInfo.Server))
            {
                // The URL is built by joining with a slash: Server "srv" and Repository "repo"
                // give "srv/repo".
                edtRepository.Text = connectionInfo.Server + "/" + connectionInfo.Repository;
                edtProject.Text = connectionInfo.ProjectPath;
            }
        }

        /// <summary>
        /// Checks run in order, and the first failure sets Message and returns false. The protocol
        /// check reads fullPath, not the repository field, and this method never reassigns
        /// fullPath.
        /// </summary>
        public override bool ValidateSettings(ref string fullPath)
        {
            if (!BaseLoginControl.HasProtocol(fullPath, Properties.ControlStrings.SSH_PROTOCOL))
            {
                Message = Properties.Resources.INAPPROPRIATE_URL_SSH;
                return false;
            }

            // Trimming makes a whitespace-only path count as empty, and the file-existence check
            // uses the trimmed value.
            var keyPair = edtKeyPairPath.Text.Trim();
            if (string.IsNullOrEmpty(keyPair))
            {
                Message = GuiStrings.ENTER_PPK_KEY_PATH;
                return false;
            }

            if (!System.IO.File.Exists(keyPair))
            {
                Message = GuiStrings.FILE_NOT_FOUND + keyPair;
                return false;
            }

            if (string.IsNullOrEmpty(edtKeyPairPath.Text))
            {
                Message = Properties.GuiStrings.EnterSourceControlKeypair;
                return false;
            }

            // Any repository text containing this host name is rejected, using an ordinal,
            // case-sensitive match.
            if (edtRepository.Text.Contains("bitbucket.org"))
            {
                Message = GuiStrings.MERCURIAL_ON_BITBUCKET_NOT_SUPPORTED;
                return false;
            }

            return true;
        }

        private void SetIcons()
        {
            // Index 0 is the ellipsis button that InitializeComponent adds to edtProject.
            btnRefreshBranches.Image = SelsaRen.Common.UI.Icons.Refresh.Small();
            pbRepoTooltip.Image = Icons.HELP_ICON_16X16.Small();
            edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.FOLDER_BLUE_16X16.Small();
        }
        #endregion

        private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
        {
            if (!(sender is PictureEdit))
            {
                return;
            }

            if (!(sender is PictureEdit))
            {
                return;
            }

            // A new tooltip is built on every hover and replaces the previous one on
            // pbRepoTooltip.
            var superToolTip = new SuperToolTip();
            var toolTipItem1 = new ToolTipItem();
            superToolTip.Items.Add(toolTipItem1);

            toolTipItem1.Text = ControlStrings.MERCURIAL_TOOLTIOP_SSH;

            pbRepoTooltip.SuperTip = superToolTip;

        }

        /// <summary>
        /// The designer container is disposed only on explicit disposal, not on finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every BeginInit call is paired with an EndInit call, and layout stays suspended until
        /// all properties are set. This method also wires the MouseHover handler.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblProject = new DevExpress.XtraEditors.LabelControl();
            this.lblBranch = new DevExpress.XtraEditors.LabelControl();
            this.lblRepository = new DevExpress.XtraEditors.LabelControl();
            this.lblKeyPar = new DevExpress.XtraEditors.LabelControl();
            this.getVersion = new SelsaRen.Common.SourceControl.UI.Controls.Login.GetVersion();
            this.btnRefreshBranches = new DevExpress.XtraEditors.SimpleButton();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.edtProject = new DevExpress.XtraEditors.ButtonEdit();
            this.pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
            this.edtRepository = new DevExpress.XtraEditors.TextEdit();
            this.edtKeyPairPath = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciKeyPairEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciBranchButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciGetVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciBranchEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.cmbMercurialBranch = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtKeyPairPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciKeyPairEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGetVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMercurialBranch.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblProject);
            this.layoutControl1.Controls.Add(this.lblBranch);
            this.layoutControl1.Controls.Add(this.lblRepository);
            this.layoutControl1.Controls.Add(this.lblKeyPar);
            this.layoutControl1.Controls.Add(this.getVersion);
            this.layoutControl1.Controls.Add(this.btnRefreshBranches);
            this.layoutControl1.Controls.Add(this.btnTest);
            this.layoutControl1.Controls.Add(this.edtProject);
            this.layoutControl1.Controls.Add(this.pbRepoTooltip);
            this.layoutControl1.Controls.Add(this.edtRepository);
            this.layoutControl1.Controls.Add(this.cmbMercurialBranch);
            this.layoutControl1.Controls.Add(this.edtKeyPairPath);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 406, 462);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(537, 600);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // lblProject
            // 
            this.lblProject.Location = new System.Drawing.Point(3, 93);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(70, 22);
            this.lblProject.StyleController = this.layoutControl1;
            this.lblProject.TabIndex = 39;
            this.lblProject.Text = "Project:";
            // 
            // lblBranch
            // 
            this.lblBranch.Location = new System.Drawing.Point(3, 63);
            this.lblBranch.Name = "lblBranch";
            this.lblBranch.Size = new System.Drawing.Size(70, 22);
            this.lblBranch.StyleController = this.layoutControl1;
            this.lblBranch.TabIndex = 38;
            this.lblBranch.Text = "Branch:";
            // 
            // lblRepository
            // 
            this.lblRepository.Location = new System.Drawing.Point(3, 33);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(70, 20);
            this.lblRepository.StyleController = this.layoutControl1;
            this.lblRepository.TabIndex = 37;
            this.lblRepository.Text = "Repository:";
            // 
            // lblKeyPar
            // 
            this.lblKeyPar.Location = new System.Drawing.Point(3, 3);
            this.lblKeyPar.Name = "lblKeyPar";
            this.lblKeyPar.Size = new System.Drawing.Size(70, 24);
            this.lblKeyPar.StyleController = this.layoutControl1;
            this.lblKeyPar.TabIndex = 36;
            this.lblKeyPar.Text = "KeyPair Path:";
            // 
            // getVersion
            // 
            this.getVersion.Location = new System.Drawing.Point(1, 151);
            this.getVersion.MinimumSize = new System.Drawing.Size(489, 80);
            this.getVersion.Name = "getVersion";
            this.getVersion.Size = new System.Drawing.Size(489, 80);
            this.getVersion.TabIndex = 35;
            // 
            // btnRefreshBranches
            // 
            this.btnRefreshBranches.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnRefreshBranches.Appearance.Options.UseBackColor = true;
            this.btnRefreshBranches.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnRefreshBranches.Location = new System.Drawing.Point(457, 63);
            this.btnRefreshBranches.MinimumSize = new System.Drawing.Size(0, 22);
            this.btnRefreshBranches.Name = "btnRefreshBranches";
            this.btnRefreshBranches.Size = new System.Drawing.Size(21, 22);
            this.btnRefreshBranches.StyleController = this.layoutControl1;
            this.btnRefreshBranches.TabIndex = 31;
            // 
            // btnTest
            // 
            this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTest.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnTest.Appearance.Options.UseBackColor = true;
            this.btnTest.Location = new System.Drawing.Point(377, 125);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(76, 22);
            this.btnTest.StyleController = this.layoutControl1;
            this.btnTest.TabIndex = 27;
            this.btnTest.Text = "Test";
            // 
            // edtProject
            // 
            this.edtProject.Location = new System.Drawing.Point(77, 93);
            this.edtProject.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtProject.Name = "edtProject";
            this.edtProject.Properties.AutoHeight = false;
            this.edtProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.edtProject.Size = new System.Drawing.Size(376, 22);
            this.edtProject.StyleController = this.layoutControl1;
            this.edtProject.TabIndex = 26;
            // 
            // pbRepoTooltip
            // 
            this.pbRepoTooltip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbRepoTooltip.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbRepoTooltip.Location = new System.Drawing.Point(456, 35);
            this.pbRepoTooltip.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pbRepoTooltip.Name = "pbRepoTooltip";
            this.pbRepoTooltip.Properties.AllowFocused = false;
            this.pbRepoTooltip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbRepoTooltip.Properties.Appearance.Options.UseBackColor = true;
            this.pbRepoTooltip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbRepoTooltip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbRepoTooltip.Properties.ShowMenu = false;
            this.pbRepoTooltip.Size = new System.Drawing.Size(20, 21);
            this.pbRepoTooltip.StyleController = this.layoutControl1;
            this.pbRepoTooltip.TabIndex = 24;
            this.pbRepoTooltip.MouseHover += new System.EventHandler(this.pbRepoTooltip_MouseHover);
            // 
            // edtRepository
            // 
            this.edtRepository.Location = new System.Drawing.Point(77, 33);
            this.edtRepository.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtRepository.Name = "edtRepository";
            this.edtRepository.Properties.AutoHeight = false;
            this.edtRepository.Size = new System.Drawing.Size(376, 22);
            this.edtRepository.StyleController = this.layoutControl1;
            this.edtRepository.TabIndex = 20;
            // 
            // edtKeyPairPath
            // 
            this.edtKeyPairPath.Location = new System.Drawing.Point(77, 3);
            this.edtKeyPairPath.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtKeyPairPath.Name = "edtKeyPairPath";
            this.edtKeyPairPath.Properties.AutoHeight = false;
            this.edtKeyPairPath.Size = new System.Drawing.Size(229, 22);
            this.edtKeyPairPath.StyleController = this.layoutControl1;
            this.edtKeyPairPath.TabIndex = 12;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciKeyPairEdit,
            this.lciBranchEdit,
            this.lciRepositoryEdit,
            this.lciRepositoryPicture,
            this.lciProjectEdit,
            this.lciTest2,
            this.lciTest1,
            this.emptySpaceItem4,
            this.lciBranchButton,
            this.emptySpaceItem5,
            this.emptySpaceItem7,
            this.emptySpaceItem8,
            this.emptySpaceItem10,
            this.emptySpaceItem16,
            this.emptySpaceItem17,
            this.lciGetVersion,
            this.emptySpaceItem3,
            this.emptySpaceItem1,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(537, 600);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciKeyPairEdit
            // 
            this.lciKeyPairEdit.Control = this.edtKeyPairPath;
            this.lciKeyPairEdit.Location = new System.Drawing.Point(74, 0);
            this.lciKeyPairEdit.MinSize = new System.Drawing.Size(233, 28);
            this.lciKeyPairEdit.Name = "lciKeyPairEdit";
            this.lciKeyPairEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.lciKeyPairEdit.Size = new System.Drawing.Size(233, 30);
            this.lciKeyPairEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciKeyPairEdit.Text = "KeyPair Path:";
            this.lciKeyPairEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciKeyPairEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciKeyPairEdit.TextToControlDistance = 0;
            this.lciKeyPairEdit.TextVisible = false;
            // 
            // lciRepositoryEdit
            // 
            this.lciRepositoryEdit.Control = this.edtRepository;
            this.lciRepositoryEdit.Location = new System.Drawing.Point(74, 30);
            this.lciRepositoryEdit.MinSize = new System.Drawing.Size(380, 28);
            this.lciRepositoryEdit.Name = "lciRepositoryEdit";
            this.lciRepositoryEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.lciRepositoryEdit.Size = new System.Drawing.Size(380, 30);
            this.lciRepositoryEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryEdit.Text = "Repository:";
            this.lciRepositoryEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciRepositoryEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryEdit.TextToControlDistance = 0;
            this.lciRepositoryEdit.TextVisible = false;
            // 
            // lciRepositoryPicture
            // 
            this.lciRepositoryPicture.Control = this.pbRepoTooltip;
            this.lciRepositoryPicture.Location = new System.Drawing.Point(455, 30);
            this.lciRepositoryPicture.MinSize = new System.Drawing.Size(22, 24);
            this.lciRepositoryPicture.Name = "lciRepositoryPicture";
            this.lciRepositoryPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 4, 5);
            this.lciRepositoryPicture.Size = new System.Drawing.Size(22, 30);
            this.lciRepositoryPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryPicture.TextVisible = false;
            // 
            // lciProjectEdit
            // 
            this.lciProjectEdit.Control = this.edtProject;
            this.lciProjectEdit.Location = new System.Drawing.Point(74, 90);
            this.lciProjectEdit.MinSize = new System.Drawing.Size(380, 34);
            this.lciProjectEdit.Name = "lciProjectEdit";
            this.lciProjectEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
            this.lciProjectEdit.Size = new System.Drawing.Size(380, 34);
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
            this.lciTest2.Location = new System.Drawing.Point(374, 124);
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
            this.lciTest1.Location = new System.Drawing.Point(0, 124);
            this.lciTest1.MinSize = new System.Drawing.Size(374, 23);
            this.lciTest1.Name = "lciTest1";
            this.lciTest1.Size = new System.Drawing.Size(374, 23);
            this.lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTest1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 252);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(536, 347);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBranchButton
            // 
            this.lciBranchButton.Control = this.btnRefreshBranches;
            this.lciBranchButton.Location = new System.Drawing.Point(454, 60);
            this.lciBranchButton.MinSize = new System.Drawing.Size(25, 1);
            this.lciBranchButton.Name = "lciBranchButton";
            this.lciBranchButton.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.lciBranchButton.Size = new System.Drawing.Size(25, 30);
            this.lciBranchButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBranchButton.TextSize = new System.Drawing.Size(0, 0);
            this.lciBranchButton.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(307, 0);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(229, 30);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(479, 60);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(57, 30);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(454, 30);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(1, 24);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(1, 30);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(477, 30);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(59, 30);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(454, 90);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(82, 34);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(454, 124);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(82, 23);
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciGetVersion
            // 
            this.lciGetVersion.Control = this.getVersion;
            this.lciGetVersion.Location = new System.Drawing.Point(0, 149);
            this.lciGetVersion.MinSize = new System.Drawing.Size(491, 25);
            this.lciGetVersion.Name = "lciGetVersion";
            this.lciGetVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 1, 25);
            this.lciGetVersion.Size = new System.Drawing.Size(491, 103);
            this.lciGetVersion.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciGetVersion.TextSize = new System.Drawing.Size(0, 0);
            this.lciGetVersion.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(491, 149);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(45, 103);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 147);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 2);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(536, 2);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblKeyPar;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(74, 17);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem1.Size = new System.Drawing.Size(74, 30);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblRepository;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 30);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(74, 17);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.layoutControlItem2.Size = new System.Drawing.Size(74, 30);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblBranch;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 60);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(74, 17);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            this.layoutControlItem3.Size = new System.Drawing.Size(74, 30);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblProject;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 90);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(74, 17);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
            this.layoutControlItem4.Size = new System.Drawing.Size(74, 34);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // lciEncryptedPass2
            // 
            this.lciEncryptedPass2.Location = new System.Drawing.Point(77, 113);
            this.lciEncryptedPass2.Name = "lciEncryptedPass2";
            this.lciEncryptedPass2.Size = new System.Drawing.Size(158, 24);
            this.lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
            this.lciEncryptedPass2.TextVisible = false;
            // 
            // lciBranchEdit
            // 
            this.lciBranchEdit.Control = this.cmbMercurialBranch;
            this.lciBranchEdit.Location = new System.Drawing.Point(74, 60);
            this.lciBranchEdit.MinSize = new System.Drawing.Size(380, 28);
            this.lciBranchEdit.Name = "lciBranchEdit";
            this.lciBranchEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            this.lciBranchEdit.Size = new System.Drawing.Size(380, 30);
            this.lciBranchEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciBranchEdit.Text = "Branch:";
            this.lciBranchEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.lciBranchEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciBranchEdit.TextToControlDistance = 0;
            this.lciBranchEdit.TextVisible = false;
            // 
            // cmbMercurialBranch
            // 
            this.cmbMercurialBranch.Location = new System.Drawing.Point(77, 63);
            this.cmbMercurialBranch.MinimumSize = new System.Drawing.Size(0, 22);
            this.cmbMercurialBranch.Name = "cmbMercurialBranch";
            this.cmbMercurialBranch.Properties.AutoHeight = false;
            this.cmbMercurialBranch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbMercurialBranch.Size = new System.Drawing.Size(376, 22);
            this.cmbMercurialBranch.StyleController = this.layoutControl1;
            this.cmbMercurialBranch.TabIndex = 19;
            // 
            // MercurialLoginSshPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "MercurialLoginSshPage";
            this.Size = new System.Drawing.Size(537, 600);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtKeyPairPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciKeyPairEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciGetVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBranchEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMercurialBranch.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
