// The view model of a linking wizard login view or page, the link's source control connection that its fields are bound
// to.
using DevExpress.Mvvm;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels
{
    public class SourceControlInfoViewModel : ViewModelBase
    {
        public SourceControlConnectionInfo Model { get; set; } = new SourceControlConnectionInfo();
    }
}
