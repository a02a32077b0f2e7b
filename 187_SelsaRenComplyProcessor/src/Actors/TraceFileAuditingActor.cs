/*
 * Keeps one SQL Server server-side trace running that writes audit events to a file. The trace is
 * created, configured and started on actor start, after a configuration update, on a
 * CheckTraceStatus with no trace, or when a RenewTraceMessage finds the file missing or the event
 * count stalled. Each heartbeat queues a CheckTraceStatus to this actor, which starts a trace if
 * none is held and probes the connection. A failed probe forgets the trace so the next check
 * builds a new one. m_traceId and m_traceFileName are the shared state and are set only after a
 * trace starts successfully. Starting a trace also stops and closes the other comply traces found
 * on the server, in the same transaction.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Comply.Processor.Helpers;
using SelsaRen.Comply.Processor.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Actors
{
	internal sealed class TraceFileAuditingActor : SqlServerConnectingActor, IVisitor<CheckTraceStatusMessage>,
        IVisitor<RenewTraceMessage>
	{

		/// <summary>
		/// Equal to int.MinValue; ExecuteScalarInt returns it when the command throws SqlException.
		/// Because it is nonzero, the callers' status checks report it as a failure.
		/// </summary>
		private const int EXECUTE_SCALAR_INT_FAILED = -2147483648;
		/// <summary>
		/// The limit is tested before the counter is incremented. After a start, 11 renewal checks
		/// that each see growth leave the trace running, and the 12th forces a renewal.
		/// </summary>
		private const int MAX_RENEWAL_COUNT = 10;

	    /// <summary>
	    /// sp_trace_setstatus with status 1 starts the trace; the SELECT returns its return code as
	    /// the scalar result, where 0 means success.
	    /// </summary>
	    private const string START_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, 1
SELECT @rc;
";

        /// <summary>
        /// Status 0 stops the trace; a trace must be stopped before it can be closed.
        /// </summary>
        private const string STOP_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, 0
SELECT @rc;
";

        /// <summary>
        /// Status 2 closes the trace and deletes its definition from the server.
        /// </summary>
        private const string CLOSE_TRACE_QUERY_FORMAT = @"
DECLARE @rc INT
EXEC @rc = sp_trace_setstatus {0}, 2
SELECT @rc;
";

	    /// <summary>
	    /// Event count seen at the last renewal check that found growth; StartTrace resets it to 0.
	    /// </summary>
	    private int m_previousTraceEventCount;
		/// <summary>
		/// Number of renewal checks since the last start that found the file growing; StartTrace
		/// resets it to 0.
		/// </summary>
		private int m_renewCounter;
		
        /// <summary>
        /// Null means no trace is held, which makes CheckTraceStatus start one and
        /// CloseCurrentTrace do nothing.
        /// </summary>
        private int? m_traceId;
		private string m_traceFileName;

		internal TraceFileAuditingActor(ComplyProcessor processor, Configuration config) : 
            base (processor, ActorType.TraceFileAuditingActor, ActorCategory.DistributedComply, config)
		{
		}

        protected override string ConfiguredConnectionString 
        {
            get { return CurrentConfiguration.TraceAuditingConnectionString; }
        }

        protected override string DefaultDatabaseName
        {
            get { return "tempdb"; }
        }

        /// <summary>
        /// True when the configuration is stopped or not activated; while true, heartbeats and
        /// CheckTraceStatus return at once.
        /// </summary>
        private bool IsInternalStopped
        {
            set;
            get;
        }

        #region IVisitor<CheckTraceStatusMessage> Members

		/// <summary>
		/// A failure to start the trace is logged but does not skip the connection probe that
		/// follows.
		/// </summary>
		public void Visit(CheckTraceStatusMessage visited)
		{
            if(IsInternalStopped)
            {
                return;
            }
            VerifyIsActorThread();

            try
			{
                if (m_traceId == null)
                {
                    StartTrace();
                }
            }
            catch (Exception ex)
            {
                WriteErrorEvent(Resources.TRACE_START_ERROR, m_traceId, ex);
            }

            try
            {
                // Opening and disposing a connection acts as a reachability probe. On failure the
                // trace id and file name are cleared, so the next check starts a fresh trace
                // instead of assuming the old one still runs.
                using (var connection = OpenConnection())
                {
                }
            }
            catch (Exception ex)
            {
                WriteErrorEvent(Resources.TRACE_CHECK_ERROR, m_traceId, ex);
                m_traceId = null;
                m_traceFileName = null;
            }
		}
        
        #endregion

		#region Base Class Overrides

	    /// <summary>
	    /// The check is queued as a separate message to this actor type instead of running here;
	    /// VerifyIsActorThread in the check expects to run on the actor's thread.
	    /// </summary>
	    protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
	    {
            if (IsInternalStopped)
            {
                return;
            }
            SendMessage(ActorType.TraceFileAuditingActor,
                MessageType.CheckTraceStatus);
        }

        /// <summary>
        /// Unlike UpdateConfigurationProcessed, this reads IsStopped and IsActivated directly. Any
        /// exception from StartTrace is not caught in this method.
        /// </summary>
        protected override void StartActorMessageReceived(StartActorMessage message)
		{ 
            IsInternalStopped = CurrentConfiguration.IsStopped || !CurrentConfiguration.IsActivated;
            if (!IsInternalStopped)
		    {
                StartTrace();
            }

		}

		/// <summary>
		/// File.Exists returns false for a null or empty path, so when no trace file is recorded
		/// yet, a trace is started. ShouldRenewTheTrace runs only when the file exists.
		/// </summary>
		public void Visit(RenewTraceMessage visited)
		{
            if (CurrentConfiguration.GetIsStopped())
            {
                return;
            }
            
            if(!File.Exists(m_traceFileName) || ShouldRenewTheTrace())
            {
                StartTrace();
            }
		}

        /// <summary>
        /// For example, after a start a count of 120 is greater than 0, so the counter becomes 1
        /// and the stored count becomes 120. If the next check still reads 120, the method returns
        /// true and the trace is renewed. With no file name it returns false.
        /// </summary>
        private bool ShouldRenewTheTrace()
        {
            if (!StringHelper.IsNullOrWhiteSpace(m_traceFileName))
            {
                // The count is queried before the limit test, so the query runs even when the
                // limit alone forces renewal.
                int traceCount = GetEventCountInRunningTraceFile(m_traceFileName);
                if (m_renewCounter > MAX_RENEWAL_COUNT)
                {
                    return true;
                }

                if (traceCount > m_previousTraceEventCount)
                {
                    m_renewCounter++;
                    m_previousTraceEventCount = traceCount;
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// FirstOrDefault yields 0 when the query returns no rows, and 0 never exceeds the stored
        /// count, so an empty result leads to renewal.
        /// </summary>
        private int GetEventCountInRunningTraceFile(string traceFileName)
        {
            return SqlHelper.GetData(ConfiguredConnectionString,
                TraceGetTableQueryProperties.GenerateCountQuery(traceFileName),
                r=>r.GetInt32(0)).FirstOrDefault();
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
		{
			try
			{				 
                CloseCurrentTrace();		 	
			}
			catch (Exception ex)
			{
                WriteErrorEvent(Resources.TRACE_CLOSE_ERROR, m_traceId, ex);
			}

		}

        /// <summary>
        /// Only the event text is produced here. It compares the actor's current stopped flag with
        /// the stopped state of the new configuration; closing or restarting the trace happens in
        /// UpdateConfigurationProcessed.
        /// </summary>
        protected override void UpdateConfigurationMessageReceived(UpdateConfigurationMessage message)
		{
            LogHelper.Log("Configuration update was received on ", Parent.FullInstanceName.FullName);
            
            var wasStopped = IsInternalStopped;
		    
            WriteStartStopEventWarningOnChange(wasStopped, message);
		}

	    /// <summary>
	    /// A stopped configuration closes the current trace. Otherwise a new trace is started with
	    /// the current categories and filters, and its start script stops the comply traces already
	    /// running.
	    /// </summary>
	    protected override void UpdateConfigurationProcessed()
	    {
	        IsInternalStopped = CurrentConfiguration.GetIsStopped();
            if(IsInternalStopped)
            {
                CloseCurrentTrace();
                return;
            }

            StartTrace();
            
	    }

	    #endregion

        

        #region Methods

        /// <summary>
        /// Example: the actor is running and the new configuration has IsStopped set. The text is
        /// "Stopping auditing agent. Stopped by user." and it is written as a warning because the
        /// state changed. If the actor was running and stays running, "Restarting trace after
        /// configuration update." is only logged.
        /// </summary>
        private void WriteStartStopEventWarningOnChange(Boolean currentIsStopped, UpdateConfigurationMessage message)
        {
            var newIsStopped = message.NewConfiguration.GetIsStopped();
            var stoppedByUserText = message.NewConfiguration.IsStopped ? "Stopped by user." : !message.NewConfiguration.IsActivated ? "Not activated." : "";
            var eventText = newIsStopped ? "Stopping auditing agent. "
                                                                          +
                                                                          stoppedByUserText
                                                                          : currentIsStopped
                                                                                ? "Starting TraceFileAuditing Actor."
                                                                                : "Restarting trace after configuration update.";

            if (currentIsStopped != newIsStopped)
            {
                WriteWarningEvent(eventText);
            }
            else
            {
                LogHelper.Log(eventText);
            }
        }

	    /// <summary>
	    /// Does nothing when no trace id is held. Any failure is written as an error event instead
	    /// of being thrown; m_traceId keeps its value afterwards.
	    /// </summary>
	    private void CloseCurrentTrace()
	    {
            if(!m_traceId.HasValue)
            {
                return;
            }

            try
            {
                using (var connection = OpenConnection())
                {
                    CloseTrace(connection,
                    m_traceId.Value,
                    m_traceFileName);

                }
            }
            catch (Exception ex)
            {
                WriteErrorEvent(Resources.TRACE_CLOSE_ERROR, m_traceId, ex);
            }	   
	    }

	    /// <summary>
	    /// The stopped-marker event is generated while the trace is still running, and a
	    /// SqlException there is logged without preventing the stop. Nonzero stop or close codes
	    /// are logged, and the close is still attempted after a failed stop.
	    /// </summary>
	    private void CloseTrace(SqlConnection connection, int traceId, string traceFileName)
		{
            try
            {
                ComplyTraceProperties.GenerateStartStopEvent(connection, String.Format(CultureInfo.InvariantCulture, Resources.TRACE_STOPPED, traceId, traceFileName));
            }
            catch (SqlException ex)
            {
                WriteErrorEvent(Resources.TRACE_GENERATE_EVENT_ERROR, traceId, ex);
            }

            var stopCommand = connection.CreateCommand();
            try
            {
                stopCommand.CommandText = String.Format(CultureInfo.InvariantCulture, STOP_TRACE_QUERY_FORMAT, traceId);
                int stopStatus = ExecuteScalarInt(stopCommand);
                if (stopStatus != 0)
                {
                    WriteErrorEvent(Resources.TRACE_STOP_ERROR, traceId, stopStatus);
                }
            }
            finally
            {
                stopCommand.Dispose();
            }
            var closeCommand = connection.CreateCommand();
            try
            {
                closeCommand.CommandText = String.Format(CultureInfo.InvariantCulture, CLOSE_TRACE_QUERY_FORMAT, traceId);
                int closeStatus = ExecuteScalarInt(closeCommand);
                if (closeStatus != 0)
                {
                    WriteErrorEvent(Resources.TRACE_CLOSE_ERROR, traceId, closeStatus);
                }
            }
            finally
            {
                closeCommand.Dispose();
            }
		}

		/// <summary>
		/// The audited categories are the server categories unioned with every database's
		/// TraceAuditedCategories, and Union drops duplicates. A null database map leaves only the
		/// server categories. The filter is set up after the configuration script runs.
		/// </summary>
		private void ConfigureTrace(SqlConnection connection, int traceId)
		{
            System.Collections.Generic.IEnumerable<SqlOperationCategory> serverCategories = CurrentConfiguration.ServerAuditedCategories;
		    
            var databasesConfigurations = CurrentConfiguration.DatabasesConfigurations;
            if (databasesConfigurations != null)
            {
                serverCategories = serverCategories.Union(databasesConfigurations.SelectMany(
                    configurationPerDatabase => configurationPerDatabase.Value.TraceAuditedCategories,
                    (configurationPerDatabase, category) => category));
		    }

            using (var configureCommand = connection.CreateCommand())
            {
                configureCommand.CommandType = System.Data.CommandType.Text;
                configureCommand.CommandText = ComplyTraceProperties.GenerateConfigurationScript(GetSqlVersion(connection),
                    traceId, serverCategories);
                configureCommand.ExecuteNonQuery();
            }
			
            
			ComplyTraceProperties.SetupTraceFilter(connection, traceId, Parent.IsCentralInstance, CurrentConfiguration);
		}

		/// <summary>
		/// The file name is reduced to its folder plus the name without extension, for example
		/// "D:\Traces\a1.trc" becomes "D:\Traces\a1". The reader expects the status in column 0 and
		/// the trace id in column 1. If no row comes back, status stays 1, so creation counts as
		/// failed and null is returned.
		/// </summary>
		private int? CreateTrace(SqlCommand command, string traceFileName)
		{
            string baseFileName = Path.Combine(Directory.GetParent(traceFileName).FullName, Path.GetFileNameWithoutExtension(traceFileName));
            
            command.CommandText = ComplyTraceProperties.GenerateTraceCreateScript(baseFileName, CurrentConfiguration.ShutdownOnErrorTracing);

			int status = 1;
            int traceId = 0;
            using (SqlDataReader reader = command.ExecuteReader())
			{
				if (reader.Read())
				{
					status = reader.GetInt32(0);
					traceId = reader.GetInt32(1);
				}
			}

            if (status != 0)
            {
                WriteErrorEvent(Resources.TRACE_CREATE_FAILED, status);
                return null;
			}
            return traceId;
		}

		/// <summary>
		/// Only SqlException is mapped to the sentinel; a result that is not an int throws from the
		/// cast and propagates.
		/// </summary>
		private int ExecuteScalarInt(SqlCommand command)
		{
			try
			{
				return (int)command.ExecuteScalar();
			}
			catch (SqlException ex)
			{
			    WriteErrorEvent(Resources.SQL_COMMAND_FAILED, command.CommandText, ex);
                return EXECUTE_SCALAR_INT_FAILED;
			}
		}

		/// <summary>
		/// ServerVersion starts with the major and minor version, for example "10.50.1600" matches
		/// "10.5" and gives Sql2008R2, while "10.00..." matches "10.0" first. Any prefix not
		/// listed, such as "13.00", logs an error and yields Unknown.
		/// </summary>
		private SqlVersion GetSqlVersion(SqlConnection connection)
		{
			string versionOfServer = connection.ServerVersion;
			if (versionOfServer.StartsWith("07.0"))
			{
				return SqlVersion.Sql7;
			}
			else if (versionOfServer.StartsWith("08.0"))
			{
				return SqlVersion.Sql2000;
			}
			else if (versionOfServer.StartsWith("09.0"))
			{
				return SqlVersion.Sql2005;
			}
			else if (versionOfServer.StartsWith("10.0"))
			{
				return SqlVersion.Sql2008;
			}
			else if (versionOfServer.StartsWith("10.5"))
			{
				return SqlVersion.Sql2008R2;
			}
			else if (versionOfServer.StartsWith("11.0"))
			{
				return SqlVersion.Sql2012;
			}
			else if (versionOfServer.StartsWith("12.0"))
			{
				return SqlVersion.Sql2014;
			}
			else
			{
				WriteErrorEvent(Resources.UNKNOWN_SQL_VERSION, versionOfServer);
                return SqlVersion.Unknown;
			}
		}

		/// <summary>
		/// The counters are reset before anything else, even if creation then fails. On a failed
		/// create or start, the method returns early and m_traceId and m_traceFileName keep their
		/// previous values. Exceptions from ConfigureTrace propagate to the caller.
		/// </summary>
		private void StartTrace()
		{
			m_previousTraceEventCount = 0;
			m_renewCounter = 0;

            using (var connection = OpenConnection())
            {
                string fileName = ComplyTraceProperties.GenerateUniqueFileName(CurrentConfiguration.ActiveTraceFilePath);

                int? traceId;
                using (var createTraceCommand = connection.CreateCommand())
                {
					traceId = CreateTrace(createTraceCommand, fileName);
                    if (traceId == null)
                    {
                        return;
                    }
                }

                ConfigureTrace(connection, traceId.Value);

                if(!StartTrace(connection, traceId.Value, fileName))
                {
                    return;
                }

                m_traceId = traceId;
                m_traceFileName = fileName;
            }
		}

        private bool StartTrace(SqlConnection connection, int traceId, string fileName)
        {
            string queryText = "BEGIN TRAN" + Environment.NewLine
                               + START_TRACE_QUERY_FORMAT.FormatWith(traceId) + Environment.NewLine
                               + GetExistingTrcesStopScript(connection, traceId) + Environment.NewLine
                               + "COMMIT TRAN";

            var command = new SqlCommand();
            try
            {
                command.Connection = connection;
				command.CommandText = queryText;

                int status = (int)command.ExecuteScalar();

                if (status != 0)
                {
                    WriteErrorEvent(Resources.TRACE_START_ERROR, traceId, status);
                    return false;
                }

                string fileDescription = Path.GetFileNameWithoutExtension(fileName);
                try
                {
                    ComplyTraceProperties.GenerateStartStopEvent(connection, String.Format(CultureInfo.InvariantCulture, Resources.TRACE_STARTED, traceId, fileDescription));
                }
                catch (SqlException ex)
                {
                    WriteErrorEvent(Resources.TRACE_GENERATE_EVENT_ERROR, traceId, ex);
                }

                return true;
            }
            finally
            {
                command.Dispose();
            }
        }

        /// <summary>
        /// The new trace id is excluded so it is not stopped by its own start batch, and an empty
        /// list yields an empty string. Each trace is stopped before it is closed. An error in the
        /// TRY jumps to the empty CATCH, which skips the remaining statements without failing the
        /// batch.
        /// </summary>
        private string GetExistingTrcesStopScript(SqlConnection connection, int newTraceId)
        {
            var activeComplyTraces = ComplyTraceProperties.GetPossibleComplyTracesInfo(connection, Parent.IsCentralInstance).Where(t => t.id != newTraceId).ToList();
            var ifScriptBuilder = new StringBuilder();
            if(activeComplyTraces.Count > 0)
            {
                ifScriptBuilder.AppendLine("BEGIN TRY");
                foreach(var activeTrace in activeComplyTraces)
                {
                    ifScriptBuilder.AppendLine("EXEC sp_trace_setstatus {0}, 0".FormatWith(activeTrace.id));
                    ifScriptBuilder.AppendLine("EXEC sp_trace_setstatus {0}, 2".FormatWith(activeTrace.id));
                }
                ifScriptBuilder.AppendLine("END TRY");
                ifScriptBuilder.AppendLine("BEGIN CATCH");
                ifScriptBuilder.AppendLine("END CATCH");
            }
            return ifScriptBuilder.ToString();
        }
		#endregion
	}
}
