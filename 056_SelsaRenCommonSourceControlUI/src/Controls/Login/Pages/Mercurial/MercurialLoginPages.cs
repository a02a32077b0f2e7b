using SelsaRen.Common.SC;
using DevExpress.XtraEditors;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Mercurial
{
    /// <summary>
    /// The Mercurial login page for a repository reached over HTTP(S).
    /// </summary>
    internal class MercurialLoginHttpPage : CredentialsLoginPage
    {
        public MercurialLoginHttpPage() : base(true)
        {
        }

        internal ComboBoxEdit cmbMercurialBranch => cmbBranch;

        public override RepositoryType RepoType => RepositoryType.Web;
    }

    /// <summary>
    /// The Mercurial login page for a repository reached over a file path.
    /// </summary>
    internal class MercurialLoginFilePage : CredentialsLoginPage
    {
        public MercurialLoginFilePage() : base(true)
        {
        }

        internal ComboBoxEdit cmbMercurialBranch => cmbBranch;

        public override RepositoryType RepoType => RepositoryType.File;
    }
}
