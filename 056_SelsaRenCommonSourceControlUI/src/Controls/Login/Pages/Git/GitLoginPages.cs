using SelsaRen.Common.SC;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Git
{
    /// <summary>
    /// The Git login page for a repository reached over HTTP(S).
    /// </summary>
    internal class GitLoginHttpPage : CredentialsLoginPage
    {
        public GitLoginHttpPage() : base(true)
        {
        }

        internal ComboBoxEdit cmbGitBranch => cmbBranch;

        public override RepositoryType RepoType => RepositoryType.Web;
    }

    /// <summary>
    /// The Git login page for a repository reached over a file path.
    /// </summary>
    internal class GitLoginFilePage : CredentialsLoginPage
    {
        public GitLoginFilePage() : base(true)
        {
        }

        internal ComboBoxEdit cmbGitBranch => cmbBranch;

        public override RepositoryType RepoType => RepositoryType.File;
    }
}
