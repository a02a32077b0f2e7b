/*
 * Exposes a SetupParameters object to a DevExpress MVVM view and lets callers tell the view when
 * it should re-read it.
 */
using SelsaRen.Common.SourceControl.UI.NewImplementation;
using DevExpress.Mvvm;

namespace SelsaRen.SourceControl.Presentation.UI.LinkingWizard
{
    public class LinkingWizardViewModel:ViewModelBase
    {
        public LinkingWizardViewModel(SetupParameters linkDatabaseModel)
        {
            Model = linkDatabaseModel;
        }
        
        public SetupParameters Model { get; set; }

        public void Refresh()
        {
            // Raises a change notification for Model without replacing it, so views bound to Model
            // read it again after its contents change in place.
            RaisePropertyChanged(()=>Model);
        }
    }
}
