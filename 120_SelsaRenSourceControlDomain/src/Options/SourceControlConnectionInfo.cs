using System.IO;
using SelsaRen.Common.SC;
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

        public bool UseWindowsAuth { get; set; }

        public SourceControlModel SourceControlModel => SourceControlType == SCNativeType.GIT || SourceControlType == SCNativeType.Mercurial || SourceControlType == SCNativeType.AzureDevOpsWithGit
            ? SourceControlModel.Distributed : SourceControlModel.Server;

        /// <summary>
        /// The built drivers' connection settings for this link (SourceControlDriver.Driver): the
        /// reverse of OptionsConverter's old-to-new conversion.
        /// </summary>
        public static implicit operator ScConnectionInfo(SourceControlConnectionInfo info)
        {
            var scInfo = new ScConnectionInfo
            {
                UserName = info.Username,
                Password = info.Password,
                StoreEncryptedPassword = info.StoreEncryptedPassword,
                Branch = info.ActiveBranch,
                TfsPolicyChecked = info.CheckInPolicy,
                Depot = info.Depot,
                Workspace = info.Workspace,
                Passphrase = info.Passphrase,
                KeyPairPath = info.KeyPairPath,
                WorkingFolder = info.LocalRootPath,
                RepositoryType = info.Protocol == SourceControlConnectionProtocol.File ? RepositoryType.File
                    : info.Protocol == SourceControlConnectionProtocol.Ssh ? RepositoryType.Ssh : RepositoryType.Web
            };
            switch (info.SourceControlType)
            {
                case SCNativeType.SVN:
                    scInfo.SourceControlType = "Subversion";
                    scInfo.Server = info.RepositoryPath;
                    scInfo.Repository = info.RelativeProjectPath;
                    break;
                case SCNativeType.Perforce:
                    scInfo.SourceControlType = "Perforce";
                    scInfo.Server = info.Host;
                    scInfo.ProjectPath = info.RelativeProjectPath;
                    break;
                case SCNativeType.WorkingFolder:
                    scInfo.SourceControlType = SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName;
                    scInfo.Repository = info.RepositoryPath;
                    scInfo.ProjectPath = info.RelativeProjectPath;
                    break;
                default:
                    scInfo.SourceControlType = info.SourceControlType == SCNativeType.GIT ? "Git"
                        : info.SourceControlType == SCNativeType.Mercurial ? "Mercurial" : "Team Foundation Server";
                    scInfo.Server = info.RepositoryPath;
                    scInfo.ProjectPath = info.RelativeProjectPath;
                    break;
            }
            return scInfo;
        }
    }
}
