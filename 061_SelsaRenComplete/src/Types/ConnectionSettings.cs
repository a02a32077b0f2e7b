/*
 * Holds the settings for one SQL Server connection and turns them into an ADO.NET connection
 * string through SqlConnectionStringBuilder. ConnectionString rebuilds the string from the current
 * field values on each read, so any setter takes effect on the next read.
 */
using System.Data.SqlClient;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Types
{
    public class ConnectionSettings
    {
        /// <summary>
        /// True only when both the server name and the database are null or empty; a login or
        /// password alone does not count.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(m_serverName) && string.IsNullOrEmpty(m_database); }
        }

        public string ServerName
        {
            get { return m_serverName; }
            set { m_serverName = value; }
        }

        public string Database
        {
            get { return m_database; }
            set { m_database = value; }
        }

        public AuthenticationType AuthenticationType
        {
            get { return m_authenticationType; }
            set { m_authenticationType = value; }
        }

        public string Login
        {
            get { return m_login; }
            set { m_login = value; }
        }

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        /// <summary>
        /// Not used when building ConnectionString.
        /// </summary>
        public bool StorePassword { get; set; }

        public string ConnectionString
        {
            get
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = m_serverName;
                builder.InitialCatalog = m_database;
                // Windows authentication sets integrated security, and only SqlLogin adds the user
                // ID and password, so any other authentication value leaves all three out.
                builder.IntegratedSecurity = m_authenticationType == AuthenticationType.Windows;
                if (m_authenticationType == AuthenticationType.SqlLogin)
                {
                    builder.UserID = m_login;
                    builder.Password = m_password;
                }
                builder.Pooling = m_pooling;
                builder.Encrypt = m_encrypt;
                // The unsigned timeout is cast to the builder's int property; with the default of
                // 15, the string carries a 15-second connect timeout.
                builder.ConnectTimeout = (int)m_connectionTimeout;

                return builder.ToString();
            }
        }

        public bool Pooling
        {
            get { return m_pooling; }
            set { m_pooling = value; }
        }

        public bool Encrypt
        {
            get { return m_encrypt; }
            set { m_encrypt = value; }
        }

        [System.CLSCompliant(false)]
        public uint ConnectionTimeout
        {
            get { return m_connectionTimeout; }
            set { m_connectionTimeout = value; }
        }

        /// <summary>
        /// Kept separately; it is not part of the connection string.
        /// </summary>
        public int ExecutionTimeout { get; set; }

        AuthenticationType m_authenticationType;
        string m_serverName = string.Empty;
        string m_database = string.Empty;
        string m_login = string.Empty;
        string m_password = string.Empty;
        /// <summary>
        /// Defaults are pooling on, encryption off and a 15-second connect timeout.
        /// </summary>
        bool m_pooling = true;
        bool m_encrypt = false;
        uint m_connectionTimeout = 15;
    }

}
