using System;
using System.Runtime.Serialization;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// server definition table.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MonitorServer : MonitorPoco<MonitorServer>, IName, IGroup, IParent, IEnabled
	{
		/// <summary>
		/// Server Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Parent id.
		/// </summary>
		[DataMember()]
		public Guid ParentId { get; set; }

		/// <summary>
		/// Group id.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public Guid GroupId { get; set; }

		/// <summary>
		/// Name of the server to register
		/// </summary>
		[DataMember()]
		public string ServerName { get; set; }

		/// <summary>
		/// Name of the machine where the server is installed
		/// </summary>
		[DataMember()]
		public string MachineName { get; set; }

		/// <summary>
		/// Flag indicating if server is enabled or disabled for monitoring, where: <br/>
		/// <b>True</b> - enabled <br/>
		/// <b>False</b> - disabled <br/>
		/// </summary>
		[DataMember()]
		[Updatable()]
		public bool Enabled { get; set; }

		/// <summary>
		/// Server authentication type, where: <br/>
		/// <b>0</b> -	SQL Server Authentication <br/>
		/// <b>1</b> -	Windows Authentication <br/>
		/// </summary>
		[DataMember()]
		[Updatable()]
		public ServerAuthenticationType AuthenticationType { get; set; }

		/// <summary>
		/// Server username
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Username { get; set; }

		/// <summary>
		/// Server password
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Password { get; set; }

		/// <summary>
		/// Server version
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string ServerVersion { get; set; }

		/// <summary>
		/// Server is clustered, where: <br/>
		/// <b>0</b> - Server is not a part of a cluster <br/>
		/// <b>1</b> - Server is virtual cluster mode for Availability group listener <br/>
		/// </summary>
		[DataMember()]
		[Updatable()]
		public ClusterType IsClustered { get; set; }

		/// <summary>
		/// Parent that represents Failover Cluster type of virtual server - service NodeId
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public Guid? ClusterParent { get; set; }

		/// <summary>
		/// Timeout for connecting to server
		/// </summary>
		[DataMember()]
		[Updatable()]
		public int ConnectionTimeout { get; set; }

		/// <summary>
		/// Timeout for connecting to query execution
		/// </summary>
		[DataMember()]
		[Updatable()]
		public int ExecutionTimeout { get; set; }

		/// <summary>
		/// Server encryption option, where: <br/>
		/// <b>True</b> - Use encrypted connection to server <br/>
		/// <b>False</b> - Use unencrypted connection to server <br/>
		/// </summary>
		[DataMember()]
		[Updatable()]
		public bool Encrypted { get; set; }

		/// <summary>
		/// The default database.
		/// </summary>
		[DataMember()]
		public string DefaultDatabase { get; set; }

		/// <summary>
		/// One of values from ServerCloudType enumeration
		/// </summary>
		[DataMember()]
		public ServerCloudType CloudType { get; set; }

		public Guid? AvailabilityReplicaId { get; set; }

		/// <summary>
		/// User entered server full name.
		/// </summary>
		public string UserEnteredServerFullName
		{
			// Built once and cached, so later changes to MachineName or ServerName are not
			// reflected until the setter clears or replaces the value.
			get
			{
				// An empty string set through the setter also triggers a rebuild.
				if(string.IsNullOrEmpty(m_userEnteredServerFullName))
				{
					// For MachineName "HOST" and ServerName "SQL1" this gives "HOST\SQL1"; with
					// ServerName "." or empty it gives just "HOST".
					m_userEnteredServerFullName = string.Format("{0}{1}{2}", MachineName,
						string.IsNullOrEmpty(ResolvedServerName)? "": @"\", ResolvedServerName);
				}

				return m_userEnteredServerFullName;
			}
			set { m_userEnteredServerFullName = value; }
		}

		/// <summary>
		/// Currently active cluster failover node name.
		/// </summary>
		public string FailoverNodeName
		{
			get; set;
		}

		#region Private/Protected

		/// <summary>
		/// Store user entered server name for privacy concerns.
		/// </summary>
		private string m_userEnteredServerFullName;

		/// <summary>
		/// Returns server name resolved from either the machine name or <see cref="ServerName"/>. 
		/// </summary>
		private string ResolvedServerName
		{
			get
			{
				// "." stands for the default instance on the machine, so no instance part is
				// appended.
				if(string.IsNullOrEmpty(ServerName) || ServerName.Equals("."))
				{
					return string.Empty;
				}

				return ServerName;
			}
		}
		#endregion

		/// <summary>
        /// Server name.
        /// </summary>
        public string Name
        {
            get
            {
                // not a named server so user machine name instead
                if (ServerName == ".")
                    return MachineName;

                return ServerName;
            }
        }

        /// <summary>
        /// Return the server version number, can be 8,9,10 or 11.
        /// </summary>
        public string ServerVersionNumber
        {
	        // Takes the leading digits of ServerVersion: "9.0.5000" gives "9", "10.50.1600" gives
	        // "10". Throws when ServerVersion is null, and a one character value fails the two
	        // character Substring.
	        get
	        {
		        if (ServerVersion.IndexOf('.') == 1)
			        return ServerVersion.Substring(0, 1);
		        return ServerVersion.Substring(0, 2);
	        }
        }

        /// <summary>
        /// Return true if server version number is 9xxx. This is SQL 2005.
        /// </summary>
        public bool IsSql2005
        {
	        // A version number starting with "9", such as "9" from "9.0.x", is treated as SQL
	        // Server 2005.
	        get { return ServerVersionNumber.StartsWith("9"); }
        }

		/// <summary>
		/// Return true if the server is Azure
		/// </summary>
		public bool IsAzure => IsAzureSqlDatabase || IsAzureManagedInstance;

		/// <summary>
		/// Returns true if the server is Azure SQL Database.
		/// </summary>
		public bool IsAzureSqlDatabase => CloudType == ServerCloudType.AzureSqlDatabase && !string.IsNullOrEmpty(DefaultDatabase);

		/// <summary>
		/// Returns true if the server is Azure Managed Instance.
		/// </summary>
		public bool IsAzureManagedInstance => CloudType == ServerCloudType.AzureManagedInstance;

		/// <summary>
		/// Returns true if the server is an Amazon RDS instance.
		/// </summary>
		public bool IsAmazonRds => CloudType == ServerCloudType.AmazonRds;

		/// <summary>
		/// Storage table for registered servers.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorServers";
	}
}
