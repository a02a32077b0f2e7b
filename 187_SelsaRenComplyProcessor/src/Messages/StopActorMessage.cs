/*
 * Stop request for an actor, with the routing, timeout, reply flag and continuation set by the
 * caller; Accept dispatches it to the visiting actor through VisitorPatternHelper.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class StopActorMessage : Message
    {
        internal StopActorMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.StopActor, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, StopActorMessage>(this, visitor);
        }

        /// <summary>
        /// The redirected copy changes only the destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new StopActorMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
