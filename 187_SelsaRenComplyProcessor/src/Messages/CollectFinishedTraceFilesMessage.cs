/*
 * Asks the destination actor to collect finished trace files; the caller picks the source,
 * destination, timeout, whether a reply is awaited and the continuation to run.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class CollectFinishedTraceFilesMessage : Message
    {
        internal CollectFinishedTraceFilesMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.CollectFinishedTraceFiles, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CollectFinishedTraceFilesMessage>(this, visitor);
        }

        /// <summary>
        /// A redirected copy differs only in its destination and reuses the same continuation.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new CollectFinishedTraceFilesMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
