/*
 * Hosts a Mercurial login editor with three protocol pages (HTTP(S), SSH, File), all wired to the
 * same handlers. The tab pane picks the protocol, and the matching navigation page becomes active.
 * The frame's active page supplies the repository type. The base-class properties and validation
 * then read whichever page controls the GetCtrl lookups return. ValidateSettings turns the entered
 * repository path, branch and project into the model's ConnectionInfo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Mercurial;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using ControlStrings = SelsaRen.Common.SourceControl.UI.Properties.ControlStrings;
using BaseControl = SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
	internal partial class MercurialLoginControl : BaseLoginControl
	{
		#region Variables
		/// <summary>
		/// Cached repository type of the active page, refreshed by SelectTabPage and
		/// TabPaneSelectedPageChanged; RepoType returns it without re-reading the frame.
		/// </summary>
		private RepositoryType m_repoType;

		#endregion

		public MercurialLoginControl()
		{
			InitializeComponent();
			// Runs once, so ParentControl is set only on the GetVersion instance the lookup
			// returns at construction time.
			GetVersion.ParentControl = this;
		}

		#region Overrides
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Each page gets the same handlers, and the handlers resolve the current page's combo
			// through CmbMercurialBranch rather than using the sender.
			mercurialLoginHttpPage.cmbMercurialBranch.SelectedIndexChanged += CmbMercurialBranchSelectedIndexChanged;
			mercurialLoginFilePage.cmbMercurialBranch.SelectedIndexChanged += CmbMercurialBranchSelectedIndexChanged;
			mercurialLoginSshPage.cmbMercurialBranch.SelectedIndexChanged += CmbMercurialBranchSelectedIndexChanged;

			mercurialLoginHttpPage.btnRefreshBranches.Click += BtnRefreshBranchesClick;
			mercurialLoginFilePage.btnRefreshBranches.Click += BtnRefreshBranchesClick;
			mercurialLoginSshPage.btnRefreshBranches.Click += BtnRefreshBranchesClick;

			InitBrowseForProject(mercurialLoginHttpPage.edtProject);
			InitBrowseForProject(mercurialLoginFilePage.edtProject);
			InitBrowseForProject(mercurialLoginSshPage.edtProject);
			
			InitBtnTest(mercurialLoginHttpPage.btnTest);
			InitBtnTest(mercurialLoginFilePage.btnTest);
			InitBtnTest(mercurialLoginSshPage.btnTest);
		}

		protected override bool RequiresAuthentication => true;
		protected override bool GetLatestForValidation => false;
		protected override bool CanDeleteLegacyFolder => true;
		protected override RepositoryType RepoType => m_repoType;

		protected internal override string Repository
		{
			get { return GetText(EdtRepository); }
			set { SetText(EdtRepository, value); }
		}

		protected override bool SkipRepoStructureCheck => false;

		protected override string UserName
		{
			get { return GetText(EdtUserName); }
			set { SetText(EdtUserName, value); }
		}

		protected override string Password
		{
			get { return GetText(EdtPassword); }
			set { SetText(EdtPassword, value); }
		}

		/// <summary>
		/// Empty for HTTP(S) and File; for SSH it reads the SSH page's key path directly, trimmed.
		/// </summary>
		protected override string KeyPairPath
		{
			get
			{
				if (RepoType != RepositoryType.Ssh)
					return String.Empty;

				return ((TextEdit)mercurialLoginSshPage.edtKeyPairPath).Text.Trim();
			}
		}

		protected internal override bool StoreEncryptedPassword
		{
			get { return GetChecked(ChkStoreEncryptedPassword); }
			set { SetChecked(ChkStoreEncryptedPassword, value); }
		}

		protected internal override string ProjectPath
		{
			get { return EdtProject.Text.Trim(); }
			set { EdtProject.Text = value; }
		}

		protected override bool CanSelectProjectPath => true;
		protected override bool RequiresProjectPath => false;
		/// <summary>
		/// Index 1 of the version radio group is the choice that makes the label text subject to
		/// validation.
		/// </summary>
		protected override bool LabelRequiresValidation => GetVersion.radioGroup1.SelectedIndex == 1;
		protected override string LabelText => GetVersion.cmbLabel.Text;

		#endregion

		#region Properties

		/// <summary>
		/// Each lookup passes the HTTP, File and SSH page controls to GetCtrl in that order.
		/// </summary>
		private GetVersion GetVersion => GetCtrl(mercurialLoginHttpPage.getVersion, mercurialLoginFilePage.getVersion, mercurialLoginSshPage.getVersion);
		private TextEdit EdtRepository => GetCtrl(mercurialLoginHttpPage.edtRepository, mercurialLoginFilePage.edtRepository, mercurialLoginSshPage.edtRepository);
		/// <summary>
		/// The SSH slot is null for user name, password and the store-password check box, since
		/// only the other two pages supply them.
		/// </summary>
		private TextEdit EdtUserName => GetCtrl(mercurialLoginHttpPage.edtUserName, mercurialLoginFilePage.edtUserName, null);
		private TextEdit EdtPassword => GetCtrl(mercurialLoginHttpPage.edtPassword, mercurialLoginFilePage.edtPassword, null);
		private CheckEdit ChkStoreEncryptedPassword => GetCtrl(mercurialLoginHttpPage.chkStoreEncryptedPassword, mercurialLoginFilePage.chkStoreEncryptedPassword, null);
		private TextEdit EdtProject => GetCtrl<ButtonEdit>(mercurialLoginHttpPage.edtProject, mercurialLoginFilePage.edtProject, mercurialLoginSshPage.edtProject);
		private ComboBoxEdit CmbMercurialBranch => GetCtrl<ComboBoxEdit>(mercurialLoginHttpPage.cmbMercurialBranch, mercurialLoginFilePage.cmbMercurialBranch, mercurialLoginSshPage.cmbMercurialBranch);

		private BaseControl CurrentSelectedPage => GetCtrl<BaseControl>(mercurialLoginHttpPage, mercurialLoginFilePage, mercurialLoginSshPage);

		#endregion

		protected override void SelectCurrentProjectControl()
		{
			SelectTextEdit(EdtProject);
		}

		protected override void SelectCurrentRepositoryControl()
		{
			SelectTextEdit(EdtRepository);
		}

		internal override void SetCurrentEdtUserNameState(bool enable)
		{
			SetEnabled(EdtUserName, enable);
		}

		internal override void SetCurrentEdtPasswordState(bool enable)
		{
			SetEnabled(EdtPassword, enable);
		}

		internal override void SetCurrentStoreEncryptedPasswordState(bool enable)
		{
			SetEnabled(ChkStoreEncryptedPassword, enable);
		}

		#region Methods
		public override bool LoadOptions(bool isTypeChanged)
		{
			// A null server becomes empty, so SelectTabPage falls through to the HTTP(S) tab.
			var server = Model.ConnectionInfo.Server?.Trim() ?? String.Empty;
			SelectTabPage(server);
			
			mercurialLoginHttpPage.lciGetVersion.ContentVisible = Model.ShowLabel;
			mercurialLoginFilePage.lciGetVersion.ContentVisible = Model.ShowLabel;
			mercurialLoginSshPage.lciGetVersion.ContentVisible = Model.ShowLabel;

			// Page options are reloaded from the connection list only when the type changed; label
			// visibility is refreshed on every call, and the result is always true.
			if (isTypeChanged)
			{
				mercurialLoginHttpPage.LoadOptions(Model.ConnectionInfoList);
				mercurialLoginFilePage.LoadOptions(Model.ConnectionInfoList);
				mercurialLoginSshPage.LoadOptions(Model.ConnectionInfoList);
			}

			return true;
		}

		protected override bool ValidateSettings(bool fullValidation)
		{
			// The page's ValidateSettings gets the path by ref and may rewrite it before the split
			// below.
			var server = RemoveUsernameInCaseOfMerc(GetText(EdtRepository));
			if (!CurrentSelectedPage.ValidateSettings(ref server))
			{
				SelectCurrentRepositoryControl();

				ShowInfo(CurrentSelectedPage.Message);
				return false;
			}

			server = server.TrimEnd('/');
			var indx = server.LastIndexOf("/");

			String finalServer;
			if (RepositoryFound(server))
			{
				// With no '/' (index -1) or only a leading one (index 0), the whole string stays
				// the server and the repository is empty.
				if (indx > 0 && indx < server.Length)
				{
					finalServer = server.Substring(0, indx);
					Model.ConnectionInfo.Repository = server.Substring(indx + 1);
				}
				else
				{
					finalServer = server;
					Model.ConnectionInfo.Repository = String.Empty;
				}
			}
			else
			{
				finalServer = server;
				Model.ConnectionInfo.Repository = String.Empty;
			}

			Model.ConnectionInfo.Server = finalServer;

			// Stores the trimmed branch, while the selection handler stores it untrimmed.
			Model.ConnectionInfo.Branch = (CmbMercurialBranch).Text.Trim();
			if (EdtProject.Visible && !String.IsNullOrEmpty(EdtProject.Text))
			{
				// "$" is removed and forward slashes become backslashes, so "$/db/x" becomes
				// "\db\x".
				var projectPath = EdtProject.Text.Replace("$", String.Empty);
				projectPath = projectPath.Replace("/", "\\");
				Model.ConnectionInfo.ProjectPath = projectPath;
				if (Model.ConnectionInfo.DatabaseModel != DatabaseModel.Scripter) 
				{
					// The project path is appended to the existing folders, not assigned; Scripter
					// models leave LastChangesFolder unchanged.
					Model.ConnectionInfo.LastChangesFolder += projectPath;
				}
				Model.ConnectionInfo.SourceControlFolder += projectPath;
			}
			return true;
		}

		private string RemoveUsernameInCaseOfMerc(string fullPath)
		{
			// Applies only to Bitbucket URLs with an '@' after the first character.
			if (fullPath.IndexOf('@') > 0 && fullPath.Contains("bitbucket"))
			{
				var indxUsernameStart = fullPath.IndexOf('/', 0) + 1;
				var indxUsernameEnd = fullPath.IndexOf('@', 0);
				return fullPath.Remove(indxUsernameStart + 1, indxUsernameEnd - indxUsernameStart);
			}
			return fullPath;
		}

		private void CmbMercurialBranchSelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps the model's branch in step with the combo on the active page as the selection
			// changes.
			Model.ConnectionInfo.Branch = (CmbMercurialBranch).Text;
		}

		private void BtnRefreshBranchesClick(object sender, EventArgs e)
		{
			// Reloads the active page's branch list, using the default Mercurial branch string and
			// showing the loading text.
			RefreshBranchesControl(CmbMercurialBranch, ControlStrings.DEFAULT_MERCURIAL_BRANCH, GuiStrings.BRANCHES_LOADING);
		}
		#endregion

		internal void SelectTabPage(string server)
		{
			// File URLs and local paths are checked before SSH; anything else falls back to
			// HTTP(S).
			if (HasProtocol(server,FILE_PROTOCOL) || IsLocalPath(server))
			{
				tabPaneProtocol.SelectedPage = tabNavigationPageFile;
			}
			else if (HasProtocol(server,  SSH_PROTOCOL))
			{
				tabPaneProtocol.SelectedPage = tabNavigationPageSsh;
			}
			else
			{
				tabPaneProtocol.SelectedPage = tabNavigationPageHttps;
			}

			// The type is read from the navigation frame, so it matches the chosen tab only once
			// TabPaneSelectedPageChanged has moved the frame.
			m_repoType = GetSelectedRepositoryType();
		}

		internal void SetCredentials(string userName, string password, string keyPairPath = "")
		{
			SetText(EdtUserName, userName);
			SetText(EdtPassword, password);

			// The key path is written only when the cached type is SSH, so SelectTabPage should
			// run first.
			if (RepoType == RepositoryType.Ssh)
			{
				((TextEdit)mercurialLoginSshPage.edtKeyPairPath).Text = keyPairPath;
			}
		}

		/// <summary>
		/// Mirrors the tab pane onto the navigation frame; any tab other than HTTP(S) or SSH shows
		/// the File page.
		/// </summary>
		private void TabPaneSelectedPageChanged(object sender, EventArgs e)
		{
			if (tabPaneProtocol.SelectedPage == tabNavigationPageHttps)
			{
				navigationFrameLogin.SelectedPage = navigationPageHttps;
			}
			else if (tabPaneProtocol.SelectedPage == tabNavigationPageSsh)
			{
				navigationFrameLogin.SelectedPage = navigationPageSsh;
			}
			else
			{
				navigationFrameLogin.SelectedPage = navigationPageFile;
			}

			m_repoType = GetSelectedRepositoryType();
		}

		private RepositoryType GetSelectedRepositoryType()
		{
			var selectedPage = (NavigationPage)navigationFrameLogin.SelectedPage;
			// The first child control of the page is expected to be its ILoginPage, which reports
			// the repository type.
			return ((ILoginPage)selectedPage.Controls[0]).RepoType;
		}
	}
}
