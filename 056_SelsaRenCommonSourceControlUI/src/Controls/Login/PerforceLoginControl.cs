/*
 * Provides the Perforce variant of the connection login panel, built on DevExpress editors inside
 * a layout control, by overriding BaseLoginControl's settings. User name, password and the
 * remember flag are exposed through the inherited properties. Server, depot and workspace are
 * copied into Model.ConnectionInfo only when ValidateSettings runs, and copied back out by
 * LoadOptions when the repository type changes. Label choice is delegated to the embedded
 * GetVersion control, whose radio index and combo text feed the label overrides.
 * InitializeComponent must run first in the constructor, because SetIcons and the ParentControl
 * assignment both touch controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.Utils;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
    internal class PerforceLoginControl : BaseLoginControl
    {
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        internal TextEdit edtPassword;
        internal TextEdit edtUserName;
        private LayoutControlItem lciUserNameEdit;
        private LayoutControlItem lciPasswordEdit;
        internal CheckEdit chkStoreEncryptedPassword;
        private LayoutControlItem lciEncryptedPass2;
        internal TextEdit edtWorkspace;
        internal TextEdit edtServer;
        private LayoutControlItem lciServerEdit;
        private LayoutControlItem lciDepotEdit;
        private LayoutControlItem lciWorkspaceEdit;
        private PictureEdit pbServerTooltip;
        private LayoutControlItem lciServerPicture;
        private SimpleButton btnTest;
        private LayoutControlItem lciTest2;
        private EmptySpaceItem lciTest1;
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem lciEncryptedPAss1;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem11;
        private EmptySpaceItem emptySpaceItem12;
        private EmptySpaceItem emptySpaceItem13;
        private EmptySpaceItem emptySpaceItem14;
        private EmptySpaceItem emptySpaceItem17;
        private EmptySpaceItem emptySpaceItem21;
        private GetVersion getVersion;
        private LayoutControlItem lciGetVersion;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem6;
        internal ButtonEdit edtDepot;
        private LabelControl lblDepot;
        private LabelControl lblWorkspace;
        private LabelControl lblHost;
        private LabelControl lblPassword;
        private LabelControl lblUsername;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;

        public PerforceLoginControl()
        {
            InitializeComponent();
            SetIcons();
            // Gives the embedded GetVersion control a reference back to this panel; getVersion
            // exists only after InitializeComponent.
            getVersion.ParentControl = this;
        }

        protected override bool RequiresAuthentication => true;
        protected override bool GetLatestForValidation => true;
        protected override bool SkipRepoStructureCheck => false;
        protected override bool CanSelectProjectPath => false;
        protected override bool RequiresProjectPath => false;
        /// <summary>
        /// Only the second radio option (index 1) asks for label validation; index 0 or any other
        /// index yields false.
        /// </summary>
        protected override bool LabelRequiresValidation => getVersion.radioGroup1.SelectedIndex == 1;
        protected override string LabelText => getVersion.cmbLabel.Text;
        protected override RepositoryType RepoType => RepositoryType.Perforce;

        /// <summary>
        /// The getter always returns an empty string and assigned values are discarded, so base
        /// code that writes these properties has no effect here.
        /// </summary>
        protected internal override string Repository
        {
            get => string.Empty;
            set { }
        }

        protected override string UserName
        {
            // Trimmed on read, so spaces around the typed name never reach the base class, while
            // the setter writes the value unchanged.
            get => edtUserName.Text.Trim();
            set => edtUserName.Text = value;
        }

        protected override string Password
        {
            // Trimmed the same way as UserName, so leading or trailing spaces in the box are
            // dropped before the base class sees the password.
            get => edtPassword.Text.Trim();
            set => edtPassword.Text = value;
        }

        protected override string KeyPairPath => string.Empty;

        protected internal override bool StoreEncryptedPassword
        {
            get => chkStoreEncryptedPassword.Checked;
            set => chkStoreEncryptedPassword.Checked = value;
        }

        protected internal override string ProjectPath
        {
            get => string.Empty;
            set { }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The Test button has no handler in this class; it is passed to the inherited
            // InitBtnTest once the control loads.
            InitBtnTest(btnTest);
        }

        /// <summary>
        /// Empty, because this panel has neither a project nor a repository control to select.
        /// </summary>
        protected override void SelectCurrentProjectControl() { }

        protected override void SelectCurrentRepositoryControl() { }

        internal override void SetCurrentEdtUserNameState(bool enable) =>
            edtUserName.Enabled = enable;

        internal override void SetCurrentEdtPasswordState(bool enable) =>
            edtPassword.Enabled = enable;

        internal override void SetCurrentStoreEncryptedPasswordState(bool enable) =>
            chkStoreEncryptedPassword.Enabled = enable;

        /// <summary>
        /// Copies the three server-side boxes into Model.ConnectionInfo untrimmed and returns true
        /// whatever fullValidation is, so empty fields are accepted.
        /// </summary>
        protected override bool ValidateSettings(bool fullValidation)
        {
            Model.ConnectionInfo.Server = edtServer.Text;
            Model.ConnectionInfo.Depot = edtDepot.Text;
            Model.ConnectionInfo.Workspace = edtWorkspace.Text;

            return true;
        }

        public override bool LoadOptions(bool isTypeChanged)
        {
            // Credentials and server fields are reloaded from the model only on a type change;
            // otherwise only the label area's visibility is refreshed from Model.ShowLabel,
            // keeping text the user already typed.
            if (isTypeChanged)
            {
                edtUserName.Text = Model.ConnectionInfo.UserName;
                edtPassword.Text = Model.ConnectionInfo.Password;
                chkStoreEncryptedPassword.Checked = Model.ConnectionInfo.StoreEncryptedPassword;
            }
            lciGetVersion.ContentVisible = Model.ShowLabel;

            if (isTypeChanged)
            {
                InitPerforce();
            }
            return true;
        }
        private void InitPerforce()
        {
            edtServer.Text = Model.ConnectionInfo.Server;
            edtDepot.Text = Model.ConnectionInfo.Depot;
            edtWorkspace.Text = Model.ConnectionInfo.Workspace;
        }

        private void SetIcons()
        {
            pbServerTooltip.Image = Icons.COMMON_TOOLTIP.Small();
        }

        /// <summary>
        /// Builds a new SuperToolTip with a single item on every hover and assigns it to the
        /// picture, replacing the previous one.
        /// </summary>
        private void pbServerTooltip_MouseHover(object sender, EventArgs e)
        {
            if (!(sender is PictureEdit)) return;
            if (!(sender is PictureEdit pb)) return;

            var superTip = new SuperToolTip();
            var info1 = new ToolTipItem();

            superTip.Items.Add(info1);
            info1.Text = Properties.GuiStrings.PERFORCE_TOOLTIP;
            pbServerTooltip.SuperTip = superTip;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal (disposing true); the
            // base class then finishes either way.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels sit in a 61-pixel column at x 0, editors start at x 61, and EmptySpaceItems fill
        /// the rest of each row to 534 pixels. For example, row one is the label from 0 to 61, the
        /// user name from 61 to 294 and emptySpaceItem1 from 294 to 534. The BeginInit and
        /// SuspendLayout calls, paired with EndInit and ResumeLayout at the end, bracket all
        /// property setting so the layout is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            chkStoreEncryptedPassword = new CheckEdit();
            layoutControl1 = new LayoutControl();
            lblDepot = new LabelControl();
            lblWorkspace = new LabelControl();
            lblHost = new LabelControl();
            lblPassword = new LabelControl();
            lblUsername = new LabelControl();
            btnTest = new SimpleButton();
            pbServerTooltip = new PictureEdit();
            edtWorkspace = new TextEdit();
            edtServer = new TextEdit();
            edtPassword = new TextEdit();
            edtUserName = new TextEdit();
            edtDepot = new ButtonEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            lciUserNameEdit = new LayoutControlItem();
            lciPasswordEdit = new LayoutControlItem();
            lciEncryptedPass2 = new LayoutControlItem();
            lciServerEdit = new LayoutControlItem();
            lciWorkspaceEdit = new LayoutControlItem();
            lciServerPicture = new LayoutControlItem();
            lciTest2 = new LayoutControlItem();
            lciTest1 = new EmptySpaceItem();
            emptySpaceItem4 = new EmptySpaceItem();
            lciEncryptedPAss1 = new EmptySpaceItem();
            emptySpaceItem1 = new EmptySpaceItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem11 = new EmptySpaceItem();
            emptySpaceItem12 = new EmptySpaceItem();
            emptySpaceItem17 = new EmptySpaceItem();
            emptySpaceItem21 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem6 = new EmptySpaceItem();
            lciDepotEdit = new LayoutControlItem();
            emptySpaceItem13 = new EmptySpaceItem();
            emptySpaceItem14 = new EmptySpaceItem();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            getVersion = new GetVersion();
            lciGetVersion = new LayoutControlItem();
            ((ISupportInitialize)chkStoreEncryptedPassword.Properties).BeginInit();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)pbServerTooltip.Properties).BeginInit();
            ((ISupportInitialize)edtWorkspace.Properties).BeginInit();
            ((ISupportInitialize)edtServer.Properties).BeginInit();
            ((ISupportInitialize)edtPassword.Properties).BeginInit();
            ((ISupportInitialize)edtUserName.Properties).BeginInit();
            ((ISupportInitialize)edtDepot.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)lciUserNameEdit).BeginInit();
            ((ISupportInitialize)lciPasswordEdit).BeginInit();
            ((ISupportInitialize)lciEncryptedPass2).BeginInit();
            ((ISupportInitialize)lciServerEdit).BeginInit();
            ((ISupportInitialize)lciWorkspaceEdit).BeginInit();
            ((ISupportInitialize)lciServerPicture).BeginInit();
            ((ISupportInitialize)lciTest2).BeginInit();
            ((ISupportInitialize)lciTest1).BeginInit();
            ((ISupportInitialize)emptySpaceItem4).BeginInit();
            ((ISupportInitialize)lciEncryptedPAss1).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem11).BeginInit();
            ((ISupportInitialize)emptySpaceItem12).BeginInit();
            ((ISupportInitialize)emptySpaceItem17).BeginInit();
            ((ISupportInitialize)emptySpaceItem21).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem6).BeginInit();
            ((ISupportInitialize)lciDepotEdit).BeginInit();
            ((ISupportInitialize)emptySpaceItem13).BeginInit();
            ((ISupportInitialize)emptySpaceItem14).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)lciGetVersion).BeginInit();
            SuspendLayout();
            // 
            // chkStoreEncryptedPassword
            // 
            chkStoreEncryptedPassword.Location = new Point(63, 62);
            chkStoreEncryptedPassword.Margin = new System.Windows.Forms.Padding(0);
            chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
            chkStoreEncryptedPassword.Properties.Caption = "Remember password";
            chkStoreEncryptedPassword.Size = new Size(232, 19);
            chkStoreEncryptedPassword.StyleController = layoutControl1;
            chkStoreEncryptedPassword.TabIndex = 11;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(lblDepot);
            layoutControl1.Controls.Add(lblWorkspace);
            layoutControl1.Controls.Add(lblHost);
            layoutControl1.Controls.Add(lblPassword);
            layoutControl1.Controls.Add(lblUsername);
            layoutControl1.Controls.Add(getVersion);
            layoutControl1.Controls.Add(btnTest);
            layoutControl1.Controls.Add(pbServerTooltip);
            layoutControl1.Controls.Add(edtWorkspace);
            layoutControl1.Controls.Add(edtServer);
            layoutControl1.Controls.Add(edtPassword);
            layoutControl1.Controls.Add(edtUserName);
            layoutControl1.Controls.Add(chkStoreEncryptedPassword);
            layoutControl1.Controls.Add(edtDepot);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(2, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(763, 245, 406, 462);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(535, 600);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // lblDepot
            // 
            lblDepot.Location = new Point(3, 142);
            lblDepot.Name = "lblDepot";
            lblDepot.Size = new Size(57, 22);
            lblDepot.StyleController = layoutControl1;
            lblDepot.TabIndex = 33;
            lblDepot.Text = "Depot:";
            // 
            // lblWorkspace
            // 
            lblWorkspace.Location = new Point(3, 114);
            lblWorkspace.Name = "lblWorkspace";
            lblWorkspace.Size = new Size(57, 18);
            lblWorkspace.StyleController = layoutControl1;
            lblWorkspace.TabIndex = 32;
            lblWorkspace.Text = "Workspace:";
            // 
            // lblHost
            // 
            lblHost.Location = new Point(3, 86);
            lblHost.Name = "lblHost";
            lblHost.Size = new Size(57, 20);
            lblHost.StyleController = layoutControl1;
            lblHost.TabIndex = 31;
            lblHost.Text = "Host:";
            // 
            // lblPassword
            // 
            lblPassword.Location = new Point(3, 36);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(57, 20);
            lblPassword.StyleController = layoutControl1;
            lblPassword.TabIndex = 30;
            lblPassword.Text = "Password:";
            // 
            // lblUsername
            // 
            lblUsername.Location = new Point(3, 8);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(57, 18);
            lblUsername.StyleController = layoutControl1;
            lblUsername.TabIndex = 29;
            lblUsername.Text = "Username:";
            // 
            // btnTest
            // 
            btnTest.Appearance.BackColor = Color.Transparent;
            btnTest.Appearance.Options.UseBackColor = true;
            btnTest.Location = new Point(376, 172);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 26);
            btnTest.StyleController = layoutControl1;
            btnTest.TabIndex = 27;
            btnTest.Text = "Test";
            // 
            // pbServerTooltip
            // 
            pbServerTooltip.Anchor = AnchorStyles.None;
            pbServerTooltip.Cursor = Cursors.Default;
            pbServerTooltip.Location = new Point(456, 88);
            pbServerTooltip.Name = "pbServerTooltip";
            pbServerTooltip.Properties.AllowFocused = false;
            pbServerTooltip.Properties.Appearance.BackColor = Color.Transparent;
            pbServerTooltip.Properties.Appearance.Options.UseBackColor = true;
            pbServerTooltip.Properties.BorderStyle = BorderStyles.NoBorder;
            pbServerTooltip.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pbServerTooltip.Properties.ShowMenu = false;
            pbServerTooltip.Size = new Size(12, 19);
            pbServerTooltip.StyleController = layoutControl1;
            pbServerTooltip.TabIndex = 25;
            pbServerTooltip.MouseHover += new EventHandler(pbServerTooltip_MouseHover);
            // 
            // edtWorkspace
            // 
            edtWorkspace.Location = new Point(64, 114);
            edtWorkspace.MinimumSize = new Size(0, 22);
            edtWorkspace.Name = "edtWorkspace";
            edtWorkspace.Properties.AutoHeight = false;
            edtWorkspace.Size = new Size(388, 22);
            edtWorkspace.StyleController = layoutControl1;
            edtWorkspace.TabIndex = 23;
            // 
            // edtServer
            // 
            edtServer.Location = new Point(64, 86);
            edtServer.MinimumSize = new Size(0, 22);
            edtServer.Name = "edtServer";
            edtServer.Properties.AutoHeight = false;
            edtServer.Size = new Size(388, 22);
            edtServer.StyleController = layoutControl1;
            edtServer.TabIndex = 21;
            // 
            // edtPassword
            // 
            edtPassword.Location = new Point(64, 36);
            edtPassword.MinimumSize = new Size(0, 22);
            edtPassword.Name = "edtPassword";
            edtPassword.Properties.AutoHeight = false;
            edtPassword.Properties.UseSystemPasswordChar = true;
            edtPassword.Size = new Size(229, 22);
            edtPassword.StyleController = layoutControl1;
            edtPassword.TabIndex = 10;
            // 
            // edtUserName
            // 
            edtUserName.Location = new Point(64, 8);
            edtUserName.MinimumSize = new Size(0, 22);
            edtUserName.Name = "edtUserName";
            edtUserName.Properties.AutoHeight = false;
            edtUserName.Size = new Size(229, 22);
            edtUserName.StyleController = layoutControl1;
            edtUserName.TabIndex = 9;
            // 
            // edtDepot
            // 
            edtDepot.Location = new Point(64, 142);
            edtDepot.MinimumSize = new Size(0, 22);
            edtDepot.Name = "edtDepot";
            edtDepot.Properties.AutoHeight = false;
            edtDepot.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph) });
            edtDepot.Size = new Size(388, 22);
            edtDepot.StyleController = layoutControl1;
            edtDepot.TabIndex = 22;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                lciUserNameEdit,
                lciPasswordEdit,
                lciEncryptedPass2,
                lciServerEdit,
                lciWorkspaceEdit,
                lciServerPicture,
                lciTest2,
                lciTest1,
                emptySpaceItem4,
                lciEncryptedPAss1,
                emptySpaceItem1,
                emptySpaceItem2,
                emptySpaceItem11,
                emptySpaceItem12,
                emptySpaceItem17,
                emptySpaceItem21,
                lciGetVersion,
                emptySpaceItem3,
                emptySpaceItem5,
                emptySpaceItem6,
                lciDepotEdit,
                emptySpaceItem13,
                emptySpaceItem14,
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4,
                layoutControlItem5});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 2, 0);
            layoutControlGroup1.Size = new Size(535, 600);
            layoutControlGroup1.TextVisible = false;
            // 
            // lciUserNameEdit
            // 
            lciUserNameEdit.Control = edtUserName;
            lciUserNameEdit.Location = new Point(61, 4);
            lciUserNameEdit.MinSize = new Size(233, 28);
            lciUserNameEdit.Name = "lciUserNameEdit";
            lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciUserNameEdit.Size = new Size(233, 28);
            lciUserNameEdit.SizeConstraintsType = SizeConstraintsType.Custom;
            lciUserNameEdit.Text = "Username:";
            lciUserNameEdit.TextAlignMode = TextAlignModeItem.AutoSize;
            lciUserNameEdit.TextSize = new Size(0, 0);
            lciUserNameEdit.TextToControlDistance = 0;
            lciUserNameEdit.TextVisible = false;
            // 
            // lciPasswordEdit
            // 
            lciPasswordEdit.Control = edtPassword;
            lciPasswordEdit.Location = new Point(61, 32);
            lciPasswordEdit.MinSize = new Size(233, 25);
            lciPasswordEdit.Name = "lciPasswordEdit";
            lciPasswordEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            lciPasswordEdit.Size = new Size(233, 26);
            lciPasswordEdit.SizeConstraintsType = SizeConstraintsType.Custom;
            lciPasswordEdit.Text = "Password:";
            lciPasswordEdit.TextAlignMode = TextAlignModeItem.AutoSize;
            lciPasswordEdit.TextSize = new Size(0, 0);
            lciPasswordEdit.TextToControlDistance = 0;
            lciPasswordEdit.TextVisible = false;
            // 
            // lciEncryptedPass2
            // 
            lciEncryptedPass2.Control = chkStoreEncryptedPassword;
            lciEncryptedPass2.Location = new Point(61, 58);
            lciEncryptedPass2.MinSize = new Size(50, 22);
            lciEncryptedPass2.Name = "lciEncryptedPass2";
            lciEncryptedPass2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 2, 2);
            lciEncryptedPass2.Size = new Size(233, 24);
            lciEncryptedPass2.SizeConstraintsType = SizeConstraintsType.Custom;
            lciEncryptedPass2.TextSize = new Size(0, 0);
            lciEncryptedPass2.TextVisible = false;
            // 
            // lciServerEdit
            // 
            lciServerEdit.Control = edtServer;
            lciServerEdit.Location = new Point(61, 82);
            lciServerEdit.MinSize = new Size(392, 28);
            lciServerEdit.Name = "lciServerEdit";
            lciServerEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciServerEdit.Size = new Size(392, 28);
            lciServerEdit.SizeConstraintsType = SizeConstraintsType.Custom;
            lciServerEdit.Text = "Host:";
            lciServerEdit.TextAlignMode = TextAlignModeItem.AutoSize;
            lciServerEdit.TextSize = new Size(0, 0);
            lciServerEdit.TextToControlDistance = 0;
            lciServerEdit.TextVisible = false;
            // 
            // lciWorkspaceEdit
            // 
            lciWorkspaceEdit.Control = edtWorkspace;
            lciWorkspaceEdit.Location = new Point(61, 110);
            lciWorkspaceEdit.MinSize = new Size(392, 28);
            lciWorkspaceEdit.Name = "lciWorkspaceEdit";
            lciWorkspaceEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciWorkspaceEdit.Size = new Size(392, 28);
            lciWorkspaceEdit.SizeConstraintsType = SizeConstraintsType.Custom;
            lciWorkspaceEdit.Text = "Workspace:";
            lciWorkspaceEdit.TextAlignMode = TextAlignModeItem.AutoSize;
            lciWorkspaceEdit.TextSize = new Size(0, 0);
            lciWorkspaceEdit.TextToControlDistance = 0;
            lciWorkspaceEdit.TextVisible = false;
            // 
            // lciServerPicture
            // 
            lciServerPicture.Control = pbServerTooltip;
            lciServerPicture.Location = new Point(455, 82);
            lciServerPicture.MinSize = new Size(14, 1);
            lciServerPicture.Name = "lciServerPicture";
            lciServerPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 4, 5);
            lciServerPicture.Size = new Size(14, 28);
            lciServerPicture.SizeConstraintsType = SizeConstraintsType.Custom;
            lciServerPicture.TextSize = new Size(0, 0);
            lciServerPicture.TextVisible = false;
            // 
            // lciTest2
            // 
            lciTest2.Control = btnTest;
            lciTest2.Location = new Point(373, 170);
            lciTest2.MinSize = new Size(80, 23);
            lciTest2.Name = "lciTest2";
            lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 3, 0, 1);
            lciTest2.Size = new Size(80, 27);
            lciTest2.SizeConstraintsType = SizeConstraintsType.Custom;
            lciTest2.TextSize = new Size(0, 0);
            lciTest2.TextVisible = false;
            // 
            // lciTest1
            // 
            lciTest1.AllowHotTrack = false;
            lciTest1.Location = new Point(0, 170);
            lciTest1.MinSize = new Size(373, 1);
            lciTest1.Name = "lciTest1";
            lciTest1.Size = new Size(373, 27);
            lciTest1.SizeConstraintsType = SizeConstraintsType.Custom;
            lciTest1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(0, 335);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(534, 263);
            emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // lciEncryptedPAss1
            // 
            lciEncryptedPAss1.AllowHotTrack = false;
            lciEncryptedPAss1.Location = new Point(0, 58);
            lciEncryptedPAss1.MinSize = new Size(61, 22);
            lciEncryptedPAss1.Name = "lciEncryptedPAss1";
            lciEncryptedPAss1.Size = new Size(61, 24);
            lciEncryptedPAss1.SizeConstraintsType = SizeConstraintsType.Custom;
            lciEncryptedPAss1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(294, 4);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(240, 28);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(294, 32);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(240, 26);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new Point(453, 82);
            emptySpaceItem11.MinSize = new Size(2, 1);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new Size(2, 28);
            emptySpaceItem11.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem11.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem12
            // 
            emptySpaceItem12.AllowHotTrack = false;
            emptySpaceItem12.Location = new Point(469, 82);
            emptySpaceItem12.Name = "emptySpaceItem12";
            emptySpaceItem12.Size = new Size(65, 28);
            emptySpaceItem12.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            emptySpaceItem17.AllowHotTrack = false;
            emptySpaceItem17.Location = new Point(453, 170);
            emptySpaceItem17.Name = "emptySpaceItem17";
            emptySpaceItem17.Size = new Size(81, 27);
            emptySpaceItem17.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem21
            // 
            emptySpaceItem21.AllowHotTrack = false;
            emptySpaceItem21.Location = new Point(294, 58);
            emptySpaceItem21.Name = "emptySpaceItem21";
            emptySpaceItem21.Size = new Size(240, 24);
            emptySpaceItem21.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(489, 201);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(45, 134);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new Point(0, 0);
            emptySpaceItem5.MinSize = new Size(10, 4);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new Size(534, 4);
            emptySpaceItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(0, 197);
            emptySpaceItem6.MinSize = new Size(10, 4);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(534, 4);
            emptySpaceItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // lciDepotEdit
            // 
            lciDepotEdit.Control = edtDepot;
            lciDepotEdit.Location = new Point(61, 138);
            lciDepotEdit.MinSize = new Size(392, 32);
            lciDepotEdit.Name = "lciDepotEdit";
            lciDepotEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciDepotEdit.Size = new Size(392, 32);
            lciDepotEdit.SizeConstraintsType = SizeConstraintsType.Custom;
            lciDepotEdit.Text = "Depot:";
            lciDepotEdit.TextAlignMode = TextAlignModeItem.AutoSize;
            lciDepotEdit.TextSize = new Size(0, 0);
            lciDepotEdit.TextToControlDistance = 0;
            lciDepotEdit.TextVisible = false;
            // 
            // emptySpaceItem13
            // 
            emptySpaceItem13.AllowHotTrack = false;
            emptySpaceItem13.Location = new Point(453, 138);
            emptySpaceItem13.Name = "emptySpaceItem13";
            emptySpaceItem13.Size = new Size(81, 32);
            emptySpaceItem13.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem14
            // 
            emptySpaceItem14.AllowHotTrack = false;
            emptySpaceItem14.Location = new Point(453, 110);
            emptySpaceItem14.Name = "emptySpaceItem14";
            emptySpaceItem14.Size = new Size(81, 28);
            emptySpaceItem14.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblUsername;
            layoutControlItem1.Location = new Point(0, 4);
            layoutControlItem1.MinSize = new Size(61, 17);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            layoutControlItem1.Size = new Size(61, 28);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = lblPassword;
            layoutControlItem2.Location = new Point(0, 32);
            layoutControlItem2.MinSize = new Size(61, 17);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem2.Size = new Size(61, 26);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = lblHost;
            layoutControlItem3.Location = new Point(0, 82);
            layoutControlItem3.MinSize = new Size(61, 17);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            layoutControlItem3.Size = new Size(61, 28);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = lblWorkspace;
            layoutControlItem4.Location = new Point(0, 110);
            layoutControlItem4.MinSize = new Size(61, 17);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            layoutControlItem4.Size = new Size(61, 28);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = lblDepot;
            layoutControlItem5.Location = new Point(0, 138);
            layoutControlItem5.MinSize = new Size(61, 17);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            layoutControlItem5.Size = new Size(61, 32);
            layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // getVersion
            // 
            getVersion.Location = new Point(1, 203);
            getVersion.MinimumSize = new Size(487, 79);
            getVersion.Name = "getVersion";
            getVersion.Size = new Size(487, 79);
            getVersion.TabIndex = 28;
            // 
            // lciGetVersion
            // 
            lciGetVersion.Control = getVersion;
            lciGetVersion.Location = new Point(0, 201);
            lciGetVersion.MinSize = new Size(489, 134);
            lciGetVersion.Name = "lciGetVersion";
            lciGetVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 55);
            lciGetVersion.Size = new Size(489, 134);
            lciGetVersion.SizeConstraintsType = SizeConstraintsType.Custom;
            lciGetVersion.TextSize = new Size(0, 0);
            lciGetVersion.TextVisible = false;
            // 
            // PerforceLoginControl
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Name = "PerforceLoginControl";
            Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            Size = new Size(537, 600);
            ((ISupportInitialize)chkStoreEncryptedPassword.Properties).EndInit();
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)pbServerTooltip.Properties).EndInit();
            ((ISupportInitialize)edtWorkspace.Properties).EndInit();
            ((ISupportInitialize)edtServer.Properties).EndInit();
            ((ISupportInitialize)edtPassword.Properties).EndInit();
            ((ISupportInitialize)edtUserName.Properties).EndInit();
            ((ISupportInitialize)edtDepot.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)lciUserNameEdit).EndInit();
            ((ISupportInitialize)lciPasswordEdit).EndInit();
            ((ISupportInitialize)lciEncryptedPass2).EndInit();
            ((ISupportInitialize)lciServerEdit).EndInit();
            ((ISupportInitialize)lciWorkspaceEdit).EndInit();
            ((ISupportInitialize)lciServerPicture).EndInit();
            ((ISupportInitialize)lciTest2).EndInit();
            ((ISupportInitialize)lciTest1).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)lciEncryptedPAss1).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem11).EndInit();
            ((ISupportInitialize)emptySpaceItem12).EndInit();
            ((ISupportInitialize)emptySpaceItem17).EndInit();
            ((ISupportInitialize)emptySpaceItem21).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem6).EndInit();
            ((ISupportInitialize)lciDepotEdit).EndInit();
            ((ISupportInitialize)emptySpaceItem13).EndInit();
            ((ISupportInitialize)emptySpaceItem14).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)lciGetVersion).EndInit();
            ResumeLayout(false);
        }
    }
}
