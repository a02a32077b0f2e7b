/*
 * Captures wait statistics for one connection's session through an Extended Events session, which
 * is server-scoped or database-scoped depending on the context's server type. StartEventSession
 * drops leftover tracker sessions, then creates and starts one named by the context's SessionUid,
 * filtered to the context's Spid and writing to a ring buffer. GetWaitStatsAsync reads that
 * buffer, aggregates it per wait type and appends the rows to the context's EventsData.
 * StopEventTrace and DropEventTrace then stop and remove the session. SQL failures are not thrown;
 * the latest one is stored in Exception, and stop, read and drop do nothing until a start has
 * succeeded.
 */
using SelsaRen.QueryExecutionPlan.DataModel;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;

using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class WaitStatsMonitor
    {

        #region Private fields
        
        /// <summary>
        /// The connection passed to this instance's constructor.
        /// </summary>
        private SqlConnection m_connection;
        /// <summary>
        /// Supplies the session name, spid, command timeout, server type, the GetNewConnction
        /// factory and the EventsData list that receives results.
        /// </summary>
        private readonly DataModel.QueryExecution.ExecutionContext m_context;
        /// <summary>
        /// Fixed in the constructor: true selects the server-scoped views and DDL, and false (any
        /// other server type) selects the database-scoped ones.
        /// </summary>
        private readonly bool m_isSqlServer;
        /// <summary>
        /// Set only after both clearing and creating the session succeed; stop, read and drop
        /// return immediately while it is false.
        /// </summary>
        private bool m_traseStarted;

        #endregion
        #region Public fields

        /// <summary>
        /// Holds the most recent exception caught by any operation; each new failure overwrites it,
        /// and a later success does not clear it.
        /// </summary>
        public Exception Exception { get; private set; }

        #endregion

        /// <summary>
        /// The connection is kept and shared by start, stop and reading, and it is opened on demand
        /// during start.
        /// </summary>
        public WaitStatsMonitor(SqlConnection connection, DataModel.QueryExecution.ExecutionContext context)
        {
            if (connection == null) { throw new ArgumentNullException(nameof(connection)); }

            if (context == null) { throw new ArgumentNullException(nameof(context)); }

            m_connection = connection;
            m_context = context;

            m_isSqlServer = context.ServerType == ServerInstanceType.SqlServer;
        }

        public void DropEventTrace()
        {
            if (!m_traseStarted)
            {
                return;
            }

            try
            {
                // Drops the session on a new connection from the context, which is opened and
                // closed here, not on the shared one.
                using (var cn = m_context.GetNewConnction())
                {
                    cn.Open();

                    // The IF EXISTS guard makes dropping a missing session a no-op rather than an
                    // error.
                    using (var iCmd = new SqlCommand(string.Format(m_isSqlServer ? "IF EXISTS(SELECT * FROM sys.server_event_sessions (nolock) WHERE name='{0}')\nBEGIN\nDROP EVENT SESSION [{0}] ON SERVER\nEND" : "IF EXISTS(SELECT * FROM sys.database_event_sessions (nolock) WHERE name='{0}')\nBEGIN\nDROP EVENT SESSION [{0}] ON DATABASE\nEND", m_context.SessionUid()), cn))
                    {
                        iCmd.CommandTimeout = m_context.CommandTimeout;
                        iCmd.ExecuteNonQuery();
                    }

                    cn.Close();
                }
            }
            catch (Exception e)
            {
                Exception = e;
            }
        }

        /// <summary>
        /// Uses the shared connection as StartEventSession left it. Rows are appended to EventsData
        /// and never replace earlier ones.
        /// </summary>
        public async Task GetWaitStatsAsync(CancellationToken cancellationToken)
        {
            if (!m_traseStarted)
            {
                return;
            }

            try { 

            string sessionTargetsView = m_isSqlServer ? "sys.dm_xe_session_targets" : "sys.dm_xe_database_session_targets";
            string sessionsView = m_isSqlServer ? "sys.dm_xe_sessions" : "sys.dm_xe_database_sessions";
            // Copies the ring buffer XML into a temp table, shreds each event into wait type,
            // duration and signal duration, and returns one row per wait type ordered by total
            // duration, descending. The temp table is dropped within the same batch.
            string getWaitStatsCmd = $@"
SELECT CAST(target_data as xml) AS targetdata
INTO #SelsaRenTempTableForWaitStats
FROM {sessionTargetsView} xet
JOIN {sessionsView} xes
    ON xes.address = xet.event_session_address
WHERE xes.name = '{m_context.SessionUid()}'
  AND xet.target_name = 'ring_buffer';

SELECT xei.wait_type,
  COUNT(xei.wait_type) AS count_wait_type,
  SUM(xei.wait_type_duration_ms) AS sum_wait_type_duration_ms,
  SUM(xei.wait_type_signal_duration_ms) AS sum_wait_type_signal_duration_ms
FROM
  (SELECT xed.event_data.value('(@timestamp)[1]', 'datetime2') AS [timestamp],
    xed.event_data.value('(data[@name=""wait_type""]/text)[1]', 'varchar(25)') AS wait_type,
    xed.event_data.value('(data[@name=""duration""]/value)[1]', 'int') AS wait_type_duration_ms,
    xed.event_data.value('(data[@name=""signal_duration""]/value)[1]', 'int') AS wait_type_signal_duration_ms
  FROM #SelsaRenTempTableForWaitStats
    CROSS APPLY targetdata.nodes('//RingBufferTarget/event') AS xed(event_data)) AS xei
GROUP BY xei.wait_type
ORDER BY SUM(xei.wait_type_duration_ms) DESC;

Drop Table #SelsaRenTempTableForWaitStats;";
                using (var sqlCommand = new SqlCommand(getWaitStatsCmd, m_connection))
                {
                    sqlCommand.CommandTimeout = m_context.CommandTimeout;
                    using (var dr = await sqlCommand.ExecuteReaderAsync(cancellationToken))
                    {
                        // Rows are read synchronously after the async execute. Cancellation is
                        // checked once per row, and the resulting OperationCanceledException is
                        // caught below and stored like any other error.
                        while (dr.Read())
                        {
                            cancellationToken.ThrowIfCancellationRequested();

                            // Column 0 is the wait type, 2 the summed duration and 3 the summed
                            // signal duration; column 1, the count, is not read. A NULL becomes an
                            // empty name or zero.
                            var waitStat = new WaitStats
                            {
                                WaitType = CheckWaitTypeName(!dr.IsDBNull(0) ? dr.GetString(0) : string.Empty),
                                SignalTime = !dr.IsDBNull(3) ? dr.GetInt32(3) : 0,
                                WaitTime = !dr.IsDBNull(2) ? dr.GetInt32(2) : 0
                            };

                            m_context.EventsData.Add(waitStat);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Exception = e;
            }

        }

        /// <summary>
        /// Adds the ASYNC_ prefix to names in the fixed list, matched without regard to case, and
        /// keeps the original casing; io_completion becomes ASYNC_io_completion, and other names
        /// pass through unchanged.
        /// </summary>
        private string CheckWaitTypeName(string name)
        {
            return m_asyncWaitTypes.Any(t => string.Equals(name, t, StringComparison.OrdinalIgnoreCase))
                ? $"ASYNC_{name}"
                : name;
        }


        /// <summary>
        /// If clearing or creating throws, the flag stays false and the error is stored, so later
        /// stop, read and drop calls do nothing.
        /// </summary>
        public void StartEventSession()
        {
            try
            {
                ClearEventSessions();
                CreateEventSession();
                m_traseStarted = true;
            }
            catch(Exception e)
            {
                Exception = e;
            }
        }

        /// <summary>
        /// Runs stop, then drop. Each stores its own error, so a failed stop still lets the drop
        /// run, and a drop error overwrites a stop error in Exception.
        /// </summary>
        public void StopAndDropEventTrase()
        {
            StopEventTrace();
            DropEventTrace();
        }

        public void StopEventTrace()
        {
            if (!m_traseStarted)
            {
                return;
            }

            try
            {
                // Stops the session on the shared connection but leaves its definition for
                // DropEventTrace to remove; the IF EXISTS guard skips a missing session.
                using (var sc = new SqlCommand(string.Format(m_isSqlServer ? "IF EXISTS(SELECT * FROM sys.server_event_sessions (nolock) WHERE name='{0}')\nBEGIN\nALTER EVENT SESSION [{0}] ON SERVER STATE=STOP\nEND" : "IF EXISTS(SELECT * FROM sys.database_event_sessions (nolock) WHERE name='{0}')\nBEGIN\nALTER EVENT SESSION [{0}] ON DATABASE STATE=STOP\nEND", m_context.SessionUid()), m_connection))
                {
                    sc.CommandTimeout = m_context.CommandTimeout;
                    sc.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                Exception = e;
            }
        }

        private void ClearEventSessions()
        {
            // Opens the shared connection if needed, and it stays open afterwards for the later
            // commands.
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
            }

            // The cursor walks running sessions from the dm_xe views whose names match
            // ApexWaitTracker_% and drops each one that still has a definition. Dynamic SQL is
            // needed because DROP EVENT SESSION cannot take a variable name. In LIKE, the
            // underscore matches any single character.
            using (var sqlCommand = new SqlCommand(m_isSqlServer ? "DECLARE ApexWaitsCursor CURSOR FAST_FORWARD\nFOR\nSELECT name FROM sys.dm_xe_sessions\nWHERE name LIKE 'ApexWaitTracker_%'\n\nOPEN ApexWaitsCursor\n\nDECLARE @name NVARCHAR(256)\nFETCH NEXT FROM ApexWaitsCursor INTO @name\nWHILE @@FETCH_STATUS = 0\nBEGIN\nIF EXISTS(SELECT * FROM sys.server_event_sessions (nolock) WHERE name=@name)\nBEGIN\nEXEC ('DROP EVENT SESSION [' + @name + '] ON SERVER')\nEND\nFETCH NEXT FROM ApexWaitsCursor INTO @name\nEND\n\nCLOSE ApexWaitsCursor\nDEALLOCATE ApexWaitsCursor" : "DECLARE ApexWaitsCursor CURSOR FAST_FORWARD\nFOR\nSELECT name FROM sys.dm_xe_database_sessions\nWHERE name LIKE 'ApexWaitTracker_%'\n\nOPEN ApexWaitsCursor\n\nDECLARE @name NVARCHAR(256)\nFETCH NEXT FROM ApexWaitsCursor INTO @name\nWHILE @@FETCH_STATUS = 0\nBEGIN\nIF EXISTS(SELECT * FROM sys.database_event_sessions (nolock) WHERE name=@name)\nBEGIN\nEXEC ('DROP EVENT SESSION [' + @name + '] ON DATABASE')\nEND\nFETCH NEXT FROM ApexWaitsCursor INTO @name\nEND\n\nCLOSE ApexWaitsCursor\nDEALLOCATE ApexWaitsCursor", m_connection))
            {
                // No CommandTimeout is set here, unlike in stop and read, so the SqlCommand
                // default applies.
                sqlCommand.ExecuteNonQuery();
            }
        }

        private void CreateEventSession()
        {
            if (m_connection.State != ConnectionState.Open)
            {
                m_connection.Open();
            }

            // Defines a wait_info event limited to waits with duration > 5 on the context's Spid,
            // with actions for database, system flag, session and SQL text. Events go to a ring
            // buffer with at most one second of dispatch latency, and the same batch starts the
            // session. STARTUP_STATE=OFF keeps it from starting with the server.
            string commands = (m_isSqlServer ? $"CREATE EVENT SESSION [{m_context.SessionUid()}] ON SERVER\nADD EVENT sqlos.wait_info(\r\n    ACTION(sqlserver.database_id,  sqlserver.is_system, sqlserver.session_id, sqlserver.sql_text)\r\nWHERE (duration > 5 and sqlserver.session_id = {m_context.Spid}))\nADD TARGET package0.ring_buffer\r\nWITH (STARTUP_STATE=OFF, EVENT_RETENTION_MODE=ALLOW_SINGLE_EVENT_LOSS,\n      MAX_DISPATCH_LATENCY=1 SECONDS);\nALTER EVENT SESSION [{m_context.SessionUid()}] ON SERVER STATE=START" : $"CREATE EVENT SESSION [{m_context.SessionUid()}] ON DATABASE\nADD EVENT sqlos.wait_info(\r\n    ACTION(sqlserver.database_id,  sqlserver.is_system, sqlserver.session_id, sqlserver.sql_text)\r\nWHERE (duration > 5 and sqlserver.session_id = {m_context.Spid}))\nADD TARGET package0.ring_buffer\r\nWITH (STARTUP_STATE=OFF, EVENT_RETENTION_MODE=ALLOW_SINGLE_EVENT_LOSS,\n      MAX_DISPATCH_LATENCY=1 SECONDS);\nALTER EVENT SESSION [{m_context.SessionUid()}] ON DATABASE STATE=START");

            using (var sc = new SqlCommand(commands, m_connection))
            {
                // As with clearing, the default command timeout applies.
                sc.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Wait types that CheckWaitTypeName marks with the ASYNC_ prefix.
        /// </summary>
        private readonly string[] m_asyncWaitTypes =
        {
            "DISKPOOL_LOCK",
            "IO_COMPLETION",
            "NETWORK_IO",
            "OP_COMPLETION",
            "OP_CONTEXT_READ",
            "OP_CONTEXT_WRITE",
            "SOCKETDUP_IO"
        };
    }
}
