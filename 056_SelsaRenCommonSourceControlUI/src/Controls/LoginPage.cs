/*
 * Shows a single login editor per source control kind inside a DevExpress navigation frame,
 * picking the one that matches the model's current driver. Becoming visible selects the frame page
 * from the driver descriptor's source control type. LoadOptions and ValidateAndSaveUserInput then
 * hand off to the ILoginControl that is the first child of that selected page. The Fill methods
 * write stored credentials and repository locations straight into each editor, and the last loaded
 * type is remembered so the editor can be told when the kind has changed.
 */
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Interfaces;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.XtraBars.Navigation;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    internal class LoginPage : SCWizardPage
    {
        #region Variables
        /// <summary>
        /// The same model instance given to the base page; OnVisibleChanged reads the active driver
        /// through it.
        /// </summary>
        private readonly Model m_model;
        /// <summary>
        /// Null until the first LoadOptions call, then holds the source control type seen at the
        /// most recent load.
        /// </summary>
        private SCNativeType? m_nativeType;
        #endregion

        #region Properties
        public override string Caption => GuiStrings.SCLoginCaption;
        public override string Header => GuiStrings.SCLoginShortHeader;
        public override string Description => GuiStrings.SCLoginLongHeader;
        public override PageType PageType => PageType.Login;
        /// <summary>
        /// The image is looked up by key, so a missing key yields -1 rather than an exception.
        /// </summary>
        public override int ImageIndex => ImagesList.Images.IndexOfKey("Source_Control_Login_16x16");
        public override bool IsAdvanced => false;
        /// <summary>
        /// Evaluated on each read, so the topic follows whatever connection kind the model holds at
        /// that moment.
        /// </summary>
        public override string HelpTopic => GetHelpTopic(Model.ConnectionInfo.IsNative, Model.ConnectionInfo.SourceControlType);
        public override int HelpTopicIndex => GetHelpTopicIndex(Model.ConnectionInfo.IsNative, Model.ConnectionInfo.SourceControlType);
        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates the login controls; it also sets
        /// each control's Model to null, which the assignments below then replace with the shared
        /// model.
        /// </summary>
        public LoginPage(Model model) : base(model)
        {
            InitializeComponent();

            m_model = model;
            gitLoginControl.Model = model;
            mercurialLoginControl.Model = model;
            perforceLoginControl.Model = model;
            subversionLoginControl.Model = model;
            tfsLoginControl.Model = model;
            workingFolderLoginControl.Model = model;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Clearing the selection first means no page stays selected when there is no driver or
            // its type matches no case below.
            navigationFrame.SelectedPage = null;
            if(m_model.Driver == null)
                return;
            // Each type maps to exactly one navigation page; any other value leaves the frame with
            // nothing selected.
            switch(m_model.Driver.Descriptor.SourceControlType)
            {
                case SCNativeType.GIT:
                    navigationFrame.SelectedPage = gitNavigationPage;
                    break;
                case SCNativeType.Mercurial:
                    navigationFrame.SelectedPage = mercurialNavigationPage;
                    break;
                case SCNativeType.Perforce:
                    navigationFrame.SelectedPage = perforceNavigationPage;
                    break;
                case SCNativeType.SVN:
                    navigationFrame.SelectedPage = svnNavigationPage;
                    break;
                case SCNativeType.TFS:
                    navigationFrame.SelectedPage = tfsNavigationPage;
                    break;
                case SCNativeType.WorkingFolder:
                    navigationFrame.SelectedPage = workingFolderNavigationPage;
                    break;
            }
        }

        public override bool ValidateAndSaveUserInput()
        {
            // The editor is whichever control sits on the page chosen in OnVisibleChanged.
            var loginControl = GetCurrentLoginControl();
            if(loginControl == null)
            {
                // Returning false reports to the caller that the input was not accepted.
                ShowWarning("Login control not found");
                return false;
            }

            return loginControl.ValidateAndSaveUserInput();
        }

        public override bool LoadOptions()
        {
            // Setting Visible raises OnVisibleChanged when the page was hidden, so the matching
            // frame page is selected before the editor is looked up.
            Visible = true;
            var loginControl = GetCurrentLoginControl();
            if(loginControl == null)
            {
                ShowWarning("Login control not found");
                return false;
            }

            // Example: the first load with GIT compares null to GIT and passes true; a second GIT
            // load passes false; switching to SVN passes true again.
            var previousType = m_nativeType;
            m_nativeType = Model.Driver.Descriptor.SourceControlType;
            return loginControl.LoadOptions(previousType != m_nativeType);
        }

        /// <summary>
        /// Returns the first child of the selected page as an ILoginControl, or null when the page
        /// is empty or that child does not implement the interface.
        /// </summary>
        private ILoginControl GetCurrentLoginControl()
        {
            Control.ControlCollection controls = ((Control)navigationFrame.SelectedPage).Controls;
            if(controls.Count == 0)
                return null;
            return controls[0] as ILoginControl;
        }

        public void FillGit(string scUserName, string scPassword, string repositoryPath, string repositoryFolder, bool saveScPassword)
        {
            // The tab is chosen from the connection info's repository type, not from the path
            // argument.
            gitLoginControl.SelectTabPage(Model.ConnectionInfo.RepositoryType);
            gitLoginControl.SetCredentials(scUserName, scPassword);
            gitLoginControl.Repository = repositoryPath;
            gitLoginControl.ProjectPath = repositoryFolder;
            gitLoginControl.StoreEncryptedPassword = saveScPassword;
        }

        public void FillMercurial(string scUserName, string scPassword, string repositoryPath, string repositoryFolder, bool saveScPassword)
        {
            // Unlike Git, the tab here is chosen from the repository path, and the third
            // credential value is passed as an empty string.
            mercurialLoginControl.SelectTabPage(repositoryPath);
            mercurialLoginControl.SetCredentials(scUserName, scPassword, "");
            mercurialLoginControl.Repository = repositoryPath;
            mercurialLoginControl.ProjectPath = repositoryFolder;
            mercurialLoginControl.StoreEncryptedPassword = saveScPassword;
        }

        /// <summary>
        /// Perforce fields are written directly: repositoryPath goes to the server box and
        /// repositoryFolder to the workspace box.
        /// </summary>
        public void FillPerforce(string scUserName, string scPassword, string repositoryPath, string depot, string repositoryFolder, bool saveScPassword)
        {
            perforceLoginControl.edtUserName.Text = scUserName;
            perforceLoginControl.edtPassword.Text = scPassword;
            perforceLoginControl.edtServer.Text = repositoryPath;
            perforceLoginControl.edtDepot.Text = depot;
            perforceLoginControl.edtWorkspace.Text = repositoryFolder;
            perforceLoginControl.chkStoreEncryptedPassword.Checked = saveScPassword;
        }

        public void FillSubversion(string scUserName, string scPassword, string repositoryPath, string repositoryFolder, bool saveScPassword)
        {
            subversionLoginControl.SelectTabPage(repositoryPath);
            subversionLoginControl.SetCredentials(scUserName, scPassword);
            subversionLoginControl.Repository = repositoryPath;
            subversionLoginControl.ProjectPath = repositoryFolder;
            subversionLoginControl.StoreEncryptedPassword = saveScPassword;
        }

        public void FillTfs(bool scWinAuth, string scUserName, string scPassword, string repositoryPath, string repositoryFolder, bool saveScPassword)
        {
            // With Windows authentication the name and password boxes are left untouched, and the
            // check box is only ever set here, never cleared.
            if(scWinAuth)
                tfsLoginControl.chkUseWindowsAuthentication.Checked = true;
            else
            {
                tfsLoginControl.edtUserName.Text = scUserName;
                tfsLoginControl.edtPassword.Text = scPassword;
            }

            // repositoryFolder is used as the project name for TFS.
            tfsLoginControl.edtServer.Text = repositoryPath;
            tfsLoginControl.edtProject.Text = repositoryFolder;
            tfsLoginControl.chkStoreEncryptedPassword.Checked = saveScPassword;
        }

        /// <summary>
        /// A working folder needs only a path, so no credentials are written.
        /// </summary>
        public void FillWorkingFolder(string repositoryPath)
        {
            workingFolderLoginControl.edtRepository.Text = repositoryPath;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; child controls are
            // released by the base Dispose.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
            this.gitNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.gitLoginControl = new SelsaRen.Common.SourceControl.UI.Controls.Login.GitLoginControl();
            this.mercurialNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.mercurialLoginControl = new SelsaRen.Common.SourceControl.UI.Controls.Login.MercurialLoginControl();
            this.perforceNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.perforceLoginControl = new SelsaRen.Common.SourceControl.UI.Controls.Login.PerforceLoginControl();
            this.svnNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.subversionLoginControl = new SelsaRen.Common.SourceControl.UI.Controls.Login.SubversionLoginControl();
            this.tfsNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.tfsLoginControl = new SelsaRen.Common.SourceControl.UI.Controls.Login.TfsLoginControl();
            this.workingFolderNavigationPage = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.workingFolderLoginControl = new SelsaRen.Common.SourceControl.UI.Controls.Login.WorkingFolderLoginControl();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).BeginInit();
            this.navigationFrame.SuspendLayout();
            this.gitNavigationPage.SuspendLayout();
            this.mercurialNavigationPage.SuspendLayout();
            this.perforceNavigationPage.SuspendLayout();
            this.svnNavigationPage.SuspendLayout();
            this.tfsNavigationPage.SuspendLayout();
            this.workingFolderNavigationPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // navigationFrame
            // 
            this.navigationFrame.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.navigationFrame.Controls.Add(this.gitNavigationPage);
            this.navigationFrame.Controls.Add(this.mercurialNavigationPage);
            this.navigationFrame.Controls.Add(this.perforceNavigationPage);
            this.navigationFrame.Controls.Add(this.svnNavigationPage);
            this.navigationFrame.Controls.Add(this.tfsNavigationPage);
            this.navigationFrame.Controls.Add(this.workingFolderNavigationPage);
            this.navigationFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationFrame.Location = new System.Drawing.Point(0, 0);
            this.navigationFrame.Name = "navigationFrame";
            this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
    this.gitNavigationPage,
    this.mercurialNavigationPage,
    this.perforceNavigationPage,
    this.svnNavigationPage,
    this.tfsNavigationPage,
    this.workingFolderNavigationPage});
            this.navigationFrame.SelectedPage = this.gitNavigationPage;
            this.navigationFrame.Size = new System.Drawing.Size(634, 456);
            this.navigationFrame.TabIndex = 0;
            this.navigationFrame.Text = "navigationFrame";
            // 
            // gitNavigationPage
            // 
            this.gitNavigationPage.Caption = "gitNavigationPage";
            this.gitNavigationPage.Controls.Add(this.gitLoginControl);
            this.gitNavigationPage.Name = "gitNavigationPage";
            this.gitNavigationPage.Size = new System.Drawing.Size(634, 456);
            // 
            // gitLoginControl
            // 
            this.gitLoginControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gitLoginControl.Appearance.Options.UseBackColor = true;
            this.gitLoginControl.BackgroundImageLayout = ImageLayout.None;
            this.gitLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gitLoginControl.Location = new System.Drawing.Point(0, 0);
            this.gitLoginControl.Model = null;
            this.gitLoginControl.Name = "gitLoginControl";
            this.gitLoginControl.Size = new System.Drawing.Size(634, 456);
            this.gitLoginControl.TabIndex = 2;
            // 
            // mercurialNavigationPage
            // 
            this.mercurialNavigationPage.Caption = "mercurialNavigationPage";
            this.mercurialNavigationPage.Controls.Add(this.mercurialLoginControl);
            this.mercurialNavigationPage.Name = "mercurialNavigationPage";
            this.mercurialNavigationPage.Size = new System.Drawing.Size(634, 456);
            // 
            // mercurialLoginControl
            // 
            this.mercurialLoginControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.mercurialLoginControl.Appearance.Options.UseBackColor = true;
            this.mercurialLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mercurialLoginControl.Location = new System.Drawing.Point(0, 0);
            this.mercurialLoginControl.Model = null;
            this.mercurialLoginControl.Name = "mercurialLoginControl";
            this.mercurialLoginControl.Size = new System.Drawing.Size(634, 456);
            this.mercurialLoginControl.TabIndex = 0;
            // 
            // perforceNavigationPage
            // 
            this.perforceNavigationPage.Caption = "perforceNavigationPage";
            this.perforceNavigationPage.Controls.Add(this.perforceLoginControl);
            this.perforceNavigationPage.Name = "perforceNavigationPage";
            this.perforceNavigationPage.Size = new System.Drawing.Size(634, 456);
            // 
            // perforceLoginControl
            // 
            this.perforceLoginControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.perforceLoginControl.Appearance.Options.UseBackColor = true;
            this.perforceLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.perforceLoginControl.Location = new System.Drawing.Point(0, 0);
            this.perforceLoginControl.Model = null;
            this.perforceLoginControl.Name = "perforceLoginControl";
            this.perforceLoginControl.Size = new System.Drawing.Size(634, 456);
            this.perforceLoginControl.TabIndex = 0;
            // 
            // svnNavigationPage
            // 
            this.svnNavigationPage.Caption = "svnNavigationPage";
            this.svnNavigationPage.Controls.Add(this.subversionLoginControl);
            this.svnNavigationPage.Name = "svnNavigationPage";
            this.svnNavigationPage.Size = new System.Drawing.Size(634, 456);
            // 
            // subversionLoginControl
            // 
            this.subversionLoginControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.subversionLoginControl.Appearance.Options.UseBackColor = true;
            this.subversionLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subversionLoginControl.Location = new System.Drawing.Point(0, 0);
            this.subversionLoginControl.Model = null;
            this.subversionLoginControl.Name = "subversionLoginControl";
            this.subversionLoginControl.Size = new System.Drawing.Size(634, 456);
            this.subversionLoginControl.TabIndex = 0;
            // 
            // tfsNavigationPage
            // 
            this.tfsNavigationPage.Caption = "tfsNavigationPage";
            this.tfsNavigationPage.Controls.Add(this.tfsLoginControl);
            this.tfsNavigationPage.Name = "tfsNavigationPage";
            this.tfsNavigationPage.Size = new System.Drawing.Size(634, 456);
            // 
            // tfsLoginControl
            // 
            this.tfsLoginControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tfsLoginControl.Appearance.Options.UseBackColor = true;
            this.tfsLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tfsLoginControl.Location = new System.Drawing.Point(0, 0);
            this.tfsLoginControl.Model = null;
            this.tfsLoginControl.Name = "tfsLoginControl";
            this.tfsLoginControl.Size = new System.Drawing.Size(634, 456);
            this.tfsLoginControl.TabIndex = 0;
            // 
            // workingFolderNavigationPage
            // 
            this.workingFolderNavigationPage.Controls.Add(this.workingFolderLoginControl);
            this.workingFolderNavigationPage.Name = "workingFolderNavigationPage";
            this.workingFolderNavigationPage.Size = new System.Drawing.Size(634, 456);
            // 
            // workingFolderLoginControl
            // 
            this.workingFolderLoginControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workingFolderLoginControl.Location = new System.Drawing.Point(0, 0);
            this.workingFolderLoginControl.Model = null;
            this.workingFolderLoginControl.Name = "workingFolderLoginControl";
            this.workingFolderLoginControl.Size = new System.Drawing.Size(634, 456);
            this.workingFolderLoginControl.TabIndex = 0;
            // 
            // LoginPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.navigationFrame);
            this.Name = "LoginPage";
            this.Size = new System.Drawing.Size(634, 456);
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.gitNavigationPage.ResumeLayout(false);
            this.mercurialNavigationPage.ResumeLayout(false);
            this.perforceNavigationPage.ResumeLayout(false);
            this.svnNavigationPage.ResumeLayout(false);
            this.tfsNavigationPage.ResumeLayout(false);
            this.workingFolderNavigationPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Each navigation page holds exactly one login control, docked to fill, which
        /// GetCurrentLoginControl relies on by reading the page's first child.
        /// </summary>
        private NavigationFrame navigationFrame;
        private NavigationPage gitNavigationPage;
        private NavigationPage mercurialNavigationPage;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.GitLoginControl gitLoginControl;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.MercurialLoginControl mercurialLoginControl;
        private NavigationPage perforceNavigationPage;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.PerforceLoginControl perforceLoginControl;
        private NavigationPage svnNavigationPage;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.SubversionLoginControl subversionLoginControl;
        private NavigationPage tfsNavigationPage;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.TfsLoginControl tfsLoginControl;
        private NavigationPage workingFolderNavigationPage;
        private SelsaRen.Common.SourceControl.UI.Controls.Login.WorkingFolderLoginControl workingFolderLoginControl;
    }
}
