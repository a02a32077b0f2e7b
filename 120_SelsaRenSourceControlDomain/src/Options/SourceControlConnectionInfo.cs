using System.IO;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// The source-control side of a link: the repository, its credentials and the local working copy.
    /// </summary>
    public class SourceControlConnectionInfo
    {
        public SCNativeType SourceControlType { get; set; }

        public SourceControlConnectionProtocol Protocol { get; set; }

        public string RepositoryPath { get; set; }

        public string NetworkRepositoryPath { get; set; }

        public string RelativeProjectPath { get; set; }

        public string LocalRootPath { get; set; }

        public string LocalProjectPath => Path.Combine(LocalRootPath ?? string.Empty, RelativeProjectPath ?? string.Empty);

        public string ActiveBranch { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public bool StoreEncryptedPassword { get; set; }

        public string Host { get; set; }

        public string Depot { get; set; }

        public string Workspace { get; set; }

        public string Passphrase { get; set; }

        public string KeyPairPath { get; set; }

        public bool CheckInPolicy { get; set; }
    }
}
