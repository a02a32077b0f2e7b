/*
 * Answers requests arriving through the manager's communication manager. The MessageReceived
 * handler passes each message to a type-based dispatcher, which calls the matching Process
 * overload and converts its typed reply to a base reply. Any exception, including an unknown
 * message type, becomes a failure reply and is logged. Handlers read or change manager state:
 * configuration, database metadata, instance identity, log upload, and stopping trace work before
 * an upgrade.
 */
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed.Misc;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Packages;
using System;
using System.Diagnostics;
using System.Threading;

namespace SelsaRen.Comply.Processor.Distributed
{
    public class ExternalActor : WorkerActor<DistributedMangerActor>
    {
        public ExternalActor(DistributedMangerActor distributedMangerActor)
            : base(distributedMangerActor)
        {
            // Subscribed in the constructor, so replies are given as soon as the actor exists; no
            // unsubscribe is shown.
            distributedMangerActor.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
        }
        
        void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            try
            {
                // The reply is returned by setting e.ResponseMessage, so the sender gets either
                // the processed result or a failure.
                e.ResponseMessage = Process(e.Message);
            }
            catch (Exception ex)
            {
                e.ResponseMessage = ReplyMessage<CommMessageBase>.Failure("Message process error", ex);
                LogHelper.Log(ex);
            }
        }

        private ReplyMessage<CommMessageBase> Process(CommMessageBase message)
        {
            // Checks run in this order, so a message that matches more than one of these types
            // goes to the first match.
            if (message is CommEchoMessage)
                return Process(message as CommEchoMessage).ConvertToBase();
            else if (message is CommComplyIdMessage)
                return Process(message as CommComplyIdMessage).ConvertToBase();
            else if (message is CommInstanceConfigurationPush)
                return Process(message as CommInstanceConfigurationPush).ConvertToBase();
            else if (message is CommRequestDatabaseList)
                return Process(message as CommRequestDatabaseList).ConvertToBase();
            else if (message is CommGetObjectsMessage)
                return Process(message as CommGetObjectsMessage).ConvertToBase();
            else if (message is CommUpgradeRequest)
                return Process(message as CommUpgradeRequest).ConvertToBase();
            else if (message is CommLogsCollectFromAuditing)
                return Process(message as CommLogsCollectFromAuditing).ConvertToBase();
            // Caught by the MessageReceived handler and returned as a "Message process error"
            // failure.
            throw new Exception(String.Format("EternalActorProxyActor: Cannot find process method for message type: {0}", message.GetType()));
        }

        public ReplyMessage<CommLogsCollectFromAuditing> Process(CommLogsCollectFromAuditing visited)
        {
            ManagerActor.AlertsDistributedFileSystemActor.SendLogsToCentral();
            return new ReplyMessage<CommLogsCollectFromAuditing>(new CommLogsCollectFromAuditing());
        }

        public ReplyMessage<CommUpgradeRequest> Process(CommUpgradeRequest message)
        {
            // Trace collection is stopped first. The loop then checks every 5 seconds until no
            // traces and no packages are scheduled.
            ManagerActor.TraceManagerActor.Stop();
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            while(true)
            {
                if(ManagerActor.TraceCollectingActor.HasScheduledTaces == false && ManagerActor.PackageSendingActor.HasScheduledPackages == false)
                {
                    stopWatch.Stop();
                    break;
                }
                // The limit is 3,600,000 ms, one hour. Tracing is restarted unless the
                // configuration is marked stopped, and the upgrade is refused.
                if (stopWatch.ElapsedMilliseconds > 3600000)
                {
                    stopWatch.Stop();
                    if (!ManagerActor.Configuration.IsStopped)
                        ManagerActor.TraceManagerActor.Start();
                    return ReplyMessage<CommUpgradeRequest>.Failure("Cannot stop the instance due to trace processing");
                }
                // Blocks the calling thread, so the reply to this message can take up to an hour.
                Thread.Sleep(5000);
            }
            return new ReplyMessage<CommUpgradeRequest>();           
        }

        public ReplyMessage<CommGetObjectsMessage> Process(CommGetObjectsMessage message)
        {
            // The incoming message is filled with the objects and sent back as the reply.
            message.Objects = SqlServerObjectHelper.GetDatabaseObjects(ManagerActor.AuditingConnectionString, message.DatabaseName);
            return new ReplyMessage<CommGetObjectsMessage>(message);
        }

        public ReplyMessage<CommRequestDatabaseList> Process(CommRequestDatabaseList visited)
        {
            visited.DatabaseNames = SqlServerObjectHelper.GetDatabasesListFromServer(ManagerActor.AuditingConnectionString);
            return new ReplyMessage<CommRequestDatabaseList>(visited);
        }

        public ReplyMessage<CommInstanceConfigurationPush> Process(CommInstanceConfigurationPush message)
        {
            // Both levels are checked before the configuration is replaced, so a push without a
            // config fails without changing anything.
            CodeContract.ArgumentNotNull(message.ConfigInfo, "message.ConfigInfo");
            CodeContract.ArgumentNotNull(message.ConfigInfo.Config, "message.ConfigInfo.Config");
            ManagerActor.Configuration = message.ConfigInfo.Config;
            return new ReplyMessage<CommInstanceConfigurationPush>();
        }
        public ReplyMessage<CommEchoMessage> Process(CommEchoMessage visited)
        {
            return new ReplyMessage<CommEchoMessage>(new CommEchoMessage("Test reply!"));
        }

        public ReplyMessage<CommComplyIdMessage> Process(CommComplyIdMessage visited)
        {
            // The incoming message is reused as the reply, with Session filled from the manager's
            // instance data.
            visited.Session = ManagerActor.Data.Instance;
            return new ReplyMessage<CommComplyIdMessage>(visited);
        }
    }
}
