// The linking wizard's TFS login view (server collection, credentials, project).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.ViewModels;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Views
{
    public class TeamFSLoginControl : XtraUserControl, IValidatable
    {
        public SourceControlInfoViewModel ViewModel = new SourceControlInfoViewModel();

        private readonly TextEdit edtRepository = new TextEdit { Dock = DockStyle.Top };
        private readonly TextEdit edtUserName = new TextEdit { Dock = DockStyle.Top };
        private readonly TextEdit edtPassword = new TextEdit { Dock = DockStyle.Top, UseSystemPasswordChar = true };
        private readonly TextEdit edtProject = new TextEdit { Dock = DockStyle.Top };

        public TeamFSLoginControl()
        {
            Controls.AddRange(new Control[] { edtProject, edtPassword, edtUserName, edtRepository });
            edtRepository.TextChanged += (s, e) => ViewModel.Model.RepositoryPath = edtRepository.Text;
            edtUserName.TextChanged += (s, e) => ViewModel.Model.Username = edtUserName.Text;
            edtPassword.TextChanged += (s, e) => ViewModel.Model.Password = edtPassword.Text;
            edtProject.TextChanged += (s, e) => ViewModel.Model.RelativeProjectPath = edtProject.Text;
        }

        public TeamFSLoginControl(SourceControlConnectionInfo model) : this()
        {
            model.SourceControlType = SCNativeType.TFS;
            ViewModel.Model = model;
            edtRepository.Text = model.RepositoryPath;
            edtUserName.Text = model.Username;
            edtPassword.Text = model.Password;
            edtProject.Text = model.RelativeProjectPath;
        }

        public bool Validate(bool silent = true)
        {
            return !string.IsNullOrEmpty(edtRepository.Text);
        }
    }
}
