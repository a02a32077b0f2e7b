/*
 * Holds the authentication mode, login, encryption flag, timeouts and pooling choice used to
 * connect to SQL Server, with a copy constructor that duplicates them.
 */
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class SqlConnectionParams : EncryptedSerializer<SqlConnectionParams>
    {

        public const int DEFAULT_EXECUTION_TIMEOUT = 7200;
        public const int DEFAULT_TIMEOUT = 10;

        /// <summary>
        /// Timeouts start at the class defaults and pooling is on. The login is wrapped in a new
        /// LoginInfo that copies its name and password, so a null impersonationInfo yields an empty
        /// login rather than null.
        /// </summary>
        public SqlConnectionParams(SqlServerAuthenticationEnum auth, LoginInfo impersonationInfo)
        {
            AuthenticationEnum = auth;
            LoginInfo = new LoginInfo(impersonationInfo);
            Timeout = DEFAULT_TIMEOUT;
            ExecutionTimeout = DEFAULT_EXECUTION_TIMEOUT;
            Pooling = true;
        }

        /// <summary>
        /// Copies the auth mode, timeouts and Encrypt, and gets its own LoginInfo through the
        /// chained constructor, so the copy shares no login object with the source. Pooling is set
        /// to true whatever the source held.
        /// </summary>
        public SqlConnectionParams(SqlConnectionParams sqlConnectionParams) : this(sqlConnectionParams.AuthenticationEnum, sqlConnectionParams.LoginInfo)
        {
            Timeout = sqlConnectionParams.Timeout;
            ExecutionTimeout = sqlConnectionParams.ExecutionTimeout;
            Pooling = true;
            Encrypt = sqlConnectionParams.Encrypt;
        }

        #region Properties

        [DataMember(EmitDefaultValue = false)]
        public SqlServerAuthenticationEnum AuthenticationEnum { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool Encrypt { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public uint ExecutionTimeout { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public LoginInfo LoginInfo { get; set; }

        /// <summary>
        /// Unlike the other members, Pooling is written even when it is false.
        /// </summary>
        [DataMember(EmitDefaultValue = true)]
        public bool Pooling { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public uint Timeout { get; set; }


        #endregion Properties
    }
}
