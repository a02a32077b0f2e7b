using System;
using System.Data.SqlClient;
using System.Reflection;

namespace SelsaRen.Audit
{
    /// <summary>
    /// The fully qualified name of an instance: the host name and the SQL instance name, and the
    /// cluster name when the instance is reached through a cluster.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class InstanceName
    {
        public const string DEFAULT_INSTANCE_NAME = "MSSQLSERVER";

        public InstanceName()
        {
        }

        public InstanceName(string fullInstanceName, string clusterName = null)
        {
            if (fullInstanceName == null)
                throw new ArgumentNullException("fullInstanceName");

            string[] parts = fullInstanceName.Split('\\');
            if (parts.Length > 2)
                throw new ArgumentException(string.Format("Can't split \"{0}\" to server and instance name.", fullInstanceName));

            string hostName = parts[0];
            if (hostName == "." || hostName.Equals("(local)", StringComparison.OrdinalIgnoreCase))
                hostName = Environment.MachineName;

            string sqlInstanceName = parts.Length == 2 ? parts[1] : null;
            // null stands for the default instance
            if (sqlInstanceName != null && sqlInstanceName.Equals(DEFAULT_INSTANCE_NAME, StringComparison.InvariantCultureIgnoreCase))
                sqlInstanceName = null;

            HostName = hostName;
            SqlInstanceName = sqlInstanceName;
            ClusterName = clusterName;
            IsCluster = !string.IsNullOrEmpty(clusterName);
        }

        public string HostName { get; set; }

        public string SqlInstanceName { get; set; }

        public bool IsCluster { get; set; }

        public string ClusterName { get; set; }

        public string FullName
        {
            get
            {
                return string.IsNullOrWhiteSpace(SqlInstanceName) ? HostName : string.Format("{0}\\{1}", HostName, SqlInstanceName);
            }
        }

        public bool IsDefaultInstance
        {
            get { return string.IsNullOrWhiteSpace(SqlInstanceName) || string.Equals(SqlInstanceName, DEFAULT_INSTANCE_NAME, StringComparison.OrdinalIgnoreCase); }
        }

        public string AccessName
        {
            get { return IsCluster ? ClusterName : FullName; }
        }

        public static bool operator !=(InstanceName a, InstanceName b)
        {
            return !(a == b);
        }

        public static bool operator ==(InstanceName a, InstanceName b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (((object)a) == null || ((object)b) == null) return false;
            return a.Equals(b);
        }

        public override bool Equals(object obj)
        {
            var instanceName = obj as InstanceName;
            if (instanceName == null) return false;
            return string.Equals(FullName, instanceName.FullName, StringComparison.InvariantCultureIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (FullName ?? string.Empty).ToLowerInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return FullName;
        }

        /// <summary>
        /// The default instance is named MSSQLSERVER here.
        /// </summary>
        public string GetSqlInstanceNameForCommunicationId()
        {
            return string.IsNullOrWhiteSpace(SqlInstanceName) ? DEFAULT_INSTANCE_NAME : SqlInstanceName;
        }

        public string AsConnectionString(string databaseName = null)
        {
            var connectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = AccessName,
                IntegratedSecurity = true,
                InitialCatalog = databaseName ?? "master",
            };
            return connectionStringBuilder.ToString();
        }
    }
}
