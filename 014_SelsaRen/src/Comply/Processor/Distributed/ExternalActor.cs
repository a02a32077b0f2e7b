/*
 * Answers requests that arrive through the manager's communication channel. The MessageReceived
 * handler passes each message to Process, which picks a typed overload by the message's runtime
 * type. Each overload either reads SQL Server metadata through SqlServerObjectHelper using the
 * manager's AuditingConnectionString, or hands the work to one of the manager's other actors. It
 * then wraps the result in a ReplyMessage that is stored on the event arguments. A failure at any
 * step becomes a Failure reply that is logged.
 */
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using SelsaRen.Comply.Shared.SystemStatus;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class ExternalActor : WorkerActor<DistributedMangerActor>
    {
        public ExternalActor(DistributedMangerActor distributedMangerActor)
            : base(distributedMangerActor)
        {
            // The subscription is made in the constructor rather than in Started, so messages are
            // handled as soon as the actor is built.
            distributedMangerActor.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
        }

        /// <summary>
        /// The reply goes back through e.ResponseMessage. An exception thrown while processing is
        /// turned into a Failure reply and logged, rather than being passed on to the communication
        /// manager that raised the event.
        /// </summary>
        void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            try
            {
                e.ResponseMessage = Process(e.Message);
            }
            catch (Exception ex)
            {
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure("Message process error", ex);
                LogHelper.Log(ex);
            }
        }

        /// <summary>
        /// Checks types in order, and the first `is` test that matches wins. If one message type
        /// derived from another, the earlier line would catch it. ConvertToBase rewraps each typed
        /// reply as a reply of the base message type. A new message type needs both a line here and
        /// a matching Process overload.
        /// </summary>
        ReplyMessage<CommMessageBase> Process(CommMessageBase message)
        {
            if (message is CommEchoMessage) return Process(message as CommEchoMessage).ConvertToBase();
            if (message is CommIdMessage) return Process(message as CommIdMessage).ConvertToBase();
            if (message is CommInstanceConfigurationPush) return Process(message as CommInstanceConfigurationPush).ConvertToBase();
            if (message is CommRequestDatabaseList) return Process(message as CommRequestDatabaseList).ConvertToBase();
            if (message is CommGetObjectsMessage) return Process(message as CommGetObjectsMessage).ConvertToBase();
            if (message is CommUpgradeRequest) return Process(message as CommUpgradeRequest).ConvertToBase();
            if (message is CommGetLoginNamesMessage) return Process(message as CommGetLoginNamesMessage).ConvertToBase();
            if (message is CommGetApplicationNamesMessage) return Process(message as CommGetApplicationNamesMessage).ConvertToBase();
            if (message is CommAlertsGetInstanceStatus) return Process(message as CommAlertsGetInstanceStatus).ConvertToBase();
            if (message is CommLogsCollectFromAuditing) return Process(message as CommLogsCollectFromAuditing).ConvertToBase();
            if (message is CommGetSchemaNamesMessage) return Process(message as CommGetSchemaNamesMessage).ConvertToBase();
            if (message is CommPrepareForUninstall) return Process(message as CommPrepareForUninstall).ConvertToBase();
            if (message is CommGetTablesAndColumnsMessage) return Process(message as CommGetTablesAndColumnsMessage).ConvertToBase();
            if (message is CommAreThereLegacyBeforeAfterDatabases) return Process(message as CommAreThereLegacyBeforeAfterDatabases).ConvertToBase();
            if (message is CommUpgradeBeforeAfter) return Process(message as CommUpgradeBeforeAfter).ConvertToBase();

            // This exception is caught in CommunicationManager_MessageReceived and returned to the
            // sender as a Failure reply.
            throw new Exception(String.Format("ExternalActorProxyActor: Cannot find process method for message type: {0}", message.GetType()));
        }

        public ReplyMessage<CommPrepareForUninstall> Process(CommPrepareForUninstall visited)
        {
            base.ManagerActor.BeforeAfterActor.RemoveBeforeAfterTriggers();
            return new ReplyMessage<CommPrepareForUninstall>(new CommPrepareForUninstall());
        }

        public ReplyMessage<CommLogsCollectFromAuditing> Process(CommLogsCollectFromAuditing visited)
        {
            base.ManagerActor.AlertsDistributedFileSystemActor.SendLogsToCentral();
            return new ReplyMessage<CommLogsCollectFromAuditing>(new CommLogsCollectFromAuditing());
        }

        public ReplyMessage<CommAlertsGetInstanceStatus> Process(CommAlertsGetInstanceStatus message)
        {
            // Result blocks the message handler until the status actor has produced the status.
            var status = base.ManagerActor.AlertsDistributedStatusActor.GetStatus().Result;
            var reply = new CommAlertsGetInstanceStatus(status);
            return new ReplyMessage<CommAlertsGetInstanceStatus>(reply);
        }

        /// <summary>
        /// Stops tracing, then waits until neither trace collecting nor package sending has
        /// scheduled work, checking every 5 seconds. If the work is pending at 0, 5 and 10 s and
        /// gone at 15 s, the loop exits at the fourth check. On success the traces stay stopped and
        /// an empty reply is returned. The handler thread is held for the whole wait.
        /// </summary>
        public ReplyMessage<CommUpgradeRequest> Process(CommUpgradeRequest message)
        {
            base.ManagerActor.TraceManagerActor.Stop();

            Stopwatch watch = new Stopwatch();
            watch.Start();

            while (true)
            {
                if (base.ManagerActor.TraceCollectingActor.HasScheduledTaces == false && base.ManagerActor.PackageSendingActor.HasScheduledPackages == false)
                {
                    watch.Stop();
                    break;
                }
                else
                {
                    // 3,600,000 ms is one hour. The time is checked only between 5-second sleeps,
                    // so the actual wait can run a few seconds past the hour.
                    if (watch.ElapsedMilliseconds > 3600000)
                    {
                        watch.Stop();
                        // Tracing restarts only if the configuration is not marked stopped, so an
                        // instance that was stopped before the request stays stopped.
                        if (!base.ManagerActor.Configuration.IsStopped)
                            base.ManagerActor.TraceManagerActor.Start();
                        return ReplyMessage<CommUpgradeRequest>.Failure("Cannot stop the instance due to trace processing");
                    }
                    else
                    {
                        Thread.Sleep(5000);
                    }
                }
            }
            return new ReplyMessage<CommUpgradeRequest>();
        }

        public ReplyMessage<CommGetObjectsMessage> Process(CommGetObjectsMessage message)
        {
            // Fills the result into the incoming message and sends that same message back as the
            // reply.
            message.Objects = SqlServerObjectHelper.GetDatabaseObjects(base.ManagerActor.AuditingConnectionString, message.DatabaseName);
            return new ReplyMessage<CommGetObjectsMessage>(message);
        }

        public ReplyMessage<CommGetTablesAndColumnsMessage> Process(CommGetTablesAndColumnsMessage message)
        {
            message.Columns = SqlServerObjectHelper.GetTables(base.ManagerActor.AuditingConnectionString, message.DatabaseName);
            // Makes two separate queries against the same database, one for columns and one for
            // tables that have a first trigger.
            message.TablesWithFirstTrigger = SqlServerObjectHelper.GetTablesWithFirstTrigger(base.ManagerActor.AuditingConnectionString, message.DatabaseName);
            return new ReplyMessage<CommGetTablesAndColumnsMessage>(message);
        }

        public ReplyMessage<CommRequestDatabaseList> Process(CommRequestDatabaseList visited)
        {
            // Leaves the SelsaRenCrd database out of the list, compared case-insensitively.
            visited.DatabaseNames = SqlServerObjectHelper.GetDatabases(base.ManagerActor.AuditingConnectionString)
                .Where(p => !p.Equals("SelsaRenCrd", StringComparison.CurrentCultureIgnoreCase)).ToList();
            return new ReplyMessage<CommRequestDatabaseList>(visited);
        }

        public ReplyMessage<CommInstanceConfigurationPush> Process(CommInstanceConfigurationPush message)
        {
            // Both checks run before anything is assigned, so a push with a missing ConfigInfo or
            // Config leaves the current configuration in place. The thrown error reaches the
            // sender as a Failure reply.
            CodeContract.ArgumentNotNull(message.ConfigInfo, "message.ConfigInfo");
            CodeContract.ArgumentNotNull(message.ConfigInfo.Config, "message.ConfigInfo.Config");

            base.ManagerActor.Configuration = message.ConfigInfo.Config;
            return new ReplyMessage<CommInstanceConfigurationPush>();
        }

        public ReplyMessage<CommEchoMessage> Process(CommEchoMessage visited)
        {
            // Returns fixed text whatever the request contained, which is enough to show that the
            // channel and handler respond.
            return new ReplyMessage<CommEchoMessage>(new CommEchoMessage("Test reply!"));
        }

        public ReplyMessage<CommIdMessage> Process(CommIdMessage visited)
        {
            // Identifies the instance by putting the manager's instance data into the Session
            // field.
            visited.Session = base.ManagerActor.Data.Instance;
            return new ReplyMessage<CommIdMessage>(visited);
        }

        public ReplyMessage<CommGetSchemaNamesMessage> Process(CommGetSchemaNamesMessage message)
        {
            // Schema names belong to one database, so a copy of the connection string with
            // InitialCatalog set to that database is used. The other lookups keep the server-level
            // connection and pass the database name separately.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(base.ManagerActor.AuditingConnectionString);
            builder.InitialCatalog = message.DatabaseName;
            message.SchemaNames = SqlServerObjectHelper.GetSchemaNames(builder.ToString());
            return new ReplyMessage<CommGetSchemaNamesMessage>(message);
        }

        public ReplyMessage<CommGetLoginNamesMessage> Process(CommGetLoginNamesMessage message)
        {
            message.LoginNames = SqlServerObjectHelper.GetLogins(base.ManagerActor.AuditingConnectionString);
            return new ReplyMessage<CommGetLoginNamesMessage>(message);
        }

        public ReplyMessage<CommGetApplicationNamesMessage> Process(CommGetApplicationNamesMessage message)
        {
            message.ApplicationNames = SqlServerObjectHelper.GetApplications(base.ManagerActor.AuditingConnectionString);
            return new ReplyMessage<CommGetApplicationNamesMessage>(message);
        }

        public ReplyMessage<CommAreThereLegacyBeforeAfterDatabases> Process(CommAreThereLegacyBeforeAfterDatabases message)
        {
            message.AreThereLegacyDatabases = base.ManagerActor.BeforeAfterActor.AreThereLegacyDatabases();
            return new ReplyMessage<CommAreThereLegacyBeforeAfterDatabases>(message);
        }

        public ReplyMessage<CommUpgradeBeforeAfter> Process(CommUpgradeBeforeAfter message)
        {
            base.ManagerActor.BeforeAfterActor.UpgradeDatabases();
            return new ReplyMessage<CommUpgradeBeforeAfter>();
        }
    }
}
