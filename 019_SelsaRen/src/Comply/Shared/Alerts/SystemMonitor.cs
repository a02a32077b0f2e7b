/*
 * Base for monitors driven by a timer rather than by events. By default the timer starts at
 * construction time and repeats every 30 seconds. The second constructor takes the start time and
 * the repeat settings from the caller.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
	[DataContract]
	[KnownType(typeof(ConnectivityMonitorCentral))]
	[KnownType(typeof(Monitors.SqlConnectivityMonitor))]
	[KnownType(typeof(Monitors.CustomSqlAlertMonitor))]
	[KnownType(typeof(DiskSpaceMonitor))]
	[KnownType(typeof(CrdSizeMonitor))]
	[KnownType(typeof(CrdTamperingMonitor))]
	public abstract class SystemMonitor : AlertsMonitor
	{
		[DataMember]
		public AlertTimer Timer
		{
			get; set;
		}

		protected SystemMonitor()
		{
			Timer = new AlertTimer(DateTimeOffset.Now, 30, TimeUnit.Second);
		}

		/// <summary>
		/// The base constructor has already created ReportOptions, so aggregation can be switched
		/// off here.
		/// </summary>
		protected SystemMonitor(DateTimeOffset startTime, int repeatLength, TimeUnit repeatUnit = TimeUnit.Second)
		{
			Timer = new AlertTimer(startTime, repeatLength, repeatUnit);
			ReportOptions.ShouldBeAggregated = false;
		}
	}
}
