/*
 * Asks the destination actor to collect packages ready for loading, with the routing, timeout,
 * reply flag and continuation chosen by the caller; Accept dispatches on the concrete type.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class CollectPackagesForLoadingMessage : Message
    {
        internal CollectPackagesForLoadingMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.CollectPackagesForLoading, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CollectPackagesForLoadingMessage>(this, visitor);
        }

        /// <summary>
        /// Redirecting keeps everything except the destination, which becomes the given actor type.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new CollectPackagesForLoadingMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
