using System;
using System.Data.SqlClient;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Common.Misc;

namespace SelsaRen.Comply
{
	/// <summary>
	/// Represents the fully qualified name of instance which consists of the
	/// host name and the SQL instance name.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public partial class InstanceName
	{
		public const string DEFAULT_INSTANCE_NAME = "MSSQLSERVER";

		private InstanceName()
		{
		}

		public InstanceName(string hostName, string sqlInstanceName)
		{
			if (String.IsNullOrEmpty(hostName))
			{
				throw new ArgumentException("hostName cannot be null or empty");
			}

			this.HostName = hostName;
			// Allow null for the default instance
			if (sqlInstanceName != null && sqlInstanceName.Equals(DEFAULT_INSTANCE_NAME, StringComparison.InvariantCultureIgnoreCase))
			{
				sqlInstanceName = null;
			}

			this.SqlInstanceName = sqlInstanceName;
		}

		public InstanceName(string fullInstanceName, bool isCluster = false, string clusterName = null)
		{
			CodeContract.ArgumentNotNull(fullInstanceName, "fullInstanceName");

			// The full name is split into host and instance by helpers; a null host throws.
			string configuredName = Misc.ConfigureServerName(fullInstanceName);
			string hostName = Misc.ExtractServerName(configuredName);
			string sqlInstanceName = Misc.ExtractInstanceName(configuredName);
			// Allow null for the default instance
			if (sqlInstanceName != null && sqlInstanceName.Equals(DEFAULT_INSTANCE_NAME, StringComparison.InvariantCultureIgnoreCase))
			{
				sqlInstanceName = null;
			}

			CodeContract.ArgumentNotNull(hostName, "hostName");

			this.IsCluster = isCluster;
			this.ClusterName = clusterName;
			this.HostName = hostName;
			this.SqlInstanceName = sqlInstanceName;
		}

		/// <summary>
		/// Gets or sets the host name or the IP address.
		/// </summary>
		public string HostName { get; set; }

		/// <summary>
		/// Gets or sets SQL Server instance name.
		/// </summary>
		public string SqlInstanceName { get; set; }

		/// <summary>
		/// Gets or sets a <see cref="bool"/> value indicating whether instance resides
		/// on a cluster. 
		/// </summary>
		public bool IsCluster { get; set; }

		/// <summary>
		/// Gets or sets the name of cluster virtual name or cluster IP name.
		/// </summary>
		public string ClusterName { get; set; }

		/// <summary>
		/// Gets the full name of the instance: {HostName}\{SQLInstanceName}.
		/// </summary>
		public string FullName
		{
			get
			{
			    return StringHelper.IsNullOrWhiteSpace(this.SqlInstanceName) ? this.HostName : String.Format("{0}\\{1}", this.HostName, this.SqlInstanceName);
			}
		}

		/// <summary>
		/// True for the default instance, which has no instance name of its own.
		/// </summary>
		public bool IsDefaultInstance
		{
			get
			{
				return StringHelper.IsNullOrWhiteSpace(this.SqlInstanceName) || string.Equals(this.SqlInstanceName, "MSSQLSERVER", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Clustered instances are reached through the cluster name rather than the host-based
		/// name.
		/// </summary>
		public string AccessName
		{
			get
			{
				if (this.IsCluster)
				{
					return this.ClusterName;
				}

				return this.FullName;
			}
		}

		public static bool operator !=(InstanceName a, InstanceName b)
		{
			return !(a == b);
		}

		public static bool operator ==(InstanceName a, InstanceName b)
		{
			// If both are null, or both are same instance, return true.
			if (ReferenceEquals(a, b)) return true;

			// If one is null, but not both, return false.
			if ((((object) a) == null) || (((object) b) == null)) return false;

			// Equality is a case-insensitive comparison of FullName, and GetHashCode lowercases
			// the name to stay consistent with it.
			return a.Equals(b);
		}

		public override bool Equals(object obj)
		{
			var instanceName = obj as InstanceName;
			if (instanceName == null) return false;

			string myInstanceName = this.FullName;
			string otherInstanceName = instanceName.FullName;
			return myInstanceName.Equals(otherInstanceName, StringComparison.InvariantCultureIgnoreCase);
		}

		public override int GetHashCode()
		{
			return this.FullName.ToLowerInvariant().GetHashCode();
		}

		public override string ToString()
		{
			return this.FullName;
		}

		/// <summary>
		/// This maps the null default instance back to MSSQLSERVER.
		/// </summary>
		public string GetSqlInstanceNameForCommunicationId()
		{
			if (StringHelper.IsNullOrWhiteSpace(SqlInstanceName))
			{
				return DEFAULT_INSTANCE_NAME;
			}

			return SqlInstanceName;
		}

        public string AsConnectionString(string databaseName = null) 
		{
			var connectionStringBuilder = new SqlConnectionStringBuilder
			{
				DataSource = this.AccessName,
				IntegratedSecurity = true,
			    InitialCatalog = databaseName == null ? "master" : databaseName,
                ApplicationName = ProductInfo.Instance.ProductName,
			};

			return connectionStringBuilder.ToString();
		}
	}
}
