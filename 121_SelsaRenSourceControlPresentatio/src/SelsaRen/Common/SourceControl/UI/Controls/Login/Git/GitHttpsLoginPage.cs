// The Git login view's HTTPS page (repository, credentials).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Git
{
    public class GitHttpsLoginPage : NewImplementation.LinkingWizard.Controls.Login.BaseControl, IValidatable
    {
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

        private readonly TextEdit edtRepository = new TextEdit { Dock = DockStyle.Top };
        private readonly TextEdit edtUserName = new TextEdit { Dock = DockStyle.Top };
        private readonly TextEdit edtPassword = new TextEdit { Dock = DockStyle.Top, UseSystemPasswordChar = true };

        public GitHttpsLoginPage()
        {
            Controls.AddRange(new Control[] { edtPassword, edtUserName, edtRepository });
            edtRepository.TextChanged += (s, e) => ViewModel.Model.RepositoryPath = edtRepository.Text;
            edtUserName.TextChanged += (s, e) => ViewModel.Model.Username = edtUserName.Text;
            edtPassword.TextChanged += (s, e) => ViewModel.Model.Password = edtPassword.Text;
        }

        public bool FinishButtonClicked { get; set; }

        public bool Validate(bool silent = true)
        {
            return !string.IsNullOrEmpty(edtRepository.Text);
        }
    }
}
