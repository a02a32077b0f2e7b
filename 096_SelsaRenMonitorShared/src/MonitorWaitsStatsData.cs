using System;
using System.Runtime.Serialization;


namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// One wait statistic value per source and wait type name; unlike the other records it declares
	/// no TABLE_NAME.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MonitorWaitsStatsData : MonitorPoco<MonitorWaitsStatsData>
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
		/// WaitTypeName
		/// </summary>
		[DataMember]
		public string WaitTypeName { get; set; }

		/// <summary>
		/// Value
		/// </summary>
		[DataMember]
		public double Value { get; set; }
	}
}
