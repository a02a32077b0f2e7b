using System;
using System.Linq;
using System.Runtime.Serialization;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// Contains all objects sources that are monitored.
	/// </summary>
	[Serializable]
	[DataContract]
	public sealed class MonitorSourceDesc : MonitorPoco<MonitorSourceDesc>, IParent, INullableMachine, INullableServer, INullableDatabase, INullableDevice, INullableIndex, INullableReplica, IName
	{
		/// <summary>
		/// Database server identification number from MonitorServer table Id column
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// Database and Server rows <b>ParentId</b> column refers to the server id.<br/>
		/// Machine row references<br/>
		/// </summary>
		[DataMember()]
		public Guid ParentId { get; set; }

		/// <summary>
		/// Machine identification number from MonitorMachines Id column
		/// </summary>
		[DataMember()]
		public Guid? MachineId { get; set; }

		/// <summary>
		/// Server identification number from MonitorServers Id column
		/// </summary>
		[DataMember()]
		public Guid? ServerId { get; set; }

		/// <summary>
		/// Database identification number from MonitorDatabases Id column
		/// </summary>
		[DataMember()]
		public Guid? DatabaseId { get; set; }

		/// <summary>
		/// Device identification number from MonitorDevices Id column
		/// </summary>
		[DataMember()]
		public Guid? DeviceId { get; set; }

		/// <summary>
		/// Index identification number from MonitorIndexes Id column
		/// </summary>
		[DataMember()]
		public Guid? IndexId { get; set; }

		/// <summary>
		/// Availability replica identification number from MonitorAvailabilityReplicas Id column.
		/// </summary>
		[DataMember()]
		public Guid? ReplicaId { get; set; }

		/// <summary>
		/// Availability group identification name.
		/// </summary>
		[DataMember()]
		public string AgName { get; set; }

		/// <summary>
		/// Object name from given table
		/// </summary>
		[DataMember()]
		public string Name { get; set; }

		/// <summary>
		/// Identification name of the container where the server source group.
		/// </summary>
		[DataMember()]
		public string GroupName { get; set; }

		/// <summary>
		/// Machine name from MonitorMachines Name column
		/// </summary>
		[DataMember()]
		public string MachineName { get; set; }

		/// <summary>
		/// Server name from MonitorServers ServerName column
		/// </summary>
		[DataMember()]
		public string ServerName { get; set; }

		/// <summary>
		/// Database name from MonitorDatabases DatabaseName column
		/// </summary>
		[DataMember()]
		public string DatabaseName { get; set; }

		/// <summary>
		/// Device name from MonitorDevices DeviceName column
		/// </summary>
		[DataMember()]
		public string DeviceName { get; set; }

		/// <summary>
		/// Table name from MonitorIndexes TableName column
		/// </summary>
		[DataMember()]
		public string TableName { get; set; }

		/// <summary>
		/// Index name from MonitorIndexes IndexName column
		/// </summary>
		[DataMember()]
		public string IndexName { get; set; }

		/// <summary>
		/// One of values from MonitoredObjectType enumeration
		/// </summary>
		[DataMember()]
		public MonitoredObjectType Type { get; set; }

		/// <summary>
		/// Reads from a view rather than a table, so rows come from the joined monitored object
		/// tables.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.vMonitoredObjects";
	}

	/// <summary>
	/// Builds display names for monitored objects from their name parts.
	/// </summary>
	public static class MonitorSourceDescExtension
	{
		public static string FullServerName(this MonitorSourceDesc desc)
		{
			// A null or empty ServerName, or ".", marks the default instance so only the machine
			// name is used.
			var isLocal = string.IsNullOrEmpty(desc.ServerName) || desc.ServerName == ".";
			return string.Format("{0}{1}{2}", desc.MachineName, isLocal ? "" : @"\", isLocal ? string.Empty : desc.ServerName);
		}

		/// <summary>
		/// Returns the display name for the object's Type, joining non-empty parts with '.'. A null
		/// desc or an unhandled Type gives an empty string.
		/// </summary>
		public static string ResolveSourceName(this MonitorSourceDesc desc, bool useFullName, bool useServerPrefix)
		{
			if(desc == null) return string.Empty;

			// The server prefix is added to database and index names only when both flags are set.
			var serverName = useFullName && useServerPrefix ? desc.FullServerName() : null;

			// set here not to wait to look into server tree.
			if(desc.Type == MonitoredObjectType.Machine)
			{
				// Machines return their name whatever the flags say.
				return desc.MachineName;
			}

			if(desc.Type == MonitoredObjectType.Server || desc.Type == MonitoredObjectType.AvailabilityReplica)
			{
				// Without the prefix flag, servers and replicas resolve to an empty name.
				return useServerPrefix ? desc.FullServerName() : string.Empty;
			}

			// defined here because of specific logic
			if(desc.Type == MonitoredObjectType.Database)
				return MergeParameters(serverName, desc.DatabaseName);
			if(desc.Type == MonitoredObjectType.AvailabilityDatabase)
				return MergeParameters(serverName, desc.AgName, desc.DatabaseName);
			// Devices use the machine name as prefix whenever useFullName is set, independent of
			// useServerPrefix.
			if(desc.Type == MonitoredObjectType.Device)
				return MergeParameters(useFullName ? desc.MachineName : null, desc.DeviceName);
			//  Server name has been included here, although it can be found in the <see cref="MonitorUpdateSource.Parent"/>, since the hierarchy
			//	has not been implemented yet
			if(desc.Type == MonitoredObjectType.Index)
				return MergeParameters(serverName, useFullName ? desc.DatabaseName : null, useFullName ? desc.TableName : null, desc.IndexName);

			return string.Empty;
		}

		/// <summary>
		/// Merges not <c>null</c> or empty <paramref name="array"/> elements with '.'.
		/// </summary>
		/// <returns>Merged objects.</returns>
		private static string MergeParameters(params string[] array)
		{
			// Empty parts are skipped, so no doubled or trailing dots appear; all parts empty
			// gives "".
			return string.Join(".", array.Where(p => !string.IsNullOrEmpty(p)));
		}
	}
}
