// The linking wizard's working-folder view (the folder the scripts are kept in).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    public class WorkingFolderLoginControl : XtraUserControl, IValidatable
    {
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

        private readonly TextEdit edtRepository = new TextEdit { Dock = DockStyle.Top };

        public WorkingFolderLoginControl()
        {
            Controls.Add(edtRepository);
            edtRepository.TextChanged += (s, e) => ViewModel.Model.RepositoryPath = edtRepository.Text;
        }

        public WorkingFolderLoginControl(SourceControlConnectionInfo model) : this()
        {
            model.SourceControlType = SCNativeType.WorkingFolder;
            ViewModel.Model = model;
            edtRepository.Text = model.RepositoryPath;
        }

        public bool Validate(bool silent = true)
        {
            return !string.IsNullOrEmpty(edtRepository.Text);
        }
    }
}
