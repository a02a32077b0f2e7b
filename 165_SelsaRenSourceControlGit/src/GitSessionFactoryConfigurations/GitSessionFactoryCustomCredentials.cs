using NGit.Transport;
using Host = NGit.Transport.OpenSshConfig.Host;

namespace SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations
{
    /// <summary>
    /// Hands the login and password to every remote that asks for them (HTTP and local remotes).
    /// </summary>
    class GitSessionFactoryCustomCredentials : GitSessionFactoryDefaultCredentials
    {
        public GitSessionFactoryCustomCredentials(string login, string password)
        {
            CredentialsProvider.SetDefault(new UsernamePasswordCredentialsProvider(login, password));
        }

        protected override void Configure(Host hc, NSch.Session session)
        {
        }
    }
}
