using System.Data.SqlClient;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// The connection dialog's SQL Server editor: 028's editor with the members the dialog reads and sets in the
    /// names of a newer editor (Windows logon, login, stored password, timeout and the connection string on the
    /// editor's own fields). 028's editor offers no Azure sign-in, snapshot or backup source: those members only keep
    /// the values the dialog gives them.
    /// </summary>
    internal class ConnectionDialogEditor : SqlServerDatasourceEditor
    {
        public bool AzureAuthenticationEnabled { get; set; }

        public bool AzureInteractiveAuthenticationEnabled { get; set; }

        public SqlAuthenticationMethod AuthenticationMethod { get; set; }

        public string[] BackupFiles { get; set; }

        public bool MvoCheck { get; set; }

        public bool ShowBrowseLink { get; set; }

        public string SnapshotFilename { get; set; }

        public bool TrustedConnection
        {
            get { return IntergratedSecurity; }
            set { IntergratedSecurity = value; }
        }

        public string Login
        {
            get { return UserName; }
            set { UserName = value; }
        }

        public bool StoreEncryptedPassword
        {
            get { return RememberPassword; }
            set { RememberPassword = value; }
        }

        public uint Timeout
        {
            get { return (uint)ConnectionTimeout; }
            set { ConnectionTimeout = (int)value; }
        }

        public string ConnectionString
        {
            get
            {
                var builder = new SqlConnectionStringBuilder
                {
                    DataSource = ServerName ?? string.Empty,
                    InitialCatalog = DatabaseName ?? string.Empty,
                    IntegratedSecurity = IntergratedSecurity,
                    Encrypt = Encrypt,
                    Pooling = Pooling,
                    ConnectTimeout = ConnectionTimeout
                };
                if (!IntergratedSecurity)
                {
                    builder.UserID = UserName ?? string.Empty;
                    builder.Password = Password ?? string.Empty;
                }
                return builder.ConnectionString;
            }
        }

        /// <summary>
        /// 028's editor has no Azure sign-in options to show.
        /// </summary>
        public bool ShowAzureSqlConnectionOptionsForm()
        {
            return false;
        }
    }
}
