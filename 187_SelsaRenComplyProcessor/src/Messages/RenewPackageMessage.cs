/*
 * Package renewal request whose source, destination, timeout, reply flag and continuation are set
 * by the caller; Accept dispatches it to the visiting actor by its concrete type.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class RenewPackageMessage :Message
    {
        internal RenewPackageMessage(ActorType source, ActorType destination, int timeout, bool waitForReply, ProcessContinuation continuation)
            : base(MessageType.RenewPackage, source, destination, timeout, waitForReply, continuation)
        {}

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, RenewPackageMessage>(this, visitor);
        }

        /// <summary>
        /// Redirection changes only the destination and keeps the other settings.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new RenewPackageMessage(Source, redirectedDestinationType, Timeout, WaitForReply, Continuation);
        }
    }
}
