using SelsaRen.Common.SC;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Subversion
{
    /// <summary>
    /// The Subversion login page for a repository reached over HTTP(S).
    /// </summary>
    internal class SubversionLoginHttpPage : CredentialsLoginPage
    {
        public SubversionLoginHttpPage() : base(false)
        {
        }

        public override RepositoryType RepoType => RepositoryType.Web;
    }

    /// <summary>
    /// The Subversion login page for a repository reached over a file path.
    /// </summary>
    internal class SubversionLoginFilePage : CredentialsLoginPage
    {
        public SubversionLoginFilePage() : base(false)
        {
        }

        public override RepositoryType RepoType => RepositoryType.File;
    }
}
