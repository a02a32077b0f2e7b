namespace SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore
{
    /// <summary>
    /// The scripts that install the Open Query Store collector into a database and remove it again:
    /// the oqs schema (collection settings, intervals, plans, queries, runtime and wait statistics), the statistics
    /// gathering, a Service Broker conversation timer that gathers every collection interval, and in
    /// master a certificate login that lets the signed gathering read the server's statistics and a
    /// startup procedure that restarts the collecting databases.
    /// Scripts the caller formats take the database name ({0}, or {1} after the certificate's GUID)
    /// only where a database must be named; the other formatted scripts hold no braces.
    /// </summary>
    internal static class OpenQueryStoreInstallationQueries
    {
        /// <summary>
        /// Base tables; the shared part with the upgrade script then adds the defaults, the settings row
        /// (with {0} as the collecting database), the version, the indexes, the object catalog and the
        /// wait type filter.
        /// </summary>
        internal static string InstallQuery = @"
IF SCHEMA_ID(N'oqs') IS NULL
    EXEC (N'CREATE SCHEMA [oqs] AUTHORIZATION [dbo]');
GO

CREATE TABLE [oqs].[collection_metadata]
(
    [command]                nvarchar(2000) NOT NULL,
    [collection_interval]    int            NOT NULL,
    [oqs_mode]               varchar(11)    NOT NULL,
    [oqs_classic_db]         nvarchar(128)  NOT NULL,
    [collection_active]      bit            NOT NULL,
    [execution_threshold]    tinyint        NOT NULL,
    [oqs_maximum_size_mb]    smallint       NOT NULL,
    [data_cleanup_active]    bit            NOT NULL,
    [data_cleanup_threshold] tinyint        NOT NULL,
    [data_cleanup_throttle]  smallint       NOT NULL
);
GO

CREATE TABLE [oqs].[intervals]
(
    [interval_id]    int IDENTITY(1, 1) NOT NULL,
    [interval_start] datetime           NOT NULL,
    [interval_end]   datetime           NOT NULL,
    CONSTRAINT [pk_intervals] PRIMARY KEY CLUSTERED ( [interval_id] )
);
GO

CREATE TABLE [oqs].[plans]
(
    [plan_id]                                   int IDENTITY(1, 1) NOT NULL,
    [query_hash]                                binary(8)          NOT NULL,
    [query_plan_hash]                           binary(8)          NOT NULL,
    [plan_executionplan]                        nvarchar(max)      NULL,
    [estimated_available_degree_of_parallelism] int                NULL,
    [estimated_statement_subtree_cost]          numeric(19, 12)    NULL,
    [estimated_available_memory_grant]          int                NULL,
    [cost_threshold_for_parallelism]            int                NULL,
    [plan_optimization]                         varchar(10)        NULL,
    [xml_processed]                             int                NULL,
    CONSTRAINT [pk_plans] PRIMARY KEY CLUSTERED ( [plan_id] )
);
GO

CREATE TABLE [oqs].[queries]
(
    [query_id]             int IDENTITY(1, 1) NOT NULL,
    [plan_id]              int                NOT NULL,
    [query_hash]           binary(8)          NOT NULL,
    [query_statement_text] nvarchar(max)      NULL,
    CONSTRAINT [pk_queries] PRIMARY KEY CLUSTERED ( [query_id] )
);
GO

-- One row per query and interval: the executions of the interval and their averages. The cache_
-- columns keep the plan cache's running totals at the snapshot, from which the next interval counts.
CREATE TABLE [oqs].[query_runtime_stats]
(
    [query_id]              int      NOT NULL,
    [interval_id]           int      NOT NULL,
    [creation_time]         datetime NOT NULL,
    [last_execution_time]   datetime NOT NULL,
    [execution_count]       bigint   NOT NULL,
    [avg_elapsed_time]      bigint   NOT NULL,
    [max_elapsed_time]      bigint   NOT NULL,
    [avg_worker_time]       bigint   NOT NULL,
    [max_worker_time]       bigint   NOT NULL,
    [avg_logical_reads]     bigint   NOT NULL,
    [max_logical_reads]     bigint   NOT NULL,
    [avg_logical_writes]    bigint   NOT NULL,
    [max_logical_writes]    bigint   NOT NULL,
    [avg_physical_reads]    bigint   NOT NULL,
    [avg_rows]              bigint   NOT NULL,
    [total_rows]            bigint   NOT NULL,
    [cache_execution_count] bigint   NOT NULL,
    [cache_elapsed_time]    bigint   NOT NULL,
    [cache_worker_time]     bigint   NOT NULL,
    [cache_logical_reads]   bigint   NOT NULL,
    [cache_logical_writes]  bigint   NOT NULL,
    [cache_physical_reads]  bigint   NOT NULL,
    [cache_rows]            bigint   NOT NULL,
    CONSTRAINT [pk_query_runtime_stats] PRIMARY KEY CLUSTERED ( [interval_id], [query_id] )
);
GO

-- One row per wait type and interval that waited; the total_ columns keep the server's running totals.
CREATE TABLE [oqs].[wait_stats]
(
    [interval_id]               int          NOT NULL,
    [wait_type]                 nvarchar(60) NOT NULL,
    [waiting_tasks_count]       bigint       NOT NULL,
    [wait_time_ms]              bigint       NOT NULL,
    [total_waiting_tasks_count] bigint       NOT NULL,
    [total_wait_time_ms]        bigint       NOT NULL,
    CONSTRAINT [pk_wait_stats] PRIMARY KEY CLUSTERED ( [interval_id], [wait_type] )
);
GO

CREATE TABLE [oqs].[activity_log]
(
    [log_id]        int IDENTITY(1, 1) NOT NULL,
    [log_timestamp] datetime           NOT NULL,
    [log_message]   nvarchar(max)      NOT NULL,
    CONSTRAINT [pk_activity_log] PRIMARY KEY CLUSTERED ( [log_id] )
);
GO
" + OpenQueryStoreUpdateQueries.UpdateOqsMain;

        /// <summary>
        /// The procedure that empties every collected table (the settings stay).
        /// </summary>
        internal static string CreateCleanupProcedure = @"
IF OBJECT_ID(N'[oqs].[purge_oqs]', N'P') IS NOT NULL
    DROP PROCEDURE [oqs].[purge_oqs];
GO

CREATE PROCEDURE [oqs].[purge_oqs]
AS
BEGIN
    SET NOCOUNT ON;

    TRUNCATE TABLE [oqs].[wait_stats];
    TRUNCATE TABLE [oqs].[query_runtime_stats];
    TRUNCATE TABLE [oqs].[queries];
    TRUNCATE TABLE [oqs].[plans];
    TRUNCATE TABLE [oqs].[intervals];
    TRUNCATE TABLE [oqs].[activity_log];
END;
GO
";

        /// <summary>
        /// The gathering procedure: a new interval, the queries of this database's cached plans run at
        /// least the execution threshold (their text and plan kept once per query and plan hash), what
        /// they ran since the last interval, and the server's waits since then. It stops while the oqs
        /// objects exceed their maximum size. It is signed with the database's oqs certificate (created
        /// here when missing, its key under the database master key), which the certificate login in
        /// master lets read the server's statistics when the Service Broker activation runs it.
        /// </summary>
        internal static string InstallGatherStatistics = @"
IF OBJECT_ID(N'[oqs].[gather_statistics]', N'P') IS NOT NULL
    DROP PROCEDURE [oqs].[gather_statistics];
GO

CREATE PROCEDURE [oqs].[gather_statistics]
    @logmode bit = 0
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @interval_id int,
            @interval_start datetime,
            @now datetime = GETDATE(),
            @execution_threshold tinyint,
            @maximum_size_mb smallint;

    SELECT @execution_threshold = [execution_threshold],
           @maximum_size_mb = [oqs_maximum_size_mb]
      FROM [oqs].[collection_metadata];

    IF (SELECT SUM([space_used_kb]) FROM [oqs].[object_catalog]) > @maximum_size_mb * 1024
    BEGIN
        IF @logmode = 1
            INSERT INTO [oqs].[activity_log] ( [log_timestamp], [log_message] )
            VALUES ( @now, N'The maximum size is reached: no statistics gathered.' );
        RETURN;
    END;

    SELECT TOP ( 1 ) @interval_start = [interval_end]
      FROM [oqs].[intervals]
     ORDER BY [interval_id] DESC;

    INSERT INTO [oqs].[intervals] ( [interval_start], [interval_end] )
    VALUES ( ISNULL(@interval_start, @now), @now );
    SET @interval_id = SCOPE_IDENTITY();

    SELECT [qs].[plan_handle],
           [qs].[statement_start_offset],
           [qs].[statement_end_offset],
           [qs].[query_hash],
           [qs].[query_plan_hash],
           [qs].[creation_time],
           [qs].[last_execution_time],
           [qs].[execution_count],
           [qs].[total_elapsed_time],
           [qs].[max_elapsed_time],
           [qs].[total_worker_time],
           [qs].[max_worker_time],
           [qs].[total_logical_reads],
           [qs].[max_logical_reads],
           [qs].[total_logical_writes],
           [qs].[max_logical_writes],
           [qs].[total_physical_reads],
           [qs].[total_rows],
           ROW_NUMBER() OVER ( PARTITION BY [qs].[query_hash], [qs].[query_plan_hash]
                               ORDER BY [qs].[last_execution_time] DESC ) AS [sample]
      INTO #statements
      FROM sys.dm_exec_query_stats AS [qs]
     CROSS APPLY sys.dm_exec_plan_attributes([qs].[plan_handle]) AS [pa]
     WHERE [pa].[attribute] = N'dbid'
       AND CONVERT(int, [pa].[value]) = DB_ID()
       AND [qs].[execution_count] >= @execution_threshold;

    INSERT INTO [oqs].[plans] ( [query_hash], [query_plan_hash], [plan_executionplan] )
    SELECT [s].[query_hash], [s].[query_plan_hash], [tqp].[query_plan]
      FROM #statements AS [s]
     OUTER APPLY sys.dm_exec_text_query_plan([s].[plan_handle], [s].[statement_start_offset], [s].[statement_end_offset]) AS [tqp]
     WHERE [s].[sample] = 1
       AND NOT EXISTS ( SELECT *
                          FROM [oqs].[plans] AS [p]
                         WHERE [p].[query_hash] = [s].[query_hash]
                           AND [p].[query_plan_hash] = [s].[query_plan_hash] );

    INSERT INTO [oqs].[queries] ( [plan_id], [query_hash], [query_statement_text] )
    SELECT [p].[plan_id],
           [s].[query_hash],
           SUBSTRING([st].[text], [s].[statement_start_offset] / 2 + 1,
                     ( CASE [s].[statement_end_offset]
                           WHEN -1 THEN DATALENGTH([st].[text])
                           ELSE [s].[statement_end_offset]
                       END - [s].[statement_start_offset] ) / 2 + 1)
      FROM #statements AS [s]
     INNER JOIN [oqs].[plans] AS [p]
        ON [p].[query_hash] = [s].[query_hash]
       AND [p].[query_plan_hash] = [s].[query_plan_hash]
     CROSS APPLY sys.dm_exec_sql_text([s].[plan_handle]) AS [st]
     WHERE [s].[sample] = 1
       AND NOT EXISTS ( SELECT * FROM [oqs].[queries] AS [q] WHERE [q].[plan_id] = [p].[plan_id] );

    INSERT INTO [oqs].[query_runtime_stats] ( [query_id], [interval_id], [creation_time], [last_execution_time],
                                              [execution_count], [avg_elapsed_time], [max_elapsed_time],
                                              [avg_worker_time], [max_worker_time], [avg_logical_reads],
                                              [max_logical_reads], [avg_logical_writes], [max_logical_writes],
                                              [avg_physical_reads], [avg_rows], [total_rows],
                                              [cache_execution_count], [cache_elapsed_time], [cache_worker_time],
                                              [cache_logical_reads], [cache_logical_writes], [cache_physical_reads],
                                              [cache_rows] )
    SELECT [q].[query_id], @interval_id, [a].[creation_time], [a].[last_execution_time],
           [d].[executions],
           ( [a].[elapsed_time] - [b].[keep] * ISNULL([prev].[cache_elapsed_time], 0) ) / NULLIF([d].[executions], 0),
           [a].[max_elapsed_time],
           ( [a].[worker_time] - [b].[keep] * ISNULL([prev].[cache_worker_time], 0) ) / NULLIF([d].[executions], 0),
           [a].[max_worker_time],
           ( [a].[logical_reads] - [b].[keep] * ISNULL([prev].[cache_logical_reads], 0) ) / NULLIF([d].[executions], 0),
           [a].[max_logical_reads],
           ( [a].[logical_writes] - [b].[keep] * ISNULL([prev].[cache_logical_writes], 0) ) / NULLIF([d].[executions], 0),
           [a].[max_logical_writes],
           ( [a].[physical_reads] - [b].[keep] * ISNULL([prev].[cache_physical_reads], 0) ) / NULLIF([d].[executions], 0),
           ( [a].[rows] - [b].[keep] * ISNULL([prev].[cache_rows], 0) ) / NULLIF([d].[executions], 0),
           [a].[rows] - [b].[keep] * ISNULL([prev].[cache_rows], 0),
           [a].[execution_count], [a].[elapsed_time], [a].[worker_time], [a].[logical_reads],
           [a].[logical_writes], [a].[physical_reads], [a].[rows]
      FROM ( SELECT [query_hash], [query_plan_hash],
                    MIN([creation_time]) AS [creation_time],
                    MAX([last_execution_time]) AS [last_execution_time],
                    SUM([execution_count]) AS [execution_count],
                    SUM([total_elapsed_time]) AS [elapsed_time],
                    MAX([max_elapsed_time]) AS [max_elapsed_time],
                    SUM([total_worker_time]) AS [worker_time],
                    MAX([max_worker_time]) AS [max_worker_time],
                    SUM([total_logical_reads]) AS [logical_reads],
                    MAX([max_logical_reads]) AS [max_logical_reads],
                    SUM([total_logical_writes]) AS [logical_writes],
                    MAX([max_logical_writes]) AS [max_logical_writes],
                    SUM([total_physical_reads]) AS [physical_reads],
                    SUM([total_rows]) AS [rows]
               FROM #statements
              GROUP BY [query_hash], [query_plan_hash] ) AS [a]
     INNER JOIN [oqs].[plans] AS [p]
        ON [p].[query_hash] = [a].[query_hash]
       AND [p].[query_plan_hash] = [a].[query_plan_hash]
     INNER JOIN [oqs].[queries] AS [q]
        ON [q].[plan_id] = [p].[plan_id]
     OUTER APPLY ( SELECT TOP ( 1 ) [rs].*
                     FROM [oqs].[query_runtime_stats] AS [rs]
                    WHERE [rs].[query_id] = [q].[query_id]
                    ORDER BY [rs].[interval_id] DESC ) AS [prev]
     CROSS APPLY ( SELECT CASE WHEN [prev].[cache_execution_count] <= [a].[execution_count] THEN 1 ELSE 0 END AS [keep] ) AS [b]
     CROSS APPLY ( SELECT [a].[execution_count] - [b].[keep] * ISNULL([prev].[cache_execution_count], 0) AS [executions] ) AS [d]
     WHERE [d].[executions] > 0
       AND NOT EXISTS ( SELECT * FROM [oqs].[excluded_queries] AS [e] WHERE [e].[query_id] = [q].[query_id] );

    INSERT INTO [oqs].[wait_stats] ( [interval_id], [wait_type], [waiting_tasks_count], [wait_time_ms],
                                     [total_waiting_tasks_count], [total_wait_time_ms] )
    SELECT @interval_id, [ws].[wait_type],
           [ws].[waiting_tasks_count] - [b].[keep] * ISNULL([prev].[total_waiting_tasks_count], 0),
           [d].[wait_time_ms],
           [ws].[waiting_tasks_count], [ws].[wait_time_ms]
      FROM sys.dm_os_wait_stats AS [ws]
     OUTER APPLY ( SELECT TOP ( 1 ) [w].[total_waiting_tasks_count], [w].[total_wait_time_ms]
                     FROM [oqs].[wait_stats] AS [w]
                    WHERE [w].[wait_type] = [ws].[wait_type]
                    ORDER BY [w].[interval_id] DESC ) AS [prev]
     CROSS APPLY ( SELECT CASE WHEN [prev].[total_wait_time_ms] <= [ws].[wait_time_ms] THEN 1 ELSE 0 END AS [keep] ) AS [b]
     CROSS APPLY ( SELECT [ws].[wait_time_ms] - [b].[keep] * ISNULL([prev].[total_wait_time_ms], 0) AS [wait_time_ms] ) AS [d]
     WHERE [d].[wait_time_ms] > 0
       AND NOT EXISTS ( SELECT * FROM [oqs].[wait_type_filter] AS [f] WHERE [f].[wait_type] = [ws].[wait_type] );

    DROP TABLE #statements;

    IF @logmode = 1
        INSERT INTO [oqs].[activity_log] ( [log_timestamp], [log_message] )
        VALUES ( @now, N'Statistics gathered.' );
END;
GO

IF NOT EXISTS ( SELECT * FROM sys.symmetric_keys WHERE [name] = N'##MS_DatabaseMasterKey##' )
BEGIN
    DECLARE @create_key nvarchar(max) = N'CREATE MASTER KEY ENCRYPTION BY PASSWORD = '
                                        + QUOTENAME(CONVERT(nvarchar(36), NEWID()), N'''') + N';';
    EXEC (@create_key);
END;
GO

IF NOT EXISTS ( SELECT * FROM sys.certificates WHERE [name] = N'oqs_certificate' )
    CREATE CERTIFICATE [oqs_certificate] WITH SUBJECT = N'Open Query Store';
GO

ADD SIGNATURE TO [oqs].[gather_statistics] BY CERTIFICATE [oqs_certificate];
GO
";

        /// <summary>
        /// Service Broker in this database, the queue and the oqs_service whose open initiator
        /// conversation is the running scheduler.
        /// </summary>
        internal static string InstallServiceBroker = @"
IF NOT EXISTS ( SELECT * FROM sys.databases WHERE [database_id] = DB_ID() AND [is_broker_enabled] = 1 )
BEGIN
    DECLARE @enable_broker nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' SET ENABLE_BROKER WITH ROLLBACK IMMEDIATE;';
    EXEC (@enable_broker);
END;

CREATE QUEUE [oqs].[oqs_queue];

CREATE SERVICE [oqs_service] ON QUEUE [oqs].[oqs_queue] ( [DEFAULT] );
";

        /// <summary>
        /// The queue's activation: on each timer message it runs the settings' command while
        /// collecting is active and sets the timer again for the collection interval.
        /// </summary>
        internal static string CreateServiceBrokerDataCollectionProcedure = @"
CREATE PROCEDURE [oqs].[activate_data_collection]
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @handle uniqueidentifier,
            @message_type sysname,
            @command nvarchar(2000),
            @interval int,
            @active bit;

    WHILE 1 = 1
    BEGIN
        SET @handle = NULL;

        WAITFOR ( RECEIVE TOP ( 1 ) @handle = [conversation_handle],
                                    @message_type = [message_type_name]
                    FROM [oqs].[oqs_queue] ), TIMEOUT 1000;

        IF @handle IS NULL
            BREAK;

        IF @message_type = N'http://schemas.microsoft.com/SQL/ServiceBroker/DialogTimer'
        BEGIN
            SELECT @command = [command],
                   @interval = [collection_interval],
                   @active = [collection_active]
              FROM [oqs].[collection_metadata];

            IF @active = 1
            BEGIN
                BEGIN TRY
                    EXEC (@command);
                END TRY
                BEGIN CATCH
                    INSERT INTO [oqs].[activity_log] ( [log_timestamp], [log_message] )
                    VALUES ( GETDATE(), ERROR_MESSAGE() );
                END CATCH;

                BEGIN CONVERSATION TIMER ( @handle ) TIMEOUT = @interval;
            END;
        END
        ELSE IF @message_type IN ( N'http://schemas.microsoft.com/SQL/ServiceBroker/EndDialog',
                                   N'http://schemas.microsoft.com/SQL/ServiceBroker/Error' )
            END CONVERSATION @handle;
    END;
END;
";

        /// <summary>
        /// Starts the scheduler unless it runs: the queue's activation on, collecting active, and a
        /// conversation of oqs_service with itself whose timer fires after the collection interval.
        /// </summary>
        internal static string CreateServiceBrokerStartupProcedure = @"
CREATE PROCEDURE [oqs].[start_scheduler]
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @handle uniqueidentifier,
            @interval int;

    UPDATE [oqs].[collection_metadata]
       SET [collection_active] = 1;

    IF EXISTS ( SELECT *
                  FROM sys.conversation_endpoints
                 WHERE [is_initiator] = 1
                   AND [far_service] = N'oqs_service'
                   AND [state] <> 'CD' )
        RETURN;

    ALTER QUEUE [oqs].[oqs_queue]
        WITH ACTIVATION ( STATUS = ON,
                          PROCEDURE_NAME = [oqs].[activate_data_collection],
                          MAX_QUEUE_READERS = 1,
                          EXECUTE AS OWNER );

    SELECT @interval = [collection_interval]
      FROM [oqs].[collection_metadata];

    BEGIN DIALOG CONVERSATION @handle
        FROM SERVICE [oqs_service]
        TO SERVICE N'oqs_service'
        ON CONTRACT [DEFAULT]
        WITH ENCRYPTION = OFF;

    BEGIN CONVERSATION TIMER ( @handle ) TIMEOUT = @interval;
END;
";

        /// <summary>
        /// Stops the scheduler: collecting inactive and every open oqs_service conversation ended.
        /// </summary>
        internal static string CreateServiceBrockerStopProcedure = @"
CREATE PROCEDURE [oqs].[stop_scheduler]
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @handle uniqueidentifier;

    UPDATE [oqs].[collection_metadata]
       SET [collection_active] = 0;

    DECLARE [conversations] CURSOR LOCAL FAST_FORWARD FOR
        SELECT [conversation_handle]
          FROM sys.conversation_endpoints
         WHERE [is_initiator] = 1
           AND [far_service] = N'oqs_service'
           AND [state] <> 'CD';

    OPEN [conversations];
    FETCH NEXT FROM [conversations] INTO @handle;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        END CONVERSATION @handle WITH CLEANUP;
        FETCH NEXT FROM [conversations] INTO @handle;
    END;
    CLOSE [conversations];
    DEALLOCATE [conversations];
END;
";

        /// <summary>
        /// In master: the startup procedure that starts the scheduler again in every database whose
        /// collecting is active. One serves all databases, so it is created once.
        /// </summary>
        internal static string CreateGolbalStartupProcedure = @"
IF OBJECT_ID(N'[dbo].[open_query_store_startup]', N'P') IS NULL
    EXEC (N'CREATE PROCEDURE [dbo].[open_query_store_startup]
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @start nvarchar(max);

    DECLARE [starts] CURSOR LOCAL FAST_FORWARD FOR
        SELECT N''IF EXISTS ( SELECT * FROM '' + QUOTENAME([name]) + N''.[oqs].[collection_metadata] WHERE [collection_active] = 1 ) EXEC ''
               + QUOTENAME([name]) + N''.[oqs].[start_scheduler];''
          FROM sys.databases
         WHERE [state] = 0
           AND OBJECT_ID(QUOTENAME([name]) + N''.[oqs].[start_scheduler]'', N''P'') IS NOT NULL;

    OPEN [starts];
    FETCH NEXT FROM [starts] INTO @start;
    WHILE @@FETCH_STATUS = 0
    BEGIN
        EXEC (@start);
        FETCH NEXT FROM [starts] INTO @start;
    END;
    CLOSE [starts];
    DEALLOCATE [starts];
END;');

EXEC sys.sp_procoption @ProcName = N'[dbo].[open_query_store_startup]', @OptionName = N'startup', @OptionValue = N'on';
";

        /// <summary>
        /// In master: a copy of database {1}'s oqs certificate, named by the install's GUID {0}, with a
        /// login that may read the server's statistics, so the procedures it signs can.
        /// </summary>
        internal static string InstallServiceBrokerCertificate = @"
DECLARE @encoded varbinary(max),
        @copy nvarchar(max);

EXEC [{1}].sys.sp_executesql N'SET @encoded = CERTENCODED(CERT_ID(N''oqs_certificate''));',
                             N'@encoded varbinary(max) OUTPUT',
                             @encoded = @encoded OUTPUT;

SET @copy = N'CREATE CERTIFICATE [oqs_{0}] FROM BINARY = ' + CONVERT(nvarchar(max), @encoded, 1) + N';';
EXEC (@copy);

CREATE LOGIN [oqs_{0}] FROM CERTIFICATE [oqs_{0}];

GRANT AUTHENTICATE SERVER, VIEW SERVER STATE TO [oqs_{0}];
";

        /// <summary>
        /// Starts the scheduler of database {0}.
        /// </summary>
        internal static string StartDataCollecting = @"
EXEC [{0}].[oqs].[start_scheduler];
";

        /// <summary>
        /// Removes everything of the oqs schema from the database: the scheduler stopped, its services,
        /// queues, views, procedures and functions, then its tables and the schema. The certificate
        /// stays for DropFromMaster.
        /// </summary>
        internal static string UninstallQuery = @"
DECLARE @drop nvarchar(max);

IF OBJECT_ID(N'[oqs].[stop_scheduler]', N'P') IS NOT NULL
    EXEC [oqs].[stop_scheduler];

SET @drop = N'';
SELECT @drop = @drop + N'DROP SERVICE ' + QUOTENAME([sv].[name]) + N'; '
  FROM sys.services AS [sv]
 INNER JOIN sys.service_queues AS [sq] ON [sq].[object_id] = [sv].[service_queue_id]
 WHERE [sq].[schema_id] = SCHEMA_ID(N'oqs');
EXEC sys.sp_executesql @drop;

SET @drop = N'';
SELECT @drop = @drop + N'DROP '
               + CASE [o].[type] WHEN 'SQ' THEN N'QUEUE ' WHEN 'V' THEN N'VIEW ' WHEN 'P' THEN N'PROCEDURE ' ELSE N'FUNCTION ' END
               + N'[oqs].' + QUOTENAME([o].[name]) + N'; '
  FROM sys.objects AS [o]
 WHERE [o].[schema_id] = SCHEMA_ID(N'oqs')
   AND [o].[type] IN ( 'SQ', 'V', 'P', 'FN', 'IF', 'TF' );
EXEC sys.sp_executesql @drop;

SET @drop = N'';
SELECT @drop = @drop + N'DROP TABLE [oqs].' + QUOTENAME([t].[name]) + N'; '
  FROM sys.tables AS [t]
 WHERE [t].[schema_id] = SCHEMA_ID(N'oqs');
EXEC sys.sp_executesql @drop;

IF SCHEMA_ID(N'oqs') IS NOT NULL
    DROP SCHEMA [oqs];
";

        /// <summary>
        /// Run in the database after UninstallQuery: the master copy of its oqs certificate and that
        /// copy's login, then the certificate itself, and the startup procedure once no database still
        /// collects.
        /// </summary>
        internal static string DropFromMaster = @"
DECLARE @drop nvarchar(max) = N'';

SELECT @drop = @drop + N'DROP LOGIN ' + QUOTENAME([sp].[name]) + N'; '
  FROM master.sys.server_principals AS [sp]
 INNER JOIN master.sys.certificates AS [mc] ON [mc].[sid] = [sp].[sid]
 INNER JOIN sys.certificates AS [c] ON [c].[thumbprint] = [mc].[thumbprint]
 WHERE [c].[name] = N'oqs_certificate';

SELECT @drop = @drop + N'DROP CERTIFICATE ' + QUOTENAME([mc].[name]) + N'; '
  FROM master.sys.certificates AS [mc]
 INNER JOIN sys.certificates AS [c] ON [c].[thumbprint] = [mc].[thumbprint]
 WHERE [c].[name] = N'oqs_certificate';

EXEC master.sys.sp_executesql @drop;

IF EXISTS ( SELECT * FROM sys.certificates WHERE [name] = N'oqs_certificate' )
    DROP CERTIFICATE [oqs_certificate];

IF OBJECT_ID(N'master.dbo.open_query_store_startup', N'P') IS NOT NULL
   AND NOT EXISTS ( SELECT *
                      FROM sys.databases
                     WHERE [state] = 0
                       AND OBJECT_ID(QUOTENAME([name]) + N'.[oqs].[start_scheduler]', N'P') IS NOT NULL )
    EXEC master.sys.sp_executesql N'DROP PROCEDURE [dbo].[open_query_store_startup];';
";

        /// <summary>
        /// Returns the version an installed collector documents on its settings table, or nothing.
        /// </summary>
        internal static string CheckOldSupportedVersion = @"
SELECT CONVERT(nvarchar(128), [value])
  FROM fn_listextendedproperty(N'oqs_version', N'SCHEMA', N'oqs', N'TABLE', N'collection_metadata', DEFAULT, DEFAULT);
";

        /// <summary>
        /// Returns 1 when an oqs schema stands without a documented version (an older collector this
        /// code cannot upgrade), else 2.
        /// </summary>
        internal static string CheckUnsupportedVersion = @"
IF SCHEMA_ID(N'oqs') IS NOT NULL
   AND NOT EXISTS ( SELECT *
                      FROM fn_listextendedproperty(N'oqs_version', N'SCHEMA', N'oqs', N'TABLE', N'collection_metadata', DEFAULT, DEFAULT) )
    SELECT 1;
ELSE
    SELECT 2;
";

        /// <summary>
        /// The older collector is removed as this one is: everything of the oqs schema.
        /// </summary>
        internal static string UninstallOldVersionQuery = UninstallQuery;

        /// <summary>
        /// The older collector's master objects are removed as this one's are.
        /// </summary>
        internal static string DropOldFromMaster = DropFromMaster;
    }
}
