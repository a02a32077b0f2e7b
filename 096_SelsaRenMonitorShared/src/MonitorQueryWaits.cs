using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// One captured query wait sample per session and wait, linked to its source and to stored
	/// query text and plan rows. Members marked IgnoreBulk are left out of bulk loads, so names
	/// such as LoginName travel only as their matching Id columns when written in bulk. BlockerId
	/// and HeadBlockerId carry no DataMember, so data contract serialization drops them.
	/// </summary>
	[Serializable()]
	[DataContract]
	public class MonitorQueryWaits : MonitorPoco<MonitorQueryWaits>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }

		/// <summary>
		/// SourceId
		/// </summary>
		[DataMember()]
		public Guid SourceId { get; set; }

		/// <summary>
		/// QueryText
		/// </summary>
		[DataMember()]
		public Guid QueryTextId { get; set; }

		/// <summary>
		/// QueryPlan
		/// </summary>
		[DataMember()]
		public Guid QueryPlanId { get; set; }

		/// <summary>
		/// LoginName
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string LoginName { get; set; }

		/// <summary>
		/// DatabaseName
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string DatabaseName { get; set; }

		/// <summary>
		/// DatabaseId
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int DatabaseId { get; set; }

		/// <summary>
		/// HostName
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string HostName { get; set; }

		/// <summary>
		/// ApplicationName
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string ApplicationName { get; set; }

		/// <summary>
		/// LoginNameId
		/// </summary>
		[DataMember()]
		public Guid? LoginNameId { get; set; }

		/// <summary>
		/// DatabaseNameId
		/// </summary>
		[DataMember()]
		public Guid? DatabaseNameId { get; set; }

		/// <summary>
		/// HostNameId
		/// </summary>
		[DataMember()]
		public Guid? HostNameId { get; set; }

		/// <summary>
		/// ApplicationNameId
		/// </summary>
		[DataMember()]
		public Guid? ApplicationNameId { get; set; }

		/// <summary>
		/// SPID
		/// </summary>
		[DataMember()]
		public int SPID { get; set; }

		/// <summary>
		/// SqlHandle
		/// </summary>
		[DataMember()]
		public byte[] SqlHandle { get; set; }

		/// <summary>
		/// WaitTime
		/// </summary>
		[DataMember()]
		public long WaitTime { get; set; }

		/// <summary>
		/// PlanHandle
		/// </summary>
		[DataMember()]
		public byte[] PlanHandle { get; set; }

		/// <summary>
		/// StmOffsetStart
		/// </summary>
		[DataMember()]
		public int StmOffsetStart { get; set; }

		/// <summary>
		/// StmOffsetEnd
		/// </summary>
		[DataMember()]
		public int StmOffsetEnd { get; set; }

		/// <summary>
		/// MeasuredAt
		/// </summary>
		[DataMember()]
		public DateTimeOffset MeasuredAt { get; set; }

		/// <summary>
		/// MeasuredAtDateTime
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public DateTime MeasuredAtDateTime { get; set; }

		/// <summary>
		/// Execution count
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int ExecutionCount { get; set; }

		/// <summary>
		/// Blocked
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int Blocked { get; set; }

		/// <summary>
		/// WaitResource
		/// </summary>
		[DataMember()]
		public string WaitResource { get; set; }

		/// <summary>
		/// WaitSPIDS
		/// </summary>
		[DataMember()]
		public string WaitSPIDS { get; set; }

		/// <summary>
		/// PhysicalReads
		/// </summary>
		[DataMember()]
		public long PhysicalReads { get; set; }

		/// <summary>
		/// LogicalWrites
		/// </summary>
		[DataMember()]
		public long LogicalWrites { get; set; }

		/// <summary>
		/// LogicalReads
		/// </summary>
		[DataMember()]
		public long LogicalReads { get; set; }

		/// <summary>
		/// ElapsedTime
		/// </summary>
		[DataMember()]
		public long ElapsedTime { get; set; }

		/// <summary>
		/// CPUTime
		/// </summary>
		[DataMember()]
		public long CPUTime { get; set; }

		/// <summary>
		/// IO
		/// </summary>
		[DataMember()]
		public long IO { get; set; }

		/// <summary>
		/// Row count.
		/// </summary>
		[DataMember()]
		public long RowCount { get; set; }

		/// <summary>
		/// SingleWaits
		/// </summary>
		[DataMember()]
		public string SingleWaits { get; set; }

		/// <summary>
		/// HeadBlocker
		/// </summary>
		[DataMember()]
		public bool HeadBlocker { get; set; }

		/// <summary>
		/// Blockers
		/// </summary>
		[DataMember()]
		public string Blockers { get; set; }

		/// <summary>
		/// BlockerId
		/// </summary>
		[IgnoreBulk()]
		public Guid BlockerId { get; set; }

		/// <summary>
		/// HeadBlockerIds
		/// </summary>
		[DataMember()]
		public string HeadBlockerIds { get; set; }

		/// <summary>
		/// HeadBlockerId
		/// </summary>
		[IgnoreBulk()]
		public Guid HeadBlockerId { get; set; }

		/// <summary>
		/// WaitType
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int WaitType { get; set; }

		/// <summary>
		/// Wait type name
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string WaitTypeName { get; set; }

		/// <summary>
		/// Ecid
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int Ecid { get; set; }

		/// <summary>
		/// RequestId
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public int RequestId { get; set; }

		/// <summary>
		/// Local id
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string LocalId { get; set; }

		/// <summary>
		/// Sql text
		/// </summary>
		[DataMember()]
		[IgnoreBulk()]
		public string SqlText { get; set; }

		/// <summary>
		/// Unlike the other records, this table name is bracket quoted; the names are public static
		/// fields, not constants, so any code can reassign them.
		/// </summary>
		public static string TABLE_NAME = "[SelsaRen].[MonitorQueryWaits]";
	}
}
