/*
 * Describes a connection to one SQL Server instance through its address, database, connection
 * parameters and an optional connection string, and defines equality by instance address alone.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.Shared.Info
{
    /// <summary>
    /// Represents the connection to a specific SQL Server instance.
    /// <see href="http://www.connectionstrings.com/sql-server-2008"/>
    /// </summary>
    [DataContract]
    public class SqlConnectionInfo : EncryptedSerializer<SqlConnectionInfo>, IEquatable<SqlConnectionInfo>
    {
        public SqlConnectionInfo()
        {

        }

        /// <summary>
        /// Only the address is required; the database and parameters may be null and are stored as
        /// given.
        /// </summary>
        public SqlConnectionInfo(SqlInstanceAddressInfo instanceAddress, string database, SqlConnectionParams sqlParameters)
        {
            if (instanceAddress == null)
            {
                throw new ArgumentException(Resources.InstanceAddressCannotBeNull);
            }

            InstanceAddress = instanceAddress;
            Database = database;
            SqlParameters = sqlParameters;
        }

        #region Properties

        [DataMember(EmitDefaultValue = false)]
        public SqlInstanceAddressInfo InstanceAddress { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlConnectionParams SqlParameters { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Database { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ConnectionString { get; set; }

        #endregion Properties

        /// <summary>
        /// Connections to the same instance count as equal even when their databases, parameters or
        /// connection strings differ. other must be non-null and InstanceAddress must be set.
        /// </summary>
        public bool Equals(SqlConnectionInfo other)
        {
            return InstanceAddress.Equals(other.InstanceAddress);
        }
    }
}
