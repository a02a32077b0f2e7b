using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is send triggers individual e-mail messages sending
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class SendIndividualEmailMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SendIndividualEmailMessage"/>
        /// </summary>
        internal SendIndividualEmailMessage()
            : this(ActorType.AlertsMailActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="SendIndividualEmailMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal SendIndividualEmailMessage(ActorType destination)
            : base(MessageType.SendIndividualEmail, ActorType.AlertsCentralActor, destination)
        {
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {            
            // The second type argument must name this class so the visitor reaches the individual
            // mail handler.
            VisitorPatternHelper.AcceptVisitor<Message, SendIndividualEmailMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always the central alerts actor after a redirect.
            return new SendIndividualEmailMessage(redirectedDestinationType);
        }

        #endregion
    }
}
