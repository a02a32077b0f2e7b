using System;
using System.Runtime.Serialization;
using SelsaRen.Monitor.Shared.CRD.Types;


namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Contains all monitored objects sources data.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MonitorSources : MonitorPoco<MonitorSources>, IParent, IName
	{
		/// <summary>
		/// Flag indicating if the monitored object is enabled.
		/// </summary>
		[DataMember()]
		public bool Enabled { get; set; }

		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Monitored object name. 
		/// </summary>
		[DataMember()]
		public string Name { get; set; }

		/// <summary>
		/// Machine IP.
		/// </summary>
		[DataMember()]
		public string IP { get; set; }

		/// <summary>
		/// Authentication type. It can be Windows and Sql authentication.  
		/// </summary>
		[DataMember()]
		public ServerAuthenticationType AuthType { get; set; }

		/// <summary>
		/// Groupd id.
		/// </summary>
		[DataMember()]
		public Guid ParentId { get; set; }

		/// <summary>
		/// Password. Used when password nedds to be encrypted/decrypted on Agent side.
		/// </summary>
		[DataMember()]
		public string Password { get; set; }

		/// <summary>
		/// Monitored object type, it can be Window Machine monitoring or SQL server monitoring. 
		/// </summary>
		[DataMember()]
		public MonitoredObjectType Type { get; set; }

		/// <summary>
		/// Credential - user name.
		/// </summary>
		[DataMember()]
		public string Username { get; set; }

		/// <summary>
		/// Read from a view, like MonitorSourceDesc.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.vMonitoredSources";
	}
}
