using System;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Subversion;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Navigation;
using BaseControl = SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
	/// <summary>
	/// Login control for Subversion repositories accessed over HTTP(S) or the file system
	/// </summary>
	internal partial class SubversionLoginControl : BaseLoginControl
	{
		/// <summary>
		/// Type of the repository
		/// </summary>
		private RepositoryType m_repoType;

		/// <summary>
		/// Repository name
		/// </summary>
		private string m_prevRepo;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelsaRen.Common.SourceControl.UI.Controls.Login.SubversionLoginControl" />
		/// class
		/// </summary>
		public SubversionLoginControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Executes when the control loaded
		/// </summary>
		/// <param name="e">the system event args</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// Both pages are wired up, not only the visible one, because the user can switch tabs
			// at any time and every accessor below reads from whichever page is selected.
			subversionLoginHttpPage.getVersion.ParentControl = this;
			subversionLoginFilePage.getVersion.ParentControl = this;

			// The same handlers serve both pages; they read through Repository, which always
			// resolves to the selected page's editor.
			subversionLoginHttpPage.edtRepository.GotFocus += EdtRepositoryGotFocus;
			subversionLoginFilePage.edtRepository.GotFocus += EdtRepositoryGotFocus;
			
			subversionLoginHttpPage.edtRepository.LostFocus += EdtRepositoryLostFocus;
			subversionLoginFilePage.edtRepository.LostFocus += EdtRepositoryLostFocus;
			
			InitBtnTest(subversionLoginHttpPage.btnTest);
			InitBtnTest(subversionLoginFilePage.btnTest);
			
			InitBrowseForProject(subversionLoginHttpPage.edtProject);
			InitBrowseForProject(subversionLoginFilePage.edtProject);
		}

		/// <summary>
		/// Indicates is authentication required or no
		/// </summary>
		protected override bool RequiresAuthentication => true;

		/// <summary>
		/// Indicates should get latest version while checking
		/// if valid repository is defined
		/// </summary>
		protected override bool GetLatestForValidation => true;

		/// <summary>
		/// Indicates is it necessary to skip checking path to the defined project
		/// i.e. /AdventureWorks
		/// </summary>
		protected override bool SkipRepoStructureCheck => false;

		/// <summary>
		/// Indicates can select project path
		/// </summary>
		protected override bool CanSelectProjectPath => false;

		/// <summary>
		/// Indicates requires project path
		/// </summary>
		protected override bool RequiresProjectPath => false;

		/// <summary>
		/// Indicates does project repository label validation needed
		/// </summary>
		protected override bool LabelRequiresValidation => GetVersion.radioGroup1.SelectedIndex == 1;

		/// <summary>
		/// The project repository label value if defined
		/// </summary>
		protected override string LabelText => GetVersion.cmbLabel.Text;

		/// <summary>
		/// Indicates can delete the .selsaren folder from the repository
		/// </summary>
		protected override bool CanDeleteLegacyFolder => true;

		/// <summary>
		/// Indicates repository should be cleaned while connection process
		/// </summary>
		protected override bool CleanRepositoryOnConnect => true;

		/// <summary>
		/// Returns the repository type
		/// </summary>
		protected override RepositoryType RepoType => m_repoType;
		
		/// <summary>
		/// Repository URL or path
		/// </summary>
		protected internal override string Repository
		{
			// Reads and writes go to the selected page's editor only, so a value set before
			// SelectTabPage lands on whichever page was selected at that moment.
			get => EdtRepository.Text.Trim();
			set => EdtRepository.Text = value;
		}
		
		/// <summary>
		/// Active repository user name
		/// </summary>
		protected override string UserName
		{
			get => EdtUserName.Text.Trim();
			set => EdtUserName.Text = value;
		}

		/// <summary>
		/// Active repository password
		/// </summary>
		protected override string Password
		{
			// The password is trimmed like the other fields, so leading or trailing spaces typed
			// in it are not kept.
			get => EdtPassword.Text.Trim();
			set => EdtPassword.Text = value;
		}
		
		/// <summary>
		/// Not supported
		/// </summary>
		protected override string KeyPairPath => string.Empty;

		/// <summary>
		/// Indicates is it necessary to store password as an encrypted text
		/// </summary>
		protected internal override bool StoreEncryptedPassword
		{
			get => ChkStoreEncryptedPassword.Checked;
			set => ChkStoreEncryptedPassword.Checked = value;
		}

		/// <summary>
		/// Gets or sets the SVN project path
		/// </summary>
		protected internal override string ProjectPath
		{
			get => EdtProject.Text.Trim();
			set => EdtProject.Text = value;
		}

		/// <summary>
		/// Gets the getversion control where the getversion is shown
		/// </summary>
		private GetVersion GetVersion => GetCtrl<GetVersion>(subversionLoginHttpPage.getVersion, subversionLoginFilePage.getVersion);
		
		/// <summary>
		/// Gets the selected page's edtUserName control
		/// </summary>
		private TextEdit EdtUserName => GetCtrl<TextEdit>(subversionLoginHttpPage.edtUserName, subversionLoginFilePage.edtUserName);

		/// <summary>
		/// Gets the selected page's edtPassword control
		/// </summary>
		private TextEdit EdtPassword => GetCtrl<TextEdit>(subversionLoginHttpPage.edtPassword, subversionLoginFilePage.edtPassword);

		/// <summary>
		/// Gets the selected page's chkStoreEncryptedPassword control
		/// </summary>
		private CheckEdit ChkStoreEncryptedPassword => GetCtrl<CheckEdit>(
			subversionLoginHttpPage.chkStoreEncryptedPassword,
			subversionLoginFilePage.chkStoreEncryptedPassword);
		
		/// <summary>
        /// Gets the selected page's edtProject control
        /// </summary>
		private TextEdit EdtProject => GetCtrl<ButtonEdit>(subversionLoginHttpPage.edtProject, subversionLoginFilePage.edtProject);

		/// <summary>
        /// Gets the selected page's edtRepository control
        /// </summary>
		private TextEdit EdtRepository => GetCtrl<TextEdit>(subversionLoginHttpPage.edtRepository, subversionLoginFilePage.edtRepository);

		/// <summary>
		/// Gets the selected page's BaseControl
		/// </summary>
		private BaseControl CurrentSelectedPage => GetCtrl<BaseControl>(subversionLoginHttpPage, subversionLoginFilePage);

		/// <summary>
        /// Selects the current project control's text
        /// </summary>
        protected override void SelectCurrentProjectControl()
		{
			SelectTextEdit(EdtProject);
		}

		/// <summary>
		/// Selects the current repository control's text
		/// </summary>
		protected override void SelectCurrentRepositoryControl()
		{
			SelectTextEdit(EdtRepository);
		}

		/// <summary>
		/// Enables/disables the selected page's edtUserName control
		/// </summary>
		/// <param name="enable"></param>
		internal override void SetCurrentEdtUserNameState(bool enable)
		{
			EdtUserName.Enabled = enable;
		}

		/// <summary>
		/// Enables/disables the selected page's edtPassword control
		/// </summary>
		/// <param name="enable"></param>
		internal override void SetCurrentEdtPasswordState(bool enable)
		{
			EdtPassword.Enabled = enable;
		}

		/// <summary>
		/// Enables/disables the selected page's chkStoreEncryptedPassword control
		/// </summary>
		/// <param name="enable"></param>
		internal override void SetCurrentStoreEncryptedPasswordState(bool enable)
		{
			ChkStoreEncryptedPassword.Enabled = enable;
		}

		/// <summary>
		/// Loads option in the user interface
		/// </summary>
		/// <param name="isTypeChanged">True if the version control system changed</param>
		/// <returns>True if repository is initialized on the selected sql server</returns>
		public override bool LoadOptions(bool isTypeChanged)
		{
			// A null server is treated as empty, which selects the HTTP(S) page.
			var repo = Model.ConnectionInfo.Server?.Trim() ?? string.Empty;

			//When the repo url contains the file://C:/... or just the drive letter (indicating local path)
			//the file tab page is selected, otherwise the https tab page is selected
			//svn://203.0.113.1:1111 is valid repo url that indicates that https should be selected
			//read https://svnbook.red-bean.com/en/1.7/svn.serverconfig.choosing.html
			SelectTabPage(repo);

			// The label (get version) section is shown or hidden on both pages together so
			// switching tabs never changes its visibility.
			subversionLoginHttpPage.lciGetVersion.ContentVisible = Model.ShowLabel;
			subversionLoginFilePage.lciGetVersion.ContentVisible = Model.ShowLabel;
			
			// The pages' option lists are reloaded only when the version control type changes,
			// which keeps whatever the user already typed on other reloads.
			if (isTypeChanged)
			{
				subversionLoginHttpPage.LoadOptions(Model.ConnectionInfoList);
				subversionLoginFilePage.LoadOptions(Model.ConnectionInfoList);
			}

			return true;
		}

		/// <summary>
		/// Validates the settings in the user interface controls
		/// </summary>
		/// <param name="fullValidation">Should full validation be done</param>
		/// <returns>True if settings are valid</returns>
		protected override bool ValidateSettings(bool fullValidation)
		{
			//Repository can be an URL or a peth to the folder on the file system
			var repo = EdtRepository.Text.Trim();
			
			//When checking for the .selsaren folder, the repository has to be checked as defined by a user
			//therefore using "repo" stores url as entered by a user
			var svnPath = repo;
			
			// Checked before the project is appended, so a project alone with an empty repository
			// is still rejected.
			if (string.IsNullOrEmpty(svnPath))
			{
				SelectCurrentRepositoryControl();
				ShowInfo(GuiStrings.EnterSourceControlRepository);
				
				return false;
			}

			//When checking that the specified project actually exists the repository has tobe checked
			//as a concatenated version of repository url + specified project (f.e.)
			//https://svn.example/svn/AdventureWorks
			if (!string.IsNullOrEmpty(EdtProject.Text))
			{
				//getversion do not accept $ in the repo - unlike svn command line 
				svnPath += EdtProject.Text.Replace("$", string.Empty);
			}

			svnPath = svnPath.TrimEnd('/');

			// The selected page may rewrite both the combined path and the user's repository text
			// through the ref parameters, so the values stored below are the page's adjusted ones.
			if (!CurrentSelectedPage.ValidateSettings(ref svnPath, ref repo))
			{
				ShowInfo(CurrentSelectedPage.Message);
			
				return false;
			}
			
			//When it has a found URL concatenate repo with the project
            if (BaseLoginControl.RepositoryFound(svnPath))
            {
                //Asign original input for the URL input
                Model.ConnectionInfo.Server = repo;
                
                //When project folder is selected URL and Repository are different
                Model.ConnectionInfo.Repository = ProjectPath;
            }
            else
            {
                // Without a found repository match, the combined repository and project path
                // becomes the server and no separate repository is kept.
                Model.ConnectionInfo.Server = svnPath;
                
                //If repository is selected it is part of URL already
                Model.ConnectionInfo.Repository = string.Empty;
            }

            return true;
		}

		/// <summary>
		/// Selects the right projects tab page for the specified server
		/// </summary>
		/// <param name="server">The SVN server</param>
		protected internal void SelectTabPage(string server) 
		{
			// File protocol or a local path selects the File page; anything else, including other
			// URL schemes, falls back to the HTTP(S) page.
			if (BaseLoginControl.HasProtocol(server, FILE_PROTOCOL) || BaseLoginControl.IsLocalPath(server))
			{
				tabPaneProtocol.SelectedPage = tabNavigationPageFile;
			}
			else
			{
				tabPaneProtocol.SelectedPage = tabNavigationPageHttps;
			}

			// Refreshed here as well, since assigning the same page that is already selected may
			// not raise SelectedPageChanged.
			m_repoType = GetSelectedRepositoryType();
		}

		/// <summary>
		/// Invoked when edtRepository control gets focus
		/// </summary>
		private void EdtRepositoryGotFocus(object sender, EventArgs e)
		{
			// Snapshot taken on focus so the LostFocus handler can tell whether the user actually
			// changed the repository, trimmed the same way as the comparison there.
			m_prevRepo = Repository.Trim('/', '\\');
		}

		/// <summary>
		/// Invoked when edtRepository control looses focus
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void EdtRepositoryLostFocus(object sender, EventArgs e)
		{
			if (!Repository.Trim('/', '\\').Equals(m_prevRepo, StringComparison.InvariantCultureIgnoreCase))
			{
				EdtProject.Text = "";
			}
		}

		/// <summary>
		/// Executes when TabPane selected page is changed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TabPaneSelectedPageChanged(object sender, EventArgs e) 
		{
			if (tabPaneProtocol.SelectedPage == tabNavigationPageHttps)
			{
				// The tab strip and the navigation frame are separate controls, so the frame has
				// to be switched by hand to follow the chosen tab.
				navigationFrameLogin.SelectedPage = navigationPageHttps;
			}
			else
			{
				navigationFrameLogin.SelectedPage = navigationPageFile;
			}

			// Kept in step with the visible page because RepoType reports this cached field rather
			// than querying the frame.
			m_repoType = GetSelectedRepositoryType();
		}
		
		/// <summary>
		/// Determines RepositoryType by checking page type
		/// </summary>
		/// <returns></returns>
		private RepositoryType GetSelectedRepositoryType()
		{
			// Assumes each navigation page's first child is a login page implementing ILoginPage;
			// adding another control ahead of it in the designer would break the cast.
			return ((ILoginPage)((NavigationPage)navigationFrameLogin.SelectedPage).Controls[0]).RepoType;
		}

		/// <summary>
		/// Sets user credentials
		/// </summary>
		/// <param name="scUserName">User name</param>
		/// <param name="scPassword">Password</param>
		public void SetCredentials(string scUserName, string scPassword)
		{
			UserName = scUserName;
			Password = scPassword;
		}
	}
}
