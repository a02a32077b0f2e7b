/*
 * Provides the Git login screen, which offers HTTP(S), SSH and File connections as three tabs,
 * each backed by its own login page inside a navigation frame. Most credential, repository,
 * branch, project and label accessors pass the HTTP, File and SSH versions of a control to GetCtrl
 * and work on the one it returns, so the same property reads different editors depending on the
 * protocol chosen. The tab pane's SelectedPageChanged handler and SelectTabPage keep the frame and
 * m_repoType in step with the selected tab. OnLoad wires the shared branch, refresh, browse and
 * test handlers to all three pages. LoadOptions fills the pages from the model, and
 * ValidateSettings splits the entered URL into server and repository name and writes them, with
 * branch and project path, back to Model.ConnectionInfo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages;
using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Git;
using SelsaRen.Common.SourceControl.UI.Properties;
using SC = SelsaRen.Common.SC;
using BaseControl = SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
    /// <summary>
    /// Source control Git connection control
    /// </summary>
    internal class GitLoginControl : BaseLoginControl
    {
        /// <summary>
        /// Variable for holding of the Git repository type
        /// </summary>
        private SC.RepositoryType m_repoType;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private IContainer components;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem lciHttpsSsh;
        /// <summary>
        /// Holds only the protocol tab pane, placed in its second row below a 3-pixel spacer row.
        /// </summary>
        private TableLayoutPanel tlpGitConnType;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        /// <summary>
        /// Protocol selector; its SelectedPageChanged event drives which login page the navigation
        /// frame shows.
        /// </summary>
        private DevExpress.XtraBars.Navigation.TabPane tabPaneProtocol;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageHttps;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageSsh;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageFile;
        private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
        /// <summary>
        /// Hosts one navigation page per protocol, each containing exactly one login page as its
        /// only child control.
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrameLogin;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPageHttps;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPageSsh;
        private DevExpress.XtraBars.Navigation.NavigationPage navigationPageFile;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// The three protocol pages each carry their own repository, credential, branch, project
        /// and version editors, so values typed on one tab are kept when switching to another.
        /// </summary>
        private GitLoginHttpPage gitLoginHttpPage;
        private GitLoginSshPage gitLoginSshPage;
        private GitLoginFilePage gitLoginFilePage;

        /// <summary>
        /// Indicates authentication
        /// </summary>
        protected override bool RequiresAuthentication => true;

        /// <summary>
        /// Indicates that latest version is not retrieved for validation
        /// </summary>
        protected override bool GetLatestForValidation => false;

        /// <summary>
        /// Indicates that repo structure check is not skipped
        /// </summary>
        protected override bool SkipRepoStructureCheck => false;

        /// <summary>
        /// Indicates that project path could be chosen
        /// </summary>
        protected override bool CanSelectProjectPath => true;

        /// <summary>
        /// Indicates not required project path
        /// </summary>
        protected override bool RequiresProjectPath => false;

        /// <summary>
        /// Indicates label requires validation
        /// </summary>
        protected override bool LabelRequiresValidation => GetVersion.radioGroup1.SelectedIndex == 1;

        /// <summary>
        /// Indicates legacy folder with files could not be deleted
        /// </summary>
        protected override bool CanDeleteLegacyFolder => false;

        /// <summary>
        /// Gets the type of the repository
        /// </summary>
        protected override SC.RepositoryType RepoType => m_repoType;

        /// <summary>
        /// Gets or sets the repository URL ("server login" implementation)
        /// </summary>
        protected internal override string Repository
        {
            // Reads the repository edit of the active page, trimmed; the setter stores the value
            // untrimmed.
            get => EdtRepository.Text.Trim();
            set => EdtRepository.Text = value;
        }

        /// <summary>
        /// Gets or sets the username
        /// </summary>
        protected override string UserName
        {
            // EdtUserName passes null as the SSH choice, so the null-conditional returns an empty
            // string instead of throwing when SSH is selected.
            get => EdtUserName?.Text.Trim() ?? string.Empty;
            set => SetText(EdtUserName, value);
        }

        /// <summary>
        /// Gets or sets the passphrase
        /// </summary>
        protected override string Passphrase
        {
            // Always uses the SSH page's passphrase edit, whatever tab is active.
            get => EdtPassphrase.Text.Trim();
            set => EdtPassphrase.Text = value;
        }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        protected override string Password
        {
            // EdtPassword is built from a null SSH choice, so this goes through GetText and
            // SetText rather than reading Text directly.
            get => GetText(EdtPassword);
            set => SetText(EdtPassword, value);
        }

        /// <summary>
        /// Gets the key pair path 
        /// </summary>
        protected override string KeyPairPath
        {
            get
            {
                // The key pair path exists only on the SSH page; every other repository type
                // reports an empty path.
                if (RepoType == SC.RepositoryType.Ssh)
                {
                    return gitLoginSshPage.edtKeyPairPath.Text.Trim();
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether [store encrypted password]
        /// </summary>
        protected internal override bool StoreEncryptedPassword
        {
            // Reads and writes the checkbox on the active page only; the other pages keep their
            // own states.
            get => ChkStoreEncryptedPassword.Checked;
            set => ChkStoreEncryptedPassword.Checked = value;
        }

        /// <summary>
        /// Gets or sets the source control project path
        /// </summary>
        protected internal override string ProjectPath
        {
            // Returns the active page's project text, trimmed; ValidateSettings reads
            // EdtProject.Text separately and transforms it.
            get => EdtProject.Text.Trim();
            set => EdtProject.Text = value;
        }

        /// <summary>
        /// Gets the label name
        /// </summary>
        protected override string LabelText => GetVersion.cmbLabel.Text;

        /// <summary>
        /// Gets get version based on active page
        /// </summary>
        private GetVersion GetVersion => GetCtrl(gitLoginHttpPage.getVersion, gitLoginFilePage.getVersion, gitLoginSshPage.getVersion);

        /// <summary>
        /// Gets the edt repository based on active page
        /// </summary>
        private DevExpress.XtraEditors.TextEdit EdtRepository
            => GetCtrl(gitLoginHttpPage.edtRepository, gitLoginFilePage.edtRepository,
                gitLoginSshPage.edtRepository);

        /// <summary>
        /// Gets the edt user name based on active page, for ssh this call should be within null check
        /// </summary>
        private DevExpress.XtraEditors.TextEdit EdtUserName
            => GetCtrl(gitLoginHttpPage.edtUserName, gitLoginFilePage.edtUserName, (DevExpress.XtraEditors.TextEdit)null);

        /// <summary>
        /// Gets the edt passphrase based on active page
        /// </summary>
        private DevExpress.XtraEditors.TextEdit EdtPassphrase => gitLoginSshPage.edtPassphrase;

        /// <summary>
        /// Gets the edt password based on active page
        /// </summary>
        private DevExpress.XtraEditors.TextEdit EdtPassword
            => GetCtrl(gitLoginHttpPage.edtPassword, gitLoginFilePage.edtPassword, (DevExpress.XtraEditors.TextEdit)null);

        /// <summary>
        /// Gets the chk store encrypted password based on active page
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ChkStoreEncryptedPassword
            => GetCtrl(gitLoginHttpPage.chkStoreEncryptedPassword,
                gitLoginFilePage.chkStoreEncryptedPassword, gitLoginSshPage.chkStoreEncryptedPassword);

        /// <summary>
        /// Gets the edt project based on active page
        /// </summary>
        private DevExpress.XtraEditors.TextEdit EdtProject => GetCtrl(gitLoginHttpPage.edtProject,
            gitLoginFilePage.edtProject, gitLoginSshPage.edtProject);

        /// <summary>
        /// Gets the branch combo box based on active page
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit CmbGitBranch
            => GetCtrl(gitLoginHttpPage.cmbGitBranch, gitLoginFilePage.cmbGitBranch, gitLoginSshPage.cmbGitBranch);

        /// <summary>
        /// Gets the current selected page
        /// </summary>
        private BaseControl CurrentSelectedPage => GetCtrl<BaseControl>(gitLoginHttpPage, gitLoginFilePage, gitLoginSshPage);

        /// <summary>
        /// Initializes a new instance of the <see cref="GitLoginControl"/> class
        /// </summary>
        public GitLoginControl()
        {
            // Must run before the page fields are touched, because it creates the three login
            // pages.
            InitializeComponent();

            //Pass a reference to the control in order to close it when validation is successful
            gitLoginHttpPage.getVersion.ParentControl = this;
            // Each page has its own GetVersion instance, so all three receive this reference, not
            // just the active one.
            gitLoginFilePage.getVersion.ParentControl = this;
            gitLoginSshPage.getVersion.ParentControl = this;
        }

        /// <summary>
        /// Sets the source control credentials
        /// </summary>
        /// <param name="scUserName">The user name</param>
        /// <param name="scPassword">The password</param>
        public void SetCredentials(string scUserName, string scPassword)
        {
            // If repo type is SSH show username/password in fields for password/passphrase
            if (RepoType == SC.RepositoryType.Ssh)
            {
                // For SSH the user name argument is dropped and the password goes into the
                // passphrase edit.
                EdtPassphrase.Text = scPassword;
            }
            else
            {
                // Regular user
                EdtUserName.Text = scUserName;
                // Non-SSH branch: both edits on the active HTTP or File page are filled.
                SetText(EdtPassword, scPassword);
            }
        }

        /// <summary>
        /// Override the OnLoad
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first; the default branch and handler wiring below then apply to
            // all three pages.
            base.OnLoad(e);

            // The default branch is set only on pages with an empty branch combo, so a branch
            // already loaded is kept.
            if (string.IsNullOrEmpty(gitLoginHttpPage.cmbGitBranch.Text))
            {
                gitLoginHttpPage.cmbGitBranch.Text = ControlStrings.DEFAULT_GIT_BRANCH;
            }

            if (string.IsNullOrEmpty(gitLoginFilePage.cmbGitBranch.Text))
            {
                gitLoginFilePage.cmbGitBranch.Text = ControlStrings.DEFAULT_GIT_BRANCH;
            }

            if (string.IsNullOrEmpty(gitLoginSshPage.cmbGitBranch.Text))
            {
                gitLoginSshPage.cmbGitBranch.Text = ControlStrings.DEFAULT_GIT_BRANCH;
            }

            // One handler serves all three combos; it reads CmbGitBranch of the active page rather
            // than the sender.
            gitLoginHttpPage.cmbGitBranch.SelectedIndexChanged += CmbGitBranchSelectedIndexChanged;
            gitLoginFilePage.cmbGitBranch.SelectedIndexChanged += CmbGitBranchSelectedIndexChanged;
            gitLoginSshPage.cmbGitBranch.SelectedIndexChanged += CmbGitBranchSelectedIndexChanged;

            gitLoginHttpPage.btnRefreshBranches.Click += BtnRefreshBranchesClick;
            gitLoginFilePage.btnRefreshBranches.Click += BtnRefreshBranchesClick;
            gitLoginSshPage.btnRefreshBranches.Click += BtnRefreshBranchesClick;

            // Project browsing and the test button are set up for each page so they work whichever
            // tab is active.
            InitBrowseForProject(gitLoginHttpPage.edtProject);
            InitBrowseForProject(gitLoginFilePage.edtProject);
            InitBrowseForProject(gitLoginSshPage.edtProject);

            InitBtnTest(gitLoginHttpPage.btnTest);
            InitBtnTest(gitLoginFilePage.btnTest);
            InitBtnTest(gitLoginSshPage.btnTest);
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the CmbGitBranch control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CmbGitBranchSelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the branch into the model as soon as the selection changes, before any
            // validation runs.
            Model.ConnectionInfo.Branch = CmbGitBranch.Text;
        }

        /// <summary>
        /// Handles the Click event of the refresh branches button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void BtnRefreshBranchesClick(object sender, EventArgs e)
        {
            // Reloads the active page's branch list, passing the default branch and a loading
            // caption to the shared helper.
            RefreshBranchesControl(CmbGitBranch,
                ControlStrings.DEFAULT_GIT_BRANCH,
                GuiStrings.BRANCHES_LOADING);
        }

        /// <summary>
        /// Selects the current project control.
        /// </summary>
        protected override void SelectCurrentProjectControl()
        {
            // Focuses the project edit of whichever page is active.
            SelectTextEdit(EdtProject);
        }

        /// <summary>
        /// Selects the current repository control.
        /// </summary>
        protected override void SelectCurrentRepositoryControl()
        {
            // Focuses the active page's repository edit; ValidateSettings calls this when page
            // validation fails.
            SelectTextEdit(EdtRepository);
        }

        /// <summary>
        /// Set easy access edits of <see cref="BaseLoginControl.EdtUserName"/>.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        internal override void SetCurrentEdtUserNameState(bool enable)
        {
            // EdtUserName is null on the SSH page, and the call is still made through SetEnabled.
            SetEnabled(EdtUserName, enable);
        }

        /// <summary>
        /// Set easy access edits of <see cref="BaseLoginControl.EdtPassword"/>.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        internal override void SetCurrentEdtPasswordState(bool enable)
        {
            // Like the user name edit, the password edit passed here is null for SSH.
            SetEnabled(EdtPassword, enable);
        }

        /// <summary>
        /// Set easy access edits of <see cref="BaseLoginControl.ChkStoreEncryptedPassword"/>.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        internal override void SetCurrentStoreEncryptedPasswordState(bool enable)
        {
            // The checkbox exists on every page, so its Enabled flag is set directly.
            ChkStoreEncryptedPassword.Enabled = enable;
        }

        /// <summary>
        /// Loads the remote client options
        /// </summary>
        /// <returns>True if options were loaded</returns>
        public override bool LoadOptions(bool isTypeChanged)
        {
            // Runs first so that m_repoType and every active-page accessor below refer to the
            // stored repository type's page.
            SelectTabPage(Model.ConnectionInfo.RepositoryType);

            // Label section visibility follows Model.ShowLabel on all three pages, not just the
            // active one.
            gitLoginHttpPage.lciGetVersion.ContentVisible = Model.ShowLabel;
            gitLoginFilePage.lciGetVersion.ContentVisible = Model.ShowLabel;
            gitLoginSshPage.lciGetVersion.ContentVisible = Model.ShowLabel;

            if (isTypeChanged)
            {
                // Only when the type changed: the label comes from the model if the driver
                // supports labels, otherwise it is cleared.
                GetVersion.cmbLabel.Text = Model.Driver.Implementor.IsLabelsSupported
                    ? Model.ConnectionInfo.Label
                    : string.Empty;

                // Each page receives the connection list, so switching tabs later shows already
                // loaded values.
                gitLoginHttpPage.LoadOptions(Model.ConnectionInfoList);
                gitLoginFilePage.LoadOptions(Model.ConnectionInfoList);
                gitLoginSshPage.LoadOptions(Model.ConnectionInfoList);
            }



            // Index 0 when there is no label and 1 when one is set; LabelRequiresValidation tests
            // for index 1.
            GetVersion.radioGroup1.SelectedIndex = string.IsNullOrEmpty(GetVersion.cmbLabel.Text) ? 0 : 1;

            // No path in this method returns false.
            return true;
        }

        /// <summary>
        /// Validates the settings
        /// </summary>
        /// <param name="fullValidation"></param>
        /// <returns>True if validation is successful</returns>
        protected override bool ValidateSettings(bool fullValidation)
        {
            var repository = Repository;

            repository = repository.TrimEnd('/');

            // The page check may rewrite the repository through ref; on failure the repository
            // edit gets focus and the page's message is shown.
            if (!CurrentSelectedPage.ValidateSettings(ref repository))
            {
                SelectCurrentRepositoryControl();

                ShowInfo(CurrentSelectedPage.Message);
                return false;
            }

            // Position of the last slash, used to cut off the repository name.
            var projectPos = repository.LastIndexOf("/");

            string url;

            if (RepositoryFound(repository))
            {
                // A string with no slash (-1) or only a leading slash (0) is used whole as the
                // server, with an empty repository name.
                if (projectPos > 0 && projectPos < repository.Length)
                {
                    url = repository.Substring(0, projectPos);
                    Model.ConnectionInfo.Repository = repository.Substring(projectPos + 1);
                }
                else
                {
                    url = repository;
                    Model.ConnectionInfo.Repository = string.Empty;
                }
            }
            else
            {
                // When RepositoryFound rejects the string it is not split: the whole value is the
                // server and the repository name is empty.
                url = repository;
                Model.ConnectionInfo.Repository = string.Empty;
            }

            Model.ConnectionInfo.Server = url;
            // The branch is stored trimmed, also overwriting any value set by the selection
            // handler.
            Model.ConnectionInfo.Branch = CmbGitBranch.Text.Trim();

            // Project settings change only when the project edit is shown and holds text;
            // otherwise the previous model values stay.
            if (EdtProject.Visible && !string.IsNullOrEmpty(EdtProject.Text))
            {
                // "$" is removed and forward slashes become backslashes, e.g. "$/src/app" gives
                // "\src\app".
                var projPath = EdtProject.Text.Replace("$", string.Empty);
                projPath = projPath.Replace("/", "\\");

                Model.ConnectionInfo.ProjectPath = projPath;

                // The last-changes folder gets the project path appended only for non-Basic
                // database models.
                if (Model.ConnectionInfo.DatabaseModel != SC.DatabaseModel.Basic)
                {
                    Model.ConnectionInfo.LastChangesFolder = Model.ConnectionInfo.LastChangesFolder + projPath;
                }

                // The source control folder is extended by concatenation with the converted
                // project path for every database model.
                Model.ConnectionInfo.SourceControlFolder = Model.ConnectionInfo.SourceControlFolder + projPath;
            }

            // Reaching here means the page check passed; the model now holds server, repository,
            // branch and optional project path.
            return true;
        }

        /// <summary>
        /// Selects the current label control
        /// </summary>
        protected override void SelectCurrentLabelControl()
        {
            // When called off the UI thread, focusing is posted to the combo's thread with
            // BeginInvoke, which returns without waiting.
            if (GetVersion.cmbLabel.InvokeRequired)
            {
                GetVersion.cmbLabel.BeginInvoke(new MethodInvoker(() => GetVersion.cmbLabel.Select()));
            }
            else
            {
                GetVersion.cmbLabel.Select();
            }
        }

        /// <summary>
        /// Selects tab page
        /// </summary>
        /// <param name="repositoryType">Type of the repository</param>
        internal void SelectTabPage(SC.RepositoryType repositoryType)
        {
            // Web, Ssh and File map to their tabs; any other type leaves the current tab
            // unchanged.
            switch (repositoryType)
            {
                case SC.RepositoryType.Web:
                    tabPaneProtocol.SelectedPage = tabNavigationPageHttps;
                    break;
                case SC.RepositoryType.Ssh:
                    tabPaneProtocol.SelectedPage = tabNavigationPageSsh;
                    break;
                case SC.RepositoryType.File:
                    tabPaneProtocol.SelectedPage = tabNavigationPageFile;
                    break;
            }

            // The type is read back from the navigation frame rather than taken from the argument,
            // so an unmapped type leaves m_repoType as the frame's current page type.
            m_repoType = GetSelectedRepositoryType();
        }

        /// <summary>
        /// Handles the selected page changed in tab pane.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TabPaneSelectedPageChanged(object sender, EventArgs e)
        {
            // Mirrors the tab onto the navigation frame; any tab other than HTTP(S) or SSH shows
            // the File page.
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

            // Keeps RepoType in step with the frame, which KeyPairPath and SetCredentials depend
            // on.
            m_repoType = GetSelectedRepositoryType();
        }

        /// <summary>
        /// Gets the type of the Git selected repository in navigation frame.
        /// </summary>
        /// <returns></returns>
        private SC.RepositoryType GetSelectedRepositoryType()
        {
            // Takes the first child of the selected navigation page as an ILoginPage, e.g. the SSH
            // page yields gitLoginSshPage.RepoType; this relies on each navigation page hosting
            // its login page as child zero.
            return ((ILoginPage)((DevExpress.XtraBars.Navigation.NavigationPage)navigationFrameLogin.SelectedPage).Controls[0]).RepoType;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Base disposal runs last, after the container's components are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            tlpGitConnType = new TableLayoutPanel();
            tabPaneProtocol = new DevExpress.XtraBars.Navigation.TabPane();
            tabNavigationPageHttps = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            tabNavigationPageSsh = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            tabNavigationPageFile = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            navigationFrameLogin = new DevExpress.XtraBars.Navigation.NavigationFrame();
            navigationPageHttps = new DevExpress.XtraBars.Navigation.NavigationPage();
            navigationPageSsh = new DevExpress.XtraBars.Navigation.NavigationPage();
            navigationPageFile = new DevExpress.XtraBars.Navigation.NavigationPage();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            lciHttpsSsh = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
            gitLoginHttpPage = new GitLoginHttpPage();
            gitLoginSshPage = new GitLoginSshPage();
            gitLoginFilePage = new GitLoginFilePage();
            tlpGitConnType.SuspendLayout();
            ((ISupportInitialize)tabPaneProtocol).BeginInit();
            tabPaneProtocol.SuspendLayout();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)navigationFrameLogin).BeginInit();
            navigationFrameLogin.SuspendLayout();
            navigationPageHttps.SuspendLayout();
            navigationPageSsh.SuspendLayout();
            navigationPageFile.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)lciHttpsSsh).BeginInit();
            ((ISupportInitialize)emptySpaceItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)lciEncryptedPass2).BeginInit();
            SuspendLayout();
            // 
            // tlpGitConnType
            // 
            tlpGitConnType.ColumnCount = 1;
            tlpGitConnType.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.5F));
            tlpGitConnType.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 84.5F));
            tlpGitConnType.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 174F));
            tlpGitConnType.Controls.Add(tabPaneProtocol, 0, 1);
            tlpGitConnType.Location = new Point(2, 2);
            tlpGitConnType.MaximumSize = new Size(0, 34);
            tlpGitConnType.MinimumSize = new Size(0, 40);
            tlpGitConnType.Name = "tlpGitConnType";
            tlpGitConnType.RowCount = 2;
            tlpGitConnType.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            tlpGitConnType.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpGitConnType.Size = new Size(533, 40);
            tlpGitConnType.TabIndex = 8;
            // 
            // tabPaneProtocol
            // 
            tabPaneProtocol.Controls.Add(tabNavigationPageHttps);
            tabPaneProtocol.Controls.Add(tabNavigationPageSsh);
            tabPaneProtocol.Controls.Add(tabNavigationPageFile);
            tabPaneProtocol.Location = new Point(3, 6);
            tabPaneProtocol.Name = "tabPaneProtocol";
            tabPaneProtocol.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[]
            {
                tabNavigationPageHttps,
                tabNavigationPageSsh,
                tabNavigationPageFile
            });
            tabPaneProtocol.RegularSize = new Size(467, 30);
            tabPaneProtocol.SelectedPage = tabNavigationPageHttps;
            tabPaneProtocol.Size = new Size(467, 30);
            tabPaneProtocol.TabIndex = 14;
            tabPaneProtocol.Text = "tabPaneProtocol";
            tabPaneProtocol.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(TabPaneSelectedPageChanged);
            // 
            // tabNavigationPageHttps
            // 
            tabNavigationPageHttps.Caption = "HTTP(S)";
            tabNavigationPageHttps.Name = "tabNavigationPageHttps";
            tabNavigationPageHttps.Size = new Size(449, 0);
            // 
            // tabNavigationPageSsh
            // 
            tabNavigationPageSsh.Caption = "SSH";
            tabNavigationPageSsh.Name = "tabNavigationPageSsh";
            tabNavigationPageSsh.Size = new Size(467, 30);
            // 
            // tabNavigationPageFile
            // 
            tabNavigationPageFile.Caption = "File";
            tabNavigationPageFile.Name = "tabNavigationPageFile";
            tabNavigationPageFile.Size = new Size(467, 30);
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(navigationFrameLogin);
            layoutControl1.Controls.Add(tlpGitConnType);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(795, 186, 669, 462);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(537, 600);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // navigationFrameLogin
            // 
            navigationFrameLogin.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
            navigationFrameLogin.Controls.Add(navigationPageHttps);
            navigationFrameLogin.Controls.Add(navigationPageSsh);
            navigationFrameLogin.Controls.Add(navigationPageFile);
            navigationFrameLogin.Location = new Point(2, 42);
            navigationFrameLogin.Name = "navigationFrameLogin";
            navigationFrameLogin.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[]
            {
                navigationPageHttps,
                navigationPageSsh,
                navigationPageFile
            });
            navigationFrameLogin.SelectedPage = navigationPageHttps;
            navigationFrameLogin.Size = new Size(528, 556);
            navigationFrameLogin.TabIndex = 9;
            navigationFrameLogin.Text = "navigationFrame1";
            // 
            // navigationPageHttps
            // 
            navigationPageHttps.Controls.Add(gitLoginHttpPage);
            navigationPageHttps.Name = "navigationPageHttps";
            navigationPageHttps.Size = new Size(528, 556);
            // 
            // navigationPageSsh
            // 
            navigationPageSsh.Controls.Add(gitLoginSshPage);
            navigationPageSsh.Name = "navigationPageSsh";
            navigationPageSsh.Size = new Size(528, 556);
            // 
            // navigationPageFile
            // 
            navigationPageFile.Caption = "navigationPageFile";
            navigationPageFile.Controls.Add(gitLoginFilePage);
            navigationPageFile.Name = "navigationPageFile";
            navigationPageFile.Size = new Size(528, 556);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                lciHttpsSsh,
                emptySpaceItem8,
                layoutControlItem1
            });
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(537, 600);
            layoutControlGroup1.TextVisible = false;
            // 
            // lciHttpsSsh
            // 
            lciHttpsSsh.Control = tlpGitConnType;
            lciHttpsSsh.Location = new Point(0, 0);
            lciHttpsSsh.MaxSize = new Size(0, 40);
            lciHttpsSsh.MinSize = new Size(24, 40);
            lciHttpsSsh.Name = "lciToggle";
            lciHttpsSsh.Size = new Size(537, 40);
            lciHttpsSsh.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciHttpsSsh.TextSize = new Size(0, 0);
            lciHttpsSsh.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new Point(532, 40);
            emptySpaceItem8.MaxSize = new Size(5, 24);
            emptySpaceItem8.MinSize = new Size(5, 24);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new Size(5, 560);
            emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem8.TextSize = new Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = navigationFrameLogin;
            layoutControlItem1.Location = new Point(0, 40);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(532, 560);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // lciEncryptedPass2
            // 
            lciEncryptedPass2.Location = new Point(77, 113);
            lciEncryptedPass2.Name = "lciEncryptedPass2";
            lciEncryptedPass2.Size = new Size(158, 24);
            lciEncryptedPass2.TextSize = new Size(0, 0);
            lciEncryptedPass2.TextVisible = false;
            // 
            // gitLoginHttpPage
            // 
            gitLoginHttpPage.Dock = DockStyle.Fill;
            gitLoginHttpPage.Location = new Point(0, 0);
            gitLoginHttpPage.Name = "gitLoginHttpPage";
            gitLoginHttpPage.Size = new Size(528, 556);
            gitLoginHttpPage.TabIndex = 0;
            // 
            // gitLoginSshPage
            // 
            gitLoginSshPage.Dock = DockStyle.Fill;
            gitLoginSshPage.Location = new Point(0, 0);
            gitLoginSshPage.Name = "gitLoginSshPage";
            gitLoginSshPage.Size = new Size(528, 556);
            gitLoginSshPage.TabIndex = 0;
            // 
            // gitLoginFilePage
            // 
            gitLoginFilePage.Dock = DockStyle.Fill;
            gitLoginFilePage.Location = new Point(0, 0);
            gitLoginFilePage.Name = "gitLoginFilePage";
            gitLoginFilePage.Size = new Size(528, 556);
            gitLoginFilePage.TabIndex = 0;
            // 
            // GitLoginControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "GitLoginControl";
            Size = new Size(537, 600);
            tlpGitConnType.ResumeLayout(false);
            ((ISupportInitialize)tabPaneProtocol).EndInit();
            tabPaneProtocol.ResumeLayout(false);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)navigationFrameLogin).EndInit();
            navigationFrameLogin.ResumeLayout(false);
            navigationPageHttps.ResumeLayout(false);
            navigationPageSsh.ResumeLayout(false);
            navigationPageFile.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)lciHttpsSsh).EndInit();
            ((ISupportInitialize)emptySpaceItem8).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)lciEncryptedPass2).EndInit();
            ResumeLayout(false);
        }
    }
}
