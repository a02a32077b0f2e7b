/*
 * Describes how to reach a SQL Server database and turns that description into a SqlClient
 * connection string. BuildConnectionString maps the stored settings onto a
 * SqlConnectionStringBuilder and resolves local aliases to the machine name. It adds credentials
 * only for the authentication modes that use them. For interactive Azure sign-in with UseProvider
 * set, it also registers ActiveDirectoryAuthProvider with SqlClient as a side effect.
 */
using System;
using System.Security.Principal;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using Microsoft.Data.SqlClient;

namespace SelsaRen.Common.MsSQL.Db
{
    public class MsSQLConnectionInfo : BaseConnectionInfo
    {
        public MsSQLConnectionInfo()
        {
        }

        public MsSQLConnectionInfo(string serverName,
                                   string dbName,
                                   bool trusted,
                                   string userName, 
                                   string password,
                                   SqlAuthenticationMethod authenticationMethod = SqlAuthenticationMethod.NotSpecified,
                                   bool storeEncryptedPassword = false,
                                   bool useAzureInteractiveProvider = true)
        {
            ServerName = serverName;
            Login = userName;
            Password = password;
            DatabaseName = dbName;
            TrustedConnection = trusted;
            AuthenticationMethod = authenticationMethod;
            StoreEncryptedPassword = storeEncryptedPassword;
            // The flag is written into the default AzureInteractive instance created by the
            // property initializer.
            AzureInteractive.UseProvider = useAzureInteractiveProvider;
        }

        public AzureInteractiveClient AzureInteractive { get; set; } = new AzureInteractiveClient();

        public SqlAuthenticationMethod AuthenticationMethod { get; set; }

        /// <summary>
        /// The connection name always reads back as ServerName, and assignments are ignored.
        /// </summary>
        public override string ConnectionName { get => this.ServerName; set { ; } }
        public string DisplayName => TrustedConnection ? WinAuthUserName : Login;

        public bool Pooling { get; set; } = true;

        public bool TrustedConnection { get; set; } = true;

        public static string WinAuthUserName => WindowsIdentity.GetCurrent().Name;

        public override string BuildConnectionString(bool removePassword = false)
        {
            var builder = new SqlConnectionStringBuilder()
            {
                ApplicationName = ProductInfo.Instance.ProductName,
                ConnectTimeout = (int)Timeout,
                Encrypt = Encrypt,
                InitialCatalog = DatabaseName,
                IntegratedSecurity = TrustedConnection,
                Pooling = Pooling,
                Authentication = AuthenticationMethod,
                TrustServerCertificate = TrustServerCertificate,
            };

            if (Environment.MachineName.Length > 0)
            {
                // "(local)" and "." become the machine name, compared without regard to case; if
                // the machine name is empty, the server name is used as given.
                if (string.Compare(ServerName, "(local)", StringComparison.OrdinalIgnoreCase) == 0 ||
                    string.Compare(ServerName, ".", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    builder.DataSource = Environment.MachineName;
                }
                else
                {
                    builder.DataSource = ServerName;
                }
            }
            else
            {
                builder.DataSource = ServerName;
            }

            // Credentials go in for SQL logins (not trusted and no method) and for Active
            // Directory password or interactive sign-in. Interactive sign-in gets the user id but
            // no password. With removePassword the literal "REMOVED" replaces the password.
            if ((!TrustedConnection && AuthenticationMethod == SqlAuthenticationMethod.NotSpecified) ||
                (AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryPassword ||
                 AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive))
            {
                builder.UserID = Login;
                if (AuthenticationMethod != SqlAuthenticationMethod.ActiveDirectoryInteractive)
                {
                    builder.Password = removePassword ? "REMOVED" : Password;
                }
            }

            if (AuthenticationMethod == SqlAuthenticationMethod.ActiveDirectoryInteractive && AzureInteractive.UseProvider)
            {
                var authProvider = new ActiveDirectoryAuthProvider(AzureInteractive.ClientId, AzureInteractive.RedirectUrl);
                // SetProvider is process-wide, so each call replaces the interactive provider for
                // every connection, and the client id and redirect URL from the most recent build
                // apply.
                SqlAuthenticationProvider.SetProvider(SqlAuthenticationMethod.ActiveDirectoryInteractive, authProvider);
            }

            return builder.ToString();
        }

        public override void CopyFrom(BaseConnectionInfo dbInfo)
        {
            base.CopyFrom(dbInfo);

            // An info object of another type has only its base fields copied.
            var sqlDbInfo = dbInfo as MsSQLConnectionInfo;
            if (sqlDbInfo == null)
            {
                return;
            }

            TrustedConnection = sqlDbInfo.TrustedConnection;
            Pooling = sqlDbInfo.Pooling;
            AuthenticationMethod = sqlDbInfo.AuthenticationMethod;
            // The AzureInteractive object is shared by reference, so later changes through either
            // instance show in both.
            AzureInteractive = sqlDbInfo.AzureInteractive;
        }
    }
}
