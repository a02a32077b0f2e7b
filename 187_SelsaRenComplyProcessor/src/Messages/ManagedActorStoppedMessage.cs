/*
 * Reports that a managed actor has stopped, with the source, destination, timeout, reply flag and
 * continuation chosen by the caller; Accept dispatches it to the visiting actor through
 * VisitorPatternHelper.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class ManagedActorStoppedMessage : Message
    {
        internal ManagedActorStoppedMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.ManagedActorStopped, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, ManagedActorStoppedMessage>(this, visitor);
        }

        /// <summary>
        /// Only the destination changes in the redirected copy.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ManagedActorStoppedMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
