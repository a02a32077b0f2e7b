/*
 * Holds T-SQL batches as read-only static strings that callers run as they stand; nothing here
 * builds or parameterises SQL. Three batches measure server resources and one lists the largest
 * databases. The resource batches keep each figure in a local variable under SET NOCOUNT ON, so
 * row-count messages are suppressed. Each then ends with a single SELECT whose column names, such
 * as cpu_usage, memory_total and hard_disk_usage, a reader of the result has to match.
 */
using System.Linq;

namespace SelsaRen.Discover.UI.Classes.TSQL
{
    internal static class SqlQueries
    {
		public static readonly string GetEnviromentResourcesQuery2005 =
		"\nSET NOCOUNT ON\n" +
			 "DECLARE @hr int\n" +
"DECLARE @fso int\n" +
"DECLARE @drive char(1)\n" +
"DECLARE @odrive int\n" +
"DECLARE @TotalSize varchar(20) " +
"DECLARE @MB Numeric ; SET @MB = 1048576\n" +
"DECLARE @hdTotalSize FLOAT, @hdAvailableSize FLOAT\n" +
"CREATE TABLE #drives (drive char(1) PRIMARY KEY, FreeSpace int NULL, TotalSize int NULL) " +
"INSERT #drives(drive,FreeSpace) EXEC master.dbo.xp_fixeddrives " +
"EXEC @hr=sp_OACreate 'Scripting.FileSystemObject',@fso OUT " +
"IF @hr <> 0 EXEC sp_OAGetErrorInfo @fso\n" +
"DECLARE dcur CURSOR LOCAL FAST_FORWARD FOR SELECT  drive from #drives ORDER by drive\n" +
"OPEN dcur FETCH NEXT FROM dcur INTO @drive\n" +
"WHILE @@FETCH_STATUS=0\n" +
"BEGIN\n" +
	"	EXEC @hr = sp_OAMethod @fso,'GetDrive', @odrive OUT, @drive\n" +
	"	IF @hr <> 0 EXEC sp_OAGetErrorInfo @fso\n" +
	"	EXEC @hr = sp_OAGetProperty @odrive,'TotalSize', @TotalSize OUT\n" +
	"	IF @hr <> 0 EXEC sp_OAGetErrorInfo @odrive\n" +
	"	UPDATE #drives SET TotalSize=@TotalSize/@MB WHERE drive=@drive\n" +
	"	FETCH NEXT FROM dcur INTO @drive\n" +
"End\n" +
"Close dcur\n" +
"DEALLOCATE dcur\n" +
"EXEC @hr=sp_OADestroy @fso\n" +
"IF @hr <> 0 EXEC sp_OAGetErrorInfo @fso\n" +
"SELECT top 1 @hdTotalSize = TotalSize, @hdAvailableSize = FreeSpace\n" +
"FROM #drives\n" +
"ORDER BY drive\n"+					
"DROP TABLE #drives\n" + 
"\n" +
"DECLARE @cpuUsage FLOAT, @virtualMemory FLOAT, @memoryTotal FLOAT, @hardDiskUsage FLOAT, @hardDiskTotal FLOAT;\n" +
"SET NOCOUNT ON;\n" +
"SELECT TOP 1 @cpuUsage = 100 - r.SystemIdle\n" +
"FROM\n" +
"(\n" +
"    SELECT rx.record.value('(./Record/@id)[1]', 'int') AS record_id, \n" +
"           rx.record.value('(./Record/SchedulerMonitorEvent/SystemHealth/SystemIdle)[1]', 'int') AS SystemIdle\n" +
"    FROM\n" +
"    (\n" +
"        SELECT CONVERT(XML, record) AS record\n" +
"        FROM sys.dm_os_ring_buffers\n" +
"        WHERE ring_buffer_type = N'RING_BUFFER_SCHEDULER_MONITOR'\n" +
"              AND record LIKE '%<SystemHealth>%'\n" +
"    ) AS rx\n" +
") AS r\n" +
"ORDER BY r.record_id DESC;\n" +
"Select " +
"@memoryTotal =  physical_memory_in_bytes /1024/1024\n" +
"from sys.dm_os_sys_info;\n" +
"Select " +
"@virtualMemory = virtual_memory_in_bytes /1024/1024\n" +
"from sys.dm_os_sys_info;\n" +
"SELECT @cpuUsage AS cpu_usage,\n" +
     "@virtualMemory  AS virtual_memory,\n" +
    " @memoryTotal AS memory_total,\n" +
     "@hdAvailableSize AS hard_disk_usage,\n" +
     "@hdTotalSize AS hard_disk_total;";
		
		/// <summary>
		/// Takes memory from sys.dm_os_sys_memory and disk from sys.dm_os_volume_stats for every
		/// database file. It divides KB by 1024.0 and bytes by 1048576.0 to get MB, so 10737418240
		/// available bytes gives 10240. memory_usage holds available memory, not used memory. Each
		/// disk assignment runs over all file rows with no ORDER BY, so the variable keeps the
		/// value from whichever row is assigned last.
		/// </summary>
		public static readonly string GetEnviromentResourcesQuery =
		"  DECLARE @cpuUsage FLOAT, @memoryUsage FLOAT, @memoryTotal FLOAT, @hardDiskUsage FLOAT, @hardDiskTotal FLOAT;\n" +
"SET NOCOUNT ON;\n" +
"SELECT TOP 1 @cpuUsage = 100 - r.SystemIdle\n" +
"FROM\n" +
"(\n" +
"    SELECT rx.record.value('(./Record/@id)[1]', 'int') AS record_id, \n" +
"           rx.record.value('(./Record/SchedulerMonitorEvent/SystemHealth/SystemIdle)[1]', 'int') AS SystemIdle\n" +
"    FROM\n" +
"    (\n" +
"        SELECT CONVERT(XML, record) AS record\n" +
"        FROM sys.dm_os_ring_buffers\n" +
"        WHERE ring_buffer_type = N'RING_BUFFER_SCHEDULER_MONITOR'\n" +
"              AND record LIKE '%<SystemHealth>%'\n" +
"    ) AS rx\n" +
") AS r\n" +
"ORDER BY r.record_id DESC;\n" +
"SELECT @memoryUsage = CONVERT(FLOAT, (available_physical_memory_kb) / 1024.0)\n" +
"FROM sys.dm_os_sys_memory;\n" +
"SELECT @memoryTotal = CONVERT(FLOAT, (total_physical_memory_kb) / 1024.0)\n" +
"FROM sys.dm_os_sys_memory;\n" +
"SELECT @hardDiskUsage = CONVERT(FLOAT, hdd.available_bytes / 1048576.0)\n" +
"FROM sys.master_files mf CROSS APPLY sys.Dm_os_volume_stats(mf.database_id, mf.file_id) hdd;\n" +
"SELECT @hardDiskTotal = CONVERT(FLOAT, hdd.total_bytes / 1048576.0)\n" +
"FROM sys.master_files mf CROSS APPLY sys.Dm_os_volume_stats(mf.database_id, mf.file_id) hdd;\n" +
"SELECT @cpuUsage AS cpu_usage, \n" +
"       @memoryUsage AS memory_usage, \n" +
"       @memoryTotal AS memory_total, \n" +
"       @hardDiskUsage AS hard_disk_usage, \n" +
"       @hardDiskTotal AS hard_disk_total;";

		/// <summary>
		/// Uses the same ring-buffer read as the resource batches. TOP 1 with record_id descending
		/// picks the newest scheduler monitor record, and the busy percentage is 100 minus its
		/// SystemIdle, so an idle of 85 returns 15. With no matching record, cpu_usage is NULL.
		/// </summary>
		public static readonly string GetCpuUsageQuery =
			"DECLARE @cpuUsage FLOAT\n" +
				"SET NOCOUNT ON;\n"+
				"SELECT TOP 1 @cpuUsage = 100 - r.SystemIdle\n" +
		"FROM\n" +
		"(\n" +
		"    SELECT rx.record.value('(./Record/@id)[1]', 'int') AS record_id, \n" +
		"           rx.record.value('(./Record/SchedulerMonitorEvent/SystemHealth/SystemIdle)[1]', 'int') AS SystemIdle\n" +
		"    FROM\n" +
		"    (\n" +
		"        SELECT CONVERT(XML, record) AS record\n" +
		"        FROM sys.dm_os_ring_buffers\n" +
		"        WHERE ring_buffer_type = N'RING_BUFFER_SCHEDULER_MONITOR'\n" +
		"              AND record LIKE '%<SystemHealth>%'\n" +
		"    ) AS rx\n" +
		") AS r\n" +
		"ORDER BY r.record_id DESC;\n" +
		"SELECT @cpuUsage AS cpu_usage; \n" ;

		/// <summary>
		/// sys.master_files counts size in 8 KB pages, so size * 8.0 gives KB: 12800 pages yield
		/// 102400. Only type 0 (data) files are summed per database, which leaves log files out. A
		/// database with no such row gets a NULL Size. That sorts after every number under DESC, so
		/// it reaches the top 10 only when fewer than ten databases have sizes.
		/// </summary>
		public static readonly string GetTop10Databases =
			"WITH fs\n" +
     "AS (SELECT database_id, \n" +
                "type, \n" +
                "size * 8.0 size\n" +
         "FROM sys.master_files)\n" +
     "SELECT top 10 Name, \n" +
     "(\n" +
         "SELECT CONVERT(FLOAT,SUM(size))\n" +
         "FROM fs\n" +
         "WHERE type = 0\n" +
               "AND fs.database_id = db.database_id\n" +
     ") Size\n" +
     "FROM sys.databases db\n" +
     "ORDER BY Size desc;";
    }
}
