using System;

namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Returns a row per performance counter maintained by the server. The content of sys.dm_os_performance_counters is identical to the counters that can be retrieved from the Windows Performance Monitor, with the exception of relative counters such as Buffer Cache Hit Ratio. The value of relative counters must be divided by the value of a counter of the type SQL_BULK_COUNTER to calculate the correct value.
	/// </summary>
	public static class SysDmOsPerformanceCountersTraits
	{
/// <summary>
/// Title: sys.dm_os_performance_counters (Transact-SQL)
/// URI: http://msdn.microsoft.com/en-us/library/ms187743.aspx
/// 
/// Retrieving performance counters with this DMV can be useful when taking samples of the counters over a period 
/// of time as 
/// described in the Remarks section of SQLServer:User Settable Object. However, sys.dm_os_performance_counters is 
/// not a replacement for Windows Performance Monitor (Perfmon.exe) and it is recommended that you use Perfmon.exe 
/// to monitor countersthat relate to Windows performance (for example, memory management, disk paging, and locking) 
/// or that are relative to counters grouped inSQL Server:Catalog Metadata or SQL_BULK_COUNTERS. See Monitoring Memory 
/// Usage for an example of using Perfmon.exe to monitor SQL Server memory usage.
/// 
/// Requires VIEW SERVER STATE permission.
/// </summary>
		public const string FULL_NAME = "[sys].[dm_os_performance_counters]";
		/// <summary>
		/// This ID identifies this view only.
		/// </summary>
		public const int ID = -169782400;
		public const string SCHEMA = "sys"; 
		public const string NAME = "dm_os_performance_counters"; 
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Each counter is named by the object, counter and instance columns together. The counter
		/// name alone may repeat across objects or instances.
		/// </summary>
		public const int OBJECT_NAME_COLUMN_ID = 1;
		public const int COUNTER_NAME_COLUMN_ID = 2;
		public const int INSTANCE_NAME_COLUMN_ID = 3;
		/// <summary>
		/// For relative counters, the value at this position is only a numerator. It must be
		/// divided by the base counter's value, for example 900 divided by 1000 gives 90 percent.
		/// </summary>
		public const int CNTR_VALUE_COLUMN_ID = 4;
		/// <summary>
		/// The counter type at 5 tells whether the value at 4 needs that division.
		/// </summary>
		public const int CNTR_TYPE_COLUMN_ID = 5;
	} //class SysDmOsPerformanceCountersTraits
} //namespace
