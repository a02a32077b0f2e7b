/*
 * A login page for a Subversion repository reached over the file protocol. It binds its editors to
 * a SourceControlInfoViewModel and checks that the repository text names an existing local
 * directory. Validation runs before both the Test button and the project picker act. Each
 * successful action updates IsRepositoryMapped and recomputes LinkingWizardForm.RefreshToken from
 * the current model, so that value always reflects the latest connection settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.SourceControl.Presentation.UI.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Subversion
{
    internal class SubversionLoginFilePage : BaseControl, ILoginPage, IValidatable
    {
        /// <summary>
        /// Holds the connection model that every binding and button handler reads and writes; the
        /// model constructor replaces its Model with the caller's object.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
        private readonly string m_prefixFile = SelsaRen.Common.SourceControl.UI.Properties.ControlStrings.FILE_PROTOCOL + "://";

        /// <summary>
        /// InitializeComponent must run first because SetIcons, SetBinding and SetLayout reach into
        /// the controls it creates; SetIcons relies on the glyph button added there.
        /// </summary>
        public SubversionLoginFilePage()
        {
            InitializeComponent();
            SetIcons();
            SetBinding();
            SetLayout();
            edtProject.InitProjectValueManager();
        }

        /// <summary>
        /// Chaining to this() builds and binds the controls before the model is attached. The
        /// caller's model object itself is changed to SVN and File, not a copy.
        /// </summary>
        public SubversionLoginFilePage(SourceControlConnectionInfo model) : this()
        {
            model.SourceControlType = SCNativeType.SVN;
            model.Protocol = SourceControlConnectionProtocol.File;
            ViewModel.Model = model;
        }

        /// <summary>
        /// Stops at the first failed check. Otherwise it stores the test result as the mapping
        /// state and rehashes the model into the refresh token.
        /// </summary>
        private void OnTestButtonClicked(object sender, EventArgs e)
        {
            if (!Validate(true)) return;
            IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        /// <summary>
        /// A null path means the picker returned nothing, and the editor and model are left as they
        /// were. Otherwise the editor shows the path as returned while the model receives it with
        /// the root sign stripped.
        /// </summary>
        private void OnSelectProjectClicked(object sender, ButtonPressedEventArgs e)
        {
            if (!Validate(true)) return;
            var selectedRepoPath = ProjectSelector.ShowSelectProjectForm(ViewModel.Model, true, LinkingWizardForm.RefreshToken);
            if (selectedRepoPath == null) return;
            edtProject.Text = selectedRepoPath;
            ViewModel.Model.RelativeProjectPath = selectedRepoPath.StripRootSign();
            IsRepositoryMapped = true;
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        /// <summary>
        /// Binds the editors to model properties through the fluent API created over the components
        /// container.
        /// </summary>
        private void SetBinding()
        {
            var fluent = ViewModel.FluentApi(components);
                fluent.SetBinding(
                    edtUserName,
                    c => 
                        c.EditValue,
                    vm => 
                        vm.Model.Username);
            fluent.SetBinding(
                    edtPassword,
                    c => 
                        c.EditValue,
                    vm => 
                        vm.Model.Password);
                fluent.SetBinding(
                    edtRepository, 
                    c => 
                        c.EditValue,
                    vm => 
                        vm.Model.RepositoryPath);
                // The project path is stored without a leading root but shown with one:
                // ConvertToRootLead converts the model value for display, and ConvertToNoRoot
                // converts editor input back.
                fluent.SetBinding(
                    edtProject,
                    c => 
                        c.EditValue, 
                    vm => 
                        vm.Model.RelativeProjectPath, 
                    prop => 
                        prop.ConvertToRootLead(),
                    ctrl => 
                        ctrl.ConvertToNoRoot());
                fluent.SetBinding(
                    chkStoreEncryptedPassword,
                    c => 
                        c.Checked, 
                    vm => 
                        vm.Model.StoreEncryptedPassword);
        }

        public RepositoryType RepoType => RepositoryType.File;
       
        /// <summary>
        /// Only the repository argument is checked, as a directory on disk. On failure the
        /// formatted reason goes into Message; fullPath is never read or changed.
        /// </summary>
        public override bool ValidateSettings(ref string fullPath, ref string repository)
        {
            if (!System.IO.Directory.Exists(repository))
            {
                Message = string.Format(GuiStrings.LOCAL_REPO_DOESNT_EXIST, repository);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The repository text is trimmed before checking, so an entry of only spaces counts as
        /// empty. Each failure shows an info message box and returns false at the first problem
        /// found.
        /// </summary>
        public bool Validate(bool silent = true)
        {
            var url = edtRepository.Text.Trim();
            if (string.IsNullOrEmpty(url))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
                return false;
            }

            if (!System.IO.Directory.Exists(url))
            {
                MetroMessage.Info(this, string.Format(GuiStrings.LOCAL_REPO_DOESNT_EXIST, url));
                return false;
            }
            return true;
        }

        private void SetIcons()
        {
            btnTest.Image = SelsaRen.Common.UI.Icons.Connection.Small();
            pbRepoTooltip.Image = SelsaRen.Common.UI.Icons.HelpOutline.Small();
            // Buttons[0] is the single glyph button added to edtProject in InitializeComponent.
            edtProject.Properties.Buttons[0].ImageOptions.Image = SelsaRen.Common.UI.Icons.FolderLine.Small();
        }

        /// <summary>
        /// A fresh single-item SuperToolTip is built and assigned on every hover, replacing the
        /// previous one.
        /// </summary>
        private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
        {
            if (!(sender is DevExpress.XtraEditors.PictureEdit)) return;
            var superTip = new DevExpress.Utils.SuperToolTip();
            var toolTipItem = new DevExpress.Utils.ToolTipItem();
            superTip.Items.Add(toolTipItem);
            toolTipItem.Text = GuiStrings.LOCAL_REPO_PATH;
            pbRepoTooltip.SuperTip = superTip;
        }

        /// <summary>
        /// The test row is resized only when the primary screen is narrower than 3800 pixels. A
        /// 1920-wide screen takes this branch, while a 3840-wide screen keeps the sizes from
        /// InitializeComponent.
        /// </summary>
        private void SetLayout()
        {
            if (Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                lciTest1.Size = new Size(368, 24);
                lciTest2.Size = new Size(70, 24);
            }
        }

        /// <summary>
        /// Disposes the components container only when it exists and disposal is explicit, then
        /// lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the DevExpress editors and wires the Click, ButtonClick and MouseHover handlers.
        /// Items are placed in a fixed-size layout between BeginInit and EndInit, and fixed-width
        /// empty space items are used for alignment.
        /// </summary>
        private void InitializeComponent()
        {
            chkStoreEncryptedPassword = new DevExpress.XtraEditors.CheckEdit();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            lblProject = new DevExpress.XtraEditors.LabelControl();
            lblRepository = new DevExpress.XtraEditors.LabelControl();
            lblPassword = new DevExpress.XtraEditors.LabelControl();
            lblUsername = new DevExpress.XtraEditors.LabelControl();
            btnTest = new DevExpress.XtraEditors.SimpleButton();
            edtProject = new DevExpress.XtraEditors.ButtonEdit();
            pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
            edtRepository = new DevExpress.XtraEditors.TextEdit();
            edtPassword = new DevExpress.XtraEditors.TextEdit();
            edtUserName = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            lciUserNameEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciPasswordEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
            lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
            lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
            lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
            lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciEncryptedPAss1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)chkStoreEncryptedPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)edtProject.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pbRepoTooltip.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtRepository.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtPassword.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtUserName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciUserNameEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciPasswordEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPass2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryPicture).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciTest2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciTest1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPAss1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem21).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            SuspendLayout();
            // 
            // chkStoreEncryptedPassword
            // 
            chkStoreEncryptedPassword.Location = new Point(67, 64);
            chkStoreEncryptedPassword.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
            chkStoreEncryptedPassword.Properties.Caption = "Remember password";
            chkStoreEncryptedPassword.Size = new Size(236, 20);
            chkStoreEncryptedPassword.StyleController = layoutControl1;
            chkStoreEncryptedPassword.TabIndex = 11;
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(lblProject);
            layoutControl1.Controls.Add(lblRepository);
            layoutControl1.Controls.Add(lblPassword);
            layoutControl1.Controls.Add(lblUsername);
            layoutControl1.Controls.Add(btnTest);
            layoutControl1.Controls.Add(edtProject);
            layoutControl1.Controls.Add(pbRepoTooltip);
            layoutControl1.Controls.Add(edtRepository);
            layoutControl1.Controls.Add(edtPassword);
            layoutControl1.Controls.Add(edtUserName);
            layoutControl1.Controls.Add(chkStoreEncryptedPassword);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(763, 245, 656, 498);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(537, 404);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // lblProject
            // 
            lblProject.Location = new Point(3, 122);
            lblProject.Name = "lblProject";
            lblProject.Size = new Size(61, 22);
            lblProject.StyleController = layoutControl1;
            lblProject.TabIndex = 39;
            lblProject.Text = "Project:";
            // 
            // lblRepository
            // 
            lblRepository.Location = new Point(3, 90);
            lblRepository.Name = "lblRepository";
            lblRepository.Size = new Size(61, 22);
            lblRepository.StyleController = layoutControl1;
            lblRepository.TabIndex = 38;
            lblRepository.Text = "Repository:";
            // 
            // lblPassword
            // 
            lblPassword.Location = new Point(3, 35);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(61, 22);
            lblPassword.StyleController = layoutControl1;
            lblPassword.TabIndex = 37;
            lblPassword.Text = "Password:";
            // 
            // lblUsername
            // 
            lblUsername.Location = new Point(3, 3);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(61, 22);
            lblUsername.StyleController = layoutControl1;
            lblUsername.TabIndex = 36;
            lblUsername.Text = "Username:";
            // 
            // btnTest
            // 
            btnTest.Appearance.BackColor = Color.Transparent;
            btnTest.Appearance.Options.UseBackColor = true;
            btnTest.Location = new Point(381, 154);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 22);
            btnTest.StyleController = layoutControl1;
            btnTest.TabIndex = 27;
            btnTest.Text = "Test";
            btnTest.Click += new EventHandler(OnTestButtonClicked);
            // 
            // edtProject
            // 
            edtProject.Location = new Point(68, 122);
            edtProject.MinimumSize = new Size(0, 22);
            edtProject.Name = "edtProject";
            edtProject.Properties.AutoHeight = false;
            edtProject.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Glyph)});
            edtProject.Size = new Size(388, 22);
            edtProject.StyleController = layoutControl1;
            edtProject.TabIndex = 26;
            edtProject.ButtonClick += new ButtonPressedEventHandler(OnSelectProjectClicked);
            // 
            // pbRepoTooltip
            // 
            pbRepoTooltip.Anchor = AnchorStyles.None;
            pbRepoTooltip.Cursor = Cursors.Default;
            pbRepoTooltip.Location = new Point(459, 92);
            pbRepoTooltip.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            pbRepoTooltip.Name = "pbRepoTooltip";
            pbRepoTooltip.Properties.AllowFocused = false;
            pbRepoTooltip.Properties.Appearance.BackColor = Color.Transparent;
            pbRepoTooltip.Properties.Appearance.Options.UseBackColor = true;
            pbRepoTooltip.Properties.BorderStyle = BorderStyles.NoBorder;
            pbRepoTooltip.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
            pbRepoTooltip.Properties.ShowMenu = false;
            pbRepoTooltip.Size = new Size(23, 19);
            pbRepoTooltip.StyleController = layoutControl1;
            pbRepoTooltip.TabIndex = 24;
            pbRepoTooltip.MouseHover += new EventHandler(pbRepoTooltip_MouseHover);
            // 
            // edtRepository
            // 
            edtRepository.Location = new Point(68, 90);
            edtRepository.MinimumSize = new Size(0, 22);
            edtRepository.Name = "edtRepository";
            edtRepository.Properties.AutoHeight = false;
            edtRepository.Size = new Size(388, 22);
            edtRepository.StyleController = layoutControl1;
            edtRepository.TabIndex = 20;
            // 
            // edtPassword
            // 
            edtPassword.Location = new Point(68, 35);
            edtPassword.MinimumSize = new Size(0, 22);
            edtPassword.Name = "edtPassword";
            edtPassword.Properties.AutoHeight = false;
            edtPassword.Properties.NullValuePrompt = SelsaRen.Common.SourceControl.UI.Properties.Resources.NOT_MANDATORY;
            edtPassword.Properties.UseSystemPasswordChar = true;
            edtPassword.Size = new Size(233, 22);
            edtPassword.StyleController = layoutControl1;
            edtPassword.TabIndex = 10;
            // 
            // edtUserName
            // 
            edtUserName.Location = new Point(68, 3);
            edtUserName.MinimumSize = new Size(0, 22);
            edtUserName.Name = "edtUserName";
            edtUserName.Properties.AutoHeight = false;
            edtUserName.Properties.NullValuePrompt = SelsaRen.Common.SourceControl.UI.Properties.Resources.NOT_MANDATORY;
            edtUserName.Size = new Size(233, 22);
            edtUserName.StyleController = layoutControl1;
            edtUserName.TabIndex = 9;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                lciUserNameEdit,
                lciPasswordEdit,
                lciEncryptedPass2,
                lciRepositoryEdit,
                lciRepositoryPicture,
                lciProjectEdit,
                lciTest2,
                lciTest1,
                emptySpaceItem4,
                lciEncryptedPAss1,
                emptySpaceItem1,
                emptySpaceItem2,
                emptySpaceItem10,
                emptySpaceItem16,
                emptySpaceItem17,
                emptySpaceItem21,
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4,
                emptySpaceItem3,
                emptySpaceItem6,
                emptySpaceItem7});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
            layoutControlGroup1.Size = new Size(537, 404);
            layoutControlGroup1.TextVisible = false;
            // 
            // lciUserNameEdit
            // 
            lciUserNameEdit.Control = edtUserName;
            lciUserNameEdit.Location = new Point(65, 0);
            lciUserNameEdit.MaxSize = new Size(237, 28);
            lciUserNameEdit.MinSize = new Size(237, 28);
            lciUserNameEdit.Name = "lciUserNameEdit";
            lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciUserNameEdit.Size = new Size(237, 28);
            lciUserNameEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciUserNameEdit.Text = "Username:";
            lciUserNameEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciUserNameEdit.TextSize = new Size(0, 0);
            lciUserNameEdit.TextToControlDistance = 0;
            lciUserNameEdit.TextVisible = false;
            // 
            // lciPasswordEdit
            // 
            lciPasswordEdit.Control = edtPassword;
            lciPasswordEdit.Location = new Point(65, 32);
            lciPasswordEdit.MaxSize = new Size(237, 28);
            lciPasswordEdit.MinSize = new Size(237, 28);
            lciPasswordEdit.Name = "lciPasswordEdit";
            lciPasswordEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            lciPasswordEdit.Size = new Size(237, 28);
            lciPasswordEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciPasswordEdit.Text = "Password:";
            lciPasswordEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciPasswordEdit.TextSize = new Size(0, 0);
            lciPasswordEdit.TextToControlDistance = 0;
            lciPasswordEdit.TextVisible = false;
            // 
            // lciEncryptedPass2
            // 
            lciEncryptedPass2.Control = chkStoreEncryptedPassword;
            lciEncryptedPass2.Location = new Point(65, 60);
            lciEncryptedPass2.MaxSize = new Size(237, 22);
            lciEncryptedPass2.MinSize = new Size(237, 22);
            lciEncryptedPass2.Name = "lciEncryptedPass2";
            lciEncryptedPass2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 3, 1);
            lciEncryptedPass2.Size = new Size(237, 22);
            lciEncryptedPass2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciEncryptedPass2.TextSize = new Size(0, 0);
            lciEncryptedPass2.TextVisible = false;
            // 
            // lciRepositoryEdit
            // 
            lciRepositoryEdit.Control = edtRepository;
            lciRepositoryEdit.Location = new Point(65, 87);
            lciRepositoryEdit.MaxSize = new Size(392, 28);
            lciRepositoryEdit.MinSize = new Size(392, 28);
            lciRepositoryEdit.Name = "lciRepositoryEdit";
            lciRepositoryEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
            lciRepositoryEdit.Size = new Size(392, 28);
            lciRepositoryEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciRepositoryEdit.Text = "Repository:";
            lciRepositoryEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciRepositoryEdit.TextSize = new Size(0, 0);
            lciRepositoryEdit.TextToControlDistance = 0;
            lciRepositoryEdit.TextVisible = false;
            // 
            // lciRepositoryPicture
            // 
            lciRepositoryPicture.Control = pbRepoTooltip;
            lciRepositoryPicture.Location = new Point(457, 87);
            lciRepositoryPicture.MaxSize = new Size(25, 28);
            lciRepositoryPicture.MinSize = new Size(25, 28);
            lciRepositoryPicture.Name = "lciRepositoryPicture";
            lciRepositoryPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 4, 5);
            lciRepositoryPicture.Size = new Size(25, 28);
            lciRepositoryPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciRepositoryPicture.TextSize = new Size(0, 0);
            lciRepositoryPicture.TextVisible = false;
            // 
            // lciProjectEdit
            // 
            lciProjectEdit.Control = edtProject;
            lciProjectEdit.Location = new Point(65, 119);
            lciProjectEdit.MaxSize = new Size(392, 28);
            lciProjectEdit.MinSize = new Size(392, 28);
            lciProjectEdit.Name = "lciProjectEdit";
            lciProjectEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
            lciProjectEdit.Size = new Size(392, 28);
            lciProjectEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciProjectEdit.Text = "Project:";
            lciProjectEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            lciProjectEdit.TextSize = new Size(0, 0);
            lciProjectEdit.TextToControlDistance = 0;
            lciProjectEdit.TextVisible = false;
            // 
            // lciTest2
            // 
            lciTest2.Control = btnTest;
            lciTest2.Location = new Point(375, 147);
            lciTest2.MaxSize = new Size(82, 26);
            lciTest2.MinSize = new Size(82, 26);
            lciTest2.Name = "lciTest2";
            lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 6, -2);
            lciTest2.Size = new Size(82, 26);
            lciTest2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciTest2.TextSize = new Size(0, 0);
            lciTest2.TextVisible = false;
            // 
            // lciTest1
            // 
            lciTest1.AllowHotTrack = false;
            lciTest1.Location = new Point(0, 147);
            lciTest1.MinSize = new Size(373, 23);
            lciTest1.Name = "lciTest1";
            lciTest1.Size = new Size(375, 26);
            lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciTest1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(0, 173);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(536, 230);
            emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // lciEncryptedPAss1
            // 
            lciEncryptedPAss1.AllowHotTrack = false;
            lciEncryptedPAss1.Location = new Point(0, 60);
            lciEncryptedPAss1.MaxSize = new Size(65, 0);
            lciEncryptedPAss1.MinSize = new Size(65, 22);
            lciEncryptedPAss1.Name = "lciEncryptedPAss1";
            lciEncryptedPAss1.Size = new Size(65, 22);
            lciEncryptedPAss1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciEncryptedPAss1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(302, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(234, 28);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(302, 32);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(234, 28);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.AllowHotTrack = false;
            emptySpaceItem10.Location = new Point(482, 87);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new Size(54, 28);
            emptySpaceItem10.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            emptySpaceItem16.AllowHotTrack = false;
            emptySpaceItem16.Location = new Point(457, 119);
            emptySpaceItem16.Name = "emptySpaceItem16";
            emptySpaceItem16.Size = new Size(79, 28);
            emptySpaceItem16.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            emptySpaceItem17.AllowHotTrack = false;
            emptySpaceItem17.Location = new Point(457, 147);
            emptySpaceItem17.MinSize = new Size(10, 10);
            emptySpaceItem17.Name = "emptySpaceItem17";
            emptySpaceItem17.Size = new Size(79, 26);
            emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem17.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem21
            // 
            emptySpaceItem21.AllowHotTrack = false;
            emptySpaceItem21.Location = new Point(302, 60);
            emptySpaceItem21.Name = "emptySpaceItem21";
            emptySpaceItem21.Size = new Size(234, 22);
            emptySpaceItem21.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblUsername;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MaxSize = new Size(65, 0);
            layoutControlItem1.MinSize = new Size(65, 17);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem1.Size = new Size(65, 28);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = lblPassword;
            layoutControlItem2.Location = new Point(0, 32);
            layoutControlItem2.MaxSize = new Size(65, 0);
            layoutControlItem2.MinSize = new Size(65, 17);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem2.Size = new Size(65, 28);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = lblRepository;
            layoutControlItem3.Location = new Point(0, 87);
            layoutControlItem3.MaxSize = new Size(65, 0);
            layoutControlItem3.MinSize = new Size(65, 17);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem3.Size = new Size(65, 28);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = lblProject;
            layoutControlItem4.Location = new Point(0, 119);
            layoutControlItem4.MaxSize = new Size(65, 0);
            layoutControlItem4.MinSize = new Size(65, 17);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem4.Size = new Size(65, 28);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(0, 28);
            emptySpaceItem3.MaxSize = new Size(0, 4);
            emptySpaceItem3.MinSize = new Size(10, 4);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(536, 4);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(0, 115);
            emptySpaceItem6.MaxSize = new Size(0, 4);
            emptySpaceItem6.MinSize = new Size(10, 4);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(536, 4);
            emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new Point(0, 82);
            emptySpaceItem7.MaxSize = new Size(0, 5);
            emptySpaceItem7.MinSize = new Size(10, 5);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new Size(536, 5);
            emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem7.TextSize = new Size(0, 0);
            // 
            // SubversionLoginFilePage
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            Controls.Add(layoutControl1);
            Name = "SubversionLoginFilePage";
            Size = new Size(537, 404);
            ((System.ComponentModel.ISupportInitialize)chkStoreEncryptedPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edtProject.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)pbRepoTooltip.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtRepository.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtPassword.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtUserName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciUserNameEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciPasswordEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPass2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciRepositoryPicture).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciTest2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciTest1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciEncryptedPAss1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem21).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Passed to FluentApi in SetBinding and disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        internal DevExpress.XtraEditors.TextEdit edtPassword;
        internal DevExpress.XtraEditors.TextEdit edtUserName;
        private DevExpress.XtraLayout.LayoutControlItem lciUserNameEdit;
        private DevExpress.XtraLayout.LayoutControlItem lciPasswordEdit;
        internal DevExpress.XtraEditors.CheckEdit chkStoreEncryptedPassword;
        private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
        internal DevExpress.XtraEditors.TextEdit edtRepository;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryEdit;
        private DevExpress.XtraEditors.PictureEdit pbRepoTooltip;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryPicture;
        internal DevExpress.XtraEditors.ButtonEdit edtProject;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectEdit;
        internal DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraLayout.LayoutControlItem lciTest2;
        /// <summary>
        /// The flexible empty space to the left of the Test button; SetLayout resizes it along with
        /// lciTest2.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem lciTest1;
        private DevExpress.XtraLayout.EmptySpaceItem lciEncryptedPAss1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl lblUsername;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.LabelControl lblProject;
        private DevExpress.XtraEditors.LabelControl lblRepository;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
    }
}
