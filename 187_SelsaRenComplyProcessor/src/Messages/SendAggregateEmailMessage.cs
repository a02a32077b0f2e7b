using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is send triggers aggregate e-mail messages sending
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class SendAggregateEmailMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SendAggregateEmailMessage"/>
        /// </summary>
        internal SendAggregateEmailMessage()
            : this(ActorType.AlertsMailActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="SendAggregateEmailMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal SendAggregateEmailMessage(ActorType destination)
            : base(MessageType.SendAggregateEmail, ActorType.AlertsCentralActor, destination)
        {
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {            
            // The second type argument must name this class so the visitor reaches the aggregate
            // mail handler.
            VisitorPatternHelper.AcceptVisitor<Message, SendAggregateEmailMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always the central alerts actor after a redirect.
            return new SendAggregateEmailMessage(redirectedDestinationType);
        }

        #endregion
    }
}
