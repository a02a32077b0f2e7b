/*
 * Handles requests that reach the central server through its communication manager: each incoming
 * message is matched by its runtime type to a Process overload, and that overload's reply is set
 * as the response. Handlers either answer from the central database through CrdConnectionString,
 * hand work to other actors on the manager (configuration, package loading, reports, integrity,
 * alerts), or forward the message to an auditing instance or instance manager with a fixed
 * timeout. Most handlers block on tasks with .Result or .Wait, so each message is handled to
 * completion on the thread that raised the event. Any exception that escapes a handler is turned
 * into a failure reply by the event handler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Comply;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Checksum;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Status;
using SelsaRen.Comply.Shared.SystemStatus;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Types.Enums;
using SelsaRen.Comply.Shared.Types.Lists;

namespace SelsaRen.Comply.Processor.Central
{
	/// <summary>
	/// Worker actor bound to a CentralManagerActor; each Process overload takes one message type
	/// and returns a ReplyMessage of that same type, and ProcessInternal chooses which overload
	/// runs.
	/// </summary>
	public class ExternalActor : WorkerActor<CentralManagerActor>
	{
		public ReplyMessage<CommRequestConfigurationMessage> Process(CommRequestConfigurationMessage message)
		{
			// Blocking on .Result wraps any failure in an AggregateException; with no catch here,
			// it reaches CommunicationManager_MessageReceived, which unwraps it with
			// GetBaseException.
			var configuration = ManagerActor.ConfigurationActor.GetConfigurations().Result;
			return new ReplyMessage<CommRequestConfigurationMessage>(configuration);
		}

		public ReplyMessage<CommInstanceConfigurationRequest> Process(CommInstanceConfigurationRequest message)
		{
			try
			{
				// Failures are caught here, not left to the event handler, so they are written as
				// an audit event and the reply text carries the "Configuration request failed:"
				// prefix.
				var configuration = ManagerActor.ConfigurationActor.GetInstanceConfiguration(message.ConfigInfo).Result;
				return new ReplyMessage<CommInstanceConfigurationRequest>(configuration);
			}
			catch (Exception e)
			{
				ManagerActor.WriteEvent(AuditEventType.Exception, MiscFormatting.FormatAuto("Configuration request failed:", e));
				return ReplyMessage<CommInstanceConfigurationRequest>.Failure(MiscFormatting.FormatAuto("Configuration request failed:", e));
			}
		}

		public ReplyMessage<CommUpdateConfigurationMessage> Process(CommUpdateConfigurationMessage message)
		{
			try
			{
				ManagerActor.ConfigurationActor.UpdateConfiguration(message.InstanceId, message.Configuration, message.Username).Wait();
				return new CommUpdateConfigurationMessage().AsReply();
			}
			catch (ConfigurationSendException ex)
			{
				ManagerActor.WriteEvent(AuditEventType.Exception, MiscFormatting.FormatAuto("Configuration update failed:", ex));
				return new ReplyMessage<CommUpdateConfigurationMessage>(new CommUpdateConfigurationMessage { WarningMessage = ex.Message });
			}
			catch (Exception e)
			{
				ManagerActor.WriteEvent(AuditEventType.Exception, MiscFormatting.FormatAuto("Configuration update failed:", e));
				return ReplyMessage<CommUpdateConfigurationMessage>.Failure(MiscFormatting.FormatAuto("Configuration update failed:", e));
			}
		}

		public ReplyMessage<CommUpdateAuditingConfigurationMessage> Process(CommUpdateAuditingConfigurationMessage message)
		{
			try
			{
				ManagerActor.ConfigurationActor.UpdateAuditingConfiguration(message.InstanceId, message.Data, message.Username).Wait();
				return new CommUpdateAuditingConfigurationMessage().AsReply();
			}
			catch (ConfigurationSendException ex)
			{
				return new ReplyMessage<CommUpdateAuditingConfigurationMessage>(new CommUpdateAuditingConfigurationMessage { WarningMessage = ex.Message });
			}
			catch (Exception e)
			{
				ManagerActor.WriteEvent(AuditEventType.Exception, MiscFormatting.FormatAuto("Configuration update failed:", e));
				return ReplyMessage<CommUpdateAuditingConfigurationMessage>.Failure(MiscFormatting.FormatAuto("Configuration update failed:", e));
			}
		}
		public ReplyMessage<CommBeforeAfterSendConfiguration> Process(CommBeforeAfterSendConfiguration message)
		{
			try
			{
				ManagerActor.ConfigurationActor.UpdateBeforeAfterConfiguration(message.InstanceId, message.Configuration).Wait();
				return new CommBeforeAfterSendConfiguration().AsReply();
			}
			catch (ConfigurationSendException ex)
			{
				return new CommBeforeAfterSendConfiguration{ WarningMessage = ex.Message }.AsReply();
			}
			catch (Exception e)
			{
				ManagerActor.WriteEvent(AuditEventType.Exception, MiscFormatting.FormatAuto("Before-After configuration update failed:", e));
				throw new Exception(MiscFormatting.FormatAuto("Before-after configuration update failed:", e));
			}
		}

		public ReplyMessage<CommInstanceStartStopMessage> Process(CommInstanceStartStopMessage message)
		{
			// Stop false starts the instance and Stop true stops it; both paths return an empty
			// reply, and exceptions go to the event handler.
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

		public ReplyMessage<CommInstanceAddMessage> Process(CommInstanceAddMessage message)
		{
			// AddInstance's result becomes the reply payload; a failure surfaces through .Result
			// as an AggregateException.
			var result = ManagerActor.ConfigurationActor.AddInstance(message).Result;
			return new ReplyMessage<CommInstanceAddMessage>(result);
		}

		public ReplyMessage<CommInstanceRemoveMessage> Process(CommInstanceRemoveMessage message)
		{
			ManagerActor.ConfigurationActor.RemoveInstance(message.Instance).Wait();
			return new ReplyMessage<CommInstanceRemoveMessage>();
		}

		public ReplyMessage<CommSystemSettingsChangedMessage> Process(CommSystemSettingsChangedMessage message)
		{
			ManagerActor.ConfigurationActor.UpdateSystemSettings(message.SystemSettings).Wait();
			return new ReplyMessage<CommSystemSettingsChangedMessage>();
		}

		/// <summary>
		/// Subscribing here means messages are dispatched to this actor from the moment it is
		/// constructed.
		/// </summary>
		public ExternalActor(CentralManagerActor centralManagerActor) : base(centralManagerActor)
		{
			centralManagerActor.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
		}

		/// <summary>
		/// Shorthand used by GetSystemStatus and the instance-manager listing to send messages.
		/// </summary>
		public ServerCommunicationManager Comm => ManagerActor.CommunicationManager;

		/// <summary>
		/// Runs for every received message and always leaves e.ResponseMessage set, either to the
		/// handler's reply or to a failure reply built from the exception.
		/// </summary>
		private void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
		{
			try
			{
				// The null check only guards the trace text; a null message still reaches
				// ProcessInternal, matches no type test, and throws at message.GetType(), which
				// the catch below turns into a failure reply.
				LogHelper.Trace("Server started processing message {0}", e.Message != null ? e.Message.MessageShortInfo : "<null>");
				e.ResponseMessage = ProcessInternal(e.Message);
				LogHelper.Trace("Server finished processing message {0}, sending response", e.Message != null ? e.Message.MessageShortInfo : "<null>");
			}
			catch (Exception exc)
			{
				// Exceptions from .Result or .Wait arrive wrapped in AggregateException; the base
				// exception is the innermost one, so the reply reports the real cause and not the
				// wrapper.
				Exception baseExc = exc.GetBaseException();
				if (baseExc == null) baseExc = exc;

				e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure(baseExc);
				LogHelper.Log(exc);
			}
		}

		/// <summary>
		/// Tests run top to bottom and the first match wins, so a message type derived from another
		/// listed type is handled by whichever appears first. A new message type needs both a
		/// Process overload and a line here. ConvertToBase turns each typed reply into the
		/// ReplyMessage&lt;CommMessageBase&gt; the event expects.
		/// </summary>
		private ReplyMessage<CommMessageBase> ProcessInternal(CommMessageBase message)
		{
			if (message is CommGetDataSources) return Process(message as CommGetDataSources).ConvertToBase();
			if (message is CommEchoMessage) return Process(message as CommEchoMessage).ConvertToBase();
			if (message is CommAlertsSendTriggeredToCentral) return Process(message as CommAlertsSendTriggeredToCentral).ConvertToBase();
			if (message is CommAlertsGetInstanceStatus) return Process(message as CommAlertsGetInstanceStatus).ConvertToBase();
			if (message is CommLogsInitiateCollecting) return Process(message as CommLogsInitiateCollecting).ConvertToBase();
			if (message is CommLogsAuditingResponse) return Process(message as CommLogsAuditingResponse).ConvertToBase();
			if (message is CommRequestConfigurationMessage) return Process(message as CommRequestConfigurationMessage).ConvertToBase();
			if (message is CommCheckActivation) return Process(message as CommCheckActivation).ConvertToBase();
			if (message is CommInstanceAddMessage) return Process(message as CommInstanceAddMessage).ConvertToBase();
			if (message is CommInstanceRemoveMessage) return Process(message as CommInstanceRemoveMessage).ConvertToBase();
			if (message is CommSystemSettingsChangedMessage) return Process(message as CommSystemSettingsChangedMessage).ConvertToBase();
			if (message is CommPackageAvailableMessage) return Process(message as CommPackageAvailableMessage).ConvertToBase();
			if (message is CommStartArchiving) return Process(message as CommStartArchiving).ConvertToBase();
			if (message is CommStartIntegrityCheckMessage) return Process(message as CommStartIntegrityCheckMessage).ConvertToBase();
			if (message is CommStopIntegrityCheckMessage) return Process(message as CommStopIntegrityCheckMessage).ConvertToBase();
			if (message is CommIntegrityProgressMessage) return Process(message as CommIntegrityProgressMessage).ConvertToBase();
			if (message is CommInstanceStartStopMessage) return Process(message as CommInstanceStartStopMessage).ConvertToBase();
			if (message is CommIdMessage) return Process(message as CommIdMessage).ConvertToBase();
			if (message is CommGetListOfInstanceManagers) return Process(message as CommGetListOfInstanceManagers).ConvertToBase();
			if (message is CommRequestSqlServerInstaces) return Process(message as CommRequestSqlServerInstaces).ConvertToBase();
			if (message is CommInstanceConfigurationRequest) return Process(message as CommInstanceConfigurationRequest).ConvertToBase();
			if (message is CommUpdateApplication) return Process(message as CommUpdateApplication).ConvertToBase();
			if (message is CommRequestListOfLiveInstances) return Process(message as CommRequestListOfLiveInstances).ConvertToBase();
			if (message is CommRequestAlertReports) return Process(message as CommRequestAlertReports).ConvertToBase();
			if (message is CommRemoveAlertActivity) return Process(message as CommRemoveAlertActivity).ConvertToBase();
			if (message is CommCanSendPackageMessagecs) return Process(message as CommCanSendPackageMessagecs).ConvertToBase();
			if (message is CommRequestDatabaseList) return Process(message as CommRequestDatabaseList).ConvertToBase();
			if (message is CommUpdateConfigurationMessage) return Process(message as CommUpdateConfigurationMessage).ConvertToBase();
			if (message is CommGetStatusDataMessage) return Process(message as CommGetStatusDataMessage).ConvertToBase();
			if (message is CommGetObjectsMessage) return Process(message as CommGetObjectsMessage).ConvertToBase();
			if (message is CommUpgradeRequest) return Process(message as CommUpgradeRequest).ConvertToBase();
			if (message is CommGetLoginNamesMessage) return Process(message as CommGetLoginNamesMessage).ConvertToBase();
			if (message is CommGetApplicationNamesMessage) return Process(message as CommGetApplicationNamesMessage).ConvertToBase();
			if (message is CommExportReportMessage) return Process(message as CommExportReportMessage).ConvertToBase();
			if (message is CommUpdateAuditingConfigurationMessage) return Process(message as CommUpdateAuditingConfigurationMessage).ConvertToBase();
			if (message is CommReportExportStartMessage) return Process(message as CommReportExportStartMessage).ConvertToBase();
			if (message is CommReportExportRemoveMessage) return Process(message as CommReportExportRemoveMessage).ConvertToBase();
			if (message is CommReportEventsListMessage) return Process(message as CommReportEventsListMessage).ConvertToBase();
			if (message is CommReportUserOptionsGetMessage) return Process(message as CommReportUserOptionsGetMessage).ConvertToBase();
			if (message is CommReportUserOptionsSaveMessage) return Process(message as CommReportUserOptionsSaveMessage).ConvertToBase();
			if (message is CommReportDataSourceGetMessage) return Process(message as CommReportDataSourceGetMessage).ConvertToBase();
			if (message is CommReportDataSourceSaveMessage) return Process(message as CommReportDataSourceSaveMessage).ConvertToBase();
			if (message is CommReportDataSourceDeleteMessage) return Process(message as CommReportDataSourceDeleteMessage).ConvertToBase();
			if (message is CommReportCustomDefinitionsListMessage) return Process(message as CommReportCustomDefinitionsListMessage).ConvertToBase();
			if (message is CommReportCustomDefinitionSaveMessage) return Process(message as CommReportCustomDefinitionSaveMessage).ConvertToBase();
			if (message is CommReportCustomDefinitionDeleteMessage) return Process(message as CommReportCustomDefinitionDeleteMessage).ConvertToBase();
			if (message is CommReportLookupsGetMessage) return Process(message as CommReportLookupsGetMessage).ConvertToBase();
			if (message is CommGetSchemaNamesMessage) return Process(message as CommGetSchemaNamesMessage).ConvertToBase();
			if (message is CommBeforeAfterPackageMessage) return Process(message as CommBeforeAfterPackageMessage).ConvertToBase();
			if (message is CommPrepareForUninstall) return Process(message as CommPrepareForUninstall).ConvertToBase();
			if (message is CommGetTablesAndColumnsMessage) return Process(message as CommGetTablesAndColumnsMessage).ConvertToBase();
			if (message is CommBeforeAfterSendConfiguration) return Process(message as CommBeforeAfterSendConfiguration).ConvertToBase();
			if (message is CommGetLinkedServerStatus) return Process(message as CommGetLinkedServerStatus).ConvertToBase();
			if (message is CommAreThereLegacyBeforeAfterDatabases) return Process(message as CommAreThereLegacyBeforeAfterDatabases).ConvertToBase();
			if (message is CommUpgradeBeforeAfter) return Process(message as CommUpgradeBeforeAfter).ConvertToBase();

			// Unknown message types end here; the exception names the runtime type and becomes a
			// failure reply in the event handler.
			throw new Exception(string.Format("ExternalActorProxyActor: Cannot find process method for message type: {0}", message.GetType()));
		}

		/// <summary>
		/// Sends an upgrade request to every auditing instance in parallel, waiting up to one hour
		/// (3600000 ms) on each. If any instance fails, the reply lists their failure reasons.
		/// Otherwise it waits, polling every five seconds for up to one hour, until the package
		/// loader has no scheduled packages.
		/// </summary>
		public ReplyMessage<CommUpgradeRequest> Process(CommUpgradeRequest message)
		{
			var tasks = new List<Task<ReplyMessage<CommUpgradeRequest>>>();
			foreach (var instance in ManagerActor.CommunicationManager.GetAuditingInstances())
			{
				// Each task lambda captures its own copy of the instance, so every request goes to
				// a different instance.
				var temp = instance;
				var t = Task.Factory.StartNew(() =>
				{
					var reply = ManagerActor.CommunicationManager.SendMessage(new CommUpgradeRequest(), temp.FullInstanceName.ToCommunicationId(), 3600000);
					if (!reply.Success)
					{
						// The reply's own failure reason is replaced with a fixed text naming the
						// instance.
						return ReplyMessage<CommUpgradeRequest>.Failure(MiscFormatting.With("Failed to stop auditing instance {0}", temp.FullInstanceName));
					}
					return new ReplyMessage<CommUpgradeRequest>();
				});

				tasks.Add(t);
			}

			// With no auditing instances the array is empty, WaitAll returns at once, and control
			// goes straight to polling.
			Task.WaitAll(tasks.ToArray());

			// The query is lazy: Count() and the Select below each re-enumerate the finished
			// tasks, which is cheap because their results are already available.
			var failedTasks = tasks.Where(t => !t.Result.Success);
			if (failedTasks.Count() > 0)
			{
				var failureMessage = string.Empty;
				// Each reason is followed by a newline; for two failed instances A and B the text
				// is "A", newline, "B", newline.
				failedTasks
					.Select(s => s.Result.FailureReason)
					.Foreach(s => { failureMessage += s + Environment.NewLine; });
				return ReplyMessage<CommUpgradeRequest>.Failure(failureMessage);
			}

			var watch = new Stopwatch();
			watch.Start();
			// The check comes before the sleep, so an idle loader returns at once; a busy one is
			// checked every 5 s, and after 3,600,000 ms (one hour) the request fails.
			while (true)
			{
				if (!ManagerActor.PackageLoadingActor.HasScheduledPackages)
				{
					watch.Stop();
					break;
				}
				if (watch.ElapsedMilliseconds > 3600 * 1000)
				{
					watch.Stop();
					return ReplyMessage<CommUpgradeRequest>.Failure("Cannot stop the instance due to trace processing");
				}
				Thread.Sleep(5000);
			}

			return new ReplyMessage<CommUpgradeRequest>();
		}

		/// <summary>
		/// Forwarded unchanged to the auditing instance named by message.Id.Name; the instance's
		/// reply, including a failure, is returned with a 30 s timeout.
		/// </summary>
		public ReplyMessage<CommGetObjectsMessage> Process(CommGetObjectsMessage message)
		{
			return ManagerActor.CommunicationManager.SendMessage(message, new AuditingCommunicationId(message.Id.Name), 30000);
		}
		
		public ReplyMessage<CommGetTablesAndColumnsMessage> Process(CommGetTablesAndColumnsMessage message)
		{
			return ManagerActor.CommunicationManager.SendMessage(message, new AuditingCommunicationId(message.Id.Name), 30000);
		}

		public ReplyMessage<CommRequestDatabaseList> Process(CommRequestDatabaseList message)
		{
			return ManagerActor.CommunicationManager.SendMessage(message, new AuditingCommunicationId(message.Id.Name), 30000);
		}

		public ReplyMessage<CommRequestSqlServerInstaces> Process(CommRequestSqlServerInstaces message)
		{
			// Sent to the instance manager on message.ServerName instead of to an auditing
			// instance.
			return ManagerActor.CommunicationManager.SendMessage(message, new InstanceManagerCommunicationId(message.ServerName), 30000);
		}

		/// <summary>
		/// Fills the incoming message with event totals, the latest event, the instance counts from
		/// GetSystemStatus and the current alert statuses, then returns it. Any exception,
		/// including one from the parallel echoes, becomes a failure reply.
		/// </summary>
		public ReplyMessage<CommGetStatusDataMessage> Process(CommGetStatusDataMessage message)
		{
			try
			{
				// COUNT(*) always returns exactly one row, so First() cannot fail on an empty
				// table.
				var totalEvents = ManagerActor.CrdConnectionString
					.GetData("SELECT COUNT(*) FROM SelsaRen.Event", s => new { TotalEvents = s.GetInt32(0) })
					.First();

				// The newest event by StartTime; a NULL TextData is read as an empty string, and
				// on an empty table FirstOrDefault gives null.
				var lastEvent = ManagerActor.CrdConnectionString
					.GetData(@"SELECT TOP 1 Operation, TextData, StartTime FROM SelsaRen.Event ORDER BY StartTime DESC",
						s => new { OperationType = s.GetInt32(0), TextData = s.IsDBNull(1) ? "" : s.GetString(1), StartTime = s.GetDateTimeOffset(2) })
					.FirstOrDefault();

				message.NumberOfEvents = totalEvents.TotalEvents;
				// With no events, the last-event fields keep their incoming values and only
				// NumberOfEvents (0) is set.
				if (lastEvent != null)
				{
					message.LastEventTextData = lastEvent.TextData;
					message.LastEventRecieved = lastEvent.StartTime;
					// The stored integer is cast directly to OperationType.
					message.LastEventOperationType = (OperationType)lastEvent.OperationType;
				}

				message.SystemStatus = GetSystemStatus();
				message.Statuses = ManagerActor.AlertsCentralStatusActor.CurrentStatuses;
			}
			catch (Exception e)
			{
				return ReplyMessage<CommGetStatusDataMessage>.Failure(e);
			}

			return new ReplyMessage<CommGetStatusDataMessage>(message);
		}

		/// <summary>
		/// Counts all non-central instances recorded in the central database. Stopped ones are
		/// counted at once, and every other one is probed with an echo (20 s timeout) in parallel.
		/// For example, with 5 instances where 2 are stopped and 1 of the 3 echoes fails: Running
		/// 2, Stopped 2, Unresponsive 1, FullInstanceCount 5.
		/// </summary>
		private SystemStatus GetSystemStatus()
		{
			var crdDbManager = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
			// Filters out the central instance so it is not counted or echoed.
			crdDbManager.ComplyInstances.AppendFilter(
				p => p.IsCentralInstance,
				EntitySetFilterConstants.Equals,
				false);
			var countRunning = 0;
			var countStopped = 0;
			var countUnresponsive = 0;
			var countTotal = 0;
			var taskList = new List<Task<bool>>();
			foreach (var instance in crdDbManager.ComplyInstances)
			{
				var configuration = instance.GetConfiguration();
				if (!configuration.IsStopped)
				{
					// The entity is passed as the task's state object and cast back inside, so
					// each task probes its own instance.
					taskList.Add(Task.Factory.StartNew(instance2 =>
						Comm
								.SendMessage(new CommEchoMessage(), ((ComplyInstanceEntity) instance2).AsInstanceId().AsAuditingClientId(), 20000)
								.Success, instance));
				}
				else
				{
					countStopped++;
				}

				countTotal++;
			}

			// An echo that throws instead of returning an unsuccessful reply makes WaitAll throw,
			// which fails the whole status request.
			Task.WaitAll(taskList.ToArray());

			// Each probed instance is counted as running or unresponsive, so the three counts
			// always add up to countTotal.
			foreach (var task in taskList)
			{
				if (task.Result)
				{
					countRunning++;
				}
				else
				{
					countUnresponsive++;
				}
			}

			return new SystemStatus
			{
				RunningCount = countRunning,
				StoppedCount = countStopped,
				UnresponsiveCount = countUnresponsive,
				FullInstanceCount = countTotal,
				CentralInstanceName = ManagerActor.Data.Instance.Name,
				LicenseState = ManagerActor.LicenseState,
				PackageLoadingRunning = ManagerActor.PackageLoadingActor.IsRunning,
				LookupsLastChangedOn = PackageLoadingActor.LookupsLastChangedOn
			};
		}

		public ReplyMessage<CommCanSendPackageMessagecs> Process(CommCanSendPackageMessagecs message)
		{
			// CanSend reports whether the package loader is running.
			return new CommCanSendPackageMessagecs { CanSend = ManagerActor.PackageLoadingActor.IsRunning }.AsReply();
		}

		/// <summary>
		/// Deserializes the package bytes and hands them to the package loader. On failure it logs
		/// and rethrows with the original stack, so the event handler sends back a failure reply.
		/// </summary>
		public ReplyMessage<CommPackageAvailableMessage> Process(CommPackageAvailableMessage message)
		{
			try
			{
				var pkg = Package.LoadFromByteArray(message.PackageData);
				ManagerActor.PackageLoadingActor.ProcessPackage(pkg);
				return new ReplyMessage<CommPackageAvailableMessage>();
			}
			catch (Exception exCant)
			{
				LogHelper.Log(exCant, "Failed to deserialize the package from Distributed instance");
				throw;
			}
		}

		public ReplyMessage<CommGetListOfInstanceManagers> Process(CommGetListOfInstanceManagers message)
		{
			var crdManager = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
			// Names of non-cluster instances in the central database are merged with the server
			// names of connected instance managers.
			var instancesCrd = crdManager.ComplyInstances
				.Where(p => !p.IsCluster)
				.Select(p => p.AsInstanceId().Name);

			var instancesLicenseManagerIn = Comm.GetConnectedInstanceManagers().Select(p => new InstanceName(p.ServerName, false));
			// Union drops duplicates by InstanceName's equality, so a server known from both
			// sources is listed once.
			var unionOfInstances = instancesCrd.Union(instancesLicenseManagerIn).ToList();

			return new CommGetListOfInstanceManagers { AuditingInstances = unionOfInstances }.AsReply();
		}

		public ReplyMessage<CommRemoveAlertActivity> Process(CommRemoveAlertActivity message)
		{
			try
			{
				// Empties the alert report table with a 120 s command timeout; success returns the
				// request message unchanged.
				ManagerActor.CrdConnectionString.ExecuteQuery("TRUNCATE TABLE [SelsaRen].[AlertReports]", 120);
			}
			catch (Exception e)
			{
				return ReplyMessage<CommRemoveAlertActivity>.Failure(e);
			}
			
			return new ReplyMessage<CommRemoveAlertActivity>(message);
		}

		/// <summary>
		/// Pages alert reports newest first. TotalRows is set to the total count, or to the
		/// filtered count when servers are selected. When the count is zero, no page is read and
		/// AlertReports is left as it arrived.
		/// </summary>
		public ReplyMessage<CommRequestAlertReports> Process(CommRequestAlertReports message)
		{
			message.TotalRows = ManagerActor.CrdConnectionString
				.GetData("SELECT COUNT(*) FROM [SelsaRenCrd].[SelsaRen].[AlertReports]", r => r.GetInt32(0))
				.First();

			if (message.TotalRows != 0)
			{
				string filterByInstance = string.Empty;
				if (message.SelectedServerIds != null && message.SelectedServerIds.Any())
				{
					// Each name is quoted and its single quotes doubled, e.g. servers A and O'B
					// give 'A', 'O''B'.
					var instancesSelected = string.Join(", ", message.SelectedServerIds.Select(p => "'" + p.Name.ToString().Replace("'", "''") + "'"));
					filterByInstance = string.Format("WHERE ComplyInstanceName IN ( {0} )", instancesSelected);
					message.TotalRows = ManagerActor.CrdConnectionString
						.GetData("SELECT COUNT(*) FROM [SelsaRenCrd].[SelsaRen].[AlertReports] " + filterByInstance, r => r.GetInt32(0))
						.First();
				}

				// Rows are numbered by TriggeredOn descending, and BETWEEN is inclusive at both
				// ends, so FirstRow 1 and LastRow 50 return the 50 newest matching reports. The
				// filter text ({2}) goes inside the CTE so numbering counts only matching rows.
				var queryString = string.Format(@"WITH Results AS (SELECT ROW_NUMBER() OVER (ORDER BY TriggeredOn DESC) as 
								RowNumber, * from [SelsaRenCrd].[SelsaRen].[AlertReports] {2} ) SELECT 
								RowNumber,Id,AlertName,Severity,TriggeredOn,ComplyInstanceName,Summary,UserTitle,UserSummary,AlertId,EventId					  
								FROM Results WHERE RowNumber BETWEEN {0} AND {1} ORDER BY TriggeredOn DESC", message.FirstRow, message.LastRow, filterByInstance);


				// Ordinals follow the SELECT list: 0 is RowNumber and is not read, and ordinals 1
				// to 10 map to the entity's fields, so changing the column order breaks this
				// mapping.
				var alertReports = ManagerActor.CrdConnectionString.GetData(queryString, s =>
					new AlertReportEntity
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

				message.AlertReports = alertReports.ToList();
			}

			return new ReplyMessage<CommRequestAlertReports>(message);
		}

		public ReplyMessage<CommStartArchiving> Process(CommStartArchiving message)
		{
			// Blocks until archiving completes; the reply carries a new, empty message.
			ManagerActor.PackageLoadingActor.ArchiveDatabase().Wait();
			return new ReplyMessage<CommStartArchiving>(new CommStartArchiving());
		}

		public ReplyMessage<CommRequestListOfLiveInstances> Process(CommRequestListOfLiveInstances message)
		{
			var crdManager = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
			// Keeps instances whose server part, extracted from ServerName, matches the
			// requester's server name, ignoring case with invariant culture.
			var instances = crdManager.GetAuditingInstances()
				.Where(i => SelsaRen.Comply.Shared.Helpers.Misc.ExtractServerName(i.ServerName).Equals(message.Id.ServerName, StringComparison.InvariantCultureIgnoreCase))
				.Select(i => i.AsInstanceId());

			message.Instances = instances.ToList();

			return new ReplyMessage<CommRequestListOfLiveInstances>(message);
		}

		public ReplyMessage<CommCheckActivation> Process(CommCheckActivation message)
		{
			// Activation runs only when requested; the status is rechecked right after so
			// ActivationInfo reflects the new state. The reply always carries the current
			// ActivationInfo.
			if (message.PerfomActivation)
			{
				LogHelper.Log("Activating product...");
				ComplyActivationHelper.ActivateComply(message.ActivationData);
				ManagerActor.CheckActivationStatus(true).Wait();
			}

			return new ReplyMessage<CommCheckActivation>(new CommCheckActivation(ManagerActor.ActivationInfo));
		}

		public ReplyMessage<CommStartIntegrityCheckMessage> Process(CommStartIntegrityCheckMessage message)
		{
			var reply = new ReplyMessage<CommStartIntegrityCheckMessage>(new CommStartIntegrityCheckMessage());
			// The number of objects the integrity run will inspect is returned so the caller can
			// measure progress against it.
			long totalObjectsToInspect = ManagerActor.CrdIntegrityActor.StartIntegrity(message.SelectedDataSource, false, false).Result;
			reply.Message.TotalObjectsToInspect = totalObjectsToInspect;

			return reply;
		}

		public ReplyMessage<CommStopIntegrityCheckMessage> Process(CommStopIntegrityCheckMessage message)
		{
			ManagerActor.CrdIntegrityActor.StopIntegrity().Wait();
			return new ReplyMessage<CommStopIntegrityCheckMessage>(new CommStopIntegrityCheckMessage());
		}

		public ReplyMessage<CommIntegrityProgressMessage> Process(CommIntegrityProgressMessage message)
		{
			var reply = new ReplyMessage<CommIntegrityProgressMessage>(new CommIntegrityProgressMessage());
			// The tuple is unpacked in order: Item1 tampered entities, Item2 processed objects,
			// Item3 the finished flag.
			var data = ManagerActor.CrdIntegrityActor.ProcessDataIntegrity().Result;
			reply.Message.TamperedEntities = data.Item1;
			reply.Message.ProcessedObjects = data.Item2;
			reply.Message.Finished = data.Item3;

			return reply;
		}

		public ReplyMessage<CommUpdateApplication> Process(CommUpdateApplication message)
		{
			LogHelper.Log("Update application request was received from client.");
			// The zipped application files are placed on the request message, which is returned as
			// the reply.
			message.ApplicationFiles = ZipHelper.GetApplicationFilesZipped();

			return new ReplyMessage<CommUpdateApplication>(message);
		}

		public ReplyMessage<CommEchoMessage> Process(CommEchoMessage message)
		{
			// Answers echoes sent to the central server with a fixed reply text.
			LogHelper.Log("Echo message received at ", DateTime.Now);

			return new ReplyMessage<CommEchoMessage>(new CommEchoMessage("Test reply!"));
		}

		public ReplyMessage<CommAlertsSendTriggeredToCentral> Process(CommAlertsSendTriggeredToCentral message)
		{
			// Triggered alerts arrive as a serialized string and are turned back into a list of
			// AlertReport before processing.
			ManagerActor.AlertsCentralActor.ProcessAlertReports(
				AlertingWrapperForWCF.DeserializeFromString<List<AlertReport>>(message.SerializedTriggeredAlerts));

			return new ReplyMessage<CommAlertsSendTriggeredToCentral>(new CommAlertsSendTriggeredToCentral());
		}

		/// <summary>
		/// Tells the file system actor which instances to expect logs from, then asks each instance
		/// to collect logs. The sends run one after another with a 30 s timeout each and their
		/// replies are ignored, so four unresponsive instances can hold this reply for about two
		/// minutes.
		/// </summary>
		public ReplyMessage<CommLogsInitiateCollecting> Process(CommLogsInitiateCollecting message)
		{
			var crdManager = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
			var instancesForCollectingLogs = crdManager.GetAuditingInstances()
				.Select(ins => ins.AsInstanceId())
				.ToList();

			// Registration comes before the requests, so the file system actor knows about each
			// instance before that instance's logs can arrive.
			ManagerActor.AlertsCentralFileSystemActor.LogsInitiateCollecting(instancesForCollectingLogs);
			foreach (var instanceId in instancesForCollectingLogs)
			{
				ManagerActor.CommunicationManager.SendMessage(new CommLogsCollectFromAuditing(), instanceId.Name, 30000);
			}

			return new ReplyMessage<CommLogsInitiateCollecting>(new CommLogsInitiateCollecting());
		}

		public ReplyMessage<CommAlertsGetInstanceStatus> Process(CommAlertsGetInstanceStatus message)
		{
			var status = ManagerActor.AlertsCentralStatusActor.GetStatus().Result;

			return new ReplyMessage<CommAlertsGetInstanceStatus>(new CommAlertsGetInstanceStatus(status));
		}

		public ReplyMessage<CommLogsAuditingResponse> Process(CommLogsAuditingResponse message)
		{
			// Hands an instance's zipped logs to the file system actor that was set up by the
			// collection request.
			ManagerActor.AlertsCentralFileSystemActor.LogsArrived(message.InstanceId, message.ZippedLogs);

			return new ReplyMessage<CommLogsAuditingResponse>(new CommLogsAuditingResponse());
		}

		public ReplyMessage<CommIdMessage> Process(CommIdMessage message)
		{
			// Reports the central instance's own identity back to the caller.
			message.Session = ManagerActor.Data.Instance;
			return new ReplyMessage<CommIdMessage>(message);
		}

		public ReplyMessage<CommGetSchemaNamesMessage> Process(CommGetSchemaNamesMessage message)
		{
			// Forwarded to the auditing client given by message.Id with a 30 s timeout; the same
			// applies to the login and application name requests below.
			return ManagerActor.CommunicationManager
				.SendMessage(message, message.Id.AsAuditingClientId(), 30000);
		}

		public ReplyMessage<CommGetLoginNamesMessage> Process(CommGetLoginNamesMessage message)
		{
			return ManagerActor.CommunicationManager
				.SendMessage(message, message.Id.AsAuditingClientId(), 30000);
		}

		public ReplyMessage<CommGetApplicationNamesMessage> Process(CommGetApplicationNamesMessage message)
		{
			return ManagerActor.CommunicationManager
				.SendMessage(message, message.Id.AsAuditingClientId(), 30000);
		}

		public ReplyMessage<CommExportReportMessage> Process(CommExportReportMessage message)
		{
			// Returns the request unchanged.
			return new ReplyMessage<CommExportReportMessage>(message);
		}

		public ReplyMessage<CommGetDataSources> Process(CommGetDataSources message)
		{
			var crdManager = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
			// Each stored data source is converted to its data form for the reply.
			message.DataSources = crdManager.DataSources.Select(ds => ds.GetDataSourceData()).ToList();

			return new ReplyMessage<CommGetDataSources>(message);
		}
		
		public ReplyMessage<CommReportExportStartMessage> Process(CommReportExportStartMessage message)
		{
			LogHelper.Debug("Received message of type CommReportExportStartMessage");
			// The export start and removal handlers return the reports actor's reply directly; the
			// reports handlers after them block on a task.
			return ManagerActor.ReportsActor.StartExport(message);
		}

		public ReplyMessage<CommReportExportRemoveMessage> Process(CommReportExportRemoveMessage message)
		{
			return ManagerActor.ReportsActor.RemoveExportedReport(message);
		}
		
		public ReplyMessage<CommReportEventsListMessage> Process(CommReportEventsListMessage message)
		{
			// Blocks until the reports actor returns the requested page of event data.
			return ManagerActor.ReportsActor.GetPagedEventData(message).Result;
		}

		public ReplyMessage<CommReportUserOptionsGetMessage> Process(CommReportUserOptionsGetMessage message)
		{
			return ManagerActor.ReportsActor.GetUserOptions(message).Result;
		}

		public ReplyMessage<CommReportUserOptionsSaveMessage> Process(CommReportUserOptionsSaveMessage message)
		{
			return ManagerActor.ReportsActor.SaveUserOptions(message).Result;
		}

		public ReplyMessage<CommReportDataSourceGetMessage> Process(CommReportDataSourceGetMessage message)
		{
			return ManagerActor.ReportsActor.GetDataSource(message).Result;
		}

		public ReplyMessage<CommReportDataSourceSaveMessage> Process(CommReportDataSourceSaveMessage message)
		{
			return ManagerActor.ReportsActor.SaveDataSource(message).Result;
		}

		public ReplyMessage<CommReportDataSourceDeleteMessage> Process(CommReportDataSourceDeleteMessage message)
		{
			return ManagerActor.ReportsActor.DeleteDataSource(message).Result;
		}

		public ReplyMessage<CommReportCustomDefinitionsListMessage> Process(CommReportCustomDefinitionsListMessage message)
		{
			return ManagerActor.ReportsActor.GetCustomReportDefinitions(message).Result;
		}
		public ReplyMessage<CommReportCustomDefinitionSaveMessage> Process(CommReportCustomDefinitionSaveMessage message)
		{
			return ManagerActor.ReportsActor.SaveCustomDefinition(message).Result;
		}

		public ReplyMessage<CommReportCustomDefinitionDeleteMessage> Process(CommReportCustomDefinitionDeleteMessage message)
		{
			return ManagerActor.ReportsActor.DeleteCustomDefinition(message).Result;
		}

		public ReplyMessage<CommReportLookupsGetMessage> Process(CommReportLookupsGetMessage message)
		{
			return ManagerActor.ReportsActor.GetLookups(message).Result;
		}
		
		public ReplyMessage<CommBeforeAfterPackageMessage> Process(CommBeforeAfterPackageMessage message)
		{
			// The before-after events are handed to the package loader, and its reply is returned
			// as is.
			return ManagerActor.PackageLoadingActor.ProcessBeforeAfterPackage(message.Events).Result;
		}

		/// <summary>
		/// Asks each auditing instance in turn to prepare for uninstall, waiting up to 120 s each.
		/// Failures are logged and collected without stopping the loop. No failures gives an empty
		/// reply; otherwise the failure texts, one per line, go to the two-argument ReplyMessage
		/// constructor.
		/// </summary>
		public ReplyMessage<CommPrepareForUninstall> Process(CommPrepareForUninstall message)
		{
			var failures = new List<string>();
			foreach (var instanceId in ManagerActor.CommunicationManager.GetAuditingInstances())
			{
				var response = ManagerActor.CommunicationManager.SendMessage(new CommPrepareForUninstall(), instanceId.FullInstanceName.ToCommunicationId(), 120000);
				if (!response.Success)
				{
					LogHelper.Error("Failed to successfully prepare for uninstall on instance {0}", instanceId.FullInstanceName);
					failures.Add(MiscFormatting.FormatAuto("Failed to successfully prepare for uninstall on instance {0}:", instanceId.FullInstanceName, response.FailureReason));
				}
			}

			if (failures.Count == 0)
			{
				return new ReplyMessage<CommPrepareForUninstall>();
			}

			return new ReplyMessage<CommPrepareForUninstall>(string.Join(Environment.NewLine, failures.ToArray()),null);
		}

		public ReplyMessage<CommGetLinkedServerStatus> Process(CommGetLinkedServerStatus message)
		{
			// Linked server status comes from the reports actor, not from an auditing instance.
			return ManagerActor.ReportsActor.GetLinkedServerStatus(message).Result;
		}

		public ReplyMessage<CommAreThereLegacyBeforeAfterDatabases> Process(CommAreThereLegacyBeforeAfterDatabases message)
		{
			// The legacy database check and the before-after upgrade are both forwarded to the
			// auditing client given by message.Id with a 30 s timeout.
			return ManagerActor.CommunicationManager.SendMessage(message, message.Id.AsAuditingClientId(), 30000);
		}

		public ReplyMessage<CommUpgradeBeforeAfter> Process(CommUpgradeBeforeAfter message)
		{
			return ManagerActor.CommunicationManager.SendMessage(message, message.Id.AsAuditingClientId(), 30000);
		}
	}
}
