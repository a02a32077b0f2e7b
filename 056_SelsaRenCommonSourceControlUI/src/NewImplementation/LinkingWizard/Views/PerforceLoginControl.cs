/*
 * Collects Perforce connection details (user name, password, host, workspace, depot and the
 * remember-password flag) in a DevExpress layout and binds each editor to a property of the
 * SourceControlConnectionInfo held by a SourceControlInfoViewModel, using the DevExpress MVVM
 * fluent API. The parameterless constructor builds the controls, icons and bindings, and the model
 * constructor then points the view model at the caller's model. The Test button and the depot
 * browse button both call Validate first. Validate needs non-empty Host and Workspace text before
 * the model is passed on to ConnectionSettings or ProjectSelector.
 */
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.Utils.MVVM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using static SelsaRen.Common.SourceControl.UI.Properties.GuiStrings;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    internal class PerforceLoginControl : XtraUserControl, IValidatable
    {
        /// <summary>
        /// Created when the control is, so SetBinding has a view model to bind to before any model
        /// is assigned.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

        /// <summary>
        /// Initializes a new instance of the <see cref="PerforceLoginControl"/> class
        /// </summary>
        public PerforceLoginControl()
        {
            InitializeComponent();

            SetIcons();
            // Bindings are written as paths through vm.Model, so the model constructor can set
            // Model after this point.
            SetBinding();

            // On a primary screen narrower than 3800 pixels, the spacer beside the Test button
            // shrinks from 376 to 368 wide and the button item from 82 to 70 wide.
            if (Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                lciTest1.Size = new Size(368, 24);
                lciTest2.Size = new Size(70, 24);
            }

            //initialize ButtonEdit
            edtDepot.ButtonClick += OnSelectProjectClicked;
            edtDepot.InitProjectValueManager();

            btnTest.Click += OnTestButtonClicked;
        }
        /// <summary>
        /// Chains to this() so that controls and bindings already exist when the model is attached.
        /// The caller's model object is changed in place to Perforce with the EXTERNAL protocol.
        /// </summary>
        public PerforceLoginControl(SourceControlConnectionInfo model) : this()
        {
            model.SourceControlType = SCNativeType.Perforce;
            model.Protocol = SourceControlConnectionProtocol.EXTERNAL;
            model.FillRecent();

            ViewModel.Model = model;
        }

        //handle test button click
        private void OnTestButtonClicked(object sender, EventArgs e)
        {
            // The Test request is dropped if Host or Workspace is empty. In that case Validate has
            // already shown a message.
            if (!Validate(true))
                return;

            ConnectionSettings.OnTestClicked(ViewModel.Model);
        }

        //handle select project button click
        private void OnSelectProjectClicked(object sender, EventArgs e)
        {
            if (!Validate(true))
                return;

            // A null result is treated as no selection, and the depot is left unchanged.
            string selectedProject =
                    ProjectSelector.ShowSelectProjectForm(ViewModel.Model, false, null);

            if (selectedProject == null)
                return;

            // The editor shows the selection as ProjectSelector returned it, while Model.Depot
            // stores it after StripRootSign.
            edtDepot.Text = selectedProject;
            ViewModel.Model.Depot = selectedProject.StripRootSign();
        }
        /// <summary>
        ///     Sets binding on form components
        /// </summary>
        private void SetBinding()
        {
            // Create the fluent API
            MVVMContextFluentAPI<SourceControlInfoViewModel> fluent = ViewModel.FluentApi(components);
            fluent.SetBinding(edtUserName,
                              control => control.EditValue,
                              vm => vm.Model.Username);
            fluent.SetBinding(edtPassword,
                              control => control.EditValue,
                              vm => vm.Model.Password);
            fluent.SetBinding(edtServer,
                              control => control.EditValue,
                              vm => vm.Model.Host);
            fluent.SetBinding(edtWorkspace,
                              control => control.EditValue,
                              vm => vm.Model.Workspace);
            fluent.SetBinding(edtWorkspace,
                              control => control.EditValue,
                              vm => vm.Model.RelativeProjectPath);
            // Going from model to editor, the depot value passes through ConvertToRootLead. Going
            // from editor back to model, it passes through ConvertToNoRoot.
            fluent.SetBinding(edtDepot,
                              control => control.EditValue,
                              vm => vm.Model.Depot, ProjectExtensions.ConvertToRootLead, ProjectExtensions.ConvertToNoRoot);
            fluent.SetBinding(chkStoreEncryptedPassword,
                              control => control.Checked,
                              vm => vm.Model.StoreEncryptedPassword);
        }

        /// <summary>
        ///     Sets button images
        /// </summary>
        private void SetIcons()
        {
            btnTest.Image = Icons.TEST_CONNECTION.Small();
            pbServerTooltip.Image = Icons.HELP_FILLED.Small();
            // Buttons[0] is the glyph button that InitializeComponent adds to edtDepot, so this
            // must run after InitializeComponent.
            edtDepot.Properties.Buttons[0].ImageOptions.Image = Icons.OPEN_FOLDER.Small();
        }

        //Load the help/tooltip for controls
        private void pbServerTooltip_MouseHover(object sender, EventArgs e)
        {
            // The handler does nothing unless the sender is a PictureEdit.
            if (!(sender is PictureEdit whoCalledMe))
                return;

            // A new SuperToolTip holding the PERFORCE_TOOLTIP text is built and assigned on every
            // hover.
            var folderTip = new SuperToolTip();
            var toolTipItem = new ToolTipItem();
            folderTip.Items.Add(toolTipItem);

            toolTipItem.Text = PERFORCE_TOOLTIP;

            pbServerTooltip.SuperTip = folderTip;
        }

        /// <summary>
        /// Validate the login form's Host and Workspace controls for not being empty.
        /// </summary>
        public bool Validate(bool silent = true)
        {
            // Host is checked before Workspace, so only the first empty field is reported. The
            // check reads the editors' Text, not the model.
            if (string.IsNullOrEmpty(edtServer.Text))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_HOST_NAME_IS_SPECIFIED);
                return false;
            }
            if (string.IsNullOrEmpty(edtWorkspace.Text))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_WORKSPACE_IS_SPECIFIED);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only when it exists and the call comes from
            // Dispose(), then lets the base class release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the form out in rows, each 28 high with 4 to 5 pixel spacers: a 66-wide label
        /// column at x 0 and editors from x 66. Every layout item and editor property set is
        /// wrapped in BeginInit/EndInit, and layout is suspended until all are configured.
        /// </summary>
        private void InitializeComponent()
        {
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
            lciEncryptedPAss1 = new EmptySpaceItem();
            emptySpaceItem1 = new EmptySpaceItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem11 = new EmptySpaceItem();
            emptySpaceItem12 = new EmptySpaceItem();
            emptySpaceItem17 = new EmptySpaceItem();
            emptySpaceItem21 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            lciDepotEdit = new LayoutControlItem();
            emptySpaceItem13 = new EmptySpaceItem();
            emptySpaceItem14 = new EmptySpaceItem();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            emptySpaceItem4 = new EmptySpaceItem();
            emptySpaceItem5 = new EmptySpaceItem();
            emptySpaceItem7 = new EmptySpaceItem();
            emptySpaceItem8 = new EmptySpaceItem();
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
            ((ISupportInitialize)lciEncryptedPAss1).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem11).BeginInit();
            ((ISupportInitialize)emptySpaceItem12).BeginInit();
            ((ISupportInitialize)emptySpaceItem17).BeginInit();
            ((ISupportInitialize)emptySpaceItem21).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)lciDepotEdit).BeginInit();
            ((ISupportInitialize)emptySpaceItem13).BeginInit();
            ((ISupportInitialize)emptySpaceItem14).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem4).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem7).BeginInit();
            ((ISupportInitialize)emptySpaceItem8).BeginInit();
            SuspendLayout();
            // 
            // chkStoreEncryptedPassword
            // 
            chkStoreEncryptedPassword.Location = new Point(68, 65);
            chkStoreEncryptedPassword.Margin = new Padding(0);
            chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
            chkStoreEncryptedPassword.Properties.Caption = "Remember password";
            chkStoreEncryptedPassword.Size = new Size(236, 20);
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
            layoutControl1.Size = new Size(535, 348);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // lblDepot
            // 
            lblDepot.Location = new Point(3, 155);
            lblDepot.Name = "lblDepot";
            lblDepot.Size = new Size(62, 22);
            lblDepot.StyleController = layoutControl1;
            lblDepot.TabIndex = 33;
            lblDepot.Text = "Depot:";
            // 
            // lblWorkspace
            // 
            lblWorkspace.Location = new Point(3, 123);
            lblWorkspace.Name = "lblWorkspace";
            lblWorkspace.Size = new Size(62, 22);
            lblWorkspace.StyleController = layoutControl1;
            lblWorkspace.TabIndex = 32;
            lblWorkspace.Text = "Workspace:";
            // 
            // lblHost
            // 
            lblHost.Location = new Point(3, 91);
            lblHost.Name = "lblHost";
            lblHost.Size = new Size(62, 22);
            lblHost.StyleController = layoutControl1;
            lblHost.TabIndex = 31;
            lblHost.Text = "Host:";
            // 
            // lblPassword
            // 
            lblPassword.Location = new Point(3, 36);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(62, 22);
            lblPassword.StyleController = layoutControl1;
            lblPassword.TabIndex = 30;
            lblPassword.Text = "Password:";
            // 
            // lblUsername
            // 
            lblUsername.Location = new Point(3, 4);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(62, 22);
            lblUsername.StyleController = layoutControl1;
            lblUsername.TabIndex = 29;
            lblUsername.Text = "Username:";
            // 
            // btnTest
            // 
            btnTest.Appearance.BackColor = Color.Transparent;
            btnTest.Appearance.Options.UseBackColor = true;
            btnTest.Location = new Point(382, 187);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 22);
            btnTest.StyleController = layoutControl1;
            btnTest.TabIndex = 27;
            btnTest.Text = "Test";
            // 
            // pbServerTooltip
            // 
            pbServerTooltip.Anchor = AnchorStyles.None;
            pbServerTooltip.Cursor = Cursors.Default;
            pbServerTooltip.Location = new Point(465, 93);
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
            pbServerTooltip.MouseHover += pbServerTooltip_MouseHover;
            // 
            // edtWorkspace
            // 
            edtWorkspace.Location = new Point(69, 123);
            edtWorkspace.MinimumSize = new Size(0, 22);
            edtWorkspace.Name = "edtWorkspace";
            edtWorkspace.Properties.AutoHeight = false;
            edtWorkspace.Size = new Size(388, 22);
            edtWorkspace.StyleController = layoutControl1;
            edtWorkspace.TabIndex = 23;
            // 
            // edtServer
            // 
            edtServer.Location = new Point(69, 91);
            edtServer.MinimumSize = new Size(0, 22);
            edtServer.Name = "edtServer";
            edtServer.Properties.AutoHeight = false;
            edtServer.Size = new Size(388, 22);
            edtServer.StyleController = layoutControl1;
            edtServer.TabIndex = 21;
            // 
            // edtPassword
            // 
            edtPassword.Location = new Point(69, 36);
            edtPassword.MinimumSize = new Size(0, 22);
            edtPassword.Name = "edtPassword";
            edtPassword.Properties.AutoHeight = false;
            edtPassword.Properties.UseSystemPasswordChar = true;
            edtPassword.Size = new Size(233, 22);
            edtPassword.StyleController = layoutControl1;
            edtPassword.TabIndex = 10;
            // 
            // edtUserName
            // 
            edtUserName.Location = new Point(69, 4);
            edtUserName.MinimumSize = new Size(0, 22);
            edtUserName.Name = "edtUserName";
            edtUserName.Properties.AutoHeight = false;
            edtUserName.Size = new Size(233, 22);
            edtUserName.StyleController = layoutControl1;
            edtUserName.TabIndex = 9;
            // 
            // edtDepot
            // 
            edtDepot.Location = new Point(69, 155);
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
                lciEncryptedPAss1,
                emptySpaceItem1,
                emptySpaceItem2,
                emptySpaceItem11,
                emptySpaceItem12,
                emptySpaceItem17,
                emptySpaceItem21,
                emptySpaceItem3,
                lciDepotEdit,
                emptySpaceItem13,
                emptySpaceItem14,
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4,
                layoutControlItem5,
                emptySpaceItem4,
                emptySpaceItem5,
                emptySpaceItem7,
                emptySpaceItem8});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 2, 0);
            layoutControlGroup1.Size = new Size(535, 348);
            layoutControlGroup1.TextVisible = false;
            // 
            // lciUserNameEdit
            // 
            lciUserNameEdit.Control = edtUserName;
            lciUserNameEdit.Location = new Point(66, 0);
            lciUserNameEdit.MaxSize = new Size(237, 28);
            lciUserNameEdit.MinSize = new Size(237, 28);
            lciUserNameEdit.Name = "lciUserNameEdit";
            lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciUserNameEdit.Size = new Size(237, 28);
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
            lciPasswordEdit.Location = new Point(66, 32);
            lciPasswordEdit.MaxSize = new Size(237, 28);
            lciPasswordEdit.MinSize = new Size(237, 28);
            lciPasswordEdit.Name = "lciPasswordEdit";
            lciPasswordEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            lciPasswordEdit.Size = new Size(237, 28);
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
            lciEncryptedPass2.Location = new Point(66, 60);
            lciEncryptedPass2.MaxSize = new Size(237, 22);
            lciEncryptedPass2.MinSize = new Size(237, 22);
            lciEncryptedPass2.Name = "lciEncryptedPass2";
            lciEncryptedPass2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 3, 2);
            lciEncryptedPass2.Size = new Size(237, 22);
            lciEncryptedPass2.SizeConstraintsType = SizeConstraintsType.Custom;
            lciEncryptedPass2.TextSize = new Size(0, 0);
            lciEncryptedPass2.TextVisible = false;
            // 
            // lciServerEdit
            // 
            lciServerEdit.Control = edtServer;
            lciServerEdit.Location = new Point(66, 87);
            lciServerEdit.MaxSize = new Size(392, 28);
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
            lciWorkspaceEdit.Location = new Point(66, 119);
            lciWorkspaceEdit.MaxSize = new Size(392, 28);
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
            lciServerPicture.Location = new Point(464, 87);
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
            lciTest2.Location = new Point(376, 179);
            lciTest2.MaxSize = new Size(82, 26);
            lciTest2.MinSize = new Size(82, 26);
            lciTest2.Name = "lciTest2";
            lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 6, -2);
            lciTest2.Size = new Size(82, 26);
            lciTest2.SizeConstraintsType = SizeConstraintsType.Custom;
            lciTest2.TextSize = new Size(0, 0);
            lciTest2.TextVisible = false;
            // 
            // lciTest1
            // 
            lciTest1.AllowHotTrack = false;
            lciTest1.Location = new Point(0, 179);
            lciTest1.MaxSize = new Size(376, 26);
            lciTest1.MinSize = new Size(376, 26);
            lciTest1.Name = "lciTest1";
            lciTest1.Size = new Size(376, 26);
            lciTest1.SizeConstraintsType = SizeConstraintsType.Custom;
            lciTest1.TextSize = new Size(0, 0);
            // 
            // lciEncryptedPAss1
            // 
            lciEncryptedPAss1.AllowHotTrack = false;
            lciEncryptedPAss1.Location = new Point(0, 60);
            lciEncryptedPAss1.MaxSize = new Size(66, 22);
            lciEncryptedPAss1.MinSize = new Size(66, 22);
            lciEncryptedPAss1.Name = "lciEncryptedPAss1";
            lciEncryptedPAss1.Size = new Size(66, 22);
            lciEncryptedPAss1.SizeConstraintsType = SizeConstraintsType.Custom;
            lciEncryptedPAss1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(303, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(231, 28);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(303, 32);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(231, 28);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new Point(458, 87);
            emptySpaceItem11.MaxSize = new Size(6, 0);
            emptySpaceItem11.MinSize = new Size(6, 1);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new Size(6, 28);
            emptySpaceItem11.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem11.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem12
            // 
            emptySpaceItem12.AllowHotTrack = false;
            emptySpaceItem12.Location = new Point(478, 87);
            emptySpaceItem12.Name = "emptySpaceItem12";
            emptySpaceItem12.Size = new Size(56, 28);
            emptySpaceItem12.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            emptySpaceItem17.AllowHotTrack = false;
            emptySpaceItem17.Location = new Point(458, 179);
            emptySpaceItem17.Name = "emptySpaceItem17";
            emptySpaceItem17.Size = new Size(76, 26);
            emptySpaceItem17.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem21
            // 
            emptySpaceItem21.AllowHotTrack = false;
            emptySpaceItem21.Location = new Point(303, 60);
            emptySpaceItem21.Name = "emptySpaceItem21";
            emptySpaceItem21.Size = new Size(231, 22);
            emptySpaceItem21.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(0, 205);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(534, 141);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // lciDepotEdit
            // 
            lciDepotEdit.Control = edtDepot;
            lciDepotEdit.Location = new Point(66, 151);
            lciDepotEdit.MaxSize = new Size(392, 28);
            lciDepotEdit.MinSize = new Size(392, 28);
            lciDepotEdit.Name = "lciDepotEdit";
            lciDepotEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciDepotEdit.Size = new Size(392, 28);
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
            emptySpaceItem13.Location = new Point(458, 151);
            emptySpaceItem13.Name = "emptySpaceItem13";
            emptySpaceItem13.Size = new Size(76, 28);
            emptySpaceItem13.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem14
            // 
            emptySpaceItem14.AllowHotTrack = false;
            emptySpaceItem14.Location = new Point(458, 119);
            emptySpaceItem14.Name = "emptySpaceItem14";
            emptySpaceItem14.Size = new Size(76, 28);
            emptySpaceItem14.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblUsername;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(66, 28);
            layoutControlItem1.MinSize = new Size(66, 28);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem1.Size = new Size(66, 28);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = lblPassword;
            layoutControlItem2.Location = new Point(0, 32);
            layoutControlItem2.MaxSize = new Size(66, 28);
            layoutControlItem2.MinSize = new Size(66, 28);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem2.Size = new Size(66, 28);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = lblHost;
            layoutControlItem3.Location = new Point(0, 87);
            layoutControlItem3.MaxSize = new Size(66, 28);
            layoutControlItem3.MinSize = new Size(66, 28);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem3.Size = new Size(66, 28);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = lblWorkspace;
            layoutControlItem4.Location = new Point(0, 119);
            layoutControlItem4.MaxSize = new Size(66, 28);
            layoutControlItem4.MinSize = new Size(66, 28);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem4.Size = new Size(66, 28);
            layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = lblDepot;
            layoutControlItem5.Location = new Point(0, 151);
            layoutControlItem5.MaxSize = new Size(66, 28);
            layoutControlItem5.MinSize = new Size(66, 28);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem5.Size = new Size(66, 28);
            layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(0, 28);
            emptySpaceItem4.MaxSize = new Size(0, 4);
            emptySpaceItem4.MinSize = new Size(10, 4);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(534, 4);
            emptySpaceItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new Point(0, 82);
            emptySpaceItem5.MaxSize = new Size(0, 5);
            emptySpaceItem5.MinSize = new Size(10, 5);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new Size(534, 5);
            emptySpaceItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new Point(0, 115);
            emptySpaceItem7.MaxSize = new Size(0, 4);
            emptySpaceItem7.MinSize = new Size(10, 4);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new Size(534, 4);
            emptySpaceItem7.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem7.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new Point(0, 147);
            emptySpaceItem8.MaxSize = new Size(0, 4);
            emptySpaceItem8.MinSize = new Size(10, 4);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new Size(534, 4);
            emptySpaceItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem8.TextSize = new Size(0, 0);
            // 
            // PerforceLoginControl
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Name = "PerforceLoginControl";
            Padding = new Padding(2, 0, 0, 0);
            Size = new Size(537, 348);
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
            ((ISupportInitialize)lciEncryptedPAss1).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem11).EndInit();
            ((ISupportInitialize)emptySpaceItem12).EndInit();
            ((ISupportInitialize)emptySpaceItem17).EndInit();
            ((ISupportInitialize)emptySpaceItem21).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)lciDepotEdit).EndInit();
            ((ISupportInitialize)emptySpaceItem13).EndInit();
            ((ISupportInitialize)emptySpaceItem14).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem7).EndInit();
            ((ISupportInitialize)emptySpaceItem8).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// The container given to the MVVM fluent API in SetBinding, and disposed with the control.
        /// </summary>
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// The editors are internal, so other code in the assembly can read or set them directly,
        /// outside the bindings.
        /// </summary>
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
        private EmptySpaceItem lciEncryptedPAss1;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem11;
        private EmptySpaceItem emptySpaceItem12;
        private EmptySpaceItem emptySpaceItem13;
        private EmptySpaceItem emptySpaceItem14;
        private EmptySpaceItem emptySpaceItem17;
        private EmptySpaceItem emptySpaceItem21;
        private EmptySpaceItem emptySpaceItem3;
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
        private EmptySpaceItem emptySpaceItem4;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem8;
    }
}
