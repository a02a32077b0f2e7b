namespace SelsaRen.Common.Db
{
    /// <summary>
    /// Settings of one stored connection; each server kind builds its own connection string.
    /// </summary>
    public abstract class BaseConnectionInfo : IBaseDatabaseInfo
    {
        private const uint DEFAULT_COMMAND_TIMEOUT = 7200;
        private const uint DEFAULT_TIMEOUT = 15;

        public abstract string ConnectionName { get; set; }

        public string ConnectionString => BuildConnectionString();

        public string DatabaseName { get; set; } = string.Empty;

        public bool Encrypt { get; set; }

        public uint ExecutionTimeout { get; set; } = DEFAULT_COMMAND_TIMEOUT;

        int IBaseDatabaseInfo.ExecutionTimeout { get => (int)ExecutionTimeout; set => ExecutionTimeout = (uint)value; }

        public string Login { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string ServerName { get; set; } = string.Empty;

        public bool StoreEncryptedPassword { get; set; }

        public uint Timeout { get; set; } = DEFAULT_TIMEOUT;

        public bool TrustServerCertificate { get; set; }

        public abstract string BuildConnectionString(bool removePassword = false);

        /// <summary>
        /// Copies the settings every connection kind has; a null source leaves them as they are.
        /// </summary>
        public virtual void CopyFrom(BaseConnectionInfo dbInfo)
        {
            if (dbInfo == null)
            {
                return;
            }

            ServerName = dbInfo.ServerName;
            DatabaseName = dbInfo.DatabaseName;
            Login = dbInfo.Login;
            Password = dbInfo.Password;
            StoreEncryptedPassword = dbInfo.StoreEncryptedPassword;
            Timeout = dbInfo.Timeout;
            ExecutionTimeout = dbInfo.ExecutionTimeout;
            Encrypt = dbInfo.Encrypt;
            TrustServerCertificate = dbInfo.TrustServerCertificate;
        }
    }
}
