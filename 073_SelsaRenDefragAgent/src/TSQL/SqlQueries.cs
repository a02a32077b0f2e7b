/*
 * Holds the T-SQL text the agent sends to SQL Server: catalog and DMV reads for databases, tables,
 * indexes, server load, log usage, blocking and missing indexes, plus ALTER INDEX, DROP INDEX and
 * statistics-table statements. Every member is a static readonly string. Most carry
 * composite-format placeholders such as {0}, {1} and {2}, which must be substituted before the
 * text is valid T-SQL; GetDatabaseNameQuery instead expects a bound @databaseId parameter. The
 * index-listing queries use DB_ID(), OBJECT_NAME and database-scoped catalog views, so they
 * describe whichever database the connection is using. GetProcessIdQuery and
 * GetPercentOperationCompleteQuery work as a pair to follow the progress of a running statement by
 * session id.
 */
using System;
using System.Linq;

namespace SelsaRen.Defrag.Agent.TSQL
{
    /// <summary>
    /// Static container with no state beyond its readonly strings, which are set once when the type
    /// is first used. The one field built from an interpolated string has no interpolation holes,
    /// so every value is fixed text.
    /// </summary>
    static class SqlQueries
    {
        /// <summary>
        /// Lists every database on the instance. State is the numeric state code from
        /// sys.databases, where 0 means ONLINE, so databases that cannot be opened can be told
        /// apart from usable ones.
        /// </summary>
        public static readonly string GetDatabasesQuery =
            "select " +
                "name as Name, " +
                "database_id as Id, " +
                "state as State " +
            "from sys.databases";

        /// <summary>
        /// Lists the user tables of the current database only, since sys.tables is database-scoped.
        /// SchemaName is resolved from schema_id, so the SchemaName and Name pair can fill the
        /// [{1}].[{2}] slots of the ALTER INDEX templates below.
        /// </summary>
        public static readonly string GetTablesQuery =
            "select " +
                "name as Name, " +
                "object_id as Id, " +
                "SCHEMA_NAME(schema_id) as SchemaName " +
            "from sys.tables";

        public static readonly string GetProcessIdQuery =
            "select @@SPID";

        /// <summary>
        /// Produces one row of six float columns; the earlier SELECTs only assign variables, and
        /// SET NOCOUNT ON keeps row-count messages out. cpu_usage is 100 minus SystemIdle from the
        /// newest SystemHealth record in the scheduler-monitor ring buffer, so SystemIdle 85 gives
        /// 15. memory_usage and memory_Total are available and total physical memory in MB
        /// (kb/1024.0). hard_disk_usage is free volume space in MB, assigned over one row per
        /// database file, so it keeps the value of one of those rows. active_job_count counts Agent
        /// jobs that started and have not stopped; active_transactions counts sessions whose
        /// open_tran is exactly 1.
        /// </summary>
        public static readonly string GetEnviromentResourcesQuery =
            "DECLARE @cpuUsage float, @memoryUsage float, @hardDiskUsage float, @activeJobCount float, @activeTransactions float, @memoryTotal float " +
            "SET NOCOUNT ON;" +
            "SELECT TOP 1 @cpuUsage = 100 - r.SystemIdle " +
            "FROM " +
               "(SELECT " +
                   "rx.record.value('(./Record/@id)[1]', 'int') AS record_id, " +
                   "rx.record.value('(./Record/SchedulerMonitorEvent/SystemHealth/SystemIdle)[1]', " +
                   "'int') AS SystemIdle " +
                "FROM " +
                   "( " +
                       "SELECT " +
                           "CONVERT(XML, record) AS record " +
                       "FROM sys.dm_os_ring_buffers " +
                       "WHERE ring_buffer_type = N'RING_BUFFER_SCHEDULER_MONITOR' " +
                       "AND record LIKE '%<SystemHealth>%') AS rx " +
              ") AS r " +
            "ORDER BY r.record_id DESC " +
            "SELECT @memoryUsage = CONVERT(float, (available_physical_memory_kb)/1024.0) from sys.dm_os_sys_memory " +
            "SELECT @memoryTotal = CONVERT(float, (total_physical_memory_kb)/1024.0) from sys.dm_os_sys_memory " +
            "SELECT @hardDiskUsage = CONVERT(float,hdd.available_bytes/1048576.0) FROM sys.master_files mf CROSS APPLY sys.dm_os_volume_stats(mf.database_id, mf.FILE_ID) hdd " +
            "SELECT @activeJobCount = COUNT(sj.name) FROM msdb.dbo.sysjobactivity AS sja INNER JOIN msdb.dbo.sysjobs AS sj ON sja.[job_id] = sj.[job_id] WHERE sja.[start_execution_date] IS NOT NULL AND sja.[stop_execution_date] IS NULL; " +
            "SELECT @activeTransactions = count(open_tran) FROM sys.sysprocesses WHERE open_tran = 1 " +
            "SELECT @cpuUsage as cpu_usage, @memoryUsage as memory_usage, @hardDiskUsage as hard_disk_usage, @activeJobCount as active_job_count, @activeTransactions as active_transactions, @memoryTotal as memory_Total";

        /// <summary>
        /// {0} is a session id such as the one GetProcessIdQuery returns. percent_complete is read
        /// from that session's current request, so the result is empty while the session is idle,
        /// and it stays 0 for commands that do not report progress.
        /// </summary>
        public static readonly string GetPercentOperationCompleteQuery =
            "SELECT percent_complete FROM sys.dm_exec_requests WHERE session_id = {0}";

        /// <summary>
        /// Fills three temp tables in order. #IndexesInfo holds per-index size, fragmentation from
        /// dm_db_index_physical_stats in mode '{0}', comma-joined key and included columns, and
        /// usage counts. #DuplicateIndexs holds indexes that share key and included lists with
        /// another index on the same object, where two NULL include lists count as equal.
        /// #IndexToDrop keeps, per group, the lowest id that is primary and unique, else primary or
        /// unique, else any. Example: PK 1 and index 5 both on Id give index 5 CanDrop 1 and
        /// OriginalIndex 1. {1} and {2} follow WHERE 1=1, so each is empty or an AND clause.
        /// </summary>
        public static readonly string GetIndiciesQuery =
            "IF EXISTS (SELECT [object_id] FROM tempdb.sys.objects (NOLOCK) WHERE [object_id] = OBJECT_ID('tempdb.dbo.#IndexesInfo')) " +
                "DROP TABLE #IndexesInfo " +
            "SELECT * INTO #IndexesInfo " +
            "FROM (" +
                  "SELECT " +
                     "SCHEMA_NAME([sObj].[schema_id]) AS [SchemaName], " +
                     "[sObj].[name] AS [ObjectName], " +
                     "[sIdx].[object_id] AS [ObjectId], " +
                     "[sIdx].[index_id] AS [IndexID], " +
                     "ISNULL([sIdx].[name], 'N/A') AS [IndexName], " +
                     "[sIdx].[type] AS [IndexType], " +
                     "CAST([IdxSizeDetails].[IndexSizeInKB] AS float) AS IndexSizeInKB, " +
                     "[sIdx].[fill_factor] AS [FillFactor], " +
                     "CAST([sdmfIPS].[avg_fragmentation_in_percent] AS float) AS [AvgPctFrag], " +
                     "is_disabled AS IsDisabled, " +
                     "[sdmfIPS].[fragment_count], " +
                     "[sdmfIPS].[page_count] as [PagesCount], " +
                     "[sdmfIPS].database_id AS [DatabaseID], " +
                     "[sIdx].is_unique AS [IsUnique], " +
                     "[sIdx].[is_primary_key] AS [IsPrimary], " +
                     "SUBSTRING(( " +
                         "SELECT " +
                             "',' + ac.name " +
                         "FROM sys.tables AS st " +
                         "INNER JOIN sys.indexes AS i ON st.[object_id] = i.[object_id] " +
                         "INNER JOIN sys.index_columns AS ic ON i.[object_id] = ic.[object_id] AND i.[index_id] = ic.[index_id] " +
                         "INNER JOIN sys.all_columns AS ac ON st.[object_id] = ac.[object_id] AND ic.[column_id] = ac.[column_id] " +
                         "WHERE [sIdx].[object_id] = i.[object_id] AND [sIdx].index_id = i.index_id AND ic.is_included_column = 0 " +
                         "ORDER BY ic.key_ordinal FOR XML PATH('')), 2, 8000) AS KeyCols, " +
                    "SUBSTRING( " +
                        "(SELECT " +
                            "',' + ac.name " +
                        "FROM sys.tables AS st " +
                        "INNER JOIN sys.indexes AS i ON st.[object_id] = i.[object_id] " +
                        "INNER JOIN sys.index_columns AS ic ON i.[object_id] = ic.[object_id] AND i.[index_id] = ic.[index_id] " +
                        "INNER JOIN sys.all_columns AS ac ON st.[object_id] = ac.[object_id] AND ic.[column_id] = ac.[column_id] " +
                        "WHERE [sIdx].[object_id] = i.[object_id] AND [sIdx].index_id = i.index_id AND ic.is_included_column = 0 " +
                        "ORDER BY ac.name FOR XML PATH('')), 2, 8000) AS KeyColsOrdered, " +
                    "SUBSTRING( " +
                        "(SELECT " +
                            "',' + ac.name " +
                        "FROM sys.tables AS st " +
                        "INNER JOIN sys.indexes AS i ON st.[object_id] = i.[object_id] " +
                        "INNER JOIN sys.index_columns AS ic ON i.[object_id] = ic.[object_id] AND i.[index_id] = ic.[index_id] " +
                        "INNER JOIN sys.all_columns AS ac ON st.[object_id] = ac.[object_id] AND ic.[column_id] = ac.[column_id] " +
                        "WHERE [sIdx].[object_id] = i.[object_id] AND [sIdx].index_id = i.index_id AND ic.is_included_column = 1 " +
                        "ORDER BY ic.key_ordinal FOR XML PATH('')), 2, 8000) AS IncludedCols, " +
                    "SUBSTRING( " +
                        "(SELECT " +
                            "',' + ac.name " +
                        "FROM sys.tables AS st " +
                        "INNER JOIN sys.indexes AS i ON st.[object_id] = i.[object_id] " +
                        "INNER JOIN sys.index_columns AS ic ON i.[object_id] = ic.[object_id] AND i.[index_id] = ic.[index_id] " +
                        "INNER JOIN sys.all_columns AS ac ON st.[object_id] = ac.[object_id] AND ic.[column_id] = ac.[column_id] " +
                        "WHERE [sIdx].[object_id] = i.[object_id] AND [sIdx].index_id = i.index_id AND ic.is_included_column = 1 " +
                        "ORDER BY ac.name FOR XML PATH('')), 2, 8000) AS IncludedColsOrdered, " +
                    "SUBSTRING( " +
                        "(SELECT " +
                            "',' + ac.name " +
                        "FROM sys.tables AS st " +
                        "INNER JOIN sys.indexes AS i ON st.[object_id] = i.[object_id] " +
                        "INNER JOIN sys.index_columns AS ic ON i.[object_id] = ic.[object_id] AND i.[index_id] = ic.[index_id] " +
                        "INNER JOIN sys.all_columns AS ac ON st.[object_id] = ac.[object_id] AND ic.[column_id] = ac.[column_id] " +
                        "WHERE [sIdx].[object_id] = i.[object_id] AND [sIdx].index_id = i.index_id " +
                        "ORDER BY ac.name FOR XML PATH('')), 2, 8000) AS AllColsOrdered, " +
                    "(SELECT " +
                        "SUM(CASE sty.name WHEN 'nvarchar' THEN sc.max_length / 2 " +
                        "ELSE sc.max_length END) " +
                        "FROM sys.indexes AS i " +
                        "INNER JOIN sys.tables AS t ON t.[object_id] = i.[object_id] " +
                        "INNER JOIN  sys.schemas ss ON ss.[schema_id] = t.[schema_id] " +
                        "INNER JOIN  sys.index_columns AS sic ON sic.object_id = mst.object_id AND sic.index_id = [sIdx].index_id " +
                        "INNER JOIN sys.columns AS sc ON sc.object_id = t.object_id AND sc.column_id = sic.column_id " +
                        "INNER JOIN sys.types AS sty  ON sc.user_type_id = sty.user_type_id " +
                        "WHERE [sIdx].[object_id] = i.[object_id] AND [sIdx].index_id = i.index_id AND sic.key_ordinal > 0) AS [KeyCols_data_length_bytes], " +
                     "(s.user_seeks + s.user_scans + s.user_lookups) AS [Hits], " +
                     "RTRIM(CONVERT(NVARCHAR(10), CAST(CASE WHEN (s.user_seeks + s.user_scans + s.user_lookups) = 0 THEN 0 ELSE CONVERT(REAL, (s.user_seeks + s.user_scans + s.user_lookups)) * 100 " +
                     "/ CASE(s.user_seeks + s.user_scans + s.user_lookups + s.user_updates) WHEN 0 THEN 1 ELSE CONVERT(REAL, (s.user_seeks + s.user_scans + s.user_lookups + s.user_updates)) END END AS DECIMAL(18,2)))) AS [Reads_Ratio], " +
                     "RTRIM(CONVERT(NVARCHAR(10), CAST(CASE WHEN s.user_updates = 0 THEN 0 ELSE CONVERT(REAL, s.user_updates) * 100 / CASE(s.user_seeks + s.user_scans + s.user_lookups + s.user_updates) WHEN 0 THEN 1 ELSE CONVERT(REAL, (s.user_seeks + s.user_scans + s.user_lookups + s.user_updates)) END END AS DECIMAL(18,2)))) AS [Writes_Ratio], " +
                     "s.user_updates, " +
                     "s.last_user_update " +
                     "FROM[sys].[indexes] AS [sIdx] " +
                     "INNER JOIN[sys].[tables] AS mst ON mst.object_id = [sIdx].object_id " +
                     "INNER JOIN [sys].[objects] AS [sObj] ON [sIdx].[object_id] = [sObj].[object_id] " +
                     "LEFT JOIN [sys].[partitions] AS [sPtn] ON [sIdx].[object_id] = [sPtn].[object_id] AND [sIdx].[index_id] = [sPtn].[index_id] " +
                     "LEFT JOIN (SELECT [sIdx].[object_id], [sIdx].[index_id], SUM([sAU].[used_pages]) * 8 AS [IndexSizeInKB] " +
                         "FROM[sys].[indexes] AS [sIdx] " +
                         "INNER JOIN [sys].[partitions] AS [sPtn] ON [sIdx].[object_id] = [sPtn].[object_id] AND [sIdx].[index_id] = [sPtn].[index_id] " +
                         "INNER JOIN [sys].[allocation_units] AS [sAU] ON [sPtn].[partition_id] = [sAU].[container_id] " +
                         "GROUP BY[sIdx].[object_id], [sIdx].[index_id])" +
                         "[IdxSizeDetails] ON[sIdx].[object_id] = [IdxSizeDetails].[object_id] AND[sIdx].[index_id] = [IdxSizeDetails].[index_id] " +
                     "LEFT JOIN [sys].[dm_db_index_usage_stats] AS s ON s.object_id = [sIdx].object_id AND s.index_id = [sIdx].index_id " +
                     "LEFT JOIN [sys].[dm_db_index_physical_stats] (DB_ID(),NULL,NULL,NULL,'{0}') [sdmfIPS] ON [sIdx].[object_id] = [sdmfIPS].[object_id] AND [sIdx].[index_id] = [sdmfIPS].[index_id] " +
                         "AND [sdmfIPS].[database_id] = DB_ID() " +
                             "AND [sdmfIPS].alloc_unit_type_desc = 'IN_ROW_DATA' " +
                     "WHERE[sObj].[type] IN('U','V') " +
                         "AND [sObj].[is_ms_shipped] = 0x0 " +
                         "AND [sIdx].[index_id] <> 0 " +
                         ") " +
                         "AS [IndexesInfo] " +
            "IF EXISTS (SELECT [object_id] FROM tempdb.sys.objects (NOLOCK) WHERE [object_id] = OBJECT_ID('tempdb.dbo.#DuplicateIndexs')) " +
                "DROP TABLE #DuplicateIndexs " +
            "SELECT * INTO #DuplicateIndexs " +
            "FROM ( " +
                "SELECT " +
                    "I.* " +
                "FROM #IndexesInfo I " +
                "INNER JOIN #IndexesInfo I2 " +
                    "ON I.[databaseID] = I2.[databaseID] " +
                    "AND I.[objectID] = I2.[objectID] " +
                    "AND I.[indexID] <> I2.[indexID] " +
                    "AND I.[KeyCols] = I2.[KeyCols] " +
                    "AND (I.IncludedCols = I2.IncludedCols OR (I.IncludedCols IS NULL AND I2.IncludedCols IS NULL)) " +
                "WHERE I.indexType IN (1,2,5,6) " +
                "AND I2.indexType IN (1,2,5,6) " +
                ")AS [DuplicateIndex] " +
            "IF EXISTS (SELECT [object_id] FROM tempdb.sys.objects (NOLOCK) WHERE [object_id] = OBJECT_ID('tempdb.dbo.#IndexToDrop')) " +
                "DROP TABLE #IndexToDrop " +
            "SELECT * INTO #IndexToDrop " +
            "FROM (" +
            "SELECT " +
                "I.IndexID, " +
                "I.ObjectId, " +
                "I2.IndexID AS OriginalId " +
            "FROM #IndexesInfo I " +
            "INNER JOIN #IndexesInfo I2 " +
                "ON I.[databaseID] = I2.[databaseID] " +
                "AND I.[objectID] = I2.[objectID] " +
                "AND I.[indexID] <> I2.[indexID] " +
                "AND I.[KeyCols] = I2.[KeyCols] " +
                "AND (I.IncludedCols = I2.IncludedCols OR (I.IncludedCols IS NULL AND I2.IncludedCols IS NULL)) " +
            "WHERE I.indexType IN (1,2,5,6) " +
            "AND I2.indexType IN (1,2,5,6) " +
            "AND I.[indexID] NOT IN ( " +
                    "SELECT " +
                        "COALESCE((SELECT MIN(tI3.[indexID]) " +
                            "FROM #IndexesInfo tI3 " +
                            "WHERE tI3.[databaseID] = I.[databaseID] " +
                                "AND tI3.[objectID] = I.[objectID] " +
                                "AND tI3.[KeyCols] = I.[KeyCols] " +
                                "AND(tI3.IncludedCols = I.IncludedCols OR (tI3.IncludedCols IS NULL AND I.IncludedCols IS NULL)) " +
                                "AND (tI3.IsUnique = 1 " +
                                "AND tI3.IsPrimary = 1) " +
                            "GROUP BY tI3.[objectID], tI3.KeyCols, tI3.IncludedCols, tI3.[KeyColsOrdered], tI3.IncludedColsOrdered), " +
                            "(SELECT MIN(tI3.[indexID]) " +
                            "FROM #IndexesInfo tI3 " +
                            "WHERE tI3.[databaseID] = I.[databaseID] " +
                                "AND tI3.[objectID] = I.[objectID] " +
                                "AND tI3.[KeyCols] = I.[KeyCols] " +
                                "AND (tI3.IncludedCols = I.IncludedCols OR (tI3.IncludedCols IS NULL AND I.IncludedCols IS NULL)) " +
                                "AND (tI3.IsUnique = 1 OR tI3.IsPrimary = 1) " +
                            "GROUP BY tI3.[objectID], tI3.KeyCols, tI3.IncludedCols, tI3.[KeyColsOrdered], tI3.IncludedColsOrdered), " +
                            "(SELECT MIN(tI3.[indexID]) " +
                            "FROM #IndexesInfo tI3 " +
                            "WHERE tI3.[databaseID] = I.[databaseID] " +
                                "AND tI3.[objectID] = I.[objectID] " +
                                "AND tI3.[KeyCols] = I.[KeyCols] " +
                                "AND (tI3.IncludedCols = I.IncludedCols OR (tI3.IncludedCols IS NULL AND I.IncludedCols IS NULL)) " +
                            "GROUP BY tI3.[objectID], tI3.KeyCols, tI3.IncludedCols, tI3.[KeyColsOrdered], tI3.IncludedColsOrdered)" +
                        ")" +
                    ")" +
                ") AS [IndexToDrop] " +
            "SELECT " +
                "DISTINCT " +
                "#IndexesInfo.SchemaName, " +
                "#IndexesInfo.ObjectName, " +
                "#IndexesInfo.ObjectId, " +
                "#IndexesInfo.IndexID, " +
                "#IndexesInfo.IndexName, " +
                "#IndexesInfo.IndexType, " +
                "#IndexesInfo.IndexSizeInKB, " +
                "#IndexesInfo.[FillFactor], " +
                "#IndexesInfo.AvgPctFrag, " +
                "#IndexesInfo.IsDisabled, " +
                "#IndexesInfo.fragment_count, " +
                "#IndexesInfo.PagesCount, " +
                "CAST(CASE " +
                    "WHEN EXISTS(SELECT IndexID FROM #DuplicateIndexs " +
                                "WHERE #DuplicateIndexs.IndexID = #IndexesInfo.IndexID " +
                                    "AND #DuplicateIndexs.ObjectId = #IndexesInfo.ObjectId) THEN 1 " +
                    "ELSE 0 " +
                "END AS bit) AS IsDuplicate, " +
                "CAST(CASE " +
                    "WHEN EXISTS (SELECT IndexID FROM #IndexToDrop " +
                                    "WHERE #IndexToDrop.IndexID = #IndexesInfo.IndexID " +
                                        "AND #IndexToDrop.ObjectId = #IndexesInfo.ObjectId) THEN 1 " +
                    "ELSE 0 " +
                "END AS bit) AS CanDrop, " +
                "CAST(CASE " +
                    "WHEN (#IndexesInfo.Hits) = 0 " +
                        "AND #IndexesInfo.IsPrimary = 0 " +
                        "AND #IndexesInfo.IndexType IN (2,6) THEN 1 " +
                    "ELSE 0 " +
                "END AS bit) AS IsUnused, " +
                "CASE " +
                    "WHEN EXISTS (SELECT IndexID FROM #IndexToDrop " +
                        "WHERE #IndexToDrop.IndexID = #IndexesInfo.IndexID " +
                            "AND #IndexToDrop.ObjectId = #IndexesInfo.ObjectId) THEN (SELECT TOP 1 #IndexToDrop.OriginalId FROM #IndexToDrop WHERE #IndexToDrop.IndexID = #IndexesInfo.IndexID AND #IndexToDrop.ObjectId = #IndexesInfo.ObjectId) " +
                    "ELSE 0 " +
                "END AS OriginalIndex, " +
                "CAST(CASE " +
                    "WHEN (#IndexesInfo.Hits) = 0 " +
                        "AND #IndexesInfo.IsPrimary = 0 " +
                        "AND #IndexesInfo.IndexType IN (2,6) " +
                        "AND (#IndexesInfo.last_user_update) > 0 THEN 1 " +
                    "ELSE 0 " +
                "END AS bit) AS UnusedHasUpdates " +
            "FROM #IndexesInfo " +
            "WHERE 1=1 {1} {2}" +
            "IF EXISTS (SELECT[object_id] FROM tempdb.sys.objects (NOLOCK) WHERE[object_id] = OBJECT_ID('tempdb.dbo.#IndexToDrop'))" +
                "DROP TABLE #IndexToDrop " +
            "IF EXISTS(SELECT[object_id] FROM tempdb.sys.objects (NOLOCK) WHERE[object_id] = OBJECT_ID('tempdb.dbo.#DuplicateIndexs')) DROP TABLE #DuplicateIndexs " +
            "IF EXISTS(SELECT[object_id] FROM tempdb.sys.objects (NOLOCK) WHERE[object_id] = OBJECT_ID('tempdb.dbo.#IndexesInfo')) DROP TABLE #IndexesInfo";

        /// <summary>
        /// Returns one row per index with the same first twelve column names as GetIndiciesQuery.
        /// IsDuplicate, CanDrop, IsUnused and OriginalId are fixed at 0, so no duplicate analysis
        /// runs. PagesCount is IndexSizeInKB/8, which is the used pages over all allocation units:
        /// 1000 KB gives 125. Fragmentation comes from physical stats in mode '{0}'. PageDensity
        /// comes from a second call fixed at SAMPLED, because avg_page_space_used_in_percent is
        /// NULL in LIMITED mode. {1} and {2} are appended after the WHERE conditions, so each is
        /// empty or starts with AND.
        /// </summary>
        public static readonly string GetIndiciesQueryNew =
                     "SELECT SCHEMA_NAME([sObj].[schema_id]) AS [SchemaName], " +
                     " [sObj].[name] AS [ObjectName], " +
                     " [sIdx].[object_id] as ObjectId, " +
                     " [sIdx].[index_id] AS [IndexID], " +
                     " ISNULL([sIdx].[name], 'N/A') AS [IndexName], " +
                     " [sIdx].[type] AS [IndexType], " +
                     " CAST([IdxSizeDetails].[IndexSizeInKB] AS float) AS IndexSizeInKB, " +
                     " [sIdx].[fill_factor] AS [FillFactor], " +
                     " CAST([sdmfIPS].[avg_fragmentation_in_percent] AS float) AS [AvgPctFrag], " +
                     " is_disabled AS IsDisabled, " +
                     " [sdmfIPS].[fragment_count], " +
                     " [IndexSizeInKB]/8 as [PagesCount], " +
                     " CAST (0 AS bit) AS IsDuplicate, " +
                    " CAST (0 AS bit) AS CanDrop, " +
                    " CAST (0 AS bit) AS IsUnused, " +
                    " 0 AS OriginalId, " +
                    " [sdmfIPS1].[avg_page_space_used_in_percent] AS [PageDensity]" +
                    " FROM [sys].[indexes] AS [sIdx] " +
                    " INNER JOIN [sys].[objects] AS [sObj] ON [sIdx].[object_id] = [sObj].[object_id] " +
                    " LEFT JOIN  [sys].[partitions] AS [sPtn] ON [sIdx].[object_id] = [sPtn].[object_id] AND [sIdx].[index_id] = [sPtn].[index_id] " +
                     "LEFT JOIN ( " +
                     "SELECT [sIdx].[object_id], [sIdx].[index_id], SUM([sAU].[used_pages]) * 8 AS [IndexSizeInKB] FROM [sys].[indexes] AS [sIdx] " +
                     "INNER JOIN [sys].[partitions] AS [sPtn] ON [sIdx].[object_id] = [sPtn].[object_id] AND [sIdx].[index_id] = [sPtn].[index_id] " +
                     "INNER JOIN [sys].[allocation_units] AS [sAU] ON [sPtn].[partition_id] = [sAU].[container_id] " +
                     "GROUP BY [sIdx].[object_id], [sIdx].[index_id]" +
                     ") [IdxSizeDetails] " +
                     "ON [sIdx].[object_id] = [IdxSizeDetails].[object_id] AND [sIdx].[index_id] = [IdxSizeDetails].[index_id] " +
                     "LEFT JOIN [sys].[dm_db_index_physical_stats] (DB_ID(),NULL,NULL,NULL,'{0}') [sdmfIPS] ON [sIdx].[object_id] = [sdmfIPS].[object_id] AND [sIdx].[index_id] = [sdmfIPS].[index_id] " +
                     "AND [sdmfIPS].[database_id] = DB_ID() " +
                     "AND [sdmfIPS].alloc_unit_type_desc = 'IN_ROW_DATA' " +
                     "LEFT JOIN [sys].[dm_db_index_physical_stats] (DB_ID(),NULL,NULL,NULL,'SAMPLED') [sdmfIPS1] ON [sIdx].[object_id] = [sdmfIPS1].[object_id] AND [sIdx].[index_id] = [sdmfIPS1].[index_id] " +
                     "AND [sdmfIPS1].[database_id] = DB_ID() " +
                     "AND [sdmfIPS1].alloc_unit_type_desc = 'IN_ROW_DATA' " +
                     "WHERE " +
                     " [sObj].[type] IN ('U','V') " +
                     " AND [sObj].[is_ms_shipped] = 0x0 " +
                     " and [sIdx].[index_id] <> 0 " +
                     "{1} {2} ";

        /// <summary>
        /// Pairs indexes on the same table name when the later index's column list begins with the
        /// earlier index's whole list; sqlId is the higher index id and OriginalId the lower one.
        /// Lists are joined with ', ' in index_column_id order, included columns too, and STUFF
        /// strips the leading ', '. Appending ',' keeps the prefix test on column boundaries: t1
        /// 'A, B' matches t2 'A, B, C' because the first 5 characters of 'A, B, C,' are 'A, B,',
        /// while 'A, Bx' fails. Identical lists pair only when the index names differ. DISTINCT
        /// collapses the one-row-per-column join into one row per index.
        /// </summary>
        public static readonly string GetDuplicateIndexesQuery =
                " SELECT " +
                " t1.schemaName, " +
                " t1.tablename, " +
                " t1.ObjectId, " +
                " t2.indexId AS sqlId, " +
                " t2.indexname AS IndexName, " +
                " t1.indexId As OriginalId, " +
                " t1.indexname AS originalName " +
                "FROM " +
                 "(SELECT DISTINCT " +
                    "object_name(i.object_id) tablename, " +
                    "i.name indexname, " +
                    "i.object_id AS ObjectId, " +
                    "i.index_id AS indexId, " +
                    "SCHEMA_NAME(tbl.schema_id) AS schemaName, " +
                    "(" +
                        "SELECT DISTINCT " +
                            "STUFF((SELECT ', ' + c.name FROM sys.index_columns ic1 INNER JOIN sys.columns c ON ic1.object_id = c.object_id AND ic1.column_id = c.column_id " +
                                "WHERE ic1.index_id = ic.index_id AND ic1.object_id = i.object_id AND ic1.index_id = i.index_id " +
                                "ORDER BY index_column_id FOR XML PATH('')), 1, 2, '') " +
                        "FROM sys.index_columns ic " +
                        "WHERE object_id = i.object_id AND index_id = i.index_id) " +
                    "AS columnlist " +
                 "FROM " +
                    "sys.indexes i INNER JOIN sys.index_columns ic ON i.object_id=ic.object_id " +
                    "AND i.index_id= ic.index_id " +
                    " INNER JOIN sys.objects o ON i.object_id= o.object_id LEFT JOIN sys.tables AS tbl ON i.object_id = tbl.object_id WHERE o.is_ms_shipped= 0) t1 INNER JOIN " +
                 "(SELECT DISTINCT " +
                    "object_name(i.object_id) tablename," +
                    "i.name indexname, " +
                    "i.index_id AS indexId, " +
                    "(SELECT DISTINCT " +
                        "STUFF((SELECT ', ' + c.name FROM sys.index_columns ic1 " +
                            " INNER JOIN sys.columns c " +
                                "ON ic1.object_id= c.object_id AND ic1.column_id = c.column_id" +
                            " WHERE ic1.index_id = ic.index_id AND ic1.object_id = i.object_id AND ic1.index_id= i.index_id " +
                            " ORDER BY index_column_id FOR XML PATH('')),1,2,'') " +
                            " FROM sys.index_columns ic WHERE object_id = i.object_id and index_id = i.index_id) AS columnlist" +
                " FROM" +
                    " sys.indexes i" +
                    " INNER JOIN " +
                    " sys.index_columns ic ON i.object_id = ic.object_id " +
                    " AND i.index_id = ic.index_id INNER JOIN sys.objects o ON i.object_id = o.object_id WHERE o.is_ms_shipped= 0) t2 " +
                " ON " +
                    " t1.tablename = t2.tablename " +
                    " AND SUBSTRING(t2.columnlist + ',',1, len(t1.columnlist) + 1) = t1.columnlist + ',' " +
                    " AND (t1.columnlist<> t2.columnlist OR " +
                    " (t1.columnlist= t2.columnlist AND " +
                    " t1.indexname <> t2.indexname))" +
                    " AND t1.indexId < t2.indexId ";

        /// <summary>
        /// Per-index rowstore listing that leaves out index types 5, 6 and 7 (columnstore and hash)
        /// and adds IsPadded and the server's ProductVersion. The $ prefix turns '{{0}}' into the
        /// literal '{0}', matching the other placeholders. Physical stats are first grouped per
        /// object, index and allocation-unit type, so partitions and levels merge into one row.
        /// Page and fragment counts are summed, fragmentation takes the maximum and page density
        /// the average. For example, partitions at 30% over 100 pages and at 60% over 300 pages
        /// give 60% over 400 pages. Only the IN_ROW_DATA group is joined.
        /// </summary>
        public static readonly string GetIndiciesQueryNew1 =
                     "SELECT SCHEMA_NAME([sObj].[schema_id]) AS [SchemaName], [sObj].[name] AS [ObjectName], [sIdx].[object_id] as ObjectId, [sIdx].[index_id] AS [IndexID], ISNULL([sIdx].[name], 'N/A') AS [IndexName], " +
                     "[sIdx].[type] AS [IndexType], CAST([IndexSizeInKB] AS float) AS IndexSizeInKB, [sIdx].[fill_factor] AS [FillFactor], CAST([sdmfIPS].[avg_fragmentation_in_percent] AS float) AS [AvgPctFrag], is_disabled AS IsDisabled, sdmfIPS.fragment_count, sdmfIPS.page_count as [PagesCount]," +
                    " CAST (0 AS bit) AS IsDuplicate, CAST (0 AS bit) AS CanDrop, CAST (0 AS bit) AS IsUnused, 0 AS OriginalId, [sdmfIPS].[avg_page_space_used_in_percent] AS [PageDensity]," +
                             "SERVERPROPERTY('ProductVersion') AS ProductVersion, " +
                            "[sIdx].[is_padded] AS [IsPadded] " +
                    "FROM [sys].[indexes] AS [sIdx] INNER JOIN [sys].[objects] AS [sObj] ON [sIdx].[object_id] = [sObj].[object_id] LEFT JOIN" +
                    "(SELECT[sIdx].[object_id], [sIdx].[index_id], SUM([sAU].[used_pages]) * 8 AS[IndexSizeInKB] FROM[sys].[indexes] AS[sIdx] " +
                     "INNER JOIN[sys].[partitions] AS[sPtn] ON[sIdx].[object_id] = [sPtn].[object_id] AND[sIdx].[index_id] = [sPtn].[index_id] " +
                     "INNER JOIN[sys].[allocation_units] AS[sAU] ON[sPtn].[partition_id] = [sAU].[container_id] " +
                     "GROUP BY[sIdx].[object_id], [sIdx].[index_id])" +
                     "[IdxSizeDetails] ON[sIdx].[object_id] = [IdxSizeDetails].[object_id] AND[sIdx].[index_id] = [IdxSizeDetails].[index_id] " +
                     "LEFT JOIN (" +
                     "(SELECT alloc_unit_type_desc, database_id, object_id, index_id, SUM(page_count) AS page_count, MAX(avg_fragmentation_in_percent) as avg_fragmentation_in_percent," +
                     "SUM(fragment_count) AS fragment_count, AVG(avg_page_space_used_in_percent) AS avg_page_space_used_in_percent " +
                     $"FROM [sys].[dm_db_index_physical_stats] (DB_ID(),NULL,NULL,NULL,'{{0}}') GROUP BY index_id, object_id, database_id, alloc_unit_type_desc " +
                     ")) [sdmfIPS] ON [sIdx].[object_id] = [sdmfIPS].[object_id] AND [sIdx].[index_id] = [sdmfIPS].[index_id] AND [sdmfIPS].[database_id] = DB_ID() AND [sdmfIPS].alloc_unit_type_desc = 'IN_ROW_DATA' " +
                    "WHERE  [sObj].[type] IN ('U','V')  AND [sObj].[is_ms_shipped] = 0x0  and [sIdx].[index_id]  <> 0 " +
                    "and sIdx.type not in (5,6,7) {1} {2} ";

        /// <summary>
        /// Reads columnstore indexes from sys.column_store_row_groups and gives one row per row
        /// group, not per index. AvgPctFrag is the share of deleted rows, computed in integer
        /// arithmetic before the cast: 15 deleted out of 200 rows gives 1500/200 = 7, not 7.5.
        /// IndexSizeInKB divides bytes by 1000. Page-level columns are NULL and IsPadded is 0, so
        /// the rows line up with GetIndiciesQueryNew1 except for its ProductVersion column.
        /// sys.indexes is left-joined, but the WHERE test on index_id drops row groups that have no
        /// matching index.
        /// </summary>
        public static readonly string GetColumnstoreIndiciesQuery =
                     "SELECT SCHEMA_NAME([sObj].[schema_id]) AS [SchemaName], [sObj].[name] AS [ObjectName], [sIdx].[object_id] as ObjectId, [sIdx].[index_id] AS [IndexID], " +
                     "ISNULL([sIdx].[name], 'N/A') AS [IndexName], [sIdx].[type] AS [IndexType], Cast(s.size_in_bytes / 1000 as float) as IndexSizeInKB, [sIdx].[fill_factor] AS [FillFactor], " +
                     "Cast(100*s.deleted_rows/s.total_rows as float) as AvgPctFrag, is_disabled AS IsDisabled, " +
                     "NULL AS fragment_count, NULL as PagesCount, CAST (0 AS bit) AS IsDuplicate, " +
                     "CAST (0 AS bit) AS CanDrop, CAST (0 AS bit) AS IsUnused, 0 AS OriginalId, NULL as PageDensity, CAST (0 AS bit) as IsPadded " +
                    "FROM sys.column_store_row_groups s inner join sys.objects as sObj on s.object_id = sObj.object_id " +
                    "left join sys.indexes as sIdx " +
                    "on sObj.object_id = sIdx.object_id and s.index_id = sIdx.index_id WHERE  [sObj].[type] IN ('U','V')  AND [sObj].[is_ms_shipped] = 0x0  and [sIdx].[index_id] <> 0 " +
                    "{1} {2} ";

        public static readonly string GetDatabaseNameQuery =
            "select name from sys.databases where database_id = @databaseId";

        /// <summary>
        /// {0} is the index name, {1} the schema and {2} the table. The template adds the brackets,
        /// so names are passed without them. {3} sets MAXDOP for the rebuild, where 0 leaves the
        /// degree to the server setting. Without ONLINE, the rebuild runs offline.
        /// </summary>
        public static readonly string RebuildIndex =
            "ALTER INDEX [{0}] ON [{1}].[{2}] REBUILD WITH (MAXDOP = {3})";

        /// <summary>
        /// Uses the same name slots as RebuildIndex, but {3} is the fill factor and {4} is
        /// PAD_INDEX, which T-SQL accepts only as ON or OFF. This form sets no MAXDOP.
        /// </summary>
        public static readonly string RebuildIndexWithFillFactor =
            "ALTER INDEX [{0}] ON [{1}].[{2}] REBUILD WITH (FILLFACTOR = {3}, PAD_INDEX = {4})";

        /// <summary>
        /// Online form of RebuildIndex with the same four slots. ONLINE = ON raises an error on SQL
        /// Server editions that do not support online index operations.
        /// </summary>
        public static readonly string RebuildIndexOnline =
            "ALTER INDEX [{0}] ON [{1}].[{2}] REBUILD WITH (ONLINE = ON, MAXDOP = {3})";

        /// <summary>
        /// Online form of RebuildIndexWithFillFactor, with {3} as the fill factor and {4} as
        /// PAD_INDEX set to ON or OFF.
        /// </summary>
        public static readonly string RebuildIndexWithFillFactorOnline =
            "ALTER INDEX [{0}] ON [{1}].[{2}] REBUILD WITH (ONLINE = ON, FILLFACTOR = {3}, PAD_INDEX = {4})";

        /// <summary>
        /// Uses the same three name slots as the rebuild templates. REORGANIZE takes no MAXDOP or
        /// fill factor here, always runs online, and reports its progress in the percent_complete
        /// value read by GetPercentOperationCompleteQuery.
        /// </summary>
        public static readonly string ReorganizeIndex =
            "ALTER INDEX [{0}] ON [{1}].[{2}] REORGANIZE";

        /// <summary>
        /// {0} is the index id and {1} the object id. Returns one row if that index still exists on
        /// that object and none otherwise; index ids repeat across objects and are unique only
        /// together with object_id.
        /// </summary>
        public static readonly string CheckIndexById =
            "select index_id from sys.indexes where index_id = {0} and object_id = {1}";

        /// <summary>
        /// {0} is an object id. Returns a row only for a user table in the current database, so a
        /// view or a dropped table gives an empty result.
        /// </summary>
        public static readonly string CheckTableById =
            "select object_id from sys.tables where object_id = {0}";

        /// <summary>
        /// {0} is the history table and {1} the source table. Each source row becomes one history
        /// row stamped with SYSUTCDATETIME(), mapping Id to IndexId and IndexSize to Size, so {1}
        /// must have the columns Fragmentation, Id, IndexSize, PageDens and Fragments.
        /// </summary>
        public static readonly string AddNewStatistics =
            "INSERT INTO {0} (DateTime, Fragmentation, IndexId, Size, PageDens, Fragments) SELECT SYSUTCDATETIME(), Fragmentation, Id, IndexSize, PageDens, Fragments FROM {1}";

        /// <summary>
        /// Deletes rows of table {0} older than {1}. {1} sits inside quotes, so it has to be date
        /// text that SQL Server can convert for the [DateTime] comparison. The rows hold UTC times
        /// written by AddNewStatistics, so the cutoff is compared against UTC values.
        /// </summary>
        public static readonly string RemoveOldStatistics =
            "Delete from {0} where [DateTime] < '{1}'";

        /// <summary>
        /// Drops index {0} from [{1}].[{2}] only if sys.indexes has an index with that name. The
        /// check looks at the name alone in the current database, not at which table owns the
        /// index.
        /// </summary>
        public static readonly string DeleteDuplicateQuery =
            "IF EXISTS (SELECT name FROM sys.indexes WHERE name = N'{0}') " +
                "DROP INDEX[{0}] ON[{1}].[{2}];";

        /// <summary>
        /// {0} is the database id, {1} the object id and {2} the index id; the partition is NULL,
        /// meaning all partitions. SAMPLED mode fills avg_page_space_used_in_percent. The result
        /// can have several rows, one per partition and allocation-unit type.
        /// </summary>
        public static readonly string GetPageDensityQuery =
            "SELECT avg_page_space_used_in_percent FROM sys.dm_db_index_physical_stats ({0}, {1}, {2}, NULL , 'sampled')";

        /// <summary>
        /// DBCC SQLPERF(LogSpace) returns one row per database with its name, log size in MB,
        /// percentage of log used and status. INSERT ... EXECUTE captures these rows in a table
        /// variable whose four columns follow that order. {0} is a database id that DB_NAME
        /// resolves; TOP 1 over sys.databases only turns that into a single value. The result is
        /// the used-log percentage, or no row when the id is unknown and DB_NAME returns NULL.
        /// </summary>
        public static readonly string GetTransactionLogUsageQuery =
            "declare @LogSpace table " +
            "(DatabaseName varchar(255), [Log Size(MB)] float, [Log_Space_Used] float, [Status] int) " +
            "insert into @LogSpace execute('dbcc sqlperf(''LogSpace'')') " +
            "select Log_Space_Used from @LogSpace where DatabaseName = (SELECT TOP 1 DB_NAME({0}) AS [Database] FROM sys.databases)";

        /// <summary>
        /// Turns each missing-index suggestion into CREATE INDEX text. The name joins schema,
        /// table, equality, inequality and included lists with '__', replaces ', ' with '_', drops
        /// brackets and is cut to sysname length. For example, equality '[CustomerId], [Status]'
        /// and include '[Total]' on dbo.Orders give dbo__Orders__CustomerId_Status____Total. The
        /// key list is the equality columns then the inequality columns, or the inequality columns
        /// alone when equality is NULL. INCLUDE is left out when included_columns is NULL. LIKE '%'
        /// only removes rows whose OBJECT_NAME is NULL, and rows are sorted highest avg_user_impact
        /// first.
        /// </summary>
        public static readonly string MissingIndexQuery =
            "DECLARE @crlf char(2) " +
                "SET @crlf = CHAR(13) + CHAR(10) " +
                "SELECT OBJECT_SCHEMA_NAME(d.OBJECT_ID) AS SchemaName, OBJECT_NAME(d.OBJECT_ID) AS TableName, " +
                "'CREATE INDEX ' + CAST(OBJECT_SCHEMA_NAME(d.OBJECT_ID)+ '__' + OBJECT_NAME(d.OBJECT_ID)+ '__' + REPLACE(REPLACE(COALESCE(REPLACE(d.equality_columns, ', ', '_'), ''), '[', ''), ']', '') + '__' + " +
                "REPLACE(REPLACE(COALESCE(REPLACE(d.inequality_columns, ', ', '_'), ''), '[', ''), ']', '') + '__' + REPLACE(REPLACE(COALESCE(REPLACE(d.included_columns, ', ', '_'), ''), '[', ''), ']', '') AS sysname) + @crlf + " +
                "'ON ' + OBJECT_SCHEMA_NAME(d.OBJECT_ID) + '.' + OBJECT_NAME(d.OBJECT_ID) + ' ' + '(' + " +
                "COALESCE(d.equality_columns + " +
                "COALESCE(', ' + " +
                    "d.inequality_columns, ''), d.inequality_columns) + ')' + @crlf +" +
                "COALESCE('INCLUDE(' + d.included_columns + ')', '') AS Script, s.user_seeks AS Seeks, " +
                "s.user_scans AS Scans, s.avg_user_impact AS Impact " +
                "FROM sys.dm_db_missing_index_details AS d INNER JOIN sys.dm_db_missing_index_groups AS g ON d.index_handle = g.index_handle " +
                "INNER JOIN sys.dm_db_missing_index_group_stats AS s ON g.index_group_handle = s.group_handle WHERE OBJECT_NAME(d.OBJECT_ID) LIKE '%' " +
                "ORDER BY avg_user_impact DESC";

        /// <summary>
        /// Lists the names of objects whose partitions a blocked request is waiting on, joining
        /// each blocking connection to the requests it blocks and to their waiting tasks. The
        /// partition id is read from resource_description after 'associatedObjectId': PATINDEX
        /// gives the start of that token, and +19 skips its 18 letters plus the '=' that follows.
        /// The remaining text is compared with partition_id as nvarchar, so only waits whose
        /// remaining text equals a partition id join. OBJECT_NAME resolves ids in the current
        /// database, and each matching wait produces its own row.
        /// </summary>
        public static readonly string LockedObjectsQuery =
            "SELECT OBJECT_NAME(p.[object_id]) BlockedObject FROM sys.dm_exec_connections AS blocking INNER JOIN sys.dm_exec_requests blocked " +
            "ON blocking.session_id = blocked.blocking_session_id INNER JOIN sys.dm_os_waiting_tasks waitstats ON waitstats.session_id = blocked.session_id " +
            "INNER JOIN sys.partitions p ON SUBSTRING(resource_description, PATINDEX('%associatedObjectId%', resource_description) + 19, LEN(resource_description)) = CONVERT(nvarchar(20), p.partition_id)";
    }
}
