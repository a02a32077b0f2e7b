/*
 * Message from PackageSendingActor to itself asking it to check for packages on the file system;
 * Accept hands it to the visitor through VisitorPatternHelper.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class CheckPackagesOnFsMessage :Message
    {
        internal CheckPackagesOnFsMessage() : base(MessageType.CheckPackagesOnFs, ActorType.PackageSendingActor, ActorType.PackageSendingActor)
        { }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CheckPackagesOnFsMessage>(this, visitor);
        }

        /// <summary>
        /// The copy keeps the fixed PackageSendingActor routing.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new CheckPackagesOnFsMessage();
        }
    }
}
