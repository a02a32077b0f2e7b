/*
 * Holds one T-SQL upgrade script for the oqs schema. The script adds missing columns, resets
 * collection_metadata to a single row with fresh defaults, and records a version extended
 * property. It then adds plan columns and indexes, rebuilds the object_catalog view, creates
 * helper tables, refills the wait type filter and drops the purge_oqs procedure. GO is a batch
 * separator that client tools handle and the server rejects, so the text has to be split on those
 * lines before each batch is sent. Its {0} placeholder in the oqs_classic_db value must be filled
 * before execution.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore
{
    /// <summary>
    /// The object_catalog view in the script reports space_used_kb as reserved pages times 8, since
    /// a page is 8 KB, so 25 reserved pages give 200 KB. It counts only index_id 0 or 1, the heap
    /// or clustered index. The wait_type_filter table is truncated and refilled with a fixed list,
    /// every row flagged oqs_default 1, so rows added by hand do not survive a run. The version
    /// property is added when missing and updated otherwise.
    /// </summary>
    internal static class OpenQueryStoreUpdateQueries
    {
        /// <summary>
        /// Order matters here. All collection_metadata rows are deleted and every df_ default is
        /// dropped before the defaults are re-added, so the single row inserted with DEFAULT takes
        /// the new values: collection_interval 60, collection_active 0, execution_threshold 2,
        /// oqs_maximum_size_mb 100, data_cleanup_active 0, data_cleanup_threshold 30 and
        /// data_cleanup_throttle 5000. Settings held in the old row are not carried over. The
        /// column additions run only when the column is absent and the table already holds a row.
        /// </summary>
        internal static string UpdateOqsMain = @"
--Alter oqs.collection_metadata
IF Not EXISTS(SELECT 1 FROM sys.columns 
          WHERE Name = N'execution_threshold'
          AND Object_ID = Object_ID(N'oqs.collection_metadata'))
		  AND EXISTS(   SELECT top 1 *
                FROM oqs.collection_metadata )
BEGIN
   ALTER TABLE oqs.collection_metadata
ADD     [execution_threshold]    tinyint, 
        [data_cleanup_active] bit,
        [data_cleanup_threshold] tinyint, 
        [data_cleanup_throttle] smallint;		
END;

IF Not EXISTS(SELECT 1 FROM sys.columns 
          WHERE Name = N'oqs_maximum_size_mb'
          AND Object_ID = Object_ID(N'oqs.collection_metadata'))
		  AND EXISTS(   SELECT top 1 *
                FROM oqs.collection_metadata )
BEGIN
   ALTER TABLE oqs.collection_metadata
ADD     [oqs_maximum_size_mb]    smallint;		
END;

GO
DELETE FROM oqs.collection_metadata;
GO

IF (OBJECT_ID('oqs.df_collection_interval', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_collection_interval
END
GO
IF (OBJECT_ID('oqs.df_collection_active', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_collection_active
END
GO
IF (OBJECT_ID('oqs.df_execution_threshold', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_execution_threshold
END
GO
IF (OBJECT_ID('oqs.df_oqs_maximum_size_mb', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_oqs_maximum_size_mb
END
GO
IF (OBJECT_ID('oqs.df_cleanup_active', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_cleanup_active
END
GO

IF (OBJECT_ID('oqs.df_cleanup_threshold', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_cleanup_threshold
END
GO

IF (OBJECT_ID('oqs.df_cleanup_throttle', 'D') IS NOT NULL)
BEGIN
    ALTER TABLE [oqs].[collection_metadata] DROP CONSTRAINT df_cleanup_throttle
END
GO

-- We want to have defaults and checks for certain settings
ALTER TABLE [oqs].[collection_metadata]
ADD CONSTRAINT [df_collection_interval] DEFAULT ( 60 )   FOR [collection_interval],
    CONSTRAINT [df_collection_active]   DEFAULT ( 0 )    FOR [collection_active],
    CONSTRAINT [df_execution_threshold] DEFAULT ( 2 )    FOR [execution_threshold],
    CONSTRAINT [df_oqs_maximum_size_mb] DEFAULT ( 100 )  FOR [oqs_maximum_size_mb],
    CONSTRAINT [df_cleanup_active]      DEFAULT ( 0 )    FOR [data_cleanup_active],
    CONSTRAINT [df_cleanup_threshold]   DEFAULT ( 30 )   FOR [data_cleanup_threshold],
    CONSTRAINT [df_cleanup_throttle]    DEFAULT ( 5000 ) FOR [data_cleanup_throttle];
GO

INSERT INTO [oqs].[collection_metadata] (   [command],
                                            [collection_interval],
                                            [oqs_mode],
                                            [oqs_classic_db],
                                            [collection_active],
                                            [execution_threshold],
											[oqs_maximum_size_mb],
                                            [data_cleanup_active],
                                            [data_cleanup_threshold],
                                            [data_cleanup_throttle]
                                        )
VALUES ( N'EXEC [oqs].[gather_statistics] @logmode=1', DEFAULT, 'Classic','{0}',DEFAULT,DEFAULT,DEFAULT,DEFAULT,DEFAULT,DEFAULT);
GO

-- Semi-hidden way of documenting the version of OQS that is installed. The value will be automatically bumped upon a new version build/release
IF NOT EXISTS (
SELECT *
FROM fn_listextendedproperty(N'oqs_version', N'SCHEMA', N'oqs', N'TABLE', N'collection_metadata', default, default))
BEGIN 
EXEC sys.sp_addextendedproperty @name=N'oqs_version', @value=N'2.4.2' , @level0type=N'SCHEMA',@level0name=N'oqs', @level1type=N'TABLE',@level1name=N'collection_metadata'
END
ELSE BEGIN
EXEC sys.sp_updateextendedproperty @name=N'oqs_version', @value=N'2.4.2' , @level0type=N'SCHEMA',@level0name=N'oqs', @level1type=N'TABLE',@level1name=N'collection_metadata'
END
GO

--Alter [oqs].[plans]
IF Not EXISTS(SELECT 1 FROM sys.columns 
          WHERE Name = N'estimated_available_degree_of_parallelism'
          AND Object_ID = Object_ID(N'oqs.plans'))
		  AND EXISTS(   SELECT top 1 *
                FROM oqs.plans )
BEGIN
   ALTER TABLE oqs.plans
ADD     [estimated_available_degree_of_parallelism] [int]              NULL,
        [estimated_statement_subtree_cost]          [numeric] (19, 12) NULL,
        [estimated_available_memory_grant]          [int]              NULL,
        [cost_threshold_for_parallelism]            [int]              NULL		
END;
GO

IF Not EXISTS(SELECT 1 FROM sys.columns 
          WHERE Name = N'plan_optimization'
          AND Object_ID = Object_ID(N'oqs.plans'))
		  AND EXISTS(   SELECT top 1 *
                FROM oqs.plans )
BEGIN
   ALTER TABLE oqs.plans
ADD     [plan_optimization]							[varchar]  (10)    NULL,
		[xml_processed]								[int]			   NULL	
END;
GO

ALTER TABLE [oqs].[plans] ADD  CONSTRAINT [DF_plans_xml_processed]  DEFAULT ((0)) FOR [xml_processed]
GO

IF EXISTS( select * from sys.views 
WHERE name='object_catalog')
BEGIN
    DROP VIEW [oqs].[object_catalog]        
END;
GO

CREATE VIEW oqs.object_catalog
AS
SELECT o.[name] AS [object_name],
       o.[object_id] AS [object_id],
       o.[type] AS [object_type],
	   ps.row_count,
	   ( ps.reserved_page_count * 8 ) AS [space_used_kb]
FROM sys.objects o
    INNER JOIN sys.schemas s
        ON o.[schema_id] = s.[schema_id]
	LEFT JOIN sys.dm_db_partition_stats ps ON ps.object_id = o.object_id AND ps.index_id IN (0,1)
WHERE s.[name] = 'oqs';
GO

IF Not EXISTS(SELECT * 
FROM sys.indexes 
WHERE name='uncl_queries_cleanup' AND object_id = OBJECT_ID('oqs.queries'))
BEGIN
   CREATE UNIQUE NONCLUSTERED INDEX uncl_queries_cleanup ON [oqs].[queries] ([query_id],[plan_id]);	
END;
GO

IF Not EXISTS(SELECT * 
FROM sys.tables 
WHERE name='excluded_queries')
BEGIN
   CREATE TABLE [oqs].[excluded_queries]
    (
        [query_id] int NOT NULL,
        CONSTRAINT [pk_excluded_queries_query_id]
            PRIMARY KEY CLUSTERED ( [query_id] ASC )
    )
END;
GO

IF Not EXISTS(SELECT * 
FROM sys.indexes 
WHERE name='uncl_query_runtime_stats_cleanup' AND object_id = OBJECT_ID('oqs.query_runtime_stats'))
BEGIN
   CREATE UNIQUE NONCLUSTERED INDEX uncl_query_runtime_stats_cleanup ON [oqs].[query_runtime_stats] ([query_id],[interval_id]) INCLUDE ([last_execution_time]);
END;
GO

IF Not EXISTS(SELECT * 
FROM sys.tables 
WHERE name='wait_type_filter')
BEGIN
   CREATE TABLE [oqs].[wait_type_filter]
    (
        [wait_type]   nvarchar (60) NOT NULL,
        [oqs_default] bit           NOT NULL
            CONSTRAINT [df_wait_type_filter_oqs_default]
            DEFAULT ( 0 ),
        CONSTRAINT [pk_wait_type_filter]
            PRIMARY KEY CLUSTERED ( [wait_type] )
    ) ON [PRIMARY];

END;
GO

IF EXISTS (SELECT * 
FROM sys.tables
WHERE name='wait_type_filter')
BEGIN
TRUNCATE TABLE [oqs].[wait_type_filter];
END
GO

-- Populate the wait_type_filter table with predefined ""benign"" waits as defined by Jane Doe (https://blog.example/wait-statistics/)
		INSERT INTO[oqs].[wait_type_filter]
		(   [wait_type],

		[oqs_default]
		)
		SELECT N'BROKER_EVENTHANDLER', 1
		UNION ALL

		SELECT N'BROKER_RECEIVE_WAITFOR', 1

		UNION ALL

		SELECT N'BROKER_TASK_STOP', 1

		UNION ALL

		SELECT N'BROKER_TO_FLUSH', 1

		UNION ALL

		SELECT N'BROKER_TRANSMITTER', 1

		UNION ALL

		SELECT N'CHECKPOINT_QUEUE', 1

		UNION ALL

		SELECT N'CHKPT', 1

		UNION ALL

		SELECT N'CLR_AUTO_EVENT', 1

		UNION ALL

		SELECT N'CLR_MANUAL_EVENT', 1

		UNION ALL

		SELECT N'CLR_SEMAPHORE', 1

		UNION ALL

		SELECT N'DBMIRROR_DBM_EVENT', 1

		UNION ALL

		SELECT N'DBMIRROR_EVENTS_QUEUE', 1

		UNION ALL

		SELECT N'DBMIRROR_WORKER_QUEUE', 1

		UNION ALL

		SELECT N'DBMIRRORING_CMD', 1

		UNION ALL

		SELECT N'DIRTY_PAGE_POLL', 1

		UNION ALL

		SELECT N'DISPATCHER_QUEUE_SEMAPHORE', 1

		UNION ALL

		SELECT N'EXECSYNC', 1

		UNION ALL

		SELECT N'FSAGENT', 1

		UNION ALL

		SELECT N'FT_IFTS_SCHEDULER_IDLE_WAIT', 1

		UNION ALL

		SELECT N'FT_IFTSHC_MUTEX', 1

		UNION ALL

		SELECT N'HADR_CLUSAPI_CALL', 1

		UNION ALL

		SELECT N'HADR_FILESTREAM_IOMGR_IOCOMPLETION', 1

		UNION ALL

		SELECT N'HADR_LOGCAPTURE_WAIT', 1

		UNION ALL

		SELECT N'HADR_NOTIFICATION_DEQUEUE', 1

		UNION ALL

		SELECT N'HADR_TIMER_TASK', 1

		UNION ALL

		SELECT N'HADR_WORK_QUEUE', 1

		UNION ALL

		SELECT N'KSOURCE_WAKEUP', 1

		UNION ALL

		SELECT N'LAZYWRITER_SLEEP', 1

		UNION ALL

		SELECT N'LOGMGR_QUEUE', 1

		UNION ALL

		SELECT N'MEMORY_ALLOCATION_EXT', 1

		UNION ALL

		SELECT N'ONDEMAND_TASK_QUEUE', 1

		UNION ALL

		SELECT N'PREEMPTIVE_XE_GETTARGETSTATE', 1

		UNION ALL

		SELECT N'PWAIT_ALL_COMPONENTS_INITIALIZED', 1

		UNION ALL

		SELECT N'PWAIT_DIRECTLOGCONSUMER_GETNEXT', 1

		UNION ALL

		SELECT N'QDS_PERSIST_TASK_MAIN_LOOP_SLEEP', 1

		UNION ALL

		SELECT N'QDS_ASYNC_QUEUE', 1

		UNION ALL

		SELECT N'QDS_CLEANUP_STALE_QUERIES_TASK_MAIN_LOOP_SLEEP', 1

		UNION ALL

		SELECT N'QDS_SHUTDOWN_QUEUE', 1

		UNION ALL

		SELECT N'REDO_THREAD_PENDING_WORK', 1

		UNION ALL

		SELECT N'REQUEST_FOR_DEADLOCK_SEARCH', 1

		UNION ALL

		SELECT N'RESOURCE_QUEUE', 1

		UNION ALL

		SELECT N'SERVER_IDLE_CHECK', 1

		UNION ALL

		SELECT N'SLEEP_BPOOL_FLUSH', 1

		UNION ALL

		SELECT N'SLEEP_DBSTARTUP', 1

		UNION ALL

		SELECT N'SLEEP_DCOMSTARTUP', 1

		UNION ALL

		SELECT N'SLEEP_MASTERDBREADY', 1

		UNION ALL

		SELECT N'SLEEP_MASTERMDREADY', 1

		UNION ALL

		SELECT N'SLEEP_MASTERUPGRADED', 1

		UNION ALL

		SELECT N'SLEEP_MSDBSTARTUP', 1

		UNION ALL

		SELECT N'SLEEP_SYSTEMTASK', 1

		UNION ALL

		SELECT N'SLEEP_TASK', 1

		UNION ALL

		SELECT N'SLEEP_TEMPDBSTARTUP', 1

		UNION ALL

		SELECT N'SNI_HTTP_ACCEPT', 1

		UNION ALL

		SELECT N'SP_SERVER_DIAGNOSTICS_SLEEP', 1

		UNION ALL

		SELECT N'SQLTRACE_BUFFER_FLUSH', 1

		UNION ALL

		SELECT N'SQLTRACE_INCREMENTAL_FLUSH_SLEEP', 1

		UNION ALL

		SELECT N'SQLTRACE_WAIT_ENTRIES', 1

		UNION ALL

		SELECT N'WAIT_FOR_RESULTS', 1

		UNION ALL

		SELECT N'WAITFOR', 1

		UNION ALL

		SELECT N'WAITFOR_TASKSHUTDOWN', 1

		UNION ALL

		SELECT N'WAIT_XTP_RECOVERY', 1

		UNION ALL

		SELECT N'WAIT_XTP_HOST_WAIT', 1

		UNION ALL

		SELECT N'WAIT_XTP_OFFLINE_CKPT_NEW_LOG', 1

		UNION ALL

		SELECT N'WAIT_XTP_CKPT_CLOSE', 1

		UNION ALL

		SELECT N'XE_DISPATCHER_JOIN', 1

		UNION ALL

		SELECT N'XE_DISPATCHER_WAIT', 1

		UNION ALL

		SELECT N'XE_TIMER_EVENT', 1

		GO

IF EXISTS( select * from sys.procedures 
WHERE name='purge_oqs')
BEGIN
    DROP PROCEDURE[oqs].[purge_oqs]        
END;
GO

";
    }
}
