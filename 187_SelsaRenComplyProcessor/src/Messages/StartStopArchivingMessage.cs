/*
 * Tells PackageLoadingActor, on behalf of ExternalActorProxyActor, to start archiving when Start
 * is true and stop it when false, with a timeout, reply flag and continuation.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class StartStopArchivingMessage : Message
    {
        internal StartStopArchivingMessage(bool start, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.StartStopArchiving, ActorType.ExternalActorProxyActor, ActorType.PackageLoadingActor, timeout, waitForReply, continuation)
        {
            Start = start;
        }

        public bool Start { get; private set; }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, StartStopArchivingMessage>(this, visitor);
        }

        /// <summary>
        /// Copies keep Start, the timeout, the reply flag, the continuation and the fixed routing,
        /// whatever destination is passed.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new StartStopArchivingMessage(Start, Timeout, WaitForReply, Continuation);
        }
    }
}
