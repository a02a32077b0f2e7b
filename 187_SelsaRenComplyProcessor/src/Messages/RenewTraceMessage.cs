/*
 * Message that TraceFileAuditingActor addresses to itself to renew an active trace; the
 * parameterless constructor leaves reply handling to the base defaults, the other passes reply
 * waiting and a continuation through.
 */
using SelsaRen.Comply.Processor.Actors;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Used to renew an active trace.
    /// </summary>
    sealed class RenewTraceMessage : Message
    {
        internal RenewTraceMessage()
            : base(MessageType.RenewTrace,
            ActorType.TraceFileAuditingActor,
            ActorType.TraceFileAuditingActor)
        {
        }

        internal RenewTraceMessage(bool waitForReply, Message.ProcessContinuation continuation)
            : base(MessageType.RenewTrace,
            ActorType.TraceFileAuditingActor,
            ActorType.TraceFileAuditingActor, waitForReply, continuation)
        {
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, RenewTraceMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // Source and destination stay TraceFileAuditingActor whatever
            // redirectedDestinationType is.
            return new RenewTraceMessage(this.WaitForReply, this.Continuation);
        }
    }
}
