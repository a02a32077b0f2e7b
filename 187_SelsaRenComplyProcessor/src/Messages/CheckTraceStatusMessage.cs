/*
 * Trace status check whose routing, timeout, reply flag and continuation are all set by the
 * caller; Accept routes it to the visiting actor by its concrete type.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class CheckTraceStatusMessage : Message
    {
        internal CheckTraceStatusMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.CheckTraceStatus, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CheckTraceStatusMessage>(this, visitor);
        }

        /// <summary>
        /// Redirecting copies the source, timeout, reply flag and continuation and changes only the
        /// destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new CheckTraceStatusMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
