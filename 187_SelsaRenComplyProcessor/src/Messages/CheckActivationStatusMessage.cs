/*
 * Request sent from ExternalActorProxyActor to itself to check activation status; Accept
 * dispatches it to the visiting actor by its concrete type.
 */
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;

namespace SelsaRen.Comply.Processor.Messages
{
    internal sealed class CheckActivationStatusMessage : Message
    {
        internal CheckActivationStatusMessage()
            : base(MessageType.CheckActivationStatus, ActorType.ExternalActorProxyActor, ActorType.ExternalActorProxyActor)
        {
        }

        public override void Accept(Actor visitor)
        {
            VisitorPatternHelper.AcceptVisitor<Message, CheckActivationStatusMessage>(this, visitor);
        }

        /// <summary>
        /// The copy has the same fixed source and destination the constructor sets, whatever
        /// destination is passed.
        /// </summary>
        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            return new CheckActivationStatusMessage();
        }
    }
}
