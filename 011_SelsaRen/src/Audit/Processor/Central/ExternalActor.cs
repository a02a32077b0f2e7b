/*
 * Answers requests that arrive at the central instance through the communication manager, and
 * replies to each one. The manager's MessageReceived event hands over each message, and a
 * runtime-typed call picks the Process overload that matches the message's concrete type. Each
 * overload does one of three things: it answers directly from the CRD database with SQL, it
 * forwards the message to an auditing instance and returns that reply, or it hands the work to one
 * of the manager's actors (package loading, integrity, alerts, reports, configuration). Calls into
 * those actors' tasks block until the task ends, so each reply is complete when it is returned.
 * Any exception is turned into a failure reply in the event handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Threading.Tasks;
using SelsaRen.Audit.Crd.Api;
using SelsaRen.Audit.Crd.Api.Connection;
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Configurations;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Logging;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Status;
using Package = SelsaRen.Audit.Crd.Api.Package;
using System.IO.Compression;
using SelsaRen.Audit.Shared.Alerting;
using SelsaRen.Audit.Shared.ChangedValues;
using SelsaRen.Audit.Shared.Event;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Utility;
using SelsaRen.Audit.Reports.Shared.Comply;
using SelsaRen.Audit.Shared.Interfaces;
using SelsaRen.Audit.Shared.Reports;
using SelsaRen.Audit.Shared.Types.Comply;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.Processor.Central
{
    /// <summary>
    /// Worker actor owned by the central manager actor; it reaches every collaborator through
    /// ManagerActor.
    /// </summary>
    public class ExternalActor : WorkerActor<CentralManagerActor>
    {	
        /// <summary>
        /// Subscribing here means every message the communication manager raises is handled by this
        /// instance for as long as the subscription stays in place.
        /// </summary>
        public ExternalActor(CentralManagerActor centralManagerActor) : base(centralManagerActor)
        {
            centralManagerActor.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
        }

        private void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            try
            {
                // The dynamic cast defers overload resolution to run time, so the most specific
                // Process overload for the message's concrete type is chosen; a message with no
                // matching overload falls to the CommMessageBase overload at the end.
                // ConvertToBase turns the typed reply into the base reply type the event expects.
                e.ResponseMessage = Process((dynamic)e.Message).ConvertToBase();
            }
            catch (Exception ex)
            {
                // Many handlers block on tasks through Result or Wait, which wrap errors in
                // AggregateException; GetBaseException digs out the innermost exception so the
                // failure reply carries the real cause.
                var baseException = ex.GetBaseException() ?? ex;
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure(baseException);
                Logger.Exception(ex);
            }
        }

		/// <summary>
		/// Builds the instance counters for the status screen. Example: five non-central instances,
		/// one stopped, and three of the other four answering give Running 3, Stopped 1,
		/// Unresponsive 1 and FullInstanceCount 5.
		/// </summary>
		private Shared.Status.SystemStatus GetSystemStatus()
        {
            var dbConnectionMgr = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
            // Restricts the set to non-central instances, so the central instance is not counted
            // and not checked.
            dbConnectionMgr.ComplyInstances.AppendFilter(p => p.IsCentralInstance, EntitySetFilterConstants.Equal, false);

            var runningcount = 0;
            var stoppedCount = 0;
            var unresponsiveCount = 0;

            var responsiveTasks = new List<Task<bool>>();
            foreach (var instance in dbConnectionMgr.ComplyInstances)
            {
                var currentInstanceConfig = instance.GetConfiguration();

                var instanceId = instance.AsInstanceId().AsAuditingClientId();

                if (!currentInstanceConfig.IsStopped)
                {
                    // Each running instance is checked on its own task so the echo round trips run
                    // in parallel and a slow instance does not hold up the others.
                    responsiveTasks.Add(Task.Run(() => CheckInstanceResponsive(instanceId)));
                }
                else
                {
                    stoppedCount++;
                }
            }

            // Blocks until every check has finished, so each Result read below is already
            // complete.
            Task.WaitAll(responsiveTasks.ToArray());

            foreach (var instanceIsResponsive in responsiveTasks)
            {
                if(instanceIsResponsive.Result)
                    runningcount++;
                else
                    unresponsiveCount++;
            }

            return new Shared.Status.SystemStatus()
            {
                RunningCount = runningcount,
                StoppedCount = stoppedCount,
                UnresponsiveCount = unresponsiveCount,
                FullInstanceCount = dbConnectionMgr.ComplyInstances.Count,
                CentralInstanceName = ManagerActor.Data.Instance.Name,
                LicenseState = ManagerActor.LicenseState,
                PackageLoadingRunning = ManagerActor.PackageLoadingActor.IsRunning
            };
        }

        /// <summary>
        /// An instance counts as responsive only if it is connected and an echo message sent to it
        /// comes back with Success set.
        /// </summary>
        private bool CheckInstanceResponsive(CommunicationId auditingId)
        {
            // Checking the connection first avoids sending an echo to a client that is known to be
            // absent.
            if (!ManagerActor.CommunicationManager.IsClientConnected(auditingId))
            {
                return false;
            }
            var echoReply = ManagerActor.CommunicationManager.SendMessage(new CommEchoMessage(), auditingId, 5000);
            return echoReply.Success;
        }

		

		#region Message processing

	     /// <summary>
	     /// Forwards the request unchanged to the auditing instance named in message.Id and returns
	     /// that instance's reply as is.
	     /// </summary>
	     private ReplyMessage<CommGetObjectsMessage> Process(CommGetObjectsMessage message)
		 {
			return ManagerActor.CommunicationManager.SendMessage(message, new AuditingCommunicationId(message.Id.Name));
		 }

		 /// <summary>
		 /// Same forwarding as the objects request: the auditing instance named in the message
		 /// answers it.
		 /// </summary>
		 private ReplyMessage<CommGetTablesAndColumnsMessage> Process(CommGetTablesAndColumnsMessage message)
		 {
			return ManagerActor.CommunicationManager.SendMessage(message, new AuditingCommunicationId(message.Id.Name));
		 }

        /// <summary>
        /// When the instance is offline the request itself comes back as a successful reply with
        /// InstanceConnected set to false, so callers can tell an offline instance from a failed
        /// call.
        /// </summary>
        private ReplyMessage<CommGetAllInstanceData> Process(CommGetAllInstanceData message)
        {
            var instanceId = new AuditingCommunicationId(message.Id.Name);
            if (!ManagerActor.CommunicationManager.IsClientConnected(instanceId))
            {
                message.InstanceConnected = false;
                return new ReplyMessage<CommGetAllInstanceData>(message);
            }
            else
            {
                return ManagerActor.CommunicationManager.SendMessage(message, instanceId);
            }
            
        }

	    /// <summary>
	    /// Prefix for the alert count query; the server filter is appended directly, giving for
	    /// example "...[AlertReports] WHERE ComplyInstanceName IN ('A')".
	    /// </summary>
	    const string SELECT_ALERT_COUNT =
                "SELECT COUNT(*) FROM" +
                "[SelsaRenCrd].[SelsaRen].[AlertReports]";


		/// <summary>
		/// Gathers the dashboard figures: total event count, the newest event, the database size,
		/// instance status and alert statuses. Any error is returned as a failure reply rather than
		/// thrown, so the event handler does not log it.
		/// </summary>
		private ReplyMessage<CommGetStatusDataMessage> Process(CommGetStatusDataMessage message)
		{
			try
			{
                // COUNT(*) always yields one row, so First does not fail on an empty table.
                var result = SqlHelper.GetData(ManagerActor.CrdConnectionString, "SELECT COUNT(*) FROM SelsaRen.Event",
                    r =>
                        new {
                            totalEvents = r.GetInt32(0)
                        }
                    ).First();
			    
			    
				// FirstOrDefault yields null when there are no events; in that case the last-event
				// fields of the message are left as they came in. A NULL TextData is mapped to an
				// empty string.
				var eventResult = SqlHelper.GetData(ManagerActor.CrdConnectionString, "SELECT TOP 1 Operation, TextData, StartTime FROM SelsaRen.Event ORDER BY StartTime DESC",r=>new
                {
                    Operation = r.GetInt32(0),
                    TextData = r.IsDBNull(1) ? "" : r.GetString(1),
                    StartTime = r.GetDateTimeOffset(2)
                }).FirstOrDefault();

				var databaseSizeStr = SqlHelper.GetDatabaseSize("SelsaRenCrd", ManagerActor.CrdConnectionString);

                message.NumberOfEvents = result.totalEvents;

				if (eventResult != null)
				{
                    message.LastEventTextData = eventResult.TextData;
				    message.LastEventRecieved = eventResult.StartTime;
                    message.LastEventOperationType = (OperationType)eventResult.Operation;
				}

	            message.SystemStatus = GetSystemStatus();
                message.Statuses = ManagerActor.AlertsCentralStatusActor.CurrentStatuses;

                // The size is copied only when the helper returned text, so an empty result leaves
                // the incoming DatabaseSize value in place.
                if (!string.IsNullOrEmpty(databaseSizeStr))
                {
                    message.DatabaseSize = databaseSizeStr;
                }
            }
            catch (Exception ex)
            {
				return ReplyMessage<CommGetStatusDataMessage>.Failure(ex);
            }

			return new ReplyMessage<CommGetStatusDataMessage>(message);
		}

		/// <summary>
		/// CanSend is set straight from the package loading actor's IsRunning flag; the request's
		/// own content is not read.
		/// </summary>
		private ReplyMessage<CommCanSendPackageMessagecs> Process(CommCanSendPackageMessagecs message)
	    {
			return new ReplyMessage<CommCanSendPackageMessagecs>(new CommCanSendPackageMessagecs()
			{
			    CanSend = ManagerActor.PackageLoadingActor.IsRunning
			});
	    }

		/// <summary>
		/// Decodes the package bytes and passes them to the package loading actor. An error is
		/// logged here and rethrown, so the event handler logs it a second time and builds the
		/// failure reply.
		/// </summary>
		private ReplyMessage<CommPackageAvailableMessage> Process(CommPackageAvailableMessage message)
		{
			try
			{
				ManagerActor.PackageLoadingActor.ProcessPackage(Package.LoadFromByteArray(message.PackageData));

				return new ReplyMessage<CommPackageAvailableMessage>();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
				throw;
			}
		}

        /// <summary>
        /// Deletes the alert reports of each listed server with one DELETE per server. Single
        /// quotes in a name are doubled so the name stays a single string literal, for example a'b
        /// becomes 'a''b'; a null FullName matches the empty string. If one delete fails, the
        /// earlier ones stay done and a failure reply is returned.
        /// </summary>
        private ReplyMessage<CommRemoveAlertActivity> Process(CommRemoveAlertActivity message)
        {
            try
            {
                foreach (var instanceId in message.serversList)
                {
                    SqlHelper.ExecuteQuery(ManagerActor.CrdConnectionString,
                        String.Format("DELETE FROM [SelsaRen].[AlertReports] WHERE ComplyInstanceName = '{0}'", (instanceId.Name.FullName ?? string.Empty).Replace("'", "''")), 120);

                }
            }
            catch (Exception ex)
            {
                return ReplyMessage<CommRemoveAlertActivity>.Failure(ex);
            }
            return new ReplyMessage<CommRemoveAlertActivity>(message);
        }

        /// <summary>
        /// Deletes each selected report by Id, one statement per id; there is no local catch, so an
        /// error goes to the event handler and the remaining ids are skipped.
        /// </summary>
        private ReplyMessage<CommRemoveSelectedAlertActivity> Process(CommRemoveSelectedAlertActivity message)
        {
            foreach (var alertId in message.SelectedReportIds)
            {
                SqlHelper.ExecuteQuery(
                    ManagerActor.CrdConnectionString,
                    String.Format("DELETE FROM [SelsaRen].[AlertReports] WHERE Id = '{0}'", alertId), 120);

            }
            return new ReplyMessage<CommRemoveSelectedAlertActivity>(message);
        }

		/// <summary>
		/// Returns one page of alert reports together with the total row count for the chosen
		/// servers. The list is only filled when that count is not zero.
		/// </summary>
		private ReplyMessage<CommRequestAlertReports> Process(CommRequestAlertReports message)
		{
			var selectedServersFilter = string.Empty;
			var secondaryWhereClause = string.Empty;

            // Only when IsGroupedBySeverity compares equal to false is the plain newest-first
            // order used; otherwise reports are grouped by severity, highest first, then newest
            // first.
            var orderBy = message.IsGroupedBySeverity == false
                ? "ORDER BY TriggeredOn DESC"
                : "ORDER BY Severity DESC, TriggeredOn DESC";

			if (message.SelectedServerIds != null && message.SelectedServerIds.Any())
			{
				// Builds the IN list with quotes doubled inside each name. Servers A and B give
				// "ComplyInstanceName IN ('A', 'B')", used as a WHERE for the count and inner
				// query and as an AND for the outer page query.
				var selectedServersStr = string.Join("', '", message.SelectedServerIds.Select(p => Convert.ToString(p.Name).Replace("'", "''")));
				var selectedServersFilterBase = string.Format("ComplyInstanceName IN ('{0}')", selectedServersStr);

				secondaryWhereClause = string.Format(" AND {0}", selectedServersFilterBase);
				selectedServersFilter = string.Format(" WHERE {0}", selectedServersFilterBase);
            }

            // Get total count ...
            message.TotalRows =
            SqlHelper.GetData(ManagerActor.CrdConnectionString 
            , string.Format("{0}{1}", SELECT_ALERT_COUNT, selectedServersFilter)
            , r =>
                r.GetInt32(0)
            ).First();

            // With no matching rows the page query is skipped and AlertReports keeps whatever the
            // request carried.
            if (message.TotalRows != 0)
            {
                // ... and then the current page
                var executeText = string.Format
                (
                    "WITH Results AS" + " (" +
                    "SELECT ROW_NUMBER() OVER ({0}) as" + // order by
                    " RowNumber, *" +
                    " FROM [SelsaRenCrd].[SelsaRen].[AlertReports]{1})" + " SELECT" // filter
                    + " RowNumber, Id, AlertName, Severity, TriggeredOn, ComplyInstanceName, Summary, UserTitle, UserSummary, AlertId, EventId" +
                    " FROM Results WHERE RowNumber BETWEEN {2} AND {3}{4}{5}",
                    orderBy,
                    selectedServersFilter,
                    message.FirstRow,
                    message.LastRow,
                    secondaryWhereClause,
                    orderBy
                );


                // Column 0 is RowNumber and is not mapped, so the entity fields start at reader
                // index 1 in the same order as the SELECT list.
                var reports = SqlHelper.GetData(ManagerActor.CrdConnectionString, executeText, s => new AlertReportEntity
                {
                    Id = s.GetGuid(1),
                    AlertName = s.GetString(2),
                    Severity = s.GetInt32(3),
                    TriggeredOn = s.GetDateTimeOffset(4),
                    ComplyInstanceName = s.GetString(5),
                    Summary = s.GetString(6),
                    UserTitle = s.GetString(7),
                    UserSummary = s.GetString(8),
                    AlertId = s.GetGuid(9),
                    EventId = s.GetGuid(10),
                });

                // BETWEEN is inclusive at both ends: FirstRow 1 and LastRow 50 give up to 50 rows,
                // numbered in the same order used for the final ORDER BY.
                message.AlertReports = reports.ToList();
            }

            return new ReplyMessage<CommRequestAlertReports>(message);
		}

		/// <summary>
		/// Blocks until the archive task ends; an archive error reaches the event handler wrapped
		/// in AggregateException.
		/// </summary>
		private ReplyMessage<CommStartArchiving> Process(CommStartArchiving message)
        {
            ManagerActor.PackageLoadingActor.ArchiveDatabase().Wait();

	        return new ReplyMessage<CommStartArchiving>(new CommStartArchiving());
        }


        /// <summary>
        /// When activation is requested, the product is activated and the activation status is
        /// refreshed and awaited before ActivationInfo is read, so the reply shows the new state;
        /// otherwise it returns the current info unchanged.
        /// </summary>
        private ReplyMessage<CommCheckActivation> Process(CommCheckActivation message)
        {
            if (message.PerfomActivation)
            {
                Logger.Info("Activating product...");
                ComplyActivationHelper.ActivateComply(message.ActivationData);
                ManagerActor.CheckActivationStatus(true).Wait();
            }

            var res = new CommCheckActivation(ManagerActor.ActivationInfo);

            var reply = new ReplyMessage<CommCheckActivation>(res);

            return reply;
        }

        //Integrity Check

        private ReplyMessage<CommStartIntegrityCheckMessage> Process(CommStartIntegrityCheckMessage message)
        {
            // The reply carries a fresh message, not the request; only TotalObjectsToInspect is
            // filled in.
            var result = new ReplyMessage<CommStartIntegrityCheckMessage>(new CommStartIntegrityCheckMessage());

            // Both boolean arguments are passed as false; the call blocks until the actor reports
            // how many objects it found for the selected data source.
            var numberOfObjectsFoundTask = ManagerActor.CrdIntegrityActor.StartIntegrity(message.SelectedDataSource, false, false);
            var numberOfObjectsFound = numberOfObjectsFoundTask.Result;
            result.Message.TotalObjectsToInspect = numberOfObjectsFound;

            return result;
        }

        private ReplyMessage<CommStopIntegrityCheckMessage> Process(CommStopIntegrityCheckMessage message)
        {
            // Waits for the integrity actor to stop before replying, so a success reply means the
            // stop has finished.
            ManagerActor.CrdIntegrityActor.StopIntegrity().Wait();
            var result = new ReplyMessage<CommStopIntegrityCheckMessage>(new CommStopIntegrityCheckMessage());

            return result;
        }

        private ReplyMessage<CommIntegrityProgressMessage> Process(CommIntegrityProgressMessage message)
        {
            var result = new ReplyMessage<CommIntegrityProgressMessage>(new CommIntegrityProgressMessage());

            // The tuple items map in order to tampered entities, processed objects, the finished
            // flag and tampered tables.
            var integrityResult = ManagerActor.CrdIntegrityActor.ProcessDataIntegrity().Result;

            result.Message.TamperedEntities = integrityResult.Item1;
            result.Message.ProcessedObjects = integrityResult.Item2;
            result.Message.Finished = integrityResult.Item3;
            result.Message.TamperedTables = integrityResult.Item4;
            return result;
        }

	    /// <summary>
	    /// Always answers with fixed text; a sender such as CheckInstanceResponsive reads only
	    /// Success from the reply.
	    /// </summary>
	    private ReplyMessage<CommEchoMessage> Process(CommEchoMessage message)
		{
            return new ReplyMessage<CommEchoMessage>(
                new CommEchoMessage("Test reply!"));
		}

		private ReplyMessage<CommAlertsSendTriggeredToCentral> Process(CommAlertsSendTriggeredToCentral message)
		{
			// Triggered alerts arrive as one serialized string and are turned back into
			// AlertReport objects before the alerts actor processes them.
			var reports = AlertingWrapperForWCF.DeserializeFromString<List<AlertReport>>(message.SerializedTriggeredAlerts);
			ManagerActor.AlertsCentralActor.ProcessAlertReports(reports);
			return new ReplyMessage<CommAlertsSendTriggeredToCentral>(new CommAlertsSendTriggeredToCentral());
		}

		/// <summary>
		/// Starts log collection: the file-system actor receives the list of auditing instances
		/// before any collect request goes out. Each instance then gets a collect message; the
		/// replies to those sends are not checked here. Logs come back later as
		/// CommLogsAuditingResponse messages.
		/// </summary>
		private ReplyMessage<CommLogsInitiateCollecting> Process(CommLogsInitiateCollecting message)
        {
            var instanceIds = new DatabaseManager(ManagerActor.CrdConnectionString, true, null)
                .GetAuditingInstances().Select(ins => ins.AsInstanceId()).ToList();

            ManagerActor.AlertsCentralFileSystemActor.LogsInitiateCollecting(instanceIds);

			foreach (var instanceId in instanceIds)
			{
				ManagerActor.CommunicationManager.SendMessage(new CommLogsCollectFromAuditing(), instanceId.AsAuditingClientId());
			}

            return new ReplyMessage<CommLogsInitiateCollecting>(new CommLogsInitiateCollecting());
        }

	    /// <summary>
	    /// Blocks on the status actor's task and wraps its result in a new message.
	    /// </summary>
	    private ReplyMessage<CommAlertsGetInstanceStatus> Process(CommAlertsGetInstanceStatus message)
	    {
		    return new ReplyMessage<CommAlertsGetInstanceStatus>(new CommAlertsGetInstanceStatus(ManagerActor.AlertsCentralStatusActor.GetStatus().Result));
	    }

		/// <summary>
		/// Passes an instance's zipped logs, with its id, to the file-system actor that started the
		/// collection.
		/// </summary>
		private ReplyMessage<CommLogsAuditingResponse> Process(CommLogsAuditingResponse message)
		{
			ManagerActor.AlertsCentralFileSystemActor.LogsArrived(message.InstanceId, message.ZippedLogs);
            return new ReplyMessage<CommLogsAuditingResponse>(new CommLogsAuditingResponse());
		}
        
        /// <summary>
        /// Forwards to the auditing instance named by message.Id and returns its reply.
        /// </summary>
        private ReplyMessage<CommGetSchemaNamesMessage> Process(CommGetSchemaNamesMessage message)
		{
			return ManagerActor.CommunicationManager.SendMessage(message, message.Id.AsAuditingClientId());
		}

		/// <summary>
		/// Reads the data sources from the CRD database through a new DatabaseManager and returns
		/// them in the request message.
		/// </summary>
		private ReplyMessage<CommGetDataSources> Process(CommGetDataSources message)
	    {
			var dbManager = new DatabaseManager(ManagerActor.CrdConnectionString, true, null);
			message.DataSources = dbManager.DataSources.Select(ds => ds.GetDataSourceData()).ToList();

			return new ReplyMessage<CommGetDataSources>(message);
		}

        /// <summary>
        /// Export start and removal are answered by the reports actor directly; the other report
        /// requests below block on the actor's task with Result.
        /// </summary>
        private ReplyMessage<CommReportExportStartMessage> Process(CommReportExportStartMessage message)
        {
            return ManagerActor.ReportsActor.StartExport(message);
        }

        private ReplyMessage<CommReportExportRemoveMessage> Process(CommReportExportRemoveMessage message)
        {
            return ManagerActor.ReportsActor.RemoveExportedReport(message);
        }

        private ReplyMessage<CommReportEventsListMessage> Process(CommReportEventsListMessage message)
        {
            // Result blocks this handler until the page is ready; a task error surfaces as
            // AggregateException and the event handler unwraps it with GetBaseException.
            return ManagerActor.ReportsActor.GetPagedEventData(message).Result;
        }

        private ReplyMessage<CommReportUserOptionsGetMessage> Process(CommReportUserOptionsGetMessage message)
        {
            return ManagerActor.ReportsActor.GetUserOptions(message).Result;
        }

        private ReplyMessage<CommReportUserOptionsSaveMessage> Process(CommReportUserOptionsSaveMessage message)
        {
            return ManagerActor.ReportsActor.SaveUserOptions(message).Result;
        }

        private ReplyMessage<CommReportDataSourceSaveMessage> Process(CommReportDataSourceSaveMessage message)
        {
            return ManagerActor.ReportsActor.SaveDataSource(message).Result;
        }

        private ReplyMessage<CommReportDataSourceDeleteMessage> Process(CommReportDataSourceDeleteMessage message)
        {
            return ManagerActor.ReportsActor.DeleteDataSource(message).Result;
        }

        private ReplyMessage<CommReportCustomDefinitionsListMessage> Process(CommReportCustomDefinitionsListMessage message)
        {
            return ManagerActor.ReportsActor.GetCustomReportDefinitions(message).Result;
        }


        private ReplyMessage<CommReportCustomDefinitionSaveMessage> Process(CommReportCustomDefinitionSaveMessage message)
        {
            return ManagerActor.ReportsActor.SaveCustomDefinition(message).Result;
        }

        private ReplyMessage<CommReportCustomDefinitionDeleteMessage> Process(CommReportCustomDefinitionDeleteMessage message)
        {
            return ManagerActor.ReportsActor.DeleteCustomDefinition(message).Result;
        }

        private ReplyMessage<CommReportLookupsGetMessage> Process(CommReportLookupsGetMessage message)
        {
            return ManagerActor.ReportsActor.GetLookups(message).Result;
        }

	    /// <summary>
	    /// Hands the events in the message to the package loading actor and blocks until its reply
	    /// is ready.
	    /// </summary>
	    private ReplyMessage<CommBeforeAfterPackageMessage> Process(CommBeforeAfterPackageMessage message)
	    {
		    return ManagerActor.PackageLoadingActor.ProcessBeforeAfterPackage(message.Events).Result;
	    }

        /// <summary>
        /// Sends the uninstall preparation to every auditing instance the communication manager
        /// knows, with 120000 as the send argument. A failing instance is logged and recorded but
        /// does not stop the loop; with any failures the reply is built from their texts joined one
        /// per line.
        /// </summary>
        private ReplyMessage<CommPrepareForUninstall> Process(CommPrepareForUninstall message)
        {
        	var errors = new List<string>();
        	foreach (var instanceId in ManagerActor.CommunicationManager.GetAuditingInstances())
        	{
        		var instanceMessage = ManagerActor.CommunicationManager.SendMessage(new CommPrepareForUninstall(), new AuditingCommunicationId(instanceId.FullInstanceName), 120000);
        		if (!instanceMessage.Success)
        		{
					Logger.Error("Failed to successfully prepare for uninstall on instance {0}", instanceId.FullInstanceName);
					errors.Add($"Failed to successfully prepare for uninstall on instance {instanceId.FullInstanceName}: {instanceMessage.FailureReason}");
        		}
        	}

			return errors.Count == 0 ?
				new ReplyMessage<CommPrepareForUninstall>() :
				new ReplyMessage<CommPrepareForUninstall>(string.Join(System.Environment.NewLine, errors), null);
        }

	    private ReplyMessage<CommGetLinkedServerStatus> Process(CommGetLinkedServerStatus message)
	    {
		    return ManagerActor.ReportsActor.GetLinkedServerStatus(message).Result;
	    }

        /// <summary>
        /// Returns the configuration actor's current configurations as the reply content; the
        /// request's fields are not used.
        /// </summary>
        private ReplyMessage<CommRequestConfigurationMessage> Process(CommRequestConfigurationMessage message)
        {
            return new ReplyMessage<CommRequestConfigurationMessage>(ManagerActor.ConfigurationActor.GetConfigurations());
        }

        /// <summary>
        /// A failure is written as an error event, and the same text, which includes the full
        /// exception, is returned as the failure reply.
        /// </summary>
        private ReplyMessage<CommInstanceConfigurationRequest> Process(CommInstanceConfigurationRequest message)
        {
            try
            {
                return new ReplyMessage<CommInstanceConfigurationRequest>(ManagerActor.ConfigurationActor.GetInstanceConfiguration(message.ConfigInfo));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format("Configuration request failed: {0}", ex);
                ManagerActor.WriteEvent(AuditEventType.ErrorEvent, errorMessage);
                return ReplyMessage<CommInstanceConfigurationRequest>.Failure(errorMessage);
            }
        }

        /// <summary>
        /// A ConfigurationSendException counts as partial success: the change is kept and the reply
        /// succeeds with the exception text in WarningMessage. Any other exception becomes a
        /// failure reply.
        /// </summary>
        private ReplyMessage<CommUpdateConfigurationMessage> Process(CommUpdateConfigurationMessage message)
        {
            try
            {
                ManagerActor.ConfigurationActor.UpdateConfiguration(message.InstanceId, message.Configuration, message.Username);
                return new CommUpdateConfigurationMessage().AsReply();
            }
            catch (ConfigurationSendException ex)
            {
                ManagerActor.WriteEvent(AuditEventType.ErrorEvent, string.Format("Configuration update failed: {0}", ex));
                return new ReplyMessage<CommUpdateConfigurationMessage>(new CommUpdateConfigurationMessage() { WarningMessage = ex.Message });
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format("Configuration update failed: {0}", ex);
                ManagerActor.WriteEvent(AuditEventType.ErrorEvent, errorMessage);
                return ReplyMessage<CommUpdateConfigurationMessage>.Failure(errorMessage);
            }
        }

        /// <summary>
        /// Same warning and failure split as the general configuration update, but a send exception
        /// here is not written as an error event.
        /// </summary>
        private ReplyMessage<CommUpdateAuditingConfigurationMessage> Process(CommUpdateAuditingConfigurationMessage message)
        {
            try
            {
                ManagerActor.ConfigurationActor.UpdateAuditingConfiguration(message.InstanceId, message.CurrentAuditType, message.AuditingConfiguration, message.Username);
                return new CommUpdateAuditingConfigurationMessage().AsReply();
            }
            catch (ConfigurationSendException ex)
            {
                return new ReplyMessage<CommUpdateAuditingConfigurationMessage>(new CommUpdateAuditingConfigurationMessage() { WarningMessage = ex.Message });
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format("Configuration update failed: {0}", ex);
                ManagerActor.WriteEvent(AuditEventType.ErrorEvent, errorMessage);
                return ReplyMessage<CommUpdateAuditingConfigurationMessage>.Failure(errorMessage);
            }
        }

        /// <summary>
        /// Unlike the other configuration handlers, a general error is rethrown as a new exception
        /// whose message holds the original exception text; the event handler then turns it into
        /// the failure reply.
        /// </summary>
        private ReplyMessage<CommBeforeAfterSendConfiguration> Process(CommBeforeAfterSendConfiguration message)
        {
            try
            {
                ManagerActor.ConfigurationActor.UpdateBeforeAfterConfiguration(message.InstanceId, message.Configuration);
                return new CommBeforeAfterSendConfiguration().AsReply();
            }
            catch (ConfigurationSendException ex)
            {
                return new CommBeforeAfterSendConfiguration() { WarningMessage = ex.Message }.AsReply();
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format("Configuration update failed: {0}", ex);
                ManagerActor.WriteEvent(AuditEventType.ErrorEvent, errorMessage);
                throw new Exception(errorMessage);
            }
        }

        private ReplyMessage<CommInstanceStartStopMessage> Process(CommInstanceStartStopMessage message)
        {
            // Stop set to false starts the instance; true stops it. Either way the call blocks
            // until the configuration actor finishes.
            if (!message.Stop)
            {
                ManagerActor.ConfigurationActor.StartInstance(message.Instance).Wait();
            }
            else
            {
                ManagerActor.ConfigurationActor.StopInstance(message.Instance).Wait();
            }

            return new ReplyMessage<CommInstanceStartStopMessage>();
        }

        /// <summary>
        /// The configuration actor both adds the instance and builds the reply content.
        /// </summary>
        private ReplyMessage<CommInstanceAddMessage> Process(CommInstanceAddMessage message)
        {
            return new ReplyMessage<CommInstanceAddMessage>(ManagerActor.ConfigurationActor.AddInstance(message));
        }

        private ReplyMessage<CommInstanceRemoveMessage> Process(CommInstanceRemoveMessage message)
        {
            ManagerActor.ConfigurationActor.RemoveInstance(message.Instance);

            return new ReplyMessage<CommInstanceRemoveMessage>();
        }

        private ReplyMessage<CommSystemSettingsChangedMessage> Process(CommSystemSettingsChangedMessage message)
        {
            // The settings variable table is emptied before the new settings are handed to the
            // configuration actor; if that update throws, the table stays empty and the error goes
            // to the event handler.
            SqlHelper.ExecuteQuery(ManagerActor.CrdConnectionString, string.Format(@"DELETE FROM [SelsaRen].[SystemSettings#Var]"), 120);
            ManagerActor.ConfigurationActor.UpdateSystemSettings(message.SystemSettings);
            return new ReplyMessage<CommSystemSettingsChangedMessage>();
        }

		/// <summary>
		/// Only a GUI older than Constants.Version gets update data. For the configuration tool
		/// that data is the executable stored next to the running assembly; every other type gets
		/// null. A read error is logged and the reply still succeeds without new data.
		/// </summary>
		private ReplyMessage<CommCheckGuiUpdate> Process(CommCheckGuiUpdate message)
		{
			if (message.GuiVersion < Constants.Version)
			{
				try
				{
					switch (message.ApplicationType)
					{
						case AuditApplicationType.AuditingConfigurationTool:
							var guiFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SelsaRenAuditReports.exe");
							message.UpdateData = File.ReadAllBytes(guiFile);
							break;
						default:
							message.UpdateData = null;
							break;
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
			return new ReplyMessage<CommCheckGuiUpdate>(message);
		}


		/// <summary>
		/// Fallback chosen by the dynamic dispatch when no more specific overload fits; the
		/// exception names the message type and becomes a failure reply in the event handler.
		/// </summary>
		private ReplyMessage<CommMessageBase> Process(CommMessageBase message)
	    {
		    throw new Exception(string.Format("ExternalActorProxyActor: Cannot find process method for message type: {0}", message.GetType()));
	    }
		
		#endregion
    }
}
