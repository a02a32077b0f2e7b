using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Communication;
using SelsaRen.Audit.Shared.Helpers;
using SelsaRen.Audit.Shared.Messages;
using System;
using System.Linq;

namespace SelsaRen.Audit.Processor.Distributed
{
    /// <summary>
    /// Handles requests from the central server: each message is routed to the Process overload
    /// that matches its runtime type, and the reply is sent back through the event args.
    /// </summary>
    public class ExternalActor : WorkerActor<DistributedMangerActor>
    {
        public ExternalActor(DistributedMangerActor distributedMangerActor)
            : base(distributedMangerActor)
        {
            // The subscription is never removed here, so this actor gets every message the
            // communication manager raises for as long as the manager lives.
            distributedMangerActor.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
        }

        #region Private methods

        /// <summary>
        /// No exception leaves this handler; any failure becomes a failure reply so the central
        /// server always gets an answer.
        /// </summary>
        private void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            try
            {
                // The reply is set on the same event args object the sender passed in, which is
                // how the communication manager picks up the response.
                SendMessageEventArgs args = e;

                // Call Process specialization in the original instance, not in base class
                args.ResponseMessage = Process((dynamic)e.Message).ConvertToBase();
            }
            catch (Exception ex)
            {
                // Message process error - place exception info in the response packet
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure("Message process error", ex);
                Common.Logging.Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Signal the processor to prepare for uninstall / stop service
        /// </summary>
        /// <param name="visited">Message received</param>
        private ReplyMessage<CommPrepareForUninstall> Process(CommPrepareForUninstall visited)
        {
            // The triggers are removed before the reply is built, so a success reply means removal
            // has already returned.
            ManagerActor.BeforeAfterActor.RemoveBeforeAfterTriggers();
            return new ReplyMessage<CommPrepareForUninstall>(new CommPrepareForUninstall());
        }

        /// <summary>
        /// Send Alert.log and Files.log to Central Instance
        /// </summary>
        /// <param name="visited">Message received</param>
        private ReplyMessage<CommLogsCollectFromAuditing> Process(CommLogsCollectFromAuditing visited)
        {
            ManagerActor.AlertsDistributedFileSystemActor.SendLogsToCentral();
            return new ReplyMessage<CommLogsCollectFromAuditing>(new CommLogsCollectFromAuditing());
        }

        /// <summary>
        /// Check and return WMI, Debug Log, and Event Log state
        /// </summary>
        /// <param name="message">Message received</param>
        private ReplyMessage<CommAlertsGetInstanceStatus> Process(CommAlertsGetInstanceStatus message)
        {
            // Result blocks the message thread until the status task completes; a faulted task
            // throws here and becomes a failure reply.
            return new ReplyMessage<CommAlertsGetInstanceStatus>(new CommAlertsGetInstanceStatus(ManagerActor.AlertsDistributedStatusActor.GetStatus().Result));
        }

        /// <summary>
        /// Get objects from selected database
        /// </summary>
        private ReplyMessage<CommGetObjectsMessage> Process(CommGetObjectsMessage message)
        {
            // The request message is filled in and sent back as the reply, so any fields the
            // caller set come back unchanged.
            message.Objects = SqlServerObjectHelper.GetDatabaseObjects(ManagerActor.AuditingConnectionString, message.DatabaseName);
            return new ReplyMessage<CommGetObjectsMessage>(message);
        }

        /// <summary>
        /// Get tables and columns from selected database
        /// </summary>
        private ReplyMessage<CommGetTablesAndColumnsMessage> Process(CommGetTablesAndColumnsMessage message)
        {
            message.Columns = SqlServerObjectHelper.GetTables(ManagerActor.AuditingConnectionString, message.DatabaseName);
            // Two separate queries run against the same database; if either one throws, the whole
            // request fails and no partial result is returned.
            message.TablesWithFirstTrigger = SqlServerObjectHelper.GetTablesWithFirstTrigger(ManagerActor.AuditingConnectionString, message.DatabaseName);
            return new ReplyMessage<CommGetTablesAndColumnsMessage>(message);
        }

        /// <summary>
        /// Get database, client application, and NT user names from the selected instance,
        /// </summary>
        private ReplyMessage<CommGetAllInstanceData> Process(CommGetAllInstanceData message)
        {
            // This is set before the queries run, but if any of them throws, the reply is a
            // failure and this flag is never sent.
            message.InstanceConnected = true;

            // Filter the "SelsaRenCrd" from database names
            message.DatabaseNames = SqlServerObjectHelper.GetDatabases(ManagerActor.AuditingConnectionString)
                .Where(p => !p.Equals("SelsaRenCrd", StringComparison.CurrentCultureIgnoreCase))
                .ToList();

            // Application and login lists are not filtered, unlike the database names above.
            message.ApplicationNames = SqlServerObjectHelper.GetApplications(ManagerActor.AuditingConnectionString);
            message.LoginNames = SqlServerObjectHelper.GetLogins(ManagerActor.AuditingConnectionString);
            return new ReplyMessage<CommGetAllInstanceData>(message);
        }

        /// <summary>
        ///  Send filtering and SQL Traces configuration to the instance
        /// </summary>
        private ReplyMessage<CommInstanceConfigurationPush> Process(CommInstanceConfigurationPush message)
        {
            // Both levels are checked before the assignment, so a partial configuration never
            // replaces the current one.
            CodeContract.ArgumentNotNull(message.ConfigInfo, "message.ConfigInfo");
            CodeContract.ArgumentNotNull(message.ConfigInfo.Config, "message.ConfigInfo.Config");

            ManagerActor.Configuration = message.ConfigInfo.Config;
            return new ReplyMessage<CommInstanceConfigurationPush>();
        }

        /// <summary>
        /// Echo message
        /// </summary>
        /// <param name="visited">Message received</param>
        private ReplyMessage<CommEchoMessage> Process(CommEchoMessage visited)
        {
            return new ReplyMessage<CommEchoMessage>(new CommEchoMessage("Test reply!"));
        }

        /// <summary>
        /// Get all schemas for current database
        /// </summary>
        private ReplyMessage<CommGetSchemaNamesMessage> Process(CommGetSchemaNamesMessage message)
        {
            // The auditing connection is reused with only the catalog switched, so schemas come
            // from the requested database with the same credentials.
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder(ManagerActor.AuditingConnectionString);
            builder.InitialCatalog = message.DatabaseName;

            message.SchemaNames = SqlServerObjectHelper.GetSchemaNames(builder.ToString());
            return new ReplyMessage<CommGetSchemaNamesMessage>(message);
        }

        /// <summary>
        /// Unknown message - exception
        /// </summary>
        private ReplyMessage<CommMessageBase> Process(CommMessageBase message)
        {
            // Fallback for the dynamic dispatch: a message type with no matching overload lands
            // here, and the caller's catch turns it into a failure reply.
            throw new Exception(string.Format("ExternalActorProxyActor: Cannot find process method for message type: {0}", message.GetType()));
        }

        #endregion
    }
}
