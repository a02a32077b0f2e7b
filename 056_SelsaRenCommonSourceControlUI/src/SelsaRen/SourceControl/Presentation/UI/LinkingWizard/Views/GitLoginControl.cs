/*
 * Hosts three Git login pages (HTTP(S), SSH, File) on tabs and keeps the shared ViewModel and
 * ActiveLoginControl pointed at the page on the selected tab. The model constructor marks the
 * connection info as Git and gives each page a protocol-specific model through FillSpecific. It
 * then syncs to the tab that is selected at start. Validation is delegated to whichever page is
 * selected.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.UI.LinkingWizard.Views
{
    public partial class GitLoginControl : DevExpress.XtraEditors.XtraUserControl, IValidatable
    {
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

        public GitLoginControl()
        {
            InitializeComponent();

            this.tabPanel1.SelectedPageChanged += OnLoginMethodChanged;
        }

        public GitLoginControl(SourceControlConnectionInfo model) : this()
        {
            SetModelGitSpecifics(model);
            // The designer selects the HTTP(S) tab before the handler is subscribed, so the event
            // never fired for that first page. This call syncs ViewModel with it by hand.
            OnLoginMethodChanged(null, null);
        }

        private void SetModelGitSpecifics(SourceControlConnectionInfo sourceControlConnectionInfo)
        {
            sourceControlConnectionInfo.SourceControlType = Common.SourceControl.Interfaces.Types.SCNativeType.GIT;

            // A null or empty branch becomes "master", so ActiveBranch "" ends up as "master". Any
            // other value is kept.
            if (string.IsNullOrEmpty(sourceControlConnectionInfo.ActiveBranch))
            {
                sourceControlConnectionInfo.ActiveBranch = "master";
            }

            // Each page gets its own model built from the same connection info, one for each
            // protocol.
            this.gitHttpsLoginPage1.ViewModel.Model =
                sourceControlConnectionInfo.FillSpecific(SourceControlConnectionProtocol.Http);

            this.gitLoginSshPage1.ViewModel.Model =
                sourceControlConnectionInfo.FillSpecific(SourceControlConnectionProtocol.Ssh);

            this.gitLoginFilePage1.ViewModel.Model =
                sourceControlConnectionInfo.FillSpecific(SourceControlConnectionProtocol.File);
        }


        /// <summary>
        /// Points the shared ViewModel at the selected page's model, sets its Protocol to match the
        /// tab, and records that page as ActiveLoginControl. Any page that is neither HTTP(S) nor
        /// File is treated as SSH.
        /// </summary>
        private void OnLoginMethodChanged(object sender, DevExpress.XtraBars.Navigation.SelectedPageChangedEventArgs args)
        {
            if (tabPanel1.SelectedPage == tabHttps)
            {
                ViewModel.Model = gitHttpsLoginPage1.ViewModel.Model;

                ViewModel.Model.Protocol = SourceControlConnectionProtocol.Http;

                ActiveLoginControl = gitHttpsLoginPage1;
            }
            else if (args.Page == tabFile)
            {
                ViewModel.Model = gitLoginFilePage1.ViewModel.Model;

                ViewModel.Model.Protocol = SourceControlConnectionProtocol.File;

                ActiveLoginControl = gitLoginFilePage1;
            }
            else
            {
                ViewModel.Model = gitLoginSshPage1.ViewModel.Model;

                ViewModel.Model.Protocol = SourceControlConnectionProtocol.Ssh;

                ActiveLoginControl = gitLoginSshPage1;
            }
        }

        public SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl ActiveLoginControl { get; set; }

        /// <summary>
        /// Only the selected tab's page is validated, and each call passes true to it. If none of
        /// the three tabs is selected, the result is true.
        /// </summary>
        public bool Validate(bool silent = true)
        {
            if (tabPanel1.SelectedPage == tabHttps)
            {
                return this.gitHttpsLoginPage1.Validate(true);
            }

            if (tabPanel1.SelectedPage == tabSSH)
            {
                return this.gitLoginSshPage1.Validate(true);
            }

            return tabPanel1.SelectedPage != tabFile || this.gitLoginFilePage1.Validate(true);
        }
    }
}
