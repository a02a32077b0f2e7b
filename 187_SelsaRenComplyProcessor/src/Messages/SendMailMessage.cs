using System.Diagnostics.CodeAnalysis;
using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Shared.Engine;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message that is send triggers mail sending for pending mail reports
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal sealed class SendMailMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SendMailMessage"/>
        /// </summary>
        internal SendMailMessage()
            : this(ActorType.AlertsMailActor)
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="SendMailMessage"/>
        /// </summary>
        /// <param name="destination">Message destination type</param>
        internal SendMailMessage(ActorType destination)
            : base(MessageType.SendMail, ActorType.AlertsMailActor, destination)
        {
        }

        /// <summary>
        /// Used to support double dispatching for visitor design pattern
        /// </summary>
        /// <param name="visitor">Visitor that visited this message</param>
        public override void Accept(Actor visitor)
        {            
            // The second type argument must name this class so the visitor reaches the mail
            // sending handler.
            VisitorPatternHelper.AcceptVisitor<Message, SendMailMessage>(this, visitor);
        }

        #region IRedirectableMessage Members

        internal override Message CreateRedirectedMessage(ActorType redirectedDestinationType)
        {
            // The source is always the mail actor, so a redirect does not keep any other source.
            return new SendMailMessage(redirectedDestinationType);
        }

        #endregion
    }
}
