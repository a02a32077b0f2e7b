/*
 * Provides the Git login page for SSH keys in the linking wizard, binding its editors for key pair
 * path, passphrase, repository, branch, project path and the remember-passphrase flag to the model
 * in ViewModel. The constructor that takes a model forces it to GIT over SSH before assigning it.
 * The refresh-branches, test and select-project actions each call Validate first and stop if it
 * fails. Test and project selection set IsRepositoryMapped and store a hash of the model in
 * LinkingWizardForm.RefreshToken. A later branch change compares the model against that token and
 * clears IsRepositoryMapped when ProjectRefreshHelper reports a refresh is needed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Enums;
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
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Utils;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Git
{
    /// <summary>
    /// Login page for <see cref="SCNativeType.GIT"/> with SSH passphrase
    /// </summary>
    internal partial class GitLoginSshPage : BaseControl, ILoginPage, IValidatable
    {
        /// <summary>
        /// Folder name appended to the profile directory computed in DefaultKeyPairPath.
        /// </summary>
        private const string DEFAULT_KEY_PAIR_PATH = ".ssh";

        #region Data and Event Binding

        /// <summary>
        /// View model
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
        #endregion

        #region Constructors
        public GitLoginSshPage()
        {
            // InitializeComponent must run first, because the later steps set images, text,
            // bindings and sizes on the controls it creates, and SetBinding also uses its
            // components container.
            InitializeComponent();
            SetIcons();
            SetLabels();
            SetBinding();
            SetLayout();
            edtProject.InitProjectValueManager();
        }


        public GitLoginSshPage(SourceControlConnectionInfo model) : this()
        {
            // These two fields are written on the caller's object, so the passed model itself
            // becomes GIT over SSH.
            model.SourceControlType = SCNativeType.GIT;
            model.Protocol = SourceControlConnectionProtocol.Ssh;
            ViewModel.Model = model;
        }

        #endregion

        #region Actions

        private void OnRefreshBranches(object sender, EventArgs e)
        {
            if (Validate(true))
            {
                // The branch list is loaded from the model, whose fields come from the editors
                // through the bindings set in SetBinding.
                SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions.BranchesExtensions.UpdateBranchesList(cmbGitBranch, ViewModel.Model);
            }
        }

        private void OnBranchChanged(object sender, EventArgs e)
        {
            // If the model no longer matches the hash stored by the last test or project
            // selection, the earlier mapping is dropped.
            if (ProjectRefreshHelper.NeedToRefresh(ViewModel.Model, LinkingWizardForm.RefreshToken))
            {
                IsRepositoryMapped = false;
            }
        }

        private void OnTestButtonClicked(object sender, EventArgs e)
        {
            if (!Validate(true)) return;

            IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);
            // Saves a hash of the model as tested, so that later branch changes and the project
            // selector can tell whether the settings changed since.
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        private void OnSelectProjectClicked(object sender, ButtonPressedEventArgs e)
        {
            if (!Validate(true))
            {
                return;
            }

            // A null result means no project was chosen, and then nothing on the page changes.
            var projectPath = ProjectSelector.ShowSelectProjectForm(ViewModel.Model, true, LinkingWizardForm.RefreshToken);
            if (projectPath == null)
            {
                return;
            }

            edtProject.Text = projectPath;
            // The editor shows the path with its root sign, while the model keeps it stripped,
            // matching the converters in the project binding.
            ViewModel.Model.RelativeProjectPath = projectPath.StripRootSign();
            IsRepositoryMapped = true;
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }
        #endregion
        #region private Methods

        private void SetBinding()
        {
            var context = ViewModel.FluentApi(components);
            context.SetBinding(
                edtKeyPairPath,
                comp => comp.EditValue,
                vm => vm.Model.KeyPairPath);
            context.SetBinding(
                edtPassphrase,
                comp => comp.EditValue,
                vm => vm.Model.Passphrase);
            context.SetBinding(
                edtRepository,
                comp => comp.EditValue,
                vm => vm.Model.RepositoryPath);
            context.SetBinding(
                cmbGitBranch,
                comp => comp.EditValue,
                vm => vm.Model.ActiveBranch);
            // The first converter adds the root lead when the model value is shown, and the second
            // removes it when the edit is written back.
            context.SetBinding(
                edtProject,
                comp => comp.EditValue,
                vm => vm.Model.RelativeProjectPath,
                x => x.ConvertToRootLead(),
                x => x.ConvertToNoRoot());

            context.SetBinding(
                chkStoreEncryptedPassword,
                c => c.Checked,
                vm => vm.Model.StoreEncryptedPassword);
        }
        /// <summary>
        /// Defines SourceControlRepositoryType
        /// </summary>
        public RepositoryType RepoType
        {
            get
            {
                return RepositoryType.Ssh;
            }
        }
        private string DefaultKeyPairPath
        {
            get
            {
                // For example, an ApplicationData folder of <profile>\AppData\Roaming gives
                // AppData here, and on Windows major version 6 or higher one more step up gives
                // <profile>, so the result is <profile>\.ssh.
                var taskDirectory = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
                if (Environment.OSVersion.Version.Major >= 6) // Vista or higher
                {
                    taskDirectory = Directory.GetParent(taskDirectory).FullName;
                }
                return taskDirectory + @"\" + DEFAULT_KEY_PAIR_PATH;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The default is filled in only when the editor is still empty at load, so a key pair
            // path already present is kept.
            if (string.IsNullOrEmpty(edtKeyPairPath.Text))
            {
                edtKeyPairPath.Text = DefaultKeyPairPath;
            }
        }

        private bool IsSshGit(string url)
        {
            return !url.Contains("http");
        }

        private void SetIcons()
        {
            btnRefreshBranches.Image = Icons.refresh.Small();
            btnTest.Image = Icons.Connection.Small();
            pbRepoTooltip.Image = Icons.HelpOutline.Small();
            edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.FolderLine.Small();
        }

        private void SetLabels()
        {
            lblKey.Text = SelsaRen.SourceControl.Presentation.Properties.GUIStrings.KEY_PAIR_PATH;
        }

        private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
        {
            if (!(sender is PictureEdit)) return;

            // A new tooltip holding the SSH help text is built and attached on each hover.
            SuperToolTip toolTip = new SuperToolTip();
            ToolTipItem item = new ToolTipItem();
            toolTip.Items.Add(item);
            item.Text = GuiStrings.GIT_TOOLTIP_SSH;
            pbRepoTooltip.SuperTip = toolTip;
        }

        private void SetLayout()
        {
            // On screens narrower than 3800 pixels, the empty space and the Test button item in
            // that row get smaller fixed sizes than the designer's 387 by 26 and 82 by 26.
            if (Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                lciTest1.Size = new Size(366, 24);
                lciTest2.Size = new Size(70, 24);
            }
        }
        public bool Validate(bool silent = true)
        {
            // The checks run in order and stop at the first failure, showing an info message and
            // returning false.
            if (string.IsNullOrEmpty(edtRepository.Text))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
                return false;
            }

            // The passphrase must be non-empty, and the key pair path must name a directory that
            // exists.
            if (string.IsNullOrEmpty(edtPassphrase.Text) ||
                string.IsNullOrEmpty(edtKeyPairPath.Text) || !Directory.Exists(edtKeyPairPath.Text))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SSH_CREDENTIALS_ARE_SPECIFIED);
                return false;
            }

            if (!File.GetAttributes(edtKeyPairPath.Text).HasFlag(FileAttributes.Directory) &&
                !File.Exists(edtKeyPairPath.Text))
            {
                MetroMessage.Info(this, GuiStrings.EnterSourceControlPassphrAndKeypair);
                return false;
            }

            // The directory must directly contain at least one file whose name starts with id_rsa,
            // such as id_rsa or id_rsa.pub. Subfolders are not searched.
            if (!Directory.GetFiles(edtKeyPairPath.Text, "id_rsa*").Any())
            {
                MetroMessage.Info(this, GuiStrings.EnterSourceControlPassphrAndKeypair);
                return false;
            }
            return true;
        }
        #endregion
    }
}
