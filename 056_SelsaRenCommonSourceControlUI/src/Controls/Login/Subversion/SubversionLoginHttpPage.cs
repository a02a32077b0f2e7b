/*
 * Collects the username, password, repository and project for a Subversion connection over HTTP
 * and binds those editors to fields of the connection model held in ViewModel. The constructor
 * builds the controls, then sets icons, bindings, a screen-width layout adjustment and the project
 * editor's value manager. The Test button and the project editor's button both run Validate first.
 * Each then updates IsRepositoryMapped and recomputes LinkingWizardForm.RefreshToken from the
 * current model. Validate reports problems with an info message and returns false.
 */
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.Common.SourceControl.UI.Extensions;
using SelsaRen.Common.SourceControl.UI.Handlers;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.SourceControl.UI.Wrappers;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Presentation.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Subversion
{
    internal class SubversionLoginHttpPage : SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl, ILoginPage, IValidatable
    {
        /// <summary>
        /// Holds the connection model the editors bind to; the model constructor replaces Model
        /// only after this() has already set up the bindings.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

        public SubversionLoginHttpPage ()
        {
            // Must run first, because SetIcons, SetBinding and SetLayout all use the controls that
            // InitializeComponent creates, and those fields are null before it.
            InitializeComponent();
            SetIcons();
            SetBinding();
            SetLayout();
            edtProject.InitProjectValueManager();
        }

        public SubversionLoginHttpPage(SourceControlConnectionInfo model) : this()
        {
            // Overwrites whatever type and protocol the caller set on the passed model, so this
            // page always edits an SVN connection over HTTP.
            model.SourceControlType = SCNativeType.SVN;
            model.Protocol = SourceControlConnectionProtocol.Http;
            ViewModel.Model = model;
        }

        private void OnTestButtonClicked(object sender, System.EventArgs e)
        {
            // Validate has already shown the reason for failing, so the handler only stops here.
            if (!Validate())
            {
                return;
            }

            // The outcome of the connection test decides whether the repository counts as mapped.
            IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);            
            // Recomputed after every test so that the wizard's token matches the values that were
            // just tested.
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        private void OnSelectProjectClicked(object sender, ButtonPressedEventArgs e)
        {
            if (!Validate())
            {
                return;
            }

            // A null result means no project was chosen, and the page state is then left
            // unchanged.
            var selectedProject = ProjectSelector.ShowSelectProjectForm(ViewModel.Model, true, null);

            if (selectedProject == null)
            {
                return;
            }

            edtProject.Text = selectedProject;
            // The editor keeps the path as returned, while the model receives it with
            // StripRootSign applied.
            ViewModel.Model.RelativeProjectPath = selectedProject.StripRootSign();
            // Choosing a project marks the repository as mapped without running the connection
            // test.
            IsRepositoryMapped = true;

            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        private void SetBinding()
        {
            var mvvmContext = ViewModel.FluentApi(this.components);
            mvvmContext.SetBinding(edtUserName, c => c.EditValue, vm => vm.Model.Username, null, null);
            mvvmContext.SetBinding(edtPassword, c => c.EditValue, vm => vm.Model.Password, null, null);
            mvvmContext.SetBinding(edtRepository, c => c.EditValue, vm => vm.Model.RepositoryPath, null, null);
            // The project path goes through the two ProjectExtensions converters in each
            // direction, so the editor and the model can hold different forms of the same path.
            mvvmContext.SetBinding(edtProject, c => c.EditValue, vm => vm.Model.RelativeProjectPath, SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions.ProjectExtensions.ConvertToRootLead, SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions.ProjectExtensions.ConvertToNoRoot);
            mvvmContext.SetBinding(chkStoreEncryptedPassword, c => c.Checked, vm => vm.Model.StoreEncryptedPassword);
        }

        public RepositoryType RepoType => RepositoryType.Web;

        private void SetIcons()
        {
            btnTest.Image = Icons.ImageUp.Small();
            pbRepoTooltip.Image = Icons.Question12.Small();
            // Buttons[0] is the only button, the glyph button that InitializeComponent adds, so
            // this depends on that setup.
            edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.Small_RuleSet_Refresh.Small();
        }

        private void pbRepoTooltip_MouseHover(object sender, System.EventArgs e)
        {
            if (!(sender is PictureEdit)) return;

            // A new tooltip is built on each hover and replaces the one from the previous hover.
            var superTooltip = new DevExpress.Utils.SuperToolTip();
            var item = new DevExpress.Utils.ToolTipItem();
            superTooltip.Items.Add(item);

            item.Text = GuiStrings.SUBVERSION_TOOLTIP_HTTPS;
            pbRepoTooltip.SuperTip = superTooltip;
        }

        /// <summary>
        /// On a primary screen narrower than 3800 pixels, the spacer and Test items shrink from the
        /// designer's 375x26 and 82x26 to 368x24 and 70x24. Wider screens keep the designer sizes.
        /// </summary>
        private void SetLayout()
        {
            //HACK: For some reason it is not possible to set Test button size initially because something
            //is rewriting the labels size...
            if (Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                lciTest1.Size = new System.Drawing.Size(368, 24);
                lciTest2.Size = new System.Drawing.Size(70, 24);
            }
        }


        /// <summary>
        /// Reads the editors' Text rather than the model. The repository is checked first, so an
        /// empty repository is reported even when the credentials are empty too.
        /// </summary>
        public bool Validate(bool silent = true) 
        {
            if (string.IsNullOrEmpty(edtRepository.Text))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
                return false;
            }

            // Fails if either the username or the password is empty.
            if (string.IsNullOrEmpty(edtUserName.Text) || string.IsNullOrEmpty(edtPassword.Text))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_HTTPS_CREDENTIALS_ARE_SPECIFIED);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Disposes the component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out rows at y 0, 32, 60, 87, 119 and 147, with a label column 65 wide. Editors get
        /// fixed widths through equal custom minimum and maximum sizes. It also wires the Click,
        /// ButtonClick and MouseHover handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkStoreEncryptedPassword = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.lblProject = new DevExpress.XtraEditors.LabelControl();
            this.lblRepository = new DevExpress.XtraEditors.LabelControl();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblUsername = new DevExpress.XtraEditors.LabelControl();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.edtProject = new DevExpress.XtraEditors.ButtonEdit();
            this.pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
            this.edtRepository = new DevExpress.XtraEditors.TextEdit();
            this.edtPassword = new DevExpress.XtraEditors.TextEdit();
            this.edtUserName = new DevExpress.XtraEditors.TextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciUserNameEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPasswordEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciEncryptedPAss1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreEncryptedPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserNameEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPasswordEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPAss1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            this.SuspendLayout();
            // 
            // chkStoreEncryptedPassword
            // 
            this.chkStoreEncryptedPassword.Location = new System.Drawing.Point(67, 64);
            this.chkStoreEncryptedPassword.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
            this.chkStoreEncryptedPassword.Properties.Caption = "Remember password";
            this.chkStoreEncryptedPassword.Size = new System.Drawing.Size(236, 20);
            this.chkStoreEncryptedPassword.StyleController = this.layoutControl1;
            this.chkStoreEncryptedPassword.TabIndex = 11;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.lblProject);
            this.layoutControl1.Controls.Add(this.lblRepository);
            this.layoutControl1.Controls.Add(this.lblPassword);
            this.layoutControl1.Controls.Add(this.lblUsername);
            this.layoutControl1.Controls.Add(this.btnTest);
            this.layoutControl1.Controls.Add(this.edtProject);
            this.layoutControl1.Controls.Add(this.pbRepoTooltip);
            this.layoutControl1.Controls.Add(this.edtRepository);
            this.layoutControl1.Controls.Add(this.edtPassword);
            this.layoutControl1.Controls.Add(this.edtUserName);
            this.layoutControl1.Controls.Add(this.chkStoreEncryptedPassword);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 792, 581);
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(537, 404);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // lblProject
            // 
            this.lblProject.Location = new System.Drawing.Point(3, 122);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(61, 22);
            this.lblProject.StyleController = this.layoutControl1;
            this.lblProject.TabIndex = 39;
            this.lblProject.Text = "Project:";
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
            // lblUsername
            // 
            this.lblUsername.Location = new System.Drawing.Point(3, 3);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new System.Drawing.Size(61, 22);
            this.lblUsername.StyleController = this.layoutControl1;
            this.lblUsername.TabIndex = 36;
            this.lblUsername.Text = "Username:";
            // 
            // btnTest
            // 
            this.btnTest.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnTest.Appearance.Options.UseBackColor = true;
            this.btnTest.Location = new System.Drawing.Point(381, 154);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(75, 22);
            this.btnTest.StyleController = this.layoutControl1;
            this.btnTest.TabIndex = 27;
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.OnTestButtonClicked);
            // 
            // edtProject
            // 
            this.edtProject.Location = new System.Drawing.Point(68, 122);
            this.edtProject.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtProject.Name = "edtProject";
            this.edtProject.Properties.AutoHeight = false;
            this.edtProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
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
            // edtPassword
            // 
            this.edtPassword.Location = new System.Drawing.Point(68, 35);
            this.edtPassword.MinimumSize = new System.Drawing.Size(0, 22);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.Properties.AutoHeight = false;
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
            this.edtUserName.Size = new System.Drawing.Size(233, 22);
            this.edtUserName.StyleController = this.layoutControl1;
            this.edtUserName.TabIndex = 9;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciUserNameEdit,
            this.lciPasswordEdit,
            this.lciEncryptedPass2,
            this.lciRepositoryEdit,
            this.lciRepositoryPicture,
            this.lciProjectEdit,
            this.lciTest2,
            this.lciTest1,
            this.emptySpaceItem4,
            this.lciEncryptedPAss1,
            this.emptySpaceItem1,
            this.emptySpaceItem2,
            this.emptySpaceItem10,
            this.emptySpaceItem16,
            this.emptySpaceItem17,
            this.emptySpaceItem21,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem3,
            this.emptySpaceItem5,
            this.emptySpaceItem6});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(537, 404);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciUserNameEdit
            // 
            this.lciUserNameEdit.Control = this.edtUserName;
            this.lciUserNameEdit.Location = new System.Drawing.Point(65, 0);
            this.lciUserNameEdit.MaxSize = new System.Drawing.Size(237, 28);
            this.lciUserNameEdit.MinSize = new System.Drawing.Size(237, 28);
            this.lciUserNameEdit.Name = "lciUserNameEdit";
            this.lciUserNameEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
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
            // lciEncryptedPass2
            // 
            this.lciEncryptedPass2.Control = this.chkStoreEncryptedPassword;
            this.lciEncryptedPass2.Location = new System.Drawing.Point(65, 60);
            this.lciEncryptedPass2.MaxSize = new System.Drawing.Size(237, 22);
            this.lciEncryptedPass2.MinSize = new System.Drawing.Size(237, 22);
            this.lciEncryptedPass2.Name = "lciEncryptedPass2";
            this.lciEncryptedPass2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 3, 1);
            this.lciEncryptedPass2.Size = new System.Drawing.Size(237, 22);
            this.lciEncryptedPass2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
            this.lciEncryptedPass2.TextVisible = false;
            // 
            // lciRepositoryEdit
            // 
            this.lciRepositoryEdit.Control = this.edtRepository;
            this.lciRepositoryEdit.CustomizationFormText = "Repository:";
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
            this.lciProjectEdit.Location = new System.Drawing.Point(65, 119);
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
            this.lciTest2.Location = new System.Drawing.Point(375, 147);
            this.lciTest2.MaxSize = new System.Drawing.Size(82, 26);
            this.lciTest2.MinSize = new System.Drawing.Size(82, 26);
            this.lciTest2.Name = "lciTest2";
            this.lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 6, -2);
            this.lciTest2.Size = new System.Drawing.Size(82, 26);
            this.lciTest2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTest2.TextSize = new System.Drawing.Size(0, 0);
            this.lciTest2.TextVisible = false;
            // 
            // lciTest1
            // 
            this.lciTest1.AllowHotTrack = false;
            this.lciTest1.Location = new System.Drawing.Point(0, 147);
            this.lciTest1.MinSize = new System.Drawing.Size(373, 23);
            this.lciTest1.Name = "lciTest1";
            this.lciTest1.Size = new System.Drawing.Size(375, 26);
            this.lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciTest1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 173);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(536, 230);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciEncryptedPAss1
            // 
            this.lciEncryptedPAss1.AllowHotTrack = false;
            this.lciEncryptedPAss1.Location = new System.Drawing.Point(0, 60);
            this.lciEncryptedPAss1.MaxSize = new System.Drawing.Size(65, 0);
            this.lciEncryptedPAss1.MinSize = new System.Drawing.Size(65, 22);
            this.lciEncryptedPAss1.Name = "lciEncryptedPAss1";
            this.lciEncryptedPAss1.Size = new System.Drawing.Size(65, 22);
            this.lciEncryptedPAss1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEncryptedPAss1.TextSize = new System.Drawing.Size(0, 0);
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
            this.emptySpaceItem16.Location = new System.Drawing.Point(457, 119);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(79, 28);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(457, 147);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(79, 26);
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
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.lblUsername;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(65, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(65, 17);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem1.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.lblPassword;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 32);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(65, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(65, 17);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem2.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lblRepository;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 87);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(65, 0);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(65, 17);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem3.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.lblProject;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 119);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(65, 0);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(65, 17);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.layoutControlItem4.Size = new System.Drawing.Size(65, 28);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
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
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 115);
            this.emptySpaceItem5.MaxSize = new System.Drawing.Size(0, 4);
            this.emptySpaceItem5.MinSize = new System.Drawing.Size(104, 4);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(536, 4);
            this.emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(0, 82);
            this.emptySpaceItem6.MaxSize = new System.Drawing.Size(0, 5);
            this.emptySpaceItem6.MinSize = new System.Drawing.Size(10, 5);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(536, 5);
            this.emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SubversionLoginHttpPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Name = "SubversionLoginHttpPage";
            this.Size = new System.Drawing.Size(537, 404);
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreEncryptedPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciUserNameEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPasswordEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTest1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPAss1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Editors are internal, so other code in the assembly can read or set them directly,
        /// alongside the bindings.
        /// </summary>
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
        /// An empty spacer to the left of the Test button whose size SetLayout overrides on
        /// narrower screens.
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
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraEditors.LabelControl lblPassword;
        private DevExpress.XtraEditors.LabelControl lblUsername;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.LabelControl lblProject;
        private DevExpress.XtraEditors.LabelControl lblRepository;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
    }
}
