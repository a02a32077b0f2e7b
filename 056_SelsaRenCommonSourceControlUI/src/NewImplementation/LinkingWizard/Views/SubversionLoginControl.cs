/*
 * Hosts two Subversion login pages, HTTP(S) and File, in a tab pane and keeps ViewModel.Model
 * pointed at the selected tab's model, stamping its protocol. The model constructor marks the
 * connection as SVN, gives each page a protocol-specific model, then syncs once. Validation goes
 * to whichever page is selected.
 */
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Extensions;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Validation;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    public partial class SubversionLoginControl : XtraUserControl, IValidatable
    {
        public SubversionLoginControl()
        {
            InitializeComponent();

            // Subscribed after InitializeComponent, so the designer's initial selection of
            // tabHttps raises nothing here.
            tabPane1.SelectedPageChanged += OnLoginMethodChanged;
        }

        public SubversionLoginControl(SourceControlConnectionInfo model): this()
        {
            // Set on the passed model before FillSpecific builds each page's model from it.
            model.SourceControlType = SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType.SVN;

            subversionLoginHttpPage1.ViewModel.Model = model.FillSpecific(SourceControlConnectionProtocol.Http);
            subversionLoginFilePage1.ViewModel.Model = model.FillSpecific(SourceControlConnectionProtocol.File);
            
            // No page change has happened yet, so the sync runs directly; the handler ignores its
            // arguments, so nulls are fine.
            OnLoginMethodChanged(null, null);
        }

        private void OnLoginMethodChanged(object sender, SelectedPageChangedEventArgs args)
        {
            if (tabPane1.SelectedPage == tabHttps)
            {
                ViewModel.Model = subversionLoginHttpPage1.ViewModel.Model;
                ViewModel.Model.Protocol = SourceControlConnectionProtocol.Http;
            }
            else
            {
                ViewModel.Model = subversionLoginFilePage1.ViewModel.Model;
                ViewModel.Model.Protocol = SourceControlConnectionProtocol.File;
            }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this is non-null when the handler
        /// first runs.
        /// </summary>
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();
        
        public bool Validate(bool silent = true)
        {
            if (tabPane1.SelectedPage == tabHttps)
            {
                // The silent argument is passed on to the selected page.
                return subversionLoginHttpPage1.Validate(silent);
            }
            
            if (tabPane1.SelectedPage == tabFile)
            {
                return subversionLoginFilePage1.Validate(silent);
            }

            // Reached only when neither tab is selected, which counts as valid.
            return true;
        }
    }
}
