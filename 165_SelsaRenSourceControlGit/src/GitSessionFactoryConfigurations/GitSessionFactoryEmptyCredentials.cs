/*
 * Sets up SSH sessions with no credentials: the constructor installs an empty username and
 * password as the default provider, and Configure removes all identities.
 */
using NGit.Transport;
using Host = NGit.Transport.OpenSshConfig.Host;

namespace SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations
{
    class GitSessionFactoryEmptyCredentials : GitSessionFactoryDefaultCredentials
    {
        public GitSessionFactoryEmptyCredentials()
        {
            // SetDefault is static, so this default applies beyond this factory instance.
            CredentialsProvider.SetDefault(new UsernamePasswordCredentialsProvider(string.Empty, string.Empty));
        }

        protected override void Configure(Host hc, NSch.Session session)
        {
            var defaultJSch = GetJSch(hc, NGit.Util.FS.DETECTED);
            // Removes every identity from the JSch instance for this host, so no key pair is
            // offered.
            defaultJSch.RemoveAllIdentity();
        }
    }
}
