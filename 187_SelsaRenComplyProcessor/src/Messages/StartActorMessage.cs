/*
 * Asks the destination actor to start, with the source, destination, timeout, reply flag and
 * continuation all chosen by the caller; Accept dispatches it by concrete type.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class StartActorMessage : Message
    {
        internal StartActorMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.StartActor, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, StartActorMessage>(this, visitor);
        }

        /// <summary>
        /// Redirecting copies everything but swaps in the new destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new StartActorMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
