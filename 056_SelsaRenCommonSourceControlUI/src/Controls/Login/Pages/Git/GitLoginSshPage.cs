/*
 * A WinForms login page for Git repositories reached over SSH: it collects a passphrase, a
 * key-pair folder, the repository address, branch and project. The constructor builds the
 * DevExpress layout and then sets icons. LoadOptions fills the fields from the first SSH
 * connection in the list, and OnLoad puts a default key-pair folder into that field only if it is
 * still empty. ValidateSettings checks the supplied path and the passphrase and key-pair fields,
 * and reports the first failure through Message. Hovering the info picture attaches a tooltip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using ControlStrings = SelsaRen.Common.SourceControl.UI.Properties.ControlStrings;
using GuiStrings = SelsaRen.Common.SourceControl.UI.Properties.GuiStrings;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Git
{
	/// <summary>
	/// Presents and handles the URL, SSH, HTTP settings fields used for accessing the Git repository using the SSH option
	/// </summary>
	internal class GitLoginSshPage : BaseControl, ILoginPage
	{
		/// <summary>
		/// Repository type
		/// </summary>
		public RepositoryType RepoType => RepositoryType.Ssh;
		/// <summary>
		/// The default keypair path
		/// </summary>
		private const string DEFAULT_KEYPAIR_PATH = ".ssh";

		/// <summary>
		/// Owns designer-created components; Dispose releases it only when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		/// <summary>
		/// Editors marked internal can be reached from elsewhere in the assembly, while the layout
		/// items stay private to this page.
		/// </summary>
		internal DevExpress.XtraEditors.TextEdit edtPassphrase;
		private DevExpress.XtraLayout.LayoutControlItem lciPassphraseEdit;
		internal DevExpress.XtraEditors.TextEdit edtKeyPairPath;
		internal DevExpress.XtraEditors.CheckEdit chkStoreEncryptedPassword;
		private DevExpress.XtraLayout.LayoutControlItem lciKeyPairEdit;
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
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraLayout.EmptySpaceItem lciEncryptedPAss1;
		internal DevExpress.XtraEditors.SimpleButton btnRefreshBranches;
		private DevExpress.XtraLayout.LayoutControlItem lciBranchButton;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem21;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		/// <summary>
		/// Embedded GetVersion control, placed below the Test button row by lciGetVersion.
		/// </summary>
		internal GetVersion getVersion;
		internal DevExpress.XtraLayout.LayoutControlItem lciGetVersion;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraEditors.LabelControl lblProject;
		private DevExpress.XtraEditors.LabelControl lblBranch;
		private DevExpress.XtraEditors.LabelControl lblRepository;
		private DevExpress.XtraEditors.LabelControl lblKey;
		private DevExpress.XtraEditors.LabelControl lblPassphrase;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;

		/// <summary>
		/// Initializes a new instance of the <see cref="GitLoginSshPage"/> class.
		/// </summary>
		public GitLoginSshPage()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because SetIcons writes to controls that only exist
			// once it has run.
			SetIcons();
		}

		/// <summary>
		/// Called when [load].
		/// </summary>
		/// <param name="e">The e.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Only an empty field gets the default, so a key-pair path that LoadOptions already
			// set is kept. An empty path from LoadOptions is replaced only if this runs
			// afterwards.
			if (string.IsNullOrEmpty(edtKeyPairPath.Text))
			{
				edtKeyPairPath.Text = DefaultKeyPairPath;
			}
		}

		/// <summary>
		/// Loads the settings for a Git type source control repository with SSH access mode
		/// <param name="connectionInfoList">list of connections currently opened for the active application</param>
		/// </summary>
		internal override void LoadOptions(List<ScConnectionInfo> connectionInfoList)
		{
			// Takes the first connection of SSH type. With no match, or an empty list, every field
			// stays as it was.
			ScConnectionInfo info = connectionInfoList.FirstOrDefault(item => item.RepositoryType == RepoType);
			if (info == null)
				return;
			// An empty or null stored branch falls back to the default branch string.
			cmbGitBranch.Text = string.IsNullOrEmpty(info.Branch) ? ControlStrings.DEFAULT_GIT_BRANCH : info.Branch;
			edtKeyPairPath.Text = info.KeyPairPath;
			chkStoreEncryptedPassword.Checked = info.StoreEncryptedPassword;
			// Cleared first, so a connection without server data leaves the repository field
			// blank.
			edtRepository.Text = string.Empty;

			if (!string.IsNullOrEmpty(info.Server) || !string.IsNullOrEmpty(info.Server))
			{
				// Joins server and repository with a slash; for example, server "host" and
				// repository "repo" give "host/repo".
				edtRepository.Text = $@"{info.Server}/{info.Repository}";
				edtProject.Text = info.ProjectPath;
			}
		}

		/// <summary>
		/// Defaults the KeyPair path.
		/// </summary>
		private string DefaultKeyPairPath
		{
			get
			{
				string path = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
				if (Environment.OSVersion.Version.Major >= 6)
				{
					path = Directory.GetParent(path).FullName;
				}

				return path + @"\" + DEFAULT_KEYPAIR_PATH;
			}
		}

		/// <summary>
		/// Validates the settings.
		/// </summary>
		/// <param name="fullPath">the full path of database to link.</param>
		/// <returns>true if user correctly fill all values for repository info otherwise <see langword="false" /></returns>
		public override bool ValidateSettings(ref string fullPath)
		{
			// The URL check runs first, so a wrong URL is reported even when the passphrase and
			// key-pair fields are empty. fullPath is read but never changed here.
			if (!IsSshGit(fullPath))
			{
				Message = Resources.INAPPROPRIATE_URL_GIT;
				return false;
			}
			else if (string.IsNullOrEmpty(edtPassphrase.Text)
				|| (string.IsNullOrEmpty(edtKeyPairPath.Text))
				)
			{
				// Both fields are required; a filled key-pair path with an empty passphrase still
				// fails.
				Message = GuiStrings.EnterSourceControlPassphrAndKeypair;
				return false;
			}

			return true;
		}

		/// <summary>
		///  Checks if repository name is for git type and if access is through ssh
		/// </summary>
		/// <param name="url">repository full name</param>
		/// <returns>true if repository is git type and access is through ssh</returns>
		private bool IsSshGit(string url)
		{
			return (!url.Contains("http"));
		}

		/// <summary>
		/// Sets the icons.
		/// </summary>
		private void SetIcons()
		{
			btnRefreshBranches.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.Refresh);
			pbRepoTooltip.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.Information);
			// Buttons[0] is the ellipsis button that InitializeComponent adds to edtProject.
			edtProject.Properties.Buttons[0].ImageOptions.Image = SelsaRen.Common.UI.IconsExtensions.Small(SelsaRen.Common.UI.Icons.Browse);
		}

		/// <summary>
		/// Method to display tooltip hint for git repositories
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
		{
			if (!(sender is DevExpress.XtraEditors.PictureEdit))
			{
				return;
			}

			if (!(sender is DevExpress.XtraEditors.PictureEdit senderEdit))
				return;

			// A new tooltip is built on every hover and replaces the one assigned before.
			SuperToolTip superToolTip1 = new SuperToolTip();
			ToolTipItem item = new ToolTipItem();
			superToolTip1.Items.Add(item);
			item.Text = GuiStrings.GIT_TOOLTIP_SSH;
			pbRepoTooltip.SuperTip = superToolTip1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Called whatever the disposing flag is, so the base control also cleans up.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			lblProject = new DevExpress.XtraEditors.LabelControl();
			lblBranch = new DevExpress.XtraEditors.LabelControl();
			lblRepository = new DevExpress.XtraEditors.LabelControl();
			lblKey = new DevExpress.XtraEditors.LabelControl();
			lblPassphrase = new DevExpress.XtraEditors.LabelControl();
			getVersion = new GetVersion();
			chkStoreEncryptedPassword = new DevExpress.XtraEditors.CheckEdit();
			btnRefreshBranches = new DevExpress.XtraEditors.SimpleButton();
			btnTest = new DevExpress.XtraEditors.SimpleButton();
			edtProject = new DevExpress.XtraEditors.ButtonEdit();
			pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
			edtRepository = new DevExpress.XtraEditors.TextEdit();
			cmbGitBranch = new DevExpress.XtraEditors.ComboBoxEdit();
			edtKeyPairPath = new DevExpress.XtraEditors.TextEdit();
			edtPassphrase = new DevExpress.XtraEditors.TextEdit();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			lciKeyPairEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciBranchEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
			lciProjectEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciTest2 = new DevExpress.XtraLayout.LayoutControlItem();
			lciTest1 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciEncryptedPAss1 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciBranchButton = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem21 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			lciPassphraseEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciGetVersion = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(lciEncryptedPass2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
			layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(chkStoreEncryptedPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edtProject.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(pbRepoTooltip.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edtRepository.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(cmbGitBranch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edtKeyPairPath.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(edtPassphrase.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciKeyPairEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciBranchEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciRepositoryEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciRepositoryPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciProjectEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciTest2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciTest1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciEncryptedPAss1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciBranchButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem16)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem17)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem21)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciPassphraseEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciGetVersion)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
			SuspendLayout();
			// 
			// lciEncryptedPass2
			// 
			lciEncryptedPass2.Location = new Point(77, 113);
			lciEncryptedPass2.Name = "lciEncryptedPass2";
			lciEncryptedPass2.Size = new Size(158, 24);
			lciEncryptedPass2.TextSize = new Size(0, 0);
			lciEncryptedPass2.TextVisible = false;
			// 
			// layoutControl1
			// 
			layoutControl1.AllowCustomization = false;
			layoutControl1.Controls.Add(lblProject);
			layoutControl1.Controls.Add(lblBranch);
			layoutControl1.Controls.Add(lblRepository);
			layoutControl1.Controls.Add(lblKey);
			layoutControl1.Controls.Add(lblPassphrase);
			layoutControl1.Controls.Add(getVersion);
			layoutControl1.Controls.Add(chkStoreEncryptedPassword);
			layoutControl1.Controls.Add(btnRefreshBranches);
			layoutControl1.Controls.Add(btnTest);
			layoutControl1.Controls.Add(edtProject);
			layoutControl1.Controls.Add(pbRepoTooltip);
			layoutControl1.Controls.Add(edtRepository);
			layoutControl1.Controls.Add(cmbGitBranch);
			layoutControl1.Controls.Add(edtKeyPairPath);
			layoutControl1.Controls.Add(edtPassphrase);
			layoutControl1.Dock = DockStyle.Fill;
			layoutControl1.Location = new Point(0, 0);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(763, 245, 406, 462);
			layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
			layoutControl1.Root = layoutControlGroup1;
			layoutControl1.Size = new Size(537, 600);
			layoutControl1.TabIndex = 0;
			layoutControl1.Text = "layoutControl1";
			// 
			// lblProject
			// 
			lblProject.Location = new Point(3, 149);
			lblProject.Name = "lblProject";
			lblProject.Size = new Size(65, 20);
			lblProject.StyleController = layoutControl1;
			lblProject.TabIndex = 37;
			lblProject.Text = "Project:";
			// 
			// lblBranch
			// 
			lblBranch.Location = new Point(3, 119);
			lblBranch.Name = "lblBranch";
			lblBranch.Size = new Size(65, 22);
			lblBranch.StyleController = layoutControl1;
			lblBranch.TabIndex = 36;
			lblBranch.Text = "Branch:";
			// 
			// lblRepository
			// 
			lblRepository.Location = new Point(3, 91);
			lblRepository.Name = "lblRepository";
			lblRepository.Size = new Size(65, 18);
			lblRepository.StyleController = layoutControl1;
			lblRepository.TabIndex = 35;
			lblRepository.Text = "Repository:";
			// 
			// lblKey
			// 
			lblKey.Location = new Point(3, 33);
			lblKey.Name = "lblKey";
			lblKey.Size = new Size(65, 24);
			lblKey.StyleController = layoutControl1;
			lblKey.TabIndex = 34;
			lblKey.Text = "KeyPair Path:";
			// 
			// lblPassphrase
			// 
			lblPassphrase.Location = new Point(3, 3);
			lblPassphrase.Name = "lblPassphrase";
			lblPassphrase.Size = new Size(65, 20);
			lblPassphrase.StyleController = layoutControl1;
			lblPassphrase.TabIndex = 33;
			lblPassphrase.Text = "Passphrase:";
			// 
			// getVersion
			// 
			getVersion.Location = new Point(1, 204);
			getVersion.MinimumSize = new Size(487, 80);
			getVersion.Name = "getVersion";
			getVersion.Size = new Size(487, 84);
			getVersion.TabIndex = 32;
			// 
			// chkStoreEncryptedPassword
			// 
			chkStoreEncryptedPassword.Location = new Point(71, 63);
			chkStoreEncryptedPassword.Margin = new Padding(0);
			chkStoreEncryptedPassword.Name = "chkStoreEncryptedPassword";
			chkStoreEncryptedPassword.Properties.Caption = "Remember password";
			chkStoreEncryptedPassword.Size = new Size(237, 19);
			chkStoreEncryptedPassword.StyleController = layoutControl1;
			chkStoreEncryptedPassword.TabIndex = 11;
			// 
			// btnRefreshBranches
			// 
			btnRefreshBranches.Appearance.BackColor = Color.Transparent;
			btnRefreshBranches.Appearance.Options.UseBackColor = true;
			btnRefreshBranches.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
			btnRefreshBranches.Location = new Point(455, 119);
			btnRefreshBranches.MinimumSize = new Size(0, 22);
			btnRefreshBranches.Name = "btnRefreshBranches";
			btnRefreshBranches.Size = new Size(21, 22);
			btnRefreshBranches.StyleController = layoutControl1;
			btnRefreshBranches.TabIndex = 31;
			// 
			// btnTest
			// 
			btnTest.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			btnTest.Appearance.BackColor = Color.Transparent;
			btnTest.Appearance.Options.UseBackColor = true;
			btnTest.Location = new Point(375, 179);
			btnTest.Name = "btnTest";
			btnTest.Size = new Size(76, 22);
			btnTest.StyleController = layoutControl1;
			btnTest.TabIndex = 27;
			btnTest.Text = "Test";
			// 
			// edtProject
			// 
			edtProject.Location = new Point(72, 147);
			edtProject.MinimumSize = new Size(0, 22);
			edtProject.Name = "edtProject";
			edtProject.Properties.AutoHeight = false;
			edtProject.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Ellipsis)});
			edtProject.Size = new Size(379, 22);
			edtProject.StyleController = layoutControl1;
			edtProject.TabIndex = 26;
			// 
			// pbRepoTooltip
			// 
			pbRepoTooltip.Anchor = AnchorStyles.None;
			pbRepoTooltip.Cursor = Cursors.Default;
			pbRepoTooltip.Location = new Point(455, 93);
			pbRepoTooltip.Margin = new Padding(0, 3, 0, 3);
			pbRepoTooltip.Name = "pbRepoTooltip";
			pbRepoTooltip.Properties.AllowFocused = false;
			pbRepoTooltip.Properties.Appearance.BackColor = Color.Transparent;
			pbRepoTooltip.Properties.Appearance.Options.UseBackColor = true;
			pbRepoTooltip.Properties.BorderStyle = BorderStyles.NoBorder;
			pbRepoTooltip.Properties.ShowCameraMenuItem = CameraMenuItemVisibility.Auto;
			pbRepoTooltip.Properties.ShowMenu = false;
			pbRepoTooltip.Size = new Size(21, 19);
			pbRepoTooltip.StyleController = layoutControl1;
			pbRepoTooltip.TabIndex = 24;
			pbRepoTooltip.MouseHover += new EventHandler(pbRepoTooltip_MouseHover);
			// 
			// edtRepository
			// 
			edtRepository.Location = new Point(72, 91);
			edtRepository.MinimumSize = new Size(0, 22);
			edtRepository.Name = "edtRepository";
			edtRepository.Properties.AutoHeight = false;
			edtRepository.Size = new Size(379, 22);
			edtRepository.StyleController = layoutControl1;
			edtRepository.TabIndex = 20;
			// 
			// cmbGitBranch
			// 
			cmbGitBranch.Location = new Point(72, 119);
			cmbGitBranch.MinimumSize = new Size(0, 22);
			cmbGitBranch.Name = "cmbGitBranch";
			cmbGitBranch.Properties.AutoHeight = false;
			cmbGitBranch.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(ButtonPredefines.Combo)});
			cmbGitBranch.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
			cmbGitBranch.Size = new Size(379, 22);
			cmbGitBranch.StyleController = layoutControl1;
			cmbGitBranch.TabIndex = 19;
			// 
			// edtKeyPairPath
			// 
			edtKeyPairPath.Location = new Point(72, 33);
			edtKeyPairPath.MinimumSize = new Size(0, 22);
			edtKeyPairPath.Name = "edtKeyPairPath";
			edtKeyPairPath.Properties.AutoHeight = false;
			edtKeyPairPath.Size = new Size(233, 22);
			edtKeyPairPath.StyleController = layoutControl1;
			edtKeyPairPath.TabIndex = 12;
			// 
			// edtPassphrase
			// 
			edtPassphrase.Location = new Point(72, 3);
			edtPassphrase.MinimumSize = new Size(0, 22);
			edtPassphrase.Name = "edtPassphrase";
			edtPassphrase.Properties.AutoHeight = false;
			edtPassphrase.Properties.UseSystemPasswordChar = true;
			edtPassphrase.Size = new Size(233, 22);
			edtPassphrase.StyleController = layoutControl1;
			edtPassphrase.TabIndex = 9;
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lciKeyPairEdit,
				lciBranchEdit,
				lciRepositoryEdit,
				lciRepositoryPicture,
				lciProjectEdit,
				lciTest2,
				lciTest1,
				lciEncryptedPAss1,
				lciBranchButton,
				emptySpaceItem1,
				emptySpaceItem5,
				emptySpaceItem7,
				emptySpaceItem8,
				emptySpaceItem10,
				emptySpaceItem16,
				emptySpaceItem17,
				emptySpaceItem21,
				layoutControlItem2,
				lciPassphraseEdit,
				lciGetVersion,
				emptySpaceItem3,
				emptySpaceItem2,
				emptySpaceItem4,
				layoutControlItem3,
				layoutControlItem4,
				layoutControlItem5,
				layoutControlItem6,
				layoutControlItem7});
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 1, 0);
			layoutControlGroup1.Size = new Size(537, 600);
			layoutControlGroup1.TextVisible = false;
			// 
			// lciKeyPairEdit
			// 
			lciKeyPairEdit.Control = edtKeyPairPath;
			lciKeyPairEdit.Location = new Point(69, 30);
			lciKeyPairEdit.MinSize = new Size(237, 25);
			lciKeyPairEdit.Name = "lciKeyPairEdit";
			lciKeyPairEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			lciKeyPairEdit.Size = new Size(237, 30);
			lciKeyPairEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciKeyPairEdit.Text = "KeyPair Path:";
			lciKeyPairEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			lciKeyPairEdit.TextSize = new Size(0, 0);
			lciKeyPairEdit.TextToControlDistance = 0;
			lciKeyPairEdit.TextVisible = false;
			// 
			// lciBranchEdit
			// 
			lciBranchEdit.Control = cmbGitBranch;
			lciBranchEdit.Location = new Point(69, 116);
			lciBranchEdit.MinSize = new Size(383, 30);
			lciBranchEdit.Name = "lciBranchEdit";
			lciBranchEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			lciBranchEdit.Size = new Size(383, 30);
			lciBranchEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciBranchEdit.Text = "Branch:";
			lciBranchEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			lciBranchEdit.TextSize = new Size(0, 0);
			lciBranchEdit.TextToControlDistance = 0;
			lciBranchEdit.TextVisible = false;
			// 
			// lciRepositoryEdit
			// 
			lciRepositoryEdit.Control = edtRepository;
			lciRepositoryEdit.Location = new Point(69, 88);
			lciRepositoryEdit.MinSize = new Size(383, 28);
			lciRepositoryEdit.Name = "lciRepositoryEdit";
			lciRepositoryEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			lciRepositoryEdit.Size = new Size(383, 28);
			lciRepositoryEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciRepositoryEdit.Text = "Repository:";
			lciRepositoryEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			lciRepositoryEdit.TextSize = new Size(0, 0);
			lciRepositoryEdit.TextToControlDistance = 0;
			lciRepositoryEdit.TextVisible = false;
			// 
			// lciRepositoryPicture
			// 
			lciRepositoryPicture.Control = pbRepoTooltip;
			lciRepositoryPicture.Location = new Point(454, 88);
			lciRepositoryPicture.MinSize = new Size(23, 24);
			lciRepositoryPicture.Name = "lciRepositoryPicture";
			lciRepositoryPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 4, 5);
			lciRepositoryPicture.Size = new Size(23, 28);
			lciRepositoryPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciRepositoryPicture.TextSize = new Size(0, 0);
			lciRepositoryPicture.TextVisible = false;
			// 
			// lciProjectEdit
			// 
			lciProjectEdit.Control = edtProject;
			lciProjectEdit.Location = new Point(69, 146);
			lciProjectEdit.MinSize = new Size(383, 32);
			lciProjectEdit.Name = "lciProjectEdit";
			lciProjectEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 10);
			lciProjectEdit.Size = new Size(383, 32);
			lciProjectEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciProjectEdit.Text = "Project:";
			lciProjectEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			lciProjectEdit.TextSize = new Size(0, 0);
			lciProjectEdit.TextToControlDistance = 0;
			lciProjectEdit.TextVisible = false;
			// 
			// lciTest2
			// 
			lciTest2.Control = btnTest;
			lciTest2.Location = new Point(372, 178);
			lciTest2.MinSize = new Size(80, 23);
			lciTest2.Name = "lciTest2";
			lciTest2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 1);
			lciTest2.Size = new Size(80, 23);
			lciTest2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciTest2.TextSize = new Size(0, 0);
			lciTest2.TextVisible = false;
			// 
			// lciTest1
			// 
			lciTest1.AllowHotTrack = false;
			lciTest1.Location = new Point(0, 178);
			lciTest1.MinSize = new Size(372, 23);
			lciTest1.Name = "lciTest1";
			lciTest1.Size = new Size(372, 23);
			lciTest1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciTest1.TextSize = new Size(0, 0);
			// 
			// lciEncryptedPAss1
			// 
			lciEncryptedPAss1.AllowHotTrack = false;
			lciEncryptedPAss1.Location = new Point(0, 60);
			lciEncryptedPAss1.MinSize = new Size(69, 22);
			lciEncryptedPAss1.Name = "lciEncryptedPAss1";
			lciEncryptedPAss1.Size = new Size(69, 28);
			lciEncryptedPAss1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciEncryptedPAss1.TextSize = new Size(0, 0);
			// 
			// lciBranchButton
			// 
			lciBranchButton.Control = btnRefreshBranches;
			lciBranchButton.Location = new Point(452, 116);
			lciBranchButton.MinSize = new Size(25, 7);
			lciBranchButton.Name = "lciBranchButton";
			lciBranchButton.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			lciBranchButton.Size = new Size(25, 30);
			lciBranchButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciBranchButton.TextSize = new Size(0, 0);
			lciBranchButton.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new Point(306, 0);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new Size(230, 30);
			emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem5
			// 
			emptySpaceItem5.AllowHotTrack = false;
			emptySpaceItem5.Location = new Point(306, 30);
			emptySpaceItem5.Name = "emptySpaceItem5";
			emptySpaceItem5.Size = new Size(230, 30);
			emptySpaceItem5.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem7
			// 
			emptySpaceItem7.AllowHotTrack = false;
			emptySpaceItem7.Location = new Point(477, 116);
			emptySpaceItem7.MinSize = new Size(1, 10);
			emptySpaceItem7.Name = "emptySpaceItem7";
			emptySpaceItem7.Size = new Size(59, 30);
			emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem7.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem8
			// 
			emptySpaceItem8.AllowHotTrack = false;
			emptySpaceItem8.Location = new Point(452, 88);
			emptySpaceItem8.MinSize = new Size(2, 24);
			emptySpaceItem8.Name = "emptySpaceItem8";
			emptySpaceItem8.Size = new Size(2, 28);
			emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem8.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem10
			// 
			emptySpaceItem10.AllowHotTrack = false;
			emptySpaceItem10.Location = new Point(477, 88);
			emptySpaceItem10.Name = "emptySpaceItem10";
			emptySpaceItem10.Size = new Size(59, 28);
			emptySpaceItem10.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem16
			// 
			emptySpaceItem16.AllowHotTrack = false;
			emptySpaceItem16.Location = new Point(452, 146);
			emptySpaceItem16.Name = "emptySpaceItem16";
			emptySpaceItem16.Size = new Size(84, 32);
			emptySpaceItem16.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem17
			// 
			emptySpaceItem17.AllowHotTrack = false;
			emptySpaceItem17.Location = new Point(452, 178);
			emptySpaceItem17.MinSize = new Size(10, 10);
			emptySpaceItem17.Name = "emptySpaceItem17";
			emptySpaceItem17.Size = new Size(84, 23);
			emptySpaceItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem17.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem21
			// 
			emptySpaceItem21.AllowHotTrack = false;
			emptySpaceItem21.Location = new Point(307, 60);
			emptySpaceItem21.Name = "emptySpaceItem21";
			emptySpaceItem21.Size = new Size(229, 28);
			emptySpaceItem21.TextSize = new Size(0, 0);
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = chkStoreEncryptedPassword;
			layoutControlItem2.Location = new Point(69, 60);
			layoutControlItem2.MinSize = new Size(50, 22);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 0, 2, 2);
			layoutControlItem2.Size = new Size(238, 28);
			layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem2.TextSize = new Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// 
			// lciPassphraseEdit
			// 
			lciPassphraseEdit.Control = edtPassphrase;
			lciPassphraseEdit.Location = new Point(69, 0);
			lciPassphraseEdit.MinSize = new Size(237, 28);
			lciPassphraseEdit.Name = "lciUserNameEdit";
			lciPassphraseEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			lciPassphraseEdit.Size = new Size(237, 30);
			lciPassphraseEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciPassphraseEdit.Text = "Passphrase:";
			lciPassphraseEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			lciPassphraseEdit.TextSize = new Size(0, 0);
			lciPassphraseEdit.TextToControlDistance = 0;
			lciPassphraseEdit.TextVisible = false;
			// 
			// lciGetVersion
			// 
			lciGetVersion.Control = getVersion;
			lciGetVersion.Location = new Point(0, 203);
			lciGetVersion.MinSize = new Size(489, 109);
			lciGetVersion.Name = "lciGetVersion";
			lciGetVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 25);
			lciGetVersion.Size = new Size(489, 109);
			lciGetVersion.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciGetVersion.TextSize = new Size(0, 0);
			lciGetVersion.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			emptySpaceItem3.AllowHotTrack = false;
			emptySpaceItem3.Location = new Point(489, 203);
			emptySpaceItem3.MinSize = new Size(1, 10);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.Size = new Size(47, 109);
			emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem3.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new Point(0, 312);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new Size(536, 287);
			emptySpaceItem2.TextSize = new Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			emptySpaceItem4.AllowHotTrack = false;
			emptySpaceItem4.Location = new Point(0, 201);
			emptySpaceItem4.MinSize = new Size(10, 2);
			emptySpaceItem4.Name = "emptySpaceItem4";
			emptySpaceItem4.Size = new Size(536, 2);
			emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			emptySpaceItem4.TextSize = new Size(0, 0);
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = lblPassphrase;
			layoutControlItem3.Location = new Point(0, 0);
			layoutControlItem3.MinSize = new Size(69, 17);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			layoutControlItem3.Size = new Size(69, 30);
			layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem3.TextSize = new Size(0, 0);
			layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = lblKey;
			layoutControlItem4.Location = new Point(0, 30);
			layoutControlItem4.MinSize = new Size(69, 17);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
			layoutControlItem4.Size = new Size(69, 30);
			layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem4.TextSize = new Size(0, 0);
			layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			layoutControlItem5.Control = lblRepository;
			layoutControlItem5.Location = new Point(0, 88);
			layoutControlItem5.MinSize = new Size(69, 17);
			layoutControlItem5.Name = "layoutControlItem5";
			layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 8);
			layoutControlItem5.Size = new Size(69, 28);
			layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem5.TextSize = new Size(0, 0);
			layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			layoutControlItem6.Control = lblBranch;
			layoutControlItem6.Location = new Point(0, 116);
			layoutControlItem6.MinSize = new Size(69, 17);
			layoutControlItem6.Name = "layoutControlItem6";
			layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 6);
			layoutControlItem6.Size = new Size(69, 30);
			layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem6.TextSize = new Size(0, 0);
			layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			layoutControlItem7.Control = lblProject;
			layoutControlItem7.Location = new Point(0, 146);
			layoutControlItem7.MinSize = new Size(69, 17);
			layoutControlItem7.Name = "layoutControlItem7";
			layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 10);
			layoutControlItem7.Size = new Size(69, 32);
			layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem7.TextSize = new Size(0, 0);
			layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = chkStoreEncryptedPassword;
			layoutControlItem1.Location = new Point(235, 113);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(151, 24);
			layoutControlItem1.TextSize = new Size(50, 20);
			// 
			// GitLoginSshPage
			// 
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			Controls.Add(layoutControl1);
			Name = "GitLoginSshPage";
			Size = new Size(537, 600);
			((System.ComponentModel.ISupportInitialize)(lciEncryptedPass2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
			layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(chkStoreEncryptedPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(edtProject.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(pbRepoTooltip.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(edtRepository.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(cmbGitBranch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(edtKeyPairPath.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(edtPassphrase.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciKeyPairEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciBranchEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciRepositoryEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciRepositoryPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciProjectEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciTest2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciTest1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciEncryptedPAss1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciBranchButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem16)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem17)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem21)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciPassphraseEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciGetVersion)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
			ResumeLayout(false);
		}
	}
}
