/*
 * Serves the central side of a messaging protocol: requests arriving from the communication
 * manager are answered here, either from the central database, by relaying to remote auditing
 * instances or instance managers, or by handing off to sibling actors such as the package loader,
 * integrity, alerts and reports actors. The MessageReceived handler calls the type dispatcher,
 * which picks the matching overload of Process by runtime type and converts its typed reply to a
 * base reply. Exceptions thrown by any handler are caught in the event handler and returned as a
 * failure reply. Most handlers open their own database manager per call; only Status is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Activation;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Status;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.Shared.Alerts;
using System.Linq;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Actor for performing communication with the outside world.
    /// </summary>
    public class ExternalActor : WorkerActor<CentralManagerActor>
    {
        #region Constructors

        /// <summary>
        /// Subscribing in the constructor routes every message the communication manager raises
        /// into this actor from then on, so the manager must already be set up when this runs.
        /// </summary>
        public ExternalActor(CentralManagerActor centralManagerActor)
            : base(centralManagerActor)
        {
            centralManagerActor.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Holds the system status computed by the most recent status-data request; it is
        /// overwritten on each such request and is not refreshed anywhere else.
        /// </summary>
        public SystemStatus Status { get; set; }

        /// <summary>
        /// Shorthand for the manager's communication manager; both names are used below for the
        /// same object.
        /// </summary>
        public ServerCommunicationManager Comm
        {
            get { return this.ManagerActor.CommunicationManager; }
        }
        /// <summary>
        /// Returns true when the configuration reached its target. A central session takes the
        /// config directly into the manager actor with no network call; any other session gets a
        /// push message addressed by its session name, and the reply's Success flag is the result.
        /// </summary>
        private bool SendConfigurationToRemoteServer(ConfigurationInfo info)
        {
            if (info.SessionInfo.IsCentral)
            {
                base.ManagerActor.Configuration = info.Config;
                return true;
            }

            ReplyMessage<CommInstanceConfigurationPush> replyMessage = base.ManagerActor.CommunicationManager.SendMessage<CommInstanceConfigurationPush>(new CommInstanceConfigurationPush(info), new AuditingCommunicationId(info.SessionInfo.Name));
            return replyMessage.Success;
        }
        /// <summary>
        /// Fills the event's response in place; the sender reads e.ResponseMessage after the event
        /// returns, so every path through here must set it.
        /// </summary>
        private void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            try
            {
                e.ResponseMessage = Process(e.Message);
            }
            catch (Exception ex)
            {
                // Any exception from dispatch or from a handler, including rethrown ones and the
                // unknown-type exception, becomes a failure reply here and is also logged, so
                // callers never see a missing response.
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure("Message process error", ex);
                LogHelper.Log(ex);
            }
        }

        /// <summary>
        /// Dispatches by runtime type; the first matching check wins, so if one message type
        /// derives from another, the derived check must sit above its base or the base handler
        /// would take it.
        /// </summary>
        private ReplyMessage<CommMessageBase> Process(CommMessageBase message)
        {
            if (message is CommEchoMessage)
            {
                return Process(message as CommEchoMessage).ConvertToBase();
            }
            if (message is CommAlertsSendTriggeredToCentral)
            {
                return Process(message as CommAlertsSendTriggeredToCentral).ConvertToBase();
            }
            if (message is CommLogsInitiateCollecting)
            {
                return Process(message as CommLogsInitiateCollecting).ConvertToBase();
            }
            if (message is CommLogsAuditingResponse)
            {
                return Process(message as CommLogsAuditingResponse).ConvertToBase();
            }
            if (message is CommRequestConfigurationMessage)
            {
                return Process(message as CommRequestConfigurationMessage).ConvertToBase();
            }
            if (message is CommCheckActivation)
            {
                return Process(message as CommCheckActivation).ConvertToBase();
            }
            if (message is CommComplyAddMessage)
            {
                return Process(message as CommComplyAddMessage).ConvertToBase();
            }
            if (message is CommComplyRemoveMessage)
            {
                return Process(message as CommComplyRemoveMessage).ConvertToBase();
            }
            if (message is CommSystemSettingsChangedMessage)
            {
                return Process(message as CommSystemSettingsChangedMessage).ConvertToBase();
            }
            if (message is CommPackageAvailableMessage)
            {
                return Process(message as CommPackageAvailableMessage).ConvertToBase();
            }
            if (message is CommStartArchiving)
            {
                return Process(message as CommStartArchiving).ConvertToBase();
            }
            if (message is CommStartIntegrityCheckMessage)
            {
                return Process(message as CommStartIntegrityCheckMessage).ConvertToBase();
            }
            if (message is CommStopIntegrityCheckMessage)
            {
                return Process(message as CommStopIntegrityCheckMessage).ConvertToBase();
            }
            if (message is CommIntegrityProgressMessage)
            {
                return Process(message as CommIntegrityProgressMessage).ConvertToBase();
            }
            if (message is CommStartStopComply)
            {
                return Process(message as CommStartStopComply).ConvertToBase();
            }
            // Start/stop of a single instance is translated into the comply start/stop handler;
            // that handler's reply is discarded and the original message is echoed back as a
            // success.
            if (message is CommInstanceStartStopMessage)
            {
                var startStop = message as CommInstanceStartStopMessage;
                Process(new CommStartStopComply(startStop.Instance, startStop.Stop));
                return new ReplyMessage<CommInstanceStartStopMessage>(startStop).ConvertToBase();
            }
            if (message is CommComplyIdMessage)
            {
                return Process(message as CommComplyIdMessage).ConvertToBase();
            }
            if (message is CommGetListOfInstanceManagers)
            {
                return Process(message as CommGetListOfInstanceManagers).ConvertToBase();
            }
            if (message is CommRequestSqlServerInstaces)
            {
                return Process(message as CommRequestSqlServerInstaces).ConvertToBase();
            }
            if (message is CommInstanceConfigurationRequest)
            {
                return Process(message as CommInstanceConfigurationRequest).ConvertToBase();
            }
            if (message is CommUpdateApplication)
            {
                return Process(message as CommUpdateApplication).ConvertToBase();
            }
            if (message is CommRequestListOfLiveInstances)
            {
                return Process(message as CommRequestListOfLiveInstances).ConvertToBase();
            }
            if (message is CommRequestAlertReports)
            {
                return Process(message as CommRequestAlertReports).ConvertToBase();
            }
            if (message is CommRemoveAlertActivity)
            {
                return Process(message as CommRemoveAlertActivity).ConvertToBase();
            }
            if (message is CommCanSendPackageMessagecs)
            {
                return Process(message as CommCanSendPackageMessagecs).ConvertToBase();
            }
            if (message is CommRequestDatabaseList)
            {
                return Process(message as CommRequestDatabaseList).ConvertToBase();
            }
            if (message is CommUpdateConfigurationMessage)
            {
                return Process(message as CommUpdateConfigurationMessage).ConvertToBase();
            }
            if (message is CommGetStatusDataMessage)
            {
                return Process(message as CommGetStatusDataMessage).ConvertToBase();
            }
            if (message is CommGetObjectsMessage)
            {
                return Process(message as CommGetObjectsMessage).ConvertToBase();
            }
            if (message is CommUpgradeRequest)
            {
                return Process(message as CommUpgradeRequest).ConvertToBase();
            }
            if (message is CommGetDataSources)
            {
                return Process(message as CommGetDataSources).ConvertToBase();
            }
            if (message is CommReportExportStartMessage)
            {
                return Process(message as CommReportExportStartMessage).ConvertToBase();
            }
            if (message is CommReportExportRemoveMessage)
            {
                return Process(message as CommReportExportRemoveMessage).ConvertToBase();
            }
            if (message is CommReportEventsListMessage)
            {
                return Process(message as CommReportEventsListMessage).ConvertToBase();
            }
            if (message is CommReportUserOptionsGetMessage)
            {
                return Process(message as CommReportUserOptionsGetMessage).ConvertToBase();
            }
            if (message is CommReportUserOptionsSaveMessage)
            {
                return Process(message as CommReportUserOptionsSaveMessage).ConvertToBase();
            }
            if (message is CommReportDataSourceSaveMessage)
            {
                return Process(message as CommReportDataSourceSaveMessage).ConvertToBase();
            }
            if (message is CommReportDataSourceDeleteMessage)
            {
                return Process(message as CommReportDataSourceDeleteMessage).ConvertToBase();
            }
            if (message is CommReportCustomDefinitionsListMessage)
            {
                return Process(message as CommReportCustomDefinitionsListMessage).ConvertToBase();
            }
            if (message is CommReportCustomDefinitionSaveMessage)
            {
                return Process(message as CommReportCustomDefinitionSaveMessage).ConvertToBase();
            }
            if (message is CommReportCustomDefinitionDeleteMessage)
            {
                return Process(message as CommReportCustomDefinitionDeleteMessage).ConvertToBase();
            }
            if (message is CommReportLookupsGetMessage)
            {
                return Process(message as CommReportLookupsGetMessage).ConvertToBase();
            }
            if (message is CommGetLinkedServerStatus)
            {
                return Process(message as CommGetLinkedServerStatus).ConvertToBase();
            }

            // Reached only when no type check matched; the exception is turned into a failure
            // reply by the event handler.
            throw new Exception(string.Format("EternalActorProxyActor: Cannot find process method for message type: {0}", message.GetType()));
        }

        /// <summary>
        /// Prepares for an upgrade in two phases: first every auditing instance is sent an upgrade
        /// request in parallel and all replies are awaited, then the method polls until the package
        /// loader has no scheduled packages. It fails if any instance fails or if the queue does
        /// not drain within one hour.
        /// </summary>
        public ReplyMessage<CommUpgradeRequest> Process(CommUpgradeRequest message)
        {
            var stopInstancePromices = new List<Task<ReplyMessage<CommUpgradeRequest>>>();
            Task<ReplyMessage<CommUpgradeRequest>> task;

            // One task per auditing instance known to the communication manager; with no instances
            // the list stays empty and the method goes straight to the polling phase.
            foreach (var activeInstance in this.ManagerActor.CommunicationManager.GetAuditingInstances())
            {
                // Copied to a local so each task's lambda holds its own instance rather than the
                // loop variable.
                var tempActiveInstance = activeInstance;
                task = Task.Factory.StartNew(() =>
                                             {
                                                 // The third argument is 3600000 ms, one hour, so a
                                                 // single slow instance can hold its task for that
                                                 // long.
                                                 var replyMessage =
                                                     base.ManagerActor.CommunicationManager.
                                                         SendMessage
                                                         <CommUpgradeRequest>
                                                         (
                                                         new CommUpgradeRequest
                                                             (),
                                                         tempActiveInstance
                                                             .FullInstanceName
                                                             .ToCommunicationId
                                                             (),
                                                         3600000);

                                                 // A failed send is turned into a failure reply
                                                 // naming the instance, rather than thrown, so that
                                                 // every task finishes with a result.
                                                 if (!replyMessage
                                                         .Success)
                                                 {
                                                     return
                                                         ReplyMessage<CommUpgradeRequest>
                                                             .Failure
                                                             (MiscFormatting
                                                                  .FormatWith
                                                                  ("Failed to stop auditing instance {0}",
                                                                   tempActiveInstance
                                                                       .FullInstanceName));
                                                 }
                                                 {
                                                     return
                                                         new ReplyMessage
                                                             <CommUpgradeRequest>
                                                             ();
                                                 }
                                             });
                stopInstancePromices.Add(task);
            }

            // Blocks this thread until every instance has answered or timed out; only after that
            // are results read.
            Task.WaitAll(stopInstancePromices.ToArray());
            // verify that we dont have faluires of stopping the instances
            var failures = stopInstancePromices.Where(t => !t.Result.Success);

            // All failure reasons are joined, one per line, into one failure reply; for example
            // two failed instances give two lines of text.
            if (failures.Count() > 0)
            {
                string failureMessage = string.Empty;
                failures.Select(s => s.Result.FailureReason).Foreach(s => failureMessage += s + Environment.NewLine);
                return ReplyMessage<CommUpgradeRequest>.Failure(failureMessage);
            }

            // The stopwatch bounds the second phase; it is only started after all instances
            // reported success.
            var watch = new Stopwatch();


            watch.Start();
            while (true)
            {
                // Exits the loop as soon as the package loader reports nothing scheduled.
                // Otherwise, once more than 3600000 ms have elapsed, it returns a failure;
                // checking every 5 seconds, that is about 720 polls at most.
                if (!this.ManagerActor.PackageLoadingActor.HasScheduledPackages)
                {
                    watch.Stop();
                    break;
                }
                // time out after 1 hour;
                if (watch.ElapsedMilliseconds > 3600000)
                {
                    watch.Stop();
                    return ReplyMessage<CommUpgradeRequest>.Failure("Cannot stop the instance due to trace processing");
                }


                Thread.Sleep(5000);
            }
            return new ReplyMessage<CommUpgradeRequest>();
        }

        /// <summary>
        /// Relays the request unchanged to the auditing instance named in the message and returns
        /// that instance's reply as is, including failures.
        /// </summary>
        public ReplyMessage<CommGetObjectsMessage> Process(CommGetObjectsMessage message)
        {
            var replyMessage = base.ManagerActor.CommunicationManager.SendMessage<CommGetObjectsMessage>(
                    message,
                    new AuditingCommunicationId(message.Id.Name));
            return replyMessage;
        }

        /// <summary>
        /// Relays the database-list request to the named auditing instance and returns its reply
        /// unchanged.
        /// </summary>
        public ReplyMessage<CommRequestDatabaseList> Process(CommRequestDatabaseList message)
        {
            var replyMessage = base.ManagerActor.CommunicationManager.SendMessage<CommRequestDatabaseList>(
                    message,
                    new AuditingCommunicationId(message.Id.Name));
            return replyMessage;
        }

        /// <summary>
        /// Addressed to the instance manager of the given server rather than to an auditing
        /// instance, since the request is about SQL Server instances on that machine.
        /// </summary>
        public ReplyMessage<CommRequestSqlServerInstaces> Process(CommRequestSqlServerInstaces message)
        {
            var replyMessage = base.ManagerActor.CommunicationManager.SendMessage<CommRequestSqlServerInstaces>(
                    message,
                    new InstanceManagerCommunicationId(message.ServerName));
            return replyMessage;
        }

        /// <summary>
        /// Fills the incoming message with event statistics from the central database and with a
        /// freshly computed system status, then returns the message itself. Any exception, whether
        /// from SQL or from pinging instances, becomes a failure reply.
        /// </summary>
        public ReplyMessage<CommGetStatusDataMessage> Process(CommGetStatusDataMessage message)
        {
            try
            {
                // COUNT(*) always returns exactly one row, so First is safe here even when the
                // table is empty.
                var totalEvents = SqlHelper.GetData(
                    ManagerActor.CrdConnectionString,
                    "SELECT COUNT(*) FROM SelsaRen.Event",
                    s => new { TotalEvents = s.GetInt32(0)}).First();

                // Takes the newest event by StartTime; a NULL TextData is read as an empty string.
                // On an empty table there is no row and the result is null.
                var latestEvent = SqlHelper.GetData(
                    ManagerActor.CrdConnectionString,
                    "SELECT TOP 1 Operation, TextData, StartTime FROM SelsaRen.Event ORDER BY StartTime DESC",
                    s => new
                             {
                                 OperationType = s.GetInt32(0), 
                                 TextData = s.IsDBNull(1) ? "" : s.GetString(1), 
                                 StartTime = s.GetDateTimeOffset(2)
                             }).FirstOrDefault();


                message.NumberOfEvents = totalEvents.TotalEvents;

                // With no events the last-event fields of the message are left untouched; only
                // NumberOfEvents is set, to zero.
                if (latestEvent != null)
                {
                    message.LastEventTextData = latestEvent.TextData;
                    message.LastEventRecieved = latestEvent.StartTime;
                    // The stored integer is cast straight to the enum, so a value with no named
                    // member passes through as a raw number.
                    message.LastEventOperationType = (OperationType)latestEvent.OperationType;
                }
                // Also caches the status on the actor; this pings every non-central instance, so
                // the call can take several seconds.
                Status = GetSystemStatus();
                message.SystemStatus = Status;
               
            }
            catch (Exception exception)
            {
                return ReplyMessage<CommGetStatusDataMessage>.Failure(exception);
            }

            return new ReplyMessage<CommGetStatusDataMessage>(message);
        }

        /// <summary>
        /// Counts non-central instances by state. Stopped ones come from their stored
        /// configuration; the rest are pinged with an echo, and those answering within the 4-second
        /// limit count as running, the others as unresponsive. Pings are sequential, so ten silent
        /// instances can take about 40 seconds.
        /// </summary>
        private SystemStatus GetSystemStatus()
        {
            // find out how many instances are being audited, stopped and are not respoind.
            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);

            // Excludes the central's own row so that the counts cover only remote instances.
            manager.ComplyInstances.AppendFilter(p => p.IsCentralInstance, EntitySetFilterConstants.Equal, false);
            int audited = 0, stopped = 0, notResponding = 0;
            int totalInstances = 0;

            // Worked example: three instances, one configured as stopped, one answering the echo
            // and one silent, give Running 1, Stopped 1, Unresponsive 1 and FullInstanceCount 3.
            foreach (var complyInstanceEntity in manager.ComplyInstances)
            {
                var conf = complyInstanceEntity.GetConfiguration();
                if (!conf.IsStopped)
                {
                    var reply = Comm.SendMessage(new CommEchoMessage(),
                                          complyInstanceEntity.AsInstanceId().AsAuditingClientId(), 4000 /* 4 seconds */);
                    if (reply.Success) audited++;
                    else
                        notResponding++;
                }
                else
                {
                    stopped++;
                }
                totalInstances++;
            }

            // CentralStatus is the central instance name, then " - ", then "Collecting packages"
            // while the package loader runs, otherwise "Stopped (not activated)" if not activated,
            // else "Stopped".
            return new SystemStatus()
                       {
                           RunningCount = audited,
                           StoppedCount = stopped,
                           UnresponsiveCount = notResponding,
                           FullInstanceCount = totalInstances,
                           CentralStatus = ManagerActor.Data.Instance.Name + " - " +
                                           (ManagerActor.PackageLoadingActor.IsRunning
                                               ? "Collecting packages".FormatAuto()
                                               : !ManagerActor.IsActivated
                                                     ? "Stopped (not activated)"
                                                     : "Stopped"),
                           IsActivated = ManagerActor.IsActivated
                       };
        }

        /// <summary>
        /// Configuration update.
        /// </summary>
        /// <param name="message">Message with the updated configuration of the instance</param>
        /// <returns>Empty reply message</returns>
        public ReplyMessage<CommUpdateConfigurationMessage> Process(CommUpdateConfigurationMessage message)
        {
            // Saves the new configuration for one instance, or for every non-central member of a
            // cluster, records an audit event, then pushes it to each target. Database errors give
            // a failure reply and an error event; push errors give a failure reply listing server
            // names, while the database change is kept.
            try
            {
                var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
                // For a cluster name, members are matched by cluster name ignoring case under the
                // current culture; otherwise only the row whose instance id equals the message's
                // id is taken.
                IEnumerable<ComplyInstanceEntity> configEntities =
                    message.InstanceId.Name.IsCluster ? 
                        manager.ComplyInstances.Where(
                            s => !s.IsCentralInstance && s.IsCluster && s.ClusterName.Equals(message.InstanceId.Name.ClusterName, StringComparison.CurrentCultureIgnoreCase)) :                        
                        manager.ComplyInstances.Where(s => s.AsInstanceId() == message.InstanceId);

                // When nothing matches, the error is logged and audited, but the reply returned is
                // an empty success reply, not a failure.
                if (configEntities.Count() == 0)
                {
                    LogHelper.Log("Could not find the instance {0} in database.", message.InstanceId);
                    ManagerActor.WriteEvent(
                            AuditEventType.Error,
                            "Configuration update failed: Could not find the instance {0} in database.".FormatAuto(message.InstanceId));
                    return new ReplyMessage<CommUpdateConfigurationMessage>();
                }

                foreach (var configEntity in configEntities)
                    configEntity.SetConfiguration(message.Configuration);

                LogHelper.Log("Updating configuration for {0}.",  message.InstanceId);

                // All matched rows are saved in one call, before any remote push, so a later push
                // failure does not undo the stored configuration.
                manager.Save();
                
                ManagerActor.WriteEvent(
                                        AuditEventType.ConfigurationUpdatedByUserSuccess,
                                        "Configuration successfully updated by user {0}".FormatAuto(
                                            message.Username));

                //write configuration to remote server
                var failureToSendToRemote = new List<string>();

                foreach (var configEntity in configEntities)
                {
                    var instance = configEntity.AsInstanceId();
                    // Each target gets up to two attempts; the server is listed only when both
                    // fail. The || short-circuit means a first success skips the second try.
                    if (!SendConfigurationToRemoteServer(new ConfigurationInfo(instance, message.Configuration)) &&
                        !SendConfigurationToRemoteServer(new ConfigurationInfo(instance, message.Configuration)))
                        failureToSendToRemote.Add(configEntity.ServerName);
                }


                // Example: with two servers failing, the message lists both names on separate
                // lines, followed by a note that the configuration will be applied once the
                // connection returns.
                if (failureToSendToRemote.Count > 0)
                {
                    return ReplyMessage<CommUpdateConfigurationMessage>.Failure(MiscFormatting.FormatWith(
                        "Couldn't send configuration to remote server(s): {0}{1}" +
                        "Configuration will be updated after connection to remote server(s) is established.",
                        string.Join(Environment.NewLine, failureToSendToRemote), Environment.NewLine));
                }
            }
            catch (Exception ex)
            {
                // Any exception in this method, including from Save, ends up here with an error
                // event and a failure reply carrying the exception.
                ManagerActor.WriteEvent(
                    AuditEventType.Error,
                    "Configuration update failed:".FormatAuto(ex));
                return ReplyMessage<CommUpdateConfigurationMessage>.Failure(ex);
            }



            return new ReplyMessage<CommUpdateConfigurationMessage>();
        }

        /// <summary>
        /// Always grants permission; the incoming message's contents are not read.
        /// </summary>
        public ReplyMessage<CommCanSendPackageMessagecs> Process(CommCanSendPackageMessagecs message)
        {
            return new ReplyMessage<CommCanSendPackageMessagecs>(new CommCanSendPackageMessagecs() { CanSend = true });

        }
        /// <summary>
        /// Deserializes the package bytes and passes the package to the package loader. On error
        /// the exception is logged and rethrown, and the event handler then turns it into a failure
        /// reply for the sender.
        /// </summary>
        public ReplyMessage<CommPackageAvailableMessage> Process(CommPackageAvailableMessage message)
        {
            try
            {
                this.ManagerActor.PackageLoadingActor.ProcessPackage(Package.LoadFromByteArray(message.PackageData));
                return new ReplyMessage<CommPackageAvailableMessage>();
            }
            catch (Exception ex)
            {
                LogHelper.Log(ex,"Failed to deserialize the package from Distributed instance");
                throw;
            }


        }
        /// <summary>
        /// Check if there the instance was activated
        /// </summary>
        /// <param name="message">Empty message</param>
        /// <returns>Message with activation status</returns>
        public ReplyMessage<CommRequestConfigurationMessage> Process(CommRequestConfigurationMessage message)
        {
            // Loads every instance row, central included, and returns each one's id and stored
            // configuration together with activation and licensing data and the system settings.
            var complyDb = new ComplyDbManager(ManagerActor.CrdConnectionString);
            var list = complyDb.ComplyInstances.ToList();
            var configInfoList = list.Select(p => new ConfigurationInfo(p.AsInstanceId(), p.GetConfiguration())).ToList();

            // The license check compares the full row count minus one against the allowed maximum;
            // with a maximum of 5, six rows gives 5 > 5, which is false, and seven rows gives
            // true.
            return new ReplyMessage<CommRequestConfigurationMessage>(new CommRequestConfigurationMessage(configInfoList)
                                                                         {
                                                                             IsActivated = ManagerActor.IsActivated,
                                                                             PenetratedMaximumNumOfLicences = list.Count - 1 > ComplyActivationHelper.MaximumComplyInstatncesAllowed(),
                                                                             MaximumNumberOfLicences = ComplyActivationHelper.MaximumComplyInstatncesAllowed(),
                                                                             SystemSettings =
                                                                                 complyDb.SystemSettings.FirstOrDefault().UnpackSystemSettings()
                                                                         });
        }

        /// <summary>
        /// Merges the non-cluster instances registered in the database with the servers of
        /// currently connected instance managers. Each server is taken as a non-cluster instance
        /// name, and Union drops entries that compare equal, so one server appearing in both lists
        /// is returned once.
        /// </summary>
        public ReplyMessage<CommGetListOfInstanceManagers> Process(CommGetListOfInstanceManagers message)
        {
            var complyDb = new ComplyDbManager(ManagerActor.CrdConnectionString);
            var registeredInstances =
                complyDb.ComplyInstances.Where(p => !p.IsCluster).Select(p => p.AsInstanceId().Name);
            var connectedInstances =
                Comm.GetConnectedInstanceManagers().Select(
                    p => new InstanceName(p.ServerName, false));
            var union = registeredInstances.Union(connectedInstances).ToList();

            return new ReplyMessage<CommGetListOfInstanceManagers>(new CommGetListOfInstanceManagers()
                                                                       {
                                                                           AuditingInstances = union
                                                                       });
        }

        /// <summary>
        /// Empties the whole alert reports table, not only selected rows; a SQL error is returned
        /// as a failure reply, otherwise the request is echoed back.
        /// </summary>
        public ReplyMessage<CommRemoveAlertActivity> Process(CommRemoveAlertActivity message)
        {
            try
            {
                SqlHelper.ExecuteQuery(ManagerActor.CrdConnectionString, "TRUNCATE TABLE [SelsaRen].[AlertReports]", SqlHelper.COMMAND_TIMEOUT);
            }
            catch (Exception ex)
            {
                return ReplyMessage<CommRemoveAlertActivity>.Failure(ex);
            }

            return new ReplyMessage<CommRemoveAlertActivity>(message);
        }

        /// <summary>
        /// Reads every data source from the central database, converts each to its transfer form
        /// and returns them in the incoming message.
        /// </summary>
        public ReplyMessage<CommGetDataSources> Process(CommGetDataSources message)
        {
            var crdManager = new ComplyDbManager(ManagerActor.CrdConnectionString, null);
            message.DataSources = crdManager.DataSources.Select(ds => ds.GetDataSourceData()).ToList();

            return new ReplyMessage<CommGetDataSources>(message);
        }

        /// <summary>
        /// Reads every row of the alert reports table into entities; the reader ordinals 0 to 9
        /// follow the column order of the SELECT list, so reordering columns there needs the same
        /// change in the mapping.
        /// </summary>
        public ReplyMessage<CommRequestAlertReports> Process(CommRequestAlertReports message)
        {
            var alertEntities = SqlHelper.GetData(ManagerActor.CrdConnectionString, @"SELECT  
					   [Id]
					  ,[AlertName]
					  ,[Severity]
					  ,[TriggeredOn]
					  ,[ComplyInstanceName]
					  ,[Summary]
					  ,[UserTitle]	  
					  ,[UserSummary]
					  ,[AlertId]
					  ,[EventId]					  
				FROM 
					SelsaRen.AlertReports",
                                                  s => new AlertReportEntity()
                                                           {
                                                               Id = s.GetGuid(0),
                                                               AlertName = s.GetString(1),
                                                               Severity = s.GetInt32(2),
                                                               TriggeredOn = s.GetDateTimeOffset(3),
                                                               ComplyInstanceName = s.GetString(4),
                                                               Summary = s.GetString(5),
                                                               UserTitle = s.GetString(6),
                                                               UserSummary = s.GetString(7),
                                                               AlertId = s.GetGuid(8),
                                                               EventId = s.GetGuid(9)
                                                           });

            // Materialized before replying so the query runs here and its exceptions reach the
            // event handler.
            message.AlertReports = alertEntities.ToList();
            return new ReplyMessage<CommRequestAlertReports>(message);
        }

        /// <summary>
        /// Sets the stored IsStopped flag for one instance or all matching cluster rows, saves, and
        /// then pushes each updated configuration out. Push results are ignored, so the reply is
        /// success once the database save succeeds.
        /// </summary>
        public ReplyMessage<CommStartStopComply> Process(CommStartStopComply message)
        {
            LogHelper.Log("Sending {0} signal to instance {1}", message.Stop ? "STOP" : "START", message.CurrentComplyInstance.Name.AccessName);
            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);

            List<ComplyInstanceEntity> entities = null;

            // For a cluster, rows are chosen whose central flag equals the message's and whose
            // cluster name matches ignoring case; the non-cluster case needs an exact instance id
            // match.
            if (message.CurrentComplyInstance.Name.IsCluster)
            {
                entities = manager
                    .ComplyInstances
                    .Where(s => s.IsCentralInstance == message.CurrentComplyInstance.IsCentral && s.ClusterName.Equals(message.CurrentComplyInstance.Name.ClusterName, StringComparison.InvariantCultureIgnoreCase))
                    .ToList();
            }
            else
            {
                entities = manager.ComplyInstances.Where(s => s.AsInstanceId() == message.CurrentComplyInstance).ToList();
            }

            foreach (var entity in entities)
            {
                var conf = entity.GetConfiguration();
                conf.IsStopped = message.Stop;
                entity.SetConfiguration(conf);
            }
            // Saved before pushing, so the database stays the source of truth even if a push does
            // not reach its target.
            manager.Save();


            //Update the local server config file
            foreach (var entity in entities)
            {
                // For a central id this does not go over the network;
                // SendConfigurationToRemoteServer stores the configuration on the manager actor
                // instead.
                SendConfigurationToRemoteServer(new ConfigurationInfo(entity.AsInstanceId(), entity.GetConfiguration()));
            }

            return new ReplyMessage<CommStartStopComply>();
        }

        

        /// <summary>
        /// Archives the central database while the package loader is paused, then clears the lookup
        /// cache and restarts the loader. The finally block restarts the loader even when archiving
        /// throws; the exception then propagates and becomes a failure reply, and the success log
        /// line is skipped.
        /// </summary>
        public ReplyMessage<CommStartArchiving> Process(CommStartArchiving message)
        {         
            // The reply is built before any work begins; it is only returned if archiving
            // completes without an exception.
            ReplyMessage<CommStartArchiving> replyMessage = new ReplyMessage<CommStartArchiving>(new CommStartArchiving());
            LogHelper.Log("Starting Archiving");

            //first we stop the actor
            this.ManagerActor.PackageLoadingActor.Stop();

            try
            {
                // we perform our magic
                CrdArchive.ArchiveDatabase(this.ManagerActor.CrdConnectionString);

                //clean up lookup cache
                Lookups.Instance.Clear();
            }
            finally
            {
                //next start the actor
                this.ManagerActor.PackageLoadingActor.Start();
            }

            LogHelper.Log("Archiving finished successfully");

            return replyMessage;
        }
        /// <summary>
        /// Removes one instance, or each non-central member of a cluster. For each one it asks the
        /// instance manager on that machine to remove it, then deletes the database row, rechecks
        /// activation and drops the auditing client.
        /// </summary>
        public ReplyMessage<CommComplyRemoveMessage> Process(CommComplyRemoveMessage message)
        {
            var instance = message.ComplyInstance;
            // A null instance throws; the event handler turns this into a failure reply.
            if (instance == null) throw new ArgumentException("Comply instance wasn't specified (null).");

            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
            ReplyMessage<CommComplyRemoveMessage> removeReply;
            List<InstanceId> instances = new List<InstanceId>();

            if (instance.Name.IsCluster)
            {
                instances = manager.ComplyInstances
                                   .Where(s => !s.IsCentralInstance && s.IsCluster && s.ClusterName.Equals(
                                       instance.Name.ClusterName, StringComparison.InvariantCultureIgnoreCase))
                                   .Select(s => s.AsInstanceId())
                                   .ToList();
            }
            else
                instances.Add(instance);
            
                
            // Members are handled in order, and the first failed remote removal is returned at
            // once; members processed before it stay removed, and later ones are left alone. A
            // cluster with no matching rows loops zero times and returns success.
            foreach (var i in instances)
            {
                removeReply =
                    ManagerActor.CommunicationManager.SendMessage<CommComplyRemoveMessage>(
                        new CommComplyRemoveMessage(i), i.AsInstanceManagerClientId());

                if (!removeReply.Success)
                {
                    return removeReply;
                }

                // The row is only deleted after the remote side confirmed, so a failed remote call
                // leaves the database untouched for that instance.
                manager.RemoveInstance(i);

                // Activation is rechecked after each removal because the instance count feeds the
                // license limits.
                ManagerActor.CheckActivationStatus();

                ManagerActor.CommunicationManager.RemoveClient(i.AsAuditingClientId());

                // Treated as a warning only: the remote side reported success but had no entry for
                // the instance in its system config.
                if (!removeReply.Message.IsInstanceFoundInSystemConfig)
                {
                    LogHelper.Warn("{0} for instance {1} is not found while trying to remove it from remote machine",
                                   "SystemConfig", i);
                }
            }

            return new ReplyMessage<CommComplyRemoveMessage>();
        }

        /// <summary>
        /// Returns the auditing instances whose server name, after extraction, equals the
        /// requester's server name, ignoring case; an empty list comes back when none match.
        /// </summary>
        public ReplyMessage<CommRequestListOfLiveInstances> Process(CommRequestListOfLiveInstances message)
        {
            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);

            IEnumerable<InstanceId> complyInstancesEntities = manager
                .GetAuditingInstances()
                .Where(i => i.ServerName.ExtractServerName().Equals(message.Id.ServerName, StringComparison.InvariantCultureIgnoreCase))
                .Select(i => i.AsInstanceId());

            message.Instances = complyInstancesEntities.ToList();
            return new ReplyMessage<CommRequestListOfLiveInstances>(message);
        }

        /// <summary>
        /// Receives Comply SystemSettings for central.
        /// </summary>
        /// <param name="message">Message with system settings.</param>
        /// <returns>Empty reply message</returns>
        public ReplyMessage<CommSystemSettingsChangedMessage> Process(CommSystemSettingsChangedMessage message)
        {
            // Upserts the single system settings row: it is created with a new id if none exists,
            // otherwise its XML data is replaced. The manager actor's in-memory copy is updated
            // only after Save succeeds.
            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
            var settings = manager.SystemSettings.FirstOrDefault();
            if (settings == null)
            {
                settings = new SystemSettingsEntity() { Id = Guid.NewGuid(), Data = message.SystemSettings.ToXmlString()};
                manager.SystemSettings.Add(settings);
            }
            else
                settings.Data = message.SystemSettings.ToXmlString();

            manager.Save();
            ManagerActor.SystemSettings = message.SystemSettings;

            return new ReplyMessage<CommSystemSettingsChangedMessage>();
        }

        /// <summary>
        /// Adding of the new instance.
        /// </summary>
        /// <param name="message">Message with the new instance configuration</param>
        /// <returns>Empty reply, in the case of progress the instance will be fully added at following sucessful config push</returns>
        public ReplyMessage<CommComplyAddMessage> Process(CommComplyAddMessage message)
        {
            // Rejects the addition when the license count has reached the limit; for example, with
            // a limit of 5 and 5 licensed instances the add is refused. The rejection is a normal
            // reply carrying the flag set to true, not a failure reply.
            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
            var instancesCount = manager.GetAuditingInstancesLicenseCount();

            if (instancesCount >= ComplyActivationHelper.MaximumComplyInstatncesAllowed())
            {
                // return message with boolean indicating failure
                return new ReplyMessage<CommComplyAddMessage>(new CommComplyAddMessage(message.Instance,true));
            }

            // The instance manager on the target machine is asked first; the database entity is
            // created only after it replies with success.
            var reply = ManagerActor.CommunicationManager.SendMessage<CommComplyAddMessage>(
                message, message.Instance.Instance.AsInstanceManagerClientId());

            if (!reply.Success)
            {                
                // The remote error text and stack trace are passed on in the failure reply.
                return ReplyMessage<CommComplyAddMessage>.Failure(reply.Error, reply.StackTrace);
            }

            //create instance entity
            CrdInstaller.CreateAuditingInstance(ManagerActor.CrdConnectionString, message.Instance);

            //confirm addition

            return new ReplyMessage<CommComplyAddMessage>(new CommComplyAddMessage(message.Instance,false));
        }

        /// <summary>
        /// Read instance configuration from database
        /// </summary>
        /// <param name="message">Message with the instance session id</param>
        /// <returns>Message with the instance configuration</returns>
        public ReplyMessage<CommInstanceConfigurationRequest> Process(CommInstanceConfigurationRequest message)
        {
            // Looks up the instance row matching the session id and returns its stored
            // configuration. Any exception is returned as a failure reply naming the session
            // together with the exception text.
            try
            {
                var complyDb = new ComplyDbManager(ManagerActor.CrdConnectionString);

                var entity =
                    complyDb.ComplyInstances.FirstOrDefault(s => s.AsInstanceId() == message.ConfigInfo.SessionInfo);

                var configuration = entity.GetConfiguration();


                return new ReplyMessage<CommInstanceConfigurationRequest>(
                    new CommInstanceConfigurationRequest(new ConfigurationInfo(message.ConfigInfo.SessionInfo,
                                                                               configuration)));
            }
            catch (Exception ex)
            {
                return
                    ReplyMessage<CommInstanceConfigurationRequest>.Failure(
                        "Failed reading configuration from database for instance '{0}'; Details {1}".FormatWith(
                            message.ConfigInfo.SessionInfo, ex));
            }
        }



        /// <summary>
        /// With PerfomActivation set, activates using the supplied data and rechecks the manager's
        /// activation state before replying; otherwise it only reports the current activation info.
        /// </summary>
        public ReplyMessage<CommCheckActivation> Process(CommCheckActivation message)
        {
            if (message.PerfomActivation)
            {
                var activationInfo = ComplyActivationHelper.ActivateComply(message.ActivationData);
                ManagerActor.CheckActivationStatus();
                return new ReplyMessage<CommCheckActivation>(new CommCheckActivation(activationInfo));
            }

            return new ReplyMessage<CommCheckActivation>(new CommCheckActivation(ComplyActivationHelper.GetActivationInfo()));
        }

        /// <summary>
        /// Starts an integrity check and blocks on its task to report how many objects will be
        /// inspected.
        /// </summary>
        public ReplyMessage<CommStartIntegrityCheckMessage> Process(CommStartIntegrityCheckMessage message)
        {
            var reply = new ReplyMessage<CommStartIntegrityCheckMessage>(new CommStartIntegrityCheckMessage());
            var command = ManagerActor.CrdIntegrityActor.StartIntegrity();

            long total = command.Result;

            reply.Message.TotalObjectsToInspect = total;

            return reply;
        }

        /// <summary>
        /// Blocks until the integrity actor has stopped, then replies with an empty message.
        /// </summary>
        public ReplyMessage<CommStopIntegrityCheckMessage> Process(CommStopIntegrityCheckMessage message)
        {
            ManagerActor.CrdIntegrityActor.StopIntegrity().Wait();
            
            return new ReplyMessage<CommStopIntegrityCheckMessage>(new CommStopIntegrityCheckMessage());
        }

        /// <summary>
        /// Blocks for one progress step; the tuple gives, in order, the tampered entities, the
        /// number of processed objects and whether the check has finished.
        /// </summary>
        public ReplyMessage<CommIntegrityProgressMessage> Process(CommIntegrityProgressMessage message)
        {
            var reply = new ReplyMessage<CommIntegrityProgressMessage>(new CommIntegrityProgressMessage());
            var result = ManagerActor.CrdIntegrityActor.ProcessDataIntegrity().Result;

            reply.Message.TamperedEntities = result.Item1;
            reply.Message.ProcessedObjects = result.Item2;
            reply.Message.Finished = result.Item3;

            return reply;
        }

        /// <summary>
        /// Packs the application files into a zip and returns them inside the incoming message, so
        /// a client can update itself.
        /// </summary>
        public ReplyMessage<CommUpdateApplication> Process(CommUpdateApplication message)
        {
            LogHelper.Log("Update application request was received from client.");
            message.ApplicationFiles = ZipHelper.GetApplicationFilesZipped();
            return new ReplyMessage<CommUpdateApplication>(message);
        }

        /// <summary>
        /// Used as a liveness ping, GetSystemStatus sends it with a 4-second limit; the reply
        /// content is fixed and the incoming message is not read.
        /// </summary>
        public ReplyMessage<CommEchoMessage> Process(CommEchoMessage message)
        {
            LogHelper.Log("Echo message received at ", DateTime.Now);
            return new ReplyMessage<CommEchoMessage>(new CommEchoMessage("Test reply!"));
        }


        /// <summary>
        /// Process central triggered alerts
        /// </summary>
        public ReplyMessage<CommAlertsSendTriggeredToCentral> Process(
           CommAlertsSendTriggeredToCentral message)
        {
            // The triggered alerts arrive as one serialized string; they are deserialized into a
            // list and passed to the central alerts actor.
            var alertReps = AlertingWrapperForWCF.DeserializeFromString<List<AlertReport>>(message.SerializedTriggeredAlerts);
            ManagerActor.AlertsCentralActor.ProcessAlertReports(alertReps);
            return new ReplyMessage<CommAlertsSendTriggeredToCentral>(new CommAlertsSendTriggeredToCentral());
        }

        /// <summary>
        /// Collects logs from every auditing instance. The file-system actor is given the instance
        /// list before any collect request is sent; the logs come back later as separate
        /// CommLogsAuditingResponse messages. Send results are not checked.
        /// </summary>
        public ReplyMessage<CommLogsInitiateCollecting> Process(
            CommLogsInitiateCollecting message)
        {
            var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);            
            List<InstanceId> instances = manager.GetAuditingInstances().Select(
                ins => ins.AsInstanceId()).ToList();

            //Prepare Alerting for logs
            ManagerActor.AlertsCentralFileSystemActor.LogsInitiateCollecting(instances);
            
            //Messages to audit instances
            foreach (InstanceId instance in instances)
            {
                ManagerActor.CommunicationManager.SendMessage<CommLogsCollectFromAuditing>(new CommLogsCollectFromAuditing(), instance.Name);
            }
            return new ReplyMessage<CommLogsInitiateCollecting>(new CommLogsInitiateCollecting());
        }
        /// <summary>
        /// Hands one instance's zipped logs to the file-system actor and acknowledges with an empty
        /// response.
        /// </summary>
        public ReplyMessage<CommLogsAuditingResponse> Process(CommLogsAuditingResponse message)
        {
            ManagerActor.AlertsCentralFileSystemActor.LogsArrived(message.InstanceId, message.ZippedLogs);
            return new ReplyMessage<CommLogsAuditingResponse>(new CommLogsAuditingResponse());
        }
        /// <summary>
        /// Replies with this central's own instance session, written into the incoming message.
        /// </summary>
        public ReplyMessage<CommComplyIdMessage> Process(CommComplyIdMessage message)
        {
            message.Session = this.ManagerActor.Data.Instance;
            return new ReplyMessage<CommComplyIdMessage>(message);
        }

        /// <summary>
        /// The report handlers below only delegate to the reports actor; this one and the next
        /// return its reply directly, while the others block on a task's Result.
        /// </summary>
        public ReplyMessage<CommReportExportStartMessage> Process(CommReportExportStartMessage message)
        {
            return ManagerActor.ReportsActor.StartExport(message);
        }

        public ReplyMessage<CommReportExportRemoveMessage> Process(CommReportExportRemoveMessage message)
        {
            return ManagerActor.ReportsActor.RemoveExportedReport(message);
        }

        public ReplyMessage<CommReportEventsListMessage> Process(CommReportEventsListMessage message)
        {
            // Result blocks this thread until the reports actor finishes; a faulted task throws an
            // AggregateException here, which the event handler turns into a failure reply.
            return ManagerActor.ReportsActor.GetPagedEventData(message).Result;
        }

        public ReplyMessage<CommReportUserOptionsGetMessage> Process(CommReportUserOptionsGetMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.GetUserOptions(message).Result;
        }

        public ReplyMessage<CommReportUserOptionsSaveMessage> Process(CommReportUserOptionsSaveMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.SaveUserOptions(message).Result;
        }

        public ReplyMessage<CommReportDataSourceSaveMessage> Process(CommReportDataSourceSaveMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.SaveDataSource(message).Result;
        }

        public ReplyMessage<CommReportDataSourceDeleteMessage> Process(CommReportDataSourceDeleteMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.DeleteDataSource(message).Result;
        }

        public ReplyMessage<CommReportCustomDefinitionsListMessage> Process(CommReportCustomDefinitionsListMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.GetCustomReportDefinitions(message).Result;
        }

        public ReplyMessage<CommReportCustomDefinitionSaveMessage> Process(CommReportCustomDefinitionSaveMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.SaveCustomDefinition(message).Result;
        }

        public ReplyMessage<CommReportCustomDefinitionDeleteMessage> Process(CommReportCustomDefinitionDeleteMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.DeleteCustomDefinition(message).Result;
        }

        public ReplyMessage<CommReportLookupsGetMessage> Process(CommReportLookupsGetMessage message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.GetLookups(message).Result;
        }

        public ReplyMessage<CommGetLinkedServerStatus> Process(CommGetLinkedServerStatus message)
        {
            // Blocks on the reports actor's task, as above.
            return ManagerActor.ReportsActor.GetLinkedServerStatus(message).Result;
        }
        #endregion
    }
}
