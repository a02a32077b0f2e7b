/*
 * Declares a contract for login pages that report their RepositoryType through RepoType.
 */
using SelsaRen.Common.SC;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login.Pages
{
    public interface ILoginPage
    {
        RepositoryType RepoType { get; }
    }
}
