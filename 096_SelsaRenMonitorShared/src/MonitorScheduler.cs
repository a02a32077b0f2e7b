using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
	/// <summary>
	/// One scheduled item whose schedule text is Updatable while its Type is fixed once stored.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MonitorScheduler : MonitorPoco<MonitorScheduler>
	{
		/// <summary>
		/// Id
		/// </summary>
		[DataMember()]
		public override Guid Id { get; set; }
		/// <summary>
		/// Scheduled object. Can be daily, weekly or monthly.
		/// </summary>
		[DataMember()]
		[Updatable()]
		public string ScheduledObject { get; set; }
		/// <summary>
		/// Type of the scheduled object.
		/// </summary>
		[DataMember()]
		public MonitorSchedularTypes Type { get; set; }
		/// <summary>
		/// Storage table for scheduler entries, named in the singular unlike most tables.
		/// </summary>
		public static string TABLE_NAME = "SelsaRen.MonitorScheduler";
	}
}
