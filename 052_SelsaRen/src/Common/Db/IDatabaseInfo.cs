using System.Data.SqlClient;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// A SQL Server session: a live database, a snapshot file or a set of backup files.
    /// </summary>
    public interface IDatabaseInfo : IBaseDatabaseInfo
    {
        string SnapshotFilename { get; set; }

        bool TrustedConnection { get; set; }

        bool StoreEncryptedPassword { get; set; }

        bool Pooling { get; set; }

        bool Encrypt { get; set; }

        uint Timeout { get; set; }

        DataSourceType SourceType { get; set; }

        string[] BackupFiles { get; set; }

        SqlAuthenticationMethod AuthenticationMethod { get; set; }

        AzureInteractiveClient AzureInteractive { get; set; }

        void Clone(IDatabaseInfo dbInfo);
    }
}
