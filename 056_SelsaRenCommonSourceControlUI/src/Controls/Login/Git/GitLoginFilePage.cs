/*
 * Edits a Git connection that reaches its repository through a local folder. The constructor
 * creates the controls, icons, view-model bindings and layout, and the model constructor then sets
 * the source control type and protocol on the model. The Test and project handlers first run
 * Validate, then set IsRepositoryMapped and store a hash of the model in the shared
 * LinkingWizardForm.RefreshToken. A later branch change compares the model against that token.
 */
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Presentation.UI.Forms;
using DevExpress.Utils;
using DevExpress.Utils.MVVM;
using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Git
{
    internal partial class GitLoginFilePage : BaseControl, IValidatable
    {
        #region Fields

        private readonly string m_prefixFile = $@"{Properties.ControlStrings.FILE_PROTOCOL}://";
        
        #endregion
        /// <summary>
        /// Every binding made in SetBinding targets this view model. The constructor that takes a
        /// model replaces its Model only after those bindings exist.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
      
        #region Ctors
        public GitLoginFilePage()
        {
            InitializeComponent();

            SetIcons();
            SetBinding();
            SetLayout();

            edtProject.InitProjectValueManager();
        }

        /// <summary>
        /// Chaining to the parameterless constructor builds the controls and bindings before the
        /// model is assigned. Type and protocol are then overwritten whatever the passed model
        /// held.
        /// </summary>
        public GitLoginFilePage(SourceControlConnectionInfo model) : this()
        {
            ViewModel.Model = model;
            ViewModel.Model.SourceControlType = SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType.GIT;
            ViewModel.Model.Protocol = SourceControlConnectionProtocol.File;
        }

        #endregion
        #region Event handlers

        private void OnTestButtonClicked(object sender, EventArgs e)
        {
            if (!Validate(true)) { return; }
            // The token is recomputed after the test, so later branch changes are measured against
            // the state that was just tested.
            IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);
            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }
       
        private void OnSelectProjectClicked(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (!Validate(true)) { return; }

            // Passing the current refresh token lets the selector work from the state last
            // recorded by Test or an earlier selection.
            var relativePath = ProjectSelector.ShowSelectProjectForm(
                ViewModel.Model,
                hasRootNode: true,
                LinkingWizardForm.RefreshToken);

            //Empty is not considered as an error
            if (relativePath == null) { return; }

            //update the UI
            edtProject.Text = relativePath;
            // The editor shows the path as returned, but the model keeps it without the root sign.
            // This is the same root-less form the binding converts to.
            ViewModel.Model.RelativeProjectPath = relativePath.StripRootSign();

            //project change is considered as mapping change in this specific case
            IsRepositoryMapped = true;

            LinkingWizardForm.RefreshToken = ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        
        /// <summary>
        /// Any difference between the model and the stored token clears the mapping. The token is
        /// not updated here, so the page stays unmapped until Test or a project selection stores a
        /// new hash.
        /// </summary>
        private void OnBranchChanged(object sender, EventArgs e)
        {
            //if there is anything to update, we refresh
            if (ProjectRefreshHelper.NeedToRefresh(ViewModel.Model, LinkingWizardForm.RefreshToken))
            {
                IsRepositoryMapped = false;
            }
        }

        private void OnRefreshBranches(object sender, EventArgs e)
        {
            // Validate must pass first because the branch list is filled from the model's
            // repository path.
            if (Validate(true))
            {
                cmbGitBranch.UpdateBranchesList(ViewModel.Model);
            }
        }
        #endregion
        #region Helper Functions
        private void SetBinding()
        {
            var mvvmContext = this.FluentApi(ViewModel, components);
            #region Credentials
            mvvmContext.SetBinding(edtUserName, (x) => x.EditValue, (vm) => vm.Model.Username);
            mvvmContext.SetBinding(edtPassword, (x) => x.EditValue, (vm) => vm.Model.Password);
            #endregion
            #region Repository Detail
            mvvmContext.SetBinding(edtRepository, (x) => x.EditValue, (vm) => vm.Model.RepositoryPath);
            mvvmContext.SetBinding(cmbGitBranch, (x) => x.EditValue, (vm) => vm.Model.ActiveBranch);
            // The two converters translate between the root-led text shown in the editor and the
            // root-less path kept in RelativeProjectPath.
            mvvmContext.SetBinding(edtProject, 
                c => c.EditValue, 
                vm => vm.Model.RelativeProjectPath,
                ProjectExtensions.ConvertToRootLead,
                ProjectExtensions.ConvertToNoRoot);
            #endregion
            #region Checkboxes
            mvvmContext.SetBinding(chkStoreEncryptedPassword, c => c.Checked, vm => vm.Model.StoreEncryptedPassword);
            #endregion
        }

        private void SetIcons()
        {
            btnRefreshBranches.Image = Icons.RefreshListLight.Small();
            btnTest.Image = Icons.Test.Small();
            pbRepoTooltip.Image = Icons.Info.Small();
            edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.Folder.Small();
        }

        /// <summary>
        /// A new tooltip is built and attached on each hover. Any sender that is not a PictureEdit
        /// leaves the current tooltip unchanged.
        /// </summary>
        private void pbRepoTooltip_MouseHover(object sender, EventArgs e)
        {
            if (!(sender is DevExpress.XtraEditors.PictureEdit)) { return; }

            var superTip = new SuperToolTip();
            var toolTipItem = new ToolTipItem();
            superTip.Items.Add(toolTipItem);
            toolTipItem.Text = GuiStrings.LOCAL_REPO_PATH;
            pbRepoTooltip.SuperTip = superTip;

        }
        private void SetLayout()
        {
            // On a primary screen narrower than 3800 pixels, the spacer shrinks from 373 to 366
            // wide and the Test item from 82 to 70. Both become 24 high.
            if(Screen.PrimaryScreen.Bounds.Width < 3800)
            {
                lciTest1.Size = new System.Drawing.Size(366, 24);
                lciTest2.Size = new System.Drawing.Size(70, 24);
            }
        }
        #endregion Helper functions
        #region IValidatable Implementation

        /// <summary>
        /// The text is trimmed, so a path of only spaces counts as empty. An empty path or a
        /// missing directory shows a message and returns false, and the second message includes the
        /// path that was checked.
        /// </summary>
        public bool Validate(bool silent = true)
        {
            //validate repository
            string localRepoPath = edtRepository.Text.Trim();
            if (string.IsNullOrEmpty(localRepoPath))
            {
                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
                return false;
            }
            else if (!Directory.Exists(localRepoPath))
            {
                MetroMessage.Info(this, string.Format(GuiStrings.LOCAL_REPO_DOESNT_EXIST, localRepoPath));
                return false;
            }

            return true;
        }
        #endregion
    }
}
