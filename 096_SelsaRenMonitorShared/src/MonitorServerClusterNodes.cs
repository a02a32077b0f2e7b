using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Server cluster nodes table.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MonitorServerClusterNodes : MonitorPoco<MonitorServerClusterNodes>, IMachine, IServer
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }
		/// <summary>
		/// Machine identification number from MonitorMachines Id column
		/// </summary>
		[DataMember()]
		public Guid MachineId { get; set; }
		/// <summary>
		/// Server identification number from MonitorServers Id column
		/// </summary>
		[DataMember()]
		public Guid ServerId { get; set; }

		/// <summary>
		/// Storage table for server cluster nodes.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorServerClusterNodes";
	}
}
