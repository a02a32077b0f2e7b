/*
 * Describes one source control link: which system it uses, the server and credentials, the
 * repository location, the local folders and the database flags. ConnectionString and
 * DatabaseForSysObjects have only getters here, so code that holds just this interface can read
 * them but cannot set them.
 */
namespace SelsaRen.Common.SC
{
    public interface ISCConnectionInfo
    {
        string SourceControlType { get; set; }

        bool TfsPolicyChecked { get; set; }

        string Server { get; set; }

        string UserName { get; set; }

        string KeyPairPath { get; set; }

        string Password { get; set; }

        string Passphrase { get; set; }

        string Repository { get; set; }
        string Branch { get; set; }

        string ProjectPath { get; set; }

        string Label { get; set; }

        bool StoreEncryptedPassword { get; set; }

        string AuxProjectPath { get; set; }

        bool IsNative { get; set; }

        DatabaseModel DatabaseModel { get; set; }

        RepositoryType RepositoryType { get; set; }

        string WorkingFolder { get; set; }

        string LastChangesFolder { get; set; }

        string SourceControlFolder { get; set; }

        string CustomScriptsFolderLocation { get; set; }

        string Depot { get; set; }

        string Workspace { get; set; }

        /// <summary>
        /// Get-only here; an implementor builds the value from the other settings rather than
        /// storing it.
        /// </summary>
        string ConnectionString { get; }

        string DatabaseForSysObjects { get; }

        bool IsAzure { get; set; }
        bool IsAmazon { get; set; }
    }
}
