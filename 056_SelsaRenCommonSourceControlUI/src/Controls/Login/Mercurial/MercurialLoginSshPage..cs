/*
 * Builds a DevExpress page that collects SSH settings for a Mercurial connection: key pair path,
 * repository, branch and project. SetBinding ties those four editors to ViewModel.Model. Test,
 * project selection and branch refresh each run Validate first and stop when it fails. Test and
 * project selection then set IsRepositoryMapped and store ProjectRefreshHelper.GetRefreshHash of
 * the model in the static LinkingWizardForm.RefreshToken, which other pages of the wizard can also
 * read. A later branch change clears IsRepositoryMapped when NeedToRefresh reports true for the
 * model and that stored token.
 */
using System;
using System.Drawing;
using System.IO;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Presentation.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Mercurial
{
	internal class MercurialLoginSshPage : BaseControl, ILoginPage, IValidatable
	{
		private System.ComponentModel.IContainer components;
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
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
		internal DevExpress.XtraEditors.TextEdit edtKeyPairPath;
		private DevExpress.XtraLayout.LayoutControlItem lciKeyPairEdit;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		internal DevExpress.XtraEditors.ComboBoxEdit cmbMercurialBranch;
		private DevExpress.XtraLayout.LayoutControlItem lciBranchEdit;
		private DevExpress.XtraEditors.LabelControl lblKeyPar;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraEditors.LabelControl lblProject;
		private DevExpress.XtraEditors.LabelControl lblBranch;
		private DevExpress.XtraEditors.LabelControl lblRepository;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

		/// <summary>
		/// Created with the page so SetBinding has a view model to bind to; the model constructor
		/// then assigns its Model.
		/// </summary>
		public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

		public MercurialLoginSshPage()
		{
			// InitializeComponent must run first, because the calls after it read and change the
			// editors it creates.
			InitializeComponent();
			SetIcons();
			SetLabels();
			SetBinding();
			SetLayout();
			edtProject.InitProjectValueManager();
		}

		public MercurialLoginSshPage(SourceControlConnectionInfo model) : this()
		{
			// Sets the type and protocol on the passed model itself, so this page always edits a
			// Mercurial SSH connection whatever the model held before.
			model.SourceControlType = SCNativeType.Mercurial;
			model.Protocol = SourceControlConnectionProtocol.Ssh;
			ViewModel.Model = model;
		}

		private void OnBranchChanged(object sender, EventArgs e)
		{
			// The token comes from the last successful Test or project pick, so a branch change
			// after either of them can mark the repository as unmapped again.
			if (ProjectRefreshHelper.NeedToRefresh(ViewModel.Model, LinkingWizardForm.RefreshToken))
			{
				IsRepositoryMapped = false;
			}
		}

		private void OnTestButtonClicked(object sender, EventArgs e)
		{
			// Validate shows its own message for the first failing field, so the handler just
			// returns.
			if (!Validate(true))
			{
				return;
			}

			// The mapped flag takes the result of the connection test, and the token is saved even
			// when that result is false.
			IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);
			LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
		}

		private void OnSelectProjectClicked(object sender, ButtonPressedEventArgs e)
		{
			if (!Validate(true))
			{
				return;
			}

			var projectPath = ProjectSelector.ShowSelectProjectForm(ViewModel.Model, true, LinkingWizardForm.RefreshToken);
			// A null path leaves the project text, model and mapped flag unchanged.
			if (projectPath == null)
			{
				return;
			}

			edtProject.Text = projectPath;
			ViewModel.Model.RelativeProjectPath = projectPath.StripRootSign();
			IsRepositoryMapped = true;
			LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
		}

		private void OnRefreshBranches(object sender, EventArgs e)
		{
			if (Validate(true))
			{
				// The branch list is reloaded only after the same checks that guard Test.
				cmbMercurialBranch.UpdateBranchesList(ViewModel.Model);
			}
		}

		private void SetBinding()
		{
			var fluent = ViewModel.FluentApi(components);
			fluent.SetBinding(edtKeyPairPath, c => c.EditValue, vm => vm.Model.KeyPairPath);
			fluent.SetBinding(edtRepository, c => c.EditValue, vm => vm.Model.RepositoryPath);
			fluent.SetBinding(cmbMercurialBranch, c => c.EditValue, vm => vm.Model.ActiveBranch);
			// Unlike the other three bindings, this one passes ProjectExtensions converters, so
			// the editor and the model can hold the project path in different forms.
			fluent.SetBinding(edtProject, c => c.EditValue, vm => vm.Model.RelativeProjectPath, ProjectExtensions.ConvertToRootLead, ProjectExtensions.ConvertToNoRoot);
		}

		public RepositoryType RepoType => RepositoryType.Ssh;

		private void SetIcons()
		{
			btnRefreshBranches.Image = Icons.Refresh.Small();
			btnTest.Image = Icons.Run.Small();
			pbRepoTooltip.Image = Icons.Tooltip_info.Small();
			edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.Directory.Small();
		}

		private void SetLabels()
		{
			lblKeyPar.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.KEY_PAIR_PATH;
		}

		private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
		{
			// Returns without a tooltip when the hover event comes from anything other than a
			// PictureEdit.
			if (!(sender is DevExpress.XtraEditors.PictureEdit)) return;
			var itemLic = new ToolTipItem();
			SuperToolTip superToolTip = new SuperToolTip();
			superToolTip.Items.Add(itemLic);
			itemLic.Text = GuiStrings.MERCURIAL_TOOLTIOP_SSH;
			pbRepoTooltip.SuperTip = superToolTip;
		}

		private void SetLayout()
		{
		}

		/// <summary>
		/// Checks run in a fixed order: repository, key path, key file, host. Only the first
		/// failure is reported before false is returned.
		/// </summary>
		public bool Validate(bool silent = true)
		{
			if (string.IsNullOrEmpty(edtRepository.Text))
			{
				MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
				return false;
			}

			// The key path is trimmed, so text of only spaces counts as empty. The file check and
			// the not-found message both use the trimmed path.
			var path = edtKeyPairPath.Text.Trim();
			if (string.IsNullOrEmpty(path))
			{
				MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_PPK_KEY_PATH_IS_SPECIFIED);
				return false;
			}
			if (!File.Exists(path))
			{
				MetroMessage.Info(this, GuiStrings.FILE_NOT_FOUND + path);
				return false;
			}

			// Any repository text containing this host is refused, even when every earlier check
			// has passed.
			if (edtRepository.Text.Contains("bitbucket.org"))
			{
				MetroMessage.Info(this, GuiStrings.MERCURIAL_ON_BITBUCKET_NOT_SUPPORTED);
				return false;
			}

			return true;
		}

		protected override void Dispose(bool disposing)
		{
			// Only the components container is disposed here; the base class handles the rest.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.lblProject = new DevExpress.XtraEditors.LabelControl();
			this.lblBranch = new DevExpress.XtraEditors.LabelControl();
			this.lblRepository = new DevExpress.XtraEditors.LabelControl();
			this.lblKeyPar = new DevExpress.XtraEditors.LabelControl();
			this.btnRefreshBranches = new DevExpress.XtraEditors.SimpleButton();
			this.btnTest = new DevExpress.XtraEditors.SimpleButton();
			this.edtProject = new DevExpress.XtraEditors.ButtonEdit();
			this.pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
			this.edtRepository = new DevExpress.XtraEditors.TextEdit();
			this.cmbMercurialBranch = new DevExpress.XtraEditors.ComboBoxEdit();
			this.edtKeyPairPath = new DevExpress.XtraEditors.TextEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciKeyPairEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciBranchEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciBranchButton = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMercurialBranch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtKeyPairPath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciKeyPairEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBranchEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBranchButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.lblProject);
			this.layoutControl1.Controls.Add(this.lblBranch);
			this.layoutControl1.Controls.Add(this.lblRepository);
			this.layoutControl1.Controls.Add(this.lblKeyPar);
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
			this.layoutControl1.Size = new System.Drawing.Size(537, 361);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// lblProject
			// 
			this.lblProject.Location = new System.Drawing.Point(3, 99);
			this.lblProject.Name = "lblProject";
			this.lblProject.Size = new System.Drawing.Size(73, 22);
			this.lblProject.StyleController = this.layoutControl1;
			this.lblProject.TabIndex = 39;
			this.lblProject.Text = "Project:";
			// 
			// lblBranch
			// 
			this.lblBranch.Location = new System.Drawing.Point(3, 67);
			this.lblBranch.Name = "lblBranch";
			this.lblBranch.Size = new System.Drawing.Size(73, 21);
			this.lblBranch.StyleController = this.layoutControl1;
			this.lblBranch.TabIndex = 38;
			this.lblBranch.Text = "Branch:";
			// 
			// lblRepository
			// 
			this.lblRepository.Location = new System.Drawing.Point(3, 35);
			this.lblRepository.Name = "lblRepository";
			this.lblRepository.Size = new System.Drawing.Size(73, 22);
			this.lblRepository.StyleController = this.layoutControl1;
			this.lblRepository.TabIndex = 37;
			this.lblRepository.Text = "Repository:";
			// 
			// lblKeyPar
			// 
			this.lblKeyPar.Location = new System.Drawing.Point(3, 3);
			this.lblKeyPar.Name = "lblKeyPar";
			this.lblKeyPar.Size = new System.Drawing.Size(73, 22);
			this.lblKeyPar.StyleController = this.layoutControl1;
			this.lblKeyPar.TabIndex = 36;
			this.lblKeyPar.Text = "Key pair path:";
			// 
			// btnRefreshBranches
			// 
			this.btnRefreshBranches.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.btnRefreshBranches.Appearance.Options.UseBackColor = true;
			this.btnRefreshBranches.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			this.btnRefreshBranches.Location = new System.Drawing.Point(478, 67);
			this.btnRefreshBranches.MinimumSize = new System.Drawing.Size(0, 22);
			this.btnRefreshBranches.Name = "btnRefreshBranches";
			this.btnRefreshBranches.Size = new System.Drawing.Size(21, 22);
			this.btnRefreshBranches.StyleController = this.layoutControl1;
			this.btnRefreshBranches.TabIndex = 31;
			this.btnRefreshBranches.Click += new System.EventHandler(this.OnRefreshBranches);
			// 
			// btnTest
			// 
			this.btnTest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTest.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.btnTest.Appearance.Options.UseBackColor = true;
			this.btnTest.Location = new System.Drawing.Point(393, 131);
			this.btnTest.Name = "btnTest";
			this.btnTest.Size = new System.Drawing.Size(75, 22);
			this.btnTest.StyleController = this.layoutControl1;
			this.btnTest.TabIndex = 27;
			this.btnTest.Text = "Test";
			this.btnTest.Click += new System.EventHandler(this.OnTestButtonClicked);
			// 
			// edtProject
			// 
			this.edtProject.Location = new System.Drawing.Point(80, 99);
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
			this.pbRepoTooltip.Location = new System.Drawing.Point(471, 37);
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
			this.edtRepository.Location = new System.Drawing.Point(80, 35);
			this.edtRepository.MinimumSize = new System.Drawing.Size(0, 22);
			this.edtRepository.Name = "edtRepository";
			this.edtRepository.Properties.AutoHeight = false;
			this.edtRepository.Size = new System.Drawing.Size(388, 22);
			this.edtRepository.StyleController = this.layoutControl1;
			this.edtRepository.TabIndex = 20;
			// 
			// cmbMercurialBranch
			// 
			this.cmbMercurialBranch.Location = new System.Drawing.Point(80, 67);
			this.cmbMercurialBranch.MinimumSize = new System.Drawing.Size(0, 22);
			this.cmbMercurialBranch.Name = "cmbMercurialBranch";
			this.cmbMercurialBranch.Properties.AutoHeight = false;
			this.cmbMercurialBranch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbMercurialBranch.Size = new System.Drawing.Size(388, 22);
			this.cmbMercurialBranch.StyleController = this.layoutControl1;
			this.cmbMercurialBranch.TabIndex = 19;
			this.cmbMercurialBranch.SelectedValueChanged += new System.EventHandler(this.OnBranchChanged);
			// 
			// edtKeyPairPath
			// 
			this.edtKeyPairPath.Location = new System.Drawing.Point(80, 3);
			this.edtKeyPairPath.MinimumSize = new System.Drawing.Size(0, 22);
			this.edtKeyPairPath.Name = "edtKeyPairPath";
			this.edtKeyPairPath.Properties.AutoHeight = false;
			this.edtKeyPairPath.Size = new System.Drawing.Size(233, 22);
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
			this.emptySpaceItem10,
			this.emptySpaceItem16,
			this.emptySpaceItem17,
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem3,
			this.layoutControlItem4,
			this.emptySpaceItem3,
			this.emptySpaceItem1,
			this.emptySpaceItem2});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(537, 361);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lciKeyPairEdit
			// 
			this.lciKeyPairEdit.Control = this.edtKeyPairPath;
			this.lciKeyPairEdit.Location = new System.Drawing.Point(77, 0);
			this.lciKeyPairEdit.MaxSize = new System.Drawing.Size(237, 28);
			this.lciKeyPairEdit.MinSize = new System.Drawing.Size(237, 28);
			this.lciKeyPairEdit.Name = "lciKeyPairEdit";
			this.lciKeyPairEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			this.lciKeyPairEdit.Size = new System.Drawing.Size(237, 28);
			this.lciKeyPairEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciKeyPairEdit.Text = "KeyPair Path:";
			this.lciKeyPairEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			this.lciKeyPairEdit.TextSize = new System.Drawing.Size(0, 0);
			this.lciKeyPairEdit.TextToControlDistance = 0;
			this.lciKeyPairEdit.TextVisible = false;
			// 
			// lciBranchEdit
			// 
			this.lciBranchEdit.Control = this.cmbMercurialBranch;
			this.lciBranchEdit.Location = new System.Drawing.Point(77, 64);
			this.lciBranchEdit.MaxSize = new System.Drawing.Size(392, 28);
			this.lciBranchEdit.MinSize = new System.Drawing.Size(392, 28);
			this.lciBranchEdit.Name = "lciBranchEdit";
			this.lciBranchEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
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
			this.lciRepositoryEdit.Control = this.edtRepository;
			this.lciRepositoryEdit.Location = new System.Drawing.Point(77, 32);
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
			this.lciRepositoryPicture.Location = new System.Drawing.Point(469, 32);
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
			this.lciProjectEdit.Location = new System.Drawing.Point(77, 96);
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
			this.lciTest2.Location = new System.Drawing.Point(387, 124);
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
			this.lciTest1.Location = new System.Drawing.Point(0, 124);
			this.lciTest1.MinSize = new System.Drawing.Size(374, 23);
			this.lciTest1.Name = "lciTest1";
			this.lciTest1.Size = new System.Drawing.Size(387, 26);
			this.lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciTest1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(0, 150);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(536, 210);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciBranchButton
			// 
			this.lciBranchButton.Control = this.btnRefreshBranches;
			this.lciBranchButton.Location = new System.Drawing.Point(469, 64);
			this.lciBranchButton.MaxSize = new System.Drawing.Size(25, 28);
			this.lciBranchButton.MinSize = new System.Drawing.Size(25, 28);
			this.lciBranchButton.Name = "lciBranchButton";
			this.lciBranchButton.Padding = new DevExpress.XtraLayout.Utils.Padding(8, -4, 2, 8);
			this.lciBranchButton.Size = new System.Drawing.Size(25, 28);
			this.lciBranchButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciBranchButton.TextSize = new System.Drawing.Size(0, 0);
			this.lciBranchButton.TextVisible = false;
			// 
			// emptySpaceItem5
			// 
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(314, 0);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(222, 28);
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem7
			// 
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(494, 64);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(42, 28);
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem10
			// 
			this.emptySpaceItem10.AllowHotTrack = false;
			this.emptySpaceItem10.Location = new System.Drawing.Point(494, 32);
			this.emptySpaceItem10.Name = "emptySpaceItem10";
			this.emptySpaceItem10.Size = new System.Drawing.Size(42, 28);
			this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem16
			// 
			this.emptySpaceItem16.AllowHotTrack = false;
			this.emptySpaceItem16.Location = new System.Drawing.Point(469, 96);
			this.emptySpaceItem16.Name = "emptySpaceItem16";
			this.emptySpaceItem16.Size = new System.Drawing.Size(67, 28);
			this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem17
			// 
			this.emptySpaceItem17.AllowHotTrack = false;
			this.emptySpaceItem17.Location = new System.Drawing.Point(469, 124);
			this.emptySpaceItem17.Name = "emptySpaceItem17";
			this.emptySpaceItem17.Size = new System.Drawing.Size(67, 26);
			this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.lblKeyPar;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.MaxSize = new System.Drawing.Size(77, 0);
			this.layoutControlItem1.MinSize = new System.Drawing.Size(77, 17);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
			this.layoutControlItem1.Size = new System.Drawing.Size(77, 28);
			this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.lblRepository;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 32);
			this.layoutControlItem2.MaxSize = new System.Drawing.Size(77, 0);
			this.layoutControlItem2.MinSize = new System.Drawing.Size(77, 17);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
			this.layoutControlItem2.Size = new System.Drawing.Size(77, 28);
			this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.lblBranch;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 64);
			this.layoutControlItem3.MaxSize = new System.Drawing.Size(77, 0);
			this.layoutControlItem3.MinSize = new System.Drawing.Size(77, 17);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 5);
			this.layoutControlItem3.Size = new System.Drawing.Size(77, 28);
			this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.lblProject;
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 96);
			this.layoutControlItem4.MaxSize = new System.Drawing.Size(77, 0);
			this.layoutControlItem4.MinSize = new System.Drawing.Size(77, 17);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
			this.layoutControlItem4.Size = new System.Drawing.Size(77, 28);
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
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 60);
			this.emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 4);
			this.emptySpaceItem1.MinSize = new System.Drawing.Size(10, 4);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(536, 4);
			this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 92);
			this.emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 4);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(10, 4);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(536, 4);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciEncryptedPass2
			// 
			this.lciEncryptedPass2.Location = new System.Drawing.Point(77, 113);
			this.lciEncryptedPass2.Name = "lciEncryptedPass2";
			this.lciEncryptedPass2.Size = new System.Drawing.Size(158, 24);
			this.lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
			this.lciEncryptedPass2.TextVisible = false;
			// 
			// MercurialLoginSshPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.layoutControl1);
			this.Name = "MercurialLoginSshPage";
			this.Size = new System.Drawing.Size(537, 361);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.edtProject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMercurialBranch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtKeyPairPath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciKeyPairEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBranchEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciProjectEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciTest1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBranchButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciEncryptedPass2)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
