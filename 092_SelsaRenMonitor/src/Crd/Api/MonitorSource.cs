/*
 * Describes one monitored item (a machine, device, server, database or index), with the
 * measurement configs and wait types enabled for it, and runs queries against its server. Identity
 * comes from SourceId, which picks the most specific reference that is set. Equality compares that
 * id, the other ids and the enabled configs. Availability questions go to the SourceStatus given
 * at construction, so its cache and parent chain decide them.
 */
using SelsaRen.Monitor.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
	[Serializable]
	public class MonitorSource
	{
		public MonitorMachine Machine { get; set; }
		public MonitorServer Server { get; set; }
		public MonitorDatabase Database { get; set; }
		public MonitorDevices Device { get; set; }
		public MonitorIndex Index { get; set; }
		public List<MonitorMeasurementConfig> EnabledConfig { get; set; }

		public List<MonitorDevices> EnabledDevices { get; set; }
		public List<MonitorWaitType> WaitTypes { get; set; }
		public string ServerVersion
		{
			get
			{
				return Server != null ? Server.ServerVersion : null;
			}
		}

		private object m_locker = new object();
		public SourceStatus SourceStatus { get; set; }

		/// <summary>
		/// Machine-plus-device source; server, database and index stay null, so SourceId resolves
		/// to the device id, or to the machine id if the device is null.
		/// </summary>
		public MonitorSource(MonitorMachine machine, IEnumerable<MonitorMeasurementConfig> configs, IEnumerable<MonitorWaitType> waitTypes, MonitorDevices device, SourceStatus scStatus)
			: this(machine, null, null, device, null, configs, waitTypes, scStatus) { }
		/// <summary>
		/// Machine-plus-server source; database and index stay null, so SourceId resolves to the
		/// server id.
		/// </summary>
		public MonitorSource(MonitorMachine machine, MonitorServer server, IEnumerable<MonitorMeasurementConfig> configs, IEnumerable<MonitorWaitType> waitTypes, SourceStatus scStatus)
			: this(machine, server, null, null, null, configs, waitTypes, scStatus) { }
		public MonitorSource(MonitorMachine machine, MonitorServer server, MonitorDatabase database, MonitorDevices device, MonitorIndex index, IEnumerable<MonitorMeasurementConfig> configs, IEnumerable<MonitorWaitType> waitTypes, SourceStatus scStatus)
		{
			Machine = machine;
			Server = server;
			Database = database;
			Device = device;
			Index = index;
			// Configs are sorted by Id because Equals compares them in order with SequenceEqual,
			// so the order they were supplied in does not matter. A null input becomes an empty
			// list.
			EnabledConfig = configs != null ? configs.OrderBy(p => p.Id).ToList() : new List<MonitorMeasurementConfig>();
			WaitTypes = waitTypes != null ? waitTypes.ToList() : new List<MonitorWaitType>();
			this.SourceStatus = scStatus;
		}

		/// <summary>
		/// Executes a query on the server associated with the source
		/// </summary>
		/// <typeparam name="ReturnType">Desired return type. Usually a primitive type or MonitorPoco derived class.</typeparam>
		/// <param name="query">Query to execute</param>
		/// <param name="param">Query parameters if any. Use anonymous objects. </param>
		public IEnumerable<ReturnType> Query<ReturnType>(string query, object param)
		{
			// Throws when the query text or Server is null; a connection that cannot be opened
			// surfaces as NullConnectionException.
			Shared.DotNet.CodeContract.ArgumentNotNull(query, "query");
			Shared.DotNet.CodeContract.ArgumentNotNull(Server, "Server");
			using (var conn = SharedHelpers.GetOpenServerConnection(Server))
			{
				if (conn != null)
					return conn.Query<ReturnType>(query, param);
			}
			throw new Shared.Classes.NullConnectionException();
		}

		/// <summary>
		/// Only SourceId is hashed, and Equals requires SourceId to match, so equal sources hash
		/// alike.
		/// </summary>
		public override int GetHashCode()
		{
			return this.SourceId.GetHashCode();
		}
		public override bool Equals(object rhs)
		{
			MonitorSource source = this;
			MonitorSource rhs_source = rhs as MonitorSource;

			// The same instance returns true here. A null or non-MonitorSource argument becomes
			// null and fails the next check.
			if (source == rhs_source)
				return true;

			if (source == null || rhs_source == null)
				return false;

			// Besides SourceId, the machine id and the optional device, database and server ids
			// must all match too.
			if (source.SourceId != rhs_source.SourceId ||
				!source.DeviceId.IsEqual(rhs_source.DeviceId) ||
				!source.DatabaseId.IsEqual(rhs_source.DatabaseId) ||
				!source.ServerId.IsEqual(rhs_source.ServerId) ||
				source.MachineId != rhs_source.MachineId)
				return false;

			// Different counts are a quick exit before the element-by-element comparison.
			if (source.EnabledConfig.Count != rhs_source.EnabledConfig.Count)
				return false;

			if (!source.EnabledConfig.SequenceEqual(rhs_source.EnabledConfig))
				return false;

			return true;
		}

		public string ServerName
		{
			get { return Server != null ? Server.ServerName : null; }
		}
		public string DatabaseName
		{
			get { return Database != null ? Database.DatabaseName : null; }
		}

		public Guid? DatabaseId
		{
			get { return Database != null ? Database.Id : (Guid?)null; }
		}

		public string MachineName
		{
			get { return this.Machine.MachineName; }
		}

		public string FullName
		{
			// Missing server and database names become empty strings. For example, machine SRV1
			// alone gives "Machine:SRV1  " with two trailing spaces.
			get { return string.Format("Machine:{0} {1} {2}", MachineName, ServerName == null ? "" : ServerName, DatabaseName == null ? "" : DatabaseName); }
		}

		public Guid MachineId
		{
			get { return Machine != null ? Machine.Id : Guid.Empty; }
		}

		public Guid? ServerId
		{
			get { return Server != null ? Server.Id : (Guid?)null; }
		}

		public string DeviceName
		{
			get { return Device != null ? Device.DeviceName : null; }
		}

		public Guid? DeviceId
		{
			get { return Device != null ? Device.Id : (Guid?)null; }
		}
		public int? IndexId
		{
			get { return (Index != null ? Index.IndexId : (int?)null); }
		}

		public int? TableId
		{
			get { return (Index != null ? Index.TableId : (int?)null); }
		}

		public int? IndexDbId
		{
			get { return (Index != null ? Index.DatabaseId : (int?)null); }
		}

		public Guid SourceId
		{
			get
			{
				// Returns the id of the most specific reference that is set, ranked index,
				// database, server, device, machine. For example, server and database set with no
				// index gives Database.Id. A server plus a device gives Server.Id, so a server
				// outranks a device.
				if (Server == null && Database == null && Device == null && Index == null)
					return this.Machine.Id;
				else if (Server == null && Database == null && Index == null)
					return this.Device.Id;
				else if (Database == null && Index == null)
					return this.Server.Id;
				else if (Index == null)
					return this.Database.Id;
				else
					return this.Index.Id;
			}
		}

		/// <summary>
		/// Both availability checks delegate to SourceStatus, which must be set. Results are cached
		/// there unless forcecheck is true.
		/// </summary>
		public bool IsSourceAvaiable(bool forcecheck = false)
		{
			return this.SourceStatus.IsSourceAvaiable(forcecheck);
		}

		public bool IsParentAvaiable(bool forcecheck = false)
		{
			return this.SourceStatus.IsParentAvaiable(forcecheck);
		}

		public MonitorWaitType[] GetWaitTypes(MonitorMeasurement mm)
		{
			// Wait types apply only to the SqlWaitStats grid measurement; any other measurement
			// gets null, not an empty array.
			if (mm.Type != Shared.MeasurementType.Grid || mm.Id != MeasurementGuid.SqlWaitStats)
				return null;

			return WaitTypes.ToArray();
		}

		private delegate bool CheckSourceDelegate();
	}
}
