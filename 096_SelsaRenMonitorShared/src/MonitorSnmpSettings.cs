using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Snmp settings definition table.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MonitorSnmpSettings : MonitorPoco<MonitorSnmpSettings>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		
		/// <summary>
		/// Snmp name. 
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Name { get; set; }

		/// <summary>
		/// Snmp IP.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Ip { get; set; }

		/// <summary>
		/// SNMP receiver port.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public int Port { get; set; }

		/// <summary>
		/// Community to which the receiver belongs. 
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string Community { get; set; }

		/// <summary>
		/// SNMP version. It can be v1 or v2c. 
		/// </summary>
		[DataMember()]
		[Updatable()]
		public int Version { get; set; }

		/// <summary>
		/// Has no DataMember or Updatable attribute, so it is not part of the data contract or of
		/// updates.
		/// </summary>
		public bool SnmpAlertAction { get; set; }

		/// <summary>
		/// Storage table for SNMP receivers.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorSnmpSettings";
	}
}
