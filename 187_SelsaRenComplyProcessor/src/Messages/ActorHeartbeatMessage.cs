/*
 * Heartbeat message between actors whose source, destination, timeout, reply flag and continuation
 * are all chosen by the caller; Accept hands it to the visiting actor through
 * VisitorPatternHelper.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class ActorHeartbeatMessage : Message
    {
        internal ActorHeartbeatMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation ) 
            : base(MessageType.ActorHeartbeat, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, ActorHeartbeatMessage>(this, visitor);
        }

        /// <summary>
        /// The redirected copy keeps every setting and swaps in only the new destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ActorHeartbeatMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
