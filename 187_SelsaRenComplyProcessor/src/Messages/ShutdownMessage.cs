/*
 * Shutdown request whose routing, timeout, reply flag and continuation come from the caller;
 * Accept dispatches it to the visiting actor through VisitorPatternHelper.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class ShutdownMessage : Message
    {
        internal ShutdownMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.Shutdown, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, ShutdownMessage>(this, visitor);
        }

        /// <summary>
        /// The redirected copy keeps every setting except the destination.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new ShutdownMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
