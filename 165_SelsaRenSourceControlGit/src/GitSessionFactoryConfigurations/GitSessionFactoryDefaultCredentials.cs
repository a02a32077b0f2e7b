/*
 * Abstract base for SSH session factories configured through JSch; its Configure override leaves
 * every session unchanged unless a subclass overrides it again.
 */
using NGit.Transport;
using NGit.Util;
using NSch;
using Sharpen;
using Host = NGit.Transport.OpenSshConfig.Host;

namespace SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations
{
    abstract class GitSessionFactoryDefaultCredentials : JschConfigSessionFactory
    {
        protected override void Configure(Host hc, Session session)
        {
        }
    }
}
