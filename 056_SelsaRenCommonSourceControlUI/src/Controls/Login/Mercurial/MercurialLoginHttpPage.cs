/*
 * Login page for Mercurial over HTTP in the linking wizard. It binds username, password,
 * repository, branch, project and the remember-password flag to the Model of a
 * SourceControlInfoViewModel, and lets the user test the connection, refresh branches and pick a
 * project. Validate gates each of these actions. The static LinkingWizardForm.RefreshToken is
 * shared state: testing and project selection store a hash of the current model in it, and a
 * branch change compares the model against it to decide whether IsRepositoryMapped must be
 * cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.MVVM;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Models;
using SelsaRen.Common.SourceControl.Interfaces.Models.SourceControlInfo;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.SourceControl.Domain.Options;


namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Mercurial {
  internal partial class MercurialLoginHttpPage : Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl, Controls.Login.Pages.ILoginPage, Common.SourceControl.UI.NewImplementation.LinkingWizard.IValidatable  {

         /// <summary>
         /// Created with the page, so SetBinding in the parameterless constructor binds against it
         /// before the model-taking constructor assigns its Model.
         /// </summary>
         public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
        /// <summary>
        /// Initializes a new instance of the <see cref="MercurialLoginHttpPage" /> class.
        /// </summary>
        public MercurialLoginHttpPage() {
            
            // Must come first: SetIcons, SetBinding and SetLayout all use controls that
            // InitializeComponent creates.
            InitializeComponent();
            SetIcons();
            SetBinding();
            SetLayout();
            edtProject.InitProjectValueManager();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MercurialLoginHttpPage" /> class.
        /// </summary>
        public MercurialLoginHttpPage(SourceControlConnectionInfo model) : this() {
            // Overwrites the caller's model in place, so whatever type and protocol it held, it
            // leaves as Mercurial over Http.
            model.SourceControlType = Common.SourceControl.Interfaces.Types.SCNativeType.Mercurial;
            model.Protocol = SourceControlConnectionProtocol.Http;
            ViewModel.Model = model;
        }

        #region Event handlers
        /// <summary>
        /// Handles the click on the test button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnTestButtonClicked(object sender, EventArgs e) {
            // On a missing or rejected field, Validate has already shown a message, so nothing
            // reaches the connection code.
            if (!Validate(true)) {
                return;
            }
            // Records the token right after the test, so later branch changes are compared against
            // the model as it was tested.
            IsRepositoryMapped = ConnectionSettings.OnTestClicked(ViewModel.Model);
            SelsaRen.SourceControl.Presentation.UI.Forms.LinkingWizardForm.RefreshToken = Common.SourceControl.UI.NewImplementation.LinkingWizard.ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        /// <summary>
        /// Handles the click on the select project button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ButtonPressedEventArgs" /> instance containing the event data.</param>
        private void OnSelectProjectClicked(object sender, ButtonPressedEventArgs e) {
            if (!Validate(true)) {
                return;
            }

            // A null result is treated as cancel and leaves the editor text and the model
            // unchanged.
            string project = ProjectSelector.ShowSelectProjectForm(ViewModel.Model, true, SelsaRen.SourceControl.Presentation.UI.Forms.LinkingWizardForm.RefreshToken);
            if (project == null) {
                return;
            }

            edtProject.Text = project;

            ViewModel.Model.RelativeProjectPath = project.StripRootSign();
            // Choosing a project counts as a mapped repository without a separate test.
            IsRepositoryMapped = true;
            SelsaRen.SourceControl.Presentation.UI.Forms.LinkingWizardForm.RefreshToken = Common.SourceControl.UI.NewImplementation.LinkingWizard.ProjectRefreshHelper.GetRefreshHash(ViewModel.Model);
        }

        private void OnBranchChanged(object sender, EventArgs e)
        {
            // When the model no longer matches the recorded token, the mapping is cleared so the
            // user must test or select a project again.
            var needToRefresh = ProjectRefreshHelper.NeedToRefresh(ViewModel.Model, SelsaRen.SourceControl.Presentation.UI.Forms.LinkingWizardForm.RefreshToken);
            if (needToRefresh)
              IsRepositoryMapped = false;
        }

        /// <summary>
        /// Handles the click on the refresh branches button.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnRefreshBranches(object sender, EventArgs e) {
            if (Validate(true)) {
                // Branch list is only reloaded when the repository and credentials pass Validate.
                cmbMercurialBranch.UpdateBranchesList(ViewModel.Model);
            }
        }
        #endregion

        #region Support methods
        /// <summary>
        /// Sets the binding.
        /// </summary>
        private void SetBinding() {
            var mvvmContext = MvvmExtensions.FluentApi<SourceControlInfoViewModel>(ViewModel, components);
            mvvmContext.SetBinding(edtUserName, c => c.EditValue, vm => vm.Model.Username, null, null);
            mvvmContext.SetBinding(edtPassword, c => c.EditValue, vm => vm.Model.Password, null, null);
            mvvmContext.SetBinding(edtRepository, c => c.EditValue, vm => vm.Model.RepositoryPath, null, null);
            mvvmContext.SetBinding(cmbMercurialBranch, c => c.EditValue, vm => vm.Model.ActiveBranch, null, null);
            // Model to editor adds the root lead via ConvertToRootLead; editor to model removes it
            // via ConvertToNoRoot.
            mvvmContext.SetBinding(edtProject, c => c.EditValue, vm => vm.Model.RelativeProjectPath, project => project.ConvertToRootLead(), project => project.ConvertToNoRoot());
            mvvmContext.SetBinding(chkStoreEncryptedPassword, c => c.Checked, vm => vm.Model.StoreEncryptedPassword);
        }

        /// <summary>
        /// Repository Type
        /// <returns>
        /// <see cref="RepositoryType" />
        /// </returns>
        /// </summary>
        public RepositoryType RepoType
        {
            get
            {
                // This page always reports a web repository, whatever URL is entered.
                return RepositoryType.Web;
            }
        }

        /// <summary>
        /// Sets the icons.
        /// </summary>
        private void SetIcons() {
            btnRefreshBranches.Image = Icons.RefreshButton.Small();
            btnTest.Image = Icons.Connection.Small();
            pbRepoTooltip.Image = Icons.HelpOutline.Small();
            // Index 0 is the ellipsis button the designer adds to edtProject.
            edtProject.Properties.Buttons[0].ImageOptions.Image = Icons.FolderLine.Small();
        }

        private void pbRepoTooltip_MouseHover(object sender, EventArgs e) {
            // Returns early unless the sender is a PictureEdit.
            if (!(sender is PictureEdit)) {
                return;
            }

            // A new SuperToolTip holding the HTTPS help text is built and assigned on every hover.
            SuperToolTip superTip = new SuperToolTip();
            ToolTipItem toolTipItem = new ToolTipItem();
            superTip.Items.Add(toolTipItem);
            toolTipItem.Text = GuiStrings.MERCURIAL_TOOLTIP_HTTPS;
            pbRepoTooltip.SuperTip = superTip;
        }

        /// <summary>
        /// Sets the position of the elements.
        /// </summary>
        private void SetLayout() {
            // Uses the primary screen's width, not the screen hosting this control. For example,
            // at 1920 the test row shrinks to 366x24 and 70x24; at 3800 or more the designer sizes
            // of 375x26 and 82x26 stay.
            var width = Screen.PrimaryScreen.Bounds.Width;
            if (width < 3800) {
                lciTest1.Size = new Size(366, 24);
                lciTest2.Size = new Size(70, 24);
            }
        }

        public bool Validate(bool silent = true) {
            if (string.IsNullOrEmpty(edtRepository.Text)) {

                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_SC_REPO_IS_SPECIFIED);
                return false;
            }
            // Both credentials are required; an empty username or an empty password alone fails.
            if (string.IsNullOrEmpty(edtUserName.Text) || string.IsNullOrEmpty(edtPassword.Text) ) {

                MetroMessage.Info(this, SelsaRen.SourceControl.Presentation.Properties.GUIStrings.MAKE_SURE_HTTPS_CREDENTIALS_ARE_SPECIFIED);
                return false;
            }

            // Checked only after repository and credentials are present. It is a case-sensitive
            // substring match on the repository text, so any path containing that host name in
            // lower case is refused.
            if (edtRepository.Text.Contains("bitbucket.org"))
            {
                MetroMessage.Info(this, GuiStrings.MERCURIAL_ON_BITBUCKET_NOT_SUPPORTED);
                return false;
            }

            return true;
        }

        #endregion
    }
}
