using System.IO;
using NGit.Transport;
using Host = NGit.Transport.OpenSshConfig.Host;

namespace SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations
{
    /// <summary>
    /// Signs in over SSH with a private key file and its passphrase.
    /// </summary>
    class GitSessionFactorySSHCredentials : GitSessionFactoryDefaultCredentials
    {
        private string m_keyPairPath;

        public string Passphrase { get; set; }

        /// <summary>
        /// Path of the private key file; a missing file is refused.
        /// </summary>
        public string KeyPairPath
        {
            get { return m_keyPairPath; }
            set
            {
                if (!File.Exists(value))
                {
                    throw new KeyPairNotFoundException(value);
                }
                m_keyPairPath = value;
            }
        }

        protected override void Configure(Host hc, NSch.Session session)
        {
            var jsch = GetJSch(hc, NGit.Util.FS.DETECTED);
            jsch.RemoveAllIdentity();
            jsch.AddIdentity(KeyPairPath, Passphrase);
        }
    }
}
