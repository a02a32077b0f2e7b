/*
 * A DevExpress WinForms page that collects Mercurial settings for a repository reached through a
 * local folder: user name, password, repository path, branch and project path. SetBinding ties
 * each editor to the SourceControlConnectionInfo held by ViewModel, so edits go straight into that
 * model. The Test, project-picker and branch-refresh handlers each run Validate first, and
 * Validate checks that the repository folder is given and exists. Test and project selection store
 * a hash of the model in LinkingWizardForm.RefreshToken. A later branch change compares the model
 * against that hash and clears IsRepositoryMapped if they no longer match.
 */
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Presentation.UI.Forms;
using DevExpress.Utils.MVVM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using System;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Mercurial
{
    /// <summary>
    /// The login page for the File protocol. RepoType reports File, and the page takes part in the
    /// wizard's validation through IValidatable.
    /// </summary>
    internal class MercurialLoginFilePage : SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl, ILoginPage, IValidatable
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal TextEdit edtPassword;
        internal TextEdit edtUserName;
        private DevExpress.XtraLayout.LayoutControlItem lciUserNameEdit;
        private DevExpress.XtraLayout.LayoutControlItem lciPasswordEdit;
        internal CheckEdit chkStoreEncryptedPassword;
        internal ComboBoxEdit cmbMercurialBranch;
        private DevExpress.XtraLayout.LayoutControlItem lciBranchEdit;
        internal TextEdit edtRepository;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryEdit;
        private PictureEdit pbRepoTooltip;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryPicture;
        internal ButtonEdit edtProject;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectEdit;
        internal SimpleButton btnTest;
        private DevExpress.XtraLayout.LayoutControlItem lciTest2;
        private DevExpress.XtraLayout.EmptySpaceItem lciTest1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem lciEncryptedPAss1;
        internal SimpleButton btnRefreshBranches;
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
        private LabelControl lblProject;
        private LabelControl lblBranch;
        private LabelControl lblRepository;
        private LabelControl lblPassword;
        private LabelControl lblUsername;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;

        /// <summary>
        /// Created when the field is declared, so SetBinding in the parameterless constructor has a
        /// view model to bind to. The model constructor only sets Model after that binding is
        /// already in place.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
        #endregion

        #region Properties
        public RepositoryType RepoType => RepositoryType.File;
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent has to run first, because SetIcons, SetBinding, SetLayout and
        /// InitProjectValueManager all use controls that it creates. It also attaches the event
        /// handlers below.
        /// </summary>
        public MercurialLoginFilePage() : base()
        {
            InitializeComponent();
            SetIcons();
            SetBinding();
            SetLayout();
            edtProject.InitProjectValueManager();
        }

        /// <summary>
        /// Changes the caller's model in place, setting it to Mercurial over the File protocol
        /// before the page takes it. Passing null throws when the first property is set.
        /// </summary>
        public MercurialLoginFilePage(SourceControlConnectionInfo model) : this()
        {
            model.SourceControlType = SCNativeType.Mercurial;
            model.Protocol = SourceControlConnectionProtocol.File;
            ViewModel.Model = model;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Runs the connection test through ConnectionSettings and uses its result as the mapped
        /// state. It then records the model's hash so OnBranchChanged can tell whether anything
        /// changed since this test.
        /// </summary>
        private void OnTestButtonClicked(object sender, EventArgs e)
        {
            if (!Validate(true))
                return;

            IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        /// <summary>
        /// If the user cancels the picker, the result is null and nothing changes. Otherwise the
        /// editor shows the path as returned, the model gets it with the root sign removed, and the
        /// page counts as mapped without running a separate test.
        /// </summary>
        private void OnSelectProjectClicked(object sender, ButtonPressedEventArgs e)
        {
            if (!Validate(true))
                return;

            var selectedProject = ProjectSelector.ShowSelectProjectForm(ViewModel.Model, true, LinkingWizardForm.RefreshToken);

            if (selectedProject == null)
                return;

            edtProject.Text = selectedProject;
            ViewModel.Model.RelativeProjectPath = selectedProject.StripRootSign();
            IsRepositoryMapped = true;
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        /// <summary>
        /// A branch change alone does not unmap the page. The mapping is cleared only when
        /// ProjectRefreshHelper finds that the model differs from the hash stored by the last test
        /// or project selection.
        /// </summary>
        private void OnBranchChanged(object sender, EventArgs e)
        {
            if (ProjectRefreshHelper.NeedToRefresh(ViewModel.Model, LinkingWizardForm.RefreshToken))
                IsRepositoryMapped = false;
        }

        /// <summary>
        /// Branches are reloaded only when the repository folder passes Validate. A missing folder
        /// shows a message instead of filling the list.
        /// </summary>
        private void OnRefreshBranches(object sender, EventArgs e)
        {
            if (Validate(true))
                cmbMercurialBranch.UpdateBranchesList(ViewModel.Model);
        }

        /// <summary>
        /// Each binding targets vm.Model, so it relies on Model being set when values flow through
        /// it.
        /// </summary>
        private void SetBinding()
        {
            var fluent = ViewModel.FluentApi(components);

            fluent.SetBinding<TextEdit, object, string>(edtUserName, c => c.EditValue, vm => vm.Model.Username);
            fluent.SetBinding<TextEdit, object, string>(edtPassword, c => c.EditValue, vm => vm.Model.Password);
            fluent.SetBinding<TextEdit, object, string>(edtRepository, c => c.EditValue, vm => vm.Model.RepositoryPath);
            fluent.SetBinding<ComboBoxEdit, object, string>(cmbMercurialBranch, c => c.EditValue, vm => vm.Model.ActiveBranch);
            // The first converter changes the model's path for display, and the second changes the
            // editor text back before it is stored. This keeps RelativeProjectPath in the no-root
            // form that OnSelectProjectClicked also produces.
            fluent.SetBinding<ButtonEdit, object, string>(edtProject, c => c.EditValue, vm => vm.Model.RelativeProjectPath,
                x => x.ConvertToRootLead(), x => x.ConvertToNoRoot());
            fluent.SetBinding<CheckEdit, bool>(chkStoreEncryptedPassword, c => c.Checked, vm => vm.Model.StoreEncryptedPassword);
        }


        private void SetIcons()
        {
            btnRefreshBranches.Image = Icons.Refresh.Small();
            btnTest.Image = Icons.Network.Small();
            pbRepoTooltip.Image = Icons.RepositorySix.Small();
            edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.FolderNew.Small();
        }

        /// <summary>
        /// Builds a new SuperToolTip on every hover and replaces the previous one. The type check
        /// skips any sender that is not a PictureEdit.
        /// </summary>
        private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
        {
            if (!(sender is PictureEdit pb))
                return;

            var superTip = new DevExpress.Utils.SuperToolTip();
            var item = new DevExpress.Utils.ToolTipItem
            {
                Text = GuiStrings.LOCAL_REPO_PATH
            };
            superTip.Items.Add(item);
            pbRepoTooltip.SuperTip = superTip;
        }

        private void SetLayout()
        {
            // Fix width of message label on small resolution
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                // Any primary screen narrower than 3800 px takes this branch. For example, a 1920
                // px screen replaces the designer sizes of 375x26 and 82x26 with 366x24 and 70x24.
                lciTest1.Size = new System.Drawing.Size(366, 24);
                lciTest2.Size = new System.Drawing.Size(70, 24);
            }
        }

        /// <summary>
        /// The path is trimmed before both checks, so a path of only spaces counts as empty. The
        /// trimmed text is used only for these checks and is not written back to the model. Each
        /// failure shows an info message and returns false; true means the folder exists on disk at
        /// the time of the call.
        /// </summary>
        public bool Validate(bool silent = true)
        {
            var localDir = edtRepository.Text.Trim();
            if (string.IsNullOrEmpty(localDir))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
                return false;
            }


            if (!System.IO.Directory.Exists(localDir))
            {
                MetroMessage.Info(this, String.Format(GuiStrings.LOCAL_REPO_DOESNT_EXIST, localDir));
                return false;
            }

            return true;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, and then lets the base
        /// class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// All designer property settings sit between BeginInit and EndInit calls, and the layout
        /// is suspended meanwhile, so the layout is computed once at the end instead of after each
        /// assignment. This method also attaches the Click, ButtonClick, SelectedValueChanged and
        /// MouseHover handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            chkStoreEncryptedPassword = new CheckEdit();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            lblProject = new LabelControl();
            lblBranch = new LabelControl();
            lblRepository = new LabelControl();
            lblPassword = new LabelControl();
            lblUsername = new LabelControl();
            btnRefreshBranches = new SimpleButton();
            btnTest = new SimpleButton();
            edtProject = new ButtonEdit();
            pbRepoTooltip = new PictureEdit();
            edtRepository = new TextEdit();
            cmbMercurialBranch = new ComboBoxEdit();
            edtPassword = new TextEdit();
            edtUserName = new TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            lciBranchEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
            lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
            lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciEncryptedPAss1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciBranchButton = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            lciUserNameEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciPasswordEdit = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)chkStoreEncryptedPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)edtProject.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbRepoTooltip.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtRepository.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbMercurialBranch.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtUserName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciBranchEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryPicture).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciTest2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciTest1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPAss1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciBranchButton).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem21).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciUserNameEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciPasswordEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPass2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // chkStoreEncryptedPassword
            // 
            chkStoreEncryptedPassword.Location = new System.Drawing.Point(67, 64);
            chkStoreEncryptedPassword.Margin = new System.Windows.Forms.Padding(0);
            chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
            chkStoreEncryptedPassword.Properties.Caption = "Remember password";
            chkStoreEncryptedPassword.Size = new System.Drawing.Size(236, 20);
            chkStoreEncryptedPassword.StyleController = layoutControl1;
            chkStoreEncryptedPassword.TabIndex = 11;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(lblProject);
            layoutControl1.Controls.Add(lblBranch);
            layoutControl1.Controls.Add(lblRepository);
            layoutControl1.Controls.Add(lblPassword);
            layoutControl1.Controls.Add(lblUsername);
            layoutControl1.Controls.Add(chkStoreEncryptedPassword);
            layoutControl1.Controls.Add(btnRefreshBranches);
            layoutControl1.Controls.Add(btnTest);
            layoutControl1.Controls.Add(edtProject);
            layoutControl1.Controls.Add(pbRepoTooltip);
            layoutControl1.Controls.Add(edtRepository);
            layoutControl1.Controls.Add(cmbMercurialBranch);
            layoutControl1.Controls.Add(edtPassword);
            layoutControl1.Controls.Add(edtUserName);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 406, 462);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = false;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(537, 322);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // lblProject
            // 
            lblProject.Location = new System.Drawing.Point(3, 154);
            lblProject.Name = "lblProject";
            lblProject.Size = new System.Drawing.Size(61, 22);
            lblProject.StyleController = layoutControl1;
            lblProject.TabIndex = 40;
            lblProject.Text = "Project:";
            // 
            // lblBranch
            // 
            lblBranch.Location = new System.Drawing.Point(3, 122);
            lblBranch.Name = "lblBranch";
            lblBranch.Size = new System.Drawing.Size(61, 21);
            lblBranch.StyleController = layoutControl1;
            lblBranch.TabIndex = 39;
            lblBranch.Text = "Branch:";
            // 
            // lblRepository
            // 
            lblRepository.Location = new System.Drawing.Point(3, 90);
            lblRepository.Name = "lblRepository";
            lblRepository.Size = new System.Drawing.Size(61, 22);
            lblRepository.StyleController = layoutControl1;
            lblRepository.TabIndex = 38;
            lblRepository.Text = "Repository:";
            // 
            // lblPassword
            // 
            lblPassword.Location = new System.Drawing.Point(3, 35);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(61, 22);
            lblPassword.StyleController = layoutControl1;
            lblPassword.TabIndex = 37;
            lblPassword.Text = "Password:";
            // 
            // lblUsername
            // 
            lblUsername.Location = new System.Drawing.Point(3, 3);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new System.Drawing.Size(61, 22);
            lblUsername.StyleController = layoutControl1;
            lblUsername.TabIndex = 36;
            lblUsername.Text = "Username:";
            // 
            // btnRefreshBranches
            // 
            btnRefreshBranches.Appearance.BackColor = System.Drawing.Color.Transparent;
            btnRefreshBranches.Appearance.Options.UseBackColor = true;
            btnRefreshBranches.ImageOptions.Location = ImageLocation.MiddleCenter;
            btnRefreshBranches.Location = new System.Drawing.Point(466, 122);
            btnRefreshBranches.MinimumSize = new System.Drawing.Size(0, 22);
            btnRefreshBranches.Name = "btnRefreshBranches";
            btnRefreshBranches.Size = new System.Drawing.Size(21, 22);
            btnRefreshBranches.StyleController = layoutControl1;
            btnRefreshBranches.TabIndex = 31;
            btnRefreshBranches.Click += new EventHandler(OnRefreshBranches);
            // 
            // btnTest
            // 
            btnTest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btnTest.Appearance.BackColor = System.Drawing.Color.Transparent;
            btnTest.Appearance.Options.UseBackColor = true;
            btnTest.Location = new System.Drawing.Point(381, 186);
            btnTest.Name = "btnTest";
            btnTest.Size = new System.Drawing.Size(75, 22);
            btnTest.StyleController = layoutControl1;
            btnTest.TabIndex = 27;
            btnTest.Text = "Test";
            btnTest.Click += new EventHandler(OnTestButtonClicked);
            // 
            // edtProject
            // 
            edtProject.Location = new System.Drawing.Point(68, 154);
            edtProject.MinimumSize = new System.Drawing.Size(0, 22);
            edtProject.Name = "edtProject";
            edtProject.Properties.AutoHeight = false;
            edtProject.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Glyph) });
            edtProject.Size = new System.Drawing.Size(388, 22);
            edtProject.StyleController = layoutControl1;
            edtProject.TabIndex = 26;
            edtProject.ButtonClick += new ButtonPressedEventHandler(OnSelectProjectClicked);
            // 
            // pbRepoTooltip
            // 
            pbRepoTooltip.Anchor = AnchorStyles.None;
            pbRepoTooltip.Cursor = Cursors.Default;
            pbRepoTooltip.Location = new System.Drawing.Point(459, 92);
            pbRepoTooltip.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            pbRepoTooltip.Name = "pbRepoTooltip";
            pbRepoTooltip.Properties.AllowFocused = false;
            pbRepoTooltip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pbRepoTooltip.Properties.Appearance.Options.UseBackColor = true;
            pbRepoTooltip.Properties.BorderStyle = BorderStyles.NoBorder;
            pbRepoTooltip.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pbRepoTooltip.Properties.ShowMenu = false;
            pbRepoTooltip.Size = new System.Drawing.Size(23, 19);
            pbRepoTooltip.StyleController = layoutControl1;
            pbRepoTooltip.TabIndex = 24;
            pbRepoTooltip.MouseHover += new EventHandler(pbRepoTooltip_MouseHover);
            // 
            // edtRepository
            // 
            edtRepository.Location = new System.Drawing.Point(68, 90);
            edtRepository.MinimumSize = new System.Drawing.Size(0, 22);
            edtRepository.Name = "edtRepository";
            edtRepository.Properties.AutoHeight = false;
            edtRepository.Size = new System.Drawing.Size(388, 22);
            edtRepository.StyleController = layoutControl1;
            edtRepository.TabIndex = 20;
            // 
            // cmbMercurialBranch
            // 
            cmbMercurialBranch.Location = new System.Drawing.Point(68, 122);
            cmbMercurialBranch.MinimumSize = new System.Drawing.Size(0, 22);
            cmbMercurialBranch.Name = "cmbMercurialBranch";
            cmbMercurialBranch.Properties.AutoHeight = false;
            cmbMercurialBranch.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            cmbMercurialBranch.Size = new System.Drawing.Size(388, 22);
            cmbMercurialBranch.StyleController = layoutControl1;
            cmbMercurialBranch.TabIndex = 19;
            cmbMercurialBranch.SelectedValueChanged += new EventHandler(OnBranchChanged);
            // 
            // edtPassword
            // 
            edtPassword.Location = new System.Drawing.Point(68, 35);
            edtPassword.MinimumSize = new System.Drawing.Size(0, 22);
            edtPassword.Name = "edtPassword";
            edtPassword.Properties.AutoHeight = false;
            edtPassword.Properties.NullValuePrompt = SelsaRen.Common.SourceControl.UI.Properties.Resources.NOT_MANDATORY;
            edtPassword.Properties.UseSystemPasswordChar = true;
            edtPassword.Size = new System.Drawing.Size(233, 22);
            edtPassword.StyleController = layoutControl1;
            edtPassword.TabIndex = 10;
            // 
            // edtUserName
            // 
            edtUserName.EditValue = "";
            edtUserName.Location = new System.Drawing.Point(68, 3);
            edtUserName.MinimumSize = new System.Drawing.Size(0, 22);
            edtUserName.Name = "edtUserName";
            edtUserName.Properties.AutoHeight = false;
            edtUserName.Properties.NullValuePrompt = SelsaRen.Common.SourceControl.UI.Properties.Resources.NOT_MANDATORY;
            edtUserName.Size = new System.Drawing.Size(233, 22);
            edtUserName.StyleController = layoutControl1;
            edtUserName.TabIndex = 9;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                lciBranchEdit,
                lciRepositoryEdit,
                lciRepositoryPicture,
                lciProjectEdit,
                lciTest2,
                lciTest1,
                emptySpaceItem4,
                lciEncryptedPAss1,
                lciBranchButton,
                emptySpaceItem1,
                emptySpaceItem2,
                emptySpaceItem7,
                emptySpaceItem10,
                emptySpaceItem16,
                emptySpaceItem17,
                emptySpaceItem21,
                layoutControlItem2,
                lciUserNameEdit,
                lciPasswordEdit,
                layoutControlItem3,
                layoutControlItem4,
                layoutControlItem5,
                layoutControlItem6,
                layoutControlItem7,
                emptySpaceItem3,
                emptySpaceItem9,
                emptySpaceItem5,
                emptySpaceItem11});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(537, 322);
            layoutControlGroup1.TextVisible = false;
            // 
            // lciBranchEdit
            // 
            lciBranchEdit.Control = cmbMercurialBranch;
            lciBranchEdit.Location = new System.Drawing.Point(65, 119);
            lciBranchEdit.MaxSize = new System.Drawing.Size(392, 28);
            lciBranchEdit.MinSize = new System.Drawing.Size(392, 28);
            lciBranchEdit.Name = "lciBranchEdit";
            lciBranchEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
            lciBranchEdit.Size = new System.Drawing.Size(392, 28);
            lciBranchEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciBranchEdit.Text = "Branch:";
            lciBranchEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciBranchEdit.TextSize = new System.Drawing.Size(0, 0);
            lciBranchEdit.TextToControlDistance = 0;
            lciBranchEdit.TextVisible = false;
            // 
            // lciRepositoryEdit
            // 
            lciRepositoryEdit.Control = edtRepository;
            lciRepositoryEdit.Location = new System.Drawing.Point(65, 87);
            lciRepositoryEdit.MaxSize = new System.Drawing.Size(392, 28);
            lciRepositoryEdit.MinSize = new System.Drawing.Size(392, 28);
            lciRepositoryEdit.Name = "lciRepositoryEdit";
            lciRepositoryEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciRepositoryEdit.Size = new System.Drawing.Size(392, 28);
            lciRepositoryEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciRepositoryEdit.Text = "Repository:";
            lciRepositoryEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciRepositoryEdit.TextSize = new System.Drawing.Size(0, 0);
            lciRepositoryEdit.TextToControlDistance = 0;
            lciRepositoryEdit.TextVisible = false;
            // 
            // lciRepositoryPicture
            // 
            lciRepositoryPicture.Control = pbRepoTooltip;
            lciRepositoryPicture.Location = new System.Drawing.Point(457, 87);
            lciRepositoryPicture.MaxSize = new System.Drawing.Size(25, 28);
            lciRepositoryPicture.MinSize = new System.Drawing.Size(25, 28);
            lciRepositoryPicture.Name = "lciRepositoryPicture";
            lciRepositoryPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 4, 5);
            lciRepositoryPicture.Size = new System.Drawing.Size(25, 28);
            lciRepositoryPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciRepositoryPicture.TextSize = new System.Drawing.Size(0, 0);
            lciRepositoryPicture.TextVisible = false;
            // 
            // lciProjectEdit
            // 
            lciProjectEdit.Control = edtProject;
            lciProjectEdit.Location = new System.Drawing.Point(65, 151);
            lciProjectEdit.MaxSize = new System.Drawing.Size(392, 28);
            lciProjectEdit.MinSize = new System.Drawing.Size(392, 28);
            lciProjectEdit.Name = "lciProjectEdit";
            lciProjectEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            lciProjectEdit.Size = new System.Drawing.Size(392, 28);
            lciProjectEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciProjectEdit.Text = "Project:";
            lciProjectEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciProjectEdit.TextSize = new System.Drawing.Size(0, 0);
            lciProjectEdit.TextToControlDistance = 0;
            lciProjectEdit.TextVisible = false;
            // 
            // lciTest2
            // 
            lciTest2.Control = btnTest;
            lciTest2.Location = new System.Drawing.Point(375, 179);
            lciTest2.MaxSize = new System.Drawing.Size(82, 26);
            lciTest2.MinSize = new System.Drawing.Size(82, 26);
            lciTest2.Name = "lciTest2";
            lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 6, -2);
            lciTest2.Size = new System.Drawing.Size(82, 26);
            lciTest2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciTest2.TextSize = new System.Drawing.Size(0, 0);
            lciTest2.TextVisible = false;
            // 
            // lciTest1
            // 
            lciTest1.AllowHotTrack = false;
            lciTest1.Location = new System.Drawing.Point(0, 179);
            lciTest1.MinSize = new System.Drawing.Size(372, 23);
            lciTest1.Name = "lciTest1";
            lciTest1.Size = new System.Drawing.Size(375, 26);
            lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciTest1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(0, 205);
            emptySpaceItem4.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(536, 116);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciEncryptedPAss1
            // 
            lciEncryptedPAss1.AllowHotTrack = false;
            lciEncryptedPAss1.Location = new System.Drawing.Point(0, 60);
            lciEncryptedPAss1.MaxSize = new System.Drawing.Size(65, 0);
            lciEncryptedPAss1.MinSize = new System.Drawing.Size(65, 22);
            lciEncryptedPAss1.Name = "lciEncryptedPAss1";
            lciEncryptedPAss1.Size = new System.Drawing.Size(65, 22);
            lciEncryptedPAss1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciEncryptedPAss1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciBranchButton
            // 
            lciBranchButton.Control = btnRefreshBranches;
            lciBranchButton.Location = new System.Drawing.Point(457, 119);
            lciBranchButton.MaxSize = new System.Drawing.Size(25, 28);
            lciBranchButton.MinSize = new System.Drawing.Size(25, 28);
            lciBranchButton.Name = "lciBranchButton";
            lciBranchButton.Padding = new DevExpress.XtraLayout.Utils.Padding(8, -4, 2, 8);
            lciBranchButton.Size = new System.Drawing.Size(25, 28);
            lciBranchButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciBranchButton.TextSize = new System.Drawing.Size(0, 0);
            lciBranchButton.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(302, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(234, 28);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(302, 32);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(234, 28);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new System.Drawing.Point(482, 119);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new System.Drawing.Size(54, 28);
            emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.AllowHotTrack = false;
            emptySpaceItem10.Location = new System.Drawing.Point(482, 87);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new System.Drawing.Size(54, 28);
            emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            emptySpaceItem16.AllowHotTrack = false;
            emptySpaceItem16.Location = new System.Drawing.Point(457, 151);
            emptySpaceItem16.Name = "emptySpaceItem16";
            emptySpaceItem16.Size = new System.Drawing.Size(79, 28);
            emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            emptySpaceItem17.AllowHotTrack = false;
            emptySpaceItem17.Location = new System.Drawing.Point(457, 179);
            emptySpaceItem17.Name = "emptySpaceItem17";
            emptySpaceItem17.Size = new System.Drawing.Size(79, 26);
            emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem21
            // 
            emptySpaceItem21.AllowHotTrack = false;
            emptySpaceItem21.Location = new System.Drawing.Point(302, 60);
            emptySpaceItem21.Name = "emptySpaceItem21";
            emptySpaceItem21.Size = new System.Drawing.Size(234, 22);
            emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = chkStoreEncryptedPassword;
            layoutControlItem2.Location = new System.Drawing.Point(65, 60);
            layoutControlItem2.MaxSize = new System.Drawing.Size(237, 22);
            layoutControlItem2.MinSize = new System.Drawing.Size(237, 22);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 3, 1);
            layoutControlItem2.Size = new System.Drawing.Size(237, 22);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // lciUserNameEdit
            // 
            lciUserNameEdit.Control = edtUserName;
            lciUserNameEdit.Location = new System.Drawing.Point(65, 0);
            lciUserNameEdit.MaxSize = new System.Drawing.Size(237, 28);
            lciUserNameEdit.MinSize = new System.Drawing.Size(237, 28);
            lciUserNameEdit.Name = "lciUserNameEdit";
            lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciUserNameEdit.Size = new System.Drawing.Size(237, 28);
            lciUserNameEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciUserNameEdit.Text = "Username:";
            lciUserNameEdit.TextSize = new System.Drawing.Size(0, 0);
            lciUserNameEdit.TextVisible = false;
            // 
            // lciPasswordEdit
            // 
            lciPasswordEdit.Control = edtPassword;
            lciPasswordEdit.Location = new System.Drawing.Point(65, 32);
            lciPasswordEdit.MaxSize = new System.Drawing.Size(237, 28);
            lciPasswordEdit.MinSize = new System.Drawing.Size(237, 28);
            lciPasswordEdit.Name = "lciPasswordEdit";
            lciPasswordEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            lciPasswordEdit.Size = new System.Drawing.Size(237, 28);
            lciPasswordEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciPasswordEdit.Text = "Password:";
            lciPasswordEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciPasswordEdit.TextSize = new System.Drawing.Size(0, 0);
            lciPasswordEdit.TextToControlDistance = 0;
            lciPasswordEdit.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = lblUsername;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(65, 0);
            layoutControlItem3.MinSize = new System.Drawing.Size(65, 17);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem3.Size = new System.Drawing.Size(65, 28);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = lblPassword;
            layoutControlItem4.Location = new System.Drawing.Point(0, 32);
            layoutControlItem4.MaxSize = new System.Drawing.Size(65, 0);
            layoutControlItem4.MinSize = new System.Drawing.Size(65, 17);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem4.Size = new System.Drawing.Size(65, 28);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = lblRepository;
            layoutControlItem5.Location = new System.Drawing.Point(0, 87);
            layoutControlItem5.MaxSize = new System.Drawing.Size(65, 0);
            layoutControlItem5.MinSize = new System.Drawing.Size(65, 17);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem5.Size = new System.Drawing.Size(65, 28);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = lblBranch;
            layoutControlItem6.Location = new System.Drawing.Point(0, 119);
            layoutControlItem6.MaxSize = new System.Drawing.Size(65, 0);
            layoutControlItem6.MinSize = new System.Drawing.Size(65, 17);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 5);
            layoutControlItem6.Size = new System.Drawing.Size(65, 28);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = lblProject;
            layoutControlItem7.Location = new System.Drawing.Point(0, 151);
            layoutControlItem7.MaxSize = new System.Drawing.Size(65, 0);
            layoutControlItem7.MinSize = new System.Drawing.Size(65, 17);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem7.Size = new System.Drawing.Size(65, 28);
            layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(0, 28);
            emptySpaceItem3.MaxSize = new System.Drawing.Size(0, 4);
            emptySpaceItem3.MinSize = new System.Drawing.Size(10, 4);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(536, 4);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.AllowHotTrack = false;
            emptySpaceItem9.Location = new System.Drawing.Point(0, 82);
            emptySpaceItem9.MaxSize = new System.Drawing.Size(0, 5);
            emptySpaceItem9.MinSize = new System.Drawing.Size(10, 5);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new System.Drawing.Size(536, 5);
            emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(0, 115);
            emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 4);
            emptySpaceItem5.MinSize = new System.Drawing.Size(10, 4);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(536, 4);
            emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new System.Drawing.Point(0, 147);
            emptySpaceItem11.MaxSize = new System.Drawing.Size(0, 4);
            emptySpaceItem11.MinSize = new System.Drawing.Size(10, 4);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new System.Drawing.Size(536, 4);
            emptySpaceItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciEncryptedPass2
            // 
            lciEncryptedPass2.Location = new System.Drawing.Point(77, 113);
            lciEncryptedPass2.Name = "lciEncryptedPass2";
            lciEncryptedPass2.Size = new System.Drawing.Size(158, 24);
            lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
            lciEncryptedPass2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = chkStoreEncryptedPassword;
            layoutControlItem1.Location = new System.Drawing.Point(235, 113);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(151, 24);
            layoutControlItem1.TextSize = new System.Drawing.Size(50, 20);
            // 
            // MercurialLoginFilePage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Name = "MercurialLoginFilePage";
            Size = new System.Drawing.Size(537, 322);
            ((System.ComponentModel.ISupportInitialize)chkStoreEncryptedPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edtProject.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbRepoTooltip.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtRepository.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbMercurialBranch.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtUserName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciBranchEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryPicture).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciTest2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciTest1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPAss1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciBranchButton).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem21).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciUserNameEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciPasswordEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPass2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
