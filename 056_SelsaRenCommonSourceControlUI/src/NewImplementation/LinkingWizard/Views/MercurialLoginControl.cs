/*
 * Hosts three Mercurial login pages (HTTP(S), SSH and File) in a tab pane and exposes the one on
 * the selected tab. Building the control from a connection model forces the type to Mercurial,
 * defaults an empty branch to "default", and gives each page its own protocol-specific model built
 * from it. Switching tabs points ViewModel.Model at that page's model, sets the protocol on it and
 * updates ActiveLoginControl. Validate delegates to the page on the selected tab.
 */
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    public partial class MercurialLoginControl : XtraUserControl, IValidatable
    {
        /// <summary>
        /// Its Model is replaced on every tab change, so a reference taken earlier still points to
        /// the previous page's model.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
        public BaseControl ActiveLoginControl { get; set; }

        public MercurialLoginControl()
        {
            InitializeComponent();

            // The handler is subscribed after InitializeComponent, so the designer's initial page
            // selection is not handled here.
            tabPane1.SelectedPageChanged += OnLoginMethodChanged;
        }

        public MercurialLoginControl(SourceControlConnectionInfo model) : this()
        {
            SetModelMercurialSpecifics(model);

            // Called directly to sync the view model with the initial tab. With null arguments
            // this relies on the designer selecting the HTTP tab, because that branch does not
            // read args.
            OnLoginMethodChanged(null, null);
        }

        private void SetModelMercurialSpecifics(SourceControlConnectionInfo model)
        {
            model.SourceControlType = SCNativeType.Mercurial;

            if (string.IsNullOrEmpty(model.ActiveBranch))
            {
                model.ActiveBranch = "default";
            }

            mercurialLoginHttpPage1.ViewModel.Model = model.FillSpecific(SourceControlConnectionProtocol.Http);
            mercurialLoginSshPage1.ViewModel.Model = model.FillSpecific(SourceControlConnectionProtocol.Ssh);
            mercurialLoginFilePage1.ViewModel.Model = model.FillSpecific(SourceControlConnectionProtocol.File);
        }

        private void OnLoginMethodChanged(object sender, SelectedPageChangedEventArgs args)
        {
            if (tabPane1.SelectedPage == tabHttps)
            {
                ViewModel.Model = mercurialLoginHttpPage1.ViewModel.Model;
                ViewModel.Model.Protocol = SourceControlConnectionProtocol.Http;

                ActiveLoginControl = mercurialLoginHttpPage1;
            }
            else if (args.Page == tabFile)
            {
                ViewModel.Model = mercurialLoginFilePage1.ViewModel.Model;
                ViewModel.Model.Protocol = SourceControlConnectionProtocol.File;

                ActiveLoginControl = mercurialLoginFilePage1;
            }
            else
            {
                ViewModel.Model = mercurialLoginSshPage1.ViewModel.Model;
                ViewModel.Model.Protocol = SourceControlConnectionProtocol.Ssh;

                ActiveLoginControl = mercurialLoginSshPage1;
            }
        }

        public bool Validate(bool silent = true)
        {
            if (tabPane1.SelectedPage == tabHttps)
            {
                return mercurialLoginHttpPage1.Validate();
            }

            if (tabPane1.SelectedPage == tabSsh)
            {
                return mercurialLoginSshPage1.Validate();
            }

            // Any other selected page counts as valid.
            return tabPane1.SelectedPage == tabFile ? mercurialLoginFilePage1.Validate() : true;
        }
    }
}
