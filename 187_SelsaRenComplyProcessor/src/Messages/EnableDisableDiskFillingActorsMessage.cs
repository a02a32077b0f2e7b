using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Used to disk filling mechanism of the BulkCopyAuditingActor and AuditingActor. Please note
    /// that the actual message that is sent is a BroadcastMessage.
    /// </summary>
    internal sealed class EnableDisableDiskFillingActorsMessage : Message
    {
        /// <summary>
        /// Goes from the statistics actor to the manager, with the timeout passed through. Per the
        /// class summary, what is actually sent on is a BroadcastMessage.
        /// </summary>
        internal EnableDisableDiskFillingActorsMessage(bool isEnabled, int timeout, bool waitForReply, Message.ProcessContinuation continuation) :
                                       base(MessageType.EnableDisableDiskFillingActors,
                                       ActorType.StatisticsActor,
                                       ActorType.ManagerActor, timeout, waitForReply, continuation)
        {
            this.IsDiskFillingEnabled = isEnabled;
        }

        internal EnableDisableDiskFillingActorsMessage(bool isEnabled) :
                                       base(MessageType.EnableDisableDiskFillingActors,
                                       ActorType.StatisticsActor,
                                       ActorType.ManagerActor)
        {
            this.IsDiskFillingEnabled = isEnabled;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, EnableDisableDiskFillingActorsMessage>(this, visitor);
        }

        /// <summary>
        /// Gets or sets whether or not the disk filling mechanism is enabled. 
        /// </summary>
        public bool IsDiskFillingEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// The copy keeps the flag, timeout, reply flag and continuation. The destination stays the
        /// manager actor.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new EnableDisableDiskFillingActorsMessage(this.IsDiskFillingEnabled, this.Timeout, this.WaitForReply, this.Continuation);
        }
    }
}
