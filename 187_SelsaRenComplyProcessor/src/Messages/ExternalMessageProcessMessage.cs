/*
 * Wraps SendMessageEventArgs received from an external gateway endpoint in a message that
 * ExternalActorProxyActor addresses to itself, with reply waiting and a continuation passed
 * through to the base message.
 */
using System.Net.Sockets;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Communication;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Processes message received from external gateway endpoint
    /// </summary>
    sealed class ExternalMessageProcessMessage : Message
    {
        internal ExternalMessageProcessMessage(SendMessageEventArgs data,
                                            bool waitForReply,
                                            Message.ProcessContinuation continuation) :
                                            base(MessageType.ExternalMessageProcess,
                                            ActorType.ExternalActorProxyActor,
                                            ActorType.ExternalActorProxyActor,
                                            waitForReply, continuation)
        {
            this.Data = data;
        }

        public override void Accept(Actors.Actor visitor)
        {
            Engine.VisitorPatternHelper.AcceptVisitor<Message, ExternalMessageProcessMessage>(this, visitor);
        }

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The copy reuses the same Data, WaitForReply and Continuation; source and destination
            // stay fixed at ExternalActorProxyActor, so redirectedDestinationType does not change
            // where the copy is addressed.
            return new ExternalMessageProcessMessage(this.Data, this.WaitForReply, this.Continuation);
        }

        public SendMessageEventArgs Data
        {
            get;
            // Data is assigned only by the constructor, so a redirected copy carries the same
            // event args instance.
            private set;
        }
    }
}
